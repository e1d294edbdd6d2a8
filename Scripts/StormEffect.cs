/*
 * Drives the weather around settings.target. Setup is not called by Unity on its own, and Update's
 * storm branch relies on the audio source and original ambient colour that Setup stores. Setup
 * spawns clouds, rain and fog unless optimize is set, and it picks a starting wind. Update blends
 * the wind toward new random targets and now and then turns on temporary rotations in windRot and
 * violentWindRot. In storms, Update also spawns distant and close lightning with thunder. A close
 * strike steps from firstStrike to lightning, flickers the skybox and ambient light, and then
 * restores both.
 */
using UnityEngine;

[System.Serializable]
public class StormEffect : MonoBehaviour
{
    //Prefabs
    public Settings settings;
    /// <summary>
    /// Setup turns windy on whenever stormy is set.
    /// </summary>
    public bool stormy;
    public bool windy;
    public bool foggy;
    public GameObject[] lightningPrefabs;
    public GameObject rainPrefab;
    public float delayAfterFirstStrike = 0.5f;
    public float maxLightningLength = 0.6f;
    public float minLightningLength = 0.1f;
    /// <summary>
    /// Upper bound in seconds, before it is multiplied by lightningFactor, for the random wait
    /// between close strikes; with the defaults the wait is drawn from [0, 60].
    /// </summary>
    public float maxLightningFrequency = 30f;
    public float minLightningAmbient = 0.75f;
    public float maxLightningAmbient = 3.5f;
    private float distantLightningTimePassed;
    public float distantLightningCheck = 0.5f;
    public float distantLightningChance = 0.15f;
    /// <summary>
    /// Divides both distant-lightning chances and multiplies the close-strike wait, so larger
    /// values mean fewer strikes.
    /// </summary>
    public float lightningFactor = 2f;
    /// <summary>
    /// Seconds that must pass after lastLightningCheck before the next close strike; it is redrawn
    /// in Setup and at each close strike.
    /// </summary>
    private float lightningFrequency;
    /// <summary>
    /// Time since the skybox last switched to the lightning skybox during a flash; it weights the
    /// random flicker test in Update.
    /// </summary>
    private float lightningFlashDelta;
    private bool lightning;
    private bool firstStrike;
    private float firstStrikeTime;
    private float lightningStart;
    /// <summary>
    /// Level time when the stormy skybox was last restored during or after a flash; the
    /// close-strike wait counts from here.
    /// </summary>
    private float lastLightningCheck;
    private float lightningLength;
    private float lightningAmbientR;
    private float lightningAmbientG;
    private float lightningAmbientB;
    /// <summary>
    /// The scene ambient as captured in Setup; it is written back whenever a flash switches to the
    /// stormy skybox or ends.
    /// </summary>
    private float origAmbientR;
    private float origAmbientG;
    private float origAmbientB;

    public Vector3 wind;
    public Vector3 windRot;
    public Vector3 violentWindRot;
    public bool doWindRot;
    public bool doViolentWindRot;
    Vector3 origWind;
    Vector3 changingWind;
    float startWindChange;
    /// <summary>
    /// Length in seconds of the current wind blend, not an absolute time; it is drawn from [0,
    /// windChangeMaxTime].
    /// </summary>
    float endChangeTime;

    float endWindRotTime;
    float endViolentWindRotTime;

    public float stormyEnvWindChangeFrequency = 25f;
    public float windyEnvWindChangeFrequency = 90f;
    /// <summary>
    /// Set in Setup to 25 s for storms or 90 s for plain wind; it stays 0 when neither applies.
    /// </summary>
    float windChangeMaxTime;

    public float minCrossWind = 30f;
    public float maxCrossWind = 50f;
    public float minRotWind = 5f;
    public float maxRotWind = 22f;
    public float minVerticalWind = 6f;
    public float maxVerticalWind = 12f;
    public float windDistanceLerp = 20f;

    public float cloudXMax;
    public float cloudXMin;
    public float cloudYMax;
    public float cloudYMin;
    public float cloudYRotMin;
    public float cloudZMax;
    public float cloudZMin;
    public int cloudCount;
    public GameObject[] cloudPrefabs;

    /// <summary>
    /// Only ever set to true in Setup; when true, clouds, rain and fog are not spawned.
    /// </summary>
    public bool optimize;

    public float fogXMax;
    public float fogXMin;
    public float fogYMax;
    public float fogYMin;
    public float fogYRotMin;
    public float fogZMax;
    public float fogZMin;
    public int fogCount;
    public GameObject[] fogPrefabs;

    public AudioSource audioSource;
    public virtual void Setup()
    {
        // Thunder plays through this AudioSource on the target object.
        audioSource = (AudioSource)settings.target.gameObject.GetComponent(typeof(AudioSource));
		// On Android, any quality below Highest optimizes; on other platforms, only levels other
		// than Highest, High or Medium do.
		if(Locks.os == OS.Android)
		{
			if((Locks.quality != Quality.Highest)) optimize = true;
		} 
		else {
			if((Locks.quality != Quality.Highest) && (Locks.quality != Quality.High) && (Locks.quality != Quality.Medium)) optimize = true;
		}
        if (stormy)
        {
            if (!optimize)
            {
                for (int i = 0; i < cloudCount; i++)
                {
                    // Random.Range with int arguments excludes the max, so any prefab index from 0
                    // to Length-1 can be chosen.
                    GameObject cloud = (GameObject)Object.Instantiate(cloudPrefabs[Random.Range(0, cloudPrefabs.Length)]);
                    cloud.SetActive(true);
                    cloud.transform.position = new Vector3(Random.Range(cloudXMin, cloudXMax), Random.Range(cloudYMin, cloudYMax), Random.Range(cloudZMin, cloudZMax));
                    // These are integer ranges: tilt runs from -10 to 9 degrees and yaw from 0 to
                    // 359.
                    cloud.transform.rotation = Quaternion.Euler(Random.Range(-10, 10), Random.Range(0, 360), Random.Range(-10, 10));
                    // For clouds lower than cloudYRotMin, the quaternion's x and then z component
                    // are zeroed, and each is written back before the next is read.
                    if (cloud.transform.position.y < cloudYRotMin)
                    {
                        Quaternion rotation = cloud.transform.rotation;
                        rotation.x = 0;
                        cloud.transform.rotation = rotation;
                        rotation = cloud.transform.rotation;
                        rotation.z = 0;
                        cloud.transform.rotation = rotation;
                    }
                }
            }
            // These are taken before any flash has changed the ambient, and they are the values a
            // flash restores.
            origAmbientR = RenderSettings.ambientLight.r;
            origAmbientG = RenderSettings.ambientLight.g;
            origAmbientB = RenderSettings.ambientLight.b;
            // This is the initial wait before the first close strike, measured from
            // lastLightningCheck, which starts at 0.
            lightningFrequency = Random.Range(0, maxLightningFrequency * lightningFactor);

            if (!optimize)
            {
                GameObject rain = (GameObject)Object.Instantiate(rainPrefab);
                rain.SetActive(true);
                // The rain is parented to the target at 30 up and 20 ahead in local space, so it
                // moves with the target.
                rain.transform.parent = settings.target;
                rain.transform.localPosition = new Vector3(0, 30, 20);
                rain.transform.localRotation = Quaternion.Euler(0, 0, 0);
                RainEffect rainEffect = (RainEffect)rain.GetComponent("RainEffect");
                rainEffect.planeMovement = (PlaneMovement)settings.target.gameObject.GetComponent(typeof(PlaneMovement));
            }
            windy = true; //Stormy is windy too.
        }
        if (windy)
        {
            // Each axis gets a magnitude in its range and a random sign; with the defaults, x and
            // z are ±30–50 and y is ±6–12.
            wind = new Vector3(RandRangePossiblyNeg(minCrossWind, maxCrossWind), RandRangePossiblyNeg(minVerticalWind, maxVerticalWind), RandRangePossiblyNeg(minCrossWind, maxCrossWind));
            origWind = wind;
        }
        if (stormy) windChangeMaxTime = stormyEnvWindChangeFrequency;
        else if (windy) windChangeMaxTime = windyEnvWindChangeFrequency;
        if (foggy && !optimize)
        {
            for (int i = 0; i < fogCount; i++)
            {
                GameObject fog = (GameObject)Object.Instantiate(fogPrefabs[Random.Range(0, fogPrefabs.Length)]);
                fog.SetActive(true);
                fog.transform.position = new Vector3(Random.Range(fogXMin, fogXMax), Random.Range(fogYMin, fogYMax), Random.Range(fogZMin, fogZMax));
                fog.transform.rotation = Quaternion.Euler(Random.Range(-10, 10), Random.Range(0, 360), Random.Range(-10, 10));
                if (fog.transform.position.y < fogYRotMin)
                {
                    Quaternion rotation = fog.transform.rotation;
                    rotation.x = 0;
                    fog.transform.rotation = rotation;
                    rotation = fog.transform.rotation;
                    rotation.z = 0;
                    fog.transform.rotation = rotation;
                }
            }
        }
    }
    public virtual void Update()
    {
        if (windy)
        {
            // endChangeTime and startWindChange start at 0, so once level time passes 0 a new
            // target is picked. After that, a new target is picked when the previous blend's
            // duration has passed; for example, a blend starting at 10 s with a 20 s duration ends
            // after 30 s.
            if (Time.timeSinceLevelLoad > endChangeTime + startWindChange)
            {
                origWind = wind;
                changingWind = new Vector3(RandRangePossiblyNeg(minCrossWind, maxCrossWind), RandRangePossiblyNeg(minVerticalWind, maxVerticalWind), RandRangePossiblyNeg(minCrossWind, maxCrossWind));
                startWindChange = Time.timeSinceLevelLoad;
                endChangeTime = Random.Range(0, windChangeMaxTime);
            }
            else if (endChangeTime != 0) wind = Vector3.Lerp(origWind, changingWind, Mathf.Clamp((Time.timeSinceLevelLoad - startWindChange) / endChangeTime, 0, 1));

            // The per-frame chance is larger at higher frame rates, because a shorter deltaTime
            // raises the Random.value threshold. At 60 fps (deltaTime about 0.0167), Random.value
            // must fall below about 0.00036.
            if (!doWindRot && Random.value * Time.deltaTime < 0.000006f)
            {
                windRot = new Vector3(0, 0, RandRangePossiblyNeg(minRotWind, maxRotWind));
                doWindRot = true;
                // Integer range, so the rotation lasts 5 to 39 seconds.
                endWindRotTime = Time.timeSinceLevelLoad + Random.Range(5, 40);
            }
            // windRot keeps its last value after doWindRot clears; only the flag marks it as
            // active.
            if (Time.timeSinceLevelLoad > endWindRotTime) doWindRot = false;
            if (stormy)
            {
                // This threshold is ten times smaller than windRot's; at 60 fps it is about
                // 0.000036.
                if (!doViolentWindRot && Random.value * Time.deltaTime < 0.0000006f)
                {
                    violentWindRot = new Vector3(RandRangePossiblyNeg(minRotWind, maxRotWind), 0, RandRangePossiblyNeg(minRotWind, maxRotWind) * 3);
                    doViolentWindRot = true;
                    // A short burst lasting 0.1 to 0.7 seconds.
                    endViolentWindRotTime = Time.timeSinceLevelLoad + Random.Range(0.1f, 0.7f);
                }
                if (Time.timeSinceLevelLoad > endViolentWindRotTime) doViolentWindRot = false;
            }
        }
        if (stormy)
        {
            distantLightningTimePassed += Time.deltaTime;
            // Every distantLightningCheck seconds (0.5 by default), each of the two rolls below is
            // made once.
            if (distantLightningTimePassed > distantLightningCheck)
            {
                distantLightningTimePassed = 0;
                // With the defaults, the chance is 0.5 × 0.15 / 2 = 0.0375 per check. The volume
                // is the multiplier at the same index as the clip, scaled by 0.3–1.
                if (settings.soundOn && Random.value < 0.5f * distantLightningChance / lightningFactor)
                {
                    int index = Random.Range(0, settings.distantThunderAudioClips.Length);
                    AudioClip distantThunder = settings.distantThunderAudioClips[index];
                    audioSource.PlayOneShot(distantThunder, settings.distantThunderVolumeMultiplier[index] * Random.Range(0.3f, 1f));
                }
                // This roll is independent of the sound roll; with the defaults the chance is 0.15
                // / 2 = 0.075 per check.
                if (Random.value < distantLightningChance / lightningFactor) //Yes, we'll use floats once again.
                {
                    GameObject distantStrike = (GameObject)Object.Instantiate(lightningPrefabs[Random.Range(0, lightningPrefabs.Length)]);
                    // The bolt is placed 12000–18999 units out, along the target's yaw turned by
                    // -80 to 59 degrees.
                    int cameraOffset = Random.Range(12000, 19000);
                    Quaternion qdir = Quaternion.Euler(0, settings.target.rotation.eulerAngles.y + Random.Range(-80, 60), 0);
                    distantStrike.transform.position = settings.target.position + qdir * Vector3.forward * cameraOffset;
                    Vector3 position = distantStrike.transform.position;
                    // Lowers the bolt by 8 percent of its y.
                    position.y = position.y - position.y * 0.08f;
                    distantStrike.transform.position = position;
                    distantStrike.SetActive(true);
                    Destroy(distantStrike, 1);
                }
            }
            // A close strike starts only when no strike or flash is in progress and the wait since
            // lastLightningCheck has elapsed.
            if (!firstStrike && !lightning && Time.timeSinceLevelLoad - lastLightningCheck > lightningFrequency)
            {
                firstStrike = true;
                GameObject closeStrike = (GameObject)Object.Instantiate(lightningPrefabs[Random.Range(0, lightningPrefabs.Length)]);
                // Close strikes land 500–3999 units out.
                int cameraOffset = Random.Range(500, 4000);
                Quaternion qdir = Quaternion.Euler(0, settings.target.rotation.eulerAngles.y + Random.Range(-80, 60), 0);
                closeStrike.transform.position = settings.target.position + qdir * Vector3.forward * cameraOffset;
                closeStrike.SetActive(true);
                Destroy(closeStrike, 1);
                // The next wait is drawn now but counted from lastLightningCheck, which is only
                // updated when the flash flickers back or ends.
                lightningFrequency = Random.Range(0, maxLightningFrequency * lightningFactor);
                firstStrikeTime = Time.timeSinceLevelLoad;
                if (settings.soundOn)
                {
                    AudioClip closeThunder = settings.closeThunderAudioClips[Random.Range(0, settings.closeThunderAudioClips.Length)];
                    audioSource.PlayOneShot(closeThunder, 1);
                }
            }
            // Once delayAfterFirstStrike has passed, the flash phase begins and lasts between
            // minLightningLength and maxLightningLength seconds.
            if ((firstStrike) && (Time.timeSinceLevelLoad - firstStrikeTime > delayAfterFirstStrike))
            {
                firstStrike = false;
                lightning = true;
                lightningFlashDelta = 0;
                lightningStart = Time.timeSinceLevelLoad;
                lightningLength = Random.Range(minLightningLength, maxLightningLength);
            }
            if (lightning)
            {
                // The random value is scaled by the flash delta, so the chance of a switch grows
                // the longer that delta has run.
                float check = Random.value;
                check *= lightningFlashDelta;
                // The first flash frame always switches, because the delta is 0. After that,
                // switching from the stormy skybox back to lightning needs check > 0.03.
                if (lightningFlashDelta == 0 || ((settings.currentSkybox != settings.lightningSkybox) && (check > 0.03f)))
                {
                    settings.SwitchSkybox(settings.lightningSkybox);
                    float amb = Random.Range(minLightningAmbient, maxLightningAmbient);
                    Color ambientLight = RenderSettings.ambientLight;
                    ambientLight.r = amb;
                    ambientLight.g = amb;
                    ambientLight.b = amb;
                    RenderSettings.ambientLight = ambientLight;
                    lightningFlashDelta = 0;
                }
                else if ((settings.currentSkybox == settings.lightningSkybox) && (check > 0.06f))
                {
                    // On the lightning skybox, check > 0.06 returns to stormy. For example, 0.1 s
                    // after a switch check is at most 0.1, so this passes with probability 0.4.
                    lastLightningCheck = Time.timeSinceLevelLoad;
                    settings.SwitchSkybox(settings.stormySkybox);
                    Color ambientLight = RenderSettings.ambientLight;
                    ambientLight.r = origAmbientR;
                    ambientLight.g = origAmbientG;
                    ambientLight.b = origAmbientB;
                    RenderSettings.ambientLight = ambientLight;
                }
                // Adding frame time after the branches keeps the delta nonzero after the first
                // flash frame, so only a lightning switch sets it back to 0.
                lightningFlashDelta += Time.deltaTime;
            }
            // When the flash time runs out, the state returns to idle and the stormy skybox and
            // original ambient are restored, whatever the flicker state.
            if (lightning && (Time.timeSinceLevelLoad - lightningStart > lightningLength))
            {
                lastLightningCheck = Time.timeSinceLevelLoad;
                lightning = false;
                settings.SwitchSkybox(settings.stormySkybox);
                Color ambientLight = RenderSettings.ambientLight;
                ambientLight.r = origAmbientR;
                ambientLight.g = origAmbientG;
                ambientLight.b = origAmbientB;
                RenderSettings.ambientLight = ambientLight;
            }
        }
    }
    /// <summary>
    /// Returns a magnitude from Random.Range's float overload with its sign flipped half the time;
    /// for example, (5, 22) gives a value from -22 to -5 or from 5 to 22.
    /// </summary>
    public virtual float RandRangePossiblyNeg(float min, float max)
    {
        float value = Random.Range(min, max);
        if (Random.value < 0.5f) value = -value;
        return value;
    }
}
