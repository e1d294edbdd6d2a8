/*
 * Lays out a plane-selection menu built from legacy GUITexture elements, then marks which planes
 * are unlocked. Awake finds the Locks component in the scene and sizes and places the background,
 * title, coin panel, lock icons, four rows of plane buttons, three category tabs and three unlock
 * buttons from the screen size. It uses one layout for iOS and another for every other platform,
 * and then calls RefreshLocks. RefreshLocks reads each plane's slot in planeLockStatus, clears the
 * lock on buttons whose status allows it, and hides a category's unlock button once every slot in
 * that category is 0. OnAlertClose passes an alert-closed event to the PlaneSelected component on
 * the plane buttons. Positions are computed only once, in Awake.
 */
using UnityEngine;

public class MenuPlaneSelect : MonoBehaviour {
	
	public GameObject alertBox;
	public GUITexture background;
	public GUITexture menuText;
	/// <summary>
	/// First row of plane buttons. In both layouts these nine fill columns 0 to 8 and map to lock
	/// slots 0 to 8.
	/// </summary>
	public GUITexture buttonOCessna182;
	public GUITexture buttonOPitts;
	public GUITexture buttonOLear60;
	public GUITexture buttonOB17;
	public GUITexture buttonOAirForceOne;
	public GUITexture buttonOZeppelin;
	public GUITexture buttonOConcorde;
	public GUITexture buttonOSR71;
	public GUITexture buttonOGalaxy9000;
	/// <summary>
	/// Andromeda and Tucana are disabled in both branches of Awake and are left out of RefreshLocks
	/// and OnAlertClose, so they are never shown and take no lock slot.
	/// </summary>
	public GUITexture buttonOAndromeda;
	public GUITexture buttonOTucana;
	/// <summary>
	/// Passenger row: ten buttons in columns 0 to 9, mapped to lock slots 11 to 20. RefreshLocks
	/// uses the same range to decide whether unlockPassenger stays visible.
	/// </summary>
	public GUITexture buttonP737;
	public GUITexture buttonP747;
	public GUITexture buttonP757;
	public GUITexture buttonP767;
	public GUITexture buttonP787;
	public GUITexture buttonP380;
	public GUITexture buttonP320;
	public GUITexture buttonP340;
	public GUITexture buttonPDC10;
	public GUITexture buttonPHawker4000;
	/// <summary>
	/// Cargo row: ten buttons in columns 0 to 9, mapped to lock slots 21 to 30, which also decide
	/// whether unlockCargo stays visible.
	/// </summary>
	public GUITexture buttonC747;
	public GUITexture buttonC767;
	public GUITexture buttonC380;
	public GUITexture buttonC340;
	public GUITexture buttonCAntonov;
	public GUITexture buttonCC5;
	public GUITexture buttonCC17;
	public GUITexture buttonCDC10;
	public GUITexture buttonCHC130;
	public GUITexture buttonCIL76;
	/// <summary>
	/// Military row: ten buttons in columns 0 to 9, mapped to lock slots 31 to 40, which also
	/// decide whether unlockMilitary stays visible.
	/// </summary>
	public GUITexture buttonMB2;
	public GUITexture buttonMB52;
	public GUITexture buttonMF4U;
	public GUITexture buttonMF18;
	public GUITexture buttonMHarrier;
	public GUITexture buttonMMig29;
	public GUITexture buttonMP38;
	public GUITexture buttonMP51;
	public GUITexture buttonMGlobalHawk;
	public GUITexture buttonMX45;
	/// <summary>
	/// Category tabs at the left screen edge, each placed just above the row it labels. On iOS they
	/// are sized from screen width and on other platforms from factor.
	/// </summary>
	public GUITexture tabPassenger;
	public GUITexture tabCargo;
	public GUITexture tabMilitary;
	/// <summary>
	/// Per-category unlock buttons. RefreshLocks deactivates one when its whole slot range is 0,
	/// and on iPhone Awake deactivates all three whatever the lock state.
	/// </summary>
	public GUITexture unlockPassenger;
	public GUITexture unlockCargo;
	public GUITexture unlockMilitary;
	/// <summary>
	/// Panel near the top-right corner, sized from factor with a width four times its height (2.5
	/// against 0.625).
	/// </summary>
	public GUITexture backgroundCoin;
	/// <summary>
	/// Lock icon textures, with null entries skipped. Awake keeps each icon's shape: an icon wider
	/// than tall becomes 2:1 and any other becomes square. The short side is one third of
	/// buttonSizeX, and the inset origin is reset to 0,0.
	/// </summary>
	public GUITexture[] locks;
	/// <summary>
	/// Set in Awake. RefreshLocks and CheckLock read its planeLockStatus array, which needs at
	/// least 41 entries because slots up to 40 are read.
	/// </summary>
	public Locks locksSingleton;
	


	/// <summary>
	/// The Locks lookup has to come first because RefreshLocks, called at the end, reads
	/// locksSingleton. If the scene has no object named Locks, the chained GetComponent call
	/// throws.
	/// </summary>
	public void Awake(){
		locksSingleton = (Locks)GameObject.Find("Locks").GetComponent(typeof(Locks));
		float gapButtons = 1;
		float gapButtonsY = 1;
		float buttonSizeX = 1;
		float buttonSizeY = 1;
		float buttonHeight = 1;
		// Mean of the two screen sides times 0.1. At 1024x768, (768 + 1024) / 2 = 896, so factor
		// is 89.6. It sizes the coin panel on every platform, and the buttons and tabs outside
		// iOS.
		float factor = Screen.height + Screen.width;
		factor/= 2;
		factor*= 0.1f;

		// Two hand-tuned layouts follow. Unless stated otherwise, each value is a fraction of
		// screen width or height, and each pixelInset is a Rect of x, y, width, height.
		if (Locks.os == OS.iOS) {
			// gapButtons is the step between columns and gapButtonsY is the left margin, both as
			// fractions of screen width, so column n starts at width * (0.03 + 0.095n). At width
			// 1024, column 0 starts at x 30.72 and column 9 at 906.24.
			gapButtons = 0.095f;
			gapButtonsY = 0.03f;
			buttonHeight = Screen.height * 0.7f;
			// On iOS, button size depends only on screen width. buttonSizeY is passed as the Rect
			// width and buttonSizeX as its height, so each button is 1.3 times wider than tall: at
			// width 1024 that is 93.18 by 71.68, and column 9 ends at 999.42, inside the screen.
			buttonSizeX = Screen.width * 0.07f;
			buttonSizeY = buttonSizeX * 1.3f;
			float lockSize = buttonSizeX/3;
			
			// Lock icons are resized before any button is placed. Their inset starts at 0,0, so
			// each one is drawn at its own transform position.
			foreach(GUITexture texture in locks){
				if(texture){
					if(texture.pixelInset.width > texture.pixelInset.height)
                        texture.pixelInset = new Rect(0, 0, lockSize * 2, lockSize);
                    else
                        texture.pixelInset = new Rect(0, 0, lockSize, lockSize);
				}
			}
			
			// The background covers the whole screen, from inset origin 0,0 out to the full screen
			// width and height.
			background.pixelInset = new Rect(0,0,Screen.width,Screen.height);
			menuText.pixelInset = new Rect(Screen.width * 0.05f,Screen.height * 0.85f,Screen.width * 0.5f,Screen.width * 0.05f);
			backgroundCoin.pixelInset = new Rect(Screen.width * 0.82f,Screen.height * 0.93f,factor * 2.5f,factor * 2.5f * 0.25f);
			
			// On iOS the row heights are fixed fractions of screen height, stepping down 0.7, 0.5,
			// 0.3 and 0.1 for the four rows.
			buttonOCessna182.pixelInset = new Rect(Screen.width * gapButtonsY,buttonHeight,buttonSizeY,buttonSizeX);
			buttonOPitts.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOLear60.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 2),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOB17.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 3),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOAirForceOne.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 4),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOZeppelin.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 5),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOConcorde.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 6),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOSR71.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 7),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOGalaxy9000.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 8),buttonHeight,buttonSizeY,buttonSizeX);
			// These two are hidden instead of placed, which leaves the first row at nine columns.
			buttonOTucana.enabled = false;
			buttonOAndromeda.enabled = false;
			
			buttonHeight = Screen.height * 0.7f;

			// Each tab is a square 0.15 of screen width wide at the left edge, and each unlock
			// button sits at 0.9 of width. Both are placed between the row above and the row they
			// belong to: the tab at 0.55 and the unlock button at 0.6, above the passenger row at
			// 0.5.
			tabPassenger.pixelInset = new Rect(0,Screen.height * 0.55f,Screen.width * 0.15f,Screen.width * 0.15f);
			unlockPassenger.pixelInset = new Rect(Screen.width * 0.9f,Screen.height * 0.6f,Screen.width * 0.1f,Screen.width * 0.05f);
			
			buttonHeight = Screen.height * 0.5f;
			
			buttonP737.pixelInset = new Rect(Screen.width * gapButtonsY,buttonHeight,buttonSizeY,buttonSizeX);
			buttonP747.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP757.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 2),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP767.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 3),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP787.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 4),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP380.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 5),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP320.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 6),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP340.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 7),buttonHeight,buttonSizeY,buttonSizeX);
			buttonPDC10.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 8),buttonHeight,buttonSizeY,buttonSizeX);
			buttonPHawker4000.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 9),buttonHeight,buttonSizeY,buttonSizeX);
			
			tabCargo.pixelInset = new Rect(0,Screen.height * 0.35f,Screen.width * 0.15f,Screen.width * 0.15f);
			unlockCargo.pixelInset = new Rect(Screen.width * 0.9f,Screen.height * 0.4f,Screen.width * 0.1f,Screen.width * 0.05f);
			
			
			buttonHeight = Screen.height * 0.3f;
			
			buttonC747.pixelInset = new Rect(Screen.width * gapButtonsY,buttonHeight,buttonSizeY,buttonSizeX);
			buttonC767.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons),buttonHeight,buttonSizeY,buttonSizeX);
			buttonC380.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 2),buttonHeight,buttonSizeY,buttonSizeX);
			buttonC340.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 3),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCAntonov.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 4),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCC5.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 5),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCC17.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 6),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCDC10.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 7),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCHC130.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 8),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCIL76.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 9),buttonHeight,buttonSizeY,buttonSizeX);
			
			tabMilitary.pixelInset = new Rect(0,Screen.height * 0.15f,Screen.width * 0.15f,Screen.width * 0.15f);
			unlockMilitary.pixelInset = new Rect(Screen.width * 0.9f,Screen.height * 0.2f,Screen.width * 0.1f,Screen.width * 0.05f);
			
			buttonHeight = Screen.height * 0.1f;
			
			buttonMB2.pixelInset = new Rect(Screen.width * gapButtonsY,buttonHeight,buttonSizeY,buttonSizeX);
			buttonMB52.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMF4U.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 2),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMF18.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 3),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMHarrier.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 4),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMMig29.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 5),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMP38.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 6),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMP51.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 7),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMGlobalHawk.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 8),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMX45.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 9),buttonHeight,buttonSizeY,buttonSizeX);
			
			// Any unlock button deactivated here stays off, because RefreshLocks can only
			// deactivate unlock buttons and never turns them back on.
			if(Locks.device == Device.iPhone){
				unlockPassenger.gameObject.SetActive(false);
				unlockMilitary.gameObject.SetActive(false);
				unlockCargo.gameObject.SetActive(false);
			}
		}
		else{
			// Outside iOS the spacing fractions match iOS, but button size comes from factor, so
			// it follows both screen sides.
			gapButtons = 0.095f;
			gapButtonsY = 0.03f;
			// At 1024x768 this gives buttonSizeX 71.68, buttonSizeY 100.35, lockSize 23.89 and
			// distance 10.75. Buttons are drawn 1.4 times wider than tall.
			buttonSizeX = factor * 0.8f;
			buttonSizeY = buttonSizeX * 1.4f;
			float lockSize = buttonSizeX/3;
			
			foreach(GUITexture texture in locks){
				if(texture){
					if(texture.pixelInset.width > texture.pixelInset.height)
						texture.pixelInset = new Rect(0,0,lockSize * 2, lockSize);
					else
						texture.pixelInset = new Rect(0,0,lockSize, lockSize);
				}
			}

			float distance = buttonSizeX * 0.15f;
			
			background.pixelInset = new Rect(0,0,Screen.width,Screen.height);
			menuText.pixelInset = new Rect(Screen.width * 0.05f,Screen.height * 0.9f,Screen.width * 0.5f,Screen.width * 0.05f);
			backgroundCoin.pixelInset = new Rect(Screen.width * 0.82f,Screen.height * 0.93f,factor * 2.5f,factor * 2.5f * 0.25f);
			
			// The first row is placed below the title using the title's y, its height and two
			// gaps. At 1024x768 that is 691.2 - 51.2 - 21.5 = 618.5. menuText must already be
			// positioned when this line runs.
			buttonHeight = menuText.pixelInset.y - menuText.pixelInset.height - distance * 2;
			
			buttonOCessna182.pixelInset = new Rect(Screen.width * gapButtonsY,buttonHeight,buttonSizeY,buttonSizeX);
			buttonOPitts.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOLear60.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 2),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOB17.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 3),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOAirForceOne.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 4),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOZeppelin.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 5),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOConcorde.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 6),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOSR71.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 7),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOGalaxy9000.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 8),buttonHeight,buttonSizeY,buttonSizeX);
			
			// Each tab keeps its x and y but moves to z 3. Among GUITexture elements the
			// transform's z sets draw order, so this changes which elements draw over the tabs.
			tabPassenger.transform.position = new Vector3(tabPassenger.transform.position.x,tabPassenger.transform.position.y,3);
			// Here the tabs are squares of factor * 1.5 (134.4 at 1024x768). They sit at 0.514,
			// 0.314 and 0.114 of screen height, just above the rows at 0.45, 0.25 and 0.05.
			tabPassenger.pixelInset = new Rect(0,Screen.height * 0.514f,factor * 1.5f,factor * 1.5f);
			// In this layout all three unlock buttons share the height 0.6 and are spread across
			// the screen at 0.32, 0.45 and 0.58 of width, instead of sitting beside their rows.
			unlockPassenger.pixelInset = new Rect(Screen.width * 0.32f,Screen.height * 0.6f,Screen.width * 0.1f,Screen.width * 0.05f);
			
			buttonHeight = Screen.height * 0.45f;
			
			buttonP737.pixelInset = new Rect(Screen.width * gapButtonsY,buttonHeight,buttonSizeY,buttonSizeX);
			buttonP747.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP757.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 2),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP767.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 3),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP787.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 4),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP380.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 5),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP320.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 6),buttonHeight,buttonSizeY,buttonSizeX);
			buttonP340.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 7),buttonHeight,buttonSizeY,buttonSizeX);
			buttonPDC10.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 8),buttonHeight,buttonSizeY,buttonSizeX);
			buttonPHawker4000.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 9),buttonHeight,buttonSizeY,buttonSizeX);
			
			tabCargo.transform.position = new Vector3(tabCargo.transform.position.x,tabCargo.transform.position.y,3);
			tabCargo.pixelInset = new Rect(0,Screen.height * 0.314f,factor * 1.5f,factor * 1.5f);
			unlockCargo.pixelInset = new Rect(Screen.width * 0.45f,Screen.height * 0.6f,Screen.width * 0.1f,Screen.width * 0.05f);
			
			buttonHeight = Screen.height * 0.25f;
			
			buttonC747.pixelInset = new Rect(Screen.width * gapButtonsY,buttonHeight,buttonSizeY,buttonSizeX);
			buttonC767.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons),buttonHeight,buttonSizeY,buttonSizeX);
			buttonC380.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 2),buttonHeight,buttonSizeY,buttonSizeX);
			buttonC340.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 3),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCAntonov.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 4),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCC5.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 5),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCC17.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 6),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCDC10.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 7),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCHC130.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 8),buttonHeight,buttonSizeY,buttonSizeX);
			buttonCIL76.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 9),buttonHeight,buttonSizeY,buttonSizeX);
			
			tabMilitary.transform.position = new Vector3(tabMilitary.transform.position.x,tabMilitary.transform.position.y,3);
			tabMilitary.pixelInset = new Rect(0,Screen.height * 0.114f,factor * 1.5f,factor * 1.5f);
			unlockMilitary.pixelInset = new Rect(Screen.width * 0.58f,Screen.height * 0.6f,Screen.width * 0.1f,Screen.width * 0.05f);
			
			buttonHeight = Screen.height * 0.05f;
			
			buttonMB2.pixelInset = new Rect(Screen.width * gapButtonsY,buttonHeight,buttonSizeY,buttonSizeX);
			buttonMB52.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMF4U.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 2),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMF18.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 3),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMHarrier.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 4),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMMig29.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 5),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMP38.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 6),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMP51.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 7),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMGlobalHawk.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 8),buttonHeight,buttonSizeY,buttonSizeX);
			buttonMX45.pixelInset = new Rect(Screen.width * (gapButtonsY + gapButtons * 9),buttonHeight,buttonSizeY,buttonSizeX);
			buttonOTucana.enabled = false;
			buttonOAndromeda.enabled = false;

			
		}

		// This runs only after locksSingleton is set and every button is placed.
		RefreshLocks();

	}

	/// <summary>
	/// Can be called again after lock states change. It only clears locks and hides unlock buttons
	/// and never restores either, so a button that was cleared or hidden stays that way.
	/// </summary>
	public void RefreshLocks () {
		// The second argument is the button's slot in planeLockStatus: 0-8 for the first row,
		// 11-20 passenger, 21-30 cargo and 31-40 military. Slots 9 and 10 are not checked.
		CheckLock(buttonOCessna182,0);
		CheckLock(buttonOPitts,1);
		CheckLock(buttonOLear60,2);
		CheckLock(buttonOB17,3);
		CheckLock(buttonOAirForceOne,4);
		CheckLock(buttonOZeppelin,5);
		CheckLock(buttonOConcorde,6);
		CheckLock(buttonOSR71,7);
		CheckLock(buttonOGalaxy9000,8);
		CheckLock(buttonP737,11);
		CheckLock(buttonP747,12);
		CheckLock(buttonP757,13);
		CheckLock(buttonP767,14);
		CheckLock(buttonP787,15);
		CheckLock(buttonP380,16);
		CheckLock(buttonP320,17);
		CheckLock(buttonP340,18);
		CheckLock(buttonPDC10,19);
		CheckLock(buttonPHawker4000,20);
		CheckLock(buttonC747,21);
		CheckLock(buttonC767,22);
		CheckLock(buttonC380,23);
		CheckLock(buttonC340,24);
		CheckLock(buttonCAntonov,25);
		CheckLock(buttonCC5,26);
		CheckLock(buttonCC17,27);
		CheckLock(buttonCDC10,28);
		CheckLock(buttonCHC130,29);
		CheckLock(buttonCIL76,30);
		CheckLock(buttonMB2,31);
		CheckLock(buttonMB52,32);
		CheckLock(buttonMF4U,33);
		CheckLock(buttonMF18,34);
		CheckLock(buttonMHarrier,35);
		CheckLock(buttonMMig29,36);
		CheckLock(buttonMP38,37);
		CheckLock(buttonMP51,38);
		CheckLock(buttonMGlobalHawk,39);
		CheckLock(buttonMX45,40);

		// Each flag starts true and turns false at the first slot in its range that is not 0.
		// Status 4 clears a button's lock in CheckLock but still counts as "not 0" here. So a
		// passenger row with nine slots at 0 and one at 4 shows every button unlocked yet keeps
		// unlockPassenger active.
		bool allM = true;
		bool allC = true;
		bool allP = true;
		
		for(int i= 11; i<=20; i ++){
			if(locksSingleton.planeLockStatus[i]!=0){
				allP = false;
				break;
			}
		}
		
		for(int i= 21; i<=30; i ++){
			if(locksSingleton.planeLockStatus[i]!=0){
				allC = false;
				break;
			}
		}
		
		for(int i= 31; i<=40; i ++){
			if(locksSingleton.planeLockStatus[i]!=0){
				allM = false;
				break;
			}
		}
		
		if(allP)
			unlockPassenger.gameObject.SetActive(false);
		
		if(allC)
			unlockCargo.gameObject.SetActive(false);
		
		if(allM)
			unlockMilitary.gameObject.SetActive(false);

	}

	/// <summary>
	/// Clears the lock when the slot is 0 or 4; any other value leaves the button as it is. The
	/// button must carry a PlaneSelected component, and index must be within planeLockStatus.
	/// </summary>
	public void CheckLock(GUITexture button, int index){
		if(locksSingleton.planeLockStatus[index] == 0 || locksSingleton.planeLockStatus[index] == 4)
			((PlaneSelected)button.GetComponent(typeof(PlaneSelected))).ClearLock();
	}

	/// <summary>
	/// Calls OnAlertClose on each plane button's PlaneSelected component, in the same order as
	/// RefreshLocks. Tucana and Andromeda are not notified.
	/// </summary>
	public void OnAlertClose(){
		((PlaneSelected)buttonOCessna182.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonOPitts.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonOLear60.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonOB17.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonOAirForceOne.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonOZeppelin.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonOConcorde.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonOSR71.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonOGalaxy9000.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonP737.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonP747.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonP757.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonP767.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonP787.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonP380.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonP320.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonP340.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonPDC10.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonPHawker4000.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonC747.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonC767.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonC380.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonC340.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonCAntonov.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonCC5.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonCC17.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonCDC10.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonCHC130.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonCIL76.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMB2.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMB52.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMF4U.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMF18.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMHarrier.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMMig29.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMP38.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMP51.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMGlobalHawk.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected)buttonMX45.GetComponent(typeof(PlaneSelected))).OnAlertClose();
	}
}
