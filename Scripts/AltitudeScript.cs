/*
 * Each frame, turns an altitude needle from the positiony of the plane on settings.target, after
 * SwitchPlane has fetched its PlaneMovement. slowIndicator scales by a tenth as much, for a slower
 * hand.
 */
using UnityEngine;

[System.Serializable]
public class AltitudeScript : MonoBehaviour
{
	private PlaneMovement planeMovement;
	public Settings settings;
	public bool slowIndicator;
	private float altitude;
	public float factor;

	public AltitudeScript()
	{
		factor = 2;
	}

	public void SwitchPlane()
	{
		planeMovement = (settings.target as Component).gameObject.GetComponent("PlaneMovement") as PlaneMovement;
	}

	public void Update()
	{
		if (planeMovement != null)
		{
			altitude = planeMovement.positiony;
			// With factor 2 and positiony 500, the fast scale gives 100 and the slow one 10, so z
			// is 80 or 170 degrees.
			if (slowIndicator)
				altitude *= 0.01f * factor;
			else
				altitude *= 0.1f * factor;
			Quaternion rotation = transform.localRotation;
			Vector3 euler = rotation.eulerAngles;
			euler.z = -altitude + 180;
			rotation.eulerAngles = euler;
			transform.localRotation = rotation;
		}
	}
}
