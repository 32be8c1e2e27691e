/*
 * Drives one character's Mecanim animator and, for AI-owned characters, its NavMesh movement in a
 * hide-and-seek mode. StartFromCharConnector or SetAnimsOnAvatar stores the connector and calls
 * Initialize, which hooks into GameManager events and sets up the agent. Until then Update returns
 * early; after that it sends each frame to HnSUpdate, where humans feed locomotion parameters and
 * AI characters run Search on team 1 or Hide on team 2, or to the CollectableManager in egg hunt.
 * Shooting, reloading and weapon changes raise animator layer 1, set the MecanimStateMachine
 * integer, and use a delayed Invoke to reset both. Every animator write goes through the
 * ChangeAnimData overloads, some of which also forward to the connector for the network.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MecanimControllerAnimBasedHnS : MonoBehaviour
{
	/// <summary>
	/// Cleared for an AI seeker in SetSeekerFromServer and set back by CanStartMoving ten seconds
	/// later.
	/// </summary>
	public bool canMoveNow = true;
	/// <summary>
	/// Normalized-time windows of the vault and slide clips in which ProcessMatchTarget pulls the
	/// body toward m_Target; each start must stay below its stop.
	/// </summary>
	private const float m_VaultMatchTargetStart = 0.4f;
	private const float m_VaultMatchTargetStop = 0.51f;
	private const float m_SlideMatchTargetStart = 0.11f;
	private const float m_SlideMatchTargetStop = 0.4f;
	/// <summary>
	/// Written as an integer to the animator parameter of the same name, so the order is part of
	/// the contract: none 0, reload 1, changeWeapon 2, shoot 3, die 4, jump 5.
	/// </summary>
	public enum MecanimStateMachine
	{
		none,
		reload,
		changeWeapon,
		shoot,
		die,
		jump
	}
	/// <summary>
	/// Assigned only here; OldHnSUpdate branches on whether it equals 4 or 10.
	/// </summary>
	private int animType = 1;
	/// <summary>
	/// This is to know instaneous if AI has an enemy and if needs to move somewhere
	/// </summary>
	private bool hasEnemy;
	public bool isSeeker;
	Transform lastPoint;
	Vector3 myDestinationPoint;
	
	/// <summary>
	/// Starts true, so the first Search call picks a destination at once; it is also passed by ref
	/// to the CollectableManager in egg hunt.
	/// </summary>
	private bool destinationReached = true;
	
	/// <summary>
	/// State machine for OldHnSUpdate; Initialize puts the owned AI in Chase and remote AI copies
	/// in Wait.
	/// </summary>
	private enum State
	{
		Chase,
		Shoot,
		Wait
	}
	/// <summary>
	/// Sent as an integer to the "TakeCover" parameter by ChangeCornerState: none 0, rightCorner 1,
	/// leftCorner 2.
	/// </summary>
	private enum cover
	{
		none,
		rightCorner,
		leftCorner
	}

	/// <summary>
	/// Set when a vault, slide or lightsaber move begins; the Process methods only start a move
	/// while it is false, and IsInActionOff clears it.
	/// </summary>
	public bool inAction = false;

	private bool Slide = false;
	private bool Vault = false;

	/// <summary>
	/// Decides what a knife attack does: when true the attack sets LightSaberAnimOn, otherwise it
	/// enters inAction and records the position. ToggleTPSCamera and LightSaberAnimOffFromTrigger
	/// change it.
	/// </summary>
	public bool CanLightSaberAnimOn = true;
	public bool LightSaberAnimOn = false;

	public bool DeactivateCollider = false;

	public bool MatchTarget = false;
	/// <summary>
	/// World point computed by ProcessSlide, ProcessVault or ProcessLightSaberAnimation and
	/// consumed by ProcessMatchTarget.
	/// </summary>
	Vector3 m_Target = new Vector3();
	
	/// <summary>
	/// Mirrors the animator bool "move", so ReturnToRun writes, and so forwards, the parameter only
	/// when it changes.
	/// </summary>
	private bool move = false;

	private float reloadDuration = 0f;
	private float punchDuration = 0f;
	private Vector3 start = new Vector3();
	private Vector3 end = new Vector3();

	private Transform avatarReferencePosition = null;
	/// <summary>
	/// Vector3.zero marks it as cleared; IsInActionOff and LightSaberAnimOffFromTrigger reset it to
	/// zero.
	/// </summary>
	Vector3 posBeforeWallEnterOnLightsaber = Vector3.zero;
	/// <summary>
	/// HitByMelee damages a target only when it is hit nearer than this, whatever the ray length.
	/// </summary>
	private float maxDistance = 2f;

	private CharacterController m_Controller;

	float distance = 0f;
	bool jumping = false;
	BombPool allBombs;

	State state;
	MecanimStateMachine myStateMachine;

	Animator anim;
	GameManager gManager;
	public GameObject weaponGameObject;

	GameObject rocketPrefab;
	public GameObject[] rocket;
	
	Transform roketTransform;
	
	/// <summary>
	/// Set by Die and cleared 3.5 s later; while set, HnSUpdate skips locomotion updates for a
	/// remote human.
	/// </summary>
	bool iAmOtherAndDead = false;
	
	/// <summary>
	/// Keeps CheckIfPlayerInMyWay looping and stops OldHnSUpdate from starting a second copy of it.
	/// </summary>
	bool isEnemyInWay;
	
	/// <summary>
	/// True while AIShootOnEnemy is turning toward a target; while it is set, ChangeSniperTarget
	/// picks no new target.
	/// </summary>
	bool inRotation;
	/// <summary>
	/// Index into gManager.allMaterialForEggs; it is re-rolled after each egg throw, so the egg in
	/// hand shows the next skin.
	/// </summary>
	int EggRandomSkinIndex;
	
	bool destinationRun;
	Vector3 destinationPoint;

	/// <summary>
	/// Position at the previous ReturnToRunOthers call, used to infer movement for characters that
	/// get no input.
	/// </summary>
	Vector3 oldPos = Vector3.zero;

	public bool destroyed;

	//bullet prefab
	GameObject bulletPrefab;
	//bullet spawn
	GameObject bulletSpawn;
	
	HealthAndDamage hDamage;
	
	NavMeshAgent agent;
	RaycastHit hit = new RaycastHit();
	public Transform player;
	bool inAnimation = false;
	/// <summary>
	/// Previous position for LookAt, which turns the character toward the direction it moved since
	/// the last call.
	/// </summary>
	Vector3 lastPosition = Vector3.zero;

	Vector3 oldPositionMecanim = Vector3.zero;

	Vector3 lastPos = Vector3.zero;

	bool canShootForTesla = true;
	
	/// <summary>
	/// The AI's current enemy or target; some code writes the backing field player directly, for
	/// example SomeoneDied clearing it.
	/// </summary>
	public Transform Player
	{
		get
		{
			return player;
		}
		set 
		{
			player = value;
		}
		
	}
	
	/// <summary>
	/// The chasing target, it will know whom to chase and what to attack.
	/// </summary>
	Transform chasingTarget;
	/// <summary>
	/// This will count each time a bot is looking for location near me. If something unexpected happens 
	/// and it can't find location near me for more then 10 times then it will find its shooter and chase him.
	/// </summary>
	int locationCounter = 0;

	//AI stuff
	public float distancePlayer = 35.0f;
	
	/// <summary>
	/// AI tuning defaults; SetParams overwrites most of them by difficulty and weapon type.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
	private float lookAtDistance = 25.0f;
	private float chaseRange = 8.0f;
	private float moveSpeed = 8.0f;
	private float damping = 2.0f;
	private float attackTime = 0.0f;
	public float attackFromMelee = 2;
	private float attackFromRange = 15.0f;
	private int meleeAttackRepeatTime = 1;
	private float rangeAttackRepeatTime = 1.0f;
	private float rangeElementalAttackRepeatTime = 2.2f;

	//dmg to player
	public float attackToDealDmg = 3;
	
	/// <summary>
	/// Distance to the current target spot; Search and Hide compare it with their arrival
	/// thresholds, and egg hunt updates it by ref.
	/// </summary>
	private float distanceToDestination = 0f;
	
	/// <summary>
	/// Forward (v) and sideways (h) movement in local space, in -1..1. Move sets them for the local
	/// player and ReturnToRunOthers derives them for everyone else; both feed VelocityZ and
	/// VelocityX.
	/// </summary>
	private float v = 0f;
	private float h = 0f;
	
	private float lookWeight = 0f;
	
	private Transform targetHeadLooking;
	float lookSmoother = 3f;	
	
	bool canShoot = true;

	private CharConnector connector;
	private bool initialized;

	CollectableManager cMan;

	private float animationDuration;

	private static Dictionary<string, int> aar;
	
	/// <summary>
	/// Entry point when the connector drives setup; unlike SetAnimsOnAvatar it leaves anim as it
	/// was.
	/// </summary>
	public void StartFromCharConnector(CharConnector cCon)
	{
		initialized = true;
		connector = cCon;
		Initialize();
	}
	
	// Use this for initialization
	void Start ()
	{
		// ParticleShoot takes pooled throwables from this BombPool. OnCameraChangeSetAnimations
		// does nothing if anim has not been assigned yet.
		allBombs = FindObjectOfType<BombPool>();

		OnCameraChangeSetAnimations();
	}

	/// <summary>
	/// Only Reload has an effect, starting the reload animation sequence.
	/// </summary>
	private void AnimationEvent(AnimEnum animEnum)
	{
		switch (animEnum)
		{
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

	void Initialize()
	{
		// Falls back to the CharConnector on the same object; the code below needs
		// connector.gManager and connector.hDamage to be set.
		if (connector == null)
		{
			connector = transform.GetComponent<CharConnector>();
		}
		
        m_Controller = GetComponent<CharacterController>();
		
		agent = transform.GetComponent<NavMeshAgent>();
		#region account
		gManager = connector.gManager;
		hDamage = connector.hDamage;
		gManager.onGameIsFinished += StartStopMe;

		// A character that initializes after the game has ended stops its agent and movement at
		// once.
		if (gManager.IsGameFinished)
		{
			StartStopMe(true);
		}
		
		// Human characters: in multiplayer their agent is disabled because they are moved by input
		// or by network sync, and only the local one loads a projectile prefab.
		if (!connector.isAI)
		{
			if(!Constants.IS_SINGLE_PLAYER)
			{
				agent.enabled = false;
			}
			if(connector.isMine)
			{
				bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}
		}
		else
		{
			if (!Constants.IS_SINGLE_PLAYER)
			{
				agent = transform.GetComponent<NavMeshAgent>();
			}
			
			// A remote copy of an AI waits with its agent off, since its owner moves it; the owned
			// AI gets its agent enabled and starts in Chase.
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
			
			if (connector.isMine)
			{
				state = State.Chase;
				agent.Resume();
			}
		}
		
		
		#endregion
		
		if (connector.isAI)
		{
			// Attack fires only once Time.time exceeds attackTime, so this tiny value lets the
			// first shot happen almost at once.
			attackTime = Time.deltaTime;
			SetParams();
			// These handlers keep Player pointing at a present enemy as players join and leave.
			gManager.enemyArrived += new GameManager.NewEnemyArived(EnemyJoined);
			gManager.enemyDisconnected += new GameManager.EnemyDisconnected(EnemyLeaved);
			if (Player == null)
			{
				Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
			}
		}
	}
	
	#region shootingAndEffectsOnShoot
	
	/// <summary>
	/// Dispatches on the connector's weapon animation type; most branches play network, audio and
	/// muzzle effects before MecanimFire.
	/// </summary>
	public void Shoot()
	{
		switch (connector.animType)
		{
			// Hand attacks raise layer 1 and enter the shoot state. The coroutine measures the
			// clip after this frame and schedules ResetMecanimFire, and the CancelInvoke drops any
			// reset left from an earlier punch.
			case GunType.Hand:
				
				connector.ShootOverNetwork();
				anim.SetLayerWeight(1, 1);
				SetStateMachine(MecanimStateMachine.shoot);
				CancelInvoke("ResetMecanimFire");
				StartCoroutine(GetCurrentStateAnimationClipDuration());
				break;
			case GunType.Pistol:
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				gManager.AutomaticShootFromCharacter();
				
				connector.StartSparcle();
				connector.Invoke("StopSparcleEffect", 0.15f);
			
				MecanimFire();
				break;
			case GunType.Shotgun:
				MecanimFire();
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				gManager.AutomaticShootFromCharacter();
				
				connector.StartSparcle();
				connector.Invoke("StopSparcleEffect", 0.15f);
				
				break;
			case GunType.Rifle:
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				gManager.AutomaticShootFromCharacter();
				
				connector.StartSparcle();
				connector.Invoke("StopSparcleEffect", 0.15f);
			
				MecanimFire();
				break;
			case GunType.Sniper:
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				MecanimFire();
					
				
				if (!gManager.IsSniperVisibleForSparkle())
				{
					connector.StartSparcle();
					connector.Invoke("StopSparcleEffect", 0.15f);
				}
				
				// AWP and SniperX hide the scope and go through the reload callback after each
				// shot; other snipers fire like automatic weapons.
				if(connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX")
				{
					gManager.HideSniper();
					gManager.CallCanShootAfterReload();
				}
				else
				{
					gManager.AutomaticShootFromCharacter();
				}
				break;
			case GunType.Bomb:
				MecanimFire();
				
				//play audio for selected bombType
				connector.WeaponAudio.StartShooting();
				
				gManager.AutomaticShootFromCharacter();
				
				break;
			case GunType.MachineGun:
				MecanimFire();
				
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				gManager.AutomaticShootFromCharacter();
				
				connector.StartSparcle();
				connector.Invoke("StopSparcleEffect", 0.15f);
				break;
			case GunType.GrenadeLauncher:
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				
				// On the first grenade shot a pool of 10 inactive grenades is built under a new
				// parent object; they are then reused.
				if(rocket.Length == 0)
				{
					GameObject NetworkBullets = new GameObject();
					
					if (rocketPrefab == null)
					{
						rocketPrefab = (GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
					}

					roketTransform = connector.weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;
					
					
					rocket = new GameObject[10];
					
					for (int i=0;i<10;i++)
					{
						
						rocket[i] = (GameObject)Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);
						rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
						rocket[i].transform.parent = NetworkBullets.transform;
						rocket[i].SetActive(false);
						rocket[i].name = "Grenade_AMO";
						
					}
				}
				
				// Finds the first inactive grenade. With 0-2 active and 3 inactive, n ends at 3;
				// with all 10 active, n ends at -1 and no grenade is launched, though the shot
				// still counts below.
				int n = -1;
				bool done = false;
				
				do
				{
					n++;
					if (!rocket[n].activeInHierarchy)
					{
						done = true;
					}
					if (n == 9 && !done)
					{
						n = -1;
						done = true;
					}
				}while (!done);
				
				if (n >= 0)
				{
					rocket[n].transform.position = roketTransform.position;
					rocket[n].transform.rotation = roketTransform.rotation;
					rocket[n].SetActive(true);
					// Velocity is zeroed first so a reused grenade does not keep its old speed
					// before the 1000-unit forward force is added.
					rocket[n].GetComponent<Rigidbody>().velocity = Vector3.zero;
					rocket[n].GetComponent<Rigidbody>().AddForce(roketTransform.forward * 1000);
				}

				gManager.AutomaticShootFromCharacter();
				MecanimFire();
				
				break;
			// Knife attack: enables the sword trigger, clears jump, and disables shooting and the
			// player motor until IsInActionOff or CheckIfCanShoot turns them back on.
			case GunType.Knife:
				connector.ShootOverNetwork();
				if (connector.swordCollider != null)
				{
					connector.swordCollider.canTrigger = true;
				}
				ChangeAnimData("jump", false);
				if (Constants.TPS_CAMERA)
				{
					if (CanLightSaberAnimOn == true)
					{
						LightSaberAnimOn = true;
					}
					else
					{
						if (avatarReferencePosition == null)
						{
							avatarReferencePosition = transform.Find("avatarReferencePosition");
						}
						inAction = true;
						posBeforeWallEnterOnLightsaber = transform.position;
					}
				}
				Constants.CAN_SHOOT = false;
				connector.PlayerMotor.enabled = false;
				CancelInvoke("ResetMecanimFire");
				// The chosen animation id goes both to the state machine, through the connector's
				// knife data, and to the float parameter AnimationID.
				int id = connector.allAnimationsForLightsaber[UnityEngine.Random.Range(0, connector.allAnimationsForLightsaber.Length-1)];
				SetShootKnifeStateMachine(id);
				ChangeAnimData("AnimationID", (float)id);
				break;
			case GunType.nestoNestoNesto:
				connector.ShootOverNetwork();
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
				connector.ShootOverNetwork();
				MecanimFire();
				break;
			case GunType.ThunderSword:
				connector.ShootThunderSword();
				MecanimFire();
				break;
			case GunType.Dynamite:
				MecanimFire();
				break;
			case GunType.Egg:
				MecanimFire();
				break;
		}
	}

	public void BombShoot()
	{
	}

	/// <summary>
	/// Throws a pooled bomb or egg. The local shooter aims through the main camera (screen centre
	/// in FPS, accuracy spot in TPS); every other character aims at player.position.
	/// </summary>
	public void ParticleShoot()
	{
		Ray ray;
		RaycastHit hit;
		// Raycasts hit every layer except layer 2, Unity's Ignore Raycast layer.
		int layerMask2 = (1 << 2);
		layerMask2 = ~layerMask2;
		bool amIAI = false;
		Vector3 bombRotation = Vector3.zero;
		Vector3 bombTarget = Vector3.zero;
		
		if(gameObject == Helpers.GetShooter())
		{
			if(Constants.TPS_CAMERA == false)
			{
				GameObject goMainCamera = Helpers.GetMainCameraGO();
				ray = goMainCamera.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width/2, Screen.height/2));
			}
			else
			{
				ray = connector.cameraTPS.ScreenPointToRay(gManager.GetSpotByAccuracy());
			}
		}
		else
		{
			ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
			amIAI = true;
		}
		
		if(!amIAI)
		{
			if(Physics.Raycast(ray, out hit, 1000f, layerMask2))
			{
				// For the local shooter the target is kept only when the hit object has a tag
				// other than Untagged or Elemental Bullet; otherwise bombTarget stays
				// Vector3.zero.
				if (hit.transform.tag != "Untagged" && hit.transform.tag != "Elemental Bullet")
				{
					bombTarget = hit.point;
				}
			}
			
			bombRotation = Helpers.GetMainCameraGO().transform.eulerAngles;
		}
		else
		{
			bombTarget = player.position;
			bombRotation = transform.eulerAngles;
		}
		
		
		string viewID = this.GetComponent<NetworkView>().viewID.ToString();
		GameObject currentHand = connector.CheckHand(connector.GunSelected.NameStatic);
		
		if (currentHand != null && connector.GunSelected.NameStatic == "Egg")
		{
			currentHand.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
		}
		
		GameObject goBomb = allBombs.GetBomb(allBombs.GetThrowableID(connector.GunSelected.ID), connector.bulletSpawn.transform.position, bombRotation, bombTarget, viewID, EggRandomSkinIndex);
		
		// Dynamite spends ammo here and refreshes the ammo display.
		if (connector.GunSelected.Type == GunType.Dynamite)
		{
			connector.GunSelected.BulletsNow--;
			
			gManager.ShowBullets();
		}
		if (currentHand != null && connector.GunSelected.NameStatic == "Egg")
		{
			currentHand.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
		}
		// The pool may return null, in which case nothing is launched locally.
		if (goBomb != null)
		{
			WeaponBehaviour weaponB = goBomb.GetComponent<WeaponBehaviour>();
			allBombs.SetupAndShootLocal(goBomb, (int)weaponB.weaponType, EggRandomSkinIndex, connector);
			if (!weaponB.force)
			{
				weaponB.SetEnviroLocal(connector.isMine);
			}
		}
		
		//play audio for selected bombType
		if (connector.animType != GunType.Dynamite && connector.animType != GunType.Egg)
		{
			connector.WeaponAudio.StartShooting();
		}
		// After an egg throw a new skin index is rolled and shown on the egg in hand; it is also
		// the skin passed with the next throw.
		if (currentHand != null && connector.GunSelected.NameStatic == "Egg")
		{
			EggRandomSkinIndex = UnityEngine.Random.Range(0, gManager.allMaterialForEggs.Count);
			currentHand.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
		}
	}
	
	/// <summary>
	/// Melee hit: a ray from the screen centre of the current camera, attackToDealDmg long, and a
	/// hit counts only under maxDistance (2).
	/// </summary>
	public void HitByMelee()
	{
		RaycastHit hit;
		Ray ray = connector.currentCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		if(Physics.Raycast(ray, out hit, attackToDealDmg))
		{
			// Objects tagged Enemy get a GetDamaged message; tagged players are handled by the
			// team and guard rules below.
			if (hit.transform.tag == "Enemy")
			{
				distance = hit.distance;
				if (distance < maxDistance)
				{
					hit.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if(hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject)
			{
				distance = hit.distance;
				if (distance < maxDistance)
				{
					
					HealthAndDamage HDscript = hit.transform.GetComponent<HealthAndDamage>();
					
					#region DEATHMATCH
					// Outside deathmatch only other teams are damaged. With a guard, the guard
					// itself is never hit and is told to defend against the target; in deathmatch
					// the team check is skipped.
					if(!Constants.DEATHMACH)
					{
						if(HDscript.myTeam != hDamage.myTeam)
						{
							if (connector.MyGuardCharConnector)
							{
								if (HDscript.connector != connector.MyGuardCharConnector)
								{
									connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
									HDscript.myAttacker = transform.name;
									HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
								}
							}
							else
							{
								HDscript.myAttacker = transform.name;
								HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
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
								HDscript.myAttacker = transform.name;
								HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
							}
						}
						else
						{
							HDscript.myAttacker = transform.name;
							HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
							
						}
					}
					#endregion
				}
			}
			else if(hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject)
			{
				distance = hit.distance;
				if (distance < maxDistance)
				{ 
					
					HealthAndDamage HDscript = hit.transform.parent.GetComponent<HealthAndDamage>();
					
					#region DEATHMATCH
					if(!Constants.DEATHMACH)
					{
						if(HDscript.myTeam != hDamage.myTeam)
						{
							if (connector.MyGuardCharConnector)
							{
								if (HDscript.connector != connector.MyGuardCharConnector)
								{
									connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
									HDscript.myAttacker = transform.name;
									HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
								}
							}
							else
							{
								HDscript.myAttacker = transform.name;
								HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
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
								HDscript.myAttacker = transform.name;
								HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
							}
						}
						else
						{
							HDscript.myAttacker = transform.name;
							HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
							
						}
					}
					#endregion					
					
					gManager.ChickNotification("You hit his head!", false, false, false);
				}
			}
		}
	}

	public void EndShoot()
	{
		if (connector.animType != GunType.RocketLauncher)
		{
			if(connector.GunSelected.Type == GunType.Sniper && connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX")
			{
				ReloadMecanimValues();
			}
			else if (connector.GunSelected.Type == GunType.Bomb)
			{
			}
			
			// Staff and bomb shooting end through StopShoot on the GameManager.
			if (connector.animType == GunType.StaffShooting || connector.animType == GunType.Bomb)
			{
				gManager.StopShoot();
			}
		}
		else if(connector.animType == GunType.RocketLauncher)
		{
			// The rocket launcher plays its reload animation after each shot.
			ReloadMecanimValues();
		}
	}

	#endregion

	/// <summary>
	/// Local reload: sound, layer 1 up, reload state (forwarded to the network by SetStateMachine),
	/// and a timed reset.
	/// </summary>
	void ReloadMecanimValues()
	{
		connector.WeaponAudio.PlayReloadSound();
		anim.SetLayerWeight(1, 1);
		SetStateMachine(MecanimStateMachine.reload);

		StartEndAnimCoroutine();
	}

	/// <summary>
	/// Remote reload: the state parameter has already arrived from the network, so only the layer
	/// and the reset timer are set.
	/// </summary>
	void ReloadMecanimValuesOthers()
	{
		anim.SetLayerWeight(1, 1);
		StartEndAnimCoroutine();
	}
	
	public void ReloadWeapon()
	{
		switch (connector.animType)
		{
			case GunType.Pistol:
				ReloadMecanimValues();
				break;
			case GunType.Shotgun:
				ReloadMecanimValues();
				break;
			case GunType.Rifle:
				ReloadMecanimValues();
				break;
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
				// Staff, thunder sword and nestoNesto play no reload animation and allow shooting
				// again at once.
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

	void StartEndAnimCoroutine()
	{
		StartCoroutine("EndReloadAnimCoroutine");
	}

	/// <summary>
	/// Waits for the end of the frame, then resets after a fixed 0.8 s whatever the clip length.
	/// </summary>
	IEnumerator EndReloadAnimCoroutine()
	{
		yield return new WaitForEndOfFrame();
		animationDuration = 0.8f;
		Invoke("ResetReloadAnim", animationDuration);
	}
	
	public void ResetReloadAnim()
	{
		SetStateMachine(MecanimStateMachine.none);
		anim.SetLayerWeight(1, 0);
	}
	
	#region UPDATEANDMOVEMENT
	/// <summary>
	/// In egg hunt the CollectableManager is looked up lazily and receives the navigation fields by
	/// ref, so it can update them directly.
	/// </summary>
	void Update()
	{
		if (Constants.GAMEMODE == ModType.eggHunt && cMan == null)
		{
			cMan = FindObjectOfType<CollectableManager>();
		}
		
		// Nothing runs until StartFromCharConnector or SetAnimsOnAvatar has stored a connector.
		if (connector == null)
		{
			return;
		}
		
		switch (Constants.GAMEMODE)
		{
			case ModType.HnS:
				HnSUpdate();
				break;
			case ModType.eggHunt:
				cMan.AICollectableBehaviourUpdate(ref connector.isAI, ref destinationReached, ref myDestinationPoint, ref agent, ref distanceToDestination, ref gManager.cAudio);
				break;
			default:
				break;
		}
	}

	
	/// <summary>
	/// Line-of-sight test: true only when the first collider on a 50-unit ray toward Player belongs
	/// to the Player transform itself, so a child collider counts as a miss.
	/// </summary>
	bool DidIHitEnemy()
	{
		int layerMask = (1 << 2);
		layerMask = ~layerMask;
		Vector3 lineToTarget = Player.position - transform.position;
		if (Physics.Raycast(transform.position, lineToTarget, out hit, 50, layerMask))
		{
			if(hit.transform == player)
			{
				return true;
			}				
		}
		return false;
	}

	void ChangeWeaponToKnifeDelay()
	{
	}
	
	void ChangeWeaponToDistanceWeaponDelay()
	{
	}
	
	/// <summary>
	/// Pulses ChangeWeapon with the new weapon type; restarting the delay coroutine means repeated
	/// calls extend the pulse.
	/// </summary>
	public void ChangeWeaponFromCharConnector(int typeOFGun)
	{
		anim.SetBool("ChangeWeapon", true);
		anim.SetInteger("weaponType", typeOFGun);
		
		StopCoroutine("ChandeWeaponAnimDelay");
		StartCoroutine("ChandeWeaponAnimDelay");
	}
	
	/// <summary>
	/// Clears ChangeWeapon after 0.1 s so the animator sees the flag as a one-off signal.
	/// </summary>
	IEnumerator ChandeWeaponAnimDelay()
	{
		yield return new WaitForSeconds(0.1f);
		ChangeAnimData("ChangeWeapon", false);
	}
	
	void ShootAIAnimation()
	{
		MecanimFire();
	}
	
	void MecanimFire()
	{
	}
	
	/// <summary>
	/// Waits for the end of the frame so the animator has processed the new shoot state; a current
	/// "Punch" state uses a fixed 0.8 s, otherwise the length of the next layer-1 state decides
	/// when ResetMecanimFire runs.
	/// </summary>
	IEnumerator GetCurrentStateAnimationClipDuration()
	{
		yield return new WaitForEndOfFrame();
		
		AnimatorStateInfo animInfo = anim.GetNextAnimatorStateInfo(1);
		if(anim.GetCurrentAnimatorStateInfo(1).IsName("Punch"))
		{
			animationDuration = 0.8f;
		}
		else
		{
			animationDuration = animInfo.length;
		}
		CancelInvoke("ResetMecanimFire");
		Invoke("ResetMecanimFire", animationDuration);
	}

	/// <summary>
	/// gManager.IsShooting stays true for 0.7 s after the animation resets; cancelling first means
	/// the latest shot sets that window.
	/// </summary>
	void ResetMecanimFire()
	{
		CancelInvoke("TpsCameraIsShooting");
		Invoke("TpsCameraIsShooting", 0.7f);

		anim.SetLayerWeight(1, 0);
		SetStateMachine(MecanimStateMachine.none);
	}

	void TpsCameraIsShooting()
	{
		gManager.IsShooting = false;
	}
	
	/// <summary>
	/// Picks a point 2 units from the enemy in any direction, vertical included: with Player at
	/// (10,0,5) and sample (0,0.6,0.8) it gives (10,1.2,6.6).
	/// </summary>
	void SetRandomPositionNearEnemy()
	{
		if(Player)
		{
			destinationPoint = UnityEngine.Random.onUnitSphere * 2f + Player.position;
			agent.SetDestination(destinationPoint);
		}
	}
	
	/// <summary>
	/// Other weapons wander inside chaseRange on the ground plane at the character's own height:
	/// chaseRange 8, sample (0.5,-0.25) and position (10,0,20) give (14,0,18).
	/// </summary>
	void SetRandomPositionNearMe()
	{
		if (connector.animType != GunType.Sniper)
		{
			Vector2 randomPOstion = (UnityEngine.Random.insideUnitCircle * chaseRange) +
				new Vector2(transform.position.x, transform.position.z);
			destinationPoint = new Vector3(randomPOstion.x, transform.position.y, randomPOstion.y);
			agent.SetDestination(destinationPoint);
		}
		else
		{
			// A sniper walks to its target unless that target is tagged sniper; otherwise it
			// stands still and starts the sniper target loop.
			if(Player && Player.tag != "sniper")
			{
				destinationPoint = Player.position;
				agent.SetDestination(destinationPoint);
			}
			else
			{
				destinationPoint = transform.position;
				agent.SetDestination(destinationPoint);
				MecanimFire();
				StartCoroutine("ChangeSniperTarget");
			}
		}
	}
	
	
	/// <summary>
	/// Runs one check, waits 0.2 s, clears isEnemyInWay and exits, so OldHnSUpdate starts it again
	/// later. Team 1 takes a nearby visible enemy as Player; team 2 switches Player to a sniper
	/// position.
	/// </summary>
	IEnumerator CheckIfPlayerInMyWay()
	{
		while(isEnemyInWay)
		{
			GameObject go = gManager.GetMeEnemyInFrontTeam(connector.cameraFPS.gameObject, hDamage.myTeam);
			if(go != null && hDamage.myTeam == 1)
			{				
				if((Vector3.Distance(transform.position, go.transform.position) < distancePlayer) && hDamage.myTeam != go.GetComponent<HealthAndDamage>().myTeam)
				{
					Player = go.transform;
					Debug.Log(transform.name + " je video i tagovao " + Player.name);
					state = State.Chase;
				}
			}
			else if( go != null && hDamage.myTeam == 2 && hDamage.myTeam != go.GetComponent<HealthAndDamage>().myTeam)
			{
				Player = gManager.GetSniperPosition();
				Debug.Log(transform.name + " je ugledan od strane " + Player.name+" menja poziciju!");
				state = State.Chase;
			}
			yield return new WaitForSeconds(0.2f);
			isEnemyInWay = false;
		}
	}
	
	public void ChangeWeaponWhenHit(string attackerNetViewID)
	{
	}
	
	public void ChangeWeaponReflection()
	{
	}
	
	/// <summary>
	/// Local human locomotion: h and v are damped into the velocity parameters over 0.25 s, and
	/// move is written only when it changes because bool writes are forwarded.
	/// </summary>
	void ReturnToRun()
	{
		if(Constants.CAN_SHOOT)
		{
			bool isMoving = connector.PlayerMotor.GetisMovingForAnimationController();
			
			ChangeAnimData("VelocityX", h, 0.25f, Time.deltaTime);
			ChangeAnimData("VelocityZ", v, 0.25f, Time.deltaTime);
			if(h != 0 || v != 0)
			{
				if (move == false)
				{
					move = true;
					ChangeAnimData("move", true);
				}
			}
			else
			{
				if (move == true)
				{
					move = false;
					ChangeAnimData("move", false);
				}
			}

			if(Constants.TPS_CAMERA)
			{
				// With the TPS camera and a two-handed gun, running forward above 0.95 sets the
				// global two-handed run flag; InRunTwoHanded is not forwarded by ChangeAnimData.
				if (connector.GunSelected != null && connector.GunSelected.twoHanded)
				{
					if (v > 0.95f)
					{
						Constants.IN_RUN_TWO_HANDED = true;
						ChangeAnimData("InRunTwoHanded", true);
					}
					else
					{
						Constants.IN_RUN_TWO_HANDED = false;
						ChangeAnimData("InRunTwoHanded", false);
					}
				}
			}			
			connector.cameraAudio.WalkOrStop(isMoving);
		}
	}
	
	/// <summary>
	/// Infers movement from position change: more than 0.01 units since the last call counts as
	/// moving, and the normalized direction in local space gives h and v. Moving straight ahead
	/// gives v=1, h=0.
	/// </summary>
	void ReturnToRunOthers()
	{
		bool isMoving = false;
		if(Vector3.Distance(oldPos, transform.position)> 0.01f)
		{
			isMoving = true;
		}

		
		if(isMoving)
		{
			Vector3 direction = new Vector3(transform.position.x - oldPos.x, transform.position.y - oldPos.y, transform.position.z - oldPos.z);
			direction = direction.normalized;
			Vector3 directionInverse = transform.InverseTransformDirection(direction);
			h = directionInverse.x;
			v = directionInverse.z;
		}		
		oldPos = transform.position;
		
		// When the owned AI stands still in Chase it heads for the enemy again: to a random spot
		// near it when distancePlayer is under chaseRange, else straight to its position.
		if(!isMoving && state == State.Chase && connector.isMine)
		{
			locationCounter++;
			if (distancePlayer < chaseRange)
			{
				SetRandomPositionNearEnemy();
				locationCounter = 0;
			}
			else
			{
				destinationPoint = player.position;
				agent.SetDestination(destinationPoint);
				locationCounter = 0;
			}
			if(locationCounter > 10)
			{
				destinationPoint = player.position;
				agent.SetDestination(destinationPoint);
				locationCounter = 0;
			}
		}
		else
		{
			ChangeAnimData("VelocityX", h, 0.25f, Time.deltaTime);
			ChangeAnimData("VelocityZ", v, 0.25f, Time.deltaTime);
			connector.cameraAudio.WalkOrStop(isMoving);
		}
	}
	
	#region AI_SHIT
	
	/// <summary>
	/// Needs anim to be assigned. Reapplies the difficulty parameters, writes the weapon
	/// parameters, clears any running action, raises layer 1, and leaves ResetAnim to end the
	/// change after the clip.
	/// </summary>
	public void ChangeWeaponMecanim()
	{
		if (anim == null)
		{
			Debug.LogError(gameObject.name + " animator je null !!!");
			return;
		}
		
		SetParams();
		
		ChangeAnimData("InRunTwoHanded", Constants.IN_RUN_TWO_HANDED);
		ChangeAnimData("weaponType", (int)connector.GunSelected.Type);

		anim.SetBool("ChangeWeapon", true);
		IsInActionOff();
		// The local player's shooting stays disabled until ResetAnim runs after the weapon-change
		// clip (IsInActionOff has just allowed it).
		if (connector.isMine && !connector.isAI)
		{
			Constants.CAN_SHOOT = false;
		}
		
		anim.SetLayerWeight(1, 1);
		StartChangeWeaponCoroutine();
	}

	void StartChangeWeaponCoroutine()
	{
		StopCoroutine("ResetAnimCoroutine");
		StartCoroutine("ResetAnimCoroutine");
	}

	/// <summary>
	/// Waits for the end of the frame so the transition into the weapon-change clip exists and its
	/// length can be read.
	/// </summary>
	IEnumerator ResetAnimCoroutine()
	{
		yield return new WaitForEndOfFrame();
		AnimatorStateInfo animInfo = anim.GetNextAnimatorStateInfo(1);
		animationDuration = animInfo.length;
		Invoke("ResetAnim", animationDuration);
	}

	/// <summary>
	/// Needs a connector with a selected gun. The delay coroutine is started here by IEnumerator,
	/// so the name-based StopCoroutine in ChangeWeaponFromCharConnector does not cancel this
	/// instance.
	/// </summary>
	public void ResetAnim()
	{
		if(connector && connector.GunSelected != null)
		{
			SetStateMachine(MecanimStateMachine.none);
			
			anim.SetLayerWeight(1, 0);
			ChangeAnimData("weaponType", (int)connector.GunSelected.Type);
			
			StartCoroutine(ChandeWeaponAnimDelay());

			Constants.CAN_SHOOT = true;
		}
	}
	
	#endregion
	
	/// <summary>
	/// Blast radius comes from the projectile object's name, for example 4 units for a pooled
	/// Grenade_AMO and 2 for unknown names. Each Enemy-tagged object in range except this one is
	/// damaged in full, with no falloff by distance.
	/// </summary>
	public void ExplosionPosition(GameObject goHitPoz)
	{
		float EXPLOSION_RADIUS = 2.0f;
		switch(goHitPoz.name)
		{
		case "rocket_BMFG":
			EXPLOSION_RADIUS = 5.0f;
			break;
		case "Grenade_AMO":
			EXPLOSION_RADIUS = 4.0f;
			break;
		case "Frag_Grenade":
			EXPLOSION_RADIUS = 5.0f;
			break;
		default:
			EXPLOSION_RADIUS = 2.0f;
			break;
		}
		GameObject[] allEnemy = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach(GameObject go in allEnemy)
		{
			if(Vector3.Distance(go.transform.position, goHitPoz.transform.position) <= EXPLOSION_RADIUS && go != this.gameObject)
			{
				// Single player sends GetDamaged; multiplayer applies the team and guard rules and
				// reports each hit target through the connector.
				if(Constants.IS_SINGLE_PLAYER)
				{
					go.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
					
				}
				else
				{
					HealthAndDamage HDscript = go.transform.GetComponent<HealthAndDamage>();
					
					#region DEATHMATCH
					if(!Constants.DEATHMACH)
					{
						if(HDscript.myTeam != hDamage.myTeam)
						{
							if (connector.MyGuardCharConnector)
							{
								if (HDscript.connector != connector.MyGuardCharConnector)
								{
									connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
									HDscript.myAttacker = Helpers.GetShooter().name;
									HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go.transform), Helpers.NetViewID);
								}
							}
							else
							{
								HDscript.myAttacker = Helpers.GetShooter().name;
								HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go.transform), Helpers.NetViewID);
								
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
								HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go.transform), Helpers.NetViewID);
							}
						}
						else
						{
							HDscript.myAttacker = Helpers.GetShooter().name;
							HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go.transform), Helpers.NetViewID);
							
						}
					}
					#endregion
					
					connector.CallReceiveExplosionHit(goHitPoz);
				}
			}
		}
	}
	
	/// <summary>
	/// Plays death, clears any running action, and for 3.5 s HnSUpdate stops updating a remote
	/// human's locomotion.
	/// </summary>
	public void Die()
	{
		iAmOtherAndDead = true;
		ChangeAnimData("Death", true);
		
		IsInActionOff();
		Invoke("IAmOtherAndNotDead", 3.5f);
	}
	
	void IAmOtherAndNotDead()
	{
		iAmOtherAndDead = false;
	}
	
	#region otherBotBehaviour
	/// <summary>
	/// Turns toward the movement since the last call, yaw only. The slerp factor is deltaTime x
	/// damping, so damping 10 at 60 fps moves about 0.17 of the way per frame; with no movement the
	/// rotation is kept.
	/// </summary>
	void LookAt()
	{
		Vector3 direction = transform.position - lastPosition;
		lastPosition = transform.position;
		
		if(direction != Vector3.zero)
		{
			Quaternion toRotation = Quaternion.LookRotation(direction);
			Vector3 temp = toRotation.eulerAngles;
			temp.x = 0;
			temp.z = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.Euler(temp), Time.deltaTime * damping);
		}
	}
	
	void Chase()
	{
		ReturnToRunOthers();
		if(inAnimation)
		{
			inAnimation = false;
		}
		agent.SetDestination(destinationPoint);
		MoveONOFF(true);
	}
	
	/// <summary>
	/// Starts at most one ShootAI every rangeAttackRepeatTime seconds, tracked through attackTime.
	/// </summary>
	public void Attack()
	{
		
		if (canShoot)
		{
			if (Time.time > attackTime)
			{
				inAnimation = true;
				StartCoroutine(ShootAI());
				attackTime = Time.time + rangeAttackRepeatTime;
				inAnimation = false;
			}
		}
	}
	
	/// <summary>
	/// Unlike Attack it has no cooldown: each call starts a new ShootAI.
	/// </summary>
	public void Tag()
	{
		StartCoroutine(ShootAI());
	}
	
	/// <summary>
	/// Casts an unlimited ray toward chasingTarget, so chasingTarget must be set. A hit on a team-2
	/// player's root or TemeColider, excluding this character, tags it; a hit on anything else
	/// swaps in another spot and clears hasEnemy; no hit changes nothing.
	/// </summary>
	void ShootRay()
	{
		int layerMask = (1 << 2);
		layerMask = ~layerMask;
		Vector3 lineToTarget = chasingTarget.position - transform.position;
		
		if (Physics.Raycast(transform.position, lineToTarget, out hit, Mathf.Infinity, layerMask))
		{
			if((hit.transform.root).tag == "Player" && (hit.transform.root).gameObject != this.gameObject && (hit.transform.root).GetComponent<HealthAndDamage>().myTeam == 2)
			{
				HitEnemy();
			}
			else if((hit.transform).tag == "TemeColider" && (hit.transform.root).gameObject != this.gameObject && (hit.transform.root).GetComponent<HealthAndDamage>().myTeam == 2)
			{
				HitEnemy();
			}
			else
			{
				chasingTarget = gManager.GetSniperPositionExcluded(chasingTarget);
				hasEnemy = false;
			}
		}
	}

	/// <summary>
	/// A hide-and-seek tag deals no damage amount; after the tag the seeker moves on to another
	/// spot.
	/// </summary>
	public void HitEnemy()
	{
		if (chasingTarget != null)
		{
			HealthAndDamage HDscript = chasingTarget.GetComponent<HealthAndDamage>();
			if (HDscript.myTeam != hDamage.myTeam)
			{
				HDscript.myAttacker = transform.name;
				HDscript.JustHitedHnS(gManager.GetHited(transform, chasingTarget.transform), this.GetComponent<NetworkView>().viewID.ToString());
				chasingTarget = gManager.GetSniperPositionExcluded(chasingTarget);
				hasEnemy = false;
			}
		}
		else
		{
			gManager.GetEnemyForMeExcludeHnS(transform, hDamage.myTeam);
		}		
	}
	
	/// <summary>
	/// Head shot on Player: sparkle and network shot, 1.3x damage under the team and guard rules,
	/// and a notification.
	/// </summary>
	public void HitEnemyHeadShot()
	{
		if(Player != null)
		{
			connector.StartSparcle();
			
			//send that parti runs on remote players
			connector.ShootOverNetwork();
			
			connector.Invoke("StopSparcleEffect", 0.15f);
			HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
			
			#region DEATHMACH
			if(!Constants.DEATHMACH)
			{
				if(HDscript.myTeam != hDamage.myTeam)
				{
					if (connector.MyGuardCharConnector)
					{
						if (HDscript.connector != connector.MyGuardCharConnector)
						{	
							connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
							HDscript.myAttacker = transform.name;
							HDscript.JustHited((int)(connector.GunSelected.Damage*1.3f), gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
						}
					}
					else
					{
						HDscript.myAttacker = transform.name;
						HDscript.JustHited((int)(connector.GunSelected.Damage*1.3f), gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
						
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
						HDscript.myAttacker = transform.name;
						HDscript.JustHited((int)(connector.GunSelected.Damage*1.3f), gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
					}
				}
				else
				{
					HDscript.myAttacker = transform.name;
					HDscript.JustHited((int)(connector.GunSelected.Damage*1.3f), gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
				}
			}
			#endregion
			
			gManager.ChickNotification(this.transform.name + " accomplished head shot", false, false, false);
		}
		else
		{
			gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}		
	}
	
	/// <summary>
	/// Each call makes the AI faster and widens its chase: two calls from chaseRange 8 give 16, and
	/// moveSpeed grows by 0.4.
	/// </summary>
	public void ApplyDamage()
	{
		moveSpeed += 0.2f;
		lookAtDistance = 25.0f;
		chaseRange += 4.0f;
	}
	
	public void ResetMe()
	{
		// Requires a legacy Animation component on the object.
		GetComponent<Animation>().Stop();
		destroyed = false;
		moveSpeed = 5.0f;
		inAnimation = false;
	}
	
	/// <summary>
	/// Unity also calls a method named Reset in the editor when the component is added or reset.
	/// </summary>
	public void Reset()
	{
		moveSpeed = 5.0f;
		inAnimation = false;
	}
	
	/// <summary>
	/// Ray check and animation happen at once; inAnimation is cleared only after
	/// rangeAttackRepeatTime.
	/// </summary>
	IEnumerator ShootAI()
	{		
		ShootRay();
		ShootAIAnimation();
		connector.WeaponAudio.StartShooting();
		yield return new WaitForSeconds(rangeAttackRepeatTime);
		inAnimation = false;
	}

	/// <summary>
	/// Only the owner, not destroyed, with a target, deals melee damage. Reach is attackFromMelee
	/// minus 1.5: a knife on difficulty 1 (3) reaches 1.5 units, the default 2 only 0.5.
	/// </summary>
	public void MakeDamageWithDamage()
	{
		if (connector.isMine && !destroyed && Player != null)
		{
			try
			{				
				float distance = Vector3.Distance(Player.transform.position, transform.position);
				
				if (distance <= attackFromMelee - 1.5f)
				{
					HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
					
					#region DEATHMACH
					if(!Constants.DEATHMACH)
					{
						if(HDscript.myTeam != hDamage.myTeam)
						{
							if (connector.MyGuardCharConnector)
							{
								if (HDscript.connector != connector.MyGuardCharConnector)
								{
									connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
									HDscript.myAttacker = transform.name;
									HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
								}
							}
							else
							{
								HDscript.myAttacker = transform.name;
								HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
								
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
								HDscript.myAttacker = transform.name;
								HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
							}
						}
						else
						{
							HDscript.myAttacker = transform.name;
							HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
							
						}
					}
					#endregion
				}
			}
			catch (Exception e)
			{
				Debug.Log("greska"+e.Message);
			}
		}
	}
	
	void AttackSound(bool melee)
	{
		if(melee)
		{
			// The int form of Random.Range excludes its upper bound, so this yields 0 to 3.
			int randomAttackToPlay = UnityEngine.Random.Range(0, 4);
			
			switch(randomAttackToPlay)
			{
			case 0:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
				break;
			case 1:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie2", typeof(AudioClip));
				break;
			case 2:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie3", typeof(AudioClip));
				break;
			case 3:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie4", typeof(AudioClip));
				break;
			default:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
				break;
			}
		}
		else
		{
			int randomWeaponSoundIndex = UnityEngine.Random.Range(0, connector.GunSelected.PathToWeaponAudio.Length-1);
			GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.GunSelected.PathToWeaponAudio[randomWeaponSoundIndex], typeof(AudioClip));
		}
		
		// Resources.Load runs on every call, and the clip is assigned to the AudioSource before
		// PlayOneShot plays it.
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
	}
	
	/// <summary>
	/// Difficulty 1 sets a full table per weapon type; difficulty 2 changes only Pistol and
	/// Shotgun. Any other difficulty or weapon keeps the current values.
	/// </summary>
	void SetParams()
	{		
		switch(Constants.DIFICULTY)
		{
		case 1:
			switch (connector.animType)
			{
				case GunType.Pistol:
					chaseRange = 6.0f;
					moveSpeed = 12.0f;
					damping = 10.0f;
					attackToDealDmg = 100;
					attackFromMelee = 2.0f;
					attackFromRange = 11.0f;
					meleeAttackRepeatTime = 1;
					rangeAttackRepeatTime = 1.0f;
					lookAtDistance = 25.0f;
					break;
				case GunType.Shotgun:
				case GunType.Rifle:
				case GunType.MachineGun:
				case GunType.GrenadeLauncher:
					chaseRange = 15.0f;
					moveSpeed = 12.0f;
					damping = 10.0f;
					attackToDealDmg = 50;
					attackFromMelee = 2.0f;
					attackFromRange = 11.0f;
					meleeAttackRepeatTime = 1;
					rangeAttackRepeatTime = 1.0f;
					lookAtDistance = 25.0f;
					break;
				// A sniper gets chaseRange 0 and a 150-unit head-shot ray.
				case GunType.Sniper:
					chaseRange = 0.0f;
					moveSpeed = 12.0f;
					damping = 10.0f;
					attackToDealDmg = 150;
					attackFromMelee = 2.0f;
					attackFromRange = 11.0f;
					meleeAttackRepeatTime = 1;
					rangeAttackRepeatTime = 1.0f;
					lookAtDistance = 25.0f;
					break;
				case GunType.Hand:
				case GunType.Knife:
					chaseRange = 2.0f;
					moveSpeed = 12.0f;
					damping = 10.0f;
					attackToDealDmg = 3;
					attackFromMelee = 3.0f;
					attackFromRange = 4.0f;
					meleeAttackRepeatTime = 1;
					rangeAttackRepeatTime = 1.0f;
					rangeElementalAttackRepeatTime = 2.2f;
					lookAtDistance = 25.0f;
					break;
				case GunType.StaffShooting:
				case GunType.Egg:
					chaseRange = 2.0f;
					moveSpeed = 12.0f;
					damping = 10.0f;
					attackToDealDmg = 3;
					attackFromMelee = 7.0f;
					attackFromRange = 2.0f;
					meleeAttackRepeatTime = 1;
					rangeAttackRepeatTime = 1.0f;
					rangeElementalAttackRepeatTime = 2.2f;
					lookAtDistance = 25.0f;
					break;
				case GunType.Tesla:
				case GunType.ForceLightning:
				case GunType.ThunderSword:
				case GunType.nestoNesto:
					chaseRange = 2.0f;
					moveSpeed = 12.0f;
					damping = 10.0f;
					attackToDealDmg = 10;
					attackFromMelee = 1.0f;
					attackFromRange = 11.0f;
					meleeAttackRepeatTime = 1;
					rangeAttackRepeatTime = 1.0f;
					lookAtDistance = 25.0f;
					break;
				default:
					chaseRange = 15.0f;
					moveSpeed = 12.0f;
					damping = 10.0f;
					attackToDealDmg = 100;
					attackFromMelee = 2.0f;
					attackFromRange = 11.0f;
					meleeAttackRepeatTime = 1;
					rangeAttackRepeatTime = 1.0f;
					lookAtDistance = 25.0f;
					break;
			}
			break;
		case 2:
			switch (connector.animType)
			{
			case GunType.Pistol:
				
				lookAtDistance = 25.0f;
				chaseRange = 8.0f;
				moveSpeed = 8.0f;
				damping = 6.0f;
				attackFromMelee = 2.0f;
				attackFromRange = 11.0f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1.0f;
				break;
			case GunType.Shotgun:
				
				lookAtDistance = 25.0f;
				chaseRange = 8.0f;
				moveSpeed = 8.0f;
				damping = 6.0f;
				attackFromMelee = 2.0f;
				attackFromRange = 11.0f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1.0f;
				break;
			}
			break;
		}
	}
	
	public void SetShooter()
	{
		Player = Helpers.GetShooter().transform;
	}
	
	#endregion		
	
	#region sniper_AI
	/// <summary>
	/// When the collider met belongs to the current target, the AI stops, switches to Shoot and
	/// starts the sniper target loop by name, so MovePlayerToStartingPos can stop it.
	/// </summary>
	public void SniperColides(Transform sniperCollider)
	{
		if(Player == sniperCollider)
		{
			destinationPoint = transform.position;
			agent.SetDestination(destinationPoint);
			agent.Stop();
			state = State.Shoot;
			MecanimFire();
			
			StartCoroutine("ChangeSniperTarget");
		}
	}
	
	/// <summary>
	/// Every 1.5 s, unless in the shop, paused, without an agent or already aiming, it asks for an
	/// enemy visible from the FPS camera and starts aiming. It has no exit of its own and ends only
	/// through StopCoroutine or when the component stops.
	/// </summary>
	IEnumerator ChangeSniperTarget()
	{
		while(true)
		{
			if(!gManager.inShop && !Constants.PAUSED && this.agent != null && !inRotation)
			{
				GameObject go = gManager.GetMeEnemyforSniper(connector.cameraFPS.gameObject);
				if(go != null)
				{
					Player = go.transform;
					
					inRotation = true;
					StartCoroutine(AIShootOnEnemy());
				}
			}
			yield return new WaitForSeconds(1.5f);
		}
	}
	
	/// <summary>
	/// Each frame it turns with LookAt. Once the target is within 10 degrees of forward it makes
	/// one shot attempt at the target's "Teme" child and clears inRotation whatever the result; a
	/// null target also ends the loop.
	/// </summary>
	IEnumerator AIShootOnEnemy()
	{
		while(inRotation)
		{
			if(Player != null)
			{
				LookAt();
				float angle = Vector3.Angle(Player.position - transform.position, transform.forward);
				if(Vector3.Angle(Player.position - transform.position, transform.forward) < 10)
				{
					int layerMask = (1 << 2);
					layerMask = ~layerMask;
					Ray ray = new Ray(connector.cameraFPS.transform.position, Player.transform.FindChild("Teme").transform.position - connector.cameraFPS.transform.position);
					Debug.DrawRay(connector.cameraFPS.transform.position, (Player.transform.position - connector.cameraFPS.transform.position) * 50, Color.blue);
					if(Physics.Raycast(ray, out hit, attackToDealDmg, layerMask))
					{
						// The hit counts only when the collider's parent is Player itself.
						if(hit.transform.parent == Player)
						{
							connector.StartSparcle();
							
							connector.ShootOverNetwork();
							
							connector.Invoke("StopSparcleEffect", 0.15f);
							HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
							
							#region DEATHMACH
							if(!Constants.DEATHMACH)
							{
								if(HDscript.myTeam != hDamage.myTeam)
								{
									if (connector.MyGuardCharConnector)
									{
										if (HDscript.connector != connector.MyGuardCharConnector)
										{	
											connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
											HDscript.myAttacker = transform.name;
											HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
										}
									}
									else
									{
										HDscript.myAttacker = transform.name;
										HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
										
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
										HDscript.myAttacker = transform.name;
										HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
									}
								}
								else
								{
									HDscript.myAttacker = transform.name;
									HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
									
								}
							}
							#endregion
							
							inRotation = false;
							
						}
						else
						{
							inRotation = false;
						}
					}
					else
					{
						inRotation = false;
					}
				}
			}
			else
			{
				inRotation = false;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	public void RespawnPlayer()
	{
	}
	
	/// <summary>
	/// Hides the avatar and weapon, marks the character destroyed so HnSUpdate idles it, parks the
	/// agent, stops the sniper loop and moves it to the farthest spawn.
	/// </summary>
	public void MovePlayerToStartingPos()
	{
		connector.avatarCustomSkin.HideAvatar();

		GameObject currentHand = connector.CheckHand(connector.GunSelected.NameStatic);
		if (currentHand != null)
		{
			currentHand.SetActive(false);
		}

		destroyed = true;
		
		destinationPoint = transform.position;
		agent.SetDestination(destinationPoint);
		
		inRotation = false;
		StopCoroutine("ChangeSniperTarget");
		
		if (!Constants.DEATHMACH)
		{
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
		}
		else
		{
			
			// The int Random.Range gives team 1 or 2 for the deathmatch spawn.
			int teamRandom = UnityEngine.Random.Range(1, 3);
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, teamRandom);
		}

		// With 7 or more network connections the Death flag is not cleared here.
		if (Network.connections.Length < 7)
		{
			Invoke("RespawnPlayer", 1.5f);

			ChangeAnimData("Death", false);
		}
	}
	
	public void MovePlayerToStartingPosLightSaber()
	{
	}
	
	public void RespawnPlayerLightsaber()
	{
	}
	
	/// <summary>
	/// The end of an AI seeker's 10 s freeze at the seeker spawn (SetSeekerFromServer).
	/// </summary>
	private void CanStartMoving()
	{
		canMoveNow = true;
	}

	/// <summary>
	/// Takes the newcomer as target only when it has none.
	/// </summary>
	public void EnemyJoined(Transform enemy)
	{
		if(Player == null)
		{
			Player = enemy;
		}
	}
	
	/// <summary>
	/// Picks a new enemy only when the one leaving was the current target.
	/// </summary>
	public void EnemyLeaved(Transform enemy)
	{
		if(Player == enemy)
		{
			Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}
	
	/// <summary>
	/// Retargets when the dead player was the target, reports a suicide when name and view id match
	/// the attacker's, and if this character died plays death, and for AI stops its agent and drops
	/// the target.
	/// </summary>
	public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId)
	{
		if(gManager.GetPlayerFromNetViewID(netviewId) == Player)
		{
			Player = gManager.GetEnemyForMeExclude(Player, connector.MyGuardCharConnector, hDamage.myTeam);
			isEnemyInWay = false;
		}
		
		if(destroyedPlayer == attacker && netviewId == attackersViewId)
		{
			gManager.GlobalNotification(destroyedPlayer + " suicide", true);
		}
		else
		{
			gManager.GlobalNotification(attacker + " killed " + destroyedPlayer, true);
		}
		
		if(netviewId == connector.networkPlayerID)
		{
			ChangeAnimData("Death", true);
			if(connector.isAI)
			{
				agent.Stop();
				player = null;
			}
		}
	}

	/// <summary>
	/// In hide-and-seek a kill is reported as the hider being found.
	/// </summary>
	public void SomeoneDiedHnS(string netviewId, string destroyedPlayer, string attacker)
	{
		if(gManager.GetPlayerFromNetViewID(netviewId) == Player)
		{
			Player = gManager.GetEnemyForMeExcludeHnS(Player, hDamage.myTeam);
			isEnemyInWay = false;
		}

		gManager.ChickNotification(attacker + " found " + destroyedPlayer, false, false, false);
	}
	
	#endregion
	#region VR
	
	/// <summary>
	/// Copies the UI camera under the same parent and splits the screen: the original draws the
	/// left half and the copy starts at x 0.5.
	/// </summary>
	void CreateVRCamera()
	{
		Camera Main = gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();
		GameObject go = (GameObject)Instantiate(Main.gameObject);
		go.transform.parent = Main.transform.parent;
		go.transform.position = Main.gameObject.transform.position;
		Camera Second = go.GetComponent<Camera>();
		Second.CopyFrom(Main);
		
		Main.rect = new Rect(0, 0, 0.5f, 1f);
		Second.rect = new Rect(0.5f, 0f, 1f, 1f);
	}
	
	/// <summary>
	/// Creates the VR camera once the HUD's parent object is active, waiting frame by frame if
	/// needed.
	/// </summary>
	IEnumerator NewVRCam()
	{
		GameObject go = gManager.pnlHud.transform.parent.gameObject;
		if (go.activeInHierarchy)
		{
			CreateVRCamera();
		}
		else
		{
			while (go.activeInHierarchy == false)
			{
				yield return new WaitForEndOfFrame();
			}
			CreateVRCamera();
		}
	}
	
	#endregion

	/// <summary>
	/// If you want animations to reside on avatar rather on character body call this method through avatarAnimsOnAvatarInitializer after
	/// character startSkin has finished loading
	/// This also triggers animations to be initialized
	/// </summary>
	/// <param name="goAvatar"></param>	
	public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
	{
		// Takes the animator from the loaded avatar before Initialize runs.
		anim = goAvatar.GetComponent<Animator>();
		initialized = true;
		connector = con;
		Initialize();
	}

	/// <summary>
	/// Takes the animator from the given avatar and allows light saber animations only with the third person camera.
	/// </summary>
	/// <param name="goAvatar"></param>	
	public void ToggleTPSCamera(GameObject goAvatar)
	{
		anim = goAvatar.GetComponent<Animator>();
		if (Constants.TPS_CAMERA)
		{
			CanLightSaberAnimOn = true;
		}
		else
		{
			CanLightSaberAnimOn = false;
		}
	}

	/// <summary>
	/// Scans every clip in the controller, stores the length of the one named Reload in
	/// reloadDuration, and logs each name and length.
	/// </summary>
	void SetAnimDurations()
	{
		AnimatorClipInfo[] clipInfo = anim.GetNextAnimatorClipInfo(1);
		AnimatorStateInfo animInfo = anim.GetCurrentAnimatorStateInfo(1);
		AnimationClip[] animationClips = anim.runtimeAnimatorController.animationClips;
		foreach(AnimationClip clip in animationClips)
		{
			if(clip.name == "Reload")
			{
				reloadDuration = clip.length;
			}
			Debug.Log(clip.name + ":" + clip.length);
		}
	}

	public void PlayAnimation()
	{
	}

	public void CameraFPSOnOff(bool camBool)
	{
		connector.cameraFPS.enabled = camBool;
	}

	void CreateVRCameraOrWait()
	{
		// Started by name, so StopCoroutine("NewVRCam") can cancel it.
		StartCoroutine("NewVRCam");
	}

	public Transform GetPlayer()
	{
		return Player;
	}

	public void StopMonster()
	{
	}

	/// <summary>
	/// After waitTimer it blocks canShootForTesla for timer seconds: with (2, 0.5), shooting is
	/// blocked from 0.5 s to 2.5 s.
	/// </summary>
	IEnumerator ShootControllerForTesla(float timer, float waitTimer)
	{
		yield return new WaitForSeconds(waitTimer);
		canShootForTesla = false;
		yield return new WaitForSeconds(timer);
		canShootForTesla = true;
	}
	
	/// <summary>
	/// Handler for onGameIsFinished: true stops and disables the agent, false re-enables it only
	/// for an owned AI. this != null uses Unity's destroyed-object comparison, so a destroyed
	/// component does not touch the agent.
	/// </summary>
	void StartStopMe(bool StopOrStart)
	{
		if(StopOrStart)
		{
			if (this != null && agent.enabled)
			{
				agent.Stop();
				agent.enabled = false;
			}
			MoveONOFF(false);
		}
		else
		{
			if (this != null && connector.isMine && connector.isAI)
			{
				agent.enabled = true;
			}
			MoveONOFF(true);
		}
	}
	
	/// <summary>
	/// The int overload of ChangeAnimData forwards this key to the connector, so the state reaches
	/// remote copies.
	/// </summary>
	public void SetStateMachine(MecanimStateMachine state)
	{
		myStateMachine = state;
		ChangeAnimData("MecanimStateMachine", (int)myStateMachine);
	}
	
	/// <summary>
	/// Writes shoot straight to the animator and sends the knife id through the connector instead;
	/// remote copies replay it in ChangeAnimStateKnifeShootDataNetworkIntM.
	/// </summary>
	public void SetShootKnifeStateMachine(int animName)
	{
		myStateMachine = MecanimStateMachine.shoot;
		anim.SetInteger("MecanimStateMachine", (int)myStateMachine);
		connector.ChangeAnimStateKnifeShootData(animName);
	}

	public MecanimStateMachine GetStateMachine()
	{
		return myStateMachine;
	}
	
	public void Jump(bool jump)
	{
		// Jump requests are ignored during a lightsaber animation.
		if (!LightSaberAnimOn)
		{
			ChangeAnimData("jump", jump);
		}
	}
	
	public void StartDance(int danceID = -1)
	{
		// Only 1 and 2 are valid; any other id, including the default -1, becomes a random 1 or 2.
		if (danceID < 1 || danceID > 2)
		{
			danceID = UnityEngine.Random.Range(1, 3);
		}

		agent.Stop();
		ChangeAnimData("Dance", true);
		ChangeAnimData("DanceID", danceID);
		anim.SetLayerWeight(1, 0);
	}

	public void StopDance()
	{
		ChangeAnimData("Dance", false);
		ChangeAnimData("DanceID", -1);
		anim.SetLayerWeight(1, 0);
	}
	
	bool IsDancing()
	{
		return anim.GetBool("Dance");
	}
	
	/// <summary>
	/// Only from base-layer locomotion states: a 10-unit ray forward at 1.5 height finds an
	/// Obstacle. The target lands beyond it (a hit at 4 gives a target 5 units ahead), and a slide
	/// starts under 6 units. Slide is rewritten on every call, false when nothing qualifies.
	/// </summary>
	void ProcessSlide()
	{
		bool temp = false;
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		if(((anim.GetCurrentAnimatorStateInfo(0).IsName("Locomotion")) ||
			(anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffle")) ||
			(anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionKnife")) || 
			(anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffleFight"))))
		{
			if (Physics.Raycast(transform.position + new Vector3(0, 1.5f, 0), fwd, out hit, 10))
			{
				if (hit.collider.tag == "Obstacle")
				{
					m_Target = transform.position + 1.25f * hit.distance * fwd;
					temp = (hit.distance < 6f);
					if (temp && !inAction)
					{
						if (avatarReferencePosition == null)
						{
							avatarReferencePosition = transform.Find("avatarReferencePosition");
						}
						DeactivateCollider = true;
						inAction = true;
						ChangeAnimData("jump", false);
					}
				}
			}
		}
		ChangeAnimData("Slide", temp);
	}
	
	/// <summary>
	/// A low ray at 0.3 height finds the obstacle. The target height is the obstacle's centre plus
	/// half of this collider's half-height plus 0.075: centre 0.5 and extents.y 1 give 1.075. A
	/// vault starts within 2.5 units.
	/// </summary>
	void ProcessVault()
	{
		bool temp = false;
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		if((anim.GetCurrentAnimatorStateInfo(0).IsName("Locomotion")) ||
			(anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffle")) ||
			(anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionKnife")) || 
			(anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffleFight")))
		{
			if (Physics.Raycast(transform.position + new Vector3(0, 0.3f, 0), fwd, out hit, 10))
			{
				if (hit.collider.tag == "Obstacle")
				{
					m_Target = hit.point;
					m_Target.y = hit.collider.bounds.center.y + 0.5f * GetComponent<Collider>().bounds.extents.y + 0.075f;
					
					float distGood = Vector3.Distance(hit.point, anim.transform.position);
					temp = (hit.distance < 2.5);
					if (temp && !inAction)
					{
						if (avatarReferencePosition == null)
						{
							avatarReferencePosition = transform.Find("avatarReferencePosition");
						}
						DeactivateCollider = true;
						inAction = true;
						ChangeAnimData("jump", false);
					}
				}
			}
		}
		ChangeAnimData("Vault", temp);
	}
	
	/// <summary>
	/// In knife idle or knife locomotion the lightsaber target is 11.55 units ahead; a wall within
	/// 0.5 units that is Untagged records the current position.
	/// </summary>
	void ProcessLightSaberAnimation()
	{
		bool temp = false;
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		if ((anim.GetCurrentAnimatorStateInfo(0).IsName("knife_idle")) ||
			(anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionKnife")))
		{
			m_Target = transform.position + 11.55f * fwd;
			if (!inAction)
			{
				if (avatarReferencePosition == null)
				{
					avatarReferencePosition = transform.Find("avatarReferencePosition");
				}
				inAction = true;
				ChangeAnimData("jump", false);
			}
			Debug.DrawRay(transform.position, fwd * 1.5f, Color.green);
			if (Physics.Raycast(transform.position, fwd, out hit, 0.5f))
			{
				if (hit.transform.tag == "Untagged")
				{
					posBeforeWallEnterOnLightsaber = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing during a base-layer transition or when MatchTarget is false. Rotation weight 0
	/// means only the position is matched: the left hand on all axes for vault, the root on X and Z
	/// only for slide and lightsaber, so the clip keeps its height.
	/// </summary>
	void ProcessMatchTarget()
	{
		if (anim.IsInTransition(0)) { return; }
		
		AnimatorStateInfo animState = anim.GetCurrentAnimatorStateInfo(0);
		if (animState.IsName("Base Layer.Vault"))
		{
			if (MatchTarget) { anim.MatchTarget(m_Target, new Quaternion(), AvatarTarget.LeftHand, new MatchTargetWeightMask(Vector3.one, 0f), m_VaultMatchTargetStart, m_VaultMatchTargetStop); }
		}
		else
		{
			if (animState.IsName("Base Layer.Slide"))
			{
				if (MatchTarget) { anim.MatchTarget(m_Target, new Quaternion(), AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1f, 0f, 1f), 0f), m_SlideMatchTargetStart, m_SlideMatchTargetStop); }
			}
			else
			{
				if (animState.IsName("Base Layer.LightSaberAnimations"))
				{
					if (MatchTarget) { anim.MatchTarget(m_Target, new Quaternion(), AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1f, 0f, 1f), 0f), m_SlideMatchTargetStart, m_SlideMatchTargetStop); }
				}
			}
		}
	}
	
	public void ChangeCornerState(bool enter, bool left)
	{
		// Leaving cover always writes none, whatever left says.
		if (enter == false)
		{
			ChangeAnimData("TakeCover", (int)cover.none);
		}
		else if (left)
		{
			ChangeAnimData("TakeCover", (int)cover.leftCorner);
		}
		else
		{
			ChangeAnimData("TakeCover", (int)cover.rightCorner);
		}
	}
	#endregion
	#region AnimMethodsSync

	/// <summary>
	/// Only the MecanimStateMachine key is forwarded, through the connector's state channel; other
	/// integers stay local.
	/// </summary>
	public void ChangeAnimData(string key, int data)
	{
		anim.SetInteger(key, data);

		if(key == "MecanimStateMachine")
		{
			connector.ChangeAnimStateData(key, data);
		}
	}

	/// <summary>
	/// The one overload that tolerates a missing animator; every bool except InRunTwoHanded is
	/// forwarded.
	/// </summary>
	public void ChangeAnimData(string key, bool data)
	{
		if(anim == null)
		{
			return;
		}
		anim.SetBool(key, data);
		if (key != "InRunTwoHanded")
		{
			connector.ChangeAnimData(key, data);
		}
	}

	/// <summary>
	/// Float writes stay local; remote copies derive their velocity parameters in
	/// ReturnToRunOthers.
	/// </summary>
	public void ChangeAnimData(string key, float data)
	{
		anim.SetFloat(key,data);
	}

    public void ChangeAnimData(string key, float data, float dampTime, float deltaTime)
    {
        anim.SetFloat(key, data, dampTime, deltaTime);
    }
	
	public void ChangeAnimDataNetworkIntM(string key, int data)
	{
		anim.SetInteger(key, data);
		connector.ChangeAnimData(key, data);
	}
	
	/// <summary>
	/// Applies a bool received from the network and keeps the move mirror in step, without
	/// forwarding it again.
	/// </summary>
	public void ChangeAnimDataNetworkBoolM(string key, bool data)
	{
		if(key == "move")
		{
			move = data;
		}
		anim.SetBool(key, data);
	}
	
	public void ChangeAnimDataNetworkFloatM(string key, float data)
	{
		anim.SetFloat(key, data);
	}
	
	public void ChangeAnimDataNetworkDampM(string key, float data, float dampTime, float deltaTime)
	{
		anim.SetFloat(key, data, dampTime, deltaTime);
	}
	
	/// <summary>
	/// Remote replay of the knife branch of Shoot; 3 is MecanimStateMachine.shoot.
	/// </summary>
	public void ChangeAnimStateKnifeShootDataNetworkIntM(int data)
	{
		if (CanLightSaberAnimOn == true)
		{
			LightSaberAnimOn = true;
		}
		else
		{
			if (avatarReferencePosition == null)
			{
				avatarReferencePosition = transform.Find("avatarReferencePosition");
			}
			inAction = true;
			posBeforeWallEnterOnLightsaber = transform.position;
		}
		anim.SetLayerWeight(1, 1);
		anim.SetInteger("MecanimStateMachine", 3);
		ChangeAnimData("AnimationID", (float)data);
	}
	
	public void ChangeAnimStateDataNetworkIntM(string key, int data)
	{
		anim.SetInteger(key, data);
		// Enum.Parse accepts the numeric string, and a number outside the enum falls through to
		// default.
		MecanimStateMachine tmpState = (MecanimStateMachine)System.Enum.Parse(typeof(MecanimStateMachine), data.ToString());
		switch(tmpState)
		{
		case (MecanimStateMachine.none):
			anim.SetLayerWeight(1, 0);
			break;
		case (MecanimStateMachine.reload):
			ReloadMecanimValuesOthers();
			break;
		case (MecanimStateMachine.changeWeapon):
			anim.SetInteger(key, data);
			break;
		case (MecanimStateMachine.shoot):

			break;
		case (MecanimStateMachine.die):
			anim.SetInteger(key, data);
			break;
		case (MecanimStateMachine.jump):
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Ends any vault, slide, lightsaber or knife action. It restores the character controller and
	/// motor for the local human, sets the state back to none (forwarded), allows shooting, turns
	/// the sword trigger off, and schedules a 4 s safety check.
	/// </summary>
	public void IsInActionOff()
	{
		inAction = false;
		DeactivateCollider = false;
		if (connector.isMine && !connector.isAI)
		{
			m_Controller.enabled = true;
		}
		if (CanLightSaberAnimOn == true)
		{
			posBeforeWallEnterOnLightsaber = Vector3.zero;
			LightSaberAnimOn = false;
		}
		
		myStateMachine = MecanimStateMachine.none;
		SetStateMachine(myStateMachine);
		Constants.CAN_SHOOT = true;
		if (connector.isMine && connector.PlayerMotor != null && !connector.isAI)
		{
			connector.PlayerMotor.enabled = true;
		}
		
		if (connector.swordCollider != null)
		{
			connector.swordCollider.canTrigger = false;
			anim.SetLayerWeight(1, 0);
		}
		ChangeAnimData("jump", false);
		Invoke("CheckIfCanShoot", 4.0f);
	}
	
	/// <summary>
	/// Cancelling here drops every pending check, so after several IsInActionOff calls only the
	/// first scheduled check runs; it turns shooting back on if something has disabled it since.
	/// </summary>
	void CheckIfCanShoot()
	{
		CancelInvoke("CheckIfCanShoot");
		if (!Constants.CAN_SHOOT)
		{
			Constants.CAN_SHOOT = true;
			if (!connector.isAI)
			{
				connector.PlayerMotor.enabled = true;
			}
		}
	}
	
	public void Move(float xH, float zV)
	{
		h = xH;
		v = zV;
	}
	
	/// <summary>
	/// AI characters have no input, so turning movement on also damps the velocity toward straight
	/// forward (0,1).
	/// </summary>
	public void MoveONOFF(bool isMoving)
	{
		move = isMoving;
		ChangeAnimData("move", move);
		if(connector.isAI)
		{
			ChangeAnimData("VelocityX", 0.0f, 0.25f, Time.deltaTime);
			ChangeAnimData("VelocityZ", 1.0f, 0.25f, Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Entering the trigger disables lightsaber moves and records the position; leaving re-allows
	/// them only with the TPS camera.
	/// </summary>
	public void LightSaberAnimOffFromTrigger(bool lsStart)
	{
		if (lsStart)
		{
			CanLightSaberAnimOn = false;
			LightSaberAnimOn = false;
			posBeforeWallEnterOnLightsaber = transform.position;
		}
		else
		{
			if (Constants.TPS_CAMERA)
			{
				CanLightSaberAnimOn = true;
				LightSaberAnimOn = false;
				posBeforeWallEnterOnLightsaber = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Human copies take the round timer from the server and announce the seeker. The character
	/// whose view id matches becomes team 1 at the seeker spawn, and an AI seeker is frozen for 10
	/// s; every other character joins team 2 at the hider spawn with control enabled.
	/// </summary>
	public void SetSeekerFromServer(string playerNetworkViewId, float timeFromServer, string playerName)
	{
		if (!connector.isAI)
		{
			if (gManager == null)
			{
				gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
			}
			gManager.tdmTimer = timeFromServer;
			gManager.timerRunning = true;
			if (playerName != gManager.shooter.name)
			{
				gManager.ChickNotification(playerName + " is now Seeker!", false, false, false);
			}
			else
			{
				gManager.ChickNotification("You are Seeker!", false, false, false);
			}
		}

		if(Helpers.GetShooter() == gameObject)
		{
			gManager.IsGameFinished = false;
		}

		string myViewID = this.GetComponent<NetworkView>().viewID.ToString();
		if (myViewID == playerNetworkViewId)
		{
			
			
			Debug.Log("ViewID " + playerNetworkViewId + " IsSEEKER");
			connector.SetTeamHideAndSeek(1);
			
			// Only when the seeker is the local player does the global team change and the seeker
			// countdown start.
			if (gManager.allPlayers[playerNetworkViewId] == Helpers.GetShooter())
			{
				Constants.TEAM_PLAYER = 1;
				connector.gManager.SeekerStartCountdown();
			}
			transform.position = gManager.GetSpawnPosition(1);
			transform.rotation = (gManager.GetSeekerPos()).transform.rotation;
			if (!connector.isAI)
			{
				Debug.LogError("dafuq je ovo");
			}
			else
			{
				canMoveNow = false;
				Invoke("CanStartMoving", 10);
			}
		}
		else
		{
			Debug.LogError("Nisam seeker: " + myViewID + "! Seeker je " + playerNetworkViewId);
			if (!connector.isAI)
			{
				gManager.IsSeeker = false;
				gManager.seekerID = playerNetworkViewId;
				
			}

			connector.SetTeamHideAndSeek(2);
			transform.position = gManager.GetSpawnPosition(2);
			connector.PlayerMotor.canControl = true;
		}
	}

	/// <summary>
	/// Resets the weapon animation after the visible avatar has changed.
	/// </summary>
	public void OnCameraChangeSetAnimations()
	{
		// Called from Start, possibly before an avatar supplied the animator; it then does
		// nothing.
		if (anim == null)
		{
			return;
		}
		
		anim.SetBool("ChangeWeapon", true);
		ChangeAnimData("weaponType", 0);
		
		StopCoroutine("ChandeWeaponAnimDelay");
		StartCoroutine("ChandeWeaponAnimDelay");
	}

	/// <summary>
	/// Used to simulate respawn for AI monster...So it won't reset everything
	/// </summary>
	public void SimulateBotRespawn()
	{
		// The AI idles in HnSUpdate while destroyed and resumes after 3 s; BotCountDown does the
		// same with 10 s.
		destroyed = true;
		Invoke("EnableBotToInterract", 3);
	}

	/// <summary>
	/// Enable bot to interract with the game
	/// </summary>
	void EnableBotToInterract()
	{
		destroyed = false;
		agent.Resume();
	}

	/// <summary>
	/// Simulate to interract with the game CD - 10 sec/
	/// </summary>
	public void BotCountDown()
	{
		destroyed = true;
		Invoke("EnableBotToInterract", 10);
	}

	/// <summary>
	/// Local humans animate only while shooting is allowed, remote humans unless just died. Only
	/// the owner runs AI: team 1 searches, others hide. When the game is finished or the character
	/// is destroyed, movement and the agent stop.
	/// </summary>
	void HnSUpdate()
	{
		#region human
		if (!connector.isAI)
		{
			if (connector.isMine)
			{
				if (Constants.CAN_SHOOT)
				{
					ReturnToRun();
				}
			}
			else if (!iAmOtherAndDead)
			{
				ReturnToRunOthers();
			}
		}
		#endregion
		#region AI
		else if (!gManager.IsGameFinished && !destroyed)
		{
			if(connector.isMine)
			{
				if (hDamage.myTeam == 1)
				{
					Search();
				}
				else
				{
					Hide();
				}
			}
		}
		else
		{
			MoveONOFF(false);
			if(agent.enabled)
			{
				agent.Stop();
			}
		}
		#endregion
	}

	/// <summary>
	/// The seeker always has a chasingTarget. When a spot is reached and no hider is seen it takes
	/// the next spot; otherwise it keeps heading for the current one. Within 20 units of a seen
	/// hider it tags every frame; without one, arriving within 2 units marks the spot reached.
	/// </summary>
	void Search()
	{
		

		if (hDamage.myTeam == 1)
		{
			if (agent == null)
			{
				Debug.LogError("Agent is null!");
				return;
			}
			
				if(chasingTarget == null)
				{
					chasingTarget = gManager.GetSniperPositionExcluded(chasingTarget);
				}
				CheckIfSomeoneIsInFront();
				
				// A hider seen in this step stays the target; the next spot is taken only when none is seen.
				if(destinationReached && !hasEnemy)
				{
					chasingTarget = gManager.GetSniperPositionExcluded(chasingTarget);
					destinationReached = false;
					agent.SetDestination(chasingTarget.position);
					agent.Resume();
					MoveONOFF(true);
				}
				else
				{
					agent.SetDestination(chasingTarget.position);
					MoveONOFF(true);
				}
				
				LookAt();
				
				distanceToDestination = Vector3.Distance(chasingTarget.position, transform.position);
				
				//When bot hits enemy - stop and just hit it shooting
				if (!hasEnemy)
				{
					if (distanceToDestination < 2f) //this number changes based on global navmesh speed
					{
						destinationReached = true;
						MoveONOFF(false);
						agent.Stop();
					}
				}
				else
				{
					if (distanceToDestination < 20f) //this number changes based on global navmesh speed
					{
						Tag();
					}
					else
					{
						agent.SetDestination(chasingTarget.position);
					}
				}
		}
	}
	
	/// <summary>
	/// After reaching a spot, a hider that has been seen flees to a spot chosen excluding Player,
	/// while one that has not been seen stays put. Arriving within 2 units marks it reached and
	/// clears hasEnemy.
	/// </summary>
	void Hide()
	{
		if(hDamage.myTeam == 2)
		{
			if (agent == null)
			{
				Debug.LogError("Agent is null!");
				return;
			}

			//Hide only from Seeker
			//Search for safe spot
			if(chasingTarget == null)
			{
				chasingTarget = gManager.GetSniperPositionExcluded(chasingTarget);
			}
			CheckIfSomeoneIsInFront();
			
			if(destinationReached && hasEnemy)
			{
				chasingTarget = gManager.GetSniperPositionExcluded(Player);
				destinationReached = false;
				agent.SetDestination(chasingTarget.position);
				agent.Resume();
				hasEnemy = false;
				MoveONOFF(true);
			}
			else if(destinationReached && !hasEnemy)
			{
				agent.Stop();
				MoveONOFF(false);
			}
			else
			{
				agent.SetDestination(chasingTarget.position);
				MoveONOFF(true);
			}
			
			LookAt();
			
			distanceToDestination = Vector3.Distance(chasingTarget.position, transform.position);
			
			if (distanceToDestination < 2f) //this number changes based on global navmesh speed
			{
				destinationReached = true;
				MoveONOFF(false);
				agent.Stop();
				hasEnemy = false;
			}
		}
	}

	//Determinate if there is an enemy in the area of FPS players vission
	void CheckIfSomeoneIsInFront()
	{
		// Team 1 sees an opponent: it becomes the target. Team 1 sees nobody: hasEnemy clears, and
		// a new spot is taken if at the current one. Team 2 seen by an opponent: new spot if at
		// rest, hasEnemy set. A teammate, or team 2 seeing nobody, changes nothing.
		GameObject go = gManager.GetMeEnemyInFrontTeam(connector.cameraFPS.gameObject, hDamage.myTeam);
		if(go != null && hDamage.myTeam == 1)
		{
			if(hDamage.myTeam != go.GetComponent<HealthAndDamage>().myTeam)
			{
				chasingTarget = go.transform;
				Debug.Log(transform.name + " je video i tagovao " + chasingTarget.name);
				hasEnemy = true;
			}
		}
		else if(go == null && hDamage.myTeam == 1)
		{
			hasEnemy = false;
			if(destinationReached)
			{
				chasingTarget = gManager.GetSniperPositionExcluded(chasingTarget);
			}
		}
		else if( go != null && hDamage.myTeam == 2 && hDamage.myTeam != go.GetComponent<HealthAndDamage>().myTeam)
		{
			if(destinationReached)
			{
				chasingTarget = gManager.GetSniperPositionExcluded(chasingTarget);
			}
			Debug.Log(transform.name + " je ugledan od strane " + chasingTarget.name+" menja poziciju!");
			hasEnemy = true;
		}
	}
	#endregion
	#region oldUpdat

	/// <summary>
	/// State-machine AI for Chase, Shoot and Wait, driven by Player, distancePlayer and line of
	/// sight from DidIHitEnemy.
	/// </summary>
	void OldHnSUpdate()
	{
		#region human
		if(!connector.isAI)
		{
			if (connector.isMine)
			{
				if (Constants.CAN_SHOOT)
				{
					ReturnToRun();
				}
			}
			else if (!iAmOtherAndDead)
			{
				ReturnToRunOthers();
			}
		}
		#endregion
		#region zombieAI
		else if(!gManager.IsGameFinished && !destroyed)
		{
			ReturnToRunOthers();
			if(connector.isMine && Player != null)
			{
				#region Bodge migrate back to this class a.k.a. Monster
				//Fixes stucking around a player, finding shortpath maybe?
				if (hDamage.myTeam == 1)
				{
					// For team 1, when the target has not changed and is within 2 units, it draws
					// sniper positions until one differs from the last.
					if(Player == lastPoint)
					{
						if (distancePlayer <= 2)
						{
							Player = gManager.GetSniperPosition();
							if (Player == lastPoint)
							{
								while (Player == lastPoint)
								{
									Player = gManager.GetSniperPosition();
								}
							}
							else
							{
								lastPoint = Player;
							}
						}
					}
					else
					{
						lastPoint = Player;
					}
				}
				#endregion
				
				// distancePlayer is recomputed here each frame before the state checks that use
				// it.
				distancePlayer = Vector3.Distance(Player.position, transform.position);
				switch(state)
				{
				case State.Chase:
					agent.Resume();
					LookAt();
					if(!destroyed && !inAnimation)
					{
						if (!isEnemyInWay && hDamage.myTeam == 1)
						{	
							isEnemyInWay = true;
							StartCoroutine(CheckIfPlayerInMyWay());
						}
						
						//AI - Zombie - always chasing
						Chase();
						
						if(DidIHitEnemy())
						{
							
							if (hDamage.myTeam == 1)
							{
								Attack();
							}
							
							// In melee range the AI waits or shoots depending on animType, and
							// picks a spot near the enemy once within 1 unit of its destination.
							if(distancePlayer < attackFromMelee)
							{
								if (animType != 4)
								{
									if (hDamage.myTeam == 1)
									{
										isEnemyInWay = true;
										StopCoroutine(CheckIfPlayerInMyWay());
									}
									
									if (animType != 10)
									{
										state = State.Wait;
										if (hDamage.myTeam == 1)
										{
											Invoke("ChangeWeaponToKnifeDelay", UnityEngine.Random.Range(0.4f, 1.0f));
										}
									}
								}
								else
								{
									if (hDamage.myTeam == 1)
									{
										state = State.Shoot;
									}
								}

                                if (state != State.Shoot)
                                {
                                    distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                    if (distanceToDestination <= 1.0f && distancePlayer < attackFromMelee)
                                    {
                                        SetRandomPositionNearEnemy();
                                    }
                                }
							}
							else if(distancePlayer < attackFromMelee)
							{
								state = State.Shoot;
								destinationPoint = transform.position;
								agent.SetDestination(destinationPoint);
								agent.Stop();
							}
						}
						else
						{
							// Without line of sight, reaching the destination makes team 2 wait
							// and team 1 reposition near or onto the player.
							distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
							if(distanceToDestination <= 1.0f)
							{	
								
								
								if(hDamage.myTeam == 2)
								{
									state = State.Wait;
								}
								else if(distancePlayer < attackFromMelee)
								{
									SetRandomPositionNearEnemy();
								}
								else
								{
									destinationPoint = Player.position;
									agent.SetDestination(destinationPoint);
								}
							}
						}
					}
					break;
					
				case State.Shoot:
					if (hDamage.myTeam == 1)
					{
						if(DidIHitEnemy())
						{
							LookAt();
							//If enemy is near, run after him
							if(!destroyed && !inAnimation)
							{
								// In Shoot, a target drifting beyond melee plus 1 or chaseRange
								// plus 3 sends the AI to Wait; otherwise it keeps chasing, turning
								// and attacking.
								if (animType == 10 && distancePlayer > attackFromMelee + 1.0f)
								{
									Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.1f, 1.0f));
									state = State.Wait;
								}
								else if (animType != 4 && distancePlayer > chaseRange + 3.0f)
								{
									Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.3f, 1.0f));
									
									state = State.Wait;
								}
								else if(animType != 4)
								{
									distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
									if (distanceToDestination <= 1.2f && distancePlayer < attackFromMelee)
									{
										SetRandomPositionNearEnemy();
									}
									Chase();
									LookAt();
									Attack();
								}
							}
						}
						else
						{
							state = State.Chase;
						}
					}
					else
					{
						state = State.Chase;
					}
					break;
					
				case State.Wait:
					// Team 2 in Wait keeps the enemy check running and moves near the enemy or to
					// a new sniper position; team 1 returns to Chase.
					if (!destroyed && !inAnimation && hDamage.myTeam == 2)
					{
						if (!isEnemyInWay )
						{	
							isEnemyInWay = true;
							StartCoroutine(CheckIfPlayerInMyWay());
						}
						LookAt();
						if (distancePlayer < attackFromMelee)
						{
							SetRandomPositionNearEnemy();
						}
						else
						{
							Player = gManager.GetSniperPosition();
						}
						Chase();
					}
					else if (hDamage.myTeam == 1)
					{
						state = State.Chase;
					}
					break;
				}
			}
		}
		else
		{
			if(agent.enabled)
			{
				agent.Stop();
			}
		}
		#endregion
	}
	#endregion
}
