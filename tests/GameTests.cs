/*
 * Plays the game scene end to end through the Play helper, which boots with chosen preferences,
 * taps or holds named GUI objects, tilts the device and advances frames, so the first test reaches
 * its mission through the menus as a player would. Most tests start with Play.Mission, which
 * returns the scene's Settings, and call Play.TakeOff before anything that needs the plane
 * airborne. Assertions then read live state: Settings, PlaneMovement and Game fields, dial angles,
 * GUIText strings, PlayerPrefs, Locks.coins, Time.timeScale and the host's object list. Outcomes
 * rest on the 'wait' durations, so the thresholds hold only for the plane's present speeds and the
 * map's present distances.
 */
using System.Linq;
using Launcher;
using UnityEngine;
using Xunit;

// The game scene, from set-up through flight, landing, auto-land, pause, cameras and
// crash, driven through the start's game scene with touches and frames.
public class GameTests
{
	[Fact]
	public void ChosenMissionSetsUpPlaneEnvironmentAndHud()
	{
		// Each preference shows up below: sound off as AudioListener.pause, hard difficulty as
		// minimumAirspeed equal to hardMinimumAirspeed, and the tapped dusk environment as light 1
		// and the Dusk skybox.
		Play.BootWith(("environmentlock_1", 0), ("optionsound", "off"), ("optiondifficulty", "hard"));
		Play.Run("tap buttonPlay", "tap dusk", "tap buttonOLear60");
		// The button is read before it is released, so the airports checked below are the ones
		// this mission was started with.
		SelectMissionButton mission = Play.Find<SelectMissionButton>("border1");
		Play.Run("hold border1 0 0", "release");
		Assert.Equal("game", Play.Level);
		Settings settings = Play.Find<Settings>("Settings");
		PlaneMovement plane = Play.Plane;
		Assert.Equal("OLear60(Clone)", plane.name);
		Assert.Equal(GameObject.Find("Airport" + mission.takeoffAirport + "StartingPoint").transform.position, plane.transform.position);
		Assert.True(settings.lights[1].enabled && !settings.lights[0].enabled);
		Assert.StartsWith("Dusk", RenderSettings.skybox.name);
		// Airport numbers start at 1 and airportLightsOn at 0, so airport 3 is entry 2.
		Assert.True(settings.airportLightsOn[mission.takeoffAirport - 1] && settings.airportLightsOn[mission.destinationAirport - 1]);
		Assert.True(AudioListener.pause);
		Assert.Equal(plane.hardMinimumAirspeed, plane.minimumAirspeed);
		Assert.Equal("DISTANCE: ---", settings.distance.guiText.text);
		Assert.True(settings.cameras[0].gameObject.activeSelf && !settings.cameras[2].gameObject.activeSelf);
		Play.NoErrors();
	}

	[Theory]
	[InlineData("day", 0)]
	[InlineData("dusk", 1)]
	[InlineData("storm", 2)]
	[InlineData("fog", 3)]
	[InlineData("night", 4)]
	[InlineData("wind", 0)]
	public void EnvironmentsLightFogSkyAndWeather(string environment, int light)
	{
		Settings settings = Play.Mission(1, 2, 0, environment);
		// Worked case: "night" expects lights 0..4 as false, false, false, false, true; "wind"
		// shares light 0 with "day".
		Assert.Equal(Enumerable.Range(0, 5).Select(i => i == light), settings.lights.Select(l => l.enabled));
		Assert.Equal(environment == "storm" || environment == "fog" || environment == "night", RenderSettings.fog);
		Assert.Equal(environment == "fog" || environment == "night", settings.increasedVerticesWater.activeSelf);
		Assert.Equal(environment == "storm" || environment == "wind", settings.stormEffect.windy);
		// The sky name is the environment capitalised ("fog" gives "Fog"), except that "wind" uses
		// the "Day" sky and "storm" the "Stormy" one.
		string sky = environment == "wind" ? "Day" : environment == "storm" ? "Stormy" : char.ToUpper(environment[0]) + environment.Substring(1);
		Assert.StartsWith(sky, RenderSettings.skybox.name);
		Assert.Equal(environment == "night" || environment == "storm" || environment == "fog", Play.Plane.transform.FindChild("OCessna182Light").gameObject.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void FlightRisesTurnsAndTheDialsFollow()
	{
		Settings settings = Play.Mission(2, 3);
		PlaneMovement plane = Play.Plane;
		string distance = settings.distance.guiText.text;
		// The throttle stick stays where it is let go, so after three seconds at full throttle the
		// plane is still grounded with a speed above 500 but under minimumAirspeed.
		Play.Run("hold joystick1 0 1", "release", "wait 3");
		Assert.True(plane.grounded && plane.speed > 500 && plane.speed < plane.minimumAirspeed);
		Play.TakeOff();
		Assert.False(plane.grounded);
		Assert.True(plane.transform.position.y > 30);
		// Both dials must have moved off 180 degrees once airborne.
		Assert.NotEqual(180, Mathf.Round(settings.speedScript.transform.localEulerAngles.z));
		Assert.NotEqual(180, Mathf.Round(settings.altitudeFastScript.transform.localEulerAngles.z));
		Play.Run("wait 8");
		// Substring(10) drops the ten characters of "DISTANCE: ", so "DISTANCE: 4210" parses as
		// 4210; the "---" shown at the start would not parse, hence the reading only after flying.
		int before = int.Parse(settings.distance.guiText.text.Substring(10));
		Play.Run("hold joystick2 1 0", "wait 2", "release", "wait 3");
		Assert.InRange(plane.transform.eulerAngles.y, 20, 180);
		// Both sides are rounded and reduced mod 360, and the added 360 keeps the left side
		// non-negative: rotationy 90 gives (180 - 90 + 360) % 360 = 90, rotationy 200 gives 340.
		Assert.Equal(Mathf.Round(180 - plane.rotationy + 360) % 360, Mathf.Round(settings.directionScript.transform.localEulerAngles.z) % 360);
		Assert.True(int.Parse(settings.distance.guiText.text.Substring(10)) < before);
		Assert.NotEqual(0, Mathf.Round(settings.missionScript2.transform.localEulerAngles.z));
		Play.NoErrors();
	}

	[Fact]
	public void ReversedStickAndAccelerometer()
	{
		Play.Mission(2, 3, 0, "day", ("optionjoystick", "reversed"));
		PlaneMovement plane = Play.Plane;
		// With the reversed option, holding joystick2 above centre still has to leave the plane
		// above 12 units.
		Play.Run("hold joystick1 0 1", "release", "wait 6", "hold joystick2 0 0.3", "wait 1", "release");
		Assert.True(plane.transform.position.y > 12);
		Play.Mission(2, 3, 0, "day", ("optionjoystick", "accelerometerhigh"));
		plane = Play.Plane;
		// The accelerometer option hides joystick2, so tilt steps replace it: -0.67 on y is the
		// held baseline, -0.9 is held for one second, and 0.3 on x then turns the heading into
		// 5..180 degrees.
		Assert.False(Play.Shown("joystick2"));
		Play.Run("tilt 0 -0.67 0", "hold joystick1 0 1", "release", "wait 6", "tilt 0 -0.9 0", "wait 1", "tilt 0 -0.67 0");
		Assert.True(plane.transform.position.y > 12);
		Play.Run("wait 3", "tilt 0.3 -0.67 0", "wait 2");
		Assert.InRange(plane.transform.eulerAngles.y, 5, 180);
	}

	[Fact]
	public void WindPushesThePlaneOnlyInTheAir()
	{
		Settings settings = Play.Mission(2, 3, 0, "wind");
		PlaneMovement plane = Play.Plane;
		Play.Run("hold joystick1 0 1", "release", "wait 3");
		// 64800 is the runway's x, the same one the next mission's start is checked against; wind
		// leaves it unchanged on the ground and moves it only after take-off.
		Assert.Equal(64800, plane.transform.position.x);
		Play.TakeOff();
		Assert.NotEqual(64800, plane.transform.position.x);
	}

	// From Bayside's runway north to Cape Hollow's, throttle cut at the right distance.
	static void FlyToCapeHollowAndLand()
	{
		Play.TakeOff();
		// Full throttle back stays in place after release; the 15 and 18 seconds decide where the
		// plane comes down, and the landing test relies on it stopping on Airport3.
		Play.Run("wait 15", "hold joystick1 0 -1", "release", "wait 18");
	}

	[Fact]
	public void LandingOnTheDestinationPaysAndMovesOn()
	{
		Play.Mission(2, 3);
		FlyToCapeHollowAndLand();
		// The reward is written both to Locks.coins and to the "coins" preference, and the landing
		// tip counter reaches 1 for this first landing.
		Assert.Equal(100, Locks.coins);
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("tips_successfulLandings"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Shown("missionSuccessBackground"));
		Assert.Equal("100", Play.Find<GUIText>("alertRewardText").text);
		Play.Tap("missionSuccessAlertButtonOk");
		Assert.Equal("MenuMissionSelect", Play.Level);
		// All seven mission buttons now start from airport 3, where the plane just landed.
		Assert.All(Enumerable.Range(1, 7), i => Assert.Equal(3, Play.Find<SelectMissionButton>("border" + i).takeoffAirport));
		Play.Run("hold border1 0 0", "release");
		// Only x and y are compared exactly; z is given a range.
		Assert.Equal(new Vector3(64800, World.runwayTop + 0.13f, 0), new Vector3(Play.Plane.transform.position.x, Play.Plane.transform.position.y, 0));
		Assert.InRange(Play.Plane.transform.position.z, 26500, 29500);
	}

	[Fact]
	public void LandingRulesWrongAirportAndTooSoon()
	{
		Settings settings = Play.Mission(2, 3);
		Game game = settings.game;
		Play.Run("wait 1.5");
		// Airport2 is the take-off airport, so landing there pays nothing, while Airport3 pays the
		// full 100 at once.
		Assert.False(game.landed("Airport2", Play.Plane.transform));
		Assert.True(game.landed("Airport3", Play.Plane.transform));
		Assert.Equal(100, Locks.coins);
		Play.Mission(2, 3);
		settings = Play.Find<Settings>("Settings");
		settings.game.AutoLand();
		// Right after AutoLand the plane does not count as landed, and half a second later nothing
		// has been paid, short of the two seconds the auto-land test waits for its 50.
		Assert.False(settings.game.landed("Airport3", Play.Plane.transform));
		Play.Run("wait 0.5");
		Assert.Equal(0, Locks.coins);
	}

	[Fact]
	public void AutoLandYesLandsForHalfTheRewardAndNoResumes()
	{
		Settings settings = Play.Mission(2, 3);
		// The auto-land button stays hidden on the ground and appears once the plane has been
		// airborne a while.
		Assert.False(Play.Shown("autoLand"));
		Play.TakeOff();
		Play.Run("wait 5");
		Play.Tap("autoLand");
		Assert.Equal(0, Time.timeScale);
		Play.Tap("alertButtonNo");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Plane.grounded);
		Play.Tap("autoLand");
		Play.Tap("alertButtonYes");
		Assert.Equal(GameObject.Find("Airport3FinishPoint").transform.position, Play.Plane.transform.position);
		Assert.Equal(0, Play.Plane.speed);
		// Auto-land moves the plane onto Airport3FinishPoint at speed 0 and switches to camera 1;
		// two seconds later 50 coins, half of the 100 a manual landing pays.
		Assert.Equal(1, settings.cameraIndex);
		Play.Run("wait 2");
		Assert.Equal(50, Locks.coins);
		Assert.True(Play.Shown("missionSuccessBackground"));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsWork()
	{
		Play.Mission(2, 3);
		Play.Tap("buttonPause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause && Play.Shown("buttonMainMenu") && Play.Shown("buttonExitGame"));
		Play.Tap("buttonPause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Shown("buttonMainMenu"));
		Play.Tap("button1x");
		// button1x sets a time scale of 2.5 and button2x returns it to 1.
		Assert.Equal(2.5f, Time.timeScale);
		Play.Tap("button2x");
		Assert.Equal(1, Time.timeScale);
		Play.Run("background");
		// Going to the background pauses the game, and it stays at time scale 0 after coming back
		// until buttonBackToGame is tapped.
		Assert.Equal(0, Time.timeScale);
		Play.Run("foreground");
		Play.Tap("buttonBackToGame");
		Assert.Equal(1, Time.timeScale);
		Play.Tap("buttonPause");
		Play.Tap("buttonMainMenu");
		Assert.Equal("MainMenu", Play.Level);
		Play.Mission(2, 3);
		Play.Run("tap buttonPause", "tap buttonExitGame");
		Assert.True(Host.quit);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(2, false)]
	[InlineData(3, true)]
	public void OneTimesButtonByPlane(int plane, bool shown)
	{
		Play.Mission(2, 3, plane);
		// Plane indices 0 and 3 show the speed button; plane 2 does not.
		Assert.Equal(shown, Play.Shown("button1x"));
	}

	[Fact]
	public void CameraButtonCyclesAndHidesThePlaneInside()
	{
		Settings settings = Play.Mission(2, 3);
		// Each tap advances the camera: 0 to 1, to 2 (inside, plane renderer hidden), then back to
		// 0 with the renderer shown again.
		Play.Tap("buttonCamera");
		Assert.Equal(1, settings.cameraIndex);
		Play.Tap("buttonCamera");
		Assert.True(settings.cameras[2].gameObject.activeSelf && !settings.cameras[0].gameObject.activeSelf);
		Assert.False(settings.targetRenderer.enabled);
		Play.Tap("buttonCamera");
		Assert.True(settings.cameras[0].gameObject.activeSelf && settings.targetRenderer.enabled);
	}

	[Fact]
	public void CrashIntoTheSeaExplodesAndReturnsToTheMenu()
	{
		Settings settings = Play.Mission(2, 3);
		// Switching to camera 1 first makes the reset to camera 0 on crashing visible below.
		Play.Run("tap buttonCamera");
		Play.TakeOff();
		// Cutting the throttle six seconds after take-off brings the plane down into the sea
		// within fifteen seconds.
		Play.Run("wait 6", "hold joystick1 0 -1", "release", "wait 15");
		Assert.True(settings.crashed);
		Assert.False(Play.Plane.gameObject.activeSelf);
		Assert.Contains(Host.Objects(), go => go.name == "SmallExplosion(Clone)" && go.activeSelf);
		Assert.Equal(0, settings.cameraIndex);
		// Five seconds after the crash the game goes back to the main menu on its own.
		Play.Run("wait 5");
		Assert.Equal("MainMenu", Play.Level);
	}

	[Fact]
	public void KeyCCrashesForTesting()
	{
		Settings settings = Play.Mission(2, 3);
		Play.Run("key C");
		Assert.True(settings.crashed);
	}
}
