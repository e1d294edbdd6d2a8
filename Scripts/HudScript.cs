/*
 * Converts the object's screen-fraction position into pixel offsets on the GUITexture inset. It
 * then zeroes the transform's x and y so the texture is placed by the inset alone. For example, x
 * 0.5 on an 800-pixel-wide screen adds 400 to the inset x.
 */
using UnityEngine;
[RequireComponent (typeof (GUITexture))]

[System.Serializable]
public class HudScript : MonoBehaviour

{
	private GUITexture gui;
	private Rect defaultRect;
	private Vector2 guiCenter;

	public virtual void Start ()
	{
		gui = GetComponent<GUITexture> ();
		defaultRect = gui.pixelInset;
		
		defaultRect.x += transform.position.x*Screen.width;
		defaultRect.y += transform.position.y*Screen.height;
		
		Vector3 position = transform.position;
		position.x = 0.0f;
		transform.position = position;
		position = transform.position;
		position.y = 0.0f;
		transform.position = position;
		
		guiCenter.x = defaultRect.x;
		guiCenter.y = defaultRect.y;
		
		Rect inset = gui.pixelInset;
		inset.x = guiCenter.x;
		gui.pixelInset = inset;
		inset = gui.pixelInset;
		inset.y = guiCenter.y;
		gui.pixelInset = inset;
	}

	public virtual void Disable ()
	{
		gameObject.SetActive (false);
	}

	public virtual void Update (){}
}
