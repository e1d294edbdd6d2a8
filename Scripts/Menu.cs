/*
 * Builds the main menu layout from the screen size, routes taps to scene loads, app exit, an
 * external store page or the purchase restore flow. While a modal alert is up, input is disabled
 * through SetAcceptInput and only the alert's Cancel and OK buttons respond. The restore flow
 * shows a waiting alert, asks the store kit component on the Locks object to restore, and
 * RestoreFinished or RestoreFailed swap that alert for a result alert if it is still showing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Menu : MonoBehaviour
{
	public GUITexture background;
	public GUITexture buttonOptions;
	public GUITexture buttonPlay;
	public GUITexture buttonTutorial;
	public GUITexture buttonExit;
	public GUITexture menuLogo;
	public GUITexture ad;
	public GUITexture sale;
	public GUITexture menuPicture;
	public GUITexture backgroundCoin;
	public Alert alert;
	public Locks locks;
	public GUITexture buttonRestorePurchases;
	public bool loadingButtonActive = false;
	public bool popUpActive = false;
	public bool acceptInput = true;
	public GUITexture restoreWaitAlertCancel;
	public GUITexture restoreWaitAlertOk;

	public virtual void Start()
	{
		Resources.UnloadUnusedAssets();
		SetAcceptInput(true);
		locks = GameObject.Find("Locks").GetComponent<Locks>();
		Game.lastPlaneLocation = false;
		// Unit is a tenth of the average screen side: at 1920x1080 it is 150, so the main buttons
		// are 450 by 150 pixels at y = 702.
		float unit = Screen.height + Screen.width;
		unit /= 2f;
		unit *= 0.1f;
		float buttonY = Screen.height * 0.65f;
		buttonRestorePurchases.gameObject.SetActive(true);
		buttonExit.gameObject.SetActive(true);
		backgroundCoin.gameObject.SetActive(false);
		background.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
		buttonOptions.pixelInset = new Rect(Screen.width * 0.36f, buttonY, unit * 3f, unit);
		buttonPlay.pixelInset = new Rect(Screen.width * 0.05f, buttonY, unit * 3f, unit);
		buttonExit.pixelInset = new Rect(Screen.width * 0.05f, Screen.height * 0.05f, unit * 3f, unit);
		buttonTutorial.pixelInset = new Rect(Screen.width * 0.67f, buttonY, unit * 3f, unit);
		ad.gameObject.SetActive(false);
		sale.gameObject.SetActive(false);
		menuLogo.pixelInset = new Rect(Screen.width * 0.1f, Screen.height * 0.8f, unit * 6f, unit * 1.4f);
		menuPicture.pixelInset = new Rect(Screen.width * 0f, Screen.height * 0f, unit * 8f, unit * 4.8f);
		backgroundCoin.pixelInset = new Rect(Screen.width * 0.82f, Screen.height * 0.93f, unit * 2.5f, unit * 2.5f * 0.25f);
		buttonRestorePurchases.pixelInset = new Rect(Screen.width * 0.7f, Screen.height * 0.1f, unit * 3f, unit * 3f / 6f);
		// Banner layout at 1920x1080: margin 56.16, halfHeight 266.76, banner 533.52 wide by
		// 266.76 high, sale at y about 390 above the ad at y about 67, both right-aligned.
		float top = buttonY;
		float margin = top * 0.08f;
		float halfHeight = (top - margin * 3f) * 0.5f;
		menuPicture.pixelInset = new Rect(Screen.width * 0f, Screen.height * 0.09f, unit * 8f, unit * 4.8f);
		float bannerWidth = halfHeight * 2f;
		sale.pixelInset = new Rect(Screen.width - margin * 0.75f - bannerWidth, margin * 2.2f + halfHeight, bannerWidth, bannerWidth * 0.5f);
		ad.pixelInset = new Rect(Screen.width - margin * 0.75f - bannerWidth, margin * 1.2f, bannerWidth, bannerWidth * 0.5f);
		sale.gameObject.SetActive(true);
		ad.gameObject.SetActive(true);
		// The ad banner is hidden on systems whose OS string contains "OS 4.0", the same check
		// Locks uses to lower quality.
		if (!string.IsNullOrEmpty(SystemInfo.operatingSystem) && SystemInfo.operatingSystem.Contains("OS 4.0"))
		{
			ad.gameObject.SetActive(false);
		}
		buttonRestorePurchases.pixelInset = new Rect(Screen.width * 0.67f, Screen.height * 0.9f, unit * 3f, unit * 3f / 6f);
	}

	public virtual void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			Vector2 pos = touch.position;
			if (touch.phase == TouchPhase.Ended)
			{
				// While input is blocked, only the alert buttons are checked, and the break stops
				// processing any further touches this frame.
				if (!acceptInput)
				{
					if (restoreWaitAlertCancel.enabled && restoreWaitAlertCancel.HitTest(pos))
					{
						SetAcceptInput(true);
						alert.gameObject.SetActive(false);
					}
					else if (restoreWaitAlertOk.enabled && restoreWaitAlertOk.HitTest(pos))
					{
						SetAcceptInput(true);
						alert.gameObject.SetActive(false);
					}
					break;
				}
				// The checks are exclusive and ordered, so where buttons overlap the first
				// matching one wins.
				if (buttonOptions.HitTest(pos))
				{
					Application.LoadLevel("MenuOptions");
				}
				else if (buttonPlay.HitTest(pos))
				{
					Application.LoadLevel("MenuEnvironment");
				}
				else if (buttonExit.gameObject.activeInHierarchy && buttonExit.HitTest(pos))
				{
					Application.Quit();
				}
				else if (buttonTutorial.HitTest(pos))
				{
					Application.LoadLevel("Tutorial");
				}
				else if (buttonRestorePurchases.HitTest(pos))
				{
					// Input stays blocked until an alert button is tapped or a result alert
					// replaces the waiting one.
					SetAcceptInput(false);
					alert.gameObject.SetActive(false);
					alert.Reset();
					alert.restoreWait = true;
					alert.Setup();
					alert.gameObject.SetActive(true);
					locks.GetComponent<AirplaneStoreKitManager>().SendMessage("RestorePurchases", gameObject);
				}
				else if (ad.HitTest(pos))
				{
					// The target page depends on the static store setting in Locks; any other
					// store value opens nothing.
					if (Locks.store == Store.iOS)
					{
						Application.OpenURL("http://www.dalbebex.com");
					}
					else if (Locks.store == Store.GooglePlay)
					{
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.ixranor.airplaneflyhawaii");
					}
					else if (Locks.store == Store.Amazon)
					{
						Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.ixranor.airplaneflyhawaii");
					}
				}
			}
		}
	}

	/// <summary>
	/// Also pushes the flag to every button's HighlightButton, so the five buttons stop reacting
	/// while an alert is up.
	/// </summary>
	public virtual void SetAcceptInput(bool accept)
	{
		acceptInput = accept;
		buttonPlay.GetComponent<HighlightButton>().acceptInput = accept;
		buttonOptions.GetComponent<HighlightButton>().acceptInput = accept;
		buttonTutorial.GetComponent<HighlightButton>().acceptInput = accept;
		buttonExit.GetComponent<HighlightButton>().acceptInput = accept;
		buttonRestorePurchases.GetComponent<HighlightButton>().acceptInput = accept;
	}

	public virtual IEnumerator RestoreFinished()
	{
		// The alert is checked only before the six second wait, so the success alert still appears
		// if the user dismissed the waiting alert during the wait.
		if (alert.gameObject.activeInHierarchy)
		{
			yield return new WaitForSeconds(6f);
			SetAcceptInput(false);
			alert.gameObject.SetActive(false);
			alert.Reset();
			alert.restoreSuccess = true;
			alert.Setup();
			alert.gameObject.SetActive(true);
		}
	}

	public virtual void RestoreFailed()
	{
		// Does nothing if the waiting alert was already dismissed.
		if (alert.gameObject.activeInHierarchy)
		{
			SetAcceptInput(false);
			alert.gameObject.SetActive(false);
			alert.Reset();
			alert.restoreFailed = true;
			alert.Setup();
			alert.gameObject.SetActive(true);
		}
	}
}
