/*
 * Drives one character as a bodyguard: it switches weapons, fires each gun type, picks walk, idle
 * and death clips, and runs an AI loop built from the Chase, Shoot and Wait states on a
 * NavMeshAgent. It is set up through StartFromCharConnector or SetAnimsOnAvatar. Both store the
 * CharConnector, mark the component initialized and call Initialize, which takes gManager and
 * hDamage from the connector and subscribes to game events. Only SetAnimsOnAvatar assigns the
 * Animation that every clip call uses, so it must run before anything animates, and Start must
 * find the BombPool before ParticleShoot throws anything. Each frame, Update runs the first-person
 * animation path, the remote-copy animation path or the AI state machine. These paths share
 * Player, destinationPoint, state, inAnimation and attackTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BodyGuard : MonoBehaviour , IAnimConnector
{
	public Slate.BezierPath[] allCurves;
	public int curveActive = 0;
	/// <summary>
	/// Update returns at once while this is bodyguardIdle. Update treats the other three values the
	/// same way.
	/// </summary>
	public Behaviour bodyguardState;

	public enum Behaviour
	{
		bodyguardIdle,
		bodyguardPatrol,
		bodyguardTalk,
		bodyguardFight,
	}

	/// <summary>
	/// Chase moves the agent and decides when to attack. Shoot attacks from the current spot. Wait
	/// does nothing in Update until some other code sets a new state, for example the
	/// ChangeWeaponToKnifeDelay invoke.
	/// </summary>
	private enum State
	{
		Chase,
		Shoot,
		Wait,
	}

	/// <summary>
	/// HitByMelee writes this from the ray hit and compares it with maxDistance, so a melee hit
	/// lands only closer than 2 units, even when attackToDealDmg lets the ray reach further.
	/// </summary>
	private float distance = 0;

	float maxDistance = 2f;
	private bool jumping;

	/// <summary>
	/// Initialize sets this to Wait for AI copies owned elsewhere and to Chase for owned AI. After
	/// that, Update, the invoked weapon-change helpers, SniperColides and RespawnPlayer move it
	/// between values.
	/// </summary>
	private State state;
		
	/// <summary>
	/// Assigned only in SetAnimsOnAvatar, from the avatar object rather than this GameObject, and
	/// used by every Play and CrossFade here.
	/// </summary>
	private Animation anim;
	private Animation animWeapon;
	private GameManager gManager;

	private string weaponName;
	/// <summary>
	/// In the RocketLauncher branch of Shoot this holds the rocket about to be fired and is set
	/// back to null after each launch.
	/// </summary>
	public GameObject weaponGameObject;

	/// <summary>
	/// Built lazily by Shoot. Index 0 is the Thunderbolt found on the weapon muzzle, and more
	/// entries are cloned from it until there is one per enemy in reach. The list only grows.
	/// </summary>
	private List<Thunderbolt> tesla;
	private List<Thunderbolt> lightning;

	private GameObject rocketPrefab;
	/// <summary>
	/// Pool of ten grenades for the GrenadeLauncher. Shoot builds it only while the array is empty,
	/// so a non-empty array set in the inspector is used as it is.
	/// </summary>
	public GameObject[] rocket;
	/// <summary>
	/// Grenade muzzle transform, assigned only when the grenade pool is built.
	/// </summary>
	private Transform roketTransform;

	/// <summary>
	/// Die sets this and IAmOtherAndNotDead clears it 3.5 s later. While it is set, remote non-AI
	/// copies skip ReturnToRunOthers, so no walk or idle clip replaces the death clip.
	/// </summary>
	private bool iAmOtherAndDead = false;
	/// <summary>
	/// Loop condition of CheckIfPlayerInMyWay. The coroutine clears it after one 0.2 s wait, so one
	/// start normally means one check.
	/// </summary>
	private bool isEnemyInWay = false;
	/// <summary>
	/// Set while AIShootOnEnemy is turning toward a sniper target. ChangeSniperTarget picks no new
	/// target while it is set.
	/// </summary>
	private bool inRotation = false;
	private bool destinationRun = false;
	/// <summary>
	/// The last NavMesh target. Update compares the distance to it with 1.2 units to decide when a
	/// new point is needed.
	/// </summary>
	private Vector3 destinationPoint;
	public bool destroyed = false;

	/// <summary>
	/// Clip names for the first-person path. By index: 0 walk, 1 walk with gun, 2 reload, 3 knife
	/// hit, 4 static, 5 shoot, 6 gun shoot, 7 static with gun, 8 elemental hit.
	/// </summary>
	string[] animName = new string[] {"Walk", "WalkGun", "Reload", "HitKnife", "Static", "Shoot", "ShootGun", "StaticGun", "HitElemental", "DropBomb", "HitElementalTesla"};
	/// <summary>
	/// Clip names for AI and remote copies. Several names repeat, at 0, 4 and 8 and at 3, 5 and 7,
	/// so different gun types share clips. Index 16 is the knife hit, 17 to 20 are shooting while
	/// running or standing, and 21 is the particle hit used by throwables.
	/// </summary>
	string[] animNameOther = new string[] { "Run Onehanded", "Run Twohanded", "Death Onehanded", "Death Twohanded", "Run Onehanded", "Death Twohanded", "Run Twohanded", "Death Twohanded", "Run Onehanded",  "Death Onehanded", "Idle Avatar", "Idle Onehanded", "Idle Twohanded", "Idle Twohanded", "Idle Twohanded", "Idle Onehanded", "HitKnife", "Shoot OneHanded", "Shoot TwoHanded", "Shoot StaticOneHanded", "Shoot StaticTwoHanded", "HitKnifeParticle" };

	/// <summary>
	/// Shared by ShootAIAnimation and ReturnToRunOthers. Whichever runs first in a frame updates
	/// it, so the other sees little or no movement that frame.
	/// </summary>
	private Vector3 oldPos = Vector3.zero;
	/// <summary>
	/// Stores the frame in which ReturnToRunOthers last ran. Update and Chase can both call it in
	/// one frame, and only the first call does any work.
	/// </summary>
	private int lastRunOthersFrame = -1;
	private Vector3 lastPos = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;

	/// <summary>
	/// Reads and writes the same field as the public player, so code that uses either name sees the
	/// same target.
	/// </summary>
	public Transform Player
	{
		get{ return player;}
		set{ player = value; }
	}


	private GameObject bulletPrefab;

	private GameObject sparcleEffect;
	private GameObject bulletSpawn;

	private HealthAndDamage hDamage;
	private CharacterMotorCS charMotor;

	private NavMeshAgent agent;

	/// <summary>
	/// Shared result of DidIHitEnemy, ShootRay and AIShootOnEnemy. HitByMelee and ParticleShoot
	/// declare their own local hit instead.
	/// </summary>
	private RaycastHit hit; 

	/// <summary>
	/// These defaults hold until SetParams runs for an AI. SetParams rewrites them per
	/// Constants.DIFICULTY and gun type and leaves them unchanged for combinations it does not
	/// list.
	/// </summary>
	float lookAtDistance = 25f;
	/// <summary>
	/// While the AI is in Chase with a target, Update sets this to 100 every frame, which overrides
	/// any value SetParams gave it.
	/// </summary>
	float chaseRange = 8f;
	float moveSpeed = 8f;
	float damping = 2f;
	float attackFromMelee = 2f;
	float attackFromRange = 15f;

	/// <summary>
	/// Cooldown for the default branch of Attack. Being an int, it adds whole seconds to Time.time.
	/// </summary>
	int meleeAttackRepeatTime = 1;
	float rangeAttackRepeatTime = 1f;
	/// <summary>
	/// Used as the length of the ray in HitByMelee, ShootRay and AIShootOnEnemy. The damage itself
	/// comes from GunSelected.Damage.
	/// </summary>
	public float attackToDealDmg = 3f;

	float lookSmoother = 3f;

	public Transform player;
	/// <summary>
	/// While this is true, Update's Chase branch skips moving and attacking. Attack sets it and
	/// clears it again before returning, and the DoAnimation and ShootAI coroutines clear it once
	/// more when they end.
	/// </summary>
	private bool inAnimation = false;

	private int locationCounter = 0;

	/// <summary>
	/// Distance to Player, refreshed each frame by Update for owned AI. Attack, ReturnToRunOthers
	/// and CheckIfPlayerInMyWay read it.
	/// </summary>
	public float distancePlayer = 0;

	/// <summary>
	/// The earliest Time.time at which Attack may fire again. Initialize seeds it with
	/// Time.deltaTime, so the first attack is allowed almost at once.
	/// </summary>
	private float attackTime;

	float distanceToDestination;
	float v;
	float h;
	private float lookWeight;
	private Transform targetHeadLooking;

	private CharConnector connector;
	/// <summary>
	/// Update does nothing until StartFromCharConnector or SetAnimsOnAvatar sets this.
	/// </summary>
	private bool initialized = false;
	/// <summary>
	/// ThunderSword gate in Attack. ShootControllerForTesla sets it back to true after its two
	/// waits.
	/// </summary>
	private bool canShootForTesla = true;

	private BombPool allBombs;
	/// <summary>
	/// Material index shared by the egg in the hand and the egg thrown. ParticleShoot rolls a new
	/// one after each throw.
	/// </summary>
	private int EggRandomSkinIndex;
	private static Dictionary<string, int> tx = null;
	private static Dictionary<string, int> ty = null;
	private static Dictionary<string, int> tz = null;
	/// <summary>
	/// Cooldown in seconds for StaffShooting and Dynamite in Attack.
	/// </summary>
	private float rangeElementalAttackRepeatTime = 2.2f;

	/// <summary>
	/// Sets the connector before calling Initialize but leaves anim untouched, so clip calls need
	/// SetAnimsOnAvatar as well.
	/// </summary>
	public void StartFromCharConnector(CharConnector cCon)
	{
		initialized = true;
		connector = cCon;
		Initialize ();
	}

	// Use this for initialization
	void Start () 
	{
		// ParticleShoot gets and launches every throwable through this pool.
		allBombs = FindObjectOfType<BombPool> ();
	}

	/// <summary>
	/// Of the handled events, only Reload does anything: it plays the first-person reload clip.
	/// </summary>
	void AnimationEvent(AnimEnumSurvival animEnum)
	{

		switch (animEnum) {
		case AnimEnumSurvival.Shoot:
			break;
		case AnimEnumSurvival.Reload:
			anim.Play(animName[2]);
			break;
		case AnimEnumSurvival.walk:
			break;
		case AnimEnumSurvival.idle:
			break;
		}
	}

	/// <summary>
	/// Wires the component to its connector and to game events. It decides whether this copy drives
	/// a NavMeshAgent and gives AI a default target.
	/// </summary>
	private void Initialize()
	{
		// If no connector has been given, it falls back to the CharConnector on this GameObject.
		if (connector == null) 
		{
			connector = GetComponent<CharConnector>();
		}
		agent = GetComponent<NavMeshAgent> ();
		gManager = connector.gManager;
		hDamage = connector.hDamage;

		// Subscribing and then checking IsGameFinished means a character that appears after the
		// end still stops at once.
		gManager.onGameIsFinished += StartStopMe;
		if (gManager.IsGameFinished) 
		{
			StartStopMe (true);
		}

		// For non-AI characters the rocket prefab is loaded only when the connector reports
		// isMine.
		if (!connector.isAI) 
		{
			Debug.Log("NE SME DA UDJE OVDE!!!!");
			if (connector.isMine) 
			{
				bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}
		} 
		else 
		{
			// AI copies owned elsewhere wait with the agent switched off, so only the owning copy
			// path-finds. The owned copy enables the agent and starts in Chase.
			if (!connector.isMine) 
			{
				state = State.Wait;
				agent.enabled = false;
			} 
			else 
			{
				agent.enabled = true;
				bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}

			if (connector.isMine) {
				state = State.Chase;
			}
		}
		//****** IF IS AI
		if (connector.isAI) 
		{
			attackTime = Time.deltaTime;
			SetParams();
			// Joining and leaving enemies can refill or replace Player through EnemyJoined and
			// EnemyLeaved.
			gManager.enemyArrived += new GameManager.NewEnemyArived(EnemyJoined);
			gManager.enemyDisconnected += new GameManager.EnemyDisconnected(EnemyLeaved);
			// By default an AI targets the shooter returned by Helpers.GetShooter.
			if (Player == null) 
			{
				Player = Helpers.GetShooter().transform;
			}

		}
	}

	/// <summary>
	/// Fires the current weapon according to connector.animType. Most branches start the weapon
	/// audio, call gManager.AutomaticShootFromCharacter, show the connector's muzzle sparkle and
	/// schedule the connector's StopSparcleEffect 0.15 s later.
	/// </summary>
	public void Shoot ()
	{
		switch (connector.animType) {
		case GunType.Hand:
			//************************
			//GUN LOGIC
			//************************
			gManager.AutomaticShootFromCharacter ();
			anim.CrossFade(animName[3]);

			break;
		case GunType.Pistol:
			//************************
			//GUN LOGIC
			//************************
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter ();
			connector.StartSparcle();
			connector.Invoke("StopSparcleEffect", 0.15f);

			//************************
			//ANIMATION LOGIC
			//************************
			anim.Play(animName[6]);//pucanje

			// The weapon's own Shoot clip plays only when its Animation has a clip by that name.
			if(connector.animWeapon.GetClip("Shoot")!=null)
			{
				connector.animWeapon.Play("Shoot");
			}
			Debug.Log("Pucam iz blastera");
			break;
		case GunType.Shotgun:
			//************************
			//GUN LOGIC
			//************************
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter ();
			connector.StartSparcle();

			//************************
			//ANIMATION LOGIC
			//************************
			anim.Play(animName[5]);//pucanje
			connector.Invoke("StopSparcleEffect", 0.15f);
			break;
		case GunType.Rifle:
			//************************
			//GUN LOGIC
			//************************
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter ();
			connector.StartSparcle();

			//************************
			//ANIMATION LOGIC
			//************************
			anim.Play(animName[5]);//pucanje
			connector.Invoke("StopSparcleEffect", 0.15f);

			break;
		case GunType.Sniper:
			//************************
			//GUN LOGIC
			//************************
			connector.WeaponAudio.StartShooting();

			//************************
			//ANIMATION LOGIC
			//************************
			anim.Play(animName[5]);//pucanje

			//+++++++++++SPARCLE
			if (!gManager.IsSniperVisibleForSparkle()) {
				// The sparkle is shown only when gManager reports the sniper as not visible for
				// the sparkle.
				connector.StartSparcle();
				connector.Invoke("StopSparcleEffect", 0.15f);
			}
			// For AWP and SniperX, gManager.HideSniper is called in place of
			// AutomaticShootFromCharacter.
			if(weaponName == "AWP" || weaponName == "SniperX")
			{
				gManager.HideSniper();
			}
			else
			{
				gManager.AutomaticShootFromCharacter ();
			}
			break;
		case GunType.RocketLauncher:
			//************************
			//GUN LOGIC
			//************************
			connector.WeaponAudio.StartShooting();
			// Because the field is set to null after each launch, each shot loads and instantiates
			// a new rocket at the launcher's muzzle and names it rocket_BMFG, which is the name
			// ExplosionPosition matches for its 5-unit radius.
			if (weaponGameObject == null) {
				GameObject rocketForInstance=(GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
				bulletSpawn=connector.weaponPosFPS.transform.Find("Rocket_Launcher_BMFG").GetComponent<WeaponPos>().vrh.gameObject;
				weaponGameObject=(GameObject) Instantiate(rocketForInstance, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
				weaponGameObject.GetComponent<WeaponBehaviour>().SetAnimController(connector);
				weaponGameObject.name="rocket_BMFG";
			}

			weaponGameObject.transform.position=bulletSpawn.transform.position;
			weaponGameObject.transform.rotation=bulletSpawn.transform.rotation;
			weaponGameObject.SetActive(true);
			// The rocket is placed at the muzzle, switched on, and then pushed along the muzzle's
			// forward axis with a force of 900.
			weaponGameObject.GetComponent<Rigidbody>().AddForce(bulletSpawn.transform.forward * 900f);
			weaponGameObject=null;

			//************************
			//ANIMATION LOGIC
			//************************
			anim.Play(animName[5]);//pucanje
			break;
		case GunType.Bomb:
			// Stores the grenade count left, BulletsNow plus BulletsMax, under the selected
			// grenade's name. Names other than these three store nothing.
			switch (connector.GunSelected.Name) {
			case "Frag_Grenade":
				Helpers.SetFragGrenade(connector.GunSelected.BulletsNow + connector.GunSelected.BulletsMax);
				break;
			case "SmokeGrenade":
				Helpers.SetSmokeGrenade(connector.GunSelected.BulletsNow + connector.GunSelected.BulletsMax);
				break;
			case "Flashbang":
				Helpers.SetFlashbang(connector.GunSelected.BulletsNow + connector.GunSelected.BulletsMax);
				break;
			}

			//************************
			//ANIMATION LOGIC
			//************************
			anim.Play (animName[6]);

			break;
		case GunType.MachineGun:
			//************************
			//GUN LOGIC
			//************************
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter();
			connector.StartSparcle();
			connector.Invoke("StopSparcleEffect", 0.15f);

			break;
		case GunType.GrenadeLauncher:
			//************************
			//GUN LOGIC
			//************************
			connector.WeaponAudio.StartShooting();
			// The first grenade-launcher shot builds ten inactive grenades under a new holder
			// object. Each is named Grenade_AMO, which ExplosionPosition gives a 4-unit radius.
			if (rocket.Length == 0) 
			{
				GameObject roketHolder= new GameObject();
				if (rocketPrefab == null) {
					rocketPrefab=(GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
				}
				roketTransform=connector.weaponPosFPS.transform.Find("Grenade_Launcher").GetComponent<WeaponPos>().vrh;
				rocket=new GameObject[10];
				for (int i=0; i<10; i++) {
					rocket[i]=(GameObject) Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);
					rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
					rocket[i].transform.parent=roketHolder.transform;
					rocket[i].SetActive(false);
					rocket[i].name="Grenade_AMO";
				}
			}

			// Looks for the first inactive grenade. If index 9 is reached with none found, j
			// becomes -1 and no grenade is fired, while AutomaticShootFromCharacter is still
			// called. For example, with slots 0 to 8 in flight and slot 9 free, the loop stops
			// with j at 9 and fires that grenade.
			int j = -1;
			bool found = false;
			do {
				j++;
				if (!rocket [j].activeInHierarchy) {
					found = true;
				}
				if (j == 9 && !found) {
					found = true;
					j = -1;
				}
			} while(!found);
			if (j >= 0) {
				rocket [j].transform.position = roketTransform.position;
				rocket [j].transform.rotation = roketTransform.rotation;
				rocket [j].SetActive (true);
				// Velocity is reset before the push, so a reused grenade does not keep speed from
				// its last flight.
				rocket [j].GetComponent<Rigidbody> ().velocity = Vector3.zero;
				rocket [j].GetComponent<Rigidbody> ().AddForce (roketTransform.forward * 1000f);
			}

			gManager.AutomaticShootFromCharacter();

			break;
		case GunType.Knife:
			//************************
			//GUN LOGIC
			//************************
			//radi se u animaciji

			gManager.AutomaticShootFromCharacter();

			anim.CrossFade(animName[3]);
			Debug.Log("Pucam iz Lightsabera");
			break;
		case GunType.Tesla:
			// The first Tesla shot only finds the muzzle Thunderbolt, hides it and stores it at
			// index 0. It strikes no one. Later shots strike.
			if (tesla == null) {
				tesla=new List<Thunderbolt>();
				GameObject teslaHolder = CheckHand (connector.GunSelected.Name);
				tesla.Add (teslaHolder.GetComponent<WeaponPos> ().vrh.GetComponent<Thunderbolt> ());
				tesla [0].gameObject.SetActive (false);
			} else {
				// Adds bolts until there is one per enemy. For example, three enemies and one bolt
				// make two clones under the same parent, and enemy i is then given bolt i.
				List<GameObject> enemiezForElectricity= gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(transform, connector.MyGuardCharConnector);
				if (tesla.Count < enemiezForElectricity.Count) {
					int teslaHom=enemiezForElectricity.Count - tesla.Count;
					for (int i=0; i<teslaHom; i++) {
						Thunderbolt electricityNode= Instantiate(tesla[0], tesla[0].transform.position, tesla[0].transform.localRotation) as Thunderbolt;
						electricityNode.transform.parent=tesla[0].transform.parent;
						tesla.Add(electricityNode);
						electricityNode.gameObject.SetActive(false);
					}
				}
				if (enemiezForElectricity.Count > 0) {
					for (int i=0; i<enemiezForElectricity.Count; i++) {
						GameObject enemy= enemiezForElectricity[i];
						tesla[i].SetEnemy(enemy, connector.GunSelected, true);
						connector.WeaponAudio.StartShooting();
					}
				}
				gManager.AutomaticShootFromCharacter();
			}
			break;
		// Same as Tesla, except that the first call both sets up the list and strikes in that same
		// call.
		case GunType.ForceLightning:
			if (lightning == null) {
				lightning=new List<Thunderbolt>();
				GameObject teslaHolder = CheckHand(connector.GunSelected.Name);
				lightning.Add (teslaHolder.GetComponent<WeaponPos> ().vrh.GetComponent<Thunderbolt> ());
				lightning [0].gameObject.SetActive (false);
			}
			List<GameObject> enemiezForElectricity2= gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(transform, connector.MyGuardCharConnector);
			if (lightning.Count < enemiezForElectricity2.Count) {
				int teslaHom=enemiezForElectricity2.Count -lightning.Count;
				for (int i=0; i<teslaHom; i++) {
					Thunderbolt electricityNode= Instantiate(lightning[0], lightning[0].transform.position, lightning[0].transform.localRotation) as Thunderbolt;
					electricityNode.transform.parent=lightning[0].transform.parent;
					lightning.Add(electricityNode);
					electricityNode.gameObject.SetActive(false);
				}
			}
			if (enemiezForElectricity2.Count > 0) {
				for (int i=0; i<enemiezForElectricity2.Count; i++) {
					GameObject enemy= enemiezForElectricity2[i];
					lightning[i].SetEnemy(enemy, connector.GunSelected, true);
					connector.WeaponAudio.StartShooting();
				}
			}
			gManager.AutomaticShootFromCharacter();
			break;
		case GunType.StaffShooting:
			//GUN LOGIC
			connector.ShootOverNetwork();
			// StaffShooting fires through connector.ShootOverNetwork and plays the elemental-hit
			// clip.
			anim.Play(animName[8]);

			break;
		case GunType.ThunderSword:
			//GUN LOGIC SHOOT
			connector.ShootThunderSword ();
			break;

		case GunType.Egg:
		case GunType.Dynamite:
			//GUN LOGIC SHOOT
			anim.Play(animName[8]);
			// For Egg and Dynamite this plays only the clip and the sound. The throw itself
			// happens in ParticleShoot.
			connector.WeaponAudio.StartShooting();

			break;
		}
	}

	/// <summary>
	/// Works out where a throwable should go and at what angles, takes one from BombPool, launches
	/// it and keeps the egg skin in the hand in step with the thrown one.
	/// </summary>
	public void ParticleShoot()
	{
		string idNetView = "-1";

		Ray ray;
		// Mask of every layer except layer 2, which is Unity's built-in Ignore Raycast layer.
		int layerMask11 = 1 << 2;
		layerMask11 = ~layerMask11;

		bool isMonster = false;

		Vector3 position = Vector3.zero;
		Vector3 angles = Vector3.zero;

		// For the local shooter, the aim ray comes from the third-person camera at the accuracy
		// spot, or from the centre of the main camera. Any other character is treated as a
		// monster.
		if (this.gameObject == Helpers.GetShooter ()) {
			//GET RAY
			if (Constants.TPS_CAMERA) {
				ray = connector.cameraTPS.ScreenPointToRay (gManager.GetSpotByAccuracy ());
			} else {
				GameObject cam = Helpers.GetMainCameraGO ();
				ray = cam.GetComponent<Camera> ().ScreenPointToRay (new Vector2 (Screen.width / 2, Screen.height / 2));
			} 
		} else {
			ray = Helpers.GetMainCameraGO ().GetComponent<Camera> ().ScreenPointToRay (gManager.GetSpotByAccuracy ());
			isMonster = true;
		}

		if (!isMonster) {
			//ANGLES AND POSITION
			RaycastHit hit; 
			if (Physics.Raycast (ray, out hit, 1000f, layerMask11)) 
			{
				// The target position stays Vector3.zero unless the ray hits an object whose tag
				// is neither Untagged nor Elemental Bullet.
				if (hit.transform.tag != "Untagged" && hit.transform.tag != "Elemental Bullet") {
					position = hit.point;
				}
			}
			angles = Helpers.GetMainCameraGO ().transform.eulerAngles;
		} else {
			// Monsters throw at the player's position, using this character's own rotation.
			position = player.position;
			angles = transform.eulerAngles;
		}
		// Uses the connector's CheckHand, not the private one in this class, to find the held
		// object by its static name.
		GameObject bombaObject = connector.CheckHand (connector.GunSelected.NameStatic);
		if (bombaObject != null && connector.GunSelected.NameStatic == "Egg") {
			bombaObject.transform.Find (connector.GunSelected.NameStatic).GetComponent<MeshRenderer> ().material = gManager.RandomEggMaterial (EggRandomSkinIndex);
		}

		// The pool id comes from the gun ID through GetThrowableID. The network view id is passed
		// as "-1".
		GameObject bombForLoad = allBombs.GetBomb (allBombs.GetThrowableID (connector.GunSelected.ID), connector.bulletSpawn.transform.position, angles, position, idNetView, EggRandomSkinIndex);

		// Dynamite spends ammo here, at the point of the throw, and refreshes the HUD count. Other
		// throwables do not change BulletsNow in this method.
		if (connector.GunSelected.Type == GunType.Dynamite) {
			connector.GunSelected.BulletsNow--;
			gManager.ShowBullets ();
		}

		if (bombaObject != null && connector.GunSelected.NameStatic == "Egg") {
			bombaObject.transform.Find (connector.GunSelected.NameStatic).GetComponent<MeshRenderer> ().material = gManager.RandomEggMaterial (EggRandomSkinIndex);
		}

		//MAKE IT SHOOT
		if (bombForLoad != null) {
			WeaponBehaviour wBehaviour = bombForLoad.GetComponent<WeaponBehaviour> ();
			allBombs.SetupAndShootLocal (bombForLoad, (int)wBehaviour.weaponType, EggRandomSkinIndex, connector);
			// SetEnviroLocal is called only when the thrown weapon's force flag is false.
			if (!wBehaviour.force) {//ako nije force obrce se energija
				wBehaviour.SetEnviroLocal (connector.isMine);
			}
		}
		connector.WeaponAudio.StartShooting ();
		if (bombaObject != null && connector.GunSelected.NameStatic == "Egg") {
			// Random.Range with ints excludes the upper bound, so the new index always falls
			// inside allMaterialForEggs. The egg in the hand shows the skin the next throw will
			// use.
			EggRandomSkinIndex = Random.Range (0, gManager.allMaterialForEggs.Count);
			bombaObject.transform.Find (connector.GunSelected.NameStatic).GetComponent<MeshRenderer> ().material = gManager.RandomEggMaterial (EggRandomSkinIndex);
		}
	}

	/// <summary>
	/// Throws a copy of the object held at bulletSpawn and hides the original. EndShoot shows the
	/// original again while grenades remain.
	/// </summary>
	public void BombShoot ()
	{
		GameObject bulletForThrow = (GameObject)Instantiate (bulletSpawn, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
		bulletForThrow.GetComponent<WeaponPos> ().vrh.gameObject.layer = 0;

		//make original object active false
		bulletSpawn.SetActive (false);
		// Removes the seven characters of Unity's "(Clone)" suffix, so the copy keeps the prefab
		// name that ExplosionPosition matches.
		bulletForThrow.name=bulletForThrow.name.Remove(bulletForThrow.name.Length - 7);
		bulletForThrow.SetActive (true);
		bulletForThrow.GetComponent<WeaponBehaviour> ().enabled = true;
		bulletForThrow.GetComponent<WeaponBehaviour> ().SetAnimController (connector);
		// The copy is given a new Rigidbody and a force of 900 along its forward axis.
		bulletForThrow.AddComponent<Rigidbody> ();
		bulletForThrow.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		bulletForThrow.GetComponent<Rigidbody> ().AddForce (bulletForThrow.transform.forward * 900f);

		gManager.CallCanShootFromCharacter ();
	}

	/// <summary>
	/// Melee hit test from the main camera through the accuracy spot. Damage is applied only in
	/// single player.
	/// </summary>
	public void HitByMelee()
	{
		RaycastHit hit;

		Ray ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());

		if (Physics.Raycast(ray, out hit, attackToDealDmg)) {
			// A body hit needs the Player tag on an object other than gManager.shooter.
			if (hit.transform.tag == "Player" && hit.transform.gameObject!= gManager.shooter) {
				distance = hit.distance;
				if (distance < maxDistance) 
				{
					HealthAndDamage hDamage = hit.transform.GetComponent<HealthAndDamage>();
					if(Constants.IS_SINGLE_PLAYER)
					{
						hDamage.myAttacker=transform.name;
						hDamage.JustHitedSinglePlayer(connector.GunSelected.Damage, 1);
					}
				}
			} else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject) 
			{
				distance = hit.distance;
				if (distance < maxDistance) {
					HealthAndDamage hDamage = hit.transform.parent.GetComponent<HealthAndDamage>();
					if(Constants.IS_SINGLE_PLAYER)
					{
						hDamage.myAttacker=transform.name;
						hDamage.JustHitedSinglePlayer((int)(connector.GunSelected.Damage * 1.3f), 1);
					}
					gManager.ChickNotification("You hit his head!");
				}
			}
		}
	}

	/// <summary>
	/// Plays the reload clip after a rocket shot, after an AWP shot or after any gun named SniperX.
	/// For a grenade with BulletsNow above zero, it shows the held grenade again.
	/// </summary>
	public void EndShoot()
	{
		if (connector.animType != GunType.RocketLauncher) {
			if ((connector.GunSelected.Type == GunType.Sniper && connector.GunSelected.Name == "AWP") || connector.GunSelected.Name == "SniperX") {
				anim.Play (animName [2]);
			} else if (connector.GunSelected.Type == GunType.Bomb && connector.GunSelected.BulletsNow > 0) {
				bulletSpawn.SetActive (true);
			}
		} else {
			anim.Play (animName [2]);
		}
	}

	/// <summary>
	/// CancelInvoke first, so no further scheduled stop of this component is pending, then the
	/// connector hides the sparkle.
	/// </summary>
	private void StopSparcleEffect()
	{
		CancelInvoke ("StopSparcleEffect");
		connector.StopSparcle();
	}

	/// <summary>
	/// Every gun type plays the character's reload clip. Pistol, Shotgun, Rifle, GrenadeLauncher
	/// and Sniper also play the weapon's own Reload clip, so their weapon Animation needs a clip by
	/// that name.
	/// </summary>
	public void ReloadWeapon()
	{
		switch (connector.animType) {
		case GunType.Pistol:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);
			connector.animWeapon.Play("Reload");//reload
			break;
		case GunType.Shotgun:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);
			connector.animWeapon.Play("Reload");//reload
			break;
		case GunType.Rifle:
		case GunType.GrenadeLauncher:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);
			connector.animWeapon.Play("Reload");

			break;
		case GunType.Sniper:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);
			connector.animWeapon.Play("Reload");

			break;
		case GunType.RocketLauncher:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);

			break;
		case GunType.Bomb:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);

			break;
		case GunType.MachineGun:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);//reload

			break;
		case GunType.Tesla:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);//reload

			break;
		case GunType.ForceLightning:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);//reload

			break;
		default:
			//****************
			//ANIMATION
			//****************
			anim.Play(animName[2]);

			break;
		}
	}

	private void Update () 
	{
		// Nothing runs until one of the two setup methods has set initialized.
		if (initialized) 
		{
			if (bodyguardState == Behaviour.bodyguardIdle) 
			{
				return;
			}
			// First-person owners animate from CharacterMotorCS through ReturnToRun. Remote non-AI
			// copies animate from position changes, unless they are in the death window.
			if (!connector.isAI) {
				if (connector.isMine) {
						if (Constants.CAN_SHOOT)
							ReturnToRun ();
				} else {
					if (!iAmOtherAndDead)
						ReturnToRunOthers ();
				}
			} 
			else 
			{
				// AI copies always update their clips first. Because of the once-per-frame guard
				// in ReturnToRunOthers, the later call from Chase this frame returns at once.
				ReturnToRunOthers();
				if (connector.isMine && !gManager.IsGameFinished) 
				{
					if (Player != null) 
					{
						distancePlayer = Vector3.Distance(Player.position, transform.position);
						switch (state) 
						{
						case State.Chase:
							
							// Resume undoes any agent.Stop from the Shoot transition or from
							// SniperColides.
							agent.Resume();
							// This branch runs only with Player set, so chaseRange is 100 here.
							// For a difficulty-1 pistol, attackFromRange of 11 then gives a move
							// to Shoot at distances from 2 up to 11, and no state change between
							// 11 and 100.
							if (Player != null) {//u slucaju da sam setovao sam neprijatelja 
								chaseRange = 100f;
							}
							LookAt();
							if (!destroyed && !inAnimation) 
							{
								Chase ();

								// Attack decisions are made only with a clear line of sight to the
								// target.
								if (DidIHitEnemy()) 
								{
									if (distancePlayer < attackFromMelee) 
									{
										if(connector.animType == GunType.Knife)
										{
											
											Attack();
										}
										// Non-sniper, non-knife AIs wait, and 0.4 to 1 s later
										// ChangeWeaponToKnifeDelay may switch to weapons[0] and
										// then sets Shoot. A sniper facing another sniper idles
										// and starts retargeting. Against anything else, a sniper
										// swaps to weapons[0].
										if (connector.animType != GunType.Sniper) {
											if (connector.animType != GunType.Knife) {
												state = State.Wait;
												Invoke ("ChangeWeaponToKnifeDelay", Random.Range (0.4f, 1f));
											}
										} else {
											if (Player.tag == "sniper") {
												anim.CrossFade (animNameOther [11]);
												StartCoroutine ("ChangeSniperTarget");
											} else {
												ChangeWeapon (connector.weapons [0]);
											}
											state = State.Shoot;
										}
										// After the target point is reached, within 1.2 units, a
										// new one is picked: near the enemy when in melee range,
										// otherwise a random point around this character.
										if (state != State.Shoot) {
											distanceToDestination = Vector3.Distance (destinationPoint, transform.position);
											if (distanceToDestination <= 1.2f) {
												if (distancePlayer < attackFromMelee) {
													SetRandomPositionNearEnemy ();
												} else if (distancePlayer < chaseRange) {
													SetRandomPositionNearMe ();
												}
											}
										}
									} else if (distancePlayer < chaseRange) {
										if (distancePlayer < attackFromRange) {
											state = State.Shoot;
											agent.Stop ();
										}
									} else {
										state = State.Chase;
										destinationPoint = transform.position;
										agent.SetDestination (destinationPoint);
									}
								} else {
									// Without line of sight, it repositions once the last point is
									// reached. A target beyond chaseRange is approached directly.
									distanceToDestination = Vector3.Distance (destinationPoint, transform.position);
									if (distanceToDestination <= 1.2f) {
										if (distancePlayer < attackFromMelee) {
											SetRandomPositionNearEnemy ();
										} else if (distancePlayer < chaseRange) {
											SetRandomPositionNearMe ();
										} else {
											destinationPoint = Player.position;
											agent.SetDestination (destinationPoint);
										}
									}
								}
							}
							break;
						case State.Shoot:
							if (DidIHitEnemy()) {
								LookAt ();
								if (!destroyed) {
									// A knife user who is now more than one unit past melee range,
									// or any non-sniper past chaseRange + 3, goes back to Chase,
									// and after a short delay ChangeWeaponToDistanceWeaponDelay
									// picks a ranged gun.
									if (connector.animType == GunType.Knife && distancePlayer > attackFromMelee + 1f) {
										Invoke ("ChangeWeaponToDistanceWeaponDelay", Random.Range (0.1f, 1f));
										state = State.Chase;
									} else if (connector.animType != GunType.Sniper && distancePlayer > chaseRange + 3f) {
										Invoke ("ChangeWeaponToDistanceWeaponDelay", Random.Range (0.3f, 1f));
										state = State.Chase;
									} else if (connector.animType != GunType.Sniper) {
										distanceToDestination = Vector3.Distance (destinationPoint, transform.position);
										if (distanceToDestination <= 1.2f) {
											if (distancePlayer < attackFromMelee) {
												SetRandomPositionNearEnemy ();
											} else if (distancePlayer < chaseRange) {
												SetRandomPositionNearMe ();
											}
										}
										Chase ();
										LookAt ();
										Attack ();
									}
								}
							} else {
								state = State.Chase;
							}
							break;
						case State.Wait:
							break;
						}
					}
				}
				// Stop(true) also clears the agent's current path once the game has ended.
				if (gManager.IsGameFinished) {
					agent.Stop (true);
				}
			}
		}
	}

	/// <summary>
	/// True only when the first collider on a 100-unit ray toward Player, outside layer 2, belongs
	/// to Player's own transform. A hit on a child collider returns false. Player must not be null.
	/// </summary>
	private bool DidIHitEnemy()
	{
		int layerMask11 = 1 << 2;
		layerMask11 = ~layerMask11;


		Vector3 direction = Player.position - transform.position; //The direction your object will move

		if (Physics.Raycast (transform.position, direction, out hit, 100f, layerMask11) && hit.transform ==  Player) 
		{
				return true;
		} 
		else 
		{
			return false;
		}
	}

	private void ChangeWeaponToKnifeDelay()
	{
		// Random.Range(0,100) gives 0 to 99, so values from 71 to 99 give a 29% chance of
		// switching to weapons[0]. Either way, the state becomes Shoot.
		if (Random.Range (0,100) > 70) {
			ChangeWeapon (connector.weapons[0]);
		}
		state = State.Shoot;
	}

	private void ChangeWeaponToDistanceWeaponDelay()
	{
		// The same 29% roll chooses weapons[2]. Otherwise weapons[1] is used.
		if (Random.Range (0,100) > 70) {
			ChangeWeapon (connector.weapons[2]);//MachineGun
		} else {
			ChangeWeapon (connector.weapons[1]);//Pistol
		}
		state = State.Shoot;
	}

	/// <summary>
	/// Picks a shooting clip, running or standing, from movement of more than 0.1 units since
	/// oldPos. Gun types not listed play no clip but still update the footstep audio.
	/// </summary>
	private void ShootAIAnimation()
	{
		bool walk = false;
		if (Vector3.Distance (oldPos, transform.position) > 0.1f) {
			walk=true;	
		}

		oldPos = transform.position;

		switch (connector.animType) {
		case GunType.Pistol:
			if (walk) {
				anim.CrossFade (animNameOther [17]);
			} else {
				anim.CrossFade (animNameOther [19]);
			}

			break;
		case GunType.Shotgun:
		case GunType.Rifle:	
		case GunType.Sniper:
		case GunType.RocketLauncher:
		case GunType.MachineGun:
			if (walk) {
				anim.CrossFade (animNameOther [18]);
			} else {
				anim.CrossFade (animNameOther [20]);
			}

			break;
		case GunType.nesto:
			if (walk) {
				anim.CrossFade (animNameOther [1]);
			} else {
				anim.CrossFade (animNameOther [12]);
			}

			break;
		}
		connector.cameraAudio.WalkOrStop (walk);
	}

	private void SetRandomPositionNearEnemy ()
	{
		// A random point 2 units from the target in any direction, including up or down. For
		// example, a target at (10,0,5) with the unit vector (0,1,0) gives (10,2,5).
		destinationPoint = Random.onUnitSphere * 2 + Player.position;//idi blizu mog shootera
		agent.SetDestination(destinationPoint);

	}

	/// <summary>
	/// Non-snipers pick a random spot inside a chaseRange circle around themselves, at their own
	/// height. A sniper walks to a non-sniper target, or against a sniper it stands still, idles
	/// and restarts ChangeSniperTarget.
	/// </summary>
	private void SetRandomPositionNearMe()
	{
		if (connector.animType != GunType.Sniper) {
			Vector2 point = Random.insideUnitCircle * chaseRange + new Vector2 (transform.position.x, transform.position.z);
			destinationPoint = new Vector3 (point.x, transform.position.y, point.y);
			agent.SetDestination (destinationPoint);
		} else {
			if (Player.gameObject.tag != "sniper") {
				destinationPoint = Player.position;
				agent.SetDestination (destinationPoint);
			} else {
				destinationPoint = transform.position;
				agent.SetDestination (destinationPoint);
				anim.CrossFade (animNameOther [11]);
				// Stopping before starting, both by name, keeps a single ChangeSniperTarget
				// coroutine running.
				StopCoroutine ("ChangeSniperTarget");
				StartCoroutine ("ChangeSniperTarget");
			}
		}
	}

	/// <summary>
	/// Switches Player to the enemy in front of the first-person camera if that enemy is closer
	/// than the current target. Deathmatch looks at all enemies and otherwise at enemies not on
	/// hDamage.myTeam.
	/// </summary>
	private IEnumerator CheckIfPlayerInMyWay()
	{
		while (isEnemyInWay) {
			GameObject go;
			if (Constants.DEATHMACH) {
				go = gManager.GetMeEnemyInFront (connector.cameraFPS.gameObject);
			} else {
				go = gManager.GetMeEnemyInFrontTeam (connector.cameraFPS.gameObject, hDamage.myTeam);
			}
			if (go != null) 
			{
				if(Vector3.Distance(transform.position, go.transform.position) < distancePlayer)
				{
					Player = go.transform;
				}
			}

			yield return new WaitForSeconds(0.2f);

			isEnemyInWay = false;
		}
	}

	public void ChangeWeaponWhenHit(string attackerNetViewID)
	{
	}

	/// <summary>
	/// Picks walk or idle clips for the owner's first-person model from whether CharacterMotorCS
	/// reports movement. It also starts or stops the footstep sound.
	/// </summary>
	private void ReturnToRun()
	{
		if (Constants.CAN_SHOOT) {//ako nije u radnji i nije pauza
			if (charMotor == null) {
				// The motor is looked up on first use and then kept.
				charMotor = GetComponent<CharacterMotorCS> ();
			}
			bool work = charMotor.GetisMovingForAnimationController ();//pomeranje
			switch (connector.animType) {
			case GunType.Pistol:
				if (work) {
					anim.CrossFade (animName [1]);
				} else {
					anim.CrossFade (animName [7]);
				}

				break;
			case GunType.Shotgun:
				if (work) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [4]);
				}

				break;
			case GunType.Rifle:	
			case GunType.GrenadeLauncher:
				if (work) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [4]);
				}


				break;
			case GunType.Sniper:
				if (work) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [4]);
				}

				break;
			case GunType.RocketLauncher:
				if (work) {
					anim.CrossFade (animName [0]);
				} else {

					anim.Play (animName [4]);
				}

				break;
			case GunType.Bomb:
				if (work) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [7]);
				}

				break;
			case GunType.MachineGun:
				if (work) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [0]);
				}

				break;
			case GunType.Knife:
				if (work) {
					// A running knife-hit clip is not replaced, so the swing finishes.
					if (!anim.IsPlaying (animName [3])) {
						anim.CrossFade (animName [1]);
					}
				} else {
					if (!anim.IsPlaying (animName [3])) {
						anim.CrossFade (animName [7]);
					}
				}
				break;
			default:
				if (work) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [0]);
				}

				break;
			}
			connector.cameraAudio.WalkOrStop (work);//pusta zvuk ako se korisnik krece
		}
	}

	/// <summary>
	/// Drives clips for AI and remote copies from position changes. For an owned AI that is stuck
	/// while in Chase, it picks a new destination instead.
	/// </summary>
	private void ReturnToRunOthers()
	{
		if (lastRunOthersFrame == Time.frameCount) {
			return;
		}
		lastRunOthersFrame = Time.frameCount;
		bool work = false;

		// Movement of more than 0.03 units since the last stored position counts as walking.
		if (Vector3.Distance (oldPos, transform.position) > 0.03f) {
			work=true;	
		}

		oldPos = transform.position;

		// An owned AI in Chase that did not move this frame gets a new destination, and no clip
		// changes that frame. In melee range it picks a spot near itself, inside chaseRange a spot
		// near the enemy, and otherwise the target's position.
		if (!work && state == State.Chase && connector.isMine) {
			if (distancePlayer < attackFromMelee) {
				//ako target ide i nije u attackZone uveliko tj u melee napad
				SetRandomPositionNearMe();
			} else {
				locationCounter++;
				if (distancePlayer < chaseRange) {
					SetRandomPositionNearEnemy();
					locationCounter = 0;
				} else {
					if (player != null) {
						destinationPoint = player.position;
					} else {
						destinationPoint = transform.position;	
					}
					agent.SetDestination (destinationPoint);
					locationCounter = 0;
				}

				if (locationCounter > 10) {
					if (player != null) {
						destinationPoint = player.position;
					} else {
						destinationPoint = transform.position;	
					}
					agent.SetDestination (destinationPoint);
					locationCounter = 0;
				}
			}
		}
		else {
			switch (connector.animType) {
			case GunType.Pistol:
				if (work) {
					anim.CrossFade (animNameOther [0]);
				} else {
					anim.CrossFade (animNameOther [11]);
				}

				break;
			case GunType.Shotgun:
				if (work) {
					anim.CrossFade (animNameOther [1]);
				} else {
					anim.CrossFade (animNameOther [12]);
				}

				break;
			case GunType.Rifle:	
				if (work) {
					anim.CrossFade (animNameOther [1]);
				} else {
					anim.CrossFade (animNameOther [12]);
				}

				break;
			case GunType.Sniper:
				if (work) {
					anim.CrossFade (animNameOther [1]);
				} else {
					// With a sniper equipped and standing still, non-AI copies idle while AI
					// copies keep the run clip.
					if (!connector.isAI) {
						anim.CrossFade (animNameOther [12]);
					} else {
						anim.CrossFade (animNameOther [1]);
					}
				}

				break;
			case GunType.RocketLauncher:
				if (work) {
					anim.CrossFade (animNameOther [4]);
				} else {
					anim.CrossFade (animNameOther [13]);
				}

				break;
			case GunType.Bomb:
				if (work) {
					anim.CrossFade (animNameOther [0]);
				} else {
					anim.CrossFade (animNameOther [15]);
				}

				break;
			case GunType.MachineGun:
				if (work) {
					anim.CrossFade (animNameOther [6]);
				} else {
					anim.CrossFade (animNameOther [14]);
				}

				break;
			case GunType.GrenadeLauncher:
				if (work) {
					anim.CrossFade (animNameOther [1]);
				} else {
					anim.CrossFade (animNameOther [13]);
				}

				break;
			case GunType.nesto:
				if (work) {
					anim.CrossFade (animNameOther [1]);
				} else {
					anim.CrossFade (animNameOther [13]);
				}

				break;
			default:
				if (work) {
					anim.CrossFade (animNameOther [6]);
				} else {
					anim.CrossFade (animNameOther [14]);
				}

				break;
			}
			connector.cameraAudio.WalkOrStop (work);//pusta zvuk ako se korisnik krece
		}
	}

	/// <summary>
	/// Sets the gun on the connector before ChangeWeaponLocal, which reads it from there.
	/// </summary>
	public void ChangeWeapon(GunClass gundef)
	{
		connector.GunSelected = gundef;
		ChangeWeaponLocal();
	}

	private void ChangeWeaponLocal()
	{
		GameObject going;
        try
        {
            if (connector.GunSelected == null)
            {
                Debug.Log("basa gresku");
            }
            // CheckHand activates the weapon if it is already a child of the weapon holder and
            // hides the other children.
            going = CheckHand(connector.GunSelected.Name);
        }
        catch(System.Exception)
        {
            throw;
        }

		// If the weapon is already in the hand, it is reused. The sparkle effect is created only
		// once and moved under the new muzzle.
		if (going != null) {
			bulletSpawn = going.GetComponent<WeaponPos> ().vrh.gameObject;
			if (sparcleEffect == null) {
				GameObject raphbarrel = (GameObject)Resources.Load ("Weapons/SparcleEffect", typeof(GameObject));
				sparcleEffect = (GameObject)Instantiate (raphbarrel, Vector3.zero, Quaternion.identity);
				sparcleEffect.name = ("sparcleEffect");
			}
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;

			if (connector.GunSelected.Type == GunType.Knife) {
				if (!connector.isAI) {
					if (anim != null && anim [animName [3]]) {
						anim.Play (animName [3]);
					}
				} else {
					anim.CrossFade (animNameOther [13]);
				}
			}
		} else {
			// Otherwise the prefab is loaded from GunSelected.PathToPrefab. It is placed under the
			// first-person holder for non-AI or the world holder for AI, and the "(Clone)" suffix
			// is removed from its name.
			string bulPath = connector.GunSelected.PathToPrefab;
			if (!connector.isAI) {
				GameObject bul = Resources.Load<GameObject> (bulPath);
				going = (GameObject)Instantiate (bul, connector.weaponPosFPS.transform.position, connector.weaponPosFPS.transform.rotation);
				going.name=going.name.Remove(going.name.Length - 7);
				going.transform.parent = connector.weaponPosFPS.transform;

			} else {
				going = (GameObject)Instantiate ((GameObject)Resources.Load (bulPath, typeof(GameObject)), 
					connector.weaponPos.transform.position, connector.weaponPos.transform.rotation);
				going.name=going.name.Remove(going.name.Length - 7);
				going.transform.parent = connector.weaponPos.transform;
			}

			// First-person weapons go on layer 4 and AI weapons on layer 0, with their muzzle
			// objects on the same layer.
			if (!connector.isAI) {
				going.GetComponent<WeaponPos> ().ObjectsLayer (4);
				going.GetComponent<WeaponPos> ().vrh.gameObject.layer = 4;
			} 
			else 
			{
				going.GetComponent<WeaponPos> ().ObjectsLayer (0);
				going.GetComponent<WeaponPos> ().vrh.gameObject.layer = 0;
			}
			weaponName = going.name;
			connector.animType = connector.GunSelected.Type;
			bulletSpawn = going.GetComponent<WeaponPos> ().vrh.gameObject;
			animWeapon = going.GetComponent<WeaponPos> ().animationObj;
			//sparcle
			if (sparcleEffect == null) {
				GameObject raphbarrel = (GameObject)Resources.Load ("Weapons/SparcleEffect", typeof(GameObject));
				sparcleEffect = (GameObject)Instantiate (raphbarrel, Vector3.zero, Quaternion.identity);
				sparcleEffect.name = ("sparcleEffect");
			}
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;



			if (connector.GunSelected.Type == GunType.Bomb) {

				int bulletBackpackTotal = 0;
				switch (connector.GunSelected.Name) {
				case "Frag_Grenade":
					bulletBackpackTotal = Helpers.GetFragGrenade ();
					break;
				case "SmokeGrenade":
					bulletBackpackTotal = Helpers.GetSmokeGrenade ();
					break;
				case "Flashbang":
					bulletBackpackTotal = Helpers.GetFlashbang ();
					break;
				}
				// Splits the stored grenade count between clip and reserve. With BulletsInClip at
				// 1, a total of 3 gives Now 1 and Max 2, a total of 1 gives Now 1 and Max 0, and 0
				// gives 0 and 0.
				if (bulletBackpackTotal > connector.GunSelected.BulletsInClip) {
					connector.GunSelected.BulletsNow = connector.GunSelected.BulletsInClip;
					connector.GunSelected.BulletsMax = bulletBackpackTotal - connector.GunSelected.BulletsInClip;
				} else {
					connector.GunSelected.BulletsNow = bulletBackpackTotal;
					connector.GunSelected.BulletsMax = 0;
				}

				if (!connector.isAI) {
					anim.Play (animName [0]);
				} else {
					anim.Play (animNameOther [1]);
				}
			}

			if (connector.GunSelected.Type == GunType.Knife) {
				if (!connector.isAI) {
					if (anim != null && anim [animName [3]]) {
						anim.Play (animName [3]);
					}
				} else {
					if (anim != null) {
						anim.CrossFade (animNameOther [13]);
					}
				}
			}
		}

		// AI tuning is redone for the new animType, and a sniper heads for its target.
		if (connector.isAI) 
		{
			SetParams();

			if (connector.GunSelected.Type == GunType.Sniper) 
			{
				destinationPoint = Player.position;//idi blizu mog shootera
				agent.SetDestination(destinationPoint);
			}
		}

		if (connector.GunSelected.Type != GunType.Bomb) {
			if (connector.WeaponAudio == null) {
				connector.WeaponAudio = GetComponent<WeaponAudio> ();
			}
			// One of the gun's audio paths is picked at random on each switch. Bombs keep the
			// current sound.
			connector.WeaponAudio.ChangeSound (
				connector.GunSelected.PathToWeaponAudio [Random.Range (0, connector.GunSelected.PathToWeaponAudio.Length)]
			);
		}
	}

	/// <summary>
	/// Like the AI branch of ChangeWeaponLocal, but it always uses connector.weaponPos and layer 0,
	/// and the found branch moves sparcleEffect without creating it.
	/// </summary>
	private void ChangeWeaponOthers()
	{
		GameObject going = CheckHandOthers (connector.GunSelected.Name);
		if (going != null) {
			going.SetActive(true);
			bulletSpawn = going.GetComponent<WeaponPos> ().vrh.gameObject;

			//sparcle
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;
		} else {
			string bulPath = connector.GunSelected.PathToPrefab;
			going = (GameObject)Instantiate ((GameObject)Resources.Load (bulPath, typeof(GameObject)), 
				connector.weaponPos.transform.position, connector.weaponPos.transform.rotation);
			going.name=going.name.Remove(going.name.Length - 7);
			going.transform.parent = connector.weaponPos.transform;

			weaponName = going.name;
			connector.animType = connector.GunSelected.Type;
			bulletSpawn = going.GetComponent<WeaponPos> ().vrh.gameObject;
			animWeapon = going.GetComponent<WeaponPos> ().animationObj;

			//sparcle
			if (sparcleEffect == null) {
				GameObject raphbarrel = (GameObject)Resources.Load ("Weapons/SparcleEffect", typeof(GameObject));
				sparcleEffect = (GameObject)Instantiate (raphbarrel, Vector3.zero, Quaternion.identity);
			}
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;

			going.GetComponent<WeaponPos> ().ObjectsLayer (0);
			going.GetComponent<WeaponPos> ().vrh.gameObject.layer = 0;
		}
	}

	/// <summary>
	/// Activates the child of the active weapon holder whose name matches and hides every other
	/// active child. It returns the match, or null if none. A grenade is shown only while
	/// BulletsNow is above zero. If several children share the name, the last match is returned.
	/// </summary>
	private GameObject CheckHand(string searchedWeapon)
	{
		GameObject foundWeapon = null;
		GameObject weaponContainer;
		if (!connector.isAI) {
			weaponContainer=connector.weaponPosFPS;
		} else {
			weaponContainer=connector.weaponPos;
		}
		for (int i = 0; i < weaponContainer.transform.childCount; i++) {
			if (weaponContainer.transform.GetChild (i).name == searchedWeapon) {
				foundWeapon = weaponContainer.transform.GetChild (i).gameObject;
				if (connector.GunSelected.Type != GunType.Bomb) {
					foundWeapon.SetActive (true);
				} else {
					if (connector.GunSelected.BulletsNow > 0) {
						foundWeapon.SetActive (true);
					}
				}
				weaponName = foundWeapon.name;
				animWeapon = foundWeapon.GetComponent<WeaponPos> ().animationObj;
				connector.animType = connector.GunSelected.Type;
			} else if (weaponContainer.transform.GetChild (i).gameObject.activeInHierarchy) {
				weaponContainer.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		return foundWeapon;
	}

	/// <summary>
	/// Same search under connector.weaponPos, except that the match is always activated.
	/// </summary>
	private GameObject CheckHandOthers(string searchedWeapon)
	{
		GameObject foundWeapon = null;
		for (int i = 0; i < connector.weaponPos.transform.childCount; i++) {
			if (connector.weaponPos.transform.GetChild (i).name == searchedWeapon) {
				foundWeapon = connector.weaponPos.transform.GetChild (i).gameObject;
				foundWeapon.SetActive (true);
				weaponName = foundWeapon.name;
				animWeapon = foundWeapon.GetComponent<WeaponPos> ().animationObj;
				connector.animType = connector.GunSelected.Type;

			} else if (connector.weaponPos.transform.GetChild (i).gameObject.activeInHierarchy) {
			
				connector.weaponPos.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		return foundWeapon;
	}

	/// <summary>
	/// The blast radius depends on the projectile name and is 2 units for any name not listed.
	/// Every Enemy-tagged object within the radius, other than this one, is sent GetDamaged with
	/// the gun's damage in single player.
	/// </summary>
	public void ExplosionPosition(GameObject goHitPoz)
	{
		float explosionRange=2;
		switch (goHitPoz.name) {
		case "rocket_BMFG":
			explosionRange = 5;
			break;
		case "Grenade_AMO":
			explosionRange = 4;
			break;
		case "Frag_Grenade":
			explosionRange = 5;
			break;
		}

		GameObject[] go = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject p in go) {
			if (Vector3.Distance (p.transform.position, goHitPoz.transform.position) <= explosionRange && p != this.gameObject) {
				if (Constants.IS_SINGLE_PLAYER) {
					p.transform.SendMessage ("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
				}
				else {
					HealthAndDamage hd = p.transform.GetComponent<HealthAndDamage> ();
					if (Constants.IS_SINGLE_PLAYER) {
						hd.myAttacker = Helpers.GetShooter ().name;
						hd.JustHitedSinglePlayer (connector.GunSelected.Damage, 1);
					}
				}
			}
		}
	}

	public void Die()
	{
		// The flag holds off walk and idle clips for 3.5 s. Gun types not listed, such as Knife,
		// play no death clip.
		iAmOtherAndDead = true;
		switch (connector.animType) {
		case GunType.Pistol:
			anim.CrossFade (animNameOther [2]);
			break;
		case GunType.Shotgun:
		case GunType.Rifle:	
		case GunType.Sniper:
		case GunType.GrenadeLauncher:
			anim.CrossFade (animNameOther [3]);
			break;
		case GunType.RocketLauncher:
			anim.CrossFade (animNameOther [5]);
			break;
		case GunType.Bomb:
			anim.CrossFade (animNameOther [9]);
			break;
		case GunType.MachineGun:
			anim.CrossFade (animNameOther [7]);
			break;
		case GunType.Tesla:
			anim.CrossFade (animNameOther [7]);
			break;
		case GunType.ForceLightning:
			anim.CrossFade (animNameOther [7]);
			break;
		}
		Invoke ("IAmOtherAndNotDead", 3.5f);
	}

	private void IAmOtherAndNotDead()
	{
		iAmOtherAndDead = false;
	}

	/// <summary>
	/// Shows the local sparkle for 0.15 s for hitscan gun types. RocketLauncher and Bomb show
	/// nothing.
	/// </summary>
	private void AnimShootOthers()
	{
		if (connector.GunSelected != null) {
			switch (connector.GunSelected.Type) {
			case GunType.Pistol:
				sparcleEffect.SetActive (true);
				Invoke ("StopSparcleEffect", 0.15f);

				break;
			case GunType.Shotgun:
			case GunType.Rifle:	
			case GunType.Sniper:
			case GunType.GrenadeLauncher:
				sparcleEffect.SetActive (true);
				Invoke ("StopSparcleEffect", 0.15f);

				break;
			case GunType.RocketLauncher:

				break;
			case GunType.Bomb:
				break;
			case GunType.MachineGun:
				sparcleEffect.SetActive (true);
				Invoke ("StopSparcleEffect", 0.15f);

				break;
			}
		}
	}

	/// <summary>
	/// Ovaj deo se odnosi na 
	/// 
	///			State.Chase:
	///			State.Shoot:
	/// 
	/// </summary>
	private void LookAt ()
	{
		// Zeroing x and z leaves a turn about the vertical axis only, so the body turns but does
		// not tilt. Slerp by deltaTime × damping turns gradually, about a sixth of the way per
		// frame at damping 10 and 60 fps.
		Quaternion rotation = Quaternion.LookRotation (Player.position - transform.position);
		rotation.x = 0;
		rotation.z = 0;
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);
	}

	/// <summary>
	/// Moves toward destinationPoint. The ReturnToRunOthers call is skipped if it already ran this
	/// frame.
	/// </summary>
	private void Chase ()
	{
		ReturnToRunOthers ();

		if (inAnimation) {
			inAnimation = false;
		}
		agent.SetDestination (destinationPoint);
	}

	public void Attack ()
	{
		// The cooldown gate. Every branch that fires moves attackTime forward, except
		// ThunderSword, which has its own gate.
		if (Time.time > attackTime) {
			inAnimation = true;
			switch (connector.GunSelected.Type) {
			case GunType.Sniper:
				StartCoroutine (ShootAI());
				attackTime = Time.time + rangeAttackRepeatTime;
				break;
			case GunType.Pistol:
				StartCoroutine (ShootAI());
				attackTime = Time.time + rangeAttackRepeatTime;
				break;

			case GunType.Knife:
				// The knife only swings inside melee range, and for non-AI it also runs the
				// camera-ray hit test.
				if (distancePlayer < attackFromMelee) {
					StartCoroutine (DoAnimation (animNameOther [16]));
					attackTime = Time.time + rangeAttackRepeatTime;
					if (!connector.isAI) {
						HitByMelee ();
					}
				}
				break;
			case GunType.StaffShooting:
				// The staff attacks only within 40 units, and the egg below only within 15.
				if (distancePlayer < 40) {
					StartCoroutine (DoAnimation (animNameOther [21]));
					attackTime = Time.time + rangeElementalAttackRepeatTime;
					ParticleShoot();
				}
				break;
			case GunType.ThunderSword:
				// ThunderSword alternates: it fires once, then stays locked out for waitTimer and 3–8 s.
				if (canShootForTesla) {
					// With waitTimer at 0.5 and timerForController at 5, the next strike comes
					// about 5.5 s later.
					canShootForTesla = false;
					connector.ShootThunderSwordBot ();
					float timerForController = Random.Range (3f, 8f);
					float waitTimer = Random.Range (0.25f, 1f);
					StartCoroutine (ShootControllerForTesla (timerForController, waitTimer));
				}
				break;

			case GunType.Dynamite:
				StartCoroutine (DoAnimation (animNameOther [21]));
				attackTime = Time.time + rangeElementalAttackRepeatTime;
				ParticleShoot ();
				break;
			case GunType.Egg:
				if (distancePlayer < 15) {
					attackTime = Time.time + rangeAttackRepeatTime;
					StartCoroutine (DoAnimation (animNameOther [21]));
					ParticleShoot ();
				}
				break;

			// Other gun types shoot with meleeAttackRepeatTime as the cooldown.
			default:
				StartCoroutine (ShootAI());
				attackTime = Time.time + meleeAttackRepeatTime;
				break;


			}
			// inAnimation is cleared before Attack returns, as well as by the coroutines when they
			// end.
			inAnimation = false;
		}
	}

	/// <summary>
	/// Ray toward Player, at most attackToDealDmg long. A body or head collider other than this
	/// character's own applies damage to the current Player, whichever object the ray hit.
	/// </summary>
	private void ShootRay ()
	{
		int layerMask11 = 1 << 2;
		layerMask11 = ~layerMask11;

		Vector3 direction = Player.position - transform.position; //The direction your object will move

		if (Physics.Raycast (transform.position, direction, out hit, attackToDealDmg, layerMask11)) {
			if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject) {
				HitEnemy ();
			} else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject) {
				HitEnemyHeadShot ();
			}
		}
	}

	/// <summary>
	/// Applies the full gun damage to Player in single player and records this character as the
	/// attacker.
	/// </summary>
	public void HitEnemy()
	{
		if (Player != null) {
			HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage> ();
			if (Constants.IS_SINGLE_PLAYER) {
				HDscript.myAttacker = transform.name;
				HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, 1);
			}
		} else {
			gManager.GetEnemyForMeExclude (transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}

	public void HitEnemyHeadShot()
	{
		if (Player != null) {
			// Head shots show the sparkle, deal 1.3 times the damage, truncated, and announce the
			// shot.
			sparcleEffect.SetActive (true);
			Invoke ("StopSparcleEffect", 0.15f);
			HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage> ();
			if (Constants.IS_SINGLE_PLAYER) {
				HDscript.myAttacker = transform.name;
				HDscript.JustHitedSinglePlayer ((int)(connector.GunSelected.Damage * 1.3f), 1);
			}
			gManager.ChickNotification(transform.name + " accomplished head shot");

		} else {
			gManager.GetEnemyForMeExclude (transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}

	/// <summary>
	/// Each call makes the AI faster and widens its chase. For example, three calls add 0.6 to
	/// moveSpeed and 12 to chaseRange.
	/// </summary>
	public void ApplyDamage () 
	{
		moveSpeed += 0.2f;
		lookAtDistance = 25f;
		chaseRange += 4;
	}

	public void ResetMe()
	{
		// Uses this GameObject's Animation component, which need not be the avatar's anim.
		GetComponent<Animation>().Stop();
		destroyed = false;
		moveSpeed = 5f;
		inAnimation = false;
	}
	
	public void Reset()
	{
		moveSpeed = 5f;
		inAnimation = false;
	}

	/// <summary>
	/// Clears inAnimation once the clip's full length has passed.
	/// </summary>
	IEnumerator DoAnimation (string animationName)
	{
		anim.CrossFade(animationName);
		yield return new WaitForSeconds(anim[animationName].length);
		inAnimation = false;
	}

	private IEnumerator ShootAI()
	{
			// The ray, the clip and the sound happen at once. The coroutine then waits
			// rangeAttackRepeatTime before clearing inAnimation.
			ShootRay ();

			ShootAIAnimation ();

			//PLay sound
			connector.WeaponAudio.StartShooting ();

		yield return new WaitForSeconds(rangeAttackRepeatTime);
		inAnimation = false;
	}

	public void MakeDamageWithDamage()
	{
		if (connector.isMine && !destroyed && Player != null) {
			try {
				float distance = Vector3.Distance (Player.transform.position, transform.position);
				// The reach is 1.5 units shorter than melee range. A knife on difficulty 1, with
				// melee range 4, hits within 2.5, and the default melee range of 2 gives 0.5.
				if (distance <= attackFromMelee - 1.5f) {
					HealthAndDamage hDamage = Player.GetComponent<HealthAndDamage> ();
					if (Constants.IS_SINGLE_PLAYER) {
						hDamage.myAttacker = transform.name;
						hDamage.JustHitedSinglePlayer (connector.GunSelected.Damage, 1);
					}
				}
			} 
			catch (System.Exception ex) {
				// Any exception from the damage call is logged and not passed on.
				Debug.Log ("greska" + ex.Message);
			}
		} 
	}

	private void AttackSound(bool melee)
	{
		if (melee) {//ako je melee attack
			// Random.Range with ints returns 0 to 3, one for each of the four clips.
			int zvukRan = Random.Range (0, 4);
			switch (zvukRan) {
			case 0:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
				break;
			case 1:
				GetComponent<AudioSource>().clip= (AudioClip)Resources.Load("Audio/Kripovi/Zombie2", typeof(AudioClip));
				break;
			case 2:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie3", typeof(AudioClip));
				break;
			case 3:
				GetComponent<AudioSource>().clip= (AudioClip)Resources.Load("Audio/Kripovi/Zombie4", typeof(AudioClip));
				break;
			default:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
				break;
			}
		} else {//ako je zvuk oruzja
			// Loads one of the gun's audio paths at random and plays it as a one-shot.
			GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.GunSelected.PathToWeaponAudio[Random.Range(0,connector.GunSelected.PathToWeaponAudio.Length)], typeof(AudioClip));
		}
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);//pusti zvuk
	}

	/// <summary>
	/// Tunes AI ranges, speed and cooldowns by Constants.DIFICULTY and connector.animType.
	/// Difficulty 1 covers most ranged guns plus Knife, Tesla and ForceLightning, difficulty 2 only
	/// Pistol and Shotgun, and any other combination leaves the values as they were.
	/// </summary>
	private void SetParams()
	{
		switch (Constants.DIFICULTY) 
		{
		case 1:
			switch (connector.animType) 
			{
			case GunType.Pistol:
				chaseRange = 6f;
				moveSpeed = 12f;
				damping = 10f;
				attackToDealDmg = 50f;
				attackFromMelee = 2f;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f;
				lookAtDistance = 25f;//da li se okrece i gleda ka protivniku
				break;
			case GunType.Shotgun:
			case GunType.Rifle:	
			case GunType.MachineGun:
			case GunType.GrenadeLauncher:
				chaseRange = 15f;
				moveSpeed = 12f;
				damping = 10f;
				attackToDealDmg = 50f;
				attackFromMelee = 2f;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f;
				lookAtDistance = 25f;//da li se okrece i gleda ka protivniku
				break;
			case GunType.Sniper:
				// A difficulty-1 sniper gets a chaseRange of 0, with a 100-unit ray for its shots.
				chaseRange = 0f;
				moveSpeed = 12f;
				damping = 10f;
				attackToDealDmg = 100f;
				attackFromMelee = 2f;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f;
				lookAtDistance = 25f;//da li se okrece i gleda ka protivniku
				break;
			case GunType.Knife:
				chaseRange = 2f;
				moveSpeed = 12f;
				damping = 10f;
				attackToDealDmg = 3f;
				// A difficulty-1 knife user gets a melee range of 4, above the usual 2.
				attackFromMelee = 4f;
				attackFromRange = 2f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f;
				lookAtDistance = 25f;//da li se okrece i gleda ka protivniku
				break;
			case GunType.Tesla:
			case GunType.ForceLightning:
				chaseRange = 2f;
				moveSpeed = 12f;
				damping = 10f;
				attackToDealDmg = 10f;
				attackFromMelee = 1f;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f;
				lookAtDistance = 25f;//da li se okrece i gleda ka protivniku
				break;
			}
			break;
		case 2:
			switch (connector.animType) 
			{
			case GunType.Pistol:
				lookAtDistance = 25f;//da li se okrece i gleda ka protivniku
				chaseRange = 8f;
				moveSpeed = 8f;
				damping = 6f;
				attackFromMelee = 2f;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f;
				break;
			case GunType.Shotgun:
				lookAtDistance = 25f;//da li se okrece i gleda ka protivniku
				chaseRange = 8f;
				moveSpeed = 8f;
				damping = 6f;
				attackFromMelee = 2f;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f;
				break;
			}
			break;
		}
	}
		
	public void SetShooter()
	{
		Player = Helpers.GetShooter().transform;
	}

	public void SniperColides(Transform sniperCollider)
	{
		// Reacts only to the sniper it is targeting. It stops in place, switches to Shoot and
		// starts retargeting.
		if (Player == sniperCollider) {
			destinationPoint = transform.position;//idi blizu mog shootera
			agent.SetDestination(destinationPoint);
			agent.Stop();

			state = State.Shoot;
			anim.CrossFade(animNameOther[11]);
			StartCoroutine ("ChangeSniperTarget");
		}
	}

	private IEnumerator ChangeSniperTarget()
	{
		// Every 1.5 s, while no shop or pause is open and no aim is in progress, it asks gManager
		// for a target seen from the first-person camera and starts aiming at it. It runs until
		// stopped by name.
		while (true) {
			if (!gManager.inShop && !Constants.PAUSED && agent!=null) {
				if (!inRotation) {
					GameObject go = gManager.GetMeEnemyforSniper (connector.cameraFPS.gameObject);
					if (go != null) {
						Player = go.transform;
						inRotation = true;
						StartCoroutine (AIShootOnEnemy ());
					}
				}
			}
			yield return new WaitForSeconds (1.5f);
		}
	}

	private IEnumerator AIShootOnEnemy()//rotiranje protiv snipera, gubi se live jel je bas sporo da rotira
	{
		// Turns toward the target every frame. Once within 10 degrees, it fires one ray from the
		// first-person camera toward the target's Teme child.
		while (inRotation) {
			if (Player != null) {
				LookAt ();
				float angle = Vector3.Angle (Player.position - transform.position, transform.forward);
				if (Vector3.Angle (Player.position - transform.position, transform.forward) < 10) {

					int layerMask11 = 1 << 2;
					layerMask11 = ~layerMask11;

					Ray ray = new Ray (connector.cameraFPS.transform.position, Player.transform.FindChild ("Teme").transform.position - connector.cameraFPS.transform.position);

					//if you want to see your direction like a ray
					Debug.DrawRay (connector.cameraFPS.transform.position, (Player.transform.position - connector.cameraFPS.transform.position) * 50, Color.blue); 

					// Damage counts only when the hit collider's parent is the target. Any ray
					// result ends the loop, so each target acquired gets one shot.
					if (Physics.Raycast (ray, out hit, attackToDealDmg, layerMask11)) {
						if (hit.transform.parent == Player) {
							sparcleEffect.SetActive (true);
							Invoke ("StopSparcleEffect", 0.15f);

							HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage> ();
							if (Constants.IS_SINGLE_PLAYER) {
								HDscript.myAttacker = transform.name;
								HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, 1);
							}

							inRotation = false;
						} else {//ako nije hit player izadji iz funkcije iako je koicidencija
							inRotation = false;
						}
					}
					else {
						inRotation = false;
					}
				}
			} else {
				inRotation = false;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Ovde kreće novi život igrača
	/// </summary>
	public void RespawnPlayer()
	{
		// Shows the avatar and the current weapon again and restores full health before the
		// character is moved.
		connector.avatarCustomSkin.UnHideAvatar ();
		GameObject goRem=CheckHand (connector.GunSelected.Name);
		if (goRem != null) {
			goRem.SetActive (true);
		}
		isEnemyInWay = false;

		//Set max health
		hDamage.SetMaxHealth();

		// The int form of Random.Range excludes 3, so spawn position 1 or 2 is used.
		int pos_Random = UnityEngine.Random.Range (1, 3);
		transform.position = connector.gManager.GetSpawnPosition (pos_Random);

		gameObject.SetActive (true);

		// Respawned characters always take weapons[2]. A sniper keeps its current target, and
		// others target the shooter.
		ChangeWeapon (connector.weapons [2]);
		if (connector.animType != GunType.Sniper) {
			Player = Helpers.GetShooter ().transform;
		}

		if (connector.isMine) {
			state = State.Chase;
		}

		if (Player != null) {
			destinationPoint = Player.position;
			agent.SetDestination (destinationPoint);
			agent.Resume ();
		}

		destroyed = false;
	}

	public void MovePlayerToStartingPos()
	{
		//na pocetnu poziciju izabranog rezima

		//da nevidi isparavanje
		connector.avatarCustomSkin.HideAvatar ();
		// Hides the avatar and weapon, sets destroyed so the Chase branch stops acting, clears the
		// path and ends any sniper aim before moving to the farthest spawn.
		GameObject goRem = CheckHand (connector.GunSelected.Name);
		if (goRem != null) {
			goRem.SetActive (false);
		}
		destroyed = true;


		destinationPoint = transform.position;
		agent.SetDestination (destinationPoint);

		inRotation = false;
		StopCoroutine ("ChangeSniperTarget");


		transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
		// The respawn is scheduled 1.5 s later only when fewer than seven network connections
		// exist.
		if (Network.connections.Length < 7) {
			Invoke ("RespawnPlayer", 1.5f);
		}
	}

	public void EnemyJoined(Transform enemy)
	{
		// A new enemy becomes the target only when there is none.
		if (Player == null) {
			Player = enemy;
		}
	}

	public void EnemyLeaved(Transform enemy)
	{
		// When the current target leaves, gManager picks another enemy, excluding this character
		// and its guard.
		if (Player == enemy) {
			Player=gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector ,hDamage.myTeam);
		}
	}

	/// <summary>
	/// Someones the died.
	/// </summary>
	/// <param name="netviewId">id player who died.</param>
	/// <param name="destroyedPlayer">nmae who died.</param>
	/// <param name="attacker">name attacker.</param>
	public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId)
	{
		// If the dead player was the target, gManager picks a new target. A kill where attacker
		// and victim share a name is announced as a suicide.
		Transform playerFromKillingChannel = gManager.GetPlayerFromNetViewID (netviewId);
		if (playerFromKillingChannel == Player) {
			Player = gManager.GetEnemyForMeExclude (Player, connector.MyGuardCharConnector, hDamage.myTeam);
			isEnemyInWay = false;
		}

		if (destroyedPlayer == attacker) {
			gManager.GlobalNotification (destroyedPlayer + " suicide", true);
		} else {
			gManager.GlobalNotification (attacker + " killed " + destroyedPlayer, true);
		}
	}

	private void CreateVRCamera()
	{
		//UI CAMERA
		Camera uiCamera = gManager.pnlHud.transform.parent.FindChild ("UI Camera").GetComponent<Camera> ();

		//OBICNA KAMERA JOS JEDNA
		GameObject vrCamera = Object.Instantiate(uiCamera.gameObject);
		// Clones the UI camera under the same parent and copies its settings, then splits the
		// view: the original takes the left half and the copy starts at the middle.
		vrCamera.transform.parent = uiCamera.transform.parent;
		vrCamera.transform.position = uiCamera.gameObject.transform.position;
		Camera vrCam = vrCamera.GetComponent<Camera> ();
		vrCam.CopyFrom (uiCamera);

		//PROZORI LEVI I DESNI
		uiCamera.rect = new Rect (0, 0, 0.5f, 1);
		vrCam.rect = new Rect (0.5f, 0, 1, 1);
	}

	private IEnumerator NewVRCam()
	{
		GameObject VRCamera = gManager.pnlHud.transform.parent.gameObject;
		// If the HUD's parent is not active yet, it waits one frame at a time until it is, then
		// creates the camera.
		if (VRCamera.activeInHierarchy) {
			CreateVRCamera ();
		} else {
			while (!VRCamera.activeInHierarchy) {
				yield return new WaitForEndOfFrame ();
			}
			CreateVRCamera ();
		}
	}

	public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
	{
		// The only place anim is assigned. It is set before Initialize so later clip calls have
		// it.
		anim = goAvatar.GetComponent<Animation> ();//animacije za ostale 
		initialized = true;
		connector = con;
		Initialize ();
	}

	public void PlayAnimation()
	{
		//nemam pravu animaciju
	}

	public void CameraFPSOnOff(bool camBool)
	{
		// Switches the first-person camera on the connector on or off.
		connector.cameraFPS.enabled = camBool;
	}

	private void CreateVRCameraOrWait()
	{
		StartCoroutine ("NewVRCam");
	}

	public Transform GetPlayer()
	{
		return Player;
	}

	public void StopMonster()
	{
		// Disabling the component stops Update. Coroutines already started keep running.
		enabled = false;
	}

	private void StartStopMe(bool StopOrStart)
	{
		// true stops both the component and the agent. false turns the component back on and
		// enables the agent only for owned AI.
		if (StopOrStart) {
			enabled = false;
			agent.Stop ();
			agent.enabled = false;
		}  else {
			enabled = true;
			if (connector.isMine && connector.isAI) {
				agent.enabled = true;
			}
		}
	}

	private IEnumerator ShootControllerForTesla(float timer, float waitTimer)
	{
		yield return new WaitForSeconds (waitTimer);
		// canShootForTesla is set false again after the short wait and set true only after the
		// longer timer.
		canShootForTesla = false;
		yield return new WaitForSeconds (timer);
		canShootForTesla = true;
	}

	public void NextCurve(){ }
}
