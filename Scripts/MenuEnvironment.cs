using UnityEngine;

[System.Serializable]
public class MenuEnvironment : MonoBehaviour
{
	public GUITexture background;
	public GUITexture menuText;
	public GUITexture backgroundCoin;
	public EnvironmentSelect[] environmentButtons;

	public virtual void Start ()
	{
		float factor = Screen.height + Screen.width;
		factor /= 2;
		factor *= 0.1f;

		background.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		menuText.pixelInset = new Rect (Screen.width * 0.05f, Screen.height * 0.85f, Screen.width * 0.5f, Screen.width * 0.05f);
		backgroundCoin.pixelInset = new Rect (Screen.width * 0.82f, Screen.height * 0.93f, factor * 2.5f, factor * 2.5f * 0.25f);

		// two rows of three, right of where the unlock alert opens
		for (int i = 0; i < environmentButtons.Length; i++)
		{
			environmentButtons[i].guiTexture.pixelInset = new Rect (Screen.width * (0.36f + (i % 3) * 0.21f), Screen.height * (i < 3 ? 0.45f : 0.1f), factor * 2.4f, factor * 2.4f);
			environmentButtons[i].Setup ();
		}
	}

	public virtual void enableButtons (bool enable)
	{
		foreach (EnvironmentSelect button in environmentButtons)
			button.SetAcceptInput (enable);
	}
}
