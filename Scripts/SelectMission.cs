/*
 * Lays out a mission-select panel and lets a toggle button open and close it by touch. Start first
 * calls Main to size and place each texture from the current screen size, then enables the panel
 * so it starts open. After that, Update shows or hides the background, title and both mission
 * buttons together, while the toggle button itself stays visible.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectMission : MonoBehaviour
{
	public GUITexture buttonSelectMission;
	public GUITexture selectMissionBackground;
	public GUITexture selectMissionText;
	public GUITexture buttonSelectMission1a;
	public GUITexture buttonSelectMission1b;
	public bool missionSelectIsActive;
	public GUIText missionSelect1Text;

	public void Start()
	{
		Main();
		missionSelectIsActive = true;
		buttonSelectMission.enabled = true;
		selectMissionBackground.enabled = true;
		selectMissionText.enabled = true;
		buttonSelectMission1a.enabled = true;
		buttonSelectMission1b.enabled = true;
	}

	public void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			// Acting on Ended means a tap toggles on release; each ended touch over the button
			// flips the state again, so two in one frame cancel out.
			if (touch.phase == TouchPhase.Ended)
			{
				if (buttonSelectMission.HitTest(touch.position))
				{
					if (missionSelectIsActive == false)
					{
						missionSelectIsActive = true;
						selectMissionBackground.enabled = true;
						selectMissionText.enabled = true;
						buttonSelectMission1a.enabled = true;
						buttonSelectMission1b.enabled = true;
					}
					else if (missionSelectIsActive)
					{
						missionSelectIsActive = false;
						selectMissionBackground.enabled = false;
						selectMissionText.enabled = false;
						buttonSelectMission1a.enabled = false;
						buttonSelectMission1b.enabled = false;
					}
				}
			}
		}

	}

	/// <summary>
	/// Positions use fractions of screen width and height, but sizes scale only with height; on a
	/// 1024x768 screen the toggle button lands at 880.64, 660.48 and is 76.8 pixels square.
	/// </summary>
	public void Main()
	{
	
		//buttonok
		buttonSelectMission.pixelInset = new Rect(Screen.width * 0.86f,   Screen.height * 0.86f,    Screen.height * 0.1f,  Screen.height * 0.1f); //x2, y2 = y * 1.171875(screen ratio)
		
		//background
		selectMissionBackground.pixelInset = new Rect(Screen.width * 0.2f, Screen.height * 0.1f,    Screen.height * 0.936f,  Screen.height * 0.8f); //x2, y2 = y * 1.171875(screen ratio)
		
		//select text
		selectMissionText.pixelInset = new Rect(Screen.width * 0.2f, Screen.height * 0.8f,    Screen.height * 0.936f,  Screen.height * 0.08f * 1.17f); //x2, y2 = y * 1.171875(screen ratio)
		
		//mission 1a
		buttonSelectMission1a.pixelInset = new Rect(Screen.width * 0.23f, Screen.height * 0.7f,    Screen.height * 0.14f,  Screen.height * 0.07f); //x2, y2 = y * 1.171875(screen ratio)
		
		//mission 1b
		buttonSelectMission1b.pixelInset = new Rect(Screen.width * 0.35f, Screen.height * 0.7f,    Screen.height * 0.7f,  Screen.height * 0.07f); //x2, y2 = y * 1.171875(screen ratio)

	}
}
