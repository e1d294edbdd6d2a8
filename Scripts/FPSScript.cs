/*
 * Shows a frame rate on the attached GUIText by averaging the per-frame rate over each update
 * interval, and switches itself off in Start when there is no GUIText.
 */
using UnityEngine;
using System;

[Serializable]
public class FPSScript : MonoBehaviour {
    public float updateInterval;
    private float accum;
    private int frames;
    private float timeleft;

    public FPSScript() {
        updateInterval = 0.5f;
    }

    void Start() {
        if (!guiText) {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    void Update() {
        timeleft -= Time.deltaTime;
        // Adds this frame's rate scaled by the time scale, so at 60 fps and a scale of 1 each
        // frame adds 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft > 0) {
            return;
        }

        // Mean of the collected rates with two decimals: 30 frames adding up to 1800 show 60.00.
        guiText.text = "" + (accum / frames).ToString("f2");
        timeleft = updateInterval;
        accum = 0.0F;
        frames = 0;
    }

    public void Main() {}
}
