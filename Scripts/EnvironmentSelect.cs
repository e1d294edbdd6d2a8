/*
 * Menu tile for one environment. A tap on an unlocked tile stores the environment choice and loads
 * the plane-select scene. A tap on a locked one stores the choice anyway and opens the unlock
 * alert with the menu buttons disabled. Setup must run before Update, since it finds the Locks
 * object and places a lock icon over the tile's top-right corner. OnAlertClose re-enables the menu
 * and hides the icon if the environment is now unlocked.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentSelect : MonoBehaviour

{
	// variables pertaining specifically to this environment option
	public string environment;
	public int environmentIndex;

	private Locks locks;

	public GUITexture[] lockGUITextures;
	public GUITexture lockGameObject;

	public UnlockAlertScript alertBox;
	public MenuEnvironment menuEnvironment;
	
	public bool acceptInput = true;
	
	public BackButton backButton;



	private float factor = 1;



	public virtual void Setup ()

	{

		locks = GameObject.Find ("Locks").GetComponent<Locks> ();



		// factor is a tenth of the mean screen side; for 1024x768 it is (1792/2)*0.1 = 89.6, so
		// the lock icon ends up about 72 pixels square.
		factor = Screen.height + Screen.width;

		factor /= 2;

		factor *= 0.1f;

		

		acceptInput = true;



		if (locks.IsEnvLocked (environmentIndex))

		{

		lockGameObject = GetLock ();



		// border is negative, so subtracting it pushes the icon out past the tile's right and top
		// edges by a sixth of its width.
		float border = -lockGameObject.pixelInset.width / 6;



		Rect inset = lockGameObject.pixelInset;

		inset.x = guiTexture.pixelInset.xMax - lockGameObject.pixelInset.width - border;

		lockGameObject.pixelInset = inset;

		inset = lockGameObject.pixelInset;

		inset.y = guiTexture.pixelInset.yMax - lockGameObject.pixelInset.height - border;

		lockGameObject.pixelInset = inset;

		

		lockGameObject.pixelInset = new Rect (guiTexture.pixelInset.xMax - lockGameObject.pixelInset.width - border, guiTexture.pixelInset.yMax - lockGameObject.pixelInset.height - border, factor * 0.8f, factor * 0.8f);

		}

	}



	public virtual void SetAcceptInput(bool accept)

	{

		acceptInput = accept;

		backButton.SetAcceptInput(accept);

	}

	

	

	public virtual void Update ()

	{
		if (!acceptInput || alertBox.gameObject.activeSelf)

			return;



		foreach (Touch t in Input.touches) {

			if (t.phase == TouchPhase.Ended && guiTexture.HitTest (t.position)) {

				if (!locks.IsEnvLocked (environmentIndex)){

					PlayerPrefs.SetString ("optionenvironment", environment);

					Application.LoadLevel("MenuPlaneSelect");

				}

				else {

					PlayerPrefs.SetString ("optionenvironment", environment);

					alertBox.environmentIndex = environmentIndex;

					alertBox.environmentSelect = this;

					alertBox.Setup ();

					alertBox.gameObject.SetActive (true);

					menuEnvironment.enableButtons(false);

				}

			}

		}

	}



	public virtual void ClearLock ()

	{

		if (lockGameObject)

			lockGameObject.enabled = false;

	}



	public virtual void OnAlertClose ()

	{

		if (!locks.IsEnvLocked (environmentIndex))

			ClearLock ();

		menuEnvironment.enableButtons(true);

	}

	

	public virtual GUITexture GetLock ()

	{

		// The lock status stored for this environment picks which lock texture to clone.
		GUITexture lockTexture = lockGUITextures[locks.envLockStatus[environmentIndex]];



		

		GUITexture g = Instantiate (lockTexture, new Vector3 (0, 0, 8), Quaternion.identity) as GUITexture;

		g.gameObject.SetActive (true);

		g.pixelInset = lockTexture.pixelInset;

		return g;

	}

}
