/*
 * Shows the ground-plane distance from the player's plane to the destination airport's finish
 * point in a GUIText, scaled by 0.01. Start colors the text from the stored environment option and
 * sizes it per device. SwitchPlane must run before FixedUpdate shows anything, since it is what
 * sets both transforms.
 */
using UnityEngine;

[System.Serializable]
public class Distance : MonoBehaviour

{

	public Settings settings;

	

	private Transform target;

	private Transform destination;

	

	private float startingDistance;

	

	public bool tooClose;



	public virtual void Start ()

	{

		if (!guiText) {

			print ("Distance needs a GUIText component!");

			enabled = false;

			return;

		}

		

		var visualOption = PlayerPrefs.GetString("optionenvironment");

		

		if (visualOption == "night")

			guiText.material.color = Color.white;

		else

			guiText.material.color = Color.black;



		if (Locks.device == Device.iPad)

			guiText.fontSize = 20;

		else if (Locks.device == Device.iPhone)

			guiText.fontSize = 16;

		else if (Locks.device == Device.AndroidTablet)

			guiText.fontSize = 20;

		else if (Locks.device == Device.AndroidPhone)

			guiText.fontSize = 18;

	}



	public virtual void SwitchPlane ()

	{

		target = settings.target;

		destination = GameObject.Find ("Airport" + Game.destinationAirport + "FinishPoint").transform;

		if (!target || !destination) return;

		

		// startingDistance keeps the full 3D distance at switch time, while FixedUpdate measures
		// only x and z.
		startingDistance = Vector3.Distance (target.position, destination.position) * 0.01f;

			

		var visualOption = PlayerPrefs.GetString("optionenvironment");

		

		if (visualOption == "night")

			guiText.material.color = Color.white;

		else

			guiText.material.color = Color.black;

	}



	public virtual void FixedUpdate ()

	{

		if (!target || !destination) return;

		

		if (tooClose) {

			guiText.text = "DISTANCE: ---";

			return;

		}

			

		int myDistance = (int)(Vector3.Distance (new Vector3 (target.position.x, 0, target.position.z), new Vector3 (destination.position.x, 0, destination.position.z)) * 0.01f);

		

		// Only one zero is added, so 57 shows as 057 but 5 shows as 05.
		if (myDistance < 100)

			guiText.text = "DISTANCE: 0" + myDistance;

		else

			guiText.text = "DISTANCE: " + myDistance;

	}

}
