/*
 * Runs an options screen that reads four string settings (difficulty, control scheme, helps,
 * sound) from PlayerPrefs, sizes and places its GUITextures from the screen dimensions, and shows
 * one value label per setting. Start calls Main first, so the fields hold the stored values before
 * defaults are filled in and label visibility is chosen. Each finished touch on a setting's button
 * advances that setting to its next value, swaps which label is enabled, and writes the new value
 * to PlayerPrefs. The done button saves the preferences and loads the MainMenu scene.
 */
using UnityEngine;

[System.Serializable]
public class MenuOptions : MonoBehaviour {
	public GUITexture background;
	public GUITexture buttonDifficulty;
	public GUITexture buttonJoystick;
	public GUITexture buttonHelps;
	public GUITexture buttonSound;
	public GUITexture buttonDone;
	
	public GUITexture menuLogo;
	/// <summary>
	/// The labels for one setting all get the same rectangle, so only the enabled one is visible in
	/// that slot.
	/// </summary>
	public GUITexture optionEasy;
	public GUITexture optionHard;
	public GUITexture optionHelpsOn;
	public GUITexture optionJoystickNormal;
	public GUITexture optionJoystickReversed;
	public GUITexture optionAccelerometerHigh;
	public GUITexture optionAccelerometerLow;
	public GUITexture optionNormal;
	public GUITexture optionHelpsOff;
	public GUITexture optionSoundOn;
	public GUITexture optionSoundOff;
	
	/// <summary>
	/// These hold the current value of each setting as a lowercase string; Main overwrites whatever
	/// the inspector held, and Update keeps them in step with PlayerPrefs.
	/// </summary>
	public string prefOptionDifficulty;
	public string prefOptionJoystick;
	public string prefOptionHelps;
	public string prefOptionSound;
	
	
	// Use this for initialization
	public virtual void Start () {
		// Loads the stored strings before the default checks below, which rely on these fields
		// being filled.
		Main();
		// Size unit is a tenth of the average of width and height; on an 800x480 screen, (480 +
		// 800) / 2 = 640, times 0.1 gives 64, so buttons are 192 by 64 pixels.
		float screenRatio = Screen.height + Screen.width;
		screenRatio /= 2;
		screenRatio *= 0.1f;
		
		// Positions are fractions of the screen, so the buttons form a column at 5% width with
		// rows at 56%, 42%, 28% and 14% height, and each value label sits at 32% width on its
		// button's row.
		background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		buttonJoystick.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.56f, screenRatio * 3, screenRatio * 1);
		buttonDifficulty.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.42f, screenRatio * 3, screenRatio * 1);
		buttonHelps.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.28f, screenRatio * 3, screenRatio * 1);
		buttonSound.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.14f, screenRatio * 3, screenRatio * 1);
		buttonDone.pixelInset = new Rect(Screen.width * 0.6f, Screen.height * 0.14f, screenRatio * 3, screenRatio * 1);
		menuLogo.pixelInset = new Rect(Screen.width * 0.1f, Screen.height * 0.7f, screenRatio * 6, screenRatio * 1.4f);
		optionEasy.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.42f, screenRatio * 3, screenRatio * 1);
		optionNormal.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.42f, screenRatio * 3, screenRatio * 1);
		optionHard.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.42f, screenRatio * 3, screenRatio * 1);
		optionJoystickNormal.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, screenRatio * 3, screenRatio * 1);
		optionJoystickReversed.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, screenRatio * 3, screenRatio * 1);
		optionAccelerometerLow.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, screenRatio * 3, screenRatio * 1);
		optionAccelerometerHigh.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.56f, screenRatio * 3, screenRatio * 1);
		optionHelpsOn.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.28f, screenRatio * 3, screenRatio * 1);
		optionHelpsOff.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.28f, screenRatio * 3, screenRatio * 1);
		optionSoundOn.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.14f, screenRatio * 3, screenRatio * 1);
		optionSoundOff.pixelInset = new Rect(Screen.width * 0.32f, Screen.height * 0.14f, screenRatio * 3, screenRatio * 1);
		
		// PlayerPrefs.GetString returns an empty string for a missing key, so on first run the
		// defaults below apply; they are kept only in memory until a button writes a value.
		if (prefOptionDifficulty == string.Empty) {
			prefOptionDifficulty = "normal";
		}
		
		if (prefOptionJoystick == string.Empty) {
			prefOptionJoystick = "normal";
		}
		
		if (prefOptionHelps == string.Empty) {
			prefOptionHelps = "on";
		}
		
		if (prefOptionSound == string.Empty) {
			prefOptionSound = "on";
		}
		
		// A stored value matching none of the expected strings leaves that group's labels in
		// whatever enabled state the scene gave them.
		if (prefOptionDifficulty == "normal") {
			optionNormal.enabled = true;
			optionEasy.enabled = false;
			optionHard.enabled = false;
		}
		
		if (prefOptionDifficulty == "easy") {
			optionNormal.enabled = false;
			optionEasy.enabled = true;
			optionHard.enabled = false;
		}
		
		if (prefOptionDifficulty == "hard") {
			optionNormal.enabled = false;
			optionEasy.enabled = false;
			optionHard.enabled = true;
		}
		
		if (prefOptionJoystick == "normal") {
			optionJoystickNormal.enabled = true;
			optionJoystickReversed.enabled = false;
			optionAccelerometerLow.enabled = false;
			optionAccelerometerHigh.enabled = false;
		}
		
		if (prefOptionJoystick == "reversed") {
			optionJoystickNormal.enabled = false;
			optionJoystickReversed.enabled = true;
			optionAccelerometerLow.enabled = false;
			optionAccelerometerHigh.enabled = false;
		}
		
		if (prefOptionJoystick == "accelerometerlow") {
			optionJoystickNormal.enabled = false;
			optionJoystickReversed.enabled = false;
			optionAccelerometerLow.enabled = true;
			optionAccelerometerHigh.enabled = false;
		}
		
		if (prefOptionJoystick == "accelerometerhigh") {
			optionJoystickNormal.enabled = false;
			optionJoystickReversed.enabled = false;
			optionAccelerometerLow.enabled = false;
			optionAccelerometerHigh.enabled = true;
		}
		
		if (prefOptionHelps == "on") {
			optionHelpsOn.enabled = true;
			optionHelpsOff.enabled = false;
		}
		
		if (prefOptionHelps == "off") {
			optionHelpsOn.enabled = false;
			optionHelpsOff.enabled = true;
		}
		
		if (prefOptionSound == "on") {
			optionSoundOn.enabled = true;
			optionSoundOff.enabled = false;
		}
		
		if (prefOptionSound == "off") {
			optionSoundOn.enabled = false;
			optionSoundOff.enabled = true;
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Vector2 touchPosition;
		
		// Reacting only to the Ended phase means a tap acts once, when the finger lifts, rather
		// than on every frame it is held; several touches ending in the same frame are each
		// handled.
		foreach (Touch touch in Input.touches) {
			touchPosition = touch.position;
			if (touch.phase == TouchPhase.Ended) {
				if (buttonDone.HitTest(touchPosition)) {
					// Save writes the pending preference changes to storage before the scene
					// changes.
					PlayerPrefs.Save();
					Application.LoadLevel("MainMenu");
				}
				
				// Cycles normal, reversed, accelerometerlow, accelerometerhigh, then back to
				// normal; the else-if chain makes one tap advance exactly one step instead of
				// cascading through every branch after the value changes.
				if (buttonJoystick.HitTest(touchPosition)) {
					if (prefOptionJoystick == "normal") {
						optionJoystickReversed.enabled = true;
						optionJoystickNormal.enabled = false;
						optionAccelerometerLow.enabled = false;
						optionAccelerometerHigh.enabled = false;
						PlayerPrefs.SetString("optionjoystick", "reversed");
						// The field must change with the stored key so the next tap continues from
						// the new value.
						prefOptionJoystick = "reversed";
					} else if (prefOptionJoystick == "reversed") {
						optionJoystickReversed.enabled = false;
						optionJoystickNormal.enabled = false;
						optionAccelerometerLow.enabled = true;
						optionAccelerometerHigh.enabled = false;
						PlayerPrefs.SetString("optionjoystick", "accelerometerlow");
						prefOptionJoystick = "accelerometerlow";
					} else if (prefOptionJoystick == "accelerometerlow") {
						optionJoystickReversed.enabled = false;
						optionJoystickNormal.enabled = false;
						optionAccelerometerLow.enabled = false;
						optionAccelerometerHigh.enabled = true;
						PlayerPrefs.SetString("optionjoystick", "accelerometerhigh");
						prefOptionJoystick = "accelerometerhigh";
					} else if (prefOptionJoystick == "accelerometerhigh") {
						optionJoystickReversed.enabled = false;
						optionJoystickNormal.enabled = true;
						optionAccelerometerLow.enabled = false;
						optionAccelerometerHigh.enabled = false;
						PlayerPrefs.SetString("optionjoystick", "normal");
						prefOptionJoystick = "normal";
					}
				}
				
				// Cycles normal, hard, easy, then back to normal, updating both the visible label
				// and the stored key.
				if (buttonDifficulty.HitTest(touchPosition)) {
					if (prefOptionDifficulty == "normal") {
						optionNormal.enabled = false;
						optionEasy.enabled = false;
						optionHard.enabled = true;
						PlayerPrefs.SetString("optiondifficulty", "hard");
						prefOptionDifficulty = "hard";
					} else if (prefOptionDifficulty == "hard") {
						optionNormal.enabled = false;
						optionEasy.enabled = true;
						optionHard.enabled = false;
						PlayerPrefs.SetString("optiondifficulty", "easy");
						prefOptionDifficulty = "easy";
					} else if (prefOptionDifficulty == "easy") {
						optionNormal.enabled = true;
						optionEasy.enabled = false;
						optionHard.enabled = false;
						PlayerPrefs.SetString("optiondifficulty", "normal");
						prefOptionDifficulty = "normal";
					}
				}
				
				// Toggles helps between on and off.
				if (buttonHelps.HitTest(touchPosition)) {
					if (prefOptionHelps == "on") {
						optionHelpsOn.enabled = false;
						optionHelpsOff.enabled = true;
						PlayerPrefs.SetString("optionhelps", "off");
						prefOptionHelps = "off";
					} else if (prefOptionHelps == "off") {
						optionHelpsOn.enabled = true;
						optionHelpsOff.enabled = false;
						PlayerPrefs.SetString("optionhelps", "on");
						// Turning helps back on also resets the tip flags to true and the
						// successful-landing count to 0, so the tips show again from the start.
						PlayerPrefs.SetString("tips_showAccel", "true");
						PlayerPrefs.SetString("tips_showTakeoff", "true");
						PlayerPrefs.SetString("tips_showDestinationDir", "true");
						PlayerPrefs.SetInt("tips_successfulLandings", 0);
						prefOptionHelps = "on";
					}
				}
				
				// Toggles sound between on and off, writing the choice under the key optionsound.
				if (buttonSound.HitTest(touchPosition)) {
					if (prefOptionSound == "on") {
						optionSoundOn.enabled = false;
						optionSoundOff.enabled = true;
						PlayerPrefs.SetString("optionsound", "off");
						prefOptionSound = "off";
					} else if (prefOptionSound == "off") {
						optionSoundOn.enabled = true;
						optionSoundOff.enabled = false;
						PlayerPrefs.SetString("optionsound", "on");
						prefOptionSound = "on";
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reads the four settings from PlayerPrefs; a missing key gives an empty string, which Start
	/// then replaces with a default.
	/// </summary>
	public virtual void Main () {
		prefOptionDifficulty = PlayerPrefs.GetString("optiondifficulty");
		prefOptionJoystick = PlayerPrefs.GetString("optionjoystick");
		prefOptionHelps = PlayerPrefs.GetString("optionhelps");
		prefOptionSound = PlayerPrefs.GetString("optionsound");
	}
}
