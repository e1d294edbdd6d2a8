// Stand-ins for the asset-store components and runtime the scripts use: Edelweiss Cloud System's
// CS_Cloud and FS_ShadowSimple (plain holders of what the scripts set), the mobile Joystick (its
// position follows a touch held over its GUITexture, each axis -1..1 from the centre), and the
// UnityScript runtime's Array (an ArrayList).
using System.Collections;
using UnityEngine;

namespace Edelweiss.CloudSystem
{
	public class CS_Cloud : MonoBehaviour
	{
		public float Fading = 1;
	}
}

namespace UnityScript.Lang
{
	public class Array : ArrayList { }
}

public class FS_ShadowSimple : MonoBehaviour
{
	public float size = 1;
	public float shadowHoverHeight;
	public bool adjustSize = true;

	public void SetSize(float size) { this.size = size; }
}

// The throttle kind stays where it is let go, starts at idle and Stop() pulls it back to idle;
// the stick kind springs back to the centre when let go.
public class Joystick : MonoBehaviour
{
	public bool throttle;
	public Vector2 position;
	int finger = -1;

	void Start()
	{
		if (throttle) position.y = -1;
	}

	public void Stop()
	{
		position = new Vector2(0, -1);
		finger = -1;
	}

	void Update()
	{
		Rect r = guiTexture.GetScreenRect();
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Began && finger == -1 && r.Contains(t.position)) finger = t.fingerId;
			if (t.fingerId != finger) continue;
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				finger = -1;
				if (!throttle) position = Vector2.zero;
				continue;
			}
			position.x = Mathf.Clamp((t.position.x - (r.x + r.width / 2)) / (r.width / 2), -1, 1);
			position.y = Mathf.Clamp((t.position.y - (r.y + r.height / 2)) / (r.height / 2), -1, 1);
		}
	}
}
