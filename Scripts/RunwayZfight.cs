/*
 * Lifts the runway as much as 3 units while the plane is airborne above it, in proportion to the
 * plane's height, and returns it to its original height when the plane is grounded or after Done.
 */
using UnityEngine;
using System;

[Serializable]
public class RunwayZfight : MonoBehaviour {
    Settings settings;
    private float origY;
    private bool done;

    void Start() {
        settings = (Settings) GameObject.Find("Settings").GetComponent(typeof(Settings));
        origY = transform.position.y;
    }

    void Update() {
        if (settings.planeMovement.grounded || done) {
            Vector3 position = transform.position;
            position.y = origY;
            transform.position = position;
        } else {
            Vector3 position = transform.position;
            // Uses 0.001 per unit of height difference, clamped by Lerp: 500 units above gives a
            // lift of 1.5, and 1000 or more gives the full 3.
            position.y = Mathf.Lerp(origY, origY + 3, (settings.planeMovement.transform.position.y - transform.position.y) * 0.001f);
            transform.position = position;
        }
    }

    /// <summary>
    /// Locks the runway at its original height for good.
    /// </summary>
    public void Done() {
        done = true;
        Vector3 position = transform.position;
        position.y = origY;
        transform.position = position;
    }

    public void Main() {}
}
