/*
 * Chase camera that trails settings.target from behind and above, at distances scaled by the
 * plane's size. CalculateDistances has to run before SwitchPlane, because SwitchPlane builds
 * distance and height from planeSize. Until SwitchPlane supplies a target, FixedUpdate does
 * nothing. After that, each FixedUpdate damps the yaw and height and then calls Change to place
 * the camera, and the skybox camera copies that pose when it is in use. The first step after a
 * switch snaps to the wanted pose, and for the next 0.65 s the height blends in gradually.
 */
using UnityEngine;
using System;

//Attach this to a camera. It will follow the plane
[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class PlaneFollow : MonoBehaviour {
    public Settings settings;
    private Transform target;
    private PlaneMovement targetPlaneMovement;
    private MeshRenderer targetRenderer;
    private AudioSource targetAudioSource;

    public float distanceFactor;
    public float heightFactor;

    public float distance;
    public float height;

    public float planeSize;
    private float curDistance;
    private float curHeight;

    public float heightDamping;
    public float rotationDamping;

    public bool justSwitched;
    public float maxDiff;
    private Quaternion currentRotation;
    private float currentHeight;
    private float planeDampening;
    private float switchedTime;
    private float slowSwitchSpan;
    private bool inSlowSwitchSpan;
    public Camera skyboxCamera;
    public float wantedRotationAngleY;
    public float currentRotationAngleY;

    public PlaneFollow() {
        distanceFactor = 2.8f;
        heightFactor = 0.42f;
        height = 5.0f;
        heightDamping = 2.0f;
        rotationDamping = 3.0f;
        maxDiff = 8;
        planeDampening = 1;
        slowSwitchSpan = 0.65f;
    }

    void Start() {
        switchedTime = Time.timeSinceLevelLoad;
        inSlowSwitchSpan = false;
        if (settings.useSkyboxCamera) {
            // With depth-only clearing, the color drawn by the separate skybox camera stays behind
            // this camera's view.
            GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
        }
    }

    public void CalculateDistances() {
        // Half the diagonal of the renderer's bounding box, which works as a size unit for follow
        // distance and height.
        planeSize = settings.targetRenderer.bounds.extents.magnitude;
    }

    public void SwitchPlane() {
        target = settings.target;
        targetRenderer = settings.targetRenderer;
        distanceFactor = settings.getFollowDistance();
        heightFactor = settings.getFollowHeight();
        distance = planeSize * distanceFactor;
        height = planeSize * heightFactor;
        targetPlaneMovement = (PlaneMovement) target.GetComponent(typeof(PlaneMovement));
        targetAudioSource = (AudioSource) target.GetComponent(typeof(AudioSource));
        if (targetAudioSource != null) {
            targetAudioSource.dopplerLevel = 1;
            targetAudioSource.volume = 1;
        }

        // Puts the camera at the target's height so the switch does not start from a far-off
        // altitude.
        Vector3 position = transform.position;
        position.y = target.position.y;
        transform.position = position;

        // Maps maxSpeed 0–60000 onto 0.5–1, and Lerp clamps values above that, so a maxSpeed of
        // 30000 gives 0.75 and slower planes get a lazier height follow.
        planeDampening = Mathf.Lerp(0.5f, 1, targetPlaneMovement.maxSpeed / 60000);

        switchedTime = Time.timeSinceLevelLoad;
        justSwitched = true;
        inSlowSwitchSpan = false;
        currentHeight = 0;
    }

    void OnEnable() {
        switchedTime = Time.timeSinceLevelLoad;
        inSlowSwitchSpan = false;
        justSwitched = true;
        currentHeight =  0;
        if (targetAudioSource != null) {
            targetAudioSource.dopplerLevel = 1;
            targetAudioSource.volume = 1;
        }
        if (settings.useSkyboxCamera) {
            skyboxCamera.gameObject.SetActive(true);
        }
    }

    void OnDisable() {
        if (settings.useSkyboxCamera) {
            skyboxCamera.gameObject.SetActive(false);
        }
    }

    void FixedUpdate() {
        // Stays idle until SwitchPlane has assigned a target.
        if (!target) {
            return;
        }

        // After a crash the camera pulls back each step toward 2.5 times the distance and 6 times
        // the height; otherwise it holds the exact values.
        if (settings.crashed || targetPlaneMovement.crashed) {
            curDistance = Mathf.Lerp(curDistance, distance * 2.5f, Time.fixedDeltaTime);
            curHeight = Mathf.Lerp(curHeight, height * 6, Time.fixedDeltaTime);
        } else {
            curDistance = distance;
            curHeight = height;
        }

        var targetEulerX = target.eulerAngles.x;
        var targetEulerZ = target.eulerAngles.z;

        wantedRotationAngleY = target.eulerAngles.y;
        float wantedHeight = target.position.y + curHeight;
        float currentEulerX = transform.eulerAngles.x;
        float currentEulerZ = transform.eulerAngles.z;
        currentRotationAngleY = transform.eulerAngles.y;
        currentHeight = transform.position.y;

        // Pitch and roll are taken straight from the target, so only yaw is smoothed.
        currentEulerX = target.eulerAngles.x;
        currentEulerZ = target.eulerAngles.z;

        float speedFactor;
        // The first step after a switch or enable jumps to the wanted yaw and height and opens the
        // slow-switch window.
        if (justSwitched) {
            inSlowSwitchSpan = true;
            switchedTime = Time.timeSinceLevelLoad;
            justSwitched = false;
            currentRotationAngleY = wantedRotationAngleY;
            currentHeight = wantedHeight;
        } else {
            currentRotationAngleY = Mathf.LerpAngle(currentRotationAngleY, wantedRotationAngleY, rotationDamping * Time.fixedDeltaTime);
            // Speed from 0 to 50000 maps onto 0.5–2, so a speed of 25000 gives 1.25.
            speedFactor = Mathf.Lerp(0.5f, 2, targetPlaneMovement.speed / 50000);
            if (inSlowSwitchSpan) {
                if (Time.timeSinceLevelLoad - switchedTime > slowSwitchSpan) {
                    inSlowSwitchSpan = false;
                } else {
                    // At the start of the window this returns wantedHeight, and it reaches the
                    // current height after 0.65 s; at 0.1625 s, sqrt(0.25)=0.5 gives the midpoint.
                    currentHeight = Mathf.Lerp(wantedHeight, currentHeight, Mathf.Sqrt((Time.timeSinceLevelLoad - switchedTime) / slowSwitchSpan));
                }
            }
            // Step fraction is planeDampening*heightDamping*speedFactor*dt, for example
            // 1*2*1.25*0.02 = 0.05 per step.
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, planeDampening * heightDamping * speedFactor * Time.fixedDeltaTime);
        }
        currentRotation = Quaternion.Euler(currentEulerX, currentRotationAngleY, currentEulerZ);

        Change();
    }

    void LateUpdate() {
    }

    public void Change() {
        // Skips placement when the height is exactly 0, which SwitchPlane and OnEnable set, or
        // when FixedUpdate has not yet handled the switch.
        if (currentHeight == 0 || justSwitched) {
            return;
        }

        transform.position = target.position;
        // Sets the camera curDistance behind the target along the damped rotation's forward axis,
        // then replaces its height with the damped value.
        transform.position = transform.position - currentRotation * Vector3.forward * curDistance;

        Vector3 position = transform.position;
        position.y = currentHeight;
        transform.position = position;

        // LookAt sets the final orientation, so the camera faces the plane whatever
        // currentRotation was.
        transform.LookAt(target);
        if (settings.useSkyboxCamera) {
            skyboxCamera.transform.position = transform.position;
            skyboxCamera.transform.rotation = transform.rotation;
        }
    }

    public void Main() {}
}
