/*
 * Plays missions in the game scene and checks tips, the helps switch, weather per environment,
 * scenery that tracks the plane and camera, and the debug objects. Each test picks a mission
 * through Play.Mission or StartGame, then moves the plane with joystick holds and timed waits, so
 * the wait lengths set what each assertion sees.
 */
using System.Linq;
using Edelweiss.CloudSystem;
using Launcher;
using UnityEngine;
using Xunit;

// Tips, weather and scenery, and the debug objects in the game scene.
public class SceneryTests
{
	[Fact]
	public void TipsShowInTurnAndAreRemembered()
	{
		// On a first game the accelerator tip shows, and stop tip 3 is active while stop tip 2 is
		// not.
		Settings settings = Play.Mission(2, 3);
		Assert.True(Play.Shown("tipAccelerator"));
		Assert.True(settings.helps.stopTips[3].activeSelf && !settings.helps.stopTips[2].activeSelf);
		// Five seconds after a full-throttle tap, the joystick tip replaces the accelerator tip,
		// which is saved as seen. Pulling the stick brings the direction tip, which is gone nine
		// seconds later.
		Play.Run("hold joystick1 0 1", "release", "wait 5");
		Assert.True(Play.Shown("tipJoystick") && !Play.Shown("tipAccelerator"));
		Assert.Equal("false", PlayerPrefs.GetString("tips_showAccel"));
		Play.Run("wait 1", "hold joystick2 0 -0.3", "wait 1", "release");
		Assert.True(Play.Shown("tipDirection") && !Play.Shown("tipJoystick"));
		Play.Run("wait 9");
		Assert.False(Play.Shown("tipDirection"));
		Assert.Equal("false", PlayerPrefs.GetString("tips_showDestinationDir"));
		// Saved before StartGame reloads the scene, so the second game reads the tip as already
		// seen.
		PlayerPrefs.Save();
		Play.StartGame(2, 3, 0);
		Assert.False(Play.Shown("tipAccelerator"));
	}

	[Fact]
	public void HelpsTurnOffAfterMoreThanThreeLandings()
	{
		// Starting from three saved landings, one auto landing makes four. That turns helps off
		// and saves the option as off.
		Settings settings = Play.Mission(2, 3, 0, "day", ("tips_successfulLandings", 3));
		Assert.True(settings.helpsOn);
		settings.game.AutoLand();
		Play.Run("wait 2");
		Assert.Equal(4, PlayerPrefs.GetInt("tips_successfulLandings"));
		Assert.False(settings.helpsOn);
		Assert.Equal("off", PlayerPrefs.GetString("optionhelps"));
	}

	[Fact]
	public void StormCloudsRainLightningThunderAndShiftingWind()
	{
		Settings settings = Play.Mission(2, 3, 0, "storm");
		GameObject[] clouds = Host.Objects().Where(go => go.name.StartsWith("StormCloud") && go.activeSelf).ToArray();
		Assert.Equal(12, clouds.Length);
		RainEffect rain = Host.Objects().Single(go => go.name == "Rain(Clone)").GetComponent<RainEffect>();
		Assert.Equal(settings.target, rain.transform.parent);
		Vector3 wind = settings.stormEffect.wind;
		bool lightning = false;
		// Lightning comes at varying times, so up to 4000 frames run until the lightning skybox
		// and bright ambient light are seen together.
		for (int i = 0; i < 4000 && !lightning; i++)
		{
			Host.Frame();
			lightning = settings.currentSkybox == settings.lightningSkybox && RenderSettings.ambientLight.r > 0.5f;
		}
		Assert.True(lightning);
		Assert.NotNull(Play.Plane.GetComponent<AudioSource>().lastOneShot);
		// Rain speed toward the plane grows with plane speed: -(speed × 0.02 + 20), so speed 100
		// gives -22, compared to one decimal.
		Assert.Equal(-(Play.Plane.speed * 0.02f + 20), rain.GetComponent<ParticleEmitter>().localVelocity.z, 1);
		Assert.NotEqual(wind, settings.stormEffect.wind);
		Assert.True(clouds[0].GetComponent<CS_Cloud>().Fading < 1);
	}

	[Fact]
	public void FogBanksAndWindOnlyWhereTheyBelong()
	{
		Settings settings = Play.Mission(2, 3, 0, "fog");
		Assert.Equal(12, Host.Objects().Count(go => go.name.StartsWith("FogBank") && go.activeSelf));
		Assert.False(settings.stormEffect.windy);
		Play.Mission(2, 3, 0, "wind");
		Assert.Equal(0, Host.Objects().Count(go => go.name.StartsWith("FogBank") && go.activeSelf));
		Assert.NotEqual(Vector3.zero, Play.Find<StormEffect>("StormEffect").wind);
	}

	[Theory]
	[InlineData(OS.Android, Quality.Highest, false)]
	[InlineData(OS.Android, Quality.High, true)]
	[InlineData(OS.iOS, Quality.Medium, false)]
	[InlineData(OS.iOS, Quality.Low, true)]
	public void StormOptimizesByOsAndQuality(OS os, Quality quality, bool optimize)
	{
		Play.Mission(2, 3, 0, "storm");
		StormEffect storm = Play.Find<StormEffect>("StormEffect");
		// optimize is cleared so the assertion sees only what Setup decides. os is reset in
		// finally so later tests run as Android; Android optimizes at High but not Highest, iOS at
		// Low but not Medium.
		storm.optimize = false;
		Locks.os = os;
		Locks.quality = quality;
		try { storm.Setup(); }
		finally { Locks.os = OS.Android; }
		Assert.Equal(optimize, storm.optimize);
	}

	[Fact]
	public void SceneryFollowsThePlaneAndTheCamera()
	{
		Settings settings = Play.Mission(2, 3, 0, "dusk", ("environmentlock_1", 0));
		Transform runway = settings.runways[1].transform;
		Transform flare = settings.duskFlares.First(f => f.gameObject.activeSelf).transform;
		Play.Run("wait 0.1");
		// The visible dusk flare sits a fifth of the way from the plane toward its parent.
		Assert.True(Vector3.Distance(Vector3.Lerp(Play.Plane.transform.position, flare.parent.position, 0.2f), flare.position) < 0.1f);
		Play.TakeOff();
		// After takeoff the runway is above half of World.runwayTop; auto landing puts it back at
		// exactly half.
		Assert.True(runway.position.y > World.runwayTop / 2);
		Play.Run("tap buttonCamera", "wait 0.1");
		Transform sign = GameObject.Find("Sign3").transform;
		// Sign3 faces the second camera: its yaw is the camera's plus 90, compared rounded and
		// modulo 360.
		Assert.Equal(Mathf.Round((settings.cameras[1].transform.eulerAngles.y + 90) % 360), Mathf.Round(sign.eulerAngles.y % 360));
		settings.game.AutoLand();
		Assert.Equal(World.runwayTop / 2, runway.position.y);
		LineRenderer rainbow = GameObject.Find("Rainbow").GetComponent<LineRenderer>();
		Assert.Equal(20, rainbow.positions.Length);
		// Each rainbow point steps 400/60 up and 500 deep, so point 19 is at (0, 126.67, 9500).
		Assert.Equal(new Vector3(0, 19 * 1 / 60f * 400, 19 * 500), rainbow.positions[19]);
		GUITexture panel = Play.Find<GUITexture>("hudPanel");
		// The HUD panel is placed by pixel inset at 29% of screen width, with its transform at x
		// 0.
		Assert.Equal(0.29f * Screen.width, panel.pixelInset.x, 1);
		Assert.Equal(0, panel.transform.position.x);
	}

	[Fact]
	public void DebugObjectsInTheGame()
	{
		Play.Boot(debug: true);
		PlayerPrefs.SetString("optionenvironment", "day");
		Settings settings = Play.StartGame(2, 3, 2);
		// Debug mode logs each mission's distance, here 70 from airport 2 to airport 3.
		Assert.Contains("Airport2 to Airport3 = 70", Play.log);
		Assert.True(Play.Shown("autoLand") && Play.Shown("button1x"));
		GUIText label = Play.Find<GUIText>("skyboxLabel");
		Assert.Equal(RenderSettings.skybox.name, label.text);
		string first = label.text;
		// Each tap changes the skybox label; tapping repeats until the text changes, at most 20
		// times.
		for (int i = 0; i < 20 && label.text == first; i++) Play.Tap("skyboxLabel");
		Assert.NotEqual(first, label.text);
		// One second of Horizontal input moves the free camera past x 40, and the fps label reads
		// 50.00.
		Play.Run("axis Horizontal 1", "wait 1");
		Assert.Equal("50.00", Play.Find<GUIText>("fps").text);
		Assert.True(GameObject.Find("FreeCamera").transform.position.x > 40);
		// buttonSelectMission toggles the mission panel off and then on again.
		Play.Tap("buttonSelectMission");
		Assert.False(Play.Shown("selectMissionBackground"));
		Play.Tap("buttonSelectMission");
		Assert.True(Play.Shown("selectMissionBackground"));
	}
}
