/*
 * Places a back button near the top-right corner, sized for the device, and loads the level named
 * by levelToLoad when a touch ends over it. Start needs a HighlightButton on the same object, and
 * SetAcceptInput switches input for this script and that highlight together.
 */
using UnityEngine;

[System.Serializable]
public class BackButton : MonoBehaviour
{
	public Settings settings;
	public string levelToLoad;

	public bool acceptInput;
	private HighlightButton highlight;

	public BackButton()
	{
		acceptInput = true;
	}

	public void Start()
	{
		highlight = gameObject.GetComponent(typeof(HighlightButton)) as HighlightButton;

		acceptInput = true;
		highlight.acceptInput = true;

		// The smaller of 17% of width and 15.5% of height: at 1920x1080 this is min(326.4, 167.4)
		// = 167.4 pixels, used to pull the button in from the top-right edges.
		float buttonSize = Mathf.Min(Screen.width * 0.17f, Screen.height * 0.155f);

		if (Locks.device == Device.AndroidTablet)
		{
			guiTexture.pixelInset = new Rect(Screen.width - buttonSize * 0.8f, Screen.height - buttonSize * 1.2f, Screen.height * 0.1f, Screen.height * 0.1f);
		}
		else if (Locks.device == Device.AndroidPhone)
		{
			float buttonInset = Screen.height * 0.14f;
			// Android phones use a square 14% of height on a side, placed inward by that size plus
			// a fraction of buttonSize.
			guiTexture.pixelInset = new Rect(Screen.width - (buttonInset + buttonSize * 0.1f), Screen.height - (buttonInset + buttonSize * 0.61f), buttonInset, buttonInset);
		}
		else
		{
			guiTexture.pixelInset = new Rect(Screen.width - buttonSize, Screen.height - buttonSize * 1.4f, Screen.height * 0.14f, Screen.height * 0.14f);
		}
	}

	/// <summary>
	/// Keeps the highlight in step with this script so the button neither reacts nor highlights
	/// while input is off.
	/// </summary>
	public void SetAcceptInput(bool accept)
	{
		acceptInput = accept;
		if (highlight)
			highlight.acceptInput = accept;
	}

	public void Update()
	{
		if (!acceptInput)
			return;

		Vector2 touchPos;
		foreach (Touch t in Input.touches)
		{
			touchPos = t.position;
			// Acts only when a touch is released over the button, so a press that slides off does
			// nothing.
			if (t.phase == TouchPhase.Ended && guiTexture.HitTest(touchPos))
				Application.LoadLevel(levelToLoad);
		}
	}
}
