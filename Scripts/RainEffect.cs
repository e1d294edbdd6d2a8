using UnityEngine;
using System;

[Serializable]
public class RainEffect : MonoBehaviour {
    public PlaneMovement planeMovement;
    ParticleEmitter particle;
    private ParticleSystem system;
    private ParticleAnimator animator;
    private Single[] origAlphas;

    public RainEffect() {
        origAlphas = new Single[5];
    }

    void Start() {
        particle = (ParticleEmitter) this.gameObject.GetComponent(typeof(ParticleEmitter));
        system = (ParticleSystem) this.gameObject.GetComponent(typeof(ParticleSystem));
        animator = (ParticleAnimator) this.gameObject.GetComponent(typeof(ParticleAnimator));
        for (int i = 0; i < animator.colorAnimation.Length; i++) {
            origAlphas[i] = animator.colorAnimation[i].a;
        }
    }

    void FixedUpdate() {
        if (planeMovement) {
            var speed = planeMovement.speed * 0.02f + 20;
            speed = Mathf.Min(speed, 185);
            Vector3 velocity = particle.localVelocity;
            velocity.z = -speed;
            particle.localVelocity = velocity;

            var y = speed - 40;
            y = Mathf.Clamp(y, 10, y);

            Vector3 position = transform.localPosition;
            position.z = y;
            transform.localPosition = position;

            var x = Mathf.Clamp(speed * 0.55f, 20, 70);
            position = transform.localPosition;
            position.y = x;
            transform.localPosition = position;

            var array1 = animator.colorAnimation;
            for (int i = 0; i < animator.colorAnimation.Length; i++) {
                var factor = Mathf.Clamp(50 / speed, 1, 2);
                array1[i].a = origAlphas[i] * factor;
            }

            animator.colorAnimation = array1;
        }
    }

    public void Main() {}
}
