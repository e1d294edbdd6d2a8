/*
 * Builds a mission-selection screen when the scene starts. Every size and position is scaled from
 * one factor derived from the screen dimensions. Seven stacked rows each get a randomly generated
 * mission, and the eighth row is hidden. createMissionButton picks the plane, the cargo amount,
 * the airport pair, the distance from computeDistance and the coin reward, then stores the choices
 * on the row border's SelectMissionButton. The plane is the current Settings.planeIndex for the
 * first three rows and a random unused index for the rest. SetAcceptInput toggles input for all
 * eight rows and the back button together.
 */
using System;
using System.Linq;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class MissionSelect : MonoBehaviour
{
	/// <summary>
	/// Mirrors the flag last passed to SetAcceptInput; the row buttons and back button get their
	/// own copies there.
	/// </summary>
	public bool acceptInput = true;
	/// <summary>
	/// Per-plane tables indexed by plane index (0 to 40 as rolled in createMissionButton): cargoMax
	/// bounds the random cargo amount, cargoType selects the cargo noun and coinMultiplier scales
	/// the reward.
	/// </summary>
	public int[] cargoMax;
	public int[] cargoType;
	public float[] coinMultiplier;
	/// <summary>
	/// Set in Start on iPhone when the screen is at least 1136 pixels wide; it lifts the first row,
	/// and so every row, by 0.7 of a row height.
	/// </summary>
	private bool longiPhone = false;
	/// <summary>
	/// Plane indices already given to rows on this screen; random picks skip any index listed here,
	/// so the four random rows never repeat each other or the current plane.
	/// </summary>
	public UnityScript.Lang.Array planes;
	public Locks locks;
	/// <summary>
	/// Indexed by a plane's lock status from Locks.planeLockStatus to choose the overlay drawn over
	/// its button.
	/// </summary>
	public GUITexture[] lockPrefabs;
	public GUITexture background;
	public GUITexture menuLogo;
	public GUITexture border1;
	public GUITexture border2;
	public GUITexture border3;
	public GUITexture border4;
	public GUITexture border5;
	public GUITexture border6;
	public GUITexture border7;
	public GUITexture border8;
	/// <summary>
	/// Template button per plane index; createMissionButton clones the one for the row's plane.
	/// </summary>
	public GameObject[] planeButtons;
	/// <summary>
	/// Indexed by airport number; createMissionButton only reads entries 1 to 8.
	/// </summary>
	public string[] airportNames;
	public GUIText descriptionText1;
	public GUIText descriptionText2;
	public GUIText descriptionText3;
	public GUIText descriptionText4;
	public GUIText descriptionText5;
	public GUIText descriptionText6;
	public GUIText descriptionText7;
	public GUIText descriptionText8;
	public GUIText distanceCoinsText1;
	public GUIText distanceCoinsText2;
	public GUIText distanceCoinsText3;
	public GUIText distanceCoinsText4;
	public GUIText distanceCoinsText5;
	public GUIText distanceCoinsText6;
	public GUIText distanceCoinsText7;
	public GUIText distanceCoinsText8;
	public GUITexture loadingPleaseWait;
	public GUITexture backgroundCoin;
	/// <summary>
	/// Overwritten in Start from factor; rows draw their text at 1.3 times this size.
	/// </summary>
	public int fontSize = 18;
	public BackButton backButton;
	/// <summary>
	/// Layout unit equal to a tenth of the mean of screen width and height, set in Start.
	/// </summary>
	private float factor = 1f;
	public bool loadingButtonActive = false;
	public bool popUpActive = false;
	
	public virtual void  Start()
	{
		// Releases assets nothing references any more before this screen clones its buttons.
		Resources.UnloadUnusedAssets();
		// Must run before the rows are built, since createMissionButton reads lock status from
		// this component.
		locks = GameObject.Find("Locks").GetComponent<Locks>();
		if (Locks.device == Device.iPhone && Screen.width >= 1136)
		{
			longiPhone = true;
		}
		// For a 1024 x 768 screen: (1024 + 768) / 2 * 0.1 = 89.6, giving fontSize (int)(89.6 *
		// 0.18) = 16.
		factor = Screen.height + Screen.width;
		factor /= 2;
		factor *= 0.1f;
		fontSize = (int) (factor * 0.18f);
		backgroundCoin.pixelInset = new Rect(Screen.width * 0.82f, Screen.height * 0.93f, factor * 2.5f, factor * 2.5f * 0.25f);
		float w1 = factor * 6;
		float h1 = factor * 6;
		loadingPleaseWait.pixelInset = new Rect((Screen.width * 0.5f) - (w1 * 0.5f), (Screen.height * 0.5f) - (h1 * 0.5f), w1, h1);
		background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		float tempFactor = factor * 0.05f;
		float w = factor * 10f;
		float h = factor * 1.2f;
		// The logo is ten factors wide, centred, with its top tempFactor below the screen top; all
		// rows are placed down from its bottom edge.
		menuLogo.pixelInset = new Rect((Screen.width * 0.5f) - (w / 2), Screen.height - h - tempFactor, w, h);
		float w2 = factor * 0.7f;
		float h2 = (menuLogo.pixelInset.y - (w2 * 1.8f)) - tempFactor;
		// The first row sits 1.2 row heights plus a small gap below the logo's bottom; with factor
		// 89.6 a row is 62.72 pixels high and each later row drops 62.72 + 4.48 = 67.2 pixels.
		h2 = (menuLogo.pixelInset.y - (w2 * 1.2f)) - tempFactor;
		if (this.longiPhone)
		{
			h2 += w2 * 0.7f;
		}
		// Emptied before the first row so duplicate checks only see this screen's picks.
		planes = new UnityScript.Lang.Array();
		// The first three rows all offer the currently selected plane; they differ only in their
		// random cargo amount and airports.
		createMissionButton(border1, descriptionText1, distanceCoinsText1, Settings.planeIndex, h2);
		h2 -= w2 + tempFactor;
		createMissionButton(border2, descriptionText2, distanceCoinsText2, Settings.planeIndex, h2);
		h2 -= w2 + tempFactor;
		createMissionButton(border3, descriptionText3, distanceCoinsText3, Settings.planeIndex, h2);
		h2 -= w2 + tempFactor;
		// Passing -1 asks createMissionButton for a random plane not yet used.
		createMissionButton(border4, descriptionText4, distanceCoinsText4, - 1, h2);
		h2 -= w2 + tempFactor;
		createMissionButton(border5, descriptionText5, distanceCoinsText5, - 1, h2);
		h2 -= w2 + tempFactor;
		createMissionButton(border6, descriptionText6, distanceCoinsText6, - 1, h2);
		h2 -= w2 + tempFactor;
		createMissionButton(border7, descriptionText7, distanceCoinsText7, - 1, h2);
		// Row eight gets no mission and stays hidden, though SetAcceptInput and ClearLock still
		// touch its components.
		border8.gameObject.SetActive(false);
		descriptionText8.gameObject.SetActive(false);
		distanceCoinsText8.gameObject.SetActive(false);
		// Enables input and clears any highlight left on the rows.
		SetAcceptInput(true);
	}
	
	/// <summary>
	/// Pushes the flag to both input components on all eight row borders and to the back button, so
	/// the whole screen locks or unlocks at once.
	/// </summary>
	public virtual void  SetAcceptInput(bool  accept)
	{
		acceptInput = accept;
		border1.GetComponent<SelectMissionButton>().acceptInput = accept;
		border2.GetComponent<SelectMissionButton>().acceptInput = accept;
		border3.GetComponent<SelectMissionButton>().acceptInput = accept;
		border4.GetComponent<SelectMissionButton>().acceptInput = accept;
		border5.GetComponent<SelectMissionButton>().acceptInput = accept;
		border6.GetComponent<SelectMissionButton>().acceptInput = accept;
		border7.GetComponent<SelectMissionButton>().acceptInput = accept;
		border8.GetComponent<SelectMissionButton>().acceptInput = accept;
		border1.GetComponent<HighlightButton>().acceptInput = accept;
		border2.GetComponent<HighlightButton>().acceptInput = accept;
		border3.GetComponent<HighlightButton>().acceptInput = accept;
		border4.GetComponent<HighlightButton>().acceptInput = accept;
		border5.GetComponent<HighlightButton>().acceptInput = accept;
		border6.GetComponent<HighlightButton>().acceptInput = accept;
		border7.GetComponent<HighlightButton>().acceptInput = accept;
		border8.GetComponent<HighlightButton>().acceptInput = accept;
		backButton.SetAcceptInput(accept);
		// Highlights are cleared only when input is re-enabled, so no row is left looking selected
		// when input resumes.
		if (accept)
		{
			border1.GetComponent<HighlightButton>().selected = false;
			border2.GetComponent<HighlightButton>().selected = false;
			border3.GetComponent<HighlightButton>().selected = false;
			border4.GetComponent<HighlightButton>().selected = false;
			border5.GetComponent<HighlightButton>().selected = false;
			border6.GetComponent<HighlightButton>().selected = false;
			border7.GetComponent<HighlightButton>().selected = false;
			border8.GetComponent<HighlightButton>().selected = false;
		}
	}
	
	/// <summary>
	/// Scans every plane index from 0 to 40, the same range rows are drawn from, and hides the lock
	/// overlay of each one Locks reports unlocked, then re-enables input.
	/// </summary>
	public virtual void  OnAlertClose()
	{
		for (int planeIndex = 0; planeIndex < 41; planeIndex++)
		{
			if (!locks.IsLocked(planeIndex))
			{
				ClearLock(planeIndex);
			}
		}
		SetAcceptInput(true);
	}
	
	/// <summary>
	/// Hides the overlay only when this row shows the given plane and has one; the test on
	/// lockGUITexture uses Unity's object-to-bool conversion, which is false for null or destroyed
	/// objects.
	/// </summary>
	public virtual void  ClearLock(GUITexture button, int planeIndex)
	{
		SelectMissionButton missionButton = button.GetComponent<SelectMissionButton>();
		if (missionButton.planeIndex == planeIndex && missionButton.lockGUITexture)
		{
			missionButton.lockGUITexture.enabled = false;
		}
	}
	
	/// <summary>
	/// Tries every row because the same plane can appear in several rows, as it does in the first
	/// three.
	/// </summary>
	public virtual void  ClearLock(int planeIndex)
	{
		ClearLock(border1, planeIndex);
		ClearLock(border2, planeIndex);
		ClearLock(border3, planeIndex);
		ClearLock(border4, planeIndex);
		ClearLock(border5, planeIndex);
		ClearLock(border6, planeIndex);
		ClearLock(border7, planeIndex);
		ClearLock(border8, planeIndex);
	}
	
	/// <summary>
	/// Fills one row: planeIndex -1 means pick randomly, and yLocation is the row's bottom edge in
	/// pixels. It reads planes, locks, factor and fontSize, so Start must set those first.
	/// </summary>
	public virtual void  createMissionButton(GUITexture border, GUIText descriptionGuiText, GUIText distanceCoinsGuiText, int planeIndex, float yLocation)
	{
		// Rerolls until it lands on an index from 0 to 40 that is neither 9 nor 10 nor already in
		// planes; Random.Range with ints excludes the upper bound.
		while (planeIndex == - 1)
		{
			planeIndex = UnityEngine.Random.Range(0, 41);
			if (planeIndex == 9 || planeIndex == 10)
			{
				planeIndex = - 1;
			}
			else
			{
				foreach(int planeIndx in this.planes)
				{
					if (planeIndex == planeIndx)
					{
						planeIndex = - 1;
						break;
					}
				}
			}
		}
		// Recorded even for fixed indices, so later random rows avoid them.
		planes.Add(planeIndex);
		// Cargo runs from half of cargoMax up to cargoMax inclusive; for cargoMax 7 that is
		// Range(3, 8), giving 3 to 7.
		int cargoPackageLevel = UnityEngine.Random.Range(cargoMax[planeIndex] / 2, cargoMax[planeIndex] + 1);
		// A cargoMax of 0 or 1 can roll 0, so the amount is raised to 1.
		if (cargoPackageLevel < 1)
		{
			cargoPackageLevel = 1;
		}
		// Stays empty for cargo types outside 0 to 5.
		string cargoNoun = string.Empty;
		if (cargoType[planeIndex] == 0)
		{
			cargoNoun = "passengers";
		}
		else
		{
			if (cargoType[planeIndex] == 1)
			{
				cargoNoun = "cargo";
			}
			else
			{
				if (cargoType[planeIndex] == 2)
				{
					cargoNoun = "President";
				}
				else
				{
					if (cargoType[planeIndex] == 3)
					{
						cargoNoun = "bombs";
					}
					else
					{
						if (cargoType[planeIndex] == 4)
						{
							cargoNoun = "secret documents";
						}
						else
						{
							if (cargoType[planeIndex] == 5)
							{
								cargoNoun = "missiles";
							}
						}
					}
				}
			}
		}
		float w = factor * 0.7f;
		// Clones the plane's template so each row owns its own button object.
		GameObject newButton = (GameObject) UnityEngine.Object.Instantiate(this.planeButtons[planeIndex]);
		newButton.SetActive(true);
		newButton.guiTexture.pixelInset = new Rect(factor * 0.8f, yLocation, w * 2, w);
		newButton.guiTexture.pixelInset = new Rect(factor * 0.3f, yLocation, w * 2.0f, w);
		// Status 0 and 4 get no overlay; any other status picks the lockPrefabs entry of the same
		// index.
		if (locks.planeLockStatus[planeIndex] > 0 && locks.planeLockStatus[planeIndex] != 4)
		{
			GUITexture lockTemplateGUITexture = this.lockPrefabs[locks.planeLockStatus[planeIndex]];
			GUITexture lockGUITexture = (GUITexture) UnityEngine.Object.Instantiate(lockTemplateGUITexture, new Vector3(0, 0, 8), Quaternion.identity);
			lockGUITexture.gameObject.SetActive(true);
			lockGUITexture.pixelInset = lockTemplateGUITexture.pixelInset;
			// A negative pad pushes the overlay past the button's top-right corner: for a
			// 60-pixel-wide lock, pad is -10 and x becomes xMax - 50.
			float pad = - lockGUITexture.pixelInset.width / 6;
			// pixelInset returns a Rect copy, so each edit is made on a local and assigned back.
			Rect inset = lockGUITexture.pixelInset;
			inset.x = newButton.guiTexture.pixelInset.xMax - lockGUITexture.pixelInset.width - pad;
			lockGUITexture.pixelInset = inset;
			inset = lockGUITexture.pixelInset;
			inset.y = newButton.guiTexture.pixelInset.yMax - lockGUITexture.pixelInset.height - pad;
			lockGUITexture.pixelInset = inset;
			// Stored so ClearLock can later hide it.
			border.gameObject.GetComponent<SelectMissionButton>().lockGUITexture = lockGUITexture;
		}
		border.pixelInset = new Rect(factor * 2.4f, yLocation, factor * 8f, w);
		if (longiPhone)
		{
			Rect inset = border.pixelInset;
			inset.width = border.pixelInset.width + w * 1.5f;
			border.pixelInset = inset;
		}
		border.pixelInset = new Rect(factor * 1.8f, yLocation, factor * 9.5f, w);
		// Airports are numbered 1 to 8; when Game.lastPlaneLocation is set, the takeoff is
		// Game.lastAirport instead of a random one.
		int takeoffAirport = UnityEngine.Random.Range(1, 9);
		if (Game.lastPlaneLocation)
		{
			takeoffAirport = Game.lastAirport;
		}
		int destinationAirport = UnityEngine.Random.Range(1, 9);
		// Rerolls until the destination differs from the takeoff.
		while (destinationAirport == takeoffAirport)
		{
			destinationAirport = UnityEngine.Random.Range(1, 9);
		}
		descriptionGuiText.text = ("Fly " + cargoPackageLevel + " " + cargoNoun + " from " + airportNames[takeoffAirport] + " to " + airportNames[destinationAirport]);
		// Saves the mission choices on the border's component; missionReward is set further down
		// once the coins are known.
		SelectMissionButton missionButton = border.gameObject.GetComponent<SelectMissionButton>();
		missionButton.takeoffAirport = takeoffAirport;
		missionButton.destinationAirport = destinationAirport;
		missionButton.planeIndex = planeIndex;
		descriptionGuiText.fontSize = fontSize;
		descriptionGuiText.material.color = Color.black;
		Vector2 pixelOffset = descriptionGuiText.pixelOffset;
		// The description starts 0.2 factors inside the border's left edge and is vertically
		// centred on the row.
		pixelOffset.x = border.pixelInset.x + factor * 0.2f;
		descriptionGuiText.pixelOffset = pixelOffset;
		pixelOffset = descriptionGuiText.pixelOffset;
		pixelOffset.y = border.pixelInset.y + border.pixelInset.height / 2;
		descriptionGuiText.pixelOffset = pixelOffset;
		float scaleRatio = 1.3f;
		// Text is 1.3 times the base size: with fontSize 16 that is (int)20.8 = 20.
		descriptionGuiText.fontSize = (int) (fontSize * scaleRatio);
		descriptionGuiText.fontStyle = FontStyle.Normal;
		int distance = computeDistance(takeoffAirport, destinationAirport);
		string distanceCoins = "Distance: ";
		// Distances under 100, such as 71 between airports 2 and 3, get two extra spaces before
		// the number.
		if (distance < 100)
		{
			distanceCoins += "  ";
		}
		// The reward is cargo times distance over 100 times the plane's multiplier, rounded: 5
		// units over 681 miles with multiplier 2 gives round(68.1) = 68.
		float coins = Mathf.Round((cargoPackageLevel * distance * 0.01f) * this.coinMultiplier[planeIndex]);
		// A reward of exactly 666 is shown and paid as 665.
		if (coins == 666) {
			coins = 665;
		}
		missionButton.missionReward = (int) coins;
		distanceCoins += distance + " miles   Coins: " + coins;
		distanceCoinsGuiText.text = distanceCoins;
		distanceCoinsGuiText.fontSize = fontSize;
		distanceCoinsGuiText.material.color = Color.black;
		pixelOffset = distanceCoinsGuiText.pixelOffset;
		// The distance text is anchored 0.2 factors inside the border's right edge.
		pixelOffset.x = border.pixelInset.x + border.pixelInset.width - factor * 0.2f;
		distanceCoinsGuiText.pixelOffset = pixelOffset;
		pixelOffset = distanceCoinsGuiText.pixelOffset;
		pixelOffset.y = border.pixelInset.y + border.pixelInset.height / 2;
		distanceCoinsGuiText.pixelOffset = pixelOffset;
		distanceCoinsGuiText.fontSize = (int) (fontSize * scaleRatio);
		distanceCoinsGuiText.fontStyle = FontStyle.Normal;
	}
	
	/// <summary>
	/// Looks up a symmetric table of eight airports, so swapping the arguments gives the same
	/// value, such as 71 for airports 2 and 3 either way. The same airport, or any number outside 1
	/// to 8, returns 0.
	/// </summary>
	public virtual int computeDistance(int takeoffAirport, int destinationAirport)
	{
		int distance = 0;
		if (takeoffAirport == 1)
		{
			if (destinationAirport == 1)
			{
				distance = 0;
			}
			else
			{
				if (destinationAirport == 2)
				{
					distance = 681;
				}
				else
				{
					if (destinationAirport == 3)
					{
						distance = 706;
					}
					else
					{
						if (destinationAirport == 4)
						{
							distance = 609;
						}
						else
						{
							if (destinationAirport == 5)
							{
								distance = 692;
							}
							else
							{
								if (destinationAirport == 6)
								{
									distance = 844;
								}
								else
								{
									if (destinationAirport == 7)
									{
										distance = 566;
									}
									else
									{
										if (destinationAirport == 8)
										{
											distance = 584;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
			if (takeoffAirport == 2)
			{
				if (destinationAirport == 1)
				{
					distance = 681;
				}
				else
				{
					if (destinationAirport == 2)
					{
						distance = 0;
					}
					else
					{
						if (destinationAirport == 3)
						{
							distance = 71;
						}
						else
						{
							if (destinationAirport == 4)
							{
								distance = 1284;
							}
							else
							{
								if (destinationAirport == 5)
								{
									distance = 696;
								}
								else
								{
									if (destinationAirport == 6)
									{
										distance = 1466;
									}
									else
									{
										if (destinationAirport == 7)
										{
											distance = 1099;
										}
										else
										{
											if (destinationAirport == 8)
											{
												distance = 709;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				if (takeoffAirport == 3)
				{
					if (destinationAirport == 1)
					{
						distance = 706;
					}
					else
					{
						if (destinationAirport == 2)
						{
							distance = 71;
						}
						else
						{
							if (destinationAirport == 3)
							{
								distance = 0;
							}
							else
							{
								if (destinationAirport == 4)
								{
									distance = 1301;
								}
								else
								{
									if (destinationAirport == 5)
									{
										distance = 765;
									}
									else
									{
										if (destinationAirport == 6)
										{
											distance = 1508;
										}
										else
										{
											if (destinationAirport == 7)
											{
												distance = 1092;
											}
											else
											{
												if (destinationAirport == 8)
												{
													distance = 675;
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					if (takeoffAirport == 4)
					{
						if (destinationAirport == 1)
						{
							distance = 609;
						}
						else
						{
							if (destinationAirport == 2)
							{
								distance = 1284;
							}
							else
							{
								if (destinationAirport == 3)
								{
									distance = 1301;
								}
								else
								{
									if (destinationAirport == 4)
									{
										distance = 0;
									}
									else
									{
										if (destinationAirport == 5)
										{
											distance = 1183;
										}
										else
										{
											if (destinationAirport == 6)
											{
												distance = 584;
											}
											else
											{
												if (destinationAirport == 7)
												{
													distance = 452;
												}
												else
												{
													if (destinationAirport == 8)
													{
														distance = 919;
													}
												}
											}
										}
									}
								}
							}
						}
					}
					else
					{
						if (takeoffAirport == 5)
						{
							if (destinationAirport == 1)
							{
								distance = 692;
							}
							else
							{
								if (destinationAirport == 2)
								{
									distance = 696;
								}
								else
								{
									if (destinationAirport == 3)
									{
										distance = 765;
									}
									else
									{
										if (destinationAirport == 4)
										{
											distance = 1183;
										}
										else
										{
											if (destinationAirport == 5)
											{
												distance = 0;
											}
											else
											{
												if (destinationAirport == 6)
												{
													distance = 1061;
												}
												else
												{
													if (destinationAirport == 7)
													{
														distance = 1256;
													}
													else
													{
														if (destinationAirport == 8)
														{
															distance = 1150;
														}
													}
												}
											}
										}
									}
								}
							}
						}
						else
						{
							if (takeoffAirport == 6)
							{
								if (destinationAirport == 1)
								{
									distance = 844;
								}
								else
								{
									if (destinationAirport == 2)
									{
										distance = 1466;
									}
									else
									{
										if (destinationAirport == 3)
										{
											distance = 1508;
										}
										else
										{
											if (destinationAirport == 4)
											{
												distance = 584;
											}
											else
											{
												if (destinationAirport == 5)
												{
													distance = 1061;
												}
												else
												{
													if (destinationAirport == 6)
													{
														distance = 0;
													}
													else
													{
														if (destinationAirport == 7)
														{
															distance = 1006;
														}
														else
														{
															if (destinationAirport == 8)
															{
																distance = 1362;
															}
														}
													}
												}
											}
										}
									}
								}
							}
							else
							{
								if (takeoffAirport == 7)
								{
									if (destinationAirport == 1)
									{
										distance = 566;
									}
									else
									{
										if (destinationAirport == 2)
										{
											distance = 1099;
										}
										else
										{
											if (destinationAirport == 3)
											{
												distance = 1092;
											}
											else
											{
												if (destinationAirport == 4)
												{
													distance = 452;
												}
												else
												{
													if (destinationAirport == 5)
													{
														distance = 1256;
													}
													else
													{
														if (destinationAirport == 6)
														{
															distance = 1006;
														}
														else
														{
															if (destinationAirport == 7)
															{
																distance = 0;
															}
															else
															{
																if (destinationAirport == 8)
																{
																	distance = 537;
																}
															}
														}
													}
												}
											}
										}
									}
								}
								else
								{
									if (takeoffAirport == 8)
									{
										if (destinationAirport == 1)
										{
											distance = 584;
										}
										else
										{
											if (destinationAirport == 2)
											{
												distance = 709;
											}
											else
											{
												if (destinationAirport == 3)
												{
													distance = 675;
												}
												else
												{
													if (destinationAirport == 4)
													{
														distance = 919;
													}
													else
													{
														if (destinationAirport == 5)
														{
															distance = 1150;
														}
														else
														{
															if (destinationAirport == 6)
															{
																distance = 1362;
															}
															else
															{
																if (destinationAirport == 7)
																{
																	distance = 537;
																}
																else
																{
																	if (destinationAirport == 8)
																	{
																		distance = 0;
																	}
																}
															}
														}
													}
												}
											}
										}
									}
									else
									{
										distance = 0;
									}
								}
							}
						}
					}
				}
			}
		}
		return distance;
	}
	
	public virtual void  Main()
	{
	}
}
