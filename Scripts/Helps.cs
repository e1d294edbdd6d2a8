/*
 * Runs the in-flight tips and the auto-land button. Start reads the help and joystick options,
 * sizes the button per device, and shows the accelerator tip and the stop marker for the
 * destination airport. The tips are then retired step by step as TakeoffHelp, DirHelp and
 * FlyingSteady report progress, and each dismissal is saved in PlayerPrefs. The button appears on
 * entering the destination's auto-land zone. Tapping it pauses the game and opens a confirm alert
 * whose yes answer calls Game.AutoLand. Once more than three landings are counted, helps are
 * switched off in the stored options.
 */
using UnityEngine;

[System.Serializable]
public class Helps : MonoBehaviour

{
	public Settings settings;

	public GameObject destination;



	public GUITexture autoLand;



	public Alert alert;

	public bool acceptInput = true;

	

	public Game game;

	public bool alertUp = false;

	public GUITexture buttonYes;

	public GUITexture buttonNo;

	

	public Pause pause;



	public GameObject[] stopTips;

	public bool showStopTips = true;



	public GUITexture tipAccelerator;

	public GUITexture tipJoystick;

	public GUITexture tipDirection;



	public bool showAccel = true;

	public bool showTakeoff = true;

	public bool showDestinationDir = true;



	/// <summary>
	/// Makes a tap count only if it also began on the button; each began touch overwrites it, so
	/// the last finger down decides.
	/// </summary>
	private bool buttonBeganInAutoLand;

	private bool joystickDifferent = false;



	public virtual void Start ()

	{

		bool helpsOn = false;



		var joystickOption = PlayerPrefs.GetString("optionjoystick", "normal");



		// Any joystick option other than normal suppresses the joystick tip in TakeoffHelp.
		if (joystickOption != "normal")

			joystickDifferent = true;



		var helpOption = PlayerPrefs.GetString ("optionhelps");

			// A missing option reads as an empty string, so helps default to on.
			if (helpOption == "off")

				helpsOn = false;

			else

				helpsOn = true;



		alertUp = false;

		acceptInput = true;



		// Default layout, replaced on phones and Android tablets; phone buttons sit 0.19 screen
		// heights in from the right edge and are 0.15 heights square.
		autoLand.pixelInset = new Rect (Screen.width * 0.86f, Screen.height * 0.64f, Screen.height * 0.1f, Screen.height * 0.1f);



		if (Locks.device == Device.iPhone)

			autoLand.pixelInset = new Rect (Screen.width - Screen.height * 0.19f, Screen.height * 0.51f, Screen.height * 0.15f, Screen.height * 0.15f);

		else if (Locks.device == Device.AndroidPhone)

			autoLand.pixelInset = new Rect (Screen.width - Screen.height * 0.19f, Screen.height * 0.51f, Screen.height * 0.15f, Screen.height * 0.15f);

		else if (Locks.device == Device.AndroidTablet)

			autoLand.pixelInset = new Rect (Screen.width * 0.92f, Screen.height * 0.6f, Screen.height * 0.1f, Screen.height * 0.1f);



		if (!helpsOn) {

			showStopTips = false;

			showAccel = false;

			showTakeoff = false;

			showDestinationDir = false;

		} else {

			showStopTips = true;

			showAccel = PlayerPrefs.GetString ("tips_showAccel", "true") == "true";

			showTakeoff = PlayerPrefs.GetString ("tips_showTakeoff", "true") == "true";

			showDestinationDir = PlayerPrefs.GetString ("tips_showDestinationDir", "true") == "true";

		}



		tipAccelerator.gameObject.SetActive (showAccel);

		tipJoystick.gameObject.SetActive (false);

		tipDirection.gameObject.SetActive (false);



		// Runs before the stop markers are set, so a player past three landings gets none.
		CheckSuccessfulLandings ();



		tipAccelerator.pixelInset = new Rect (Screen.width * 0.15f, Screen.height * 0.2f, Screen.height * 0.2f, Screen.height * 0.2f);

		tipJoystick.pixelInset = new Rect (Screen.width * 0.7f, Screen.height * 0.2f, Screen.height * 0.2f, Screen.height * 0.2f);

		tipDirection.pixelInset = new Rect (Screen.width * 0.15f, Screen.height * 0.57f, Screen.height * 0.2f, Screen.height * 0.2f);



		// Marker index matches the airport number, so only the destination's marker is shown; null
		// entries are skipped.
		for (int i = 0; i < stopTips.Length; i++)

			if (stopTips [i])

				if (showStopTips && i == Game.destinationAirport)

					stopTips [i].SetActive (true);

				else

					stopTips [i].SetActive (false);

	}



	public virtual void SwitchPlane ()

	{

		destination = GameObject.Find ("Airport" + Game.destinationAirport + "AutoLandZone");

		// In debug mode the button shows at once and ExitTriggered never hides it; otherwise it
		// waits for EnterTriggered.
		autoLand.gameObject.SetActive (settings.debug);

	}



	public virtual void ExitTriggered (GameObject gameObject)

	{

		if (!settings.debug && gameObject == destination)

		{

			autoLand.gameObject.SetActive (false);

		}

	}

	public virtual void EnterTriggered (GameObject gameObject)

	{

		if (gameObject == destination)

			autoLand.gameObject.SetActive (true);

	}

	

	public virtual void Update ()

	{

		// Both answers unpause the game and restore input; only yes starts the auto-land.
		if (alertUp) {

			foreach (Touch t in Input.touches)

			if (t.phase == TouchPhase.Ended && buttonYes.HitTest(t.position)) {

				
				// inputOK is cleared while the alert is up and restored here.
				settings.inputOK = true;
				alert.gameObject.SetActive (false);

				alertUp = false;

				acceptInput = true;

				pause.SetPause(false, false);

				game.AutoLand ();
				

			}



			foreach (Touch t in Input.touches)

			if (t.phase == TouchPhase.Ended && buttonNo.HitTest(t.position)) {

				
				settings.inputOK = true;
				alert.gameObject.SetActive (false);

				alertUp = false;

				acceptInput = true;

				pause.SetPause(false, false);
				

			}
		}



		if (!acceptInput)

			return;



		if (!autoLand.gameObject.activeSelf)

			return;



		if (settings.crashed)

			return;



		foreach (Touch t in Input.touches)

		{

			
			if (t.phase == TouchPhase.Began)

				if (autoLand.HitTest(t.position))

					buttonBeganInAutoLand = true;

				else

					buttonBeganInAutoLand = false;



			if (t.phase == TouchPhase.Ended && autoLand.HitTest(t.position))

			{

				if (!buttonBeganInAutoLand) {

					continue;

				}


				settings.inputOK = false;
				pause.SetPause(true, false);

				

				acceptInput = false;



				alert.Reset();

				alert.autoLand = true;

				alert.Setup();

				alert.gameObject.SetActive (true);

				

				alertUp = true;

			}


		}
	}

	public virtual void BumpSuccessfulLandings ()

	{

		int successfulLandings = PlayerPrefs.GetInt ("tips_successfulLandings", 0);



		// The count stops at 100 so it stays bounded.
		if (successfulLandings < 100)

		successfulLandings++;



		PlayerPrefs.SetInt ("tips_successfulLandings", successfulLandings);



		CheckSuccessfulLandings ();

	}



	public virtual void CheckSuccessfulLandings ()

	{

		int successfulLandings = PlayerPrefs.GetInt ("tips_successfulLandings", 0);

		// A fourth landing turns helps off in the stored options and in this session's Settings,
		// so the next Start shows no stop markers.
		if (successfulLandings > 3) {

			showStopTips = false;

			PlayerPrefs.SetString ("optionhelps", "off");

			settings.helpsOn = false;

		}

	}



	public virtual void TakeoffHelp ()

	{

		// Each help step first retires the earlier tips and saves that, so they stay hidden in
		// later flights.
		if (showAccel) {

			showAccel = false;

			tipAccelerator.gameObject.SetActive (false);

			PlayerPrefs.SetString ("tips_showAccel", "false");

		}



		// Later tips appear only while helps are on, but earlier ones are retired regardless.
		if (!settings.helpsOn)

			return;



		if (showTakeoff && !joystickDifferent)

			tipJoystick.gameObject.SetActive (true);

	}



	public virtual void DirHelp ()

	{

		if (showAccel) {

			showAccel = false;

			tipAccelerator.gameObject.SetActive (false);

			PlayerPrefs.SetString ("tips_showAccel", "false");

		}



		if (showTakeoff) {

			showTakeoff = false;

			tipJoystick.gameObject.SetActive (false);

			PlayerPrefs.SetString ("tips_showTakeoff", "false");

		}



		if (!settings.helpsOn)

			return;



		if (showDestinationDir)

			tipDirection.gameObject.SetActive (true);

	}



	public virtual void FlyingSteady ()

	{

		if (showAccel) {

			showAccel = false;

			tipAccelerator.gameObject.SetActive (false);

			PlayerPrefs.SetString ("tips_showAccel", "false");

		}



		if (showTakeoff) {

			showTakeoff = false;

			tipJoystick.gameObject.SetActive (false);

			PlayerPrefs.SetString ("tips_showTakeoff", "false");

		}



		if (showDestinationDir) {

			showDestinationDir = false;

			tipDirection.gameObject.SetActive (false);

			PlayerPrefs.SetString ("tips_showDestinationDir", "false");

		}

	}

}
