/*
 * Adjusts rain particles to match the plane's speed. Start records the base alpha of each color
 * key. Each physics step then sets the particles' backward velocity, moves the emitter forward and
 * up, and raises the alpha at low speeds.
 */
using UnityEngine;
using System;

[Serializable]
public class RainEffect : MonoBehaviour {
    public PlaneMovement planeMovement;
    ParticleEmitter particle;
    private ParticleSystem system;
    private ParticleAnimator animator;
    private float[] origAlphas;

    public RainEffect() {
        origAlphas = new float[5];
    }

    void Start() {
        particle = (ParticleEmitter) this.gameObject.GetComponent(typeof(ParticleEmitter));
        system = (ParticleSystem) this.gameObject.GetComponent(typeof(ParticleSystem));
        animator = (ParticleAnimator) this.gameObject.GetComponent(typeof(ParticleAnimator));
        // The saved alphas are later multiplied, so changes to them do not build up from step to
        // step.
        for (int i = 0; i < animator.colorAnimation.Length; i++) {
            origAlphas[i] = animator.colorAnimation[i].a;
        }
    }

    void FixedUpdate() {
        if (planeMovement) {
            // A plane speed of 5000 gives 120, and the result is capped at 185.
            var speed = planeMovement.speed * 0.02f + 20;
            speed = Mathf.Min(speed, 185);
            Vector3 velocity = particle.localVelocity;
            velocity.z = -speed;
            particle.localVelocity = velocity;

            var z = speed - 40;
            // Only the lower bound of 10 applies: a speed of 120 gives z=80, and a speed of 30
            // gives 10.
            z = Mathf.Clamp(z, 10, z);

            Vector3 position = transform.localPosition;
            position.z = z;
            transform.localPosition = position;

            position = transform.localPosition;
            position.y = Mathf.Clamp(speed * 0.55f, 20, 70);
            transform.localPosition = position;

            var colors = animator.colorAnimation;
            for (int i = 0; i < animator.colorAnimation.Length; i++) {
                // The factor goes above 1 only when speed is below 50: at a speed of 25 it is 2,
                // which is the cap.
                var factor = Mathf.Clamp(50 / speed, 1, 2);
                colors[i].a = origAlphas[i] * factor;
            }

            // The modified colors are written back to the animator.
            animator.colorAnimation = colors;
        }
    }

    public void Main() {}
}
