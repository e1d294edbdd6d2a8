/*
 * Drives a GUITexture indicator that, while on, turns about its z axis every frame to follow the
 * direction between the current plane and the destination airport's landing zone.
 */
using UnityEngine;

public class MissionScript : MonoBehaviour {

	public GameObject destination;
	private GameObject plane;
	public Settings settings;
	public bool outlinedIndicator;
	public bool on;
	
	/// <summary>
	/// Until this is called, plane is null and Update does nothing.
	/// </summary>
	public void SwitchPlane(){
		plane = settings.target.gameObject;
	}

	public void Start () {
		if((Game.destinationAirport >0)){
			destination = GameObject.Find("Airport" + Game.destinationAirport + "SafeLandingZone");
		}
		Behaviour indicator = (Behaviour)GetComponent("GUITexture");
		// Tablets show the plain indicator and hide the outlined one; every other device does the
		// reverse.
		if(Locks.device == Device.AndroidTablet || Locks.device == Device.iPad){
			if(outlinedIndicator){
				indicator.enabled = false;
				on=false;
			}else{
				indicator.enabled = true;
				on=true;
			}
		}else{
			if(outlinedIndicator){
				on=true;
				indicator.enabled = true;
			}else{
				on=false;
				indicator.enabled = false;
			}
		}
	}

	public void Update () {
		if(on && plane != null && destination != null){
			Vector3 v = plane.transform.position - destination.transform.position;
			float angle = -Quaternion.LookRotation(v).eulerAngles.y;
			Quaternion q = transform.localRotation;
			Vector3 angles = q.eulerAngles;
			angles.z = angle;
			q.eulerAngles = angles;
			transform.localRotation = q;
		}
	}

}
