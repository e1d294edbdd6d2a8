using System;
using UnityEngine;

[System.Serializable]
public class Tutorial : MonoBehaviour
{
    public GUITexture[] screenGUITextures;
    public int @current;
    bool alwaysTrue = true;
    public virtual void Start()
	{
		for (int i = 0; i < screenGUITextures.Length; i++)
		{
			Rect _GUITexture3 = screenGUITextures[i].pixelInset;
			screenGUITextures[i].pixelInset = _GUITexture3 = new Rect(_GUITexture3.x, _GUITexture3.y, Screen.width, _GUITexture3.height);
			Rect _GUITexture4 = screenGUITextures[i].pixelInset;
			screenGUITextures[i].pixelInset = _GUITexture4 = new Rect(_GUITexture4.x, _GUITexture4.y, _GUITexture4.width, Screen.height);
		}
		@current = 0;
		show();
    }
	public virtual void show()
	{
		for (int i = 0; i < screenGUITextures.Length; i++)
		{
			screenGUITextures[i].gameObject.SetActive((@current == i));
        }
    }
    public virtual void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended)
            {
                @current++;
                if (@current >= screenGUITextures.Length) Application.LoadLevel("MainMenu");
                else show();
            }
        }
    }
}
