/*
 * Keeps the flare a fifth of the way from the player's plane toward its parent, retargeted on each
 * SwitchPlane.
 */
using UnityEngine;

[System.Serializable]
public class FlareScript : MonoBehaviour
{
	public Settings settings;

	public Transform plane;



	public virtual void Update ()
	{
		if (gameObject.activeInHierarchy && plane)  
			transform.position = Vector3.Lerp(plane.position, transform.parent.position, 0.2f);
	}

	public virtual void SwitchPlane ()
	{
		plane = settings.target;
	}
}
