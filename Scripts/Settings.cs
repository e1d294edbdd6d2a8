/*
 * Sets up a flight scene from saved player options: it spawns the chosen aircraft, applies the
 * environment's fog, light, skybox and sound, wires the aircraft to the HUD objects, and returns
 * to the main menu some seconds after a crash. Awake picks the skybox rendering path before Start
 * runs, because Start applies skyboxes through SwitchSkybox, which reads that choice. Start reads
 * PlayerPrefs and then calls ChangePlane. ChangePlane spawns and places the aircraft, then calls
 * PokeScripts and ChangeCamera so the other scripts pick up the new target. Update handles the
 * crash timer, fog distance that follows altitude, and airport lights as the aircraft gets near.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Settings : MonoBehaviour {
	
	/// <summary>
	/// Static, so the aircraft choice outlives this component and is read again when Start runs in
	/// a new scene.
	/// </summary>
	[System.NonSerialized]
	public static int planeIndex;
	public RunwayZfight [] runways;
	public GameObject androidShadow;
	public Game game;
	public bool debug;
	public GameObject debugObject;
	public GameObject normalWater, increasedVerticesWater;
	public GameObject[] airports;
	/// <summary>
	/// Airports are numbered from 1, so airport n maps to entry n-1. An entry stays true once
	/// TurnOnAirportLights has run for that airport, and Update then skips it.
	/// </summary>
	public bool[] airportLightsOn = new bool[8];
	private bool lightsOn;
	public StormEffect stormEffect;
	public AudioSource stormAudioSource;
	public AudioClip landingAudioClip, explosionAudioClip;
	public AudioClip stormAudioClip;
	public AudioClip [] closeThunderAudioClips, distantThunderAudioClips;
	public string [] closeThunderAudioClipNames;
	public string [] distantThunderAudioClipNames;
	public float [] distantThunderVolumeMultiplier;
	public Joystick joystick1, joystick2;
	public bool soundOn = true;
	public Light [] lights;
	public LensFlare [] duskFlares;
	public float [] followDistanceFactorArray;
	public float [] followHeightFactorArray;
	public float followDistanceFactor, followHeightFactor;
	public Transform target;
	public MeshRenderer targetRenderer;
	public string [] targetArray;
	public string [] targetRendererArray;
	/// <summary>
	/// An entry of -1 means the shadow size is not yet known. ChangePlane computes it on first use
	/// and stores it back.
	/// </summary>
	public float [] shadowSize;
	public Material currentSkybox;
	public bool crashed;
	/// <summary>
	/// Holds -1 until ChangePlane stores the spawned aircraft's slot in targetArray.
	/// </summary>
	public int index = -1;
	public bool adjustFogDistance;
	public bool useSkyboxCamera;
	public GameObject planeFollow, wingCamera, directionScript, altitudeFastScript, altitudeSlowScript, speedScript, debugSpeedScript, missionScript, missionScript2, pause;
	public Distance distance;
	public Helps helps;
	public GameObject smallExplosion, smallSecondExplosion;
	public GameObject bigExplosion, bigSecondExplosion;
	public GameObject zepExplosion;
	public GameObject debugStartingLocation;
	public float debugStartingSpeed = 5000;
	private float crashTimerStartTime;
	public float secondsToWaitAfterCrash = 6;
	public Camera[] cameras;
	public Camera[] skyboxCameras;
	public int cameraIndex;
	public bool inputOK = true;
	public bool joystickReversed;
	public bool accelerometer;
	public bool accelerometerLowSensitivity;
	public bool easyDifficulty = true, normalDifficulty, hardDifficulty;
	public string [] daySkybox, duskSkybox;
	public Material stormySkybox;
	public string stormySkyboxName, lightningSkyboxName;
	public Material lightningSkybox;
	public string [] nightSkybox;
	public string fogSkyboxName;
	private Material skybox;
	public bool helpsOn = true;
	public PlaneMovement planeMovement;
	public GameObject [] landscapes;
	public int numSkyboxes = 2;
	
	public virtual void Awake()
	{
		// Each matching device, store or quality case turns on per-camera Skybox components
		// instead of the global RenderSettings skybox. In all other cases useSkyboxCamera keeps
		// its serialized value.
		if (Locks.device == Device.AndroidTablet && !string.IsNullOrEmpty(SystemInfo.graphicsDeviceName) && SystemInfo.graphicsDeviceName.Contains("GC1000")) {
			useSkyboxCamera = true;
        } else if (Locks.store == Store.Amazon && Locks.quality == Quality.High) {
			useSkyboxCamera = true;
		} else if (Locks.device == Device.iPhone && !string.IsNullOrEmpty(SystemInfo.deviceModel) && SystemInfo.deviceModel.StartsWith("iPhone6")) {
			useSkyboxCamera = true;
		} else if (Locks.device == Device.iPad && !string.IsNullOrEmpty(SystemInfo.deviceModel) && SystemInfo.deviceModel.StartsWith("iPad4")) {
			useSkyboxCamera = true;
		}
	}
	
	public virtual void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The play count is stored only while rateAlertShown is 0.
		if (Locks.rateAlertShown == 0) {
			Locks.numberOfPlays++;
			PlayerPrefs.SetInt("plays", Locks.numberOfPlays);
			PlayerPrefs.Save();
		}
		if (debug)
			debugObject.SetActive(true);
		inputOK = true;
		ChangePlane(planeIndex);
		cameraIndex = 0;
		crashed = false;
		// PlayerPrefs.GetString returns an empty string for a missing key. With no saved options,
		// helps stay on, the joystick is not reversed, difficulty becomes normal, sound stays on
		// and the day sky is used.
		string helpOption = PlayerPrefs.GetString("optionhelps");
		if (helpOption == "off")
			helpsOn = false;
		else
			helpsOn = true;
		string joystickOption = PlayerPrefs.GetString("optionjoystick");
		if (joystickOption == "reversed")
			joystickReversed = true;
		else
			joystickReversed = false;
		// Any other joystick value leaves both accelerometer flags at their serialized values.
		if (joystickOption == "accelerometerhigh") {
			accelerometer = true;
			accelerometerLowSensitivity = false;
		}
		else if (joystickOption == "accelerometerlow") {
			accelerometer = true;
			accelerometerLowSensitivity = true;
		}
		easyDifficulty = false;
		normalDifficulty = false;
		hardDifficulty = false;
		string difficulty = PlayerPrefs.GetString("optiondifficulty");
		if (difficulty == "normal")
			normalDifficulty = true;
		else if (difficulty == "easy")
			easyDifficulty = true;
		else if (difficulty == "hard")
			hardDifficulty = true;
		else 
			normalDifficulty = true;
		// All lights are switched off first, so exactly one environment light is enabled below.
		// Day and wind use 0, dusk 1, storm 2, fog 3 and night 4, so the array needs at least five
		// entries.
		foreach (Light light in lights)
			light.enabled = false;
		string skyboxString = null;
		stormEffect.stormy = false;
		adjustFogDistance = false;
		soundOn = true;
		string soundOption = PlayerPrefs.GetString("optionsound");
		if (soundOption == "off")
			soundOn = false;
		bool daySkyboxSet = false;
		string sky = PlayerPrefs.GetString("optionenvironment");
		if (sky == "dusk") {
			Color ambientLight = RenderSettings.ambientLight;
			ambientLight.r = 0.29f;
			ambientLight.g = 0.29f;
			ambientLight.b = 0.29f;
			RenderSettings.ambientLight = ambientLight;
			daySkyboxSet = true;
			RenderSettings.fog = false;
			// Random.Range with int bounds excludes the upper bound, so this gives 0 to
			// numSkyboxes-1. The same index picks the matching flare, so duskFlares and duskSkybox
			// need at least numSkyboxes entries each.
			int index = Random.Range(0, numSkyboxes);
			skyboxString = duskSkybox[index];
			duskFlares[index].gameObject.SetActive(true);
			duskFlares[index].gameObject.SendMessage("SwitchPlane");
			lights[1].enabled = true;
		}
		else if (sky == "storm") {
			stormEffect.stormy = true;
			RenderSettings.fog = true;
			// The thunder clips are loaded from Resources by name only in the storm case.
			closeThunderAudioClips = new AudioClip[closeThunderAudioClipNames.Length];
			for (int i = 0; i < closeThunderAudioClipNames.Length; i++) {
				closeThunderAudioClips[i] = (AudioClip) Resources.Load(closeThunderAudioClipNames[i]);
			}
			distantThunderAudioClips = new AudioClip[distantThunderAudioClipNames.Length];
			for (int i = 0; i < distantThunderAudioClipNames.Length; i++) {
				distantThunderAudioClips[i] = (AudioClip) Resources.Load(distantThunderAudioClipNames[i]);
			}
			// The storm skybox is applied here directly and skyboxString stays null, so the
			// generic skybox block below is skipped. The lightning skybox is only instantiated
			// here, not applied.
			stormySkybox = (Material) Instantiate(Resources.Load(stormySkyboxName));
			SwitchSkybox(stormySkybox);
			lightningSkybox = (Material) Instantiate(Resources.Load(lightningSkyboxName));
			Color fogColor = RenderSettings.fogColor;
			fogColor.a = 1;
			fogColor.r = 0.13f;
			fogColor.g = 0.16f;
			fogColor.b = 0.2f;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogStartDistance = 0;
			// Update replaces this end distance every frame while adjustFogDistance is set.
			RenderSettings.fogEndDistance = 18000;
			RenderSettings.fogMode = FogMode.Linear;
			lights[2].enabled = true;
			adjustFogDistance = true;
		}
		else if (sky == "night") {
			increasedVerticesWater.SetActive(true);
			normalWater.SetActive(false);
			RenderSettings.fog = true;
			skyboxString = nightSkybox[Random.Range(0, numSkyboxes)];
			Color fogColor = RenderSettings.fogColor;
			fogColor.a = 1;
			fogColor.r = 0.02f;
			fogColor.g = 0.02f;
			fogColor.b = 0.02f;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogDensity = 0.0002f;
			RenderSettings.fogMode = FogMode.Exponential;
			lights[4].enabled = true;
		}
		else if (sky == "fog") {
			increasedVerticesWater.SetActive(true);
			normalWater.SetActive(false);
			stormEffect.foggy = true;
			RenderSettings.fog = true;
			skyboxString = fogSkyboxName;
			Color fogColor = RenderSettings.fogColor;
			fogColor.a = 1;
			fogColor.r = 0.247f;
			fogColor.g = 0.298f;
			fogColor.b = 0.341f;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogDensity = 0.002f;
			RenderSettings.fogMode = FogMode.Exponential;
			lights[3].enabled = true;
		}
		else if (sky == "wind") {
			daySkyboxSet = true;
			stormEffect.windy = true;
			RenderSettings.fog = false;
			skyboxString = daySkybox[Random.Range(0, numSkyboxes)];
			lights[0].enabled = true;
		}
		else {
			RenderSettings.fog = false;
			daySkyboxSet = true;
			skyboxString = daySkybox[Random.Range(0, numSkyboxes)];
			lights[0].enabled = true;
		}

		// Storm, night and fog leave daySkyboxSet false and get the darker 0.2 ambient. Dusk has
		// already set its own 0.29.
		if (!daySkyboxSet) {
			Color ambientLight = RenderSettings.ambientLight;
			ambientLight.r = 0.2f;
			ambientLight.g = 0.2f;
			ambientLight.b = 0.2f;
			RenderSettings.ambientLight = ambientLight;
		}

		if (! string.IsNullOrEmpty(skyboxString)) {
			// Each skybox is an Instantiate copy owned by this component. OnDestroy and
			// SwitchSkybox destroy it.
			skybox = (Material) Instantiate(Resources.Load(skyboxString));
			SwitchSkybox(skybox);
		}
		foreach (Camera camera in cameras) {
			AudioListener.pause = !soundOn;
		}
		if (soundOn) {
			// Runs after ChangePlane, so target is the newly spawned aircraft.
			AudioSource audioSource = (AudioSource) target.gameObject.GetComponent(typeof(AudioSource));
			if (audioSource) {
				audioSource.pan = 0;
				audioSource.panLevel = 0;
			}
		}
		stormEffect.Setup();
	}
	
	/// <summary>
	/// Removes the spawned aircraft and the material copies made with Instantiate, which are not
	/// tied to any scene object.
	/// </summary>
	virtual public void OnDestroy()
	{
		if (target && target.gameObject)
			Destroy(target.gameObject);
		if (lightningSkybox)
			Destroy(lightningSkybox);
		if (stormySkybox)
			Destroy(stormySkybox);
		if (skybox)
			Destroy(skybox);
	}
	
	virtual public void Update()
	{
		// realtimeSinceStartup ignores Time.timeScale, so the delay also runs out while the game
		// is paused. With the default 6, MainMenu loads about six real seconds after Crash.
		if (crashed && Time.realtimeSinceStartup - crashTimerStartTime > secondsToWaitAfterCrash)
			Application.LoadLevel("MainMenu");
		if (adjustFogDistance && planeMovement)
			RenderSettings.fogEndDistance = 18000 + target.position.y * 3;
		if (target && lightsOn) {
			for (int i = 0; i < airports.Length; i++) {
				if (airportLightsOn[i])
					continue;
				// The squared distance is scaled down before the test, so the check below passes
				// when the squared distance is under 400,000,000, that is, within 20,000 units.
				// airports must not hold more than the 8 entries of airportLightsOn.
				float distanceToAirport = Vector3.SqrMagnitude(target.position - airports[i].transform.position);
				distanceToAirport /= 100000;
				// The loop index is 0-based while TurnOnAirportLights takes 1-based airport
				// numbers.
				if (distanceToAirport < 4000)
					TurnOnAirportLights(i+1);
			}
		}
		// for testing:
		if (Input.GetKeyDown(KeyCode.C))
			planeMovement.crashPlane();
	}
	
	/// <summary>
	/// Returns the per-plane value that ChangePlane copied from followDistanceFactorArray.
	/// getFollowHeight works the same way with the height array.
	/// </summary>
	virtual public float getFollowDistance()
	{
		return followDistanceFactor;
	}
	
	virtual public float getFollowHeight()
	{
		return followHeightFactor;
	}
	
	/// <summary>
	/// Each call moves to the next camera, wrapping to 0 at the end, except after a crash, when
	/// camera 0 is forced. Camera slot 2 hides the aircraft's mesh and gear, and every other slot
	/// shows them. planeMovement is fetched again from target, so this must run after target is
	/// set.
	/// </summary>
	virtual public void ChangeCamera()
	{
		if (crashed)
			cameraIndex = 0;
		else if (++cameraIndex >= cameras.Length)
			cameraIndex = 0;
		for (int c = 0; c < cameras.Length; c++) {
			if (c == cameraIndex) {
				cameras[c].gameObject.SetActive(true);
				if (c == 2) {
					targetRenderer.enabled = false;
					planeMovement = (PlaneMovement) target.GetComponent(typeof(PlaneMovement));
					if (planeMovement.gear)
						planeMovement.gear.renderer.enabled = false;
				}
				else {
					targetRenderer.enabled = true;
					planeMovement = (PlaneMovement) target.GetComponent(typeof(PlaneMovement));
					if (planeMovement.gear)
						planeMovement.gear.renderer.enabled = true;
				}
			} else
				cameras[c].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Replaces the current aircraft with the prefab named at targetArray[plane]. That index must
	/// also be valid in targetRendererArray, shadowSize and both follow arrays.
	/// </summary>
	virtual public void ChangePlane(int plane)
	{
		string sky = PlayerPrefs.GetString("optionenvironment");
		index = plane;
		if (target != null) {
			// Destroy only takes effect at the end of the frame, so the old aircraft is
			// deactivated first to hide it at once.
			target.gameObject.SetActive(false);
			Destroy(target.gameObject);
		}
		Resources.UnloadUnusedAssets();
		GameObject targetGameObject = (GameObject) Instantiate(Resources.Load(targetArray[index]));
		target = targetGameObject.transform;
		AudioSource targetAudioSource = (AudioSource) target.gameObject.GetComponent(typeof(AudioSource));
		// The new aircraft starts muted. This method does not raise the volume again.
		if (targetAudioSource)
			targetAudioSource.volume = 0;
		targetRenderer = (MeshRenderer) targetGameObject.transform.FindChild(targetRendererArray[index]).GetComponent(typeof(MeshRenderer));
		planeMovement = (PlaneMovement) target.GetComponent(typeof(PlaneMovement));
		planeMovement.joystick1 = joystick1;
		planeMovement.joystick2 = joystick2;
		planeMovement.settings = this;
		target.rigidbody.interpolation = RigidbodyInterpolation.None;
		// The gear child is found by name. For example, a clone named "Jet(Clone)" gives
		// "JetGear". Without such a child, planeMovement.gear is left unset and ChangeCamera skips
		// it.
		string gear = target.name;
		gear = gear.Trim();
		if (target.name.EndsWith("(Clone)"))
			gear = gear.Substring(0, gear.Length - 7); //(Clone) is 7 characters
		gear = gear + "Gear";
		Transform tGear = target.FindChild(gear);
		if (tGear)
			planeMovement.gear = tGear.gameObject;
		if (Locks.os == OS.Android || Locks.quality == Quality.Lowest || Locks.quality == Quality.Low || Locks.quality == Quality.Medium) {
			// On these platforms and quality levels, the aircraft's own shadow children are hidden
			// and replaced by the shared androidShadow object.
			foreach (Transform t in target) {
				if (t.gameObject.name.Contains("Shadow")) {
					t.gameObject.SetActive(false);
					continue;
				}
			}
			if (shadowSize[index] == -1) {
				float threshold = 7.5f;
				// The divisor goes from 1.5 to 3 as the bounds extent rises from 7.5 to 50. For
				// example, an extent of 6 gives 6/1.5 = 4, an extent of 28.75 gives t = 0.5 and
				// 28.75/2.25 ≈ 12.78, and an extent of 50 or more gives extent/3.
				shadowSize[index] = targetRenderer.bounds.extents.magnitude / Mathf.Lerp(1.5f, 3, (Mathf.Max(threshold, targetRenderer.bounds.extents.magnitude) - threshold) / (50 - threshold));
			}
			androidShadow.SetActive(true);
			((FS_ShadowSimple)androidShadow.GetComponent(typeof(FS_ShadowSimple))).SetSize(shadowSize[index]);
			// Plane index 5 gets a fixed hover height and a fixed shadow size.
			if (index == 5) {
				((FS_ShadowSimple)androidShadow.GetComponent(typeof(FS_ShadowSimple))).shadowHoverHeight = 0.55f;
				((FS_ShadowSimple)androidShadow.GetComponent(typeof(FS_ShadowSimple))).adjustSize = false;
			}
			androidShadow.transform.parent = target.transform;
			androidShadow.transform.localPosition = Vector3.zero;
		}
		// The follow distances are calculated with the aircraft at the origin and with no
		// rotation, before it is moved to its start.
		target.transform.position = Vector3.zero;
		target.transform.rotation = Quaternion.identity;
		planeFollow.SendMessage("CalculateDistances");
		// A saved position takes priority over the airport start, and the saved flag is cleared so
		// it is used only once.
		if (Game.lastPlaneLocation) {
			target.transform.position = Game.lastPlanePosition;
			target.transform.localRotation = Game.lastPlaneRotation;
        	Quaternion rotation = target.transform.rotation;
        	Vector3 euler = rotation.eulerAngles;
        	euler.x = planeMovement.groundedRotation;
        	rotation.eulerAngles = euler;
        	target.transform.rotation = rotation;
			Game.lastPlaneLocation = false;
		}
		else {
			// A takeoff airport of 0 or less falls back to airport 1.
			int airport = Game.takeoffAirport;
			if (airport <= 0)
				airport = 1;
			GameObject go = GameObject.Find("Airport" + airport + "StartingPoint");
			if (go) {
				target.transform.position = go.transform.position;
        		// The start point's z and then y rotation are copied one axis at a time, and then
        		// x is set to the aircraft's grounded pitch.
        		Quaternion rotation = target.transform.localRotation;
        		Vector3 euler = rotation.eulerAngles;
        		euler.z = go.transform.localRotation.eulerAngles.z;
        		rotation.eulerAngles = euler;
        		target.transform.localRotation = rotation;
        		rotation = target.transform.localRotation;
        		euler = rotation.eulerAngles;
        		euler.y = go.transform.localRotation.eulerAngles.y;
        		rotation.eulerAngles = euler;
        		target.transform.localRotation = rotation;
        		rotation = target.transform.rotation;
        		euler = rotation.eulerAngles;
        		euler.x = planeMovement.groundedRotation;
        		rotation.eulerAngles = euler;
        		target.transform.rotation = rotation;
			}
			// Aircraft with vtol set start at the airport's finish point instead of its starting
			// point.
			if (planeMovement.vtol) {
				go = GameObject.Find("Airport" + airport + "FinishPoint");
				target.transform.position = go.transform.position;
			}
		}
		// The bounds extent picks the explosion set: 15 or less uses the small explosions,
		// anything larger uses the big ones.
		if (targetRenderer.bounds.extents.magnitude <= 15) {
			planeMovement.explosion = smallExplosion;
			planeMovement.explosion2 = smallSecondExplosion;
		} else {
			planeMovement.explosion = bigExplosion;
			planeMovement.explosion2 = bigSecondExplosion;
		}
		// This tests the static planeIndex, not the plane argument. When it is 5, only
		// zepExplosion is used.
		if (planeIndex == 5) {
			planeMovement.explosion = zepExplosion;
			planeMovement.explosion2 = null;
		}
		followDistanceFactor = followDistanceFactorArray[plane];
		followHeightFactor = followHeightFactorArray[plane];
		if (sky == "night" || sky == "storm" || sky == "fog") {
			foreach (Transform child in target.transform) {
				if (child.name.EndsWith("Light"))
					child.gameObject.SetActive(true);
			}
		}
		// In every environment except day and wind, Update checks distances to turn on airport
		// lights, and the lights at the takeoff and destination airports are turned on straight
		// away.
		if (sky == "night" || sky == "dusk" || sky == "storm" || sky == "fog") {
			lightsOn = true;
			for (int i = 1; i <= 8; i++) {
				if (i != Game.takeoffAirport && i != Game.destinationAirport)
					continue;
				TurnOnAirportLights(i);
			}
		}
		target.gameObject.SetActive(true);
		// The scripts are told about the new aircraft only after it has been activated.
		PokeScripts();
		// These three calls each move the camera index forward by one, and each call also fetches
		// planeMovement and sets mesh and gear visibility for the new target.
		ChangeCamera();
		ChangeCamera();
		ChangeCamera();
		// Resets time scale to normal speed.
		Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// Takes a 1-based airport number, so 3 sets airportLightsOn[2]. It searches two levels below
	/// the object named "Airport" + number and activates children whose names end in "Lights".
	/// Airports 3 and 6 skip their "LandingLights".
	/// </summary>
	virtual public void TurnOnAirportLights(int airportIndex)
	{
		airportLightsOn[airportIndex-1] = true;
		GameObject go = GameObject.Find("Airport" + airportIndex);
		foreach (Transform ancestor in go.transform) {
			foreach (Transform child in ancestor) {
				if (child.name.EndsWith("Lights")) {
					if (airportIndex == 3 && child.name == "LandingLights")
						continue;
					if (airportIndex == 6 && child.name == "LandingLights")
						continue;	
					child.gameObject.SetActive(true);
					continue;
				}
			}	
		}
	}
	
	/// <summary>
	/// Sends SwitchPlane to every HUD and camera object after the target changes. Objects that may
	/// be inactive are checked first and skipped.
	/// </summary>
	virtual public void PokeScripts()
	{
		if (planeFollow.gameObject.activeInHierarchy)
			planeFollow.SendMessage("SwitchPlane");
		helps.gameObject.SendMessage("SwitchPlane");
		if (wingCamera.gameObject.activeInHierarchy)
			wingCamera.SendMessage("SwitchPlane");
		directionScript.SendMessage("SwitchPlane");
		altitudeFastScript.SendMessage("SwitchPlane");
		altitudeSlowScript.SendMessage("SwitchPlane");
		speedScript.SendMessage("SwitchPlane");
		if (debugSpeedScript.gameObject.activeInHierarchy)
			debugSpeedScript.SendMessage("SwitchPlane");
		if (missionScript.gameObject.activeInHierarchy)
			missionScript.SendMessage("SwitchPlane");
		if (missionScript2.gameObject.activeInHierarchy)
			missionScript2.SendMessage("SwitchPlane");
		pause.SendMessage("SwitchPlane");
		distance.SendMessage("SwitchPlane");
	}
	
	/// <summary>
	/// ChangeCamera runs after crashed is set, so the view returns to camera 0. Update uses the
	/// start time for its return-to-menu delay.
	/// </summary>
	virtual public void Crash()
	{
		crashed = true;
		ChangeCamera();
		crashTimerStartTime = Time.realtimeSinceStartup;
	}
	
	virtual public void showExplosion(GameObject explosion, float waitTime)
	{
		StartCoroutine(showExplosionAfterTime(explosion, waitTime));
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so the delay stretches or stops with Time.timeScale.
	/// </summary>
	virtual public IEnumerator showExplosionAfterTime(GameObject explosion, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		explosion.SetActive(true);
	}
	
	/// <summary>
	/// Picks a new random skybox for dusk, night, wind and day. Storm and fog have no entry, so
	/// their current sky is kept. The old copy is destroyed only after the new one has been
	/// applied.
	/// </summary>
	virtual public void SwitchSkybox()
	{
		string skyboxString  = null;
		string sky = PlayerPrefs.GetString("optionenvironment");
		if (sky == "dusk") {
			skyboxString = duskSkybox[Random.Range(0, numSkyboxes)];
		}
		else if (sky == "storm") {
		}
		else if (sky == "night") {
			skyboxString = nightSkybox[Random.Range(0, numSkyboxes)];
		}
		else if (sky == "fog") {
		}
		else if (sky == "wind") {
			skyboxString = daySkybox[Random.Range(0, numSkyboxes)];
		}
		else {
			skyboxString = daySkybox[Random.Range(0, numSkyboxes)];
		}
		if (! string.IsNullOrEmpty(skyboxString)) {
			Material oldSkybox = skybox;
			skybox = (Material) Instantiate(Resources.Load(skyboxString));
			SwitchSkybox(skybox);
			if (oldSkybox)
				Destroy(oldSkybox);
		}
	}
	
	/// <summary>
	/// Sets the Skybox component on each skybox camera, or the global RenderSettings skybox when
	/// useSkyboxCamera is off. The material is not copied.
	/// </summary>
	virtual public void SwitchSkybox(Material skybox)
	{
		currentSkybox = skybox;
		if (useSkyboxCamera) {
			foreach (Camera c in skyboxCameras)
				((Skybox) c.GetComponent(typeof(Skybox))).material = skybox;
		} else
			RenderSettings.skybox = skybox;
	}
	
	/// <summary>
	/// Calls Done on each runway in turn.
	/// </summary>
	virtual public void LevelAirports()
	{
		foreach (RunwayZfight rf in runways)
			rf.Done();
	}
}
