/*
 * Drives the menu scenes end to end through Play. Each test boots with chosen saved prefs, taps
 * named screen elements and runs frames. It then checks the loaded level, the saved prefs, the
 * Locks state and the URLs written to the log. The tests follow the path from main menu to
 * environment, plane select, mission select and game. Some call the alert, plane and mission
 * components directly to check their rules over many inputs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Launcher;
using UnityEngine;
using Xunit;

// The menus, driven through the start's scenes with touches and frames.
public class MenuTests
{
	[Fact]
	public void BootReadsSavedStateAndLoadsTheMainMenu()
	{
		// Saved values must reach the statics and lock tables at boot. packlock_1 opens the second
		// pack, so plane 25 reads open while plane 6 keeps its scene lock.
		Play.BootWith(("coins", 500), ("planelock_4", 0), ("environmentlock_1", 0), ("packlock_1", 0));
		Assert.Equal("MainMenu", Play.Level);
		Assert.Equal(500, Locks.coins);
		Locks locks = Play.Locks;
		Assert.False(locks.IsLocked(4) || locks.IsEnvLocked(1) || locks.IsLocked(25));
		Assert.True(locks.IsLocked(6));
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(Device.AndroidTablet, Locks.device);
		Play.NoErrors();
	}

	[Theory]
	[InlineData("buttonPlay", "MenuEnvironment")]
	[InlineData("buttonOptions", "MenuOptions")]
	[InlineData("buttonTutorial", "Tutorial")]
	public void MainMenuButtonsLoadTheirScreens(string button, string level)
	{
		Play.Boot();
		Play.Tap(button);
		Assert.Equal(level, Play.Level);
	}

	[Fact]
	public void MainMenuExitAdAndHighlight()
	{
		Play.Boot();
		Play.Tap("ad");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.ixranor.airplaneflyhawaii", Play.log);
		// Holding a button for a tenth of a second tints it with the highlight colour. The level
		// changes only on release.
		Play.Run("hold buttonPlay 0 0", "wait 0.1");
		Assert.Equal(new HighlightButton().selectedColor, Play.Find<GUITexture>("buttonPlay").color);
		Play.Run("release");
		Assert.Equal("MenuEnvironment", Play.Level);
		// Boots again because the first boot has already left the main menu.
		Play.Boot();
		Play.Tap("buttonExit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void OptionsCycleSaveAndShowAgain()
	{
		Play.Boot();
		Play.Tap("buttonOptions");
		// Each tap advances the option one step in a fixed cycle and saves it at once. Starting
		// from normal, four taps come back to normal.
		string[] joystick = { "reversed", "accelerometerlow", "accelerometerhigh", "normal" };
		foreach (string option in joystick)
		{
			Play.Tap("buttonJoystick");
			Assert.Equal(option, PlayerPrefs.GetString("optionjoystick"));
		}
		// Difficulty cycles normal, hard, easy, so four taps from normal end on hard. That is why
		// optionHard shows when the screen is reopened.
		foreach (string option in new[] { "hard", "easy", "normal", "hard" })
		{
			Play.Tap("buttonDifficulty");
			Assert.Equal(option, PlayerPrefs.GetString("optiondifficulty"));
		}
		Play.Tap("buttonHelps");
		Assert.Equal("off", PlayerPrefs.GetString("optionhelps"));
		// Turning helps back on resets the tip memory: the accelerator tip is marked to show again
		// and the landing count restarts at zero.
		PlayerPrefs.SetString("tips_showAccel", "false");
		PlayerPrefs.SetInt("tips_successfulLandings", 3);
		Play.Tap("buttonHelps");
		Assert.Equal("true", PlayerPrefs.GetString("tips_showAccel"));
		Assert.Equal(0, PlayerPrefs.GetInt("tips_successfulLandings"));
		Play.Tap("buttonSound");
		Assert.Equal("off", PlayerPrefs.GetString("optionsound"));
		Play.Tap("buttonDone");
		Assert.Equal("MainMenu", Play.Level);
		Play.Tap("buttonOptions");
		Assert.True(Play.Shown("optionHard") && Play.Shown("optionSoundOff") && Play.Shown("optionHelpsOn") && Play.Shown("optionJoystickNormal"));
		Assert.False(Play.Shown("optionNormal") || Play.Shown("optionSoundOn"));
	}

	[Fact]
	public void TutorialShowsOneScreenAtATimeThenTheMainMenu()
	{
		Play.Boot();
		Play.Tap("buttonTutorial");
		for (int i = 1; i <= 4; i++)
		{
			Assert.True(Play.Shown("screen" + i));
			// i % 4 + 1 is the next screen, wrapping 4 to 1, so only the current screen is
			// visible.
			Assert.False(Play.Shown("screen" + (i % 4 + 1)));
			Play.Tap("screen" + i);
		}
		Assert.Equal("MainMenu", Play.Level);
	}

	[Fact]
	public void EnvironmentOpenLockedAndUnlockedWithCoins()
	{
		Play.BootWith(("coins", 2000));
		Play.Tap("buttonPlay");
		// Dusk is locked on a fresh start, so tapping it opens the unlock alert instead of
		// loading.
		Play.Tap("dusk");
		Assert.True(Play.Shown("environmentBackground1") && Play.Shown("alertButtonUnlock"));
		// While the alert is up, taps on other environments are ignored and the level stays.
		Play.Tap("day");
		Assert.Equal("MenuEnvironment", Play.Level);
		Play.Tap("alertButtonCancel");
		Assert.False(Play.Shown("alertButtonCancel"));
		Assert.True(Play.Find<BackButton>("backButton").acceptInput);
		// Wind's alert has no coin Unlock button.
		Play.Tap("wind");
		Assert.False(Play.Shown("alertButtonUnlock"));
		Play.Tap("alertButtonCancel");
		Play.Tap("dusk");
		Play.Tap("alertButtonUnlock");
		// Dusk costs 1500 coins, so 2000 leaves 500. The coins and the environment's open status
		// are saved at once.
		Assert.Equal(2000 - 1500, PlayerPrefs.GetInt("coins"));
		Assert.False(Play.Locks.IsEnvLocked(1));
		Assert.Equal(0, PlayerPrefs.GetInt("environmentlock_1", -1));
		Assert.False(Play.Shown("alertButtonUnlock"));
		Play.Tap("dusk");
		Assert.Equal("MenuPlaneSelect", Play.Level);
		Assert.Equal("dusk", PlayerPrefs.GetString("optionenvironment"));
		Play.NoErrors();
	}

	[Fact]
	public void PlaneSelectOpenCoinSocialAndStorePlanes()
	{
		Play.BootWith(("coins", 2500));
		Play.Run("tap buttonPlay", "tap day");
		// AirForceOne is plane 4; unlocking it takes 2500 coins down to 500.
		Play.Tap("buttonOAirForceOne");
		Play.Tap("alertButtonUnlock");
		Assert.Equal(500, Locks.coins);
		Assert.False(Play.Locks.IsLocked(4));
		// B17 and Zeppelin open on Unlock by opening a social page and a video link. Planes 3 and
		// 5 then read as open.
		Play.Tap("buttonOB17");
		Play.Tap("alertButtonUnlock");
		Assert.Contains("OpenURL https://www.facebook.com/example.page", Play.log);
		Play.Tap("buttonOZeppelin");
		Play.Tap("alertButtonUnlock");
		Assert.Contains("OpenURL http://youtu.be/VIDEO_ID", Play.log);
		Assert.False(Play.Locks.IsLocked(3) || Play.Locks.IsLocked(5));
		// P747 is a store plane, so its alert offers buying the plane or its pack, or restoring.
		Play.Tap("buttonP747");
		Assert.True(Play.Shown("alertButtonPurchasePlane") && Play.Shown("alertButtonPurchasePack") && Play.Shown("alertButtonRestore"));
		Play.Tap("alertButtonCancel");
		Play.Tap("buttonOZeppelin");
		Assert.Equal("MenuMissionSelect", Play.Level);
		// Choosing an open plane stores its index in Settings as the mission screen loads.
		Assert.Equal(5, Settings.planeIndex);
		Play.NoErrors();
	}

	[Fact]
	public void RateAlertAsksOnceAfterMoreThanOnePlay()
	{
		// Two plays and no rate_shown key meet the rate rule, so choosing a plane shows the rate
		// alert first.
		Play.BootWith(("plays", 2));
		Play.Run("tap buttonPlay", "tap day");
		Play.Tap("buttonOPitts");
		Assert.True(Play.Shown("rateBackground") && Play.Shown("alertButtonYes") && Play.Shown("alertButtonNo"));
		Play.Tap("alertButtonYes");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.airplane", Play.log);
		Assert.Equal("MenuMissionSelect", Play.Level);
		Assert.Equal(1, PlayerPrefs.GetInt("rate_shown"));
		// Once rate_shown is saved as 1, the same plane choice goes straight to missions.
		Play.Run("tap backButton");
		Play.Tap("buttonOPitts");
		Assert.Equal("MenuMissionSelect", Play.Level);
	}

	static string Buttons(UnlockAlertScript alert)
	{
		// Lists the active buttons in child order, with the 11-character alertButton prefix cut
		// off. For example, alertButtonCancel gives Cancel.
		return string.Join(" ", alert.transform.Cast<Transform>().Where(t => t.name.StartsWith("alertButton") && t.gameObject.activeSelf).Select(t => t.name.Substring(11)));
	}

	[Fact]
	public void UnlockAlertSetupPicksTheAlert()
	{
		Play.Boot();
		Play.Run("tap buttonPlay", "tap day");
		UnlockAlertScript alert = Play.Find<UnlockAlertScript>("UnlockAlert");
		(int plane, int pack, bool purchased, bool rate, string buttons)[] cases = {
			(4, -1, false, false, "Cancel"),
			(3, -1, false, false, "Cancel Unlock"),
			(11, -1, false, false, "Cancel Restore PurchasePlane PurchasePack"),
			(-1, 2, false, false, "Cancel Restore PurchasePack"),
			(-1, -1, true, false, "Ok"),
			(-1, -1, false, true, "Yes No"),
		};
		// Each case sets all four inputs so nothing carries over from the previous case; -1 means
		// no plane or no pack. Plane 4 gets Cancel only, plane 3 adds Unlock, and the purchased
		// and rate flags replace the whole set.
		foreach (var c in cases)
		{
			alert.planeIndex = c.plane;
			alert.packIndex = c.pack;
			alert.alreadyPurchasedAlert = c.purchased;
			alert.rateAlert = c.rate;
			alert.Setup();
			Assert.Equal(c.buttons, Buttons(alert));
		}
	}

	[Fact]
	public void RateAlertRule()
	{
		PlaneSelected p = new GameObject().AddComponent<PlaneSelected>();
		// These cases show the alert only with more than one play, no earlier showing, and an
		// argument of 2 rather than 3.
		Locks.rateAlertShown = 0;
		Locks.numberOfPlays = 2;
		Assert.True(p.ShouldShowRateAlert(2));
		Assert.False(p.ShouldShowRateAlert(3));
		Locks.numberOfPlays = 1;
		Assert.False(p.ShouldShowRateAlert(0));
		Locks.numberOfPlays = 2;
		Locks.rateAlertShown = 1;
		Assert.False(p.ShouldShowRateAlert(0));
	}

	/// <summary>
	/// Captures the count, the passenger word, and the takeoff and destination airport names from a
	/// mission description.
	/// </summary>
	static readonly Regex mission = new Regex(@"^Fly (\d+) (.+) from (.+) to (.+)$");

	[Fact]
	public void MissionSelectListsSevenMissionsAndStartsOne()
	{
		Play.Boot();
		Play.Run("tap buttonPlay", "tap day", "tap buttonOLear60");
		SelectMissionButton[] buttons = Enumerable.Range(1, 7).Select(i => Play.Find<SelectMissionButton>("border" + i)).ToArray();
		// The first three missions use the chosen plane (index 2 here). The other four use four
		// different planes, none of them the chosen plane or planes 9 and 10.
		Assert.All(buttons.Take(3), b => Assert.Equal(2, b.planeIndex));
		int[] others = buttons.Skip(3).Select(b => b.planeIndex).ToArray();
		Assert.Equal(4, others.Distinct().Count());
		Assert.DoesNotContain(2, others);
		Assert.DoesNotContain(9, others);
		Assert.DoesNotContain(10, others);
		Assert.False(Play.Shown("border8"));
		for (int i = 1; i <= 7; i++)
		{
			Match m = mission.Match(Play.Find<GUIText>("descriptionText" + i).text);
			Assert.True(m.Success);
			Assert.Equal(Scenes.airportNames[buttons[i - 1].takeoffAirport], m.Groups[3].Value);
			Assert.Equal(Scenes.airportNames[buttons[i - 1].destinationAirport], m.Groups[4].Value);
		}
		SelectMissionButton open = buttons[0];
		// Holding the first border starts the game with that mission's airports and reward copied
		// into Game's statics.
		Play.Run("hold border1 0 0");
		Assert.Equal(open.takeoffAirport, Game.takeoffAirport);
		Assert.Equal(open.destinationAirport, Game.destinationAirport);
		Assert.Equal(open.missionReward, Game.missionReward);
		Assert.Equal("game", Play.Level);
	}

	[Fact]
	public void LockedMissionOpensTheUnlockAlert()
	{
		Play.Boot();
		Play.Run("tap buttonPlay", "tap day", "tap buttonOCessna182");
		// Borders 4 to 7 use other planes; the first locked one must open the unlock alert instead
		// of starting the game.
		SelectMissionButton locked = Enumerable.Range(4, 4).Select(i => Play.Find<SelectMissionButton>("border" + i)).First(b => Play.Locks.IsLocked(b.planeIndex));
		Play.Tap(locked.name);
		Assert.Equal("MenuMissionSelect", Play.Level);
		Assert.True(Play.Shown("alertButtonCancel"));
		Assert.False(Play.Find<BackButton>("backButton").acceptInput);
		Play.Tap("alertButtonCancel");
		Assert.True(Play.Find<BackButton>("backButton").acceptInput);
	}

	[Fact]
	public void MissionRewardRule()
	{
		Play.Boot();
		Play.Run("tap buttonPlay", "tap day", "tap buttonOPitts");
		MissionSelect missions = Play.Find<MissionSelect>("MenuMissionSelect");
		GUITexture border = Play.Find<GUITexture>("border1");
		GUIText description = Play.Find<GUIText>("descriptionText1"), distance = Play.Find<GUIText>("distanceCoinsText1");
		// With lastPlaneLocation set and lastAirport 2, takeoff is fixed at Bayside. The
		// destination varies, so the mission is rebuilt up to 100 times until it reads Cape
		// Hollow.
		Game.lastPlaneLocation = true;
		Game.lastAirport = 2;
		missions.coinMultiplier[1] = 938;
		for (int i = 0; i < 100 && !description.text.EndsWith("to Cape Hollow"); i++)
			missions.createMissionButton(border, description, distance, 1, 0);
		// Cleared so the static flag does not reach later missions in this process.
		Game.lastPlaneLocation = false;
		// Pitts: one passenger, 71 miles from Bayside: round(1 x 71 x 0.01 x 938) = 666, paid as 665
		Assert.Equal("Fly 1 passengers from Bayside to Cape Hollow", description.text);
		Assert.Equal("Distance:   71 miles   Coins: 665", distance.text);
		Assert.Equal(665, Play.Find<SelectMissionButton>("border1").missionReward);
	}

	[Fact]
	public void BackButtonsAndNoInputUnderAnAlert()
	{
		Play.Boot();
		Play.Run("tap buttonPlay", "tap day", "tap buttonOPitts", "tap backButton");
		Assert.Equal("MenuPlaneSelect", Play.Level);
		// A store plane's alert blocks the back button until the alert is cancelled.
		Play.Tap("buttonP737");
		Play.Tap("backButton");
		Assert.Equal("MenuPlaneSelect", Play.Level);
		Play.Tap("alertButtonCancel");
		Play.Tap("backButton");
		Assert.Equal("MenuEnvironment", Play.Level);
		Play.Tap("backButton");
		Assert.Equal("MainMenu", Play.Level);
	}

	[Fact]
	public void CoinsShowAndFollowTheCount()
	{
		Play.BootWith(("coins", 1234));
		Play.Tap("buttonPlay");
		Assert.Equal("Coins: 1234", Play.Find<GUIText>("Coins").text);
		// The label follows the static count after a tenth of a second of frames, with no reload.
		Locks.coins = 99;
		Play.Run("wait 0.1");
		Assert.Equal("Coins: 99", Play.Find<GUIText>("Coins").text);
	}

	[Fact]
	public void DebugMenuUnlocksAllAndResets()
	{
		// The debug start adds unlockAll and resetPreferences buttons. unlockAll hides itself once
		// used, and reset restores the scene's lock tables and deletes the saved keys.
		Play.Boot(debug: true);
		Play.Tap("unlockAll");
		Assert.False(Play.Locks.IsLocked(40) || Play.Locks.IsEnvLocked(5));
		Assert.False(Play.Shown("unlockAll"));
		Play.Tap("resetPreferences");
		Assert.Equal(Scenes.PlaneLocks(), Play.Locks.planeLockStatus);
		Assert.False(PlayerPrefs.HasKey("planelock_40"));
	}
}
