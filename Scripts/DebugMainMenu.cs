/*
 * A debug menu that unlocks or resets all progress through the Locks object. On PC this is done
 * with the DebugUnlockAll and DebugReset input buttons, elsewhere by a touch that ends on the
 * matching text; each action hides its own label.
 */
using UnityEngine;

[System.Serializable]
public class DebugMainMenu : MonoBehaviour
{
	public GUIText unlockAll;
	public GUIText resetPreferences;

	public Locks locks;

	public void Start()
	{
		// Needs a GameObject named Locks with a Locks component present at Start; unlock and reset
		// go to that instance, while platform checks use static Locks fields.
		locks = GameObject.Find("Locks").GetComponent(typeof(Locks)) as Locks;
	}

	public void Update()
	{
		Vector2 touchPos;

		if (Locks.platform == Platform.PC)
		{
			// At most one action runs per frame, and unlock wins if both buttons go down together.
			if (Input.GetButtonDown("DebugUnlockAll"))
			{
				unlockAll.gameObject.SetActive(false);
				locks.UnlockAll();
			}
			else if (Input.GetButtonDown("DebugReset"))
			{
				resetPreferences.gameObject.SetActive(false);
				locks.LockAll();
			}
		}
		else
		{
			foreach (Touch t in Input.touches)
			{
				touchPos = t.position;
				if (t.phase == TouchPhase.Ended)
				{
					// Unlock is tested first, so a touch over both labels only unlocks.
					if (unlockAll.HitTest(touchPos))
					{
						unlockAll.gameObject.SetActive(false);
						locks.UnlockAll();
					}
					else if (resetPreferences.HitTest(touchPos))
					{
						resetPreferences.gameObject.SetActive(false);
						locks.LockAll();
					}
				}
			}
		}
	}
}
