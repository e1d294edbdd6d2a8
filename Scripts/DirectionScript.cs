/*
 * Each frame, turns a heading dial to follow rotationy of the plane on settings.target, after
 * SwitchPlane has fetched its PlaneMovement.
 */
using UnityEngine;

[System.Serializable]
public class DirectionScript : MonoBehaviour
{
	private PlaneMovement planeMovement;
	public Settings settings;

	public DirectionScript()
	{
	}

	public void SwitchPlane()
	{
		planeMovement = (settings.target as Component).gameObject.GetComponent("PlaneMovement") as PlaneMovement;
	}

	public void Update()
	{
		if (planeMovement != null)
		{
			Quaternion rotation = transform.localRotation;
			Vector3 euler = rotation.eulerAngles;
			// Negated and offset by 180, so heading 0 puts the dial at 180 degrees and heading 90
			// puts it at 90.
			euler.z = -planeMovement.rotationy + 180;
			rotation.eulerAngles = euler;
			transform.localRotation = rotation;
		}
	}
}
