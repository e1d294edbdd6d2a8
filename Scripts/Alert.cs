/*
 * Lays out and shows pop-up alerts. Setup sizes everything from GetFactor, hides every alert
 * texture, styles the reward text for the device, and then shows the one alert that the flags
 * pick. A caller sets one flag, usually after Reset clears the rest, and then calls Setup. Within
 * this class only Setup reads the flags, so a flag set later has no effect until Setup runs again.
 */
using UnityEngine;

[System.Serializable]
public class Alert : MonoBehaviour
{
	public bool autoLand;
	public bool missionSuccess;
	public bool restoreFailed;
	public bool restoreSuccess;
	public bool restoreWait;

	public GUITexture missionSuccessBackground;
	public GUITexture restoreFailedBackground;
	public GUITexture restoreWaitBackground;
	public GUITexture restoreSuccessBackground;
	public GUITexture autoLandBackground;

	public GUITexture alertButtonCancel;
	public GUITexture alertButtonNo;
	public GUITexture alertButtonOk;
	public GUITexture missionSuccessAlertButtonOk;
	public GUITexture restoreAlertButtonOk;
	public GUITexture restoreAlertButtonCancel;
	public GUITexture alertButtonYes;
	public GUITexture alertButtonUnlock;

	public GUIText alertRewardText;

	/// <summary>
	/// Screen-relative unit used for all alert sizes: a tenth of the mean of width and height. For
	/// 1920x1080 that is (3000/2)*0.1 = 150 pixels.
	/// </summary>
	public float GetFactor()
	{
		float factor = Screen.height + Screen.width;
		factor /= 2;
		factor *= 0.1f;
		return factor;
	}

	/// <summary>
	/// Clears every alert flag so that the next Setup shows no alert.
	/// </summary>
	public void Reset()
	{
		autoLand = false;
		missionSuccess = false;
		restoreFailed = false;
		restoreSuccess = false;
		restoreWait = false;
	}

	public void Setup()
	{
		float factor = GetFactor();
		// Alert backgrounds are 5 units square, so 750 pixels at 1920x1080; mission success is
		// centred, at ((1920-750)/2, (1080-750)/2) = (585, 165).
		float alertRect = factor * 5;
		int alertHeight = 45;

		missionSuccessBackground.pixelInset = new Rect((Screen.width - alertRect) / 2, (Screen.height - alertRect) / 2, alertRect, alertRect);
		// The auto-land panel sits at the left and is shifted down by alertHeight; its Yes and No
		// buttons are later shifted by the same 45 pixels less 10 so they stay on it.
		autoLandBackground.pixelInset = new Rect(0, -alertHeight, alertRect, alertRect);

		missionSuccessBackground.enabled = false;
		autoLandBackground.enabled = false;

		alertButtonOk.pixelInset = new Rect(factor, factor * 1.5f, factor * 3, factor);
		alertButtonYes.pixelInset = new Rect(factor, factor * 1.5f, factor * 3, factor);
		alertButtonUnlock.pixelInset = new Rect(factor, factor * 1.5f, factor * 3, factor);

		alertButtonCancel.pixelInset = new Rect(factor, factor * 0.2f, factor * 3, factor);
		alertButtonNo.pixelInset = new Rect(factor, factor * 0.2f, factor * 3, factor);

		missionSuccessAlertButtonOk.enabled = false;
		alertButtonOk.enabled = false;
		alertButtonYes.enabled = false;
		alertButtonUnlock.enabled = false;
		alertButtonCancel.enabled = false;
		alertButtonNo.enabled = false;
		// The restore textures go through SetEnabled, which skips any that are unassigned, while
		// the others above are set directly.
		SetEnabled(restoreAlertButtonOk, false);
		SetEnabled(restoreAlertButtonCancel, false);
		SetEnabled(restoreSuccessBackground, false);
		SetEnabled(restoreFailedBackground, false);
		SetEnabled(restoreWaitBackground, false);

		// Device is checked before OS, so iPad and iPhone keep their own layout; an Android device
		// is matched by OS; any other device leaves the reward text unchanged.
		if (Locks.device == Device.iPad)
		{
			alertRewardText.pixelOffset = new Vector2(Screen.width / 2 + factor * 0.25f, Screen.height / 2 - factor * 0.27f);
			alertRewardText.material.color = Color.white;
			alertRewardText.enabled = false;
			alertRewardText.fontSize = 60;
			// On iPads up to 1024 pixels wide the text sits higher, 0.11 units below centre
			// instead of 0.27.
			if (Screen.width <= 1024)
				alertRewardText.pixelOffset = new Vector2(Screen.width / 2 + factor * 0.25f, Screen.height / 2 - factor * 0.11f);
		}
		else if (Locks.device == Device.iPhone)
		{
			alertRewardText.pixelOffset = new Vector2(Screen.width / 2 + factor * 0.25f, Screen.height / 2 - factor * 0.27f);
			alertRewardText.material.color = Color.white;
			alertRewardText.enabled = false;
			alertRewardText.fontSize = 30;
		}
		else if (Locks.os == OS.Android)
		{
			alertRewardText.pixelOffset = new Vector2(Screen.width / 2 + factor * 0.25f, Screen.height / 2 - factor * 0.27f);
			alertRewardText.material.color = Color.white;
			alertRewardText.enabled = false;
			alertRewardText.fontSize = 60;
			// Narrow Android screens anchor the text at its upper left and drop it to 0.43 units
			// below centre.
			if (Screen.width < 1300)
			{
				alertRewardText.anchor = TextAnchor.UpperLeft;
				alertRewardText.pixelOffset = new Vector2(Screen.width / 2 + factor * 0.25f, Screen.height / 2 - factor * 0.43f);
			}
		}

		// Only the first set flag is shown, in the order mission success, auto land, restore
		// success, restore failed, restore wait.
		if (missionSuccess)
		{
			missionSuccessBackground.enabled = true;
			missionSuccessAlertButtonOk.enabled = true;
			alertRewardText.enabled = true;
			missionSuccessAlertButtonOk.pixelInset = new Rect(Screen.width / 2 - factor * 1.5f, Screen.height / 2 - factor * 2.1f, factor * 3, factor);
		}
		else if (autoLand)
		{
			autoLandBackground.enabled = true;
			alertButtonYes.enabled = true;
			alertButtonNo.enabled = true;
			alertButtonYes.pixelInset = new Rect(factor, factor * 1.5f - alertHeight + 10, factor * 3, factor);
			alertButtonNo.pixelInset = new Rect(factor, factor * 0.2f - alertHeight + 10, factor * 3, factor);
		}
		else if (restoreSuccess)
		{
			restoreSuccessBackground.enabled = true;
			restoreAlertButtonOk.enabled = true;
			restoreSuccessBackground.pixelInset = new Rect(Screen.width / 2 - factor * 2, Screen.height / 2 - factor * 2.5f, factor * 4, factor * 5);
			// The OK button is 2 units wide and 0.6 tall, centred across the screen; at factor 150
			// that is 300x90 pixels starting 150 pixels left of centre.
			restoreAlertButtonOk.pixelInset = new Rect(Screen.width / 2 - factor * 1, Screen.height / 2 - factor * 1.5f, factor * 2, factor * 2 * 0.3f);
		}
		else if (restoreFailed)
		{
			restoreFailedBackground.enabled = true;
			restoreAlertButtonOk.enabled = true;
			restoreFailedBackground.pixelInset = new Rect(Screen.width / 2 - factor * 2, Screen.height / 2 - factor * 2.5f, factor * 4, factor * 5);
			restoreAlertButtonOk.pixelInset = new Rect(Screen.width / 2 - factor * 1, Screen.height / 2 - factor * 1.5f, factor * 2, factor * 2 * 0.3f);
		}
		else if (restoreWait)
		{
			restoreWaitBackground.enabled = true;
			restoreWaitBackground.pixelInset = new Rect(Screen.width / 2 - factor * 2, Screen.height / 2 - factor * 2.5f, factor * 4, factor * 5);
		}
	}

	/// <summary>
	/// Uses Unity's object-to-bool test, so a missing texture is skipped without error.
	/// </summary>
	public void SetEnabled(GUITexture texture, bool enable)
	{
		if (texture)
			texture.enabled = enable;
	}
}
