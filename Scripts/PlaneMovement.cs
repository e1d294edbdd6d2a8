/*
 * Flies an airplane each physics step by reading stick, throttle or device tilt, then rotating and
 * moving the object's transform directly while tracking ground contact, speed, engine sound and
 * crashes. Start sets the starting speed, the difficulty-based minimum airspeed and the sound
 * fade. FixedUpdate then applies pitch, yaw, bank, self-levelling, forward motion, ground ray
 * checks, throttle easing, wind, help prompts and engine pitch in that order, and each step sees
 * the transform the previous one left. Trigger enter and exit events mark gear zones, airport
 * areas and help zones, or crash the plane. setGrounded reports ground-state changes to the help
 * system and plays the landing sound.
 */
using UnityEngine;
using System;

//---------------------------------------------------------------------------------
// This is the main plane simulation component that is attached to airplanes
//---------------------------------------------------------------------------------

[System.Serializable]
public class PlaneMovement : MonoBehaviour {
    /// <summary>
    /// Pitch angle truncated to whole degrees each step; it is compared against 0..360 Euler ranges
    /// for pitch self-levelling.
    /// </summary>
    private int rotationx;
    /// <summary>
    /// timeSinceLevelLoad at which the heading first came within 20 degrees of the destination; 0
    /// means not lined up and is restored whenever the gap exceeds 20.
    /// </summary>
    private float directionLinedUpStartTime = 0;
    
    /// <summary>
    /// These cached values are captured at the start of each FixedUpdate before any rotation or
    /// movement, so later checks see the angles and height from before this step.
    /// </summary>
    public float rotationy;
    public float rotationz;
    private float positionx;
    /// <summary>
    /// Height before this step's movement; slow flight restores it to hold altitude.
    /// </summary>
    public float positiony;
    private float positionz;

    /// <summary>
    /// Start and every FixedUpdate dereference this for difficulty, input mode, sound, helps, wind
    /// and game hooks, so it must be assigned.
    /// </summary>
    public Settings settings;

    /// <summary>
    /// Scales both the wind push and the wind rotation from the storm effect.
    /// </summary>
    public float windMultiplier = 1;

    /// <summary>
    /// When true, ground steering is cut to a fifth again, so full stick gives 0.2 × 0.2 = 4% of
    /// rotationRate.
    /// </summary>
    public bool rotateNormalOnGround = false;
    //Plane properties
    public float upDownResponsiveness = 30;
    /// <summary>
    /// Degrees per second of yaw at a full turn factor.
    /// </summary>
    public float rotationRate = 60;
    /// <summary>
    /// Speed at throttle +1; throttle -1 maps to 0.
    /// </summary>
    public float maxSpeed = 6000;
    /// <summary>
    /// Past this bank angle only stick input back toward level is applied; on the ground the limit
    /// is 20 instead.
    /// </summary>
    public float maxRotation = 70; //in x y z axis in arcade in degrees
    /// <summary>
    /// Self-levelling acts only while roll or pitch is within this many degrees of level.
    /// </summary>
    public float rotateBackRotation = 80; //in x y z axis in arcade in degrees
    private float maxBank = 30; //Unused in code
    /// <summary>
    /// Multiplies every self-levelling rate.
    /// </summary>
    public float dampening = 0.5f;
    /// <summary>
    /// At or above this speed the plane moves straight along its nose; below it, climbing is
    /// weakened and sink is added.
    /// </summary>
    public float takeoffspeed = 1800;
    /// <summary>
    /// Start copies the easy or hard value into minimumAirspeed by difficulty; with neither flag
    /// set the inspector value stays.
    /// </summary>
    public float easyMinimumAirspeed = 1500;
    public float minimumAirspeed = 1500;
    public float hardMinimumAirspeed = 1500;
    /// <summary>
    /// Lower end of the blend between minimum and takeoff speed, fixed after difficulty is applied.
    /// </summary>
    private float minimumAirspeedFactor;
    /// <summary>
    /// Below this speed the pitch levelling factor is not refreshed, and on the ground the nose
    /// eases toward groundedRotation.
    /// </summary>
    public float slowspeed = 400;
    public float startingSpeed = 0;
    /// <summary>
    /// Speed units per second that speed moves toward desiredSpeed.
    /// </summary>
    public float throttleRate = 350;
    /// <summary>
    /// Extra multiplier on slowing down while airborne.
    /// </summary>
    public float decelerationFactor = 2;
    public bool developmentMode = false;
    /// <summary>
    /// Pitch in degrees the nose eases toward when slow on the ground.
    /// </summary>
    public float groundedRotation = 0;
    private bool landing;

    //State
    public bool grounded = true;
    /// <summary>
    /// Speed lost per second on the ground when throttle reads exactly 0 and brakeAutomatically is
    /// set.
    /// </summary>
    private float groundFriction = 20.0f;
    public GameObject gear;

    /// <summary>
    /// Divisor for the realistic bank intensity; rightleftsoftabs is at most 1, so intensity stays
    /// between about 0.81 and 1.
    /// </summary>
    private float realisticSoftModifier = 5.3f;

    /// <summary>
    /// Sink per second added between minimum and takeoff speed, full at minimumAirspeedFactor and
    /// fading to none at takeoffspeed.
    /// </summary>
    public float dropRate = 10.0f;
    /// <summary>
    /// Degrees per second of bank at full stick.
    /// </summary>
    public float bankRate = 70.0f;
    /// <summary>
    /// The ground ray reaches groundHitDist + 0.05, and a grounded plane is placed at hit height +
    /// groundHitDist - 0.1.
    /// </summary>
    public float groundHitDist = 0.23f;
    public float groundHitDistCheck = 2.0f;
    /// <summary>
    /// Keyboard throttle in -1..1; -1 corresponds to zero speed.
    /// </summary>
    public float developmentModeThrottle = -1.0f;
    /// <summary>
    /// fixedTime of the last keyboard throttle read, so the value moves once per step although
    /// getThrottle is called several times per step.
    /// </summary>
    private float developmentModeThrottleTime = -1;
    public bool brakeAutomatically = true;

    //VTOL
    public bool vtol = false;
    /// <summary>
    /// VTOL craft gain no forward motion below vtolHoverMax and switch to normal flight at
    /// vtolTransMax.
    /// </summary>
    public float vtolHoverMax = 2000;
    public float vtolTransMax = 8000;
    /// <summary>
    /// Strength of the vertical lift a VTOL gets from its nose pitch.
    /// </summary>
    public float vtolResponsiveness = 3;

    //Blimp
    public bool blimp = false;

    /// <summary>
    /// Forward travel per second is speed / 20 world units, e.g. 1800 gives 90 units per second.
    /// </summary>
    public float speed;
    public float desiredSpeed;

    /// <summary>
    /// Roll-derived levelling factor in -1..1, kept between steps; it also drives airborne yaw and
    /// damps arcade banking.
    /// </summary>
    private float rightleftsoft;
    private float rightleftsoftabs;
    /// <summary>
    /// Pitch counterpart of rightleftsoft, used only for levelling.
    /// </summary>
    private float updownsoft;
    private float updownsoftabs;
    /// <summary>
    /// Selects the realistic bank intensity formula instead of the arcade one.
    /// </summary>
    public bool realistic;
    public bool crashed = false;
    public GameObject explosion;
    public GameObject explosion2;
    public Joystick joystick1;
    public Joystick joystick2;
    /// <summary>
    /// Exhaust force follows throttle; both exhausts are updated whenever leftExhaust is set.
    /// </summary>
    public ParticleAnimator leftExhaust;
    public ParticleAnimator rightExhaust;
    public float maxExhaustForce = 5.0f;
    /// <summary>
    /// Ceiling height; climbing fades out over the last 300 units below it.
    /// </summary>
    public int maxY = 30000;
    /// <summary>
    /// Help zone currently occupied; setGrounded re-reports it to the help system on takeoff and
    /// touchdown.
    /// </summary>
    GameObject autoLandZone;
    /// <summary>
    /// Parent name of the airport trigger the plane is inside; cleared on exit or once a landing is
    /// counted.
    /// </summary>
    public string landedAtAirport;

    AudioSource audioSource;
    public bool playLandingSound = true;

    /// <summary>
    /// Fade-in level; starting at -0.3 and rising 0.6 per second, the sound stays silent for the
    /// first 0.5 seconds.
    /// </summary>
    float volume;
    bool volumeDone;
    /// <summary>
    /// Shared by all instances; Start sets it from this AudioSource's inspector volume, and it
    /// becomes the fade-in target.
    /// </summary>
    static public float volumeMax = 1.0f;

    private GameObject destination;
    
    public bool smallProp;
    public bool largeProp;
    public bool smallJet;
    public bool largeJet;
    
    /// <summary>
    /// Tilt-to-axis gains for the accelerometer, chosen by the low-sensitivity setting.
    /// </summary>
    static public float accelerometerHorizFactorHigh = 3.8f; 
    static public float accelerometerVertFactorHigh = 3.2f; 
    static public float accelerometerHorizFactorLow = 1.9f; 
    static public float accelerometerVertFactorLow = 1.5f; 

    /// <summary>
    /// Added to the vertical tilt so that an acceleration.y of -0.67 reads as zero pitch input.
    /// </summary>
    static public float startingAccelerometerVerticalRotation = 0.67f;

    public virtual void Start() {
        
        // Found by name; when no such object exists destination stays null, which turns off the
        // heading help.
        if (Game.destinationAirport>0) destination = GameObject.Find("Airport" + Game.destinationAirport + "SafeLandingZone");

        speed = startingSpeed;
        desiredSpeed = startingSpeed;
        if (this.developmentMode) {
            this.joystick1.gameObject.SetActive(false);
            this.joystick2.gameObject.SetActive(false);
            GameObject tl = GameObject.Find("ThrottleLine");
            if (tl != null) tl.SetActive(false);

            // Maps the starting speed into throttle range: 0 gives -1, maxSpeed gives +1.
            developmentModeThrottle = desiredSpeed / maxSpeed * 2 - 1;
        }
        // When grounded is already true, as it is by default, setGrounded returns without side
        // effects.
        this.setGrounded(true);
        if (this.gear != null) this.gear.SetActive(true);
        if (this.settings.hardDifficulty) {
            this.minimumAirspeed = this.hardMinimumAirspeed;
        } else if (this.settings.easyDifficulty) {
            this.minimumAirspeed = this.easyMinimumAirspeed;
        }
        this.minimumAirspeedFactor = this.minimumAirspeed;
        this.crashed = false;
        // With tilt steering, the stick joystick is hidden.
        if (this.settings.accelerometer) this.joystick2.gameObject.SetActive(false);

        this.audioSource = (AudioSource) this.gameObject.GetComponent(typeof(AudioSource));
        // Must run before SoundOn, which sets the source volume to 0 and would otherwise make the
        // fade-in target 0.
        PlaneMovement.volumeMax = this.audioSource.volume;

        this.SoundOn();
    }

    /// <summary>
    /// Restarts the engine loop and begins a fade-in from silence, or mutes the engine and marks
    /// the fade as finished.
    /// </summary>
    public virtual void SoundOn() {
        if (this.settings.soundOn) {
            this.audioSource.playOnAwake = true;
            this.audioSource.Play();
            this.audioSource.rolloffMode = AudioRolloffMode.Linear;
            this.audioSource.enabled = false;
            this.audioSource.enabled = true;
            
            this.volumeDone = false;
            this.volume = -0.3f;
            this.audioSource.volume = 0.0f;
        }
        else {
            this.audioSource.volume = 0.0f;
            this.volumeDone = true;
        }
    }
    
    /// <summary>
    /// Returns pitch input from keyboard, on-screen stick or tilt. For tilt, acceleration.y of -0.5
    /// gives dir.x 0.5, so -0.5 + 0.67 = 0.17, times 3.2 = 0.544.
    /// </summary>
    public virtual float getVerticalAxis() {
        float vertAxis;
        if (developmentMode) {
            vertAxis = Input.GetAxis("Vertical")*1.2f;
            
        }
        else if (!this.settings.accelerometer) {
            // Full stick deflection yields 0.6 after halving and the 1.2 gain.
            vertAxis = this.joystick2.position.y/2 *1.2f;
            if (this.settings.joystickReversed) vertAxis = -vertAxis;
            
        } else {
            Vector3 dir = Vector3.zero;
            dir.x = -Input.acceleration.y;
            dir.z = Input.acceleration.x;
            // Normalised only when longer than 1, so small tilts keep their size.
            if (dir.sqrMagnitude > 1) dir.Normalize();
            vertAxis = -dir.x;
            vertAxis += startingAccelerometerVerticalRotation;
            if (this.settings.accelerometerLowSensitivity) vertAxis *= accelerometerVertFactorLow;
            else vertAxis *= accelerometerVertFactorHigh;
            
            vertAxis = Mathf.Clamp(vertAxis, -1, 1);
        }
        return vertAxis;
        
    }
    /// <summary>
    /// Returns roll input; keyboard and stick values are scaled by 1.5 without clamping, while tilt
    /// is clamped, e.g. acceleration.x 0.3 × 3.8 = 1.14 becomes 1.
    /// </summary>
    public virtual float getHorizontalAxis() {
        float horizAxis;
        if (developmentMode) {
            horizAxis = Input.GetAxis("Horizontal")*1.5f;
        }
        else {
            if (!this.settings.accelerometer) horizAxis = this.joystick2.position.x*1.5f;
            else {
                Vector3 dir = Vector3.zero;
                dir.x = -Input.acceleration.y;
                dir.z = Input.acceleration.x;
                if (dir.sqrMagnitude > 1) dir.Normalize();
                if (this.settings.accelerometerLowSensitivity) horizAxis = dir.z * accelerometerHorizFactorLow;
                else horizAxis = dir.z * accelerometerHorizFactorHigh;
                
                horizAxis = Mathf.Clamp(horizAxis, -1, 1);
            }
        }
        return horizAxis;
    }
    /// <summary>
    /// Returns throttle in -1..1 from keys in development mode, otherwise from the first joystick's
    /// vertical position.
    /// </summary>
    public virtual float getThrottle() {
        float throttle;
        if (developmentMode) {
            int tDir = 1;
            // tDir becomes 0 on repeat calls within the same physics step.
            if (developmentModeThrottleTime == Time.fixedTime) tDir = 0;
            developmentModeThrottleTime = Time.fixedTime;
            // Space and P each raise the value; holding one key sweeps the full range in 2
            // seconds, and holding both halves that.
            if (Input.GetKey(KeyCode.Space)) developmentModeThrottle += tDir * Time.fixedDeltaTime;
            if (Input.GetKey(KeyCode.P)) developmentModeThrottle += tDir * Time.fixedDeltaTime;
            if (Input.GetKey(KeyCode.L)) developmentModeThrottle -= tDir * Time.fixedDeltaTime;

            developmentModeThrottle = Mathf.Clamp(developmentModeThrottle, -1, 1);
            throttle = developmentModeThrottle;
        }
        else throttle = this.joystick1.position.y;
        return throttle;
    }
    

    /// <summary>
    /// Raises volume 0.6 per second until it reaches volumeMax; from -0.3 to a maximum of 1 takes
    /// about 2.17 seconds.
    /// </summary>
    public virtual void fadeIn () {
        this.volume += 0.6f * Time.fixedDeltaTime;
        if (this.volume <= 0) this.audioSource.volume = 0.0f;
        else {
            if (this.volume >= PlaneMovement.volumeMax) {
                this.volume = PlaneMovement.volumeMax;
                this.volumeDone = true;
            }
            
            this.audioSource.volume = this.volume;
        }
    }

    /// <summary>
    /// Zeroes speed and also resets the throttle input, so the next FixedUpdate computes a
    /// desiredSpeed of 0 instead of restoring the old throttle.
    /// </summary>
    public virtual void Stop() 
    {
        this.speed = 0;
        this.desiredSpeed = 0;
        if (developmentMode)
        {
           developmentModeThrottle = -1;
        }
        else
        {
           this.joystick1.Stop();
        }
    }

    public virtual void FixedUpdate() {
        // The fade runs even after a crash.
        if (!this.volumeDone) this.fadeIn();

        if (crashed) {
            // A crashed plane only has its speed held at 0; everything else is skipped.
            if (this.speed > 0) this.speed = 0;
        }
        else {
            // The rest of the step reads these cached angles even after later Rotate calls change
            // the transform.
            this.rotationx = (int)this.transform.eulerAngles.x;
            this.rotationy = this.transform.eulerAngles.y;
            this.rotationz = this.transform.eulerAngles.z;
            
            this.positionx = this.transform.position.x;
            this.positiony = this.transform.position.y;
            this.positionz = this.transform.position.z;

            //Check to see if plane reached ceiling
            if (this.speed >= this.minimumAirspeed) {
                // Full stick gives 0.6 × 0.02 × 30 = 0.36 degrees per step with a 0.02 second
                // step.
                float upDown = this.getVerticalAxis()*Time.fixedDeltaTime*this.upDownResponsiveness;

                // On the ground the nose answers only once takeoff speed is reached.
                if (!grounded || this.speed >= this.takeoffspeed) {
                    float forward = 0.0f;
                    // Negative upDown, which the ceiling check also treats as climbing, is
                    // weakened below takeoff speed. With minimum 1500, takeoff 1800 and speed
                    // 1650, t is 0.5, so forward is two thirds of upDown.
                    if (this.speed < this.takeoffspeed && upDown < 0) 
                        forward = Mathf.Lerp(upDown/3,upDown, (this.speed - this.minimumAirspeedFactor) / (this.takeoffspeed - this.minimumAirspeedFactor));
                    else 
                        forward = upDown;
    
                    // A grounded VTOL accepts only non-positive pitch input.
                    if ((!this.vtol || !grounded) || upDown <= 0) {
                        // d is the height above maxY - 300. With maxY 30000 and height 29850, d is
                        // 150, giving half the climb rate; at maxY climbing stops.
                        float d = this.positiony - (this.maxY-300);
                        if (d > 0 && upDown < 0) {
                            d = Mathf.Clamp(d,0,300) ;
                            d = 300 - d;
                            forward = Mathf.Lerp(0f,upDown, d / 300);
                        }
                        this.transform.Rotate(forward, 0, 0);
                    } 
                }

                // Pitch Euler angles between 250 and 300 snap to 300, and those between 80 and 110
                // snap to 80, keeping the nose within 60 degrees up and 80 degrees down.
                if (this.transform.eulerAngles.x < 300 && this.transform.eulerAngles.x > 250) {
                    this.transform.eulerAngles = new Vector3(300, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
                }
                if (this.transform.eulerAngles.x > 80 && this.transform.eulerAngles.x < 110) {
                    this.transform.eulerAngles = new Vector3(80, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
                }
            }


            float rotLimit = this.maxRotation;
            float rotLimitBack = this.rotateBackRotation;

            if (grounded) rotLimit = 20.0f;

            
            //Rotation back to 0
            bool dontReturn = false;
            // Airborne yaw comes from the previous step's roll factor, so a bank turns the plane
            // at up to rotationRate degrees per second.
            float rightleft = Time.fixedDeltaTime*this.rotationRate*this.rightleftsoft;
            if (grounded) {
              // Ground steering uses the stick directly at 20%, boosted below speed 500 up to
              // double at standstill, e.g. speed 250 gives × 1.5.
              rightleft = Time.fixedDeltaTime*this.rotationRate*this.getHorizontalAxis() * 0.2f;
              if (this.rotateNormalOnGround) rightleft *= 0.2f;
              else if (this.speed < 500) rightleft *= Mathf.Lerp(2.0f, 1.0f, this.speed / 500.0f);
            }
            // World Y turns the heading around the vertical regardless of bank.
            this.transform.Rotate(0,rightleft,0, Space.World  );

            bool rotateBack = false;
            //Rotate back right left
            float straightness = 0.0f;
            // Beyond the bank limit, only stick input that rolls back toward level is allowed;
            // within the limit any input is allowed.
            if (this.rotationz > rotLimit && this.rotationz < 180) {
                if (this.getHorizontalAxis() > 0) rotateBack = true;
            } else if (this.rotationz < 360-rotLimit && this.rotationz > 180) {
                if (this.getHorizontalAxis() < 0) rotateBack = true;
            }
            else rotateBack = true;
            
            // Bank as a fraction of the limit, e.g. roll 350 with limit 70 gives 10 / 70 ≈ 0.14.
            if (this.rotationz > 180) straightness = (360 - this.rotationz) / rotLimit;
            else straightness = this.rotationz / rotLimit;

            // No banking on the ground for VTOL craft or below takeoff speed.
            if (grounded) if (this.vtol || this.speed < this.takeoffspeed) rotateBack = false;

            // Realistic mode banks at full rate under 70% of the limit, otherwise at 1 - rls/5.3
            // (rls 0.53 gives 0.9). Arcade mode scales by 1 - rightleftsoftabs, so banking nearly
            // stops near 45 degrees, where the factor reaches 1.
            if (rotateBack) if (this.realistic) {
                float intensity = 1-this.rightleftsoftabs/this.realisticSoftModifier;
                if (straightness < 0.7f) intensity = 1;
                this.transform.Rotate(0,0,Time.fixedDeltaTime * bankRate  * this.getHorizontalAxis() * -1.0f * intensity);
            } else this.transform.Rotate(0,0,Time.fixedDeltaTime * bankRate * (1-rightleftsoftabs) * this.getHorizontalAxis() * -1.0f);

            
            //Rotation back to Horizon
            // 0-90
            if (this.rotationz > 0 && this.rotationz < 90) this.rightleftsoft = this.rotationz * 2.2f /100 * -1;
            // 360-270
            if (this.rotationz > 270) this.rightleftsoft = 7.92f - this.rotationz*2.2f/100;
            
  
                  
            
            // When banked past the limit and the stick pushes further, self-levelling of both roll
            // and pitch is skipped this step.
            if (this.transform.eulerAngles.z > rotLimit) if (this.transform.eulerAngles.z < 180 && this.getHorizontalAxis() < 0) dontReturn = true; 
            if (this.transform.eulerAngles.z < 360-rotLimit && this.transform.eulerAngles.z > 180 && this.getHorizontalAxis() > 0) dontReturn = true; 
            
            // Below slowspeed, updownsoft keeps its previous value.
            if (this.speed > this.slowspeed) {
                //Rotation back on the x axiz
                // 0-90
                if (this.rotationx > 0 && this.rotationx < 90) this.updownsoft = this.rotationx *2.2f /100 * -1;
                // 360-270
                if (this.rotationx > 270) this.updownsoft = 7.92f - this.rotationx*2.2f/100;
            }

            // The factors above are 2.2% of the angle from level with opposite signs per side,
            // e.g. roll 30 gives -0.66 and 330 gives 0.66. Angles between 90 and 270 leave the old
            // value. Here they are limited to ±1, which is reached near 45 degrees.
            if (this.rightleftsoft > 1) this.rightleftsoft = 1;
            if (this.rightleftsoft < -1) this.rightleftsoft = -1;
            if (this.updownsoft > 1) this.updownsoft = 1;
            if (this.updownsoft < -1) this.updownsoft = -1;

            // Values under 0.01, about half a degree, snap to zero.
            if (this.rightleftsoft > -0.01f && this.rightleftsoft < 0.01f) this.rightleftsoft = 0;
            if (this.updownsoft > -0.01f && this.updownsoft < 0.01f) this.updownsoft = 0;

            
            this.rightleftsoftabs = Mathf.Abs(this.rightleftsoft);
            this.updownsoftabs = Mathf.Abs(this.updownsoft);
            // Levelling rotates roll at 100, pitch at 50 on one side and 30 on the other, in
            // degrees per second, times the factor and dampening, e.g. factor 1 and dampening 0.5
            // give 50 degrees per second of roll.
            if (!dontReturn) if (this.rotationz < rotLimitBack ) this.transform.Rotate(0,0,this.rightleftsoftabs*Time.fixedDeltaTime*(-100)*this.dampening);
            if (!dontReturn) if (this.rotationz > 360 - rotLimitBack) this.transform.Rotate(0,0,this.rightleftsoftabs*Time.fixedDeltaTime*(100)*this.dampening);
            if (!dontReturn) if (this.rotationx < rotLimitBack ) this.transform.Rotate(this.updownsoftabs*Time.fixedDeltaTime*(-50)*this.dampening,0,0);
            if (!dontReturn) if (this.rotationx > 360 - rotLimitBack) this.transform.Rotate(this.updownsoftabs*Time.fixedDeltaTime*(30)*this.dampening,0,0);


            // Below the transition speed a VTOL rises or sinks with its pitch and only gains
            // forward motion above the hover speed.
            if (this.vtol && this.speed < this.vtolTransMax) {
              if (this.speed >= this.takeoffspeed) {
                // Negated pitch wrapped to -180..180, so a nose-up Euler 350 becomes -350 and then
                // +10, lifting the craft.
                float turnAmount = -this.transform.localEulerAngles.x;
                for (;turnAmount > 180; turnAmount -= 360);
                for (;turnAmount < -180; turnAmount += 360);
                turnAmount *= Time.fixedDeltaTime;
                turnAmount *= this.vtolResponsiveness;
                // From speed 2000 upward the lift is multiplied by speed / 2000, e.g. 4000 gives ×
                // 2.
                float modif = this.speed*0.0005f;
                turnAmount *= Mathf.Clamp(modif,1,modif);
                // Lerp clamps its blend, so lift is full at or below vtolHoverMax and fades to
                // zero at vtolTransMax.
                turnAmount = Mathf.Lerp(turnAmount, 0.0f, (this.speed-this.vtolHoverMax)/(this.vtolTransMax-this.vtolHoverMax));
                this.transform.Translate(0,turnAmount,0, Space.World);

                if (this.speed > this.vtolHoverMax) {
                    // Forward motion fades in from 0 at hover speed to speed / 20 at transition
                    // speed; a blimp always gets the full amount.
                    float forward = Mathf.Lerp(0.0f, this.speed / 20 * Time.fixedDeltaTime, (this.speed-this.vtolHoverMax)/(this.vtolTransMax-this.vtolHoverMax));
                    if (this.blimp) forward = this.speed / 20 * Time.fixedDeltaTime;
                    this.transform.Translate(0,0,forward);
                }
              }
            }
            else {
              if (this.speed >= this.takeoffspeed) this.transform.Translate(0, 0, this.speed / 20 * Time.fixedDeltaTime);
              else {
                if (this.speed >= this.minimumAirspeed && !grounded) {
                    // Between minimum and takeoff speed in the air, height blends toward a sink of
                    // dropRate. At speed 1500 with minimum 1500 and takeoff 1800 the plane drops
                    // dropRate per second even when nose up; at 1800 it flies normally.
                    Vector3 newPos = this.transform.position + this.transform.forward * this.speed/20*Time.fixedDeltaTime;
                    if (newPos.y > positiony)
                        newPos.y = Mathf.Lerp(this.positiony - this.dropRate*Time.fixedDeltaTime, newPos.y, (this.speed - this.minimumAirspeedFactor)/(this.takeoffspeed - this.minimumAirspeedFactor));
                    else 
                        newPos.y = Mathf.Lerp(newPos.y - this.dropRate*Time.fixedDeltaTime, newPos.y, (this.speed - this.minimumAirspeedFactor)/(this.takeoffspeed - this.minimumAirspeedFactor));

                    this.transform.position = newPos;
                }
                else {
                    // Slow or grounded-below-takeoff motion moves forward but keeps the height
                    // from the start of the step.
                    this.transform.Translate(0, 0, this.speed / 20 * Time.fixedDeltaTime);
                    Vector3 tposition =  this.transform.position;
                    tposition.y = this.positiony;
                    this.transform.position = tposition;
                }
              }
            }
            
     
            //Detect collision - ground
            Vector3 down = new Vector3(0.0f, -1.0f, 0.0f);
            RaycastHit hit = new RaycastHit();
            // Ground handling runs when slower than minimum airspeed or when a short downward ray
            // hits within groundHitDist + 0.05; otherwise the plane is airborne.
            if (this.speed < this.minimumAirspeed || Physics.Raycast(this.transform.position, down, out hit, this.groundHitDist + 0.05f)) {
                

            // Only colliders tagged runway count as ground at flying speed; other close hits leave
            // the plane airborne.
            if (this.speed < this.minimumAirspeed || hit.collider.gameObject.tag.Equals("runway")) {
                // A zero hit height marks a ray that found nothing yet; a 1000-unit ray then finds
                // what lies below, and a non-runway surface crashes the plane.
                if (hit.point.y == 0) Physics.Raycast(this.transform.position, new Vector3(0.0f, -1.0f, 0.0f), out hit, 1000.0F);
                    if (hit.collider != null && !hit.collider.gameObject.tag.Equals("runway")) this.crashPlane();
                    else {   
                        //On the ground
                        this.setGrounded(true);
                        // Touchdown height sits just under groundHitDist above the surface; the
                        // plane is snapped there when below it or slower than takeoff speed, so at
                        // takeoff speed it can rise.
                        float gheight = hit.point.y + this.groundHitDist - 0.1f;
                        if (this.transform.position.y < gheight || this.speed < this.takeoffspeed) {
                            Vector3 tposition = this.transform.position;
                            tposition.y = gheight;
                            this.transform.position = tposition;
                        }
                
                        // Automatic braking applies only when throttle reads exactly 0.
                        if (this.getThrottle() == 0 && this.speed > 0 && brakeAutomatically) this.speed -= this.groundFriction * Time.fixedDeltaTime;
                            // Eases pitch toward groundedRotation by a 0.5 × step fraction each
                            // step.
                            if (this.speed < this.slowspeed) if (this.transform.rotation.eulerAngles.x != this.groundedRotation) this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(this.groundedRotation, this.transform.eulerAngles.y, this.transform.eulerAngles.z), Time.fixedDeltaTime * 0.5f) ;
                
                    } 
                } else this.setGrounded(false);
            } else this.setGrounded(false);
       

           
            //Throttle
            this.desiredSpeed = (this.getThrottle() + 1) / 2 * this.maxSpeed;
            // desiredSpeed, set just above, maps throttle -1..1 to 0..maxSpeed, so 0 gives half.
            // before keeps the pre-easing speed so the takeoff help can spot the minimum airspeed
            // being crossed.
            float before = this.speed;
            if (this.speed != this.desiredSpeed) {
                float throttleForward = this.throttleRate * Time.fixedDeltaTime;
                if (this.speed < this.desiredSpeed) {
                    // With throttleRate 350 and a 0.02 second step, speed rises 7 per step, or 1.4
                    // on the ground with throttle under 0.5.
                    if (this.grounded && this.getThrottle() < 0.5f) this.speed += throttleForward * 0.2f;
                    else this.speed += throttleForward;
                    if (this.speed > this.desiredSpeed) this.speed = this.desiredSpeed;
                }
                else {
                    // Airborne slowing is decelerationFactor times faster than on the ground.
                    if (!grounded) this.speed -= throttleForward * this.decelerationFactor;
                    else this.speed -= throttleForward;
                    if (this.speed < this.desiredSpeed) this.speed = this.desiredSpeed;
                }
          }
        

        
          // Fires only on the step where speed crosses minimumAirspeed upward.
          if (this.settings.helpsOn && this.settings.helps.showTakeoff) if (before < minimumAirspeed && this.speed >= minimumAirspeed) this.settings.helps.TakeoffHelp();

          float modspeed = this.minimumAirspeed;
          if (this.grounded) modspeed = 0;
            
          // Airborne speed never falls below minimumAirspeed; on the ground it can reach 0.
          this.speed = Mathf.Clamp(this.speed, modspeed, this.maxSpeed);

          if (this.leftExhaust != null) {
            Vector3 temp = this.leftExhaust.force;
            // Exhaust length follows desired speed, not actual speed.
            temp.z = this.desiredSpeed / this.maxSpeed * this.maxExhaustForce;
            this.leftExhaust.force = temp;
          
            temp = this.rightExhaust.force;
            temp.z = this.desiredSpeed / this.maxSpeed * this.maxExhaustForce;
            this.rightExhaust.force = temp;
           }
        
        
            
            // A landing counts when the plane is nearly stopped inside an airport trigger and the
            // game accepts it; clearing landedAtAirport stops it being counted again.
            if (this.speed < 1 && this.landedAtAirport != null && !this.landedAtAirport.Equals(string.Empty) && this.settings.game.landed(landedAtAirport, this.transform)) {
                this.settings.helps.BumpSuccessfulLandings();
                this.landedAtAirport = null;
            }

            if (this.settings.stormEffect.windy && !grounded) {
                // Wind weakens near the ground: with windDistanceLerp 200 and ground 50 below, fac
                // is 0.25; with no ground in range it stays 1.
                Physics.Raycast(this.transform.position,Vector3.down,out hit, this.settings.stormEffect.windDistanceLerp);
                float fac = 1.0f;
                if (hit.collider) 
                    fac = hit.distance / this.settings.stormEffect.windDistanceLerp;
                
                // Wind is applied one axis at a time as x, z and then y.
                Vector3 firstWind = this.transform.position;
                firstWind.x = this.transform.position.x + (this.settings.stormEffect.wind.x*Time.fixedDeltaTime*fac*this.windMultiplier);
                this.transform.position = firstWind;
                Vector3 secondWind = this.transform.position;
                secondWind.z = this.transform.position.z + (this.settings.stormEffect.wind.z*Time.fixedDeltaTime*fac*this.windMultiplier);
                this.transform.position = secondWind;
                Vector3 thirdWind = this.transform.position;
                thirdWind.y = this.transform.position.y + (this.settings.stormEffect.wind.y*Time.fixedDeltaTime*fac*this.windMultiplier);
                this.transform.position = thirdWind;
                if (this.settings.stormEffect.doWindRot) this.transform.Rotate(this.settings.stormEffect.windRot*Time.fixedDeltaTime*fac*this.windMultiplier);

            }

            if (this.settings.helpsOn && this.settings.helps.showDestinationDir && !grounded && destination!=null) {
                Vector3 relativePos = destination.transform.position - transform.position;
                Quaternion lsrot = Quaternion.LookRotation(relativePos);
                // The heading gap is folded into 0..180, e.g. 350 against 10 gives 340 and then
                // 20.
                float delta = Mathf.Abs(transform.rotation.eulerAngles.y - lsrot.eulerAngles.y);
                if (delta>180) delta = 360-delta;

                // After 8 seconds within 20 degrees, FlyingSteady is called on every step for as
                // long as the plane stays lined up.
                if (delta>20) directionLinedUpStartTime=0;
                else if (directionLinedUpStartTime==0) directionLinedUpStartTime = Time.timeSinceLevelLoad;
                else if (Time.timeSinceLevelLoad - directionLinedUpStartTime > 8) settings.helps.FlyingSteady();
            }

            if (this.settings.soundOn) {
                // Actual speed is weighted 0.35 and desired speed 0.15, so s peaks at 0.5; a small
                // prop in the air then gets a pitch of Lerp(0.8, 2.2, 0.5) = 1.5.
                float s = ((this.speed*0.35f + this.desiredSpeed*0.15f)/this.maxSpeed);
                if (smallProp) {
                    if (this.grounded) this.audioSource.pitch = Mathf.Lerp(0.75f,2.2f, s);
                    else this.audioSource.pitch = Mathf.Lerp(0.8f,2.2f, s);
                }
                else if (largeProp) 
                    this.audioSource.pitch = Mathf.Lerp(0.9f, 1.3f, s);
                else if (smallJet) 
                    this.audioSource.pitch = Mathf.Lerp(0.8f, 1.8f, s);
                else if (largeJet)
                    this.audioSource.pitch = Mathf.Lerp(0.9f, 1.3f, s);
                    
            }
        }
    }


  /// <summary>
  /// Dispatches on the other collider's tag: gear zones show the gear, tags containing airport
  /// record the parent's name, help zones notify helps, and any other trigger crashes the plane.
  /// </summary>
  public virtual void OnTriggerEnter(Collider other) {
    if (other.gameObject.tag == "gearcontroller") {
      if (this.gear != null) this.gear.SetActive(true);
      if (this.settings.distance) this.settings.distance.tooClose = true;
    } else if (other.gameObject.tag.IndexOf("airport") != -1) {
      this.landedAtAirport = other.gameObject.transform.parent.name;
    } else if (other.gameObject.tag == "helps") {
            this.autoLandZone = other.gameObject;
            this.settings.helps.EnterTriggered(other.gameObject);
    }
    else {
            this.crashPlane();
    }
  }
  /// <summary>
  /// Marks the crash, notifies settings, deactivates this object so its updates stop, and spawns
  /// the explosion there. The sound plays from a new object because an AudioSource on an inactive
  /// object does not play.
  /// </summary>
  public virtual void crashPlane() {
    this.crashed = true;
    this.settings.Crash();
    this.gameObject.SetActive(false);

    GameObject clone = (GameObject)Instantiate(this.explosion);
    clone.transform.position = this.transform.position;
    this.settings.showExplosion(clone, 0.0f);
    if (this.settings.soundOn) {
        AudioClip clip = this.settings.explosionAudioClip;

        GameObject worldSoundObj = new GameObject();
        worldSoundObj.transform.position = this.transform.position;
        AudioSource worldSound = (AudioSource) worldSoundObj.AddComponent(typeof(AudioSource));
        worldSound.clip = clip;
        worldSound.loop = false;
        worldSound.playOnAwake = true;
        worldSound.volume = 1;
        // Pitch depends on the explosion's name and is overridden to 0.7 for planes whose names
        // start with OZep.
        if (clone.name.StartsWith("BigExplosion")) worldSound.pitch = 1.0f;
        else worldSound.pitch = 1.3f;  
        if (this.name.StartsWith("OZep")) worldSound.pitch = 0.7f;
        worldSound.rolloffMode = AudioRolloffMode.Linear;
        worldSound.enabled = false;
        worldSound.enabled = true;
    }

    if (explosion2) {
        GameObject clone2 = (GameObject)Instantiate(this.explosion2);
        clone2.transform.position = this.transform.position;
        clone2.SetActive(true);
    }
  }
  /// <summary>
  /// Leaving a gear zone hides the gear only while moving; leaving an airport clears the pending
  /// landing, and leaving a help zone tells helps.
  /// </summary>
  public virtual void OnTriggerExit(Collider other) {
    if (other.gameObject.tag == "gearcontroller") {
      if (speed > 0) {
        if (this.gear != null) this.gear.SetActive(false);
        if (this.settings.distance) this.settings.distance.tooClose = false;
      }
    } else if (other.gameObject.tag.IndexOf("airport") != -1) {
      this.landedAtAirport = null;
    } else if (other.gameObject.tag == "helps") {
            this.autoLandZone = null;
            this.settings.helps.ExitTriggered(other.gameObject);
    }
  }
  /// <summary>
  /// Acts only on a change of state. Takeoff can show the direction help, touchdown plays the
  /// landing sound, and an occupied help zone is exited on touchdown and re-entered on takeoff.
  /// </summary>
  public virtual void setGrounded(bool newGrounded) {
    if (this.grounded != newGrounded) {
       this.grounded = newGrounded;
       if (this.settings.helpsOn && this.settings.helps.showDestinationDir && !grounded)
            this.settings.helps.DirHelp();
        if (this.autoLandZone) {
            if (this.grounded) this.settings.helps.ExitTriggered(autoLandZone);
            else this.settings.helps.EnterTriggered(autoLandZone);
        }
        if (this.settings.soundOn && this.grounded && this.playLandingSound) this.audioSource.PlayOneShot(this.settings.landingAudioClip);       
    }
  }
}
