/*
 * Drives one race car, either from player input (touch axes, keyboard or device tilt) or, when Ai
 * is set, by steering toward a chain of route points copied from the scene's corner list. Awake
 * finds the car's parts by child name, builds its audio sources and generates the route.
 * FixedUpdate then turns the current input into forces on the Physics rigidbody, and the visible
 * Body follows it by interpolation, while Update counts grounded wheels and ages an active speed
 * boost. Progress is kept in AtPoint and laps, which combine into Position. Held pickups fire from
 * the opponent-detection setters or the boost button, and hits from other cars start timed
 * coroutines that freeze, electrocute or remove grip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

public class VehicleController : MonoBehaviour
{
	#region Public Variables
	/// <summary>
	/// Init replaces this with the root's child named Body, so any inspector value is overwritten.
	/// </summary>
	[HideInInspector] public GameObject Body;
	public PhysicMaterial tirePhysicsMat;
	public PhysicMaterial bodyPhysicsMat;
	public GameObject MyCamera;
	#endregion;

	#region Private Variables
	//References
	Generator generator;
	MotionBlur motionBlur;
	CarsGameManager gManager;
	PointsController pointsController;

	//For Ai 
	public bool ai;
	/// <summary>
	/// The setter touches MyCamera and DetectorParent, so it must only be assigned after Awake has
	/// run Init. Turning AI on hides the camera, except on a finished car whose race is over, where
	/// the camera only stops following car rotation. Turning AI off disables the opponent detectors
	/// and turns on tilt steering only when the stored Gyroscope preference equals 1.
	/// </summary>
	public bool Ai
	{
		get { return ai; }

		set
		{
			ai = value;
			if (ai)
			{
				if (!RaceStarted && Finished)
				{
					MyCamera.GetComponent<CameraScript>().useCarRotation = false;
				}
				else
				{
					MyCamera.SetActive(false);
				}
			}
			else
			{
				DetectorParent.SetActive(false);
				if (PlayerPrefs.GetInt("Gyroscope") == 1)
				{
					Gyroscope = true;
				}
				else
				{
					Gyroscope = false;
				}

			}

		}
	}

	DriveingState driveingState;
	int opponetsAround;
	/// <summary>
	/// A held Tesla pickup fires as soon as two or more opponents are reported; with only one it
	/// keeps waiting.
	/// </summary>
	public int OpoonentsAround
	{
		get { return opponetsAround; }
		set
		{
			opponetsAround = value;

			//check for electronic ray
			if (PickUpType == PickUpType.Tesla && opponetsAround > 1)
			{
				ActivateTesla();
			}
		}

	}
	bool opponentBehind;
	/// <summary>
	/// Any assignment, true or false, fires a held freeze cube or drops held oil, because the new
	/// value is not tested before firing.
	/// </summary>
	public bool OpponentBehind
	{
		get { return opponentBehind; }
		set
		{
			opponentBehind = value;

			//check for freeze cube or to drop slips;
			if (PickUpType == PickUpType.Freeze)
			{
				FireFreezeCube();

			}
			else if (PickUpType == PickUpType.OilSlip)
			{
				DropOil();
			}
		}

	}

	bool opponentInFront;

	/// <summary>
	/// A missile fires only when someone is ahead. A speed boost fires only when the way ahead is
	/// clear and the current corner asks for acceleration.
	/// </summary>
	public bool OpponentInFront
	{
		get { return opponentInFront; }
		set
		{
			opponentInFront = value;

			//check for missile fire
			if (opponentInFront && PickUpType == PickUpType.Missile)
			{
				FireMissile();
			}
			if (!opponentInFront && PickUpType == PickUpType.SpeedBoost && driveingState == DriveingState.Accelerate)
			{
				SpeedBoost();
			}
		}
	}


	List<Vector3> PointsList;
	float distanceTarget;
	bool changedPosition;
	int atPoint;
	/// <summary>
	/// Writing marks changedPosition, which TimeStationary needs before it will reset the car.
	/// </summary>
	int AtPoint
	{
		get { return atPoint; }
		set
		{
			atPoint = value;
			changedPosition = true;
		}
	}
	int laps;
	int position;
	/// <summary>
	/// Worked example: with 10 corners, lap 2 at point 3 gives 2*10+3 = 23, so a larger value means
	/// further along the race.
	/// </summary>
	public int Position
	{
		get { return (laps * pointsController.corners.Count) + AtPoint; }

	}
	int positionOnLB;
	/// <summary>
	/// Only the player's car reports its laps and leaderboard slot, and only when a game manager
	/// was found.
	/// </summary>
	public int PositionOnLB
	{
		get { return positionOnLB; }
		set
		{
			positionOnLB = value;
			if (!Ai && gManager)
			{
				gManager.UpdatePlayerLBStatus(laps, positionOnLB);
			}
		}
	}

	Vector3 BodyInitPos;
	Vector3 PhysicsInitPos;
	Vector3 ChassisInitPos;

	public bool RaceStarted { get; set; }

	bool finished = false;
	public bool Finished
	{
		get { return finished; }
		set { finished = value; }
	}
	int gear = 0;
	/// <summary>
	/// Shifting up drops the pitch to 1 and shifting down raises it to 1.2. EngineSound then lerps
	/// the pitch back toward its target, which gives an audible jump on each change.
	/// </summary>
	public int Gear
	{
		get { return gear; }
		set
		{
			if (gear < value)
			{
				engineSoundSource.pitch = 1f;
			}
			else if (gear > value)
			{
				engineSoundSource.pitch = 1.2f;
			}
			gear = value;
		}
	}
	public bool Gyroscope { get; set; }
	public bool Reversing { get; set; }

	/// <summary>
	/// In FixedUpdate, drive force per step is InputY * horsepower * 400 * deltaTime; for example,
	/// 300 hp at a 0.02 s step gives 2400 per unit of input. For AI cars CheckPlayerPosition
	/// overwrites this value, and Electrocute holds it at 100 for five seconds.
	/// </summary>
	[Range(0, 3000)]
	public float horsepower = 300;
	float initHorsePower = 300;
	float boostedAiHorsePower = 500;

	/// <summary>
	/// Besides turn rate, this also sets how fast InputX and the AI throttle are smoothed (steering
	/// * 0.4 * deltaTime per step).
	/// </summary>
	[Range(0, 300)]
	public float steering = 100;
	float initSteering = 300;
	float boostedAiSteering = 300;

	[Range(0, 100)]
	public float tireGrip = 100;

	[Range(0, 10)]
	public float wheelHangDistance = 1;
	public bool wheelTiltWithBody = true;
	public Vector3 suspensionLengths = new Vector3(0.4f, 0.0f, 0.4f);
	[Range(0, 100)]
	public float suspensionTension = 15;
	/// <summary>
	/// This is the wait between gear checks in EngineSoundCorutine. EngineSound sets it to 1.5 s at
	/// full throttle and 0.5 s otherwise.
	/// </summary>
	float gearShiftingTime = 1f;

	public float tireTrailWidth = 0.5f;
	public bool autoCorrectRot = true;
	public float InputX { get; set; }
	float InputY { get; set; }
	float XVel { get; set; }
	public float ZVel { get; set; }

	//is tirt on ground
	public bool LeftBackWheelOnGround { get; set; }
	public bool LeftFrontWheelOnGround { get; set; }
	public bool RightFrontWheelOnGround { get; set; }
	public bool RightBackWheelOnGround { get; set; }
	int TiresOnGround { get; set; }
	int FrontTiresOnGround { get; set; }
	int BackTiresOnGround { get; set; }

	public bool IsroofOnGround { get; set; }
	public float TimeInAir { get; set; }
	public float UnstableTime { get; set; }
	float timeStationary = 0;
	/// <summary>
	/// Steering adds frame time while the race runs and zeroes the value whenever a route point is
	/// reached. After more than 5 s without reaching one, the car is reset, but only if it has
	/// advanced since its last reset.
	/// </summary>
	public float TimeStationary
	{
		get { return timeStationary; }
		set
		{
			timeStationary = value;
			if (timeStationary > 5 && changedPosition)
			{
				ResetToLastPosition();
			}

		}
	}

	//things needed to adjust rotation
	Vector3 defaultCOG;
	float boundSize = 1f;
	float enginePitchStrenght = 0.5f;

	//Pickups
	bool shielded;
	/// <summary>
	/// Deactivating and then reactivating the shield object restarts it even if it was already
	/// showing. Freeze and Tesla hits are ignored while this is true.
	/// </summary>
	public bool Shielded
	{
		get { return shielded; }
		set
		{
			shielded = value;
			if (shielded)
			{
				shieldSoundSource.Play();
				Shield.SetActive(false);
				Shield.SetActive(true);
			}
		}
	}
	public bool Freezed { get; set; }
	public bool Electrocuted { get; set; }
	public bool SpeedBoostOn { get; set; }
	float SpeedBoostLife { get; set; }
	float SpeedBoostStrength { get; set; }

	PickUpType pickUpType;
	/// <summary>
	/// The player's manager is notified on every change, including the reset to None after a pickup
	/// is used.
	/// </summary>
	public PickUpType PickUpType
	{
		get { return pickUpType; }
		set
		{
			pickUpType = value;

			if (gManager && !Ai)
			{
				gManager.PickUpNotification(value);
			}
		}
	}

	VehicleController player;
	Transform TeslaEmitters;
	List<Lightning> teslaEmittersList;

	GameObject DropObjectFront, DropObjectBack;
	GameObject Shield;
	Rigidbody rbody;
	GameObject Physics;
	GameObject Chassis;
	GameObject Wheels;
	Wheel LeftBackWheel, RightBackWheel;
	GameObject DriveWheel;
	GameObject SkidParticle;
	[HideInInspector] public GameObject DetectorParent;
	Light[] BrakeLights;
	Light[] RearLights;
	TrailRenderer[] TrailRenderers;
	//Sound Efects
	CarsAudioManager audioManager;
	GameObject audioSystem;

	AudioSource[] audioSources;
	AudioSource skidSoundSource;
	AudioSource engineSoundSource;
	AudioSource boostSoundSource;
	AudioSource impactSoundSource;
	AudioSource shieldSoundSource;

	private float globalVolume = 0f;
	/// <summary>
	/// Requires audioSources, so it can only be set after InitAudioSystem.
	/// </summary>
	public float GlobalVolume
	{
		get { return globalVolume; }
		set
		{
			globalVolume = value;
			for (int i = 0; i < audioSources.Length; i++)
			{
				audioSources[i].volume = globalVolume;
			}
		}
	}

	#endregion

	#region UnityMethods
	/// <summary>
	/// Every part is located by exact child name under transform.root or Body; a missing child
	/// makes the following .gameObject or GetComponent access throw. The engine coroutine starts
	/// here, and its first wait gives InitAudioSystem time to create the engine source.
	/// </summary>
	void Init()
	{
		RaceStarted = false;

		pointsController = FindObjectOfType<PointsController>();
		gManager = FindObjectOfType<CarsGameManager>();
		generator = FindObjectOfType<Generator>();

		Body = transform.root.FindChild("Body").gameObject;
		MyCamera = transform.root.FindChild("Camera").gameObject;
		motionBlur = MyCamera.GetComponent<MotionBlur>();

		Physics = transform.root.FindChild("Physics").gameObject;
		Chassis = transform.root.FindChild("Chassis").gameObject;
		Wheels = transform.root.FindChild("Wheels").gameObject;

		BrakeLights = Body.transform.FindChild("BrakeLights").transform.GetComponentsInChildren<Light>();
		RearLights = Body.transform.FindChild("RearLights").transform.GetComponentsInChildren<Light>();
		TrailRenderers = Body.transform.FindChild("RearLights").transform.GetComponentsInChildren<TrailRenderer>();

		DriveWheel = Body.transform.FindChild("DriveWheel").GetChild(0).gameObject;
		TeslaEmitters = Body.transform.FindChild("TeslaEmitters").transform;
		DetectorParent = Body.transform.FindChild("DetectorParent").gameObject;
		Shield = Body.transform.FindChild("Shield").gameObject;
		DropObjectFront = Body.transform.FindChild("DropObjectFront").gameObject;
		DropObjectBack = Body.transform.FindChild("DropObjectBack").gameObject;

		SkidParticle = Wheels.transform.FindChild("SkidParticle").gameObject;
		LeftBackWheel = Physics.transform.FindChild("LeftBackWheel").GetComponent<Wheel>();
		RightBackWheel = Physics.transform.FindChild("RightBackWheel").GetComponent<Wheel>();
		rbody = Physics.GetComponent<Rigidbody>();
		InputY = InputX = ZVel = XVel = 0;
		// This is a global physics setting shared by every car, not a per-vehicle value.
		UnityEngine.Physics.defaultContactOffset = 0.001f;

		StartCoroutine("EngineSoundCorutine");

	}

	/// <summary>
	/// Needs gManager and Body from Init, so it must run after it. The engine clip is picked at
	/// random per car. GetComponents collects every source on the AudioSystem object, so they all
	/// receive the same distance, 3D blend and volume.
	/// </summary>
	void InitAudioSystem()
	{
		if (!audioManager)
		{
			audioManager = gManager.transform.GetComponent<CarsAudioManager>();
		}

		audioSystem = Body.transform.FindChild("AudioSystem").gameObject;
		engineSoundSource = audioSystem.AddComponent<AudioSource>();
		engineSoundSource.pitch = 0.4f;
		engineSoundSource.clip = audioManager.engineClips[Random.Range(0, audioManager.engineClips.Length)];
		engineSoundSource.loop = true;
		engineSoundSource.Play();

		skidSoundSource = audioSystem.AddComponent<AudioSource>();
		skidSoundSource.clip = audioManager.skidClip;
		skidSoundSource.loop = true;
		impactSoundSource = audioSystem.AddComponent<AudioSource>();
		impactSoundSource.playOnAwake = false;
		shieldSoundSource = audioSystem.AddComponent<AudioSource>();
		shieldSoundSource.clip = audioManager.shieldClip;
		shieldSoundSource.playOnAwake = false;
		boostSoundSource = audioSystem.AddComponent<AudioSource>();
		boostSoundSource.playOnAwake = false;

		audioSources = audioSystem.GetComponents<AudioSource>();
		for (int i = 0; i < audioSources.Length; i++)
		{
			audioSources[i].minDistance = 5;
			audioSources[i].spatialBlend = 1;
		}

		GlobalVolume = audioManager.EffectsVolume;
	}

	/// <summary>
	/// For None or any unlisted type the clip is left unchanged, so the previously set clip plays
	/// again.
	/// </summary>
	public void PlayBoostSound(PickUpType soundType)
	{
		switch (soundType)
		{
			case PickUpType.SpeedBoost:
				boostSoundSource.clip = audioManager.speedBoostClip;
				break;
			case PickUpType.OilSlip:
				boostSoundSource.clip = audioManager.oilClip;
				break;
			case PickUpType.Tesla:
				boostSoundSource.clip = audioManager.teslaClip;
				break;
			case PickUpType.Freeze:
				boostSoundSource.clip = audioManager.freezeClip;
				break;
			case PickUpType.Missile:
				boostSoundSource.clip = audioManager.missileClip;
				break;
			default:
				break;
		}
		boostSoundSource.Play();
	}

	/// <summary>
	/// Impacts stay silent while the car is frozen.
	/// </summary>
	public void PlayImpact()
	{
		if (Freezed)
		{
			return;
		}
		int random = Random.Range(0, audioManager.impactClips.Length);
		impactSoundSource.clip = audioManager.impactClips[random];
		impactSoundSource.Play();
	}


	/// <summary>
	/// The order matters: InitAudioSystem needs gManager and Body from Init, and GenerateRoute
	/// needs pointsController.
	/// </summary>
	void Awake()
	{
		Init();
		InitAudioSystem();
		GenerateRoute();
	}

	void Update()
	{
		CheckVehicleStability();
		CheckSpeedBoost();
	}

	#endregion

	#region CalculatingMovement

	/// <summary>
	/// Steering runs first so the input it sets can then be overridden by the boost and race-state
	/// rules below, before any force is applied.
	/// </summary>
	void FixedUpdate()
	{
		Steering();

		if (SpeedBoostOn)
		{
			// Worked example: at 300 hp the boost strength is about 2.67, so throttle becomes
			// about 3.67, far above the normal maximum of 1.
			InputY = 1 + SpeedBoostStrength;
			EmitBlurEffect(true);
		}

		XVel = Physics.transform.InverseTransformDirection(rbody.velocity).x;
		ZVel = Physics.transform.InverseTransformDirection(rbody.velocity).z;

		//emit trail renderers when speed is high
		if (!SpeedBoostOn)
		{
			EmitSpeedTrails();
		}



		SkidAudio();

		//controls
		if (!RaceStarted)
		{
			// Before the start the car cannot drive. After finishing it keeps driving at full
			// throttle.
			InputY = 0;
			if (Finished)
			{

				InputY = 1;
			}
		}


		EngineSound();

		//accelerate/decelerate
		if (InputY > 0)
		{
			// Forward drive needs a grounded front wheel or less than 0.6 s in the air. Braking
			// and reversing need a grounded back wheel.
			if (FrontTiresOnGround > 0 || TimeInAir < 0.6f)
			{
				rbody.AddForce(InputY * Physics.transform.forward * (((horsepower) * 400f) * Time.deltaTime));
			}
		}
		else
		{
			if (BackTiresOnGround > 0)
			{
				rbody.AddForce(InputY * Physics.transform.forward * (((horsepower) * 400f) * Time.deltaTime));
			}

		}


		//Lights
		Lights();

		//apply tire grip
		if (TiresOnGround > 0 || TimeInAir < 0.3f)
		{
			// The first force opposes sideways sliding in proportion to tireGrip. The second
			// presses the car down in proportion to forward speed.
			rbody.AddForce(Physics.transform.right * XVel * -(((tireGrip) * 180f) * Time.deltaTime));
			rbody.AddForce(Physics.transform.up * (Mathf.Abs(ZVel) * -5000f) * Time.deltaTime);


		}
		else if (TimeInAir > 0.3f)
		{
			// After 0.3 s airborne, an extra force of twice the car's weight adds to normal
			// gravity, pulling it down faster.
			rbody.AddForce(UnityEngine.Physics.gravity * rbody.mass * 2);
		}
		//rotate body accordingly
		float rotValue = (InputX * Time.deltaTime) * (steering);
		// Yaw per step is capped at 0.2 * |ZVel|, so a stopped car cannot turn; at ZVel 10 the cap
		// is 2 degrees before the multiplier.
		if (rotValue > Mathf.Abs(ZVel * 0.2f))
		{
			rotValue = Mathf.Abs(ZVel * 0.2f);
		}
		else if (rotValue < Mathf.Abs(ZVel * 0.2f) * -1)
		{
			rotValue = Mathf.Abs(ZVel * 0.2f) * -1;
		}

		// When moving backwards, steering is mirrored so the car turns as a reversing car would.
		if (ZVel < 0)
		{
			rotValue *= -1;
		}

		// Physics yaw spin is cancelled so heading changes only through the explicit Rotate below.
		rbody.angularVelocity = new Vector3(rbody.angularVelocity.x, 0, rbody.angularVelocity.z);

		if (TimeInAir > 0)
		{
			Physics.transform.Rotate(0, rotValue * 1.5f, 0);
		}
		else
		{
			Physics.transform.Rotate(0, rotValue * 2f, 0);
		}

		//Rotate and postion body

		float rotStrenght = (0.1f + (rbody.velocity.magnitude * 0.02f));
		// The follow factor grows with speed; at 20 m/s it is 0.1 + 0.4 = 0.5, so the Body lags
		// less when fast.
		Body.transform.position = Vector3.Slerp(Body.transform.position, Physics.transform.position, rotStrenght);
		Body.transform.rotation = Quaternion.Slerp(Body.transform.rotation, Physics.transform.rotation, 0.2f);





	}
	/// <summary>
	/// Runs after physics and body interpolation, so the wheels take the Body's final pose for the
	/// frame.
	/// </summary>
	void LateUpdate()
	{
		Wheels.transform.position = Body.transform.position;
		Wheels.transform.rotation = (wheelTiltWithBody) ? (Body.transform.rotation) : Body.transform.rotation;
	}

	/// <summary>
	/// Full left input (-1) gives a local x rotation of 33 degrees.
	/// </summary>
	public void RotateDriveWheel()
	{
		DriveWheel.transform.localRotation = Quaternion.Euler(-InputX * 33, DriveWheel.transform.localRotation.y, DriveWheel.transform.localRotation.z);
	}


	/// <summary>
	/// The target is expressed in Body space at Body height, so targetToAim.x is the normalized
	/// sideways direction to the current route point. The AI steers toward it, while the player's
	/// steering comes from input axes; both then share the route-point progression below.
	/// </summary>
	void Steering()
	{
		if (PointsList.Count <= 0)
		{
			return;
		}
		Vector3 targetToAim = Body.transform.InverseTransformPoint(PointsList[AtPoint].x, Body.transform.position.y, PointsList[AtPoint].z).normalized;

		//Calculate Input X

		if (Ai)
		{
			if (!Electrocuted && !Freezed && !SpeedBoostOn)
			{
				CheckPlayerPosition();
			}

			InputX = Mathf.SmoothStep(InputX, targetToAim.x, steering * 0.4f * Time.deltaTime);
			// The AI takes its throttle goal from the corner it is heading to: 1 for Accelerate,
			// 0.7 for Slow, 0 for Stop.
			driveingState = pointsController.corners[AtPoint].initialDriveingState;

			switch (driveingState)
			{
				case DriveingState.None:
					break;
				case DriveingState.Accelerate:
					InputY = Mathf.SmoothStep(InputY, 1f, steering * 0.4f * Time.deltaTime);
					break;
				case DriveingState.Slow:
					InputY = Mathf.SmoothStep(InputY, 0.7f, steering * 0.4f * Time.deltaTime);
					break;
				case DriveingState.Stop:
					InputY = Mathf.SmoothStep(InputY, 0, steering * 0.4f * Time.deltaTime);
					break;
				default:
					break;
			}


		}
		else
		{
			if (Gyroscope)
			{
				// In tilt mode, steering follows the device's sideways acceleration.
				InputX = Mathf.SmoothStep(InputX, Input.acceleration.x, steering * 0.4f * Time.deltaTime);
				InputY = CrossPlatformInputManager.GetAxis("Vertical");
			}
			else
			{
				InputX = Mathf.SmoothStep(InputX, CrossPlatformInputManager.GetAxis("Horizontal"), steering * 0.4f * Time.deltaTime);
				InputY = CrossPlatformInputManager.GetAxis("Vertical");
			}

		}

		if (RaceStarted && !Freezed && !Electrocuted)
		{
			TimeStationary += Time.deltaTime;
		}



		//Find if vehicles is at target position
		distanceTarget = Vector3.Distance(Body.transform.position, PointsList[AtPoint]);
		// A point counts as reached within 15 units of the car.
		if (distanceTarget < 15)
		{
			if (PointsList.Count - 1 > AtPoint)
			{
				AtPoint++;
				if (!Ai)
				{

					// The player's car switches the checkpoint of both the point just left and the
					// new target.
					pointsController.corners[AtPoint - 1].TurnOnCheckPoint();
					pointsController.corners[AtPoint].TurnOnCheckPoint();

				}
			}
			else
			{
				AtPoint = 0;
				if (!Ai)
				{
					pointsController.corners[pointsController.corners.Count - 1].TurnOnCheckPoint();
					pointsController.corners[AtPoint].TurnOnCheckPoint();
				}


				// Laps count every wrap, even before the start, but finishing is only checked
				// while the race runs.
				laps++;
				if (RaceStarted && laps == Constants.LAPSCOUNT)
				{
					//Finish The race;
					Debug.Log(gameObject.name + " " + PositionOnLB);
					RaceStarted = false;
					Finished = true;
				}
			}
			TimeStationary = 0;
		}

	}

	/// <summary>
	/// Acts only when the race runs and the car is past the first point. It moves the root to the
	/// previous route point, zeroes the child offsets so all parts coincide, takes the current
	/// corner's rotation and stops all motion. Clearing changedPosition means the next reset waits
	/// until another point is reached.
	/// </summary>
	public void ResetToLastPosition()
	{
		if (AtPoint > 0 && RaceStarted)
		{
			InputY = 0;
			TimeStationary = 0;
			transform.localPosition = (AtPoint > 0) ? PointsList[AtPoint - 1] : PointsList[AtPoint];
			Physics.transform.localPosition = Chassis.transform.localPosition = Body.transform.localPosition = Vector3.zero;
			Physics.transform.localRotation = Chassis.transform.localRotation = Body.transform.localRotation = pointsController.corners[AtPoint].transform.localRotation;
			rbody.velocity = rbody.angularVelocity = Vector3.zero;
			changedPosition = false;
		}
	}

	/// <summary>
	/// Counts the grounded-wheel flags, which are set elsewhere. With four wheels down TimeInAir is
	/// 0. With one to three down it ends each frame at one frame time. With none it grows by two
	/// frame times per call, so the 0.3 s threshold is reached after about 0.15 s.
	/// </summary>
	void CheckVehicleStability()
	{
		TiresOnGround = 0;
		FrontTiresOnGround = 0;
		BackTiresOnGround = 0;
		if (LeftBackWheelOnGround)
		{
			TiresOnGround++;
			BackTiresOnGround++;
			TimeInAir = 0;
		}

		if (LeftFrontWheelOnGround)
		{
			TiresOnGround++;
			FrontTiresOnGround++;
			TimeInAir = 0;
		}

		if (RightBackWheelOnGround)
		{
			TiresOnGround++;
			BackTiresOnGround++;
			TimeInAir = 0;
		}

		if (RightFrontWheelOnGround)
		{
			TiresOnGround++;
			FrontTiresOnGround++;
			TimeInAir = 0;
		}
		if (TiresOnGround <= 0)
		{
			TimeInAir += Time.deltaTime;
		}

		if (TiresOnGround >= 4)
		{
			TimeInAir = 0;
		}
		else
		{
			TimeInAir += Time.deltaTime;
		}

		//Check is car roof on ground 
		Vector3 dirToRay = Physics.transform.TransformDirection(Vector3.up);
		IsroofOnGround = false;
		// The ray goes 5 units along the car's up axis; more than two hits counts as the roof
		// lying on the ground.
		RaycastHit[] hits = UnityEngine.Physics.RaycastAll(Physics.transform.position, dirToRay, 5);
		if (hits.Length > 2)
		{
			IsroofOnGround = true;
		}

	}

	/// <summary>
	/// Creates one point per corner, shifted randomly by up to 3 units along world z, so cars do
	/// not share one exact line. A reused list is cleared first.
	/// </summary>
	void GenerateRoute()
	{
		if (PointsList == null)
		{
			PointsList = new List<Vector3>();
		}
		if (PointsList.Count > 0)
		{
			PointsList.Clear();
		}

		for (int i = 0; i < pointsController.corners.Count; i++)
		{
			Vector3 tmpPos = new Vector3(pointsController.corners[i].transform.position.x, pointsController.corners[i].transform.position.y, pointsController.corners[i].transform.position.z + (Random.Range(-3f, 3f)));
			PointsList.Add(tmpPos);
		}
	}

	/// <summary>
	/// Boosts the AI when it is more than one point behind the player on the same lap. For example,
	/// AI at 3 and player at 5 is boosted (4 &lt; 5), but player at 4 is not.
	/// </summary>
	void CheckPlayerPosition()
	{
		if (!player)
		{
			player = generator.Player;
		}
		horsepower = (AtPoint + 1 < player.AtPoint && laps == player.laps) ? boostedAiHorsePower : initHorsePower;
		steering = (AtPoint + 1 < player.AtPoint && laps == player.laps) ? boostedAiSteering : initSteering;
	}

	/// <summary>
	/// Reversing means pushing back while already moving back. Light intensity is clamp(-InputY*2,
	/// 0, 1), so input -0.3 gives 0.6 and forward input gives 0. While reversing, the brake lights
	/// keep their last value.
	/// </summary>
	void Lights()
	{
		//reversing lights
		Reversing = InputY < 0 && ZVel < 0 ? true : false;
		float lightsInten = Mathf.Clamp(-InputY * 2, 0, 1);
		if (Reversing)

		{

			for (int i = 0; i < RearLights.Length; i++)
			{
				RearLights[i].intensity = lightsInten;
			}
		}
		else
		{
			for (int i = 0; i < BrakeLights.Length; i++)
			{
				BrakeLights[i].intensity = lightsInten;
			}

			for (int i = 0; i < RearLights.Length; i++)
			{
				RearLights[i].intensity = 0;
			}

		}
	}

	/// <summary>
	/// Sideways speed above 10 starts the skid loop and particles at full volume. Otherwise the
	/// volume fades by one per second and everything stops once it reaches 0.
	/// </summary>
	public void SkidAudio()
	{
		if (!skidSoundSource)
		{
			return;
		}

		if (XVel > 10)
		{
			if (skidSoundSource.volume < GlobalVolume)
			{
				skidSoundSource.volume = GlobalVolume;
			}


			if (!skidSoundSource.isPlaying)
			{
				skidSoundSource.Play();
				SkidParticle.SetActive(true);
			}

		}
		else
		{
			skidSoundSource.volume -= Time.deltaTime;
			if (skidSoundSource.volume == 0)
			{
				skidSoundSource.Stop();
				SkidParticle.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The target pitch is InputY + 0.5 going forward (1.5 at full throttle) and 0.7 in reverse.
	/// Each step the pitch moves a deltaTime fraction of the way toward it.
	/// </summary>
	void EngineSound()
	{
		if (!engineSoundSource)
		{
			return;
		}

		if (InputY >= 0)
		{
			enginePitchStrenght = InputY + 0.5f;
		}
		else if (InputY < 0) { enginePitchStrenght = 0.7f; }
		if (InputY >= 1)
		{
			gearShiftingTime = 1.5f;
		}
		else if (InputY < 1)
		{
			gearShiftingTime = 0.5f;
		}


		engineSoundSource.pitch = Mathf.Lerp(engineSoundSource.pitch, enginePitchStrenght, Time.deltaTime);
	}

	/// <summary>
	/// Every gearShiftingTime seconds the car shifts up when the target pitch exceeds 1 (throttle
	/// above 0.5) and down otherwise, within gears 0 to 5.
	/// </summary>
	IEnumerator EngineSoundCorutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(gearShiftingTime);
			if (enginePitchStrenght > 1f)
			{
				if (Gear < 5)
				{
					Gear++;
				}
			}
			else if (Gear > 0)
			{
				Gear--;
			}




		}
	}

#endregion

	#region PickUps

	/// <summary>
	/// Common methdo that is called from button input.
	/// </summary>
	public void UseBoost()
	{
		// The sound plays before dispatch, so with no pickup held the last clip replays. AI
		// pickups fired through the opponent setters skip this sound.
		PlayBoostSound(PickUpType);
		switch (PickUpType)
		{
			case PickUpType.SpeedBoost:
				{
					SpeedBoost();
					break;
				}
			case PickUpType.OilSlip:
				{
					DropOil();
					break;
				}
			case PickUpType.Tesla:
				{
					ActivateTesla();
					break;
				}
			case PickUpType.Freeze:
				{
					FireFreezeCube();
					break;
				}
			case PickUpType.Missile:
				{
					FireMissile();
					break;
				}
			default:
				break;
		}
	}

	/// <summary>
	/// The boost runs at full strength for 0.8 s, then its strength falls by 10 per second; 2.67
	/// takes about 0.27 s. After that, the blur ends and the wheel trails fire again.
	/// </summary>
	void CheckSpeedBoost()
	{
		//Because I cant use fixed update
		if (Input.GetKeyDown(KeyCode.Space) && !Ai)
		{
			UseBoost();
		}


		if (!SpeedBoostOn)
		{
			return;
		}
		if (SpeedBoostLife > 0)
		{
			SpeedBoostLife -= Time.deltaTime;
		}
		else if (SpeedBoostStrength > 0)
		{
			SpeedBoostStrength -= Time.deltaTime * 10;
		}
		else
		{
			SpeedBoostOn = false;
			EmitBlurEffect(false);
			LeftBackWheel.FireTrail();
			RightBackWheel.FireTrail();
		}

	}

	/// <summary>
	/// Strength is 800 divided by horsepower, so weaker cars get a bigger multiplier: 300 hp gives
	/// 2.67, and 800 hp gives 1.
	/// </summary>
	public void SpeedBoost()
	{
		SpeedBoostOn = true;
		SpeedBoostLife = 0.8f;
		SpeedBoostStrength = (800f / horsepower);
		LeftBackWheel.FireTrail();
		RightBackWheel.FireTrail();
		PickUpType = PickUpType.None;
	}

	public void DropOil()
	{
		// The object comes from the generator and is placed at the rear drop point before it is
		// activated.
		GameObject oil = generator.GetOilSlipGameObject();
		oil.transform.position = DropObjectBack.transform.position;
		oil.transform.rotation = DropObjectBack.transform.rotation;
		oil.SetActive(true);
		PickUpType = PickUpType.None;
	}

	/// <summary>
	/// Trails show at forward speed of 30 or more. FixedUpdate skips this while boosting, so the
	/// trails keep their last state then.
	/// </summary>
	public void EmitSpeedTrails()
	{
		bool emit = false;
		if (ZVel >= 30)
		{
			emit = true;
		}

		foreach (var tr in TrailRenderers)
		{
			tr.enabled = emit;
		}
	}

	void EmitBlurEffect(bool emit)
	{
		motionBlur.enabled = emit;
	}

	public void HitedOilSlip()
	{
		StartCoroutine("OilSlip");
	}

	/// <summary>
	/// Grip returns to 100 after five seconds, not to the value it had before.
	/// </summary>
	IEnumerator OilSlip()
	{
		tireGrip = 0;
		yield return new WaitForSeconds(5f);
		tireGrip = 100;
	}

	/// <summary>
	/// Ignored while shielded. While Freezed is set, the stationary timer, impact sounds and the AI
	/// position check are all paused.
	/// </summary>
	public void HitedFreezeCube()
	{
		if (Shielded)
		{
			return;
		}
		Freezed = true;
		StartCoroutine("Freeze");
		boostSoundSource.clip = audioManager.freezeingClip;
		boostSoundSource.Play();
	}

	IEnumerator Freeze()
	{
		// A kinematic rigidbody stops reacting to the forces FixedUpdate adds for the five
		// seconds.
		rbody.isKinematic = true;
		yield return new WaitForSeconds(5f);
		rbody.isKinematic = false;
		Freezed = false;
	}

	public void FireFreezeCube()
	{
		GameObject cube = generator.GetFreezeGameObject();
		cube.transform.position = DropObjectBack.transform.position;
		cube.transform.rotation = DropObjectBack.transform.rotation;
		cube.SetActive(true);
		PickUpType = PickUpType.None;
	}

	/// <summary>
	/// Creates one inactive emitter per other car (player count minus one). It must run before
	/// ActivateTesla, which reads this list.
	/// </summary>
	public void SetupTeslaEmitters()
	{
		teslaEmittersList = new List<Lightning>();
		for (int i = 0; i < generator.PlayersList.Count - 1; i++)
		{
			GameObject em = (GameObject)Instantiate(generator.TeslaEmitter, TeslaEmitters.position, TeslaEmitters.rotation);
			em.transform.SetParent(TeslaEmitters);
			teslaEmittersList.Add(em.GetComponent<Lightning>());
			em.SetActive(false);

		}
	}
	/// <summary>
	/// Every other car within 15 units gets a free emitter aimed at its chassis and is electrocuted
	/// unless it already is. All emitters switch off after 2 seconds.
	/// </summary>
	public void ActivateTesla()
	{
		for (int i = 0; i < generator.PlayersList.Count; i++)
		{
			VehicleController player = generator.PlayersList[i];
			if (player != this)
			{
				float distance = Vector3.Distance(Body.transform.position, player.Body.transform.position);
				if (distance < 15)
				{
					for (int p = 0; p < teslaEmittersList.Count; p++)
					{
						if (!teslaEmittersList[p].gameObject.activeSelf)
						{
							teslaEmittersList[p].target = player.Chassis.transform;
							teslaEmittersList[p].gameObject.SetActive(true);
							break;
						}
					}
					if (!player.Electrocuted)
					{
						player.HitedByTesla();
					}
				}
			}
		}
		PickUpType = PickUpType.None;
		Invoke("DisableTeslaEmitters", 2);
	}

	public void DisableTeslaEmitters()
	{
		for (int i = 0; i < teslaEmittersList.Count; i++)
		{
			teslaEmittersList[i].target = null;
			teslaEmittersList[i].gameObject.SetActive(false);

		}
	}

	public void HitedByTesla()
	{
		if (Shielded)
		{
			return;
		}
		Electrocuted = true;
		StartCoroutine("Electrocute");
	}

	/// <summary>
	/// While Electrocuted is set, Steering skips CheckPlayerPosition, so an AI car cannot overwrite
	/// the reduced horsepower. The saved value is restored afterwards.
	/// </summary>
	IEnumerator Electrocute()
	{
		float tempHorsePower = horsepower;
		horsepower = 100;
		yield return new WaitForSeconds(5f);
		horsepower = tempHorsePower;

		Electrocuted = false;
	}

	/// <summary>
	/// Only plays the explosion sound here.
	/// </summary>
	public void HitedMissile()
	{
		boostSoundSource.clip = audioManager.explosionClip;
		boostSoundSource.Play();
	}

	public void FireMissile()
	{
		// Missiles launch from the front drop point, unlike oil and freeze cubes, which use the
		// rear one.
		GameObject missile = generator.GetMissileGameObject();
		missile.transform.position = DropObjectFront.transform.position;
		missile.transform.rotation = DropObjectFront.transform.rotation;
		missile.SetActive(true);
		PickUpType = PickUpType.None;
	}

	#endregion
}
