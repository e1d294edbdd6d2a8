/*
 * Holds mission state in static fields that survive scene loads, such as the airports, the reward
 * and the last landing spot. It ends a mission once landed reports arrival at the destination:
 * landed pays the reward into the coin total, saves it, freezes time and shows the success alert.
 * Update then waits for a tap on the alert's OK button to restore time and load the mission menu.
 * AutoLand cuts the reward and teleports the plane onto the destination finish point.
 */
using UnityEngine;

[System.Serializable]
public class Game : MonoBehaviour
{
	public static int takeoffAirport = 1;
	public static int destinationAirport = 2;
	public static int missionReward = 100;

	public static bool firstTimeLoading = true;

	public static bool lastPlaneLocation = false;

	public static Vector3 lastPlanePosition;
	public static Quaternion lastPlaneRotation;
	public static int lastAirport;

	
	/// <summary>
	/// Set by AutoLand; landed ignores calls until landingWaitTime seconds have passed since then.
	/// </summary>
	private float landingWaitStartTime;
	public float landingWaitTime = 1.3f;
	public Settings settings;
	public float autoLandRewardModifier = 0.5f;

	

	public GameObject dials;



	public GameObject alert;

	private bool done = false;

	public GUITexture alertOkButton;

	public GUIText alertRewardText;



	public virtual void Setup ()
	{
		if (firstTimeLoading)

		{

			firstTimeLoading = false;				

			runOnce ();

		}
	}



	public virtual void runOnce ()

	{

	}

	

	public virtual void Update ()

	{

		if (done)

		{

			Vector2 touchPos;

			foreach (Touch t in Input.touches) {

				touchPos = t.position;

				if (t.phase == TouchPhase.Ended && alertOkButton.HitTest(touchPos)) {
					Resources.UnloadUnusedAssets();

					Time.timeScale = 1;

					Application.LoadLevel("MenuMissionSelect");

				}

			}

		}

	}



	public virtual void AutoLand ()

	{

		landingWaitStartTime = Time.timeSinceLevelLoad;



		// With the default 0.5 modifier a reward of 100 becomes 50; the cast truncates, so 101
		// also becomes 50.
		missionReward = (int)(missionReward * autoLandRewardModifier);



		

		PlaneMovement planeMovement = settings.target.GetComponent<PlaneMovement> ();

		



		settings.LevelAirports ();





		GameObject finishPoint = GameObject.Find ("Airport" + destinationAirport + "FinishPoint");



		settings.target.transform.position = finishPoint.transform.position;



		// Roll and heading are copied from the finish point one axis at a time, then pitch takes
		// the plane's grounded rotation.
		float beginRot = finishPoint.transform.rotation.eulerAngles.z;

			Vector3 euler = settings.target.transform.rotation.eulerAngles;
			euler.z = beginRot;
			settings.target.transform.rotation = Quaternion.Euler (euler);



		beginRot = finishPoint.transform.rotation.eulerAngles.y;

			euler = settings.target.transform.rotation.eulerAngles;
			euler.y = beginRot;
			settings.target.transform.rotation = Quaternion.Euler (euler);



		beginRot = planeMovement.groundedRotation;

			euler = settings.target.transform.rotation.eulerAngles;
			euler.x = beginRot;
			settings.target.transform.rotation = Quaternion.Euler (euler);





		planeMovement.Stop ();

		

		settings.PokeScripts ();



		// Cycles cameras until index 1 is the active one.
		while (settings.cameraIndex != 1)

			settings.ChangeCamera ();

	}



	public virtual bool landed (string airport, Transform plane)

	{

		if (Time.timeSinceLevelLoad - landingWaitStartTime < landingWaitTime)

			return false;



		// Returns true at the destination even when the reward is already 0, as it is after the
		// first payout.
		if (!string.IsNullOrEmpty(airport) && destinationAirport > 0 && airport.Equals ("Airport" + destinationAirport)) {



			if (missionReward > 0) {



				Locks.coins += missionReward;



				if (Locks.coins > 0) {

					PlayerPrefs.SetInt ("coins", Locks.coins);

					PlayerPrefs.Save ();

				}



				if (plane) {

					Game.lastPlaneLocation = true;

					Game.lastPlanePosition = plane.position;

					Game.lastPlaneRotation = plane.localRotation;

					Game.lastAirport = Game.destinationAirport;

				}



				Time.timeScale = 0;



				dials.SetActive (false);



				alert.GetComponent<Alert> ().Reset ();

				alert.GetComponent<Alert> ().missionSuccess = true;

				alert.GetComponent<Alert> ().Setup ();

				alert.SetActive (true);



				alertRewardText.text = "" + missionReward;



				// Zeroing the reward keeps later calls from paying again.
				missionReward = 0;

				

				done = true;

			}



		    return true;

		} else

		return false;

	}
}
