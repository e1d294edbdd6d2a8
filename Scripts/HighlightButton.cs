/*
 * Tints a GUITexture with selectedColor while a finger rests or moves on it, and restores the
 * original color otherwise. When stayHighlightedAfterSelection is set, lifting a finger on it
 * latches selected, so the tint stays until the object is disabled.
 */
using UnityEngine;

[System.Serializable]
public class HighlightButton : MonoBehaviour

{



	public Color selectedColor = new Color (0.75f, 0.80f, 0.88f, 0.76f);

	public bool stayHighlightedAfterSelection = true;

	public bool stayHighlightedOnlyOnUp = false;

	private Color origColor;



	public bool selected = false;



	public bool acceptInput = true;



	public virtual void Start ()

	{

		origColor = guiTexture.color;

		
		acceptInput = true;

	}



	public virtual void OnDisable ()

	{

		selected = false;

	}

	

	public virtual void Update ()

	{

		// With input off, a latched selection keeps its tint.
		if (!acceptInput) {

			if (!selected)

				guiTexture.color = origColor;

			return;

		}



		bool buttonJustSelected = false;



		foreach (Touch t in Input.touches)

			if ((t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary) && guiTexture.HitTest(t.position)) {

				guiTexture.color = selectedColor;

				buttonJustSelected = true;

			}



		if (!buttonJustSelected && !selected)

			guiTexture.color = origColor;



		if (stayHighlightedAfterSelection)

			foreach (Touch t in Input.touches)

				if (t.phase == TouchPhase.Ended && guiTexture.HitTest(t.position)) {

					guiTexture.color = selectedColor;

					selected = true;

				}

	}

}
