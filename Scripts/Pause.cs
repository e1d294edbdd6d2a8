/*
 * Lays out a pause button, a speed toggle and a three-button pause menu scaled to screen height,
 * then reacts to touches that end on them. SetPause stops time by setting Time.timeScale to 0 and
 * restores it from the timeScale field, so a speed chosen while paused takes effect on resume. It
 * also pauses or resumes audio and shows or hides the menu. The speed toggle swaps button1x and
 * button2x between 2.5x and normal speed, and SwitchPlane decides whether it is offered.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Pause : MonoBehaviour
{
	public GUITexture buttonPause;
	public GUITexture buttonMainMenu;
	public GUITexture buttonBackToGame;
	public GUITexture buttonExitGame;
	public bool pauseIsActive = false;
	public Settings settings;
	public GUITexture button1x;
	public GUITexture button2x;
	/// <summary>
	/// Speed restored on unpause: 2.5 after tapping button1x, 1 after tapping button2x.
	/// </summary>
	private float timeScale = 1f;
	
	public virtual void  Start()
	{
		// Default placement, replaced below for iPhone, Android phone and Android tablet; phones
		// get larger 0.15-height buttons anchored from the right edge.
		buttonPause.pixelInset = new Rect(Screen.width * 0.86f, Screen.height * 0.86f, Screen.height * 0.1f, Screen.height * 0.1f);
		if (Locks.device == Device.iPhone)
		{
			buttonPause.pixelInset = new Rect(Screen.width - (Screen.height * 0.19f), Screen.height * 0.83f, Screen.height * 0.15f, Screen.height * 0.15f);
		}
		else
		{
			if (Locks.device == Device.AndroidPhone)
			{
				buttonPause.pixelInset = new Rect(Screen.width - (Screen.height * 0.19f), Screen.height * 0.83f, Screen.height * 0.15f, Screen.height * 0.15f);
			}
			else
			{
				if (Locks.device == Device.AndroidTablet)
				{
					buttonPause.pixelInset = new Rect(Screen.width * 0.92f, Screen.height * 0.86f, Screen.height * 0.1f, Screen.height * 0.1f);
				}
			}
		}
		button1x.pixelInset = new Rect(Screen.width * 0.76f, Screen.height * 0.86f, Screen.height * 0.1f, Screen.height * 0.1f);
		if (Locks.device == Device.iPhone)
		{
			button1x.pixelInset = new Rect(Screen.width - (Screen.height * 0.39f), Screen.height * 0.83f, Screen.height * 0.15f, Screen.height * 0.15f);
		}
		else
		{
			if (Locks.device == Device.AndroidPhone)
			{
				button1x.pixelInset = new Rect(Screen.width - (Screen.height * 0.39f), Screen.height * 0.83f, Screen.height * 0.15f, Screen.height * 0.15f);
			}
			else
			{
				if (Locks.device == Device.AndroidTablet)
				{
					button1x.pixelInset = new Rect(Screen.width * 0.83f, Screen.height * 0.86f, Screen.height * 0.1f, Screen.height * 0.1f);
				}
			}
		}
		// Both toggles share one spot, and only one is active at a time after a tap.
		button2x.pixelInset = button1x.pixelInset;
		// An x of minus half the width centres each menu button on its object's position; the
		// three buttons are stacked 0.16 screen heights apart.
		buttonMainMenu.pixelInset = new Rect(Screen.height * - 0.2f, Screen.height * 0, Screen.height * 0.4f, Screen.height * 0.13f);
		buttonBackToGame.pixelInset = new Rect(Screen.height * - 0.2f, Screen.height * - 0.16f, Screen.height * 0.4f, Screen.height * 0.13f);
		buttonExitGame.pixelInset = new Rect(Screen.height * - 0.2f, Screen.height * - 0.32f, Screen.height * 0.4f, Screen.height * 0.13f);
		buttonPause.gameObject.SetActive(true);
		buttonMainMenu.gameObject.SetActive(false);
		buttonBackToGame.gameObject.SetActive(false);
		buttonExitGame.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Offers the speed toggle, showing button1x, only in debug mode or for planes 0, 1 and 3.
	/// </summary>
	public virtual void  SwitchPlane()
	{
		int planeIndex = Settings.planeIndex;
		if (settings.debug || planeIndex == 0 || planeIndex == 1 || planeIndex == 3)
		{
			button1x.gameObject.SetActive(true);
			button2x.gameObject.SetActive(false);
		}
		else
		{
			button1x.gameObject.SetActive(false);
			button2x.gameObject.SetActive(false);
		}
	}
	
	public virtual void  OnApplicationPause(bool  pause)
	{
		// Pauses with the menu only when the game is not already paused and time is still running.
		if (pause && !this.pauseIsActive && !(Time.timeScale <= 0))
		{
			SetPause(pause, true);
		}
		if (!pause && this.pauseIsActive)
		{
			foreach (Camera camera in settings.cameras)
			{
				AudioListener.pause = true;
			}
		}
	}
	
	/// <summary>
	/// Unpausing restarts the plane's sound only if sound is on; the buttons flag controls whether
	/// the menu follows the pause state.
	/// </summary>
	public virtual void  SetPause(bool  pause, bool  buttons)
	{
		pauseIsActive = pause;
		if (pause)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = timeScale;
			if (settings.soundOn)
			{
				settings.target.gameObject.GetComponent<PlaneMovement>().SoundOn();
			}
		}
		// Audio is paused on every pause but resumed only when sound is on.
		if (settings.soundOn || pause)
		{
			foreach (Camera camera in settings.cameras)
			{
				AudioListener.pause = pause;
			}
		}
		if (buttons)
		{
			buttonMainMenu.gameObject.SetActive(pause);
			buttonBackToGame.gameObject.SetActive(pause);
			buttonExitGame.gameObject.SetActive(pause);
		}
	}
	
	public virtual void  Update()
	{
		// Ignores all touches while settings.inputOK is false.
		if (!settings.inputOK)
		{
			return ;
		}
		foreach (Touch touch in Input.touches)
		{
			Vector2 curPosition = touch.position;
			// Only touches that end count as taps.
			if (touch.phase == TouchPhase.Ended)
			{
				if (this.buttonPause.HitTest(curPosition))
				{
					if (!pauseIsActive)
					{
						SetPause(true, true);
					}
					else
					{
						if (pauseIsActive)
						{
							SetPause(false, true);
						}
					}
				}
				// The else keeps one tap from hitting button2x right after button1x activates it
				// at the same spot.
				if (button1x.gameObject.activeSelf && button1x.HitTest(curPosition))
				{
					timeScale = 2.5f;
					if (!pauseIsActive)
					{
						// While paused only the stored speed changes; SetPause applies it on
						// resume.
						Time.timeScale = timeScale;
					}
					button1x.gameObject.SetActive(false);
					button2x.gameObject.SetActive(true);
				}
				else
				{
					if (button2x.gameObject.activeSelf && button2x.HitTest(curPosition))
					{
						timeScale = 1f;
						if (!pauseIsActive)
						{
							Time.timeScale = timeScale;
						}
						button1x.gameObject.SetActive(true);
						button2x.gameObject.SetActive(false);
					}
				}
				if (pauseIsActive)
				{
					if (this.buttonMainMenu.HitTest(curPosition))
					{
						// Unpausing first restores Time.timeScale, which otherwise would stay 0 in
						// the loaded scene.
						SetPause(false, true);
						Application.LoadLevel("MainMenu");
					}
					if (this.buttonExitGame.HitTest(curPosition))
					{
						Application.Quit();
					}
					if (this.buttonBackToGame.HitTest(curPosition))
					{
						SetPause(false, true);
					}
				}
			}
		}
	}
	
	public virtual void  Main()
	{
	}
}
