using UnityEngine;
using System;

[Serializable]
public class RunwayZfight : MonoBehaviour {
    Settings settings;
    private float origY;
    private Boolean done;

    void Start() {
        settings = (Settings) GameObject.Find("Settings").GetComponent(typeof(Settings));
        origY = transform.position.y;
    }

    void Update() {
        if (settings.planeMovement.grounded || done) {
            var x = origY;
            Vector3 position = transform.position;
            position.y = x;
            transform.position = position;
        } else {
            var x = Mathf.Lerp(origY, origY + 3, (settings.planeMovement.transform.position.y - transform.position.y) * 0.001f);
            Vector3 position = transform.position;
            position.y = x;
            transform.position = position;
        }
    }

    public void Done() {
        done = true;
        var x = origY;
        Vector3 position = transform.position;
        position.y = x;
        transform.position = position;
    }

    public void Main() {}
}
