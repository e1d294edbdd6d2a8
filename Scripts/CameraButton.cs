/*
 * Places a camera button for the current device in Start. Off PC, Update calls
 * settings.ChangeCamera whenever a touch ends over the button, but only while settings.inputOK is
 * set.
 */
using UnityEngine;

[System.Serializable]
public class CameraButton : MonoBehaviour
{
	public GUITexture buttonCamera;
	public Settings settings;

	public void Start()
	{
		// Default layout for devices without their own branch, such as iPad; phones share a larger
		// square, 15% of height, set 19% of height in from the right edge.
		buttonCamera.pixelInset = new Rect(Screen.width * 0.86f, Screen.height * 0.75f, Screen.height * 0.1f, Screen.height * 0.1f);
		if (Locks.device == Device.iPhone)
			buttonCamera.pixelInset = new Rect(Screen.width - Screen.height * 0.19f, Screen.height * 0.67f, Screen.height * 0.15f, Screen.height * 0.15f);
		else if (Locks.device == Device.AndroidPhone)
			buttonCamera.pixelInset = new Rect(Screen.width - Screen.height * 0.19f, Screen.height * 0.67f, Screen.height * 0.15f, Screen.height * 0.15f);
		else if (Locks.device == Device.AndroidTablet)
			buttonCamera.pixelInset = new Rect(Screen.width * 0.92f, Screen.height * 0.73f, Screen.height * 0.1f, Screen.height * 0.1f);
		buttonCamera.enabled = true;
	}

	public void Update()
	{
		if (!settings.inputOK)
			return;

		Vector2 touchPos;

		if (Locks.platform != Platform.PC)
		{
			foreach (Touch t in Input.touches)
			{
				touchPos = t.position;
				// Each ended touch over the button switches once, so two fingers lifting in the
				// same frame switch twice.
				if (t.phase == TouchPhase.Ended && buttonCamera.HitTest(touchPos))
					settings.ChangeCamera();
			}
		}
	}
}
