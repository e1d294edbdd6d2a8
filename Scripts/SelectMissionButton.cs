/*
 * Starts a mission when its own texture is touched, or shows an unlock alert when the mission's
 * plane is locked. Start looks up the Locks component on the scene object named Locks, and Update
 * asks it about planeIndex.
 */
using System;
using UnityEngine;

//Holds data for takeoff and destination airport!

[Serializable]
public class SelectMissionButton : MonoBehaviour
{

	// Takeoff and destination airport
	public int takeoffAirport;
	public int destinationAirport;
	public int missionReward;
	public int planeIndex;
	public Locks locks;
	public MissionSelect missionSelect;
	public UnlockAlertScript alertBox;
	public bool acceptInput = true;
	public GUITexture lockGUITexture;
	public GUITexture loadingPleaseWait;

	public void Start()
	{
		GameObject lockContainer = GameObject.Find("Locks");
		locks = (Locks)lockContainer.GetComponent(typeof(Locks)); //gets the lock script
		acceptInput = true;
	}

	public void Update()
	{
		if (acceptInput)
		{
		
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					if (guiTexture.HitTest(touch.position))
					{
						// These statics are written before the lock check, so they hold this
						// mission's values even when the alert is shown instead.
						Game.takeoffAirport = takeoffAirport;
						Game.destinationAirport = destinationAirport;
						Game.missionReward = missionReward;
						Settings.planeIndex = planeIndex;
		
						if (locks.IsLocked(planeIndex) == false)
						{
							// Both branches stop the mission list taking input, leaving the
							// loading screen or the alert in control.
							missionSelect.SetAcceptInput(false);
							loadingPleaseWait.gameObject.SetActive(true);
							Application.LoadLevel("game");
						}
						else
						{
							missionSelect.SetAcceptInput(false);
							alertBox.planeIndex = planeIndex; //this is the plane the alertbox should display a sign for
							alertBox.packIndex = -1;
							alertBox.Setup();
							alertBox.missionSelect = missionSelect;
							alertBox.gameObject.SetActive(true);
						}
					}
				}
			}
		}
	}

	public void Main()
	{
		
	}
}
