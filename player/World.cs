// The "game" scene and the assets it loads: Settings and everything it reads, the HUD, the
// cameras, the eight airports on the sea, and the plane prefabs, skyboxes and thunder clips that
// Resources hands out. Airports stand where the mission table's distances put them, a hundred
// units a mile; every runway runs north.
using UnityEngine;
using Edelweiss.CloudSystem;

namespace Launcher
{
	public static class World
	{
		public const float runwayTop = 10, runwayLength = 3000;
		public static readonly Vector3[] airports = {
			new Vector3(0, 0, 0), new Vector3(64800, 0, 21000), new Vector3(64800, 0, 28000), new Vector3(-60600, 0, -6700),
			new Vector3(50600, 0, -47200), new Vector3(-54100, 0, -64800), new Vector3(-44100, 0, 35400), new Vector3(4500, 0, 58200) };

		public static string[] planeNames = new string[41];
		public static readonly string[] skyboxes = { "Day1", "Day2", "Dusk1", "Dusk2", "Night1", "Night2", "Fog", "Stormy", "Lightning" };
		public static readonly string[] thunder = { "CloseThunder1", "CloseThunder2", "DistantThunder1", "DistantThunder2" };

		// What Resources hands out: a prefab for each plane, the skyboxes and the thunder clips.
		public static void RegisterAssets(string[] buttonNames)
		{
			Host.BuildAssets(() =>
			{
				for (int i = 0; i < 41; i++)
				{
					planeNames[i] = buttonNames[i].Substring("button".Length);
					Host.RegisterAsset(planeNames[i], Plane(i, planeNames[i]));
				}
				foreach (string name in skyboxes) Host.RegisterAsset(name, new Material { name = name });
				foreach (string name in thunder) Host.RegisterAsset(name, new AudioClip { name = name });
			});
		}

		static GameObject Plane(int index, string name)
		{
			GameObject plane = new GameObject(name);
			plane.AddComponent<AudioSource>();
			plane.AddComponent<Rigidbody>();
			PlaneMovement movement = plane.AddComponent<PlaneMovement>();
			bool jet = index >= 11 || index == 4 || index == 6 || index == 7 || index == 8;
			movement.smallProp = !jet && index != 5;
			movement.largeJet = jet;
			float size = index < 3 ? 8 : index == 5 ? 60 : 20;
			if (index == 5)
			{
				movement.vtol = movement.blimp = true;
				movement.maxSpeed = 3000;
				movement.takeoffspeed = 400;
				movement.minimumAirspeed = movement.easyMinimumAirspeed = movement.hardMinimumAirspeed = 300;
			}
			Child(plane, name + "Body").AddComponent<MeshRenderer>().bounds = new Bounds(Vector3.zero, new Vector3(size, size / 4, size));
			Child(plane, name + "Gear").AddComponent<MeshRenderer>();
			Child(plane, name + "Shadow");
			Child(plane, name + "Light").SetActive(false);
			return plane;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			return go;
		}

		static T Add<T>(GameObject parent, string name) where T : Component { return Child(parent, name).AddComponent<T>(); }

		static GUITexture Hud(GameObject parent, string name, float x, float y, float w, float h)
		{
			GUITexture t = Add<GUITexture>(parent, name);
			t.pixelInset = new Rect(x * Screen.width, y * Screen.height, w * Screen.height, h * Screen.height);
			return t;
		}

		public static void Game()
		{
			GameObject root = new GameObject("Settings");
			Settings settings = root.AddComponent<Settings>();
			settings.debug = Scenes.debug;
			settings.targetArray = planeNames;
			settings.targetRendererArray = new string[41];
			settings.followDistanceFactorArray = new float[41];
			settings.followHeightFactorArray = new float[41];
			settings.shadowSize = new float[41];
			for (int i = 0; i < 41; i++)
			{
				settings.targetRendererArray[i] = planeNames[i] + "Body";
				settings.followDistanceFactorArray[i] = 2.8f;
				settings.followHeightFactorArray[i] = 0.42f;
				settings.shadowSize[i] = -1;
			}
			settings.daySkybox = new[] { "Day1", "Day2" };
			settings.duskSkybox = new[] { "Dusk1", "Dusk2" };
			settings.nightSkybox = new[] { "Night1", "Night2" };
			settings.fogSkyboxName = "Fog";
			settings.stormySkyboxName = "Stormy";
			settings.lightningSkyboxName = "Lightning";
			settings.closeThunderAudioClipNames = new[] { "CloseThunder1", "CloseThunder2" };
			settings.distantThunderAudioClipNames = new[] { "DistantThunder1", "DistantThunder2" };
			settings.distantThunderVolumeMultiplier = new[] { 1f, 0.7f };
			settings.landingAudioClip = new AudioClip { name = "Landing" };
			settings.explosionAudioClip = new AudioClip { name = "Explosion" };
			settings.stormAudioSource = root.AddComponent<AudioSource>();

			settings.lights = new Light[5];
			string[] lightNames = { "DayLight", "DuskLight", "StormLight", "FogLight", "NightLight" };
			for (int i = 0; i < 5; i++) settings.lights[i] = Add<Light>(root, lightNames[i]);
			settings.normalWater = Child(root, "NormalWater");
			settings.increasedVerticesWater = Child(root, "IncreasedVerticesWater");
			settings.increasedVerticesWater.SetActive(false);
			settings.androidShadow = Child(root, "AndroidShadow");
			settings.androidShadow.AddComponent<FS_ShadowSimple>();
			settings.androidShadow.SetActive(false);
			settings.smallExplosion = Template(root, "SmallExplosion");
			settings.smallSecondExplosion = Template(root, "SmallSecondExplosion");
			settings.bigExplosion = Template(root, "BigExplosion");
			settings.bigSecondExplosion = Template(root, "BigSecondExplosion");
			settings.zepExplosion = Template(root, "ZepExplosion");

			// cameras: 0 follows, 1 is the second camera (also the wing camera), 2 is inside
			settings.cameras = new Camera[3];
			PlaneFollow follow = Add<PlaneFollow>(root, "FollowCamera");
			PlaneFollow second = Add<PlaneFollow>(root, "SecondCamera");
			second.planeSize = 40;
			InsideCameraScript inside = Add<InsideCameraScript>(root, "InsideCamera");
			inside.followCamera = follow.gameObject.AddComponent<Camera>();
			settings.cameras[0] = inside.followCamera;
			settings.cameras[1] = second.gameObject.AddComponent<Camera>();
			settings.cameras[2] = inside.gameObject.AddComponent<Camera>();
			foreach (Camera c in settings.cameras) c.gameObject.AddComponent<AudioListener>();
			settings.skyboxCameras = new Camera[0];
			follow.settings = second.settings = inside.settings = settings;
			settings.planeFollow = follow.gameObject;
			settings.wingCamera = second.gameObject;

			StormEffect storm = Add<StormEffect>(root, "StormEffect");
			storm.settings = settings;
			settings.stormEffect = storm;
			Weather(storm, root);

			settings.duskFlares = new LensFlare[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject sun = Child(root, "DuskSun" + (i + 1));
				sun.transform.position = new Vector3(0, 20000, 100000 * (i == 0 ? 1 : -1));
				settings.duskFlares[i] = Add<LensFlare>(sun, "DuskFlare" + (i + 1));
				settings.duskFlares[i].gameObject.AddComponent<FlareScript>().settings = settings;
				settings.duskFlares[i].gameObject.SetActive(false);
			}

			settings.joystick1 = Hud(root, "joystick1", 0.02f, 0.05f, 0.25f, 0.4f).gameObject.AddComponent<Joystick>();
			settings.joystick1.throttle = true;
			settings.joystick2 = Hud(root, "joystick2", 0.75f, 0.05f, 0.4f, 0.4f).gameObject.AddComponent<Joystick>();

			GameObject dials = Child(root, "dials");
			Airspeed speed = Hud(dials, "speedScript", 0.3f, 0.02f, 0.2f, 0.2f).gameObject.AddComponent<Airspeed>();
			AltitudeScript fast = Hud(dials, "altitudeFastScript", 0.42f, 0.02f, 0.2f, 0.2f).gameObject.AddComponent<AltitudeScript>();
			AltitudeScript slow = Hud(dials, "altitudeSlowScript", 0.42f, 0.02f, 0.2f, 0.2f).gameObject.AddComponent<AltitudeScript>();
			slow.slowIndicator = true;
			DirectionScript direction = Hud(dials, "directionScript", 0.54f, 0.02f, 0.2f, 0.2f).gameObject.AddComponent<DirectionScript>();
			MissionScript outlined = Hud(dials, "missionScript", 0.45f, 0.8f, 0.15f, 0.15f).gameObject.AddComponent<MissionScript>();
			outlined.outlinedIndicator = true;
			MissionScript plain = Hud(dials, "missionScript2", 0.45f, 0.8f, 0.15f, 0.15f).gameObject.AddComponent<MissionScript>();
			speed.settings = fast.settings = slow.settings = direction.settings = outlined.settings = plain.settings = settings;
			settings.speedScript = speed.gameObject;
			settings.altitudeFastScript = fast.gameObject;
			settings.altitudeSlowScript = slow.gameObject;
			settings.directionScript = direction.gameObject;
			settings.missionScript = outlined.gameObject;
			settings.missionScript2 = plain.gameObject;

			GUITexture panel = Add<GUITexture>(dials, "hudPanel");
			panel.transform.position = new Vector3(0.29f, 0, 0);
			panel.pixelInset = new Rect(0, 0, 0.45f * Screen.width, 0.22f * Screen.height);
			panel.gameObject.AddComponent<HudScript>();

			settings.debugObject = Child(root, "Debug");
			Airspeed debugSpeed = Hud(settings.debugObject, "debugSpeedScript", 0.3f, 0.25f, 0.2f, 0.2f).gameObject.AddComponent<Airspeed>();
			debugSpeed.settings = settings;
			settings.debugSpeedScript = debugSpeed.gameObject;
			SwitchSkybox skyboxLabel = Add<SwitchSkybox>(settings.debugObject, "skyboxLabel");
			skyboxLabel.gameObject.AddComponent<GUIText>().transform.position = new Vector3(0.02f, 0.85f, 0);
			skyboxLabel.settings = settings;
			Add<GUIText>(settings.debugObject, "fps").gameObject.AddComponent<FPSScript>().transform.position = new Vector3(0.02f, 0.8f, 0);
			Add<CameraMove>(settings.debugObject, "FreeCamera").gameObject.AddComponent<Camera>();
			Scenes.Wire(Add<SelectMission>(settings.debugObject, "SelectMission")).missionSelect1Text.text = "Mission 1";
			ComputeDistances distances = Add<ComputeDistances>(settings.debugObject, "ComputeDistances");
			settings.debugObject.SetActive(false);

			Distance distance = Add<Distance>(root, "Distance");
			distance.gameObject.AddComponent<GUIText>().transform.position = new Vector3(0.02f, 0.95f, 0);
			distance.settings = settings;
			settings.distance = distance;

			Alert alert = Scenes.Wire(Add<Alert>(root, "Alert"));
			alert.gameObject.SetActive(false);
			Game game = Add<Game>(root, "Game");
			game.settings = settings;
			game.dials = dials;
			game.alert = alert.gameObject;
			game.alertOkButton = alert.missionSuccessAlertButtonOk;
			game.alertRewardText = alert.alertRewardText;
			settings.game = game;

			Pause pause = Scenes.Wire(Add<Pause>(root, "Pause"));
			pause.settings = settings;
			foreach (GUITexture t in new[] { pause.buttonMainMenu, pause.buttonBackToGame, pause.buttonExitGame })
				t.transform.position = new Vector3(0.5f, 0.5f, 0);
			settings.pause = pause.gameObject;

			Scenes.Wire(Add<CameraButton>(root, "CameraButton")).settings = settings;

			Helps helps = Add<Helps>(root, "Helps");
			helps.settings = settings;
			helps.alert = alert;
			helps.game = game;
			helps.pause = pause;
			helps.buttonYes = alert.alertButtonYes;
			helps.buttonNo = alert.alertButtonNo;
			Scenes.Wire(helps);
			helps.stopTips = new GameObject[9];
			settings.helps = helps;

			settings.airports = new GameObject[8];
			settings.runways = new RunwayZfight[8];
			distances.islands = new GameObject[8];
			for (int i = 1; i <= 8; i++)
			{
				settings.airports[i - 1] = Airport(i, out settings.runways[i - 1]);
				helps.stopTips[i] = Child(settings.airports[i - 1], "StopTip" + i);
				distances.islands[i - 1] = settings.runways[i - 1].gameObject;
				AutoFaceCamera sign = Add<AutoFaceCamera>(settings.airports[i - 1], "Sign" + i);
				sign.settings = settings;
				sign.transform.localPosition = new Vector3(100, 30, 0);
			}
			// the rainbow's line is generated as the scene is set up, before it is saved
			GameObject rainbow = Child(root, "Rainbow");
			rainbow.transform.position = new Vector3(30000, 0, 60000);
			rainbow.AddComponent<LineRenderer>();
			GenerateRainbow arc = rainbow.AddComponent<GenerateRainbow>();
			arc.segments = 20;
			arc.ySpacing = 400;
			arc.zSpacing = 500;
			arc.New();
			Collider sea = Add<Collider>(root, "Sea");
			sea.isTrigger = true;
			sea.transform.position = new Vector3(0, -500, 0);
			sea.size = new Vector3(1e6f, 1000, 1e6f);
		}

		static GameObject Template(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.SetActive(false);
			return go;
		}

		// Storm clouds, rain, fog banks and lightning, as StormEffect copies them.
		static void Weather(StormEffect storm, GameObject root)
		{
			storm.cloudCount = 12;
			storm.cloudXMin = storm.fogXMin = -70000; storm.cloudXMax = storm.fogXMax = 70000;
			storm.cloudZMin = storm.fogZMin = -70000; storm.cloudZMax = storm.fogZMax = 70000;
			storm.cloudYMin = 800; storm.cloudYMax = 3000; storm.cloudYRotMin = 1200;
			storm.fogCount = 12;
			storm.fogYMin = 0; storm.fogYMax = 400; storm.fogYRotMin = 200;
			storm.cloudPrefabs = new GameObject[2];
			storm.fogPrefabs = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				storm.cloudPrefabs[i] = Template(root, "StormCloud" + (i + 1));
				storm.fogPrefabs[i] = Template(root, "FogBank" + (i + 1));
				foreach (GameObject cloud in new[] { storm.cloudPrefabs[i], storm.fogPrefabs[i] })
				{
					cloud.AddComponent<CS_Cloud>();
					cloud.AddComponent<FadeCloud>();
				}
			}
			storm.lightningPrefabs = new[] { Template(root, "Lightning1"), Template(root, "Lightning2") };
			storm.rainPrefab = Template(root, "Rain");
			storm.rainPrefab.AddComponent<ParticleEmitter>();
			storm.rainPrefab.AddComponent<ParticleSystem>();
			ParticleAnimator animator = storm.rainPrefab.AddComponent<ParticleAnimator>();
			for (int i = 0; i < animator.colorAnimation.Length; i++) animator.colorAnimation[i] = new Color(0.7f, 0.7f, 0.8f, 0.1f * (i + 1));
			storm.rainPrefab.AddComponent<RainEffect>();
		}

		// An airport: a runway along z with its start and finish points, the landing zones and
		// the triggers the plane meets there, and its lights, off.
		static GameObject Airport(int n, out RunwayZfight runwayScript)
		{
			Vector3 at = airports[n - 1];
			GameObject airport = new GameObject("Airport" + n);
			airport.transform.position = at;
			Collider runway = Add<Collider>(airport, "Runway");
			runway.tag = "runway";
			runway.size = new Vector3(60, runwayTop, runwayLength);
			runway.transform.localPosition = new Vector3(0, runwayTop / 2, 0);
			runwayScript = runway.gameObject.AddComponent<RunwayZfight>();
			float ground = runwayTop + 0.13f;
			Child(airport, "Airport" + n + "StartingPoint").transform.localPosition = new Vector3(0, ground, -runwayLength / 2 + 100);
			Child(airport, "Airport" + n + "FinishPoint").transform.localPosition = new Vector3(0, ground, runwayLength / 4);
			Child(airport, "Airport" + n + "SafeLandingZone").transform.localPosition = new Vector3(0, runwayTop, 0);
			Trigger(airport, "Airport" + n + "AutoLandZone", "helps", new Vector3(4000, 2000, 12000));
			Trigger(airport, "AirportTrigger", "airport", new Vector3(400, 100, runwayLength + 200));
			Trigger(airport, "GearController", "gearcontroller", new Vector3(1000, 400, runwayLength + 400));
			GameObject lights = Child(airport, "Lights");
			Child(lights, "RunwayLights").SetActive(false);
			Child(lights, "LandingLights").SetActive(false);
			return airport;
		}

		static void Trigger(GameObject airport, string name, string tag, Vector3 size)
		{
			Collider c = Add<Collider>(airport, name);
			c.isTrigger = true;
			c.tag = tag;
			c.size = size;
		}
	}
}
