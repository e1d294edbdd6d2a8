/*
 * Each frame, turns a speed dial to match the plane on settings.target, once SwitchPlane has
 * fetched its PlaneMovement; until then the dial stays still.
 */
using UnityEngine;

[System.Serializable]
public class Airspeed : MonoBehaviour
{
	private PlaneMovement planeMovement;
	public Settings settings;
	private float speed;

	public void SwitchPlane()
	{
		planeMovement = (settings.target as Component).gameObject.GetComponent("PlaneMovement") as PlaneMovement;
	}

	public void Update()
	{
		if (planeMovement != null)
		{
			// Example: speed 100 with maxSpeed 300 gives 100/500*365 = 73, so z becomes 107
			// degrees.
			speed = planeMovement.speed / (planeMovement.maxSpeed + 200);
			speed *= 365;
			Quaternion rotation = transform.localRotation;
			Vector3 euler = rotation.eulerAngles;
			euler.z = -speed + 180;
			rotation.eulerAngles = euler;
			transform.localRotation = rotation;
		}
	}
}
