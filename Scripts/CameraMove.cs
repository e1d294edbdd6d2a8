/*
 * Moves this object each frame by the horizontal and vertical input axes.
 */
using UnityEngine;

[System.Serializable]
public class CameraMove : MonoBehaviour
{
	public virtual void Update ()
	{
		transform.Translate (Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
	}
}
