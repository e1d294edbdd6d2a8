/*
 * Each frame, sets this object's world yaw to an active camera's yaw plus 90 degrees and keeps its
 * pitch and roll; if several cameras are active, the last one in settings.cameras wins.
 */
using UnityEngine;

[System.Serializable]
public class AutoFaceCamera : MonoBehaviour
{
	public Settings settings;

	public void Start()
	{
	}

	public void Update()
	{
		foreach (Camera c in settings.cameras)
		{
			if (c.gameObject.activeSelf == true)
			{
				Quaternion rotation = transform.rotation;
				Vector3 euler = rotation.eulerAngles;
				euler.y = c.transform.rotation.eulerAngles.y + 90;
				rotation.eulerAngles = euler;
				transform.rotation = rotation;
			}
		}
	}
}
