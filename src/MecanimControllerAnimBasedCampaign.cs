/*
 * Drives a character's Mecanim Animator and, for AI bots, a NavMeshAgent-based fight loop. Setup
 * comes through StartFromCharConnector or SetAnimsOnAvatar, which set the connector and call
 * Initialize; only SetAnimsOnAvatar and ToggleTPSCamera assign the animator, and Update reads it
 * on its first line, so one of them must run first. Each frame Update runs whole-body moves
 * (slide, vault, lightsaber dash) with raycasts and target matching. It then feeds locomotion
 * parameters, from input for the local player and from position change for remote and AI
 * characters, and runs the Chase/Shoot/Wait loop for bots this client owns. Shooting, reloading
 * and weapon changes raise animator layer 1 to full weight and set the "MecanimStateMachine"
 * integer, then a delayed Invoke lowers it again; the methods at the end apply animator values
 * that arrive over the network.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class MecanimControllerAnimBasedCampaign : MonoBehaviour, IAnimConnector {

	#region variables

	/// <summary>
	/// True while a whole-body action (slide, vault, in-place knife strike) runs; Update then moves
	/// the animated child's offset onto this transform, ProcessSlide and ProcessVault will not
	/// start another action, and IsInActionOff clears it.
	/// </summary>
	public bool inAction;
	#region anim state
	/// <summary>
	/// When set, Update calls ProcessSlide every frame, which raycasts for an "Obstacle" ahead and
	/// drives the animator's Slide bool.
	/// </summary>
	private bool Slide; 
	private bool Vault;
	/// <summary>
	/// Set by the knife branch of Shoot (and its network mirror) when CanLightSaberAnimOn is true;
	/// while set, Update runs ProcessLightSaberAnimation and Jump is ignored.
	/// </summary>
	public bool LightSaberAnimOn;
	/// <summary>
	/// Chooses what a knife strike does: true starts the lightsaber dash, false starts an in-place
	/// action that records the current position; LightSaberAnimOffFromTrigger flips it.
	/// </summary>
	public bool CanLightSaberAnimOn;
	/// <summary>
	/// With this set, the local human player's CharacterController follows the animator curve
	/// "Collider", so a slide or vault clip can switch collision off part-way through.
	/// </summary>
	public bool DeactivateCollider;
	/// <summary>
	/// Gates every MatchTarget call in ProcessMatchTarget; with it false, slide, vault and
	/// lightsaber clips play without being pulled toward m_Target.
	/// </summary>
	public bool MatchTarget;
	#endregion

	/// <summary>
	/// Values written as integers to the animator parameter "MecanimStateMachine": none 0, reload
	/// 1, changeWeapon 2, shoot 3, die 4, jump 5.
	/// </summary>
	public enum MecanimStateMachine { none, reload, changeWeapon, shoot, die, jump }
	private bool move ;
	private float reloadDuration;
	private float punchDuration;

	/// <summary>
	/// World point the animator is asked to reach during a matched clip; ProcessSlide, ProcessVault
	/// and ProcessLightSaberAnimation write it and ProcessMatchTarget reads it.
	/// </summary>
	private Vector3 m_Target = new Vector3 ();
	/// <summary>
	/// Normalized-time window of the vault clip (40% to 51% of its length) during which MatchTarget
	/// pulls the left hand onto m_Target.
	/// </summary>
	private const float m_VaultMatchTargetStart = 0.4f;
	private const float m_VaultMatchTargetStop = 0.51f;

	/// <summary>
	/// Window for slide matching, 11% to 40% of the clip; ProcessMatchTarget also uses it for the
	/// lightsaber state.
	/// </summary>
	private const float m_SlideMatchTargetStart = 0.11f;
	private const float m_SlideMatchTargetStop = 0.4f;

	//when I want to go from out side wall to light saber wall, I save position before enter wall
	private Vector3  posBeforeWallEnterOnLightsaber = Vector3.zero;

	private Vector3 start;
	private Vector3 end;
	/// <summary>
	/// Child found by name the first time an action starts; during inAction the animator transform
	/// is snapped back to its local position each frame.
	/// </summary>
	private Transform avatarReferencePosition;
	private CharacterController m_Controller;

	/// <summary>
	/// Last melee ray distance; HitByMelee applies damage only when it is below maxDistance (2),
	/// even when the ray length attackToDealDmg is longer.
	/// </summary>
	float distance;
	float maxDistance = 2.0f;

	bool jumping;

	/// <summary>
	/// Projectile pool found in Start; ParticleShoot takes every thrown object from it, so Start
	/// must have run before a throw.
	/// </summary>
	BombPool allBombs;

    /// <summary>
    /// Current AI mode; changed only inside the bot logic, Initialize and the weapon-change
    /// callbacks.
    /// </summary>
    State state;
	MecanimStateMachine myStateMachine;
	private Animator anim;	
	GameManager gManager;
	public GameObject weaponGameObject;
	private GameObject rocketPrefab;
	public GameObject[] rocket;
	private Transform roketTransform;
	
	/// <summary>
	/// Position from the previous ReturnToRunOthers call; the difference to the current position
	/// gives the movement direction fed to the animator.
	/// </summary>
	private Vector3 oldPos = Vector3.zero;
	private Vector3 oldPositionMecanim = Vector3.zero;
	private Vector3 lastPos = Vector3.zero;

	#region AI
	/// <summary>
	/// Set by Die and cleared 3.5 s later by IAmOtherAndNotDead; while true, remote human
	/// characters skip ReturnToRunOthers so the death clip is not overridden.
	/// </summary>
	bool iAmOtherAndDead;
	/// <summary>
	/// Doubles as the running flag for CheckIfPlayerInMyWay: Update's chase branch sets it before
	/// starting the coroutine, which clears it after one 0.2 s pass, so at most one scan runs at a
	/// time.
	/// </summary>
	bool isEnemyInWay;

	/// <summary>
	/// True while AIShootOnEnemy is turning toward a sniper target; ChangeSniperTarget picks no new
	/// target until it drops back to false.
	/// </summary>
	bool inRotation;

	/// <summary>
	/// Cooldown flag for the ThunderSword bot attack; Attack clears it and ShootControllerForTesla
	/// restores it.
	/// </summary>
	bool canShootForTesla = true;

	bool destinationRun;
	/// <summary>
	/// Last NavMeshAgent destination requested; the bot logic picks a new point once it is within
	/// 1.2 units of it.
	/// </summary>
	Vector3 destinationPoint;
	Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// True from MovePlayerToStartingPos until a respawn method runs; blocks chasing and
	/// MakeDamageWithDamage.
	/// </summary>
	public bool destroyed;
	#endregion

	private GameObject bulletPrefab;
	private GameObject bulletSpawn;

	private HealthAndDamage  hDamage;

	private UnityEngine.NavMeshAgent agent;

	private RaycastHit hit;
    /// <summary>
    /// Current target, also reached through the Player property; bot movement, aiming and damage
    /// all act on it.
    /// </summary>
    public Transform player;
	/// <summary>
	/// The tuning fields from here to attackTime are overwritten by SetParams according to
	/// difficulty and weapon type.
	/// </summary>
	private float lookAtDistance = 25.0f;
	private float chaseRange = 8.0f;
	private float moveSpeed = 8.0f;
	private float damping = 2f;
	public float attackFromMelee = 2.0f; // attack range
	private float attackFromRange = 15; // attack range
    private int meleeAttackRepeatTime = 1;
    private float rangeAttackRepeatTime = 1f;
    private float rangeElementalAttackRepeatTime = 2.2f;
	public float attackToDealDmg = 3.0f; // attack range
	private bool inAnimation = false;
	private int locationCounter;
	public float distancePlayer;
	/// <summary>
	/// Time.time before which Attack does nothing; Initialize seeds it with Time.deltaTime, a tiny
	/// value, so a bot's first attack is allowed at once.
	/// </summary>
	private float attackTime = 0.0f;

	private float distanceToDestination = 0.0f;


	private float lookSmoother = 3.0f;

	/// <summary>
	/// v and h are the local forward and sideways movement fed to VelocityZ and VelocityX; Move
	/// sets them for the local player and ReturnToRunOthers derives them from position change.
	/// </summary>
	private float v = 0;
	private float h;

	private float lookWeight;
	private Transform targetHeadLooking;

	private CharConnector connector;
    /// <summary>
    /// Update's locomotion and AI logic run only once this is set by StartFromCharConnector or
    /// SetAnimsOnAvatar.
    /// </summary>
    private bool initialized = false;

	/// <summary>
	/// Material index shared by the egg in hand and the egg thrown, so both show the same skin;
	/// ParticleShoot rolls a new one after each throw.
	/// </summary>
	private int EggRandomSkinIndex;
	/// <summary>
	/// Delay last computed for the reset Invokes of the reload, fire and weapon-change animations.
	/// </summary>
	private float animationDuration;

	#endregion

	public Transform Player{
		get{
			return this.player;
		}
		set{
			this.player = value;
		}
	}

    /// <summary>
    /// Entry point when the connector is already known; it sets initialized before Initialize so
    /// the next Update runs the character logic, but leaves the animator unassigned.
    /// </summary>
    public void StartFromCharConnector(CharConnector cCon)
    {
        this.initialized = true;
        this.connector = cCon;
        this.Initialize();
    }

	// Use this for initialization
	void Start () {
		// BombPool lookup is done here rather than in Initialize, so it happens once per component
		// regardless of how initialization is reached.
		allBombs = FindObjectOfType<BombPool>();
	}

	/// <summary>
	/// Only the Reload event does work, raising the upper-body layer and the reload state; the
	/// other values are accepted and ignored.
	/// </summary>
	void AnimationEvent(AnimEnum animEnum) {
		switch(animEnum) {
			case AnimEnum.Shoot:
				break;
			case AnimEnum.Reload:
				ReloadMecanimValues();
				break;
			case AnimEnum.walk:
				break;
			case AnimEnum.idle:
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Collects components and game-manager hooks, then sets up navigation by ownership: human
	/// characters keep the agent only in single player, AI owned by another client waits with its
	/// agent off, and AI owned here enables the agent, loads its projectile and starts chasing.
	/// </summary>
	void Initialize()
	{	
        if (this.connector == null)
        {
            this.connector = this.transform.GetComponent<CharConnector>();
        }

		m_Controller = this.GetComponent<CharacterController>();
		
		agent = this.transform.GetComponent<UnityEngine.NavMeshAgent>();
		
		gManager = connector.gManager;
		hDamage = connector.hDamage;
		
		// Subscribing first and then checking IsGameFinished covers a character set up after the
		// match ended: StartStopMe(true) disables this component and its agent at once.
		gManager.onGameIsFinished += StartStopMe;									
		if(gManager.IsGameFinished) {
			StartStopMe(true);
		}
		
		
		if(!connector.isAI) {
			if(!Constants.IS_SINGLE_PLAYER) {
				agent.enabled = false;	
			}

			if(connector.isMine) {
				
				bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}
		}
		else
		{
			if(!Constants.IS_SINGLE_PLAYER) {
				agent = this.transform.GetComponent<UnityEngine.NavMeshAgent>();
			}

			if(!connector.isMine) {				
				state = State.Wait;
				agent.enabled = false;
			}
			else {
				agent.enabled = true;

				bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}


			if(connector.isMine) {
                state = State.Chase;
			}
        }

		if( connector.isAI ) {
		

			attackTime = Time.deltaTime;
			
			SetParams();
			
			// These events keep a bot supplied with a target: EnemyJoined fills an empty Player,
			// EnemyLeaved replaces a target that left.
			gManager.enemyArrived += EnemyJoined;
			gManager.enemyDisconnected += EnemyLeaved;
			
			if(Player == null) {
				Player = gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);

			}
		}
	}
	

	#region shoot
	/// <summary>
	/// Called on the shooting frame; most ranged weapons play the shot sound, report the shot
	/// through AutomaticShootFromCharacter, flash the muzzle sparkle for 0.15 s and start
	/// MecanimFire; weapons with no case do nothing.
	/// </summary>
	public void Shoot() {

		switch(connector.animType) { // this function occurs in the shooting frame
		case GunType.Hand:
			// Hand repeats MecanimFire's steps inline, without its activeSelf check before the
			// coroutine starts.
			anim.SetLayerWeight(1,1);
			SetStateMachine(MecanimStateMachine.shoot);
            
            CancelInvoke ("ResetMecanimFire");
			StartCoroutine(GetCurrentStateAnimationClipDuration());
			
			break;
		case GunType.Pistol:

			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter();
			connector.StartSparcle();
			connector.Invoke("StopSparcleEffect",0.15f);
			MecanimFire();
			
			break;

		case GunType.Shotgun:
			MecanimFire();
			
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter(); 
			connector.StartSparcle();
			connector.Invoke("StopSparcleEffect",0.15f);
			break;
			
		case GunType.Rifle:
			//Audio
			connector.WeaponAudio.StartShooting();
			//Send stats or AI
			gManager.AutomaticShootFromCharacter();
			//Particle
			connector.StartSparcle();
			connector.Invoke("StopSparcleEffect",0.15f);
			MecanimFire();

			break;
		case GunType.Sniper:

			connector.WeaponAudio.StartShooting();
			MecanimFire();
			// For snipers the muzzle sparkle is shown only when the game manager reports the
			// sniper view as not visible for it.
			if(!gManager.IsSniperVisibleForSparkle()) {
				connector.StartSparcle();
				connector.Invoke("StopSparcleEffect",0.15f);
			}
			
			
			// For these two gun names the sniper view is hidden and CallCanShootAfterReload is
			// called in place of AutomaticShootFromCharacter; EndShoot also plays the reload
			// animation for them.
			if(connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX" ) {
				gManager.HideSniper();
				gManager.CallCanShootAfterReload();

			}
			else {
				gManager.AutomaticShootFromCharacter();
			}
			
			break;
		case GunType.Bomb:
			MecanimFire();
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter();	//salje podatke o pucanju
			break;
		case GunType.MachineGun:
			MecanimFire();
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter();
			connector.StartSparcle();
			connector.Invoke("StopSparcleEffect",0.15f);
			break;
		case GunType.GrenadeLauncher:

			connector.WeaponAudio.StartShooting();
			
			
			// Ten grenades are built on first use under a new empty parent, all inactive and named
			// "Grenade_AMO", the name ExplosionPosition matches to choose a blast radius of 4.
			if(rocket.Length == 0) {
				GameObject goMun = new GameObject();
				
				if(rocketPrefab == null) {
					rocketPrefab = (GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
				}
				// Grenades launch from the WeaponPos.vrh transform of the "Grenade_Launcher" child
				// of the first-person weapon holder.
				roketTransform = connector.weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;
				
				rocket = new GameObject[10];

				for(int i = 0; i < 10; i++ ) {
					rocket[i] = (GameObject) Instantiate(rocketPrefab,roketTransform.position,roketTransform.rotation);
					rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
					rocket[i].transform.parent = goMun.transform;						
					
					
					rocket[i].SetActive(false);


					rocket[i].name = "Grenade_AMO";
					
					
					
				}
			}
			
			// Searches for the first inactive grenade; if index 9 is reached and it is active too,
			// number becomes -1 and the loop ends. Example: grenades 0 and 1 in flight, 2
			// inactive, so number ends at 2.
			int number = -1;
			bool notInactiveFound = false;
			do	{
				number++;
				
				if (!rocket[number].activeInHierarchy){
					notInactiveFound = true;
				}
				
				if(number == 9 && !notInactiveFound) {
					notInactiveFound = true;
					number = -1;
				}


			}while(!notInactiveFound);
			

			
			// number is -1 only when all ten grenades are active, in which case none is launched
			// but the shot is still reported and animated.
			if(number >= 0) {
				rocket[number].transform.position = roketTransform.position;
				rocket[number].transform.rotation = roketTransform.rotation;
				
				rocket[number].SetActive(true);
				
				// Velocity is zeroed before the push so a reused grenade does not keep its last
				// flight; the force is 1000 along the muzzle's forward axis.
				rocket[number].GetComponent<Rigidbody>().velocity = Vector3.zero;
				rocket[number].GetComponent<Rigidbody>().AddForce( roketTransform.forward * 1000 ) ;
				
				
			}
			
			
			gManager.AutomaticShootFromCharacter();
			MecanimFire();
			break;
		case GunType.Knife:
			// A knife strike arms the sword trigger, cancels any jump, then starts either the
			// lightsaber dash or an in-place action that records the current position.
			if(connector.swordCollider != null) {
				connector.swordCollider.canTrigger = true;		
			}
			ChangeAnimData("jump",false);

			if(CanLightSaberAnimOn) {
				LightSaberAnimOn = true;
			}
			else {
				if(avatarReferencePosition == null) {
					avatarReferencePosition = this.transform.Find("avatarReferencePosition");
				}
				inAction = true;
				posBeforeWallEnterOnLightsaber = this.transform.position;
			}


			// Shooting and the player motor stay off until IsInActionOff runs, or until the 4 s
			// CheckIfCanShoot fallback it schedules.
			Constants.CAN_SHOOT = false;
			
			connector.PlayerMotor.enabled = false;
			
			CancelInvoke ("ResetMecanimFire");

            // The chosen id goes to the state machine as shoot and to the float "AnimationID";
            // ChangeAnimStateKnifeShootDataNetworkIntM applies the same pair from network data.
            int animIDForKnife = connector.allAnimationsForLightsaber[(Random.Range(0,connector.allAnimationsForLightsaber.Length-1))];
            SetShootKnifeStateMachine(animIDForKnife);
            ChangeAnimData("AnimationID",(float)animIDForKnife);
			break;
		case GunType.nestoNestoNesto:
			gManager.AutomaticShootFromCharacter();
			MecanimFire();
			break;
		case GunType.nesto:
			break;
        case GunType.Tesla:
            connector.ShootTesla();
            MecanimFire();
            break;
        case GunType.ForceLightning:
            connector.ShootLightning();
            MecanimFire();
            break;
		case GunType.StaffShooting:
			MecanimFire();
			break;

        case GunType.ThunderSword:
            connector.ShootThunderSword();
            MecanimFire();
            break;

		case GunType.Dynamite:
		case GunType.Egg:
			MecanimFire();
			break;
		}
		
	}
	
	//Specific function for bombs and particle weapons. This is called from the animation event
	public void BombShoot() {

	}
	
	/// <summary>
	/// Throws a pooled projectile (egg, dynamite, staff bolts and similar). It works out a firing
	/// direction and destination, spawns from BombPool at the bullet spawn point, handles the egg
	/// skin and dynamite ammo, then sets the projectile up locally.
	/// </summary>
	public void ParticleShoot() {
		
		Ray ray;
		RaycastHit hit;
		// 4 is bit 2, which is Unity's built-in Ignore Raycast layer; inverting it makes the ray
		// hit every layer except that one.
		int mask = 4; // 3 bit = 1 or 9 etc
		mask = ~mask; // invert mask so we mask bitwise 1 
		bool useMainCameraForShooter = false;
		Vector3 shootoutDirection = Vector3.zero;
		Vector3 destinationOfBullet = Vector3.zero;
		
		// The local shooter aims from the screen centre in first person, or from an
		// accuracy-scattered screen point through the third-person camera; any other character is
		// treated as a bot aiming at its target.
		if(gameObject == Helpers.GetShooter()) {
			
			if( !Constants.TPS_CAMERA ) {

				
				GameObject go = Helpers.GetMainCameraGO();
				ray = go.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width/2,Screen.height/2));
				
			} else {			
				ray = connector.cameraTPS.ScreenPointToRay(gManager.GetSpotByAccuracy());
			}

		} else {
			ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());		
			useMainCameraForShooter = true;
		}
		
		// For the local shooter the destination is set only when the ray hits something tagged
		// other than "Untagged" or "Elemental Bullet"; otherwise it stays Vector3.zero and only
		// the camera's rotation gives the throw direction.
		if(!useMainCameraForShooter)
		{
			if (Physics.Raycast(ray,out hit, 1000f, mask) )
			{			
				if(hit.transform.tag != "Untagged" && hit.transform.tag != "Elemental Bullet")
					destinationOfBullet = hit.point;
			}
			
			shootoutDirection = Helpers.GetMainCameraGO().transform.eulerAngles;
		}
		else {
			destinationOfBullet = player.position;
			shootoutDirection = transform.eulerAngles;
		}
		
		// The network view id string is passed to the pool, which hands it to the spawned
		// projectile together with the skin index.
		string idong = GetComponent<NetworkView>().viewID.ToString();
		
		GameObject goHand = connector.CheckHand(connector.GunSelected.NameStatic);
		// The egg in hand gets the current random material before and after the throw so it
		// matches the egg just spawned.
		if(goHand != null && connector.GunSelected.NameStatic == "Egg") {
			goHand.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
		}

		GameObject go1 = allBombs.GetBomb(allBombs.GetThrowableID(connector.GunSelected.ID), 
										  connector.bulletSpawn.transform.position, 
										  shootoutDirection,
										  destinationOfBullet, idong,
										  EggRandomSkinIndex);

		// Only dynamite spends ammo here, one per throw, and refreshes the HUD count.
		if(connector.GunSelected.Type == GunType.Dynamite)
		{
			connector.GunSelected.BulletsNow --;
			gManager.ShowBullets();
		}
		
		
		if(goHand != null && connector.GunSelected.NameStatic == "Egg") {
			goHand.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
		}


		// The pool may return null; then no setup is done, but sound and egg-skin handling still
		// run.
		if(go1 != null) {
			WeaponBehaviour wb = go1.GetComponent<WeaponBehaviour>();

			allBombs.SetupAndShootLocal(go1, (int)wb.weaponType, EggRandomSkinIndex, this.connector);

			if(!wb.force) {
				wb.SetEnviroLocal(connector.isMine);
			}
		}
		

		
		// Dynamite and eggs are thrown without the weapon's shooting sound.
		if(connector.animType != GunType.Dynamite && connector.animType != GunType.Egg) {
			connector.WeaponAudio.StartShooting();
		}
		

		// A new skin index is rolled after the throw and shown on the egg in hand, so the next
		// throw uses it.
		if(goHand != null && connector.GunSelected.NameStatic == "Egg") {
			EggRandomSkinIndex = Random.Range(0,gManager.allMaterialForEggs.Count);
			goHand.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
		}
	}
	
	/// <summary>
	/// Melee hit for a human player: a ray from the screen centre of the current camera, length
	/// attackToDealDmg, damages only within maxDistance. Bots tagged "Enemy" get a GetDamaged
	/// message; players go through team and guard rules; a "TemeColider" hit uses the parent's
	/// health at 1.3 times damage.
	/// </summary>
	public void HitByMelee() {

		RaycastHit hit;
		Ray ray = connector.currentCamera.ScreenPointToRay (new Vector3 (Screen.width / 2, Screen.height / 2, 0));
		if (Physics.Raycast (ray, out hit, attackToDealDmg)) {
			if (hit.transform.tag == "Enemy") { // bot
				distance = hit.distance;
				if (distance < maxDistance) {
					hit.transform.SendMessage ("GetDamaged",connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);	
				}
			}
			// Team damage is blocked unless in deathmatch. With a guard, the guard itself is never
			// hit and is told through ExecuteDeffend to defend against the victim; the hit then
			// goes through JustHitedSinglePlayer with a direction from GetHited.
			if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject) { // online igrac
				distance = hit.distance;
				if (distance < maxDistance) {
					HealthAndDamage HDscript = hit.transform.GetComponent<HealthAndDamage>();
					if(!Constants.DEATHMACH) {
						if (HDscript.myTeam != hDamage.myTeam) {
							if(connector.MyGuardCharConnector) {
								if(HDscript.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
									HDscript.myAttacker = transform.name;
				                    HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, hit.transform));                    
								}
							} else{
								
							HDscript.myAttacker = transform.name;
			                HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, hit.transform));
							}
		                }
		            } else {
						if(connector.MyGuardCharConnector) {
							if(HDscript.connector != connector.MyGuardCharConnector) {
								connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
								HDscript.myAttacker = transform.name;
			                    HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, hit.transform));                    
							}
						} else {
							HDscript.myAttacker = transform.name;
			                HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, hit.transform));
						}
					}
				}
			}
			
			// Head hits multiply damage by 1.3 and truncate: a 25-damage weapon deals (int)32.5 =
			// 32; the direction is taken from the shooter returned by Helpers.GetShooter.
			if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject) { // headshot online igrac
				distance = hit.distance;
				if (distance < maxDistance) {
					HealthAndDamage HDscript = hit.transform.parent.GetComponent<HealthAndDamage>();
					
					
					if(!Constants.DEATHMACH) {

						if (HDscript.myTeam != hDamage.myTeam) {
							if(connector.MyGuardCharConnector) {
								if(HDscript.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
									HDscript.myAttacker = transform.name;
				                    HDscript.JustHitedSinglePlayer ((int) (connector.GunSelected.Damage * 1.3f) , gManager.GetHited (Helpers.GetShooter().transform, hit.transform));                    
								}	
							} else {
								HDscript.myAttacker = transform.name;
				                HDscript.JustHitedSinglePlayer ((int) (connector.GunSelected.Damage * 1.3f) , gManager.GetHited (Helpers.GetShooter().transform, hit.transform));                    
							}
						}
					} else {
						if(connector.MyGuardCharConnector) {
							if(HDscript.connector != connector.MyGuardCharConnector) {
								connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
								HDscript.myAttacker = transform.name;
			                    HDscript.JustHitedSinglePlayer ((int) (connector.GunSelected.Damage * 1.3f) , gManager.GetHited (Helpers.GetShooter().transform, hit.transform));                    
							}
						} else {
							HDscript.myAttacker = transform.name;
			                HDscript.JustHitedSinglePlayer ((int) (connector.GunSelected.Damage * 1.3f) , gManager.GetHited (Helpers.GetShooter().transform, hit.transform));                    
						}
					}
					
					gManager.ChickNotification("You hit his head!",false,false,false);
				}
			}
		}
	}
	
	 /// <summary>
	 /// Rocket launchers always go to the reload animation after a shot; other weapons only in the
	 /// cases below.
	 /// </summary>
	 public void EndShoot() {		
		if(connector.animType != GunType.RocketLauncher) {
			// Since && binds tighter than ||, this is true for a Sniper named "AWP" or for any gun
			// named "SniperX".
			if(connector.GunSelected.Type == GunType.Sniper && connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX") {
				ReloadMecanimValues();
				
			}
		
			if(connector.animType == GunType.StaffShooting || connector.animType == GunType.Bomb)
			{
				gManager.StopShoot();
			}
		}
		else {
			ReloadMecanimValues();
			
		}
	}
	
	/// <summary>
	/// Plays the reload sound, raises layer 1, sets the reload state and schedules ResetReloadAnim
	/// through EndReloadAnimCoroutine.
	/// </summary>
	private void ReloadMecanimValues() {
		connector.WeaponAudio.PlayReloadSound();
		anim.SetLayerWeight(1,1);
		SetStateMachine(MecanimStateMachine.reload);
		StartEndAnimCoroutine();
	}

	/// <summary>
	/// Remote version: no sound and no state write, since the reload state value has already come
	/// from the network.
	/// </summary>
	private void ReloadMecanimValuesOthers() {

		anim.SetLayerWeight(1,1);
		StartEndAnimCoroutine();
	}

	/// <summary>
	/// StaffShooting, ThunderSword and nestoNesto skip the reload animation and allow shooting at
	/// once; every other type, listed or not, plays the reload.
	/// </summary>
	public void ReloadWeapon() {
		switch(connector.animType) {
		case GunType.Pistol:
			ReloadMecanimValues();
			break;
			
		case GunType.Shotgun:
			ReloadMecanimValues();
			break;
			
		case GunType.Rifle:
		case GunType.GrenadeLauncher:
			ReloadMecanimValues();			
			
			break;
		case GunType.Sniper:
			ReloadMecanimValues();
			
			break;
		case GunType.RocketLauncher:
			ReloadMecanimValues();
			break;
		case GunType.Bomb: 
			ReloadMecanimValues();
			
			break;
		case GunType.MachineGun:
			ReloadMecanimValues();
			break;

        case GunType.Tesla:
            ReloadMecanimValues();
            break;

        case GunType.ForceLightning:
            ReloadMecanimValues();
            break;

		case GunType.StaffShooting:
			gManager.CanShootAfterReload();
			break;
        case GunType.ThunderSword:
            gManager.CanShootAfterReload();
            break;
		case GunType.nestoNesto:
			gManager.CanShootAfterReload();
			break;
		default:
			ReloadMecanimValues();
			
			break;
		}
	}
	#endregion
	
	
	/// <summary>
	/// Started by name so the coroutine can be addressed by string.
	/// </summary>
	private void StartEndAnimCoroutine(){
		
		StartCoroutine("EndReloadAnimCoroutine");
    }
	
	/// <summary>
	/// Waits for the end of the frame, then schedules the reset after a fixed 0.8 s regardless of
	/// the real clip length.
	/// </summary>
	IEnumerator EndReloadAnimCoroutine() {
		yield return new WaitForEndOfFrame();
		
		animationDuration = 0.8f;
		
		Invoke("ResetReloadAnim",animationDuration);
	}
	
	
	/// <summary>
	/// Ends the reload: state back to none and the upper-body layer off.
	/// </summary>
	public void ResetReloadAnim(){
		
		SetStateMachine(MecanimStateMachine.none);
		
		anim.SetLayerWeight(1,0);
		
	}
	
	/// <summary>
	/// A dancing character skips everything, including actions, matching, locomotion and AI.
	/// </summary>
	void Update() {
		if(IsDancing())
			return;
	
		#region anim state
		//one time global rotation animations (the ones where the character rotate whole body like slide, vault, lightsaber etc.)
		if(anim) {
			if(Slide)
				ProcessSlide();

			if(Vault)
				ProcessVault();

			if(LightSaberAnimOn) {				
				ProcessLightSaberAnimation();
			}

			if(DeactivateCollider && connector.isMine && !connector.isAI) {
				// Applied only to the local human player, whose CharacterController is the one
				// enabled in SetAnimsOnAvatar.
				m_Controller.enabled = anim.GetFloat("Collider") > 0.5f;
			}


			if(inAction) {				
				// While no lightsaber position is stored (zero), the root follows the animated
				// child horizontally while keeping its own height; the child is then put back to
				// the reference position, so its offset is moved onto this transform.
				if(posBeforeWallEnterOnLightsaber == Vector3.zero) {
					transform.position = new Vector3(anim.transform.position.x, transform.position.y, anim.transform.position.z);
				}
				anim.transform.localPosition = avatarReferencePosition.localPosition;
			}
			
			ProcessMatchTarget();
		}
		#endregion


		// Local humans drive locomotion from input only while shooting is allowed; remote humans
		// and all AI read movement from position change, and AI owned here also runs the
		// Chase/Shoot/Wait loop.
		if(initialized) {
            if (!connector.isAI)
            {
				if(connector.isMine) {
					if( Constants.CAN_SHOOT==true ) {
						ReturnToRun();
					}
				}
				else if(!iAmOtherAndDead) {
					ReturnToRunOthers();
	

				}
			}

            else if(connector.isAI)
            {
				ReturnToRunOthers();
                if(connector.isMine) {
					if(!gManager.IsGameFinished && Player!=null)
					{
						// Computed once per frame and read by ReturnToRunOthers, Attack and the
						// range checks below.
						distancePlayer = Vector3.Distance(Player.position, transform.position);						
						switch (state) {
							// ######
							// #CHASE#
							// ######
							
							case State.Chase:
								// Resume undoes any earlier StopMoving, so an agent stopped in
								// Shoot moves again once back in Chase.
								agent.Resume();
								
							if( Player!=null   )
							{
								// While chasing, chaseRange is raised to 100, so the range checks
								// below compare against 100 until SetParams sets it again.
								chaseRange = 100;
							}
							
							// Drops a target that is respawning or destroyed and asks the game
							// manager for another enemy.
							if(Player.tag == "Respawn" || Player.gameObject.GetComponent<HealthAndDamage>().destroyed) {						
								Player= gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);
							}
							
							LookAt();
							
							if(!destroyed && !inAnimation) {
								
								// Starts a new nearer-enemy scan only when the previous one has
								// finished.
								if(!isEnemyInWay) {
									isEnemyInWay  = true;
									StartCoroutine(CheckIfPlayerInMyWay());
								}
							
								Chase();
								
								if(DidIHitEnemy()) {
									
									// In melee range knife and hand attack. Other non-sniper
									// weapons switch to Wait and, after 0.4 to 1 s, may swap to
									// the knife; a sniper fires and starts its scan when its
									// target is tagged "sniper", else swaps to weapons[0].
									if(distancePlayer < attackFromMelee) {
										
										if(connector.animType == GunType.Knife || connector.animType == GunType.Hand) {
											Attack();
										}
										
										if(connector.animType != GunType.Sniper) {
											
											if(connector.animType != GunType.Knife && connector.animType != GunType.Hand) {
												state = State.Wait;
												Invoke("ChangeWeaponToKnifeDelay",Random.Range(0.4f,1));
											}
										}
										else {
											if(Player.tag == "sniper") {
												MecanimFire();
												StartCoroutine("ChangeSniperTarget");
											}
											else {
												
												connector.ChangeWeapon (connector.weapons[0]);
											}
											
											state = State.Shoot;
										}
										
										// Unless shooting, a bot that has reached its point
										// (within 1.2 units) picks a new one: near the enemy in
										// melee range, near itself within chaseRange.
										if(state!=State.Shoot)
										{										
											distanceToDestination = Vector3.Distance (destinationPoint,transform.position);
											if( distanceToDestination <= 1.2f)  
											{
												if(distancePlayer < attackFromMelee) 
												{
													SetRandomPositionNearEnemy();
												}
												else if(distancePlayer < chaseRange)
												{
													SetRandomPositionNearMe();
												}
												
											}
											
										}
									}
									else if(distancePlayer < chaseRange) {
										
										// In chaseRange and attackFromRange the bot stops and
										// shoots; between the two it keeps its current movement.
										if(distancePlayer < attackFromRange) {
											state = State.Shoot;	
											StopMoving();
											
										}
										
									}
									else{
										// Outside chaseRange the destination becomes the bot's own
										// position, so it stands still.
										state = State.Chase;
										destinationPoint =  transform.position;
										StartMoving(destinationPoint);
										
									}
								}
								
								else {
									
										// Without line of sight the bot keeps moving between
										// points and, once beyond chaseRange, heads straight for
										// the target.
										distanceToDestination = Vector3.Distance (destinationPoint,transform.position);
										
										if(distanceToDestination <= 1.2f) {
											
											if(distancePlayer < attackFromMelee) {
												SetRandomPositionNearEnemy();
											}
											else if(distancePlayer < chaseRange)
												SetRandomPositionNearMe();
											else {
												
												destinationPoint = Player.position;
												StartMoving(destinationPoint);
											}
										}
								}
							}
							
							break;
							
							
							// ######
							// #SHOOT#
							// ######
							
							case State.Shoot:
								
								// Losing line of sight sends the bot back to Chase.
								if(DidIHitEnemy()) {
									LookAt();	
							
									if(!destroyed) {
										
											// Knife && distance > attackFromMelee + 1f   prelazi u state = State.Chase;	
										if((connector.animType == GunType.Knife || connector.animType == GunType.Hand) && distancePlayer > attackFromMelee + 1.0f ) { // igrac velika distanca od mene
											
											Invoke ("ChangeWeaponToDistanceWeaponDelay", Random.Range(0.1f,1.0f) );
											
											state = State.Chase;
										}
										
									
										//Other fires  && distance > chaseRange + 3f -> state = State.Chase;
										else if(connector.animType != GunType.Sniper && distancePlayer > chaseRange + 3.0f) {
											
											Invoke ("ChangeWeaponToDistanceWeaponDelay", Random.Range(0.3f,1.0f) );

											state = State.Chase;
										}
										else if(connector.animType != GunType.Sniper) {
											
											distanceToDestination = Vector3.Distance (destinationPoint,transform.position);
											if( distanceToDestination <= 1.2f)  
											{
												if(distancePlayer < attackFromMelee) 
												{
													SetRandomPositionNearEnemy();
												}
												else if(distancePlayer < chaseRange)
												{													
													SetRandomPositionNearMe();
												}
											}
											
											Chase();
											LookAt();
											Attack();
										}
										else {
											LookAt();
											Attack();
										}
									}
								}
								else {
									
									state = State.Chase;
								}
								break;
							// ########
							// #FINISH#
							// ########
						case State.Wait:
							break;
						}
					}
				}
					
				// Applies to any AI once the game ends: the agent is halted so the bot stops
				// moving.
				if(gManager.IsGameFinished && agent.enabled) {
					
					StopMoving();	
				}
            }
		}

	}
	
	
	/// <summary>
	/// Line-of-sight test: a ray up to 50 units from the pivot toward the target, ignoring layer 2;
	/// true only when the first hit's transform is the target itself. Player must be non-null.
	/// </summary>
	bool DidIHitEnemy() {
		
		int mask = 4; // 3 bit = 1 or 9 etc
		
		mask = ~mask; // invert mask so we mask bitwise 1
		
		Vector3 fwd = Player.position - transform.position;
		if(Physics.Raycast(transform.position, fwd, out hit, 50f, mask))
		{
			if(hit.transform == Player) {
				return true;
			}
			
		}
		return false;
	}
	
	/// <summary>
	/// Random.Range(0,100) on ints gives 0 to 99, so values 71 to 99 swap to the knife
	/// (weapons[0]), about 29% of calls; the state becomes Shoot either way.
	/// </summary>
	void ChangeWeaponToKnifeDelay() {
		if(Random.Range(0,100) > 70) {
			SetStateMachine(MecanimStateMachine.changeWeapon);
			
			connector.ChangeWeapon (connector.weapons[0]);
		}
		
		state = State.Shoot;
		
	}
	
	/// <summary>
	/// About 29% of calls take weapons[2], the rest weapons[1]; the state machine shows
	/// changeWeapon and the bot returns to Shoot.
	/// </summary>
	void ChangeWeaponToDistanceWeaponDelay() {
		if(Random.Range(0,100) > 70) {
			connector.ChangeWeapon (connector.weapons[2]);
		}
		else {
			connector.ChangeWeapon (connector.weapons[1]);
		}
		
		SetStateMachine(MecanimStateMachine.changeWeapon);
		
		state = State.Shoot;
	}
	
	/// <summary>
	/// Pulses the ChangeWeapon bool for 0.1 s; stopping the pending coroutine first means a quick
	/// second call restarts the 0.1 s instead of clearing early.
	/// </summary>
	public void ChangeWeaponFromCharConnector(int typeOFGun) {
		anim.SetBool("ChangeWeapon",true);
		anim.SetInteger("weaponType",typeOFGun);
		StopCoroutine("ChandeWeaponAnimDelay");
		StartCoroutine("ChandeWeaponAnimDelay");
	}
	
	
	
	void ShootAIAnimation() {
		MecanimFire();
	}
	
	/// <summary>
	/// Cancelling the pending reset lets rapid shots keep layer 1 up; the coroutine is started only
	/// on an active object, where Unity allows it.
	/// </summary>
	void MecanimFire() {

		anim.SetLayerWeight(1,1);			
		SetStateMachine(MecanimStateMachine.shoot);

		CancelInvoke ("ResetMecanimFire");

		if ( gameObject.activeSelf ){ 
			StartCoroutine(GetCurrentStateAnimationClipDuration());
		}
	}

	IEnumerator GetCurrentStateAnimationClipDuration() {
		yield return new WaitForEndOfFrame();
		// Reads the layer-1 state being entered one frame after the trigger; a current "Punch"
		// state uses a fixed 0.8 s instead.
		AnimatorStateInfo animInfo = anim.GetNextAnimatorStateInfo(1);
		
		if(anim.GetCurrentAnimatorStateInfo (1).IsName ("Punch")) {
			animationDuration = 0.8f;
		}
		else {
			animationDuration = animInfo.length;
		}
		CancelInvoke ("ResetMecanimFire");
		Invoke ("ResetMecanimFire" ,animationDuration);
	}
	
	/// <summary>
	/// Lowers the upper-body layer and sets the state to none, then schedules TpsCameraIsShooting
	/// 0.7 s later.
	/// </summary>
	void ResetMecanimFire() {
		CancelInvoke("TpsCameraIsShooting");
		Invoke("TpsCameraIsShooting",0.7f);

		anim.SetLayerWeight(1,0);
		SetStateMachine(MecanimStateMachine.none);
	}

	void TpsCameraIsShooting() {

	}
	
	#region move logic
	/// <summary>
	/// Random.onUnitSphere times 2 gives a point exactly 2 units from the target in any 3D
	/// direction, so it can lie above or below ground.
	/// </summary>
	void SetRandomPositionNearEnemy() {
		if(Player) {
			destinationPoint = (Random.onUnitSphere*( 2 )) + Player.position;
			
			StartMoving(destinationPoint);
			
		}
	}
	
	/// <summary>
	/// For non-snipers a random point within chaseRange in the horizontal plane, at own height;
	/// e.g. at (10,0,5) with chaseRange 15, x and z land within 15 units of (10,5). Snipers walk to
	/// a target not tagged "sniper", otherwise stand, fire and restart the scan.
	/// </summary>
	void SetRandomPositionNearMe() {
		
		
		if(connector.animType != GunType.Sniper) {
			Vector2 randomPos = Random.insideUnitCircle * chaseRange + new Vector2( transform.position.x , transform.position.z);

			destinationPoint = new Vector3(randomPos.x, transform.position.y, randomPos.y);

			StartMoving(destinationPoint);
		}
		else {
			
			if(Player && Player.tag != "sniper") {
				destinationPoint = Player.position;
				StartMoving(destinationPoint);	
			}
			else {
				destinationPoint = transform.position;
				StartMoving(destinationPoint);	
				MecanimFire ();
				StopCoroutine("ChangeSniperTarget");
				StartCoroutine("ChangeSniperTarget");
			}
			
			
		}
		
	}
	#endregion
	
	/// <summary>
	/// Runs one pass: asks for an enemy in front of the first-person camera (team-filtered outside
	/// deathmatch) and switches target if it is nearer than the current one, then waits 0.2 s and
	/// clears the flag, ending the loop.
	/// </summary>
	IEnumerator CheckIfPlayerInMyWay() {
		
		while(isEnemyInWay) {
			GameObject go;
			if(Constants.DEATHMACH) {
				go = gManager.GetMeEnemyInFront(connector.cameraFPS.gameObject);
			}
			else {
				go = gManager.GetMeEnemyInFrontTeam(connector.cameraFPS.gameObject,hDamage.myTeam);
			}
			
			if(go != null) {
				if(Vector3.Distance(transform.position,go.transform.position) < distancePlayer) {
					Player = go.transform;
				}
			}
			
			
			yield return new WaitForSeconds(0.2f);
			isEnemyInWay = false;
		}
	}
	
	/// <summary>
	/// Reaction of a bot owned here to being hit. Non-snipers not in Shoot turn on the attacker and
	/// walk to it; a shooting sniper only retargets, while a non-shooting sniper swaps to
	/// weapons[1] and chases the attacker.
	/// </summary>
	public void ChangeWeaponWhenHit(string attackerNetViewID) {
		if(connector.isMine) { 
			
			if(connector.animType != GunType.Sniper) {
				 if(state != State.Shoot) {
					Transform targetPlayer = gManager.GetPlayerFromNetViewID(attackerNetViewID);
					if(targetPlayer != null && targetPlayer != Player) {
						Player = targetPlayer;
						destinationPoint = Player.position;	
						StartMoving(destinationPoint);
					}
					
				}
			}
				
				else {
					Transform targetPlayer = gManager.GetPlayerFromNetViewID(attackerNetViewID);
					if(targetPlayer != null && targetPlayer != Player) {
						if(state == State.Shoot) {
							Player = targetPlayer;
						}
						else {
						
							
							SetStateMachine(MecanimStateMachine.changeWeapon);
							connector.ChangeWeapon (connector.weapons[1]);
							Player = targetPlayer;
							destinationPoint = Player.position;	
							StartMoving(destinationPoint);
							state = State.Chase;
							
							isEnemyInWay = true;
						}
						
					}
				}
			
				
			}
			
		}
	
	/// <summary>
	/// With a weapon in hand, knife and hand play the reload animation (human players only when an
	/// animator is bound). Without one, a bomb refills its clip from the carried total and the
	/// knife plays the reload animation; AI then retunes with SetParams.
	/// </summary>
	public void ChangeWeaponReflection() {
		
		if(connector.weaponInHand != null) {
			if(connector.GunSelected.Type == GunType.Knife || connector.GunSelected.Type == GunType.Hand) {
				if(!connector.isAI) {
					if(anim != null) {
						ReloadMecanimValues();
					}
				}
				else {
					ReloadMecanimValues();
				}
			}
		}
		else {
			
			switch(connector.GunSelected.Type) {
			case GunType.Bomb:
				// Example: BulletsNow 1, BulletsMax 5, clip 3 gives 6 carried, split into 3 now
				// and 3 in reserve; with only 2 carried, all 2 go in and the reserve is 0.
				int bulletsCarried = connector.GunSelected.BulletsNow + connector.GunSelected.BulletsMax;
				
				// The carried total is split into a full clip and the reserve.
				if(bulletsCarried > connector.GunSelected.BulletsInClip) {
					connector.GunSelected.BulletsNow = connector.GunSelected.BulletsInClip;
					connector.GunSelected.BulletsMax = bulletsCarried - connector.GunSelected.BulletsInClip;
					
				}
				else {
					connector.GunSelected.BulletsNow = bulletsCarried;
					connector.GunSelected.BulletsMax = 0;
				}
				ReloadMecanimValues();
				break;
				
			case GunType.Knife:
				ReloadMecanimValues();
				break;					
				
			default:
				break;
			}
			
			
		}
		// An AI holding a sniper rifle is sent to the sniper position, which becomes its Player.
		if(connector.isAI) {
			SetParams();
			
			if(connector.GunSelected.Type == GunType.Sniper) {
				Player = gManager.GetSniperPosition();
				destinationPoint = Player.position;
				StartMoving(destinationPoint);
			}
		}
	}
	
	/// <summary>
	/// Clears the ChangeWeapon trigger bool 0.1 s after it was set.
	/// </summary>
	IEnumerator ChandeWeaponAnimDelay(){
		yield return new WaitForSeconds(0.1f);
		
		ChangeAnimData("ChangeWeapon",false);
	}
	
	
	/// <summary>
	/// Local player locomotion: h and v are eased into VelocityX and VelocityZ over 0.25 s, and
	/// "move" is written only when it changes. Footstep audio follows PlayerMotor's moving flag,
	/// not h and v.
	/// </summary>
	void ReturnToRun() {
		if(Constants.CAN_SHOOT){
			bool speedCameraIsMoving = connector.PlayerMotor.GetisMovingForAnimationController();
			ChangeAnimData("VelocityX",h,0.25f, Time.deltaTime);
			ChangeAnimData("VelocityZ",v,0.25f, Time.deltaTime);
			if(h!=0 || v!=0) {
				if(!move) {
					move = true;
					
					ChangeAnimData("move",move);
					
				}
			}
			else {
				if(move) {
					move = false;
					
					ChangeAnimData("move",move);
				}
			}

			// In third person with a two-handed gun, forward input above 0.95 counts as running,
			// shared through Constants.IN_RUN_TWO_HANDED.
			if(Constants.TPS_CAMERA && connector.GunSelected != null && connector.GunSelected.twoHanded) {
				if(v > 0.95f) {
					Constants.IN_RUN_TWO_HANDED = true;
				}
				else {
					Constants.IN_RUN_TWO_HANDED = false;
				}
				ChangeAnimData("InRunTwoHanded",Constants.IN_RUN_TWO_HANDED);
			}
			
			connector.cameraAudio.WalkOrStop(speedCameraIsMoving);
		}
	}
	
	/// <summary>
	/// Derives local movement from the position change: the normalized delta is turned into local
	/// space, so facing +X while moving along world +Z gives h = -1, v = 0 (a sidestep left).
	/// </summary>
	void ReturnToRunOthers() {
		Vector3 movement = new Vector3( transform.position.x - oldPos.x, transform.position.y - oldPos.y, transform.position.z - oldPos.z);
		
		movement = movement.normalized;
		
		Vector3 pom = transform.InverseTransformDirection(movement);
		
		// A zero delta keeps the previous h and v instead of writing zeros.
		if(pom != Vector3.zero) {
			h = pom.x;
			v =	pom.z;
		}
		
		
		// With an enabled agent, moving is decided from its horizontal velocity, not the position delta.
		if(agent.enabled) {
		if(agent.velocity.x == 0 && agent.velocity.z == 0){
			move = false;
		}else{
			move = true;
		}
		}
		
		
		
		ChangeAnimData("move",move);
		
		oldPos = new Vector3( transform.position.x, transform.position.y, transform.position.z);
		
		
		// A bot owned here that stopped while chasing picks a new point: near itself in melee
		// range, near the target within chaseRange, else toward the target or its own position.
		if(!move && state == State.Chase ) { // stop moving and go on game
			
			
			if(connector.isMine) {
				
				if(distancePlayer < attackFromMelee) {
					
					SetRandomPositionNearMe();
					
					
				}						
				else {
					locationCounter++;
					
					if(distancePlayer < chaseRange) {
						
						SetRandomPositionNearEnemy();	
						
						locationCounter = 0;
					}
						
					else {
						
						if(player != null) {
							destinationPoint = player.position;
						}
						else {
							destinationPoint = transform.position;
						}
						StartMoving(destinationPoint);			
						locationCounter = 0;
					}
					
					if(locationCounter > 10) {
						
						if(player != null) {
							destinationPoint = player.position;
						}
						else {
							destinationPoint = transform.position;
						}
						StartMoving(destinationPoint);			
						locationCounter = 0;
					}
				}
			}
			
		}
		else {
			
			// While moving, or outside Chase, the velocities and footstep audio are updated; a
			// stopped chasing bot keeps its last values.
			ChangeAnimData("VelocityX",h,0.25f, Time.deltaTime);
			ChangeAnimData("VelocityZ",v,0.25f, Time.deltaTime);
			connector.cameraAudio.WalkOrStop(move);
		}
	}
	
	#region moving function (NavMeshAgent)
    /// <summary>
    /// Sets the agent destination and the "move" bool; a destination equal to the current position
    /// (Unity's approximate Vector3 equality) counts as standing still.
    /// </summary>
    void StartMoving(Vector3 destPos)
    {       
        agent.SetDestination(destPos);
		if(destPos != transform.position) {

			move = true;

		}
		else {
			move = false;
		}
		ChangeAnimData("move",move);
	}
    
    /// <summary>
    /// agent.Stop halts the path; the Chase state calls agent.Resume each frame to undo it.
    /// </summary>
    void StopMoving()
    {
        agent.Stop();
		move = false;
		ChangeAnimData("move",move);
    }
    #endregion

    
	/// <summary>
	/// Starts the weapon-change animation: weaponType, the ChangeWeapon bool, layer 1 up, any
	/// running action ended and shooting blocked for the local human. ResetAnim is then scheduled
	/// for the length of the next layer-1 clip, and SetParams retunes the bot.
	/// </summary>
	public void ChangeWeaponMecanim() {
		
		
		if(anim == null) {
			Debug.LogError(gameObject.name + " animator je null !!!");
			
			return;
		}
		ChangeAnimData("InRunTwoHanded",Constants.IN_RUN_TWO_HANDED);

		ChangeAnimData("weaponType",(int)connector.GunSelected.Type);
						
		anim.SetBool("ChangeWeapon",true);

		IsInActionOff();
		// The local player's weapon change blocks shooting (IsInActionOff has just allowed it)
		// until ResetAnim runs after the change clip ends.
		if (connector.isMine && !connector.isAI)
		{
			Constants.CAN_SHOOT = false;
		}
		anim.SetLayerWeight(1,1);
		StartChangeWeaponCoroutine();
		SetParams();
		
	}

	/// <summary>
	/// Restarting by name keeps at most one pending reset from this coroutine.
	/// </summary>
	void StartChangeWeaponCoroutine() {
		StopCoroutine("ResetAnimCoroutine");
		
		StartCoroutine("ResetAnimCoroutine");

	}

	/// <summary>
	/// Waits a frame so the animator has started the transition, then uses the length of the
	/// layer-1 state being entered as the delay.
	/// </summary>
	IEnumerator ResetAnimCoroutine() {
				
		yield return new WaitForEndOfFrame();

		AnimatorStateInfo animInfo = anim.GetNextAnimatorStateInfo(1);

		animationDuration = animInfo.length;
		
		Invoke("ResetAnim",animationDuration);
	}
	
	/// <summary>
	/// Ends a weapon change: state none, layer 1 off, weaponType refreshed, ChangeWeapon cleared
	/// after 0.1 s and shooting allowed; nothing happens without a connector and a selected gun.
	/// </summary>
	public void ResetAnim(){
		
		if(connector && connector.GunSelected!=null)
		{
			SetStateMachine(MecanimStateMachine.none);

			anim.SetLayerWeight(1,0);
			
			ChangeAnimData("weaponType",(int)connector.GunSelected.Type);

			StartCoroutine(ChandeWeaponAnimDelay());
			Constants.CAN_SHOOT=true;
		}
	}
	
	/// <summary>
	/// Blast radius depends on the exploding object's name: rocket_BMFG 5, Grenade_AMO 4,
	/// Frag_Grenade 5, anything else 2; the local variable hides the field of the same name.
	/// </summary>
	public void ExplosionPosition(GameObject goHitPoz) {
		float attackToDealDmg = 2;
		switch(goHitPoz.name) {
		case "rocket_BMFG":
			attackToDealDmg = 5;
			break;
		case "Grenade_AMO":
			attackToDealDmg = 4;
			break;

		case "Frag_Grenade":
			attackToDealDmg = 5;
			break;
		}
		// Only objects tagged "Enemy" within the radius are hit, never this object; single player
		// sends GetDamaged, multiplayer applies team and guard rules and reports each hit with
		// CallReceiveExplosionHit.
		GameObject[] go = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go1 in go)
        {
            if (Vector3.Distance(go1.transform.position, goHitPoz.transform.position) <= attackToDealDmg && go1 != gameObject)
            {
                if (Constants.IS_SINGLE_PLAYER)
                {
                    go1.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    HealthAndDamage HDscript = go1.transform.GetComponent<HealthAndDamage>();


                    if (!Constants.DEATHMACH)
                    {
                        if (HDscript.myTeam != hDamage.myTeam)
                        {
                            if (connector.MyGuardCharConnector)
                            {
                                if (HDscript.connector != connector.MyGuardCharConnector)
                                {
                                    connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                    HDscript.myAttacker = Helpers.GetShooter().name;
                                    HDscript.JustHitedSinglePlayer(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go1.transform));
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = Helpers.GetShooter().name;
                                HDscript.JustHitedSinglePlayer(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go1.transform));
                            }
                        }
                    }
                    else
                    {
                        if (connector.MyGuardCharConnector)
                        {
                            if (HDscript.connector != connector.MyGuardCharConnector)
                            {
                                connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                HDscript.myAttacker = Helpers.GetShooter().name;
                                HDscript.JustHitedSinglePlayer(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go1.transform));
                            }
                        }
                        else
                        {
                            HDscript.myAttacker = Helpers.GetShooter().name;
                            HDscript.JustHitedSinglePlayer(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go1.transform));
                        }
                    }

                    connector.CallReceiveExplosionHit(goHitPoz);
                }
            }
        }
	}
	
	
	/// <summary>
	/// Plays the death animation, ends any action and ignores remote movement for 3.5 s.
	/// </summary>
	public void Die() {
		iAmOtherAndDead = true;
		ChangeAnimData("Death",true);
		
		
		IsInActionOff();
		
		Invoke("IAmOtherAndNotDead",3.5f);
		
	}
	
	void IAmOtherAndNotDead() {
		iAmOtherAndDead = false;
	}
	
	
	#region Attack function
	/// <summary>
	/// Turns toward the target around the vertical axis only, by zeroing the rotation's x and z
	/// parts; e.g. with damping 10 at 60 fps each frame covers about 1/6 of the remaining angle.
	/// </summary>
	void LookAt() {
        
		Vector3 direction = Player.position - transform.position;
		
        
		if (direction != Vector3.zero){
			Quaternion rotation = Quaternion.LookRotation(direction);
			rotation.x = 0;
			rotation.z = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
		}
		
	}
	
	/// <summary>
	/// Refreshes the animator from movement and reissues the current destination, so a changed
	/// destinationPoint takes effect.
	/// </summary>
	void Chase() {
		ReturnToRunOthers();
		
		if (inAnimation) {
			inAnimation = false;
		}
		
        
		StartMoving(destinationPoint);
	}
	
	/// <summary>
	/// Runs at most once per cooldown: most weapons set attackTime, e.g. Time.time 12.0 plus
	/// rangeAttackRepeatTime 1 allows the next attack at 13.0. nestoNestoNesto and ThunderSword set
	/// no cooldown.
	/// </summary>
	public void Attack () {
			// Knife and hand attack only within attackFromMelee, and only human players run
			// HitByMelee here.
			if (Time.time > attackTime){
				inAnimation = true;												
                switch (connector.GunSelected.Type)
                {
                        case GunType.Hand:
                            if (distancePlayer < attackFromMelee)
                            {
                                attackTime = Time.time + rangeAttackRepeatTime;
                                if (!connector.isAI)
                                {
                                    HitByMelee();
                                }
                            }
                            break;
                        case GunType.Sniper:
                         StartCoroutine(ShootAI()); 
                         attackTime = Time.time + rangeAttackRepeatTime;
                          break;
                        case GunType.Pistol:
                            StartCoroutine(ShootAI()); 
                          	attackTime = Time.time + rangeAttackRepeatTime;
                            break;
                        case GunType.nesto:
                        MecanimFire();
                          	attackTime = Time.time + rangeAttackRepeatTime;
                            break;
                        case GunType.Knife:                          
                            if (distancePlayer < attackFromMelee)
                            {
                                attackTime = Time.time + rangeAttackRepeatTime;
                                if (!connector.isAI)
                                {
                                    HitByMelee();
                                }
                            }
                            break;
                        case GunType.nestoNestoNesto:
                            MecanimFire();
                            break;

                        case GunType.StaffShooting:
                            // The staff only fires within 40 units and waits
                            // rangeElementalAttackRepeatTime (2.2 s) before the next shot.
                            if(distancePlayer < 40) {
								MecanimFire();

                                  attackTime = Time.time + rangeElementalAttackRepeatTime;
                                  ParticleShoot();
                                
                            }
                            
                            break;

                        case GunType.ThunderSword:
                            // The thunder-sword shot blocks the next through a random 0.25–1 s delay
                            // and a 3–8 s cooldown.
                            if(canShootForTesla)
                            {
                                canShootForTesla = false;
                                connector.ShootThunderSwordBot();
                                float timer = Random.Range(3.0f, 8.0f);
                                float waitTimer = Random.Range(0.25f, 1.0f);
                                StartCoroutine(ShootControllerForTesla(timer, waitTimer));
                            }
                            
                            break;

                        // Dynamite is thrown at any distance with the longer elemental cooldown.
                        case GunType.Dynamite:
						MecanimFire();

						attackTime = Time.time + rangeElementalAttackRepeatTime;
						ParticleShoot();
						
						break;

						  case GunType.Egg:
						// Eggs are thrown only within 15 units.
						if(distancePlayer < 15) {
							attackTime = Time.time + rangeAttackRepeatTime;
							MecanimFire();
							ParticleShoot();
						}
						
						break;

					default:
                        StartCoroutine(ShootAI()); 
                          	attackTime = Time.time + meleeAttackRepeatTime;
                        break;
                }

				inAnimation = false;
			}
			
		
	}
    


    
		
		/// <summary>
		/// A ray from the pivot toward the target of length attackToDealDmg; a body hit calls
		/// HitEnemy, a head collider ("TemeColider") hit calls HitEnemyHeadShot, both acting on
		/// Player.
		/// </summary>
		void ShootRay() {
		
		
		int mask = 4; // 3 bit = 1 or 9 etc
		
		mask = ~mask; // invert mask so we mask bitwise 1 
		
		Vector3 fwd = Player.position - transform.position;
		
		if (Physics.Raycast(transform.position, fwd, out hit, attackToDealDmg, mask))
		{
			if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject) { // shootOut
				HitEnemy();
			} else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject) {
				
				HitEnemyHeadShot();
			}
		}
		
		}
		
		/// <summary>
		/// Applies the weapon's damage to the current Player with the same team and guard rules as
		/// HitByMelee; with no Player it only queries GetEnemyForMeExclude.
		/// </summary>
		public void HitEnemy() {
		if (Player != null)
		{
			HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
			
			if(!Constants.DEATHMACH) {
				if (HDscript.myTeam != hDamage.myTeam) 
				{
					if(connector.MyGuardCharConnector) {
							if(HDscript.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
									HDscript.myAttacker = transform.name;
				                    HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));                    
							}
							
						} else {
							HDscript.myAttacker = transform.name;
							HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));
						}
				}
				

			} else {
				if(connector.MyGuardCharConnector) {
						if(HDscript.connector != connector.MyGuardCharConnector) {
								connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
								HDscript.myAttacker = transform.name;
			                    HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));                    
						}
						
					} else {
						HDscript.myAttacker = transform.name;
						HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));
					}
			}

		} else {
			gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);
		}
		
		}
		
		/// <summary>
		/// Head shot: 1.3 times damage truncated to int, a muzzle sparkle and a notification naming
		/// this character.
		/// </summary>
		public void HitEnemyHeadShot() {
		if (Player != null)
		{
			connector.StartSparcle();
			connector.Invoke("StopSparcleEffect",0.15f);

			HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
			
			if(!Constants.DEATHMACH) {

				
				if (HDscript.myTeam != hDamage.myTeam) 
				{
					if(connector.MyGuardCharConnector) {
							if(HDscript.connector != connector.MyGuardCharConnector) {
								connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
								HDscript.myAttacker = transform.name;
			                    HDscript.JustHitedSinglePlayer ((int) (connector.GunSelected.Damage * 1.3f), gManager.GetHited (transform, Player.transform));                    
							}
							
						} else {
							HDscript.myAttacker = transform.name;
			                HDscript.JustHitedSinglePlayer ((int) (connector.GunSelected.Damage * 1.3f), gManager.GetHited (transform, Player.transform));                    
			                
						}
				}
				
				
			} else {
				if(connector.MyGuardCharConnector) {
						if(HDscript.connector != connector.MyGuardCharConnector) {
							connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
							HDscript.myAttacker = transform.name;
		                    HDscript.JustHitedSinglePlayer ((int) (connector.GunSelected.Damage * 1.3f), gManager.GetHited (transform, Player.transform));                   
						}
						
					} else {
						HDscript.myAttacker = transform.name;
		                HDscript.JustHitedSinglePlayer ((int) (connector.GunSelected.Damage * 1.3f), gManager.GetHited (transform, Player.transform));                    
		                
					}
			}
			
						
			
			gManager.ChickNotification(transform.name + " accomplished head shot",false,false,false);
		} else {
			gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);
			
		}
		
	}
	#endregion
	
	/// <summary>
	/// Each call makes the bot faster and more persistent: moveSpeed +0.2 and chaseRange +4, e.g.
	/// 15 becomes 19.
	/// </summary>
	public void ApplyDamage()
    {
        moveSpeed += 0.2f;
        lookAtDistance = 25.0f;
        chaseRange += 4.0f;

    }

    /// <summary>
    /// Stops the legacy Animation component on this object and clears destroyed.
    /// </summary>
    public void ResetMe()
    {
        GetComponent<Animation>().Stop();
        destroyed = false;
        moveSpeed = 5.0f;
        inAnimation = false;

    }

    public void Reset()
    {
        moveSpeed = 5.0f;
        inAnimation = false;

    }
	
	
	/// <summary>
	/// One bot shot: ray damage, fire animation and sound, then after rangeAttackRepeatTime clears
	/// inAnimation.
	/// </summary>
	IEnumerator ShootAI() {
		
		ShootRay();
		
		ShootAIAnimation();
		connector.WeaponAudio.StartShooting();
		yield return new WaitForSeconds(rangeAttackRepeatTime);
		inAnimation = false;
	}
	
	#region damage function
	/// <summary>
	/// Melee damage for a bot owned here that is alive and has a target, applied only within
	/// attackFromMelee - 1.5 (4 - 1.5 = 2.5 for knife on difficulty 1); any exception is logged and
	/// swallowed.
	/// </summary>
	public void MakeDamageWithDamage() {
		
		
		if(connector.isMine && !destroyed && Player!=null )
		{           
            try
            {
				float distance = Vector3.Distance(Player.position, transform.position);
                if (distance<=(attackFromMelee-1.5f))
				{					
					HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
					
					if(!Constants.DEATHMACH) {
						if (HDscript.myTeam != hDamage.myTeam) {
							if(connector.MyGuardCharConnector) {
								if(HDscript.connector != connector.MyGuardCharConnector) {
										connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
										HDscript.myAttacker = transform.name;
					                    HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));                    
								}
							} else{
								
								HDscript.myAttacker = transform.name;
				                HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));
							}
						}
					} else {
						if(connector.MyGuardCharConnector) {
								if(HDscript.connector != connector.MyGuardCharConnector) {
										connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
										HDscript.myAttacker = transform.name;
					                    HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));                    
								}
						} else {
							
							HDscript.myAttacker = transform.name;
			                HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));                    
			                
						}
					}
				}
			}
			catch (System.Exception ex) {
				
				Debug.Log("greska"+ex.Message);
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Melee picks one of four clips from Random.Range(0,4), an int from 0 to 3; ranged picks a
	/// path from the gun's audio list; the clip plays as a one-shot.
	/// </summary>
	void AttackSound(bool melee) {
		if(melee) {
			int selectAttackSound = Random.Range(0,4);
			
			switch(selectAttackSound) {
			case 0:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1",typeof(AudioClip));
				break;
				
			case 1:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie2",typeof(AudioClip));
				break;
				
			case 2:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie3",typeof(AudioClip));
				break;
				
			case 3:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie4",typeof(AudioClip));
				break;
				
			default:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1",typeof(AudioClip));
				break;
			}
		}
		else {
			
			
			GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.GunSelected.PathToWeaponAudio[Random.Range(0,connector.GunSelected.PathToWeaponAudio.Length-1)],typeof(AudioClip));
		}
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
	}
	
	#region set parameters function
	/// <summary>
	/// Tunes AI ranges, speed, turning and attack timing by Constants.DIFICULTY and weapon type;
	/// only 1 and 2 are handled, other values keep the current settings. A sniper's chaseRange of 0
	/// makes "within chaseRange" checks fail.
	/// </summary>
	void SetParams() {

		switch(Constants.DIFICULTY) {
		case 1:
				switch(connector.animType) {
					case GunType.Pistol:
						chaseRange = 6.0f;
				        moveSpeed = 12.0f;
				        damping = 10;
						attackToDealDmg = 50;
				        attackFromMelee = 2.0f; // attack range
				        attackFromRange = 11; // attack range
				        meleeAttackRepeatTime = 1;
				        rangeAttackRepeatTime = 1f;
						lookAtDistance = 25.0f;
						break;
						
					case GunType.Shotgun:
						chaseRange = 15;
				        moveSpeed = 12.0f;
				        damping = 10;
						attackToDealDmg = 50;
				        attackFromMelee = 2.0f; // attack range
				        attackFromRange = 11; // attack range
				        meleeAttackRepeatTime = 1;
				        rangeAttackRepeatTime = 1f;
						lookAtDistance = 25.0f; 
						break;
						
					case GunType.Rifle:
					case GunType.MachineGun:
					case GunType.GrenadeLauncher:
						chaseRange = 15;
				        moveSpeed = 12.0f;
				        damping = 10;
						attackToDealDmg = 50;
				        attackFromMelee = 2.0f; // attack range
				        attackFromRange = 11; // attack range
				        meleeAttackRepeatTime = 1;
				        rangeAttackRepeatTime = 1f;
						lookAtDistance = 25.0f;
						break;
					case GunType.Sniper:
						chaseRange = 0;
				        moveSpeed = 12.0f;
				        damping = 10;
						attackToDealDmg = 100;
				        attackFromMelee = 2.0f; // attack range
				        attackFromRange = 11; // attack range
				        meleeAttackRepeatTime = 1;
				        rangeAttackRepeatTime = 1f;
						lookAtDistance = 25.0f;
						break;
						
						case GunType.Hand:
						case GunType.Knife:
				
						chaseRange = 2.0f;
				        moveSpeed = 12.0f;
				        damping = 10f;
				        attackToDealDmg = 3.0f;
				        attackFromMelee = 4;
				        attackFromRange = 4; // attack range
				        meleeAttackRepeatTime = 1;
				        rangeAttackRepeatTime = 1f;
                        rangeElementalAttackRepeatTime = 2.2f;
						lookAtDistance = 25.0f;
						break;
					case GunType.StaffShooting:
						case GunType.Egg:
						chaseRange = 2.0f;
				        moveSpeed = 12.0f;
				        damping = 10f;
				        attackToDealDmg = 3.0f;
				        attackFromMelee = 7;
				        attackFromRange = 2; // attack range
				        meleeAttackRepeatTime = 1;
				        rangeAttackRepeatTime = 1f;
                        rangeElementalAttackRepeatTime = 2.2f;
						lookAtDistance = 25.0f;
						break;
                    case GunType.Tesla:
                    case GunType.ForceLightning:
                    case GunType.ThunderSword:
                    case GunType.nestoNesto:
						chaseRange = 2.0f;
				        moveSpeed = 12.0f;
				        damping = 10f;
				        attackToDealDmg = 10.0f;
				        attackFromMelee = 1;
				        attackFromRange = 11; // attack range
				        meleeAttackRepeatTime = 1;
				        rangeAttackRepeatTime = 1f;
						lookAtDistance = 25.0f;
                        break;
					
					
						default:
						chaseRange = 15;
				        moveSpeed = 12.0f;
				        damping = 10;
						attackToDealDmg = 50;
				        attackFromMelee = 2.0f; // attack range
				        attackFromRange = 11; // attack range
				        meleeAttackRepeatTime = 1;
				        rangeAttackRepeatTime = 1f;
						lookAtDistance = 25.0f; 
						break;
						
						
				}
				
				
				
			break;
			
			
		// Difficulty 2 only changes Pistol and Shotgun and leaves attackToDealDmg as it was.
		case 2:
			
			switch(connector.animType) {
				case GunType.Pistol:
					lookAtDistance = 25.0f;
				chaseRange = 8.0f;
				moveSpeed = 8.0f;
				damping = 6f;
				attackFromMelee = 2.0f; // attack range
				attackFromRange = 11; // attack range
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f; 
					break;
				case GunType.Shotgun:
					lookAtDistance = 25.0f;
				chaseRange = 8.0f;
				moveSpeed = 8.0f;
				damping = 6f;
				attackFromMelee = 2.0f; // attack range
				attackFromRange = 11; // attack range
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f; 
					break;
			}
			
			break;
		}
		
	}
	
	#endregion
	
	/// <summary>
	/// Targets whoever Helpers.GetShooter returns.
	/// </summary>
	public void SetShooter() {
		Player = Helpers.GetShooter().transform;
	}

    /// <summary>
    /// When the bot reaches the sniper spot that is its target, it stops, enters Shoot, fires and
    /// starts scanning for sniper targets.
    /// </summary>
    public void SniperColides(Transform sniperCollider) {
        if (Player == sniperCollider)
        {
            destinationPoint = transform.position;
            StartMoving(destinationPoint);
            StopMoving();
            state = State.Shoot;

            MecanimFire();
            StartCoroutine("ChangeSniperTarget");
        }
    }
	
	
	// for sniper AI
	IEnumerator ChangeSniperTarget() {
		
		
		// Every 1.5 s, unless in the shop, paused or already turning, asks for an enemy visible
		// from the sniper camera and starts AIShootOnEnemy; the loop runs until stopped by name.
		while(true) {
			if(!gManager.inShop && !Constants.PAUSED && agent != null && !inRotation) {
				GameObject go = gManager.GetMeEnemyforSniper(connector.cameraFPS.gameObject);
				
				if(go != null) {
					
					Player  = go.transform;
					
					inRotation = true;
					StartCoroutine(AIShootOnEnemy());
				}
			}
			
			yield return new WaitForSeconds(1.5f);
		}
	}
	
	/// <summary>
	/// Turns toward the target each frame; once within 10 degrees it casts one ray from the
	/// first-person camera to the target's "Teme" child and damages the target if the hit's parent
	/// is Player. Any ray result ends the turning; a null target ends it at once.
	/// </summary>
	IEnumerator AIShootOnEnemy() {
		
		
		
		while(inRotation) {
			if(Player != null) {
                LookAt();
				float angle = Vector3.Angle(Player.position - transform.position,transform.forward);
				
				// Until the angle drops under 10 degrees nothing is cast and the loop keeps
				// turning next frame.
				if(Vector3.Angle(Player.position - transform.position,transform.forward) < 10) {
					
					int mask = 4; // 3 bit = 1 or 9 etc
					
					mask = ~mask; // invert mask so we mask bitwise 1 
					
					// The ray length is attackToDealDmg, 100 for snipers on difficulty 1.
					Ray ray = new Ray(connector.cameraFPS.transform.position,Player.transform.FindChild("Teme").transform.position  - connector.cameraFPS.transform.position);
                    Debug.DrawRay(connector.cameraFPS.transform.position, (Player.transform.position - connector.cameraFPS.transform.position) * 50, Color.blue);

                    if (Physics.Raycast(ray, out hit, attackToDealDmg, mask ))
                    {
	                    if(hit.transform.parent == Player) {
					
                            connector.StartSparcle();
                            connector.Invoke("StopSparcleEffect", 0.15f);
		                    HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();


		                   
							if(!Constants.DEATHMACH) {
								if (HDscript.myTeam != hDamage.myTeam) 
								{
									
									if(connector.MyGuardCharConnector) {
											if(HDscript.connector != connector.MyGuardCharConnector) {
												connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
												HDscript.myAttacker = transform.name;
							                    HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));                    
											}
											
										} else {
											HDscript.myAttacker = transform.name;
											HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));
										}
								}
								
							
							} else {
								if(connector.MyGuardCharConnector) {
											if(HDscript.connector != connector.MyGuardCharConnector) {
												connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
												HDscript.myAttacker = transform.name;
							                    HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));                    
											}
											
										} else {
											HDscript.myAttacker = transform.name;
											HDscript.JustHitedSinglePlayer (connector.GunSelected.Damage, gManager.GetHited (transform, Player.transform));
										}
							}
							
						
							
							inRotation = false; // prestaje da se okrece
						}
						else {
							
							inRotation = false; // prestaje da se okrece
						}
						
					}
					else
					{
						inRotation = false;
					}
				}
				
			}
			else {
				inRotation = false; // prestaje da se okrece
			}
			yield return new WaitForEndOfFrame();
			
		}
		
		
	}
	
	/// <summary>
	/// Brings a bot back: avatar and held weapon shown, health full, a new weapon chosen into slot
	/// 2 and equipped, and a new target picked except for snipers.
	/// </summary>
	public void RespawnPlayer() {
		
		connector.avatarCustomSkin.UnHideAvatar();
		
		GameObject hand = connector.CheckHand(connector.GunSelected.NameStatic);
		if(hand != null) {
			hand.SetActive(true);
		}
		
		isEnemyInWay = false; // trazenje novog targeta
        
		hDamage.SetMaxHealth();
		
		Player = null;
		
		// Slot 2 is the one ChangeWeaponToDistanceWeaponDelay also picks from, so respawns change
		// the bot's distance weapon.
		connector.weapons[2] = GunDefinition.ShooseAIWepon(connector.Character.weapons);
		
		SetStateMachine(MecanimStateMachine.changeWeapon);
		connector.ChangeWeapon(connector.weapons[2]);
		
		Player = null;
		
		if(connector.animType != GunType.Sniper) {
			
			Player = gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);
		}
		
		if(connector.isMine) {					
			state = State.Chase;
		}
		
		if(Player!=null)
		{
			destinationPoint = Player.position;
			
			agent.enabled = true;
			
			StartMoving(destinationPoint);
		}
		destroyed = false;
		ChangeAnimData("Death",false);
	}
	
	/// <summary>
	/// Removes a dead bot: hidden, marked destroyed, agent held at its own position, sniper scan
	/// stopped and moved to a far spawn point.
	/// </summary>
	public void MovePlayerToStartingPos() {
		
		connector.avatarCustomSkin.HideAvatar();			
		
		GameObject hand = connector.CheckHand(connector.GunSelected.NameStatic);
		if(hand != null) {
			hand.SetActive(false);
		}
		
		destroyed = true;
		
		destinationPoint = transform.position;
		StartMoving(destinationPoint);
		
		inRotation = false;
		StopCoroutine("ChangeSniperTarget");// u slucaju da je sneper
		if(!Constants.DEATHMACH) {
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
		} else {
			// In deathmatch Random.Range(1,3) on ints yields 1 or 2, passed to
			// GetSpawnPositionAsFarAsCan in place of a team.
			int num = Random.Range(1,3);
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform,num); 
			
		}
		
		// The automatic respawn after 1.5 s only happens with fewer than 7 network connections.
		if( Network.connections.Length < 7 ) {
			Invoke("RespawnPlayer",1.5f);
		}
	}
	
	/// <summary>
	/// Lightsaber variant of the removal: the agent destination is left unchanged and the respawn
	/// follows after 0.1 s.
	/// </summary>
	public void MovePlayerToStartingPosLightSaber() {
		
		connector.avatarCustomSkin.HideAvatar();			
		
		GameObject hand = connector.CheckHand(connector.GunSelected.NameStatic);
		if(hand != null) {
			hand.SetActive(false);
		}
		
		destroyed = true;
		
		inRotation = false;
		StopCoroutine("ChangeSniperTarget");// u slucaju da je sneper
		if(!Constants.DEATHMACH) {
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
		} else {
			int num = Random.Range(1,3);
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform,num); 
			
		}
		
		Invoke("RespawnPlayerLightsaber",0.1f);
	}
	
	
	/// <summary>
	/// Respawn without a new weapon roll or agent restart; it only retargets and pulses
	/// ChangeWeapon so the animator re-enters the weapon pose.
	/// </summary>
	public void RespawnPlayerLightsaber() {
		
		connector.avatarCustomSkin.UnHideAvatar();
		
		GameObject hand = connector.CheckHand(connector.GunSelected.NameStatic);
		if(hand != null) {
			hand.SetActive(true);
		}
		
		isEnemyInWay = false; // trazenje novog targeta
        
		hDamage.SetMaxHealth();
		
		Player = null;
		
		Player = null;
		
		if(connector.animType != GunType.Sniper) {
			
			Player = gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);
		}
		
		destroyed = false;
		ChangeAnimData("Death",false);
		
		ChangeAnimData("ChangeWeapon",true);
		StopCoroutine("ChandeWeaponAnimDelay");
		StartCoroutine("ChandeWeaponAnimDelay");
		
	}
	/// <summary>
	/// Fills an empty target with the newly joined enemy.
	/// </summary>
	public void EnemyJoined(Transform enemy) {
		
		
		if(Player == null) {
			Player = enemy;
		}
		
		
		
	}
	
	/// <summary>
	/// Replaces the target only when the enemy that left is the current one.
	/// </summary>
	public void EnemyLeaved(Transform enemy) {
		
		if(Player == enemy) {
			Player = gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);
		}
		
	}
	/// <summary>
	/// On any death: a bot whose target died picks a new one and allows a fresh scan; a
	/// notification is posted, and this character plays its death if its id matches.
	/// </summary>
	public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId) {

		if(gManager.GetPlayerFromNetViewID(netviewId) == Player) {
			Player = gManager.GetEnemyForMeExclude(Player,connector.MyGuardCharConnector,hDamage.myTeam);
			isEnemyInWay = false;	
		}
		
		// A suicide is detected when both the names and the view ids of victim and attacker are
		// equal.
		if(destroyedPlayer == attacker && netviewId == attackersViewId) {
			gManager.GlobalNotification(destroyedPlayer + " suicide",true);
		}
		else {
			gManager.GlobalNotification(attacker + " killed " + destroyedPlayer,true);
		}
		
		if(netviewId == connector.networkPlayerID) {
			ChangeAnimData("Death",true);
		}
		
	}
	
	/// <summary>
	/// Waits frame by frame until the HUD's parent object is active, then builds the second camera.
	/// </summary>
	IEnumerator NewVRCam() {
		
		
		GameObject go = gManager.pnlHud.transform.parent.gameObject;
		
		if(go.activeInHierarchy) {
			CreateVRCamera();
		}
		else {
			while(!go.activeInHierarchy) {
				yield return new WaitForEndOfFrame();
			}
			
			CreateVRCamera();
		}
		
		
	}
	
	/// <summary>
	/// Clones the UI camera next to the original and splits the screen, original on the left half,
	/// clone from the middle on.
	/// </summary>
	void CreateVRCamera() {
		Camera cam = gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();
		GameObject goVrCamera = Instantiate(cam.gameObject);
		goVrCamera.transform.parent = cam.transform.parent;
		goVrCamera.transform.position = cam.gameObject.transform.position;
		Camera camRight = goVrCamera.GetComponent<Camera>();
		camRight.CopyFrom(cam);
		
		cam.rect = new Rect(0,0,0.5f,1);
		camRight.rect =  new Rect(0.5f,0,1,1);
	}


	/// <summary>
	/// Binds the avatar's animator first, then initializes; a non-AI character becomes locally
	/// owned with its CharacterController on.
	/// </summary>
	public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con) {
		anim = goAvatar.GetComponent<Animator>();

			initialized = true;
            connector = con;
            Initialize();

		if(!connector.isAI) {
			connector.isMine = true;
			GetComponent<CharacterController>().enabled = true;
		}
	}

	/// <summary>
	/// Rebinds the animator to the given avatar, used when the view model changes.
	/// </summary>
	public void ToggleTPSCamera(GameObject goAvatar) {
		anim = goAvatar.GetComponent<Animator>();
	}

	/// <summary>
	/// Stores the length of the clip named "Reload" in reloadDuration and logs every clip's name
	/// and length.
	/// </summary>
	void SetAnimDurations() {
		AnimatorClipInfo[] animInfo = anim.GetNextAnimatorClipInfo(1);
		AnimatorStateInfo aniStateInfo = anim.GetCurrentAnimatorStateInfo(1);
		
		AnimationClip[] animationClips = anim.runtimeAnimatorController.animationClips;
		
		foreach(AnimationClip ac in animationClips) {
			if(ac.name == "Reload") {
				reloadDuration = ac.length;
			}
			Debug.Log(ac.name + ":" + ac.length);
		}
	}


	public void PlayAnimation() {
	}
    
	
	
	public void CameraFPSOnOff(bool camBool) {
        connector.cameraFPS.enabled = camBool;
    }

	
	


	void CreateVRCameraOrWait() {
		StartCoroutine("NewVRCam");
	}
	
	public Transform GetPlayer() {
		return Player;
	}
	
	/// <summary>
	/// Disabling the component stops Update and with it all animation and AI logic.
	/// </summary>
	public void StopMonster() {
		this.enabled = false;
	}

	/// <summary>
	/// Keeps the ThunderSword flag false through waitTimer plus timer; e.g. 0.5 s and 5 s allow the
	/// next shot after 5.5 s.
	/// </summary>
	IEnumerator ShootControllerForTesla(float timer, float waitTimer)
	{
		yield return new WaitForSeconds(waitTimer);
		canShootForTesla = false;
		yield return new WaitForSeconds(timer);
		canShootForTesla = true;
		
	}

	/// <summary>
	/// true disables this component and halts and disables the agent; false re-enables the
	/// component and, for AI owned here, the agent. this != null uses Unity's check for destroyed
	/// objects.
	/// </summary>
	void StartStopMe(bool StopOrStart) {
		
		if(StopOrStart) { 
			if(this != null) {
				this.enabled = false;
				if(agent.enabled) {
					StopMoving();
				
					agent.enabled = false;
				}
				
			}
		}
		else {
			if(this != null) {
				this.enabled = true;
				
				if(connector.isMine) { // I am alive NOW resume game
					if(connector.isAI) {
						agent.enabled  = true;
					}
				}
				
			}
			
		}
	}

	/// <summary>
	/// Stores the state and writes it as an int to "MecanimStateMachine".
	/// </summary>
	public void SetStateMachine(MecanimStateMachine state) {
		this.myStateMachine = state;
		ChangeAnimData("MecanimStateMachine",(int)myStateMachine);
	}

    /// <summary>
    /// Always sets shoot, written straight to the animator.
    /// </summary>
    public void SetShootKnifeStateMachine(int animName) {
        myStateMachine = MecanimStateMachine.shoot;
        anim.SetInteger("MecanimStateMachine", (int)myStateMachine);
    }

	public MecanimStateMachine GetStateMachine() {
		return myStateMachine;
	}

	/// <summary>
	/// Jump requests are ignored while the lightsaber dash runs.
	/// </summary>
	public void Jump(bool jump) {
			if(!LightSaberAnimOn) {
				ChangeAnimData("jump",jump);
			}
	}

	#region Dance
	/// <summary>
	/// Only ids 1 and 2 are kept; anything else, including the default -1, becomes a random 1 or 2.
	/// Movement stops and layer 1 is lowered.
	/// </summary>
	public void StartDance(int danceID = -1) {
		if(danceID < 1  || danceID > 2) {
			danceID = Random.Range(1,3);
		}

		StopMoving();
		ChangeAnimData("Dance",true);
		ChangeAnimData("DanceID",danceID);
		anim.SetLayerWeight(1,0);
	}
	
	public void StopDance() {
		ChangeAnimData("Dance",false);
		ChangeAnimData("DanceID",-1);
		anim.SetLayerWeight(1,0);
	}

	/// <summary>
	/// Read at the top of every Update; it needs the animator to be bound.
	/// </summary>
	bool IsDancing() {
		return anim.GetBool("Dance");
	}
	#endregion

	#region animation processing functions
	/// <summary>
	/// From a locomotion state, a ray from 1.5 m up, forward up to 10 m, looks for an "Obstacle";
	/// closer than 6 m the slide starts and the collider follows the animation. Slide is rewritten
	/// every frame, so it falls back to false otherwise.
	/// </summary>
	void ProcessSlide() {
		bool prepareSlide = false;
		RaycastHit hit;
		Vector3 direction = base.transform.TransformDirection(Vector3.forward);
		
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Locomotion") ||
			anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffle") ||
				anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionKnife") ||
				anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffleFight")) {
			if (Physics.Raycast(base.transform.position + new Vector3(0f, 1.5f, 0f), direction, out hit, 10f) && hit.collider.tag == "Obstacle")
			{


				// Target lies 1.25 times the hit distance ahead, past the obstacle: an obstacle at
				// 4 m gives a point 5 m ahead.
				m_Target = base.transform.position + 1.25f * hit.distance * direction;
				
				prepareSlide = hit.distance < 6;	// if we are close enough we're good to go
				if(prepareSlide && !inAction) {
					if(avatarReferencePosition == null) {
						avatarReferencePosition = base.transform.Find("avatarReferencePosition");
					}
					DeactivateCollider = true;
					inAction = true;
					ChangeAnimData("jump",false);
				}
			}
		}
		ChangeAnimData("Slide",prepareSlide);	// set the Slide parameter value to the prepareSlide bool value

		
	}
	
	/// <summary>
	/// Like ProcessSlide, but the ray starts 0.3 m up, the target is on the obstacle and vaulting
	/// starts closer than 2.5 m.
	/// </summary>
	void ProcessVault() {
		
		bool prepareVault = false;
		RaycastHit hit;
		Vector3 direction = base.transform.TransformDirection(Vector3.forward);  
		
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Locomotion") ||
			anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffle") ||
				anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionKnife") ||
				anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffleFight")) {
			
			
			if (Physics.Raycast(base.transform.position + new Vector3(0f, 0.3f, 0f), direction, out hit, 10f) && hit.collider.tag == "Obstacle")
			{
				
				m_Target = hit.point;
				// Target height is the obstacle's bounds centre plus half of this collider's half
				// height plus 0.075: centre 0.5 and extents.y 0.9 give 0.5 + 0.45 + 0.075 = 1.025.
				m_Target.y = (hit.collider.bounds.center.y + 0.5f * base.GetComponent<Collider>().bounds.extents.y) + 0.075f;
				

				float distance = Vector3.Distance(hit.point,anim.transform.position) ;
				
				
				prepareVault = hit.distance < 2.5;	// if we are close enough, we're good to go
				if(prepareVault && !inAction) {
					if(avatarReferencePosition == null) {
						avatarReferencePosition = base.transform.Find("avatarReferencePosition");
					}
					DeactivateCollider = true;
					inAction = true;
					ChangeAnimData("jump",false);
				}
			}
		}
		ChangeAnimData("Vault",prepareVault);
	}

	/// <summary>
	/// In a knife idle or knife locomotion state the dash target is set 11.55 m ahead; the first
	/// such frame starts the action.
	/// </summary>
	void ProcessLightSaberAnimation() {
		bool pokreniAnimacijuSvetlosnogMaca = false;
		RaycastHit hit;
		Vector3 direction = base.transform.TransformDirection(Vector3.forward); 
		
		
		
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("knife_idle")  ||
				anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionKnife")) {	
				
				m_Target=base.transform.position + 11.55f* direction;
				
					if(!inAction) {
						
						pokreniAnimacijuSvetlosnogMaca = true;
						
						if(avatarReferencePosition == null) {
							avatarReferencePosition = base.transform.Find("avatarReferencePosition");
						}
						
						
						inAction = true;
						ChangeAnimData("jump",false);
					}
				
				Debug.DrawRay(transform.position,direction * 1.5f, Color.green);
				// A wall tagged "Untagged" within 0.5 m ahead stores the current position as the
				// lightsaber entry point.
				if (Physics.Raycast(transform.position, direction, out hit, 0.5f) && hit.transform.tag == "Untagged") {
					posBeforeWallEnterOnLightsaber = new Vector3(transform.position.x,transform.position.y,transform.position.z);
				}
				
			}
	}

	/// <summary>
	/// Matching is skipped during transitions so it only applies once the clip is the current
	/// state; vault matches full position of the left hand, slide and lightsaber only the root's x
	/// and z.
	/// </summary>
	void ProcessMatchTarget () {
		
		if(anim.IsInTransition(0))	// make sure that the match is only called once (and not during a transition into another state)
			return;
		
		AnimatorStateInfo currentBaseState = anim.GetCurrentAnimatorStateInfo(0);

		if (currentBaseState.IsName("Base Layer.Vault"))
		{
			if(MatchTarget) {
				// The weight mask uses Vector3.one for position and 0 for rotation, so the empty
				// Quaternion passed here is ignored.
				anim.MatchTarget(m_Target, new Quaternion(), AvatarTarget.LeftHand, new MatchTargetWeightMask(Vector3.one, 0), m_VaultMatchTargetStart, m_VaultMatchTargetStop);	// match our target
			}
		}
		else if (currentBaseState.IsName("Base Layer.Slide"))
		{
			if(MatchTarget) {
				anim.MatchTarget(m_Target, new Quaternion(), AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0,1), 0), m_SlideMatchTargetStart, m_SlideMatchTargetStop);	// match our target
			}
		} else if(currentBaseState.IsName("Base Layer.LightSaberAnimations")) {
			if(MatchTarget) {
				anim.MatchTarget(m_Target, new Quaternion(), AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0,1), 0), m_SlideMatchTargetStart, m_SlideMatchTargetStop);	// match our target
			}
		}
	}

	/// <summary>
	/// Writes TakeCover as none 0, rightCorner 1 or leftCorner 2.
	/// </summary>
	public void ChangeCornerState(bool enter, bool left) {
		if(!enter) {
			ChangeAnimData("TakeCover",(int)cover.none);
		}
		else {
			
			if(left) {
				ChangeAnimData("TakeCover",(int)cover.leftCorner);
			}
			else {
				ChangeAnimData("TakeCover",(int)cover.rightCorner);
			}
		}
	}
	#endregion
	
	/// <summary>
	/// AI modes: Chase moves and repositions, Shoot holds and attacks, Wait does nothing until a
	/// delayed callback changes it.
	/// </summary>
	enum State {
		Chase,Shoot,Wait
	}
	
	/// <summary>
	/// Integer values written to the "TakeCover" parameter.
	/// </summary>
	enum cover {
		none,rightCorner, leftCorner
	}


	#region IUseMecanimAnimation

    /// <summary>
    /// The ChangeAnimData overloads forward straight to the animator.
    /// </summary>
    public void ChangeAnimData(string key, int data)
    {
        anim.SetInteger(key, data);
    }

    public void ChangeAnimData(string key, bool data)
    {
        anim.SetBool(key, data);
    }

    public void ChangeAnimData(string key, float data)
    {
        anim.SetFloat(key, data);
    }

	/// <summary>
	/// Damped version: the parameter eases toward data over dampTime using deltaTime.
	/// </summary>
	public void ChangeAnimData(string key, float data, float dampTime, float deltaTime)
	{
		anim.SetFloat(key, data, dampTime, deltaTime);
	}
	
	#region network data process (used to process animation network data)
	public void ChangeAnimDataNetworkIntM(string key, int data) {
        anim.SetInteger(key, data);
	}
	
	/// <summary>
	/// "move" is also mirrored into the field, so a remote character without an agent keeps the
	/// networked value in ReturnToRunOthers.
	/// </summary>
	public void ChangeAnimDataNetworkBoolM(string key, bool data) {
		if(key == "move") {
			move = data;
		}
        anim.SetBool(key, data);
	}
	
	public void ChangeAnimDataNetworkFloatM(string key, float data) {
        anim.SetFloat(key, data);
	}

	public void ChangeAnimDataNetworkDampM(string key, float data, float dampTime, float deltaTime) {
		anim.SetFloat(key, data, dampTime, deltaTime);
	}

    /// <summary>
    /// Network copy of the knife strike: same lightsaber or in-place action choice, layer 1 up,
    /// state 3 (shoot) and the animation id.
    /// </summary>
    public void ChangeAnimStateKnifeShootDataNetworkIntM(int data)
    {
        if(CanLightSaberAnimOn) {
					LightSaberAnimOn = true;
				}
				else {
					if(avatarReferencePosition == null) {
						avatarReferencePosition = this.transform.Find("avatarReferencePosition");
					}
					inAction = true;
					posBeforeWallEnterOnLightsaber = this.transform.position;
				}

        anim.SetLayerWeight(1, 1);
        anim.SetInteger("MecanimStateMachine", 3);
        ChangeAnimData("AnimationID", (float)data);
    }

	/// <summary>
	/// Enum.Parse on the number's text turns the int into the enum. none lowers layer 1, reload
	/// runs the remote reload, and the other cases only repeat or skip the write.
	/// </summary>
	public void ChangeAnimStateDataNetworkIntM(string key, int data) {
        anim.SetInteger(key, data);
        MecanimStateMachine myData = (MecanimStateMachine)System.Enum.Parse(typeof(MecanimStateMachine), data.ToString());
        switch (myData)
        {
            case MecanimStateMachine.none:
                anim.SetLayerWeight(1, 0);

                break;
            case MecanimStateMachine.reload:

                ReloadMecanimValuesOthers();
                break;
            case MecanimStateMachine.changeWeapon:
                anim.SetInteger(key, data);
                break;
            case MecanimStateMachine.shoot:
                break;
            case MecanimStateMachine.die:
                anim.SetInteger(key, data);
                break;
            case MecanimStateMachine.jump:
                break;
        }
	}
	#endregion
	
	#endregion
	
	/// <summary>
	/// Ends any whole-body action and restores control: collider and motor on for the local player,
	/// lightsaber state cleared, state none, shooting allowed, sword trigger off and layer 1
	/// lowered when a sword exists.
	/// </summary>
	public void IsInActionOff() {
		inAction = false;
		DeactivateCollider = false;
		
		if(connector.isMine && !connector.isAI) {
			m_Controller.enabled = true;
		}

		if(CanLightSaberAnimOn) {
			posBeforeWallEnterOnLightsaber = Vector3.zero;
			LightSaberAnimOn = false;
		}

		myStateMachine = MecanimStateMachine.none;
		SetStateMachine(myStateMachine);

		Constants.CAN_SHOOT = true;
		
		if(connector.isMine && connector.PlayerMotor) {
				connector.PlayerMotor.enabled = true;
		}

		if(connector.swordCollider != null) {
			connector.swordCollider.canTrigger = false;
			anim.SetLayerWeight(1,0);
		}

		ChangeAnimData("jump",false);

		// Fallback 4 s later that forces shooting and the motor back on if something blocked them
		// again.
		Invoke("CheckIfCanShoot",4);
	}

	/// <summary>
	/// Cancels further pending calls of itself, then restores shooting only if it is still blocked.
	/// </summary>
	void CheckIfCanShoot() {
		CancelInvoke("CheckIfCanShoot");

		if(!Constants.CAN_SHOOT) {
			Constants.CAN_SHOOT = true;
			connector.PlayerMotor.enabled = true;
		}
	}
	

	/// <summary>
	/// Input for the local player; ReturnToRun reads h and v on the next Update.
	/// </summary>
	public void Move(float xH, float zV) {
		h = xH;
		v = zV;
	}

	/// <summary>
	/// Sets "move" directly without the change check used in ReturnToRun.
	/// </summary>
	public void MoveONOFF(bool isMoving) {
		move = isMoving;
		ChangeAnimData("move",move);
	}

	/// <summary>
	/// true (entering the trigger) forbids the dash and stores the position; false allows the dash
	/// again and clears the stored position to zero.
	/// </summary>
	public void LightSaberAnimOffFromTrigger(bool lsStart) {
		if(lsStart) {
			CanLightSaberAnimOn = false;
			LightSaberAnimOn = false;
			posBeforeWallEnterOnLightsaber = transform.position;
		} else {
			CanLightSaberAnimOn = true;
			LightSaberAnimOn = false;
			posBeforeWallEnterOnLightsaber = Vector3.zero;
		}  

	}
}
