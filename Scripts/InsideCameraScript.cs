/*
 * Cockpit-style camera that each LateUpdate snaps to the target plane's position, one unit back
 * along its facing and heightOffset above, and copies its rotation. It reads height from the
 * PlaneFollow component on followCamera when enabled. When Settings uses a skybox camera, it
 * clears only depth, drives that camera to the same pose, and keeps it active only while this
 * script is enabled.
 */
using UnityEngine;

[System.Serializable]
public class InsideCameraScript : MonoBehaviour
{
	public Camera followCamera;
	public Settings settings;
	private float distance;
	private float height;
	public float heightOffset = 6;
	public Camera skyboxCamera;

	public virtual void Start ()
    {
    	if (settings.useSkyboxCamera)
			camera.clearFlags = CameraClearFlags.Depth;
    }

    public virtual void LateUpdate ()
	{
		if (!settings.target)
			return;

		var wantedHeading = settings.target.eulerAngles.y;
		// height is read in OnEnable, and a third of it is added to the target's y before
		// heightOffset; a height of 9 puts the camera 3 + 6 = 9 above the plane.
		var wantedHeight = settings.target.position.y + height/3;
		
		
		var currentRotationAngle = transform.eulerAngles.x;
		var currentRotationAngleZ = transform.eulerAngles.z;
		var currentHeading = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
	
		// Convert the angle into a rotation
		
		currentRotationAngle = settings.target.eulerAngles.x;
		currentRotationAngleZ = settings.target.eulerAngles.z;
		currentHeading = wantedHeading;
		currentHeight = wantedHeight;
		
		var currentRotation = Quaternion.Euler (currentRotationAngle, currentHeading, currentRotationAngleZ);
		
		// Place the camera one unit behind the target
		transform.position = settings.target.position;
		transform.position -= currentRotation * Vector3.forward;
	
		// Set the height of the camera
		Vector3 position = transform.position;
		position.y = currentHeight + heightOffset;
		transform.position = position;
	
		// Match the target's rotation
		transform.rotation = settings.target.rotation;
		
		if (settings.useSkyboxCamera) {
			skyboxCamera.transform.position = transform.position;
			skyboxCamera.transform.rotation = transform.rotation;
		}
    }
    
    public virtual void OnEnable ()
    {
		PlaneFollow planeFollow = (PlaneFollow)followCamera.GetComponent("PlaneFollow");
		height = planeFollow.height;
		distance = planeFollow.distance;
		
		if (settings.useSkyboxCamera)
			skyboxCamera.gameObject.SetActive (true);
	}
	
	public virtual void OnDisable ()
    {
		if (settings.useSkyboxCamera)
			skyboxCamera.gameObject.SetActive (false);
	}
}
