/*
 * Shows the coin count from Locks.coins in a GUIText on the same object. Start styles and places
 * the text for the device and picks one of two layouts: beside a background texture, or alone in
 * the top-right corner with a "Coins: " prefix. Update rewrites the text only when the count
 * changes; in main-menu mode the object is deactivated after layout and Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class Coins : MonoBehaviour
{
	public int coins;
	public bool mainMenu;
	public GUITexture coinBackgroundTexture;
	public bool backgroundShowing;

	public Coins()
	{
		// Starts at -1 so that it differs from any non-negative count and the first Update writes
		// the text.
		coins = -1;
		backgroundShowing = true;
	}

	public void Start()
	{
		// Without a GUIText the script turns itself off, since every later step uses it.
		if (!guiText)
		{
			print("Coins needs a GUIText component!");
			enabled = false;
			return;
		}

		guiText.material.color = Color.black;
		// Stays true on devices that match no branch, which keep the background layout.
		bool large = true;

		if (Locks.device == Device.iPad)
		{
			guiText.fontSize = 36;
			Vector3 position = guiText.transform.position;
			position.x = 0.914f;
			guiText.transform.position = position;
			position = guiText.transform.position;
			position.y = 0.948f;
			guiText.transform.position = position;
			guiText.anchor = TextAnchor.LowerLeft;

			// The compact layout is only chosen when a background texture is assigned, since it
			// then hides that texture.
			if (coinBackgroundTexture && Screen.width <= 1024)
				large = false;
		}
		else if (Locks.device == Device.iPhone)
		{
			guiText.fontSize = 16;

			Vector3 position = guiText.transform.position;
			position.x = 0.904f;
			guiText.transform.position = position;
			position = guiText.transform.position;
			position.y = 0.958f;
			guiText.transform.position = position;
			guiText.anchor = TextAnchor.LowerLeft;

			// Narrow iPhones switch to the compact layout and a larger font of 24.
			if (coinBackgroundTexture && Screen.width <= 960) /*iphone 5 on ios7 16pt text*/
			{
				large = false;
				guiText.fontSize = 24;
			}
		}
		else if (Locks.os == OS.Android)
		{
			guiText.fontSize = 34;
			Vector3 position = guiText.transform.position;
			position.x = 0.904f;
			guiText.transform.position = position;
			position = guiText.transform.position;
			position.y = 0.952f;
			guiText.transform.position = position;
			guiText.anchor = TextAnchor.LowerLeft;

			if (coinBackgroundTexture && Screen.width < 1300)
			{
				guiText.fontSize = 36;
				large = false;
			}
		}

		// Compact layout: hides the background, anchors the text at its upper right and puts it 1%
		// in from the top-right corner by pixel offset; at 1280x720 the offset is (1267.2, 712.8).
		if (!large)
		{
			coinBackgroundTexture.gameObject.SetActive(false);

			guiText.fontStyle = FontStyle.Normal;
			guiText.anchor = TextAnchor.UpperRight;

			Vector3 position = guiText.transform.position;
			position.x = 0;
			guiText.transform.position = position;
			position = guiText.transform.position;
			position.y = 0;
			guiText.transform.position = position;

			Vector2 offset = guiText.pixelOffset;
			offset.x = Screen.width - Screen.width * 0.01f;
			guiText.pixelOffset = offset;
			offset = guiText.pixelOffset;
			offset.y = Screen.height - Screen.height * 0.01f;
			guiText.pixelOffset = offset;

			// Tells Update to add the "Coins: " prefix, since no background shows the coin
			// context.
			backgroundShowing = false;
		}

		if (mainMenu)
			gameObject.SetActive(false);
	}

	public void Update()
	{
		if (mainMenu)
			return;

		// Compares with the cached value so the text is rebuilt only when the count changes.
		if (coins != Locks.coins)
		{
			coins = Locks.coins;

			if (backgroundShowing)
				guiText.text = string.Empty + coins;
			else
				guiText.text = "Coins: " + coins;
		}
	}
}
