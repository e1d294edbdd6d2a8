/*
 * Steps through full-screen tutorial images. Start stretches each GUITexture to the screen size
 * and shows the first one. Every ended touch then shows the next image, and after the last one the
 * MainMenu scene is loaded.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Tutorial : MonoBehaviour
{
    public GUITexture[] screenGUITextures;
    public int current;
    public virtual void Start()
	{
		for (int i = 0; i < screenGUITextures.Length; i++)
		{
			// pixelInset is a Rect struct, so width and height are each set by copying it,
			// changing the copy and assigning it back.
			Rect inset = screenGUITextures[i].pixelInset;
			inset.width = Screen.width;
			screenGUITextures[i].pixelInset = inset;
			inset = screenGUITextures[i].pixelInset;
			inset.height = Screen.height;
			screenGUITextures[i].pixelInset = inset;
		}
		current = 0;
		show();
    }
	public virtual void show()
	{
		for (int i = 0; i < screenGUITextures.Length; i++)
		{
			screenGUITextures[i].gameObject.SetActive(current == i);
        }
    }
    public virtual void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended)
            {
                // Several touches ending in the same frame each advance one page.
                current++;
                if (current >= screenGUITextures.Length) Application.LoadLevel("MainMenu");
                else show();
            }
        }
    }
}
