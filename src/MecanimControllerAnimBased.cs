using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MecanimControllerAnimBased : MonoBehaviour, IAnimConnector
{
	/// <summary>
	/// When true, a knife attack turns on LightSaberAnimOn so that Update runs
	/// ProcessLightSaberAnimation. When false, the attack enters inAction at once and stores the
	/// current position. ToggleTPSCamera sets it from Constants.TPS_CAMERA, and
	/// LightSaberAnimOffFromTrigger changes it.
	/// </summary>
	public bool CanLightSaberAnimOn = true;
	
	/// <summary>
	/// True while a slide, vault or lightsaber move plays. During that time Update keeps the
	/// animator child at avatarReferencePosition every frame. Only IsInActionOff clears it.
	/// </summary>
	public bool inAction;
	/// <summary>
	/// World point that ProcessMatchTarget pulls the current clip toward. ProcessSlide,
	/// ProcessVault and ProcessLightSaberAnimation recompute it every frame that they see a
	/// suitable state.
	/// </summary>
	Vector3 m_Target = new Vector3();
	/// <summary>
	/// Normalized-time window inside the vault clip (40% to 51%) during which the left hand is
	/// matched to m_Target.
	/// </summary>
	private const float m_VaultMatchTargetStart = 0.4f;
	private const float m_VaultMatchTargetStop = 0.51f;
	/// <summary>
	/// Normalized-time window for the slide clip, which the LightSaberAnimations state also uses,
	/// during which the root x/z is matched to m_Target.
	/// </summary>
	private const float m_SlideMatchTargetStart = 0.11f;
	private const float m_SlideMatchTargetStop = 0.40f;
	/// <summary>
	/// When true, Update calls ProcessSlide each frame. Vault does the same for ProcessVault.
	/// </summary>
	private bool Slide;
	private bool Vault;
	/// <summary>
	/// Vector3.zero is the "unset" value. While inAction and zero, Update moves the root to the
	/// animator's x/z each frame. Any other value leaves the root where it is. IsInActionOff resets
	/// it only when CanLightSaberAnimOn is true.
	/// </summary>
	private Vector3 posBeforeWallEnterOnLightsaber = Vector3.zero;
	
	public bool LightSaberAnimOn;
	
	/// <summary>
	/// While true for the local character, Update enables the CharacterController only when the
	/// animator float "Collider" is above 0.5, so clip curves can switch collision off in the
	/// middle of a move.
	/// </summary>
	public bool DeactivateCollider;
	
	/// <summary>
	/// Master switch for the Animator.MatchTarget calls in ProcessMatchTarget.
	/// </summary>
	public  bool             MatchTarget;
	Vector3 oldPos = Vector3.zero;
	Vector3 oldPositionMecanim = Vector3.zero;
	Vector3 lastPos = Vector3.zero;
	
	/// <summary>
	/// Last sent value of the "move" bool. ReturnToRun compares against it so the parameter is sent
	/// only when it changes.
	/// </summary>
	private bool move = false;
	/// <summary>
	/// Gate for Thunder Sword attacks. Attack clears it and ShootControllerForTesla sets it again.
	/// </summary>
	private bool canShootForTesla = true;
	
	private Vector3 start;
	private Vector3 end;
	/// <summary>
	/// Child transform named avatarReferencePosition, looked up lazily the first time an action
	/// starts. Update copies its localPosition onto the animator while inAction.
	/// </summary>
	private Transform avatarReferencePosition;
	private CharacterController m_Controller;
	private float distance;
	/// <summary>
	/// Second distance limit for melee and head hits, checked on top of the attackToDealDmg ray
	/// length.
	/// </summary>
	private float maxDistance = 2f;
	private bool jumping;
	private BombPool allBombs;
	private Animator anim;
	private GameManager gManager;
	public GameObject weaponGameObject;
	private GameObject rocketPrefab;
	/// <summary>
	/// Grenade pool that Shoot builds on the first GrenadeLauncher shot. An empty array is the
	/// signal to build it.
	/// </summary>
	public GameObject[] rocket;
	private Transform roketTransform;
	/// <summary>
	/// True while a CheckIfPlayerInMyWay coroutine runs, so that Update does not start another one.
	/// </summary>
	private bool isEnemyInWay;
	/// <summary>
	/// True from MovePlayerToStartingPos until a respawn method clears it. While set, the Chase
	/// state neither moves nor attacks, and MakeDamageWithDamage does nothing.
	/// </summary>
	public bool destroyed;
	private GameObject bulletPrefab;
	private GameObject bulletSpawn;
	private HealthAndDamage hDamage;
	private NavMeshAgent agent;
	private RaycastHit hit;
	public Transform player;
	private bool inAnimation;
	public float distancePlayer;
	/// <summary>
	/// Time.time after which Attack may fire again. Each weapon case pushes it forward by its
	/// repeat time.
	/// </summary>
	private float attackTime;
	private float distanceToDestination;
	private float lookWeight;
	private Transform targetHeadLooking;
	private CharConnector connector;
	private bool initialized;
	/// <summary>
	/// Index into gManager.allMaterialForEggs. It is shared by the thrown egg and the egg shown in
	/// hand, and ParticleShoot re-rolls it after each throw so the next egg in hand already shows
	/// the next thrown skin.
	/// </summary>
	private int EggRandomSkinIndex;
	private float animationDuration;
	private Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// The AI tuning values below are defaults. SetParams overwrites them by difficulty and weapon
	/// type, and ApplyDamage raises some of them.
	/// </summary>
	private float lookAtDistance = 25f;
	private float chaseRange = 8f;
	private float moveSpeed = 8f;
	private float damping = 2f;
	/// <summary>
	/// Melee range for the AI. Shoot state leaves melee beyond attackFromMelee + 1, and
	/// MakeDamageWithDamage only hits within attackFromMelee - 1.5.
	/// </summary>
	public float attackFromMelee = 2f;
	private float attackFromRange = 15f;
	private int meleeAttackRepeatTime = 1;
	private float rangeAttackRepeatTime = 1f;
	private float rangeElementalAttackRepeatTime = 2.2f;
	/// <summary>
	/// Ray length used by HitByMelee, ShootRay and AIShootOnEnemy.
	/// </summary>
	public float attackToDealDmg = 3f;
	private float lookSmoother = 3f;
	private bool canShoot = true;
	
	public Transform Player
	{
		get { return player; }
		set { player = value; }
	}
	
	//Kada se spawnuje novi AI da mu se predje poziv inicijalizacije od CharConnectora
	public void StartFromCharConnector(CharConnector cCon)
	{
		// initialized must be true before Update will feed locomotion or run the AI. The Animator
		// is not bound here, so anim must come from SetAnimsOnAvatar or ToggleTPSCamera before any
		// animation call.
		initialized = true;
		connector = cCon;
		Initialize();
	}
	
	void Start ()
	{
		// ParticleShoot takes every thrown projectile from this BombPool, so one must exist in the
		// scene.
		allBombs = GameObject.FindObjectOfType<BombPool>();
	}
	
    /// <summary>
    /// AI state. Update only advances it when connector.isAI and connector.isMine are both true,
    /// and remote AI copies are parked in Wait.
    /// </summary>
    private MecanimControllerAnimBased.State state;
	
	/// <summary>
	/// Last value written by SetStateMachine or SetShootKnifeStateMachine. GetStateMachine returns
	/// it.
	/// </summary>
	MecanimStateMachine myStateMachine;
	
	//Ova metoda pokrece se preko animacije
	void AnimationEvent(AnimEnum animEnum)
	{
		switch(animEnum)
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
		}
	}
	
	/// <summary>
	/// Resolves components and GameManager hooks, then configures the NavMeshAgent by role. Human
	/// players lose the agent in multiplayer. Remote AI copies wait with the agent off. Locally
	/// owned AI enables it and starts in Chase.
	/// </summary>
	void Initialize()
	{
		if (connector == null)
			connector = transform.GetComponent<CharConnector>();
		
		m_Controller = GetComponent<CharacterController>();
		agent        = transform.GetComponent<NavMeshAgent>();
		
		gManager = connector.gManager;
		hDamage	 = connector.hDamage;
		
		// Subscribes before checking IsGameFinished, so a character that joins after the end is
		// disabled immediately. Each call adds another subscription.
		gManager.onGameIsFinished += StartStopMe;
		if (gManager.IsGameFinished)
			StartStopMe(true);
		
		if(!connector.isAI)
		{
			if(!Constants.IS_SINGLE_PLAYER)
			{
				agent.enabled = false;
			}
			
			if(connector.isMine)
				bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			
		}
		else
		{
			if(!Constants.IS_SINGLE_PLAYER)
			{
				agent = transform.GetComponent<NavMeshAgent>();
			}
			if(!connector.isMine)
			{
				// A remote AI copy only mirrors animation, so its state stays Wait and its agent
				// stays off.
				this.state = State.Wait;
				agent.enabled = false;
			}
			else
			{
				agent.enabled = true;
				bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}
			
			if(connector.isMine)
			{
				this.state = State.Chase;
				agent.Resume();
			}
		}

		//Standardni set value kod AI postavlja se tu
		if(connector.isAI)
		{
			// Starts with a tiny value so that the first Time.time > attackTime check in Attack
			// passes almost at once.
			attackTime = Time.deltaTime;
			SetParams();

			// enemyArrived and enemyDisconnected keep Player valid through EnemyJoined and
			// EnemyLeaved when players come and go.
			gManager.enemyArrived 		+= EnemyJoined;
			gManager.enemyDisconnected 	+= EnemyLeaved;
			
			// Picks a first target only if none was assigned before initialization.
			if(Player == null)
				Player = gManager.GetEnemyForMeExclude(this.transform, connector.MyGuardCharConnector, hDamage.myTeam);

		}
		
	}
	
	//Metoda poziva se ako je puska loop , ili jedan metak pri svakom pozivu
	public void Shoot()
	{
		switch(connector.animType)
		{
			case GunType.Hand:
				connector.ShootOverNetwork();
				// Hand sets the shoot state directly instead of calling MecanimFire, so
				// gManager.IsShooting is not raised for this punch.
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
				connector.Invoke("StopSparcleEffect",0.15f);
				MecanimFire();
				break;
			case GunType.Shotgun:
				MecanimFire();
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				gManager.AutomaticShootFromCharacter();
				connector.StartSparcle();
				connector.Invoke("StopSparcleEffect",0.15f);
				break;
			case GunType.Rifle:
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				gManager.AutomaticShootFromCharacter();
				connector.StartSparcle();
				connector.Invoke("StopSparcleEffect",0.15f);
				MecanimFire();
				break;
			case GunType.Sniper:
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				MecanimFire();
				// The sparkle is shown only when gManager reports the sniper as not visible for
				// it.
				if(!gManager.IsSniperVisibleForSparkle())
				{
					connector.StartSparcle();
					connector.Invoke("StopSparcleEffect",0.15f);
				}
				// These two named sniper guns hide the scope and wait for CallCanShootAfterReload
				// instead of taking the automatic-fire path.
				if(connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX")
				{
					gManager.HideSniper();
					gManager.CallCanShootAfterReload();
				}
				else
					gManager.AutomaticShootFromCharacter();
				break;
			case GunType.Bomb:
				MecanimFire();
				connector.WeaponAudio.StartShooting();
				//Ovde se pucaju bombe
				gManager.AutomaticShootFromCharacter();
				break;
			case GunType.MachineGun:
				MecanimFire();
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				gManager.AutomaticShootFromCharacter();
				connector.StartSparcle();
				connector.Invoke("StopSparcleEffect",0.15f);

				break;
			case GunType.GrenadeLauncher:
				connector.ShootOverNetwork();
				connector.WeaponAudio.StartShooting();
				//0. Provera prvog poziva da li je rocket prazan
				if(rocket.Length == 0) 
				{
					GameObject RocketPool = new GameObject();
					if(rocketPrefab == null){
						rocketPrefab = (GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
					}
					
					roketTransform = connector.weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;	
					rocket = new GameObject[10]; 
					for(int i = 0; i<10; i++)
					{
						rocket[i] = (GameObject)Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);	
						rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
						rocket[i].transform.parent = RocketPool.transform;
						rocket[i].SetActive(false);
						rocket[i].name = "Grenade_AMO";
					}
				}
				
				//1. ispitivanje koji je sledeci disabled
				int j = -1;
				bool flag = false;
				
				do{	
					j = j + 1;
					//2. ispitivanje da li je aktivan u hijerarhiji
					if(!rocket[j].activeInHierarchy)
					{
						flag = true;
					}
					
					if(j == 9 && flag == false)
					{
						flag = true;
						j = -1;
					}
					
				}while(!flag);
				
				//3. aktiviranje kada dodje do disabled
				if(j >=0 )
				{
					rocket[j].transform.position = roketTransform.position;
					rocket[j].transform.rotation = roketTransform.rotation;
						rocket[j].SetActive(true);//aktivira u hierarhiji /  j
						// Velocity is cleared first so a reused grenade does not keep its old
						// momentum before the forward force of 1000 is applied.
						rocket[j].GetComponent<Rigidbody>().velocity = Vector3.zero;
						rocket[j].GetComponent<Rigidbody>().AddForce(roketTransform.forward*1000);
				}
				gManager.AutomaticShootFromCharacter();
				MecanimFire();
				break;
			case GunType.Knife:
				connector.ShootOverNetwork();
				if(connector.swordCollider != null)
					connector.swordCollider.canTrigger = true;
				
				// The knife attack arms the sword trigger, cancels any jump, and blocks both
				// shooting and the PlayerMotor. IsInActionOff or CheckIfCanShoot gives them back.
				ChangeAnimData("jump", false);
				if(Constants.TPS_CAMERA) 
				{
					if(CanLightSaberAnimOn)
					{
						LightSaberAnimOn            =   true;
					}
					else
					{
						if(avatarReferencePosition == null)
							avatarReferencePosition = transform.Find("avatarReferencePosition");
						inAction                    =   true;
						posBeforeWallEnterOnLightsaber = transform.position;
					}
				}
				Constants.CAN_SHOOT  =   false;
				connector.PlayerMotor.enabled = false;
				CancelInvoke("ResetMecanimFire");
				// Random.Range with int arguments excludes its maximum, and Length-1 is passed, so
				// the last entry is not chosen. With 4 animations only indices 0 to 2 come up.
				int animID = connector.allAnimationsForLightsaber[UnityEngine.Random.Range(0, connector.allAnimationsForLightsaber.Length-1)];
				SetShootKnifeStateMachine(animID);
				ChangeAnimData("AnimationID", (float)animID);
				break;
			// nestoNestoNesto plays the shot and sends it over the network, but it has no audio or
			// sparkle. nesto does nothing here.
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
				// Dynamite and Egg only play the throw animation in this method. ParticleShoot
				// releases the projectile itself.
				case GunType.Egg:
				MecanimFire();
				break;
		}
	}
	
	public void BombShoot()
	{
	}
	
	/// <summary>
	/// Throws a pooled projectile (egg, dynamite, staff shot and similar). It first works out a
	/// target point and a throw rotation, then asks BombPool for the object and sets it up locally.
	/// The local shooter aims through the screen centre (first person) or the accuracy spot (third
	/// person). Any other character aims at Player's position with its own rotation.
	/// </summary>
	public void ParticleShoot()
	{
		
		RaycastHit hit;
		Ray ray;
		// The mask excludes layer 2, Unity's built-in Ignore Raycast layer.
		var layerMask = ~(1 << 2);
		bool enemyShooting = false;
		Vector3 eylerRotation = Vector3.zero;
		Vector3 hitPoint      = Vector3.zero;
		if(gameObject == Helpers.GetShooter())
		{
			if(!Constants.TPS_CAMERA)
			{
				GameObject mainCamGO = Helpers.GetMainCameraGO();
				ray = mainCamGO.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width/2,Screen.height/2));
			}
			else
			{	
				ray = connector.cameraTPS.ScreenPointToRay(gManager.GetSpotByAccuracy());
			}
			if (Physics.Raycast(ray, out hit, 1000, layerMask))
				if(hit.transform.tag != "Untagged" && hit.transform.tag != "Elemental Bullet")
					hitPoint = hit.point;
			
			eylerRotation = Helpers.GetMainCameraGO().transform.eulerAngles;
		}
		else  // ENEMY
		{
			ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
			enemyShooting = true;
		}
		
		if (enemyShooting)   // True if shooting is by enemy
		{	
			hitPoint = Player.position;
			eylerRotation = this.transform.eulerAngles;
		}
		
		// The NetworkView id travels with the projectile so that BombPool knows who threw it.
		string netViewID = transform.GetComponent<NetworkView>().viewID.ToString();
		
		GameObject handEgg = connector.CheckHand(connector.GunSelected.NameStatic);
		if(handEgg != null)
		{
			if (connector.GunSelected.NameStatic == "Egg")
			{
				handEgg.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
			}
		}
		GameObject shotBomb = allBombs.GetBomb(allBombs.GetThrowableID(connector.GunSelected.ID), connector.bulletSpawn.transform.position, eylerRotation, hitPoint, netViewID, EggRandomSkinIndex);
		
		// Only Dynamite spends ammunition here. The HUD count is refreshed right after.
		if (connector.GunSelected.Type == GunType.Dynamite)
		{
			connector.GunSelected.BulletsNow--;
			gManager.ShowBullets();
		}
		
		if(handEgg != null)
		{
			if (connector.GunSelected.NameStatic == "Egg")
			{
				handEgg.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
			}
		}
		if(shotBomb != null)
		{
			WeaponBehaviour weaponBeh = shotBomb.GetComponent<WeaponBehaviour>();
			allBombs.SetupAndShootLocal(shotBomb, (int)weaponBeh.weaponType, EggRandomSkinIndex, connector);
			// SetEnviroLocal runs only for projectiles whose WeaponBehaviour.force is false.
			if (!weaponBeh.force)
				weaponBeh.SetEnviroLocal(connector.isMine);
		}
			
		// Dynamite and Egg throws are silent.
		if(connector.animType != GunType.Dynamite && connector.animType != GunType.Egg)
			connector.WeaponAudio.StartShooting();
	
		if(handEgg != null)
		{
			if (connector.GunSelected.NameStatic == "Egg")
			{
				// The int overload of Random.Range excludes Count, so the new index is always a
				// valid material slot when the list is not empty.
				EggRandomSkinIndex = UnityEngine.Random.Range(0, gManager.allMaterialForEggs.Count);
				handEgg.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
			}
		}	
	}
	
	/// <summary>
	/// Melee hit along the current camera's screen-centre ray, limited by both attackToDealDmg and
	/// maxDistance. An Enemy tag gets a GetDamaged message. Another Player gets JustHited. A
	/// TemeColider child counts as a head hit and deals 1.3x damage, truncated to int, so 25
	/// becomes 32 (from 32.5).
	/// </summary>
	public void HitByMelee()
	{
		
		RaycastHit aHit;
		Ray ray = connector.currentCamera.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2,0));
		if(Physics.Raycast(ray,out aHit,attackToDealDmg)) 
		{
			if(aHit.transform.tag == "Enemy")
			{
				distance = aHit.distance;
				
				if (distance < maxDistance)
				{
					aHit.transform.SendMessage("GetDamaged", connector.GunSelected.Damage , SendMessageOptions.DontRequireReceiver);
				}
			}
			else if(aHit.transform.tag == "Player" && aHit.transform.gameObject!=gameObject)
			{
				distance = aHit.distance;
				if (distance < maxDistance)
				{
					HealthAndDamage hitScript = aHit.transform.GetComponent<HealthAndDamage>();
					// Outside deathmatch only other teams are hit. In both modes, a guard-owning
					// character never hits its own guard and calls the guard's ExecuteDeffend with
					// the victim's networkViewID before dealing damage.
					if(!Constants.DEATHMACH)
					{
						if(hitScript.myTeam != hDamage.myTeam)
						{
							if(connector.MyGuardCharConnector)
							{
								if(hitScript.connector != connector.MyGuardCharConnector)
								{
									connector.MyGuardCharConnector.ExecuteDeffend(hitScript.networkViewID);
									
									hitScript.myAttacker = transform.name;
									
									hitScript.JustHited (connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, aHit.transform), transform.GetComponent<NetworkView>().viewID.ToString());
								}
							}
							else
							{
								hitScript.myAttacker = transform.name;
								hitScript.JustHited (connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, aHit.transform), transform.GetComponent<NetworkView>().viewID.ToString());
							}
						}
					}
					else
					{
						if(connector.MyGuardCharConnector)
						{
							if(hitScript.connector != connector.MyGuardCharConnector)
							{
								connector.MyGuardCharConnector.ExecuteDeffend(hitScript.networkViewID);
								
								hitScript.myAttacker = transform.name;
								
								hitScript.JustHited (connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, aHit.transform), transform.GetComponent<NetworkView>().viewID.ToString());
							}
						}
						else
						{
							hitScript.myAttacker = transform.name;
							hitScript.JustHited (connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, aHit.transform), transform.GetComponent<NetworkView>().viewID.ToString());
						}
					}
				}
			}
			//Headshot
			else if(aHit.transform.tag == "TemeColider" && aHit.transform.parent.gameObject!=gameObject)
			{
				distance = aHit.distance;
				if (distance < maxDistance)
				{
					HealthAndDamage hitScript = aHit.transform.parent.GetComponent<HealthAndDamage>();
					if(!Constants.DEATHMACH)
					{
						if(hitScript.myTeam != hDamage.myTeam)
						{
							if(connector.MyGuardCharConnector)
							{
								if(hitScript.connector != connector.MyGuardCharConnector)
								{
									connector.MyGuardCharConnector.ExecuteDeffend(hitScript.networkViewID);
									
									hitScript.myAttacker = transform.name;
									
									hitScript.JustHited ((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, aHit.transform), transform.GetComponent<NetworkView>().viewID.ToString());
								}
							}
							else
							{
								hitScript.myAttacker = transform.name;
								hitScript.JustHited ((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, aHit.transform), transform.GetComponent<NetworkView>().viewID.ToString());
							}
						}
					}
					else
					{
						if(connector.MyGuardCharConnector)
						{
							if(hitScript.connector != connector.MyGuardCharConnector)
							{
								connector.MyGuardCharConnector.ExecuteDeffend(hitScript.networkViewID);
								
								hitScript.myAttacker = transform.name;
								
								hitScript.JustHited ((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, aHit.transform), transform.GetComponent<NetworkView>().viewID.ToString());
							}
						}
						else
						{
							hitScript.myAttacker = transform.name;
							hitScript.JustHited ((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, aHit.transform), transform.GetComponent<NetworkView>().viewID.ToString());
						}
					}
					gManager.ChickNotification("You hit his head!", false, false, false);
				}
			}
		}
	}

	/// <summary>
	/// Called when firing stops. Rocket launchers always reload. Because &amp;&amp; binds before
	/// ||, the sniper test reads as "Sniper type and AWP, or any gun named SniperX". Staff and bomb
	/// weapons also stop the GameManager's automatic shooting.
	/// </summary>
	public void EndShoot()
	{
		if(connector.animType != GunType.RocketLauncher)
		{
			if(connector.GunSelected.Type == GunType.Sniper && connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX")
			{
				ReloadMecanimValues();
			}
			if(connector.animType == GunType.StaffShooting || connector.animType == GunType.Bomb)
			{
				gManager.StopShoot();
			}
		}
		else
		{
			ReloadMecanimValues();
		}
	}
	
	/// <summary>
	/// Local reload: plays the sound, raises layer 1 and sets the reload state, which
	/// ChangeAnimData forwards. ResetReloadAnim follows 0.8 s later.
	/// </summary>
	void ReloadMecanimValues()
	{
		connector.WeaponAudio.PlayReloadSound();
		anim.SetLayerWeight(1, 1);
		SetStateMachine(MecanimStateMachine.reload);
		
		StartEndAnimCoroutine();
	}
	
	//Za sve osim mene, bez reload zvuka
	void ReloadMecanimValuesOthers()
	{
		anim.SetLayerWeight(1, 1);
		
		StartEndAnimCoroutine();
	}
	
	/// <summary>
	/// Every type plays the reload animation except StaffShooting, ThunderSword and nestoNesto.
	/// Those three only tell the GameManager that shooting may resume.
	/// </summary>
	public void ReloadWeapon()
	{			
		switch(connector.animType)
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

			case GunType.GrenadeLauncher:
				ReloadMecanimValues();
				break;
			
			case GunType.Tesla:
			ReloadMecanimValues();
			break;
			
			case GunType.ForceLightning:
				ReloadMecanimValues();
				break;
			
			case GunType.StaffShooting:
			case GunType.ThunderSword:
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
		// Started by name, so StopCoroutine("EndReloadAnimCoroutine") could cancel it.
		StartCoroutine("EndReloadAnimCoroutine");
	}
	
	/// <summary>
	/// Waits one frame end, then schedules ResetReloadAnim after a fixed 0.8 s rather than after
	/// the clip's real length.
	/// </summary>
	private IEnumerator EndReloadAnimCoroutine()
	{
		yield return new WaitForEndOfFrame();
		
		animationDuration = 0.8f; 
		Invoke ("ResetReloadAnim", animationDuration);
	}
	
	public void ResetReloadAnim()
	{	
		SetStateMachine(MecanimStateMachine.none);
		anim.SetLayerWeight(1, 0);
	}
	
	private float reloadDuration; 
	private float punchDuration;
	
	/// <summary>
	/// Skipped completely while dancing. Otherwise it runs environment moves, the collider curve,
	/// inAction pinning and target matching first, then feeds locomotion parameters (from input for
	/// the local human, from measured movement for everyone else), then steps the AI state machine
	/// for locally owned AI.
	/// </summary>
	void Update()
	{
		if(IsDancing())
			return;
		
		//POST-ANIMATION FOR INTERACTION WITH ENVIRONMENT===============
		if(anim)
		{
			if(this.Slide == true)
				ProcessSlide();
			if(this.Vault == true)
				ProcessVault();
			if(this.LightSaberAnimOn == true)
				ProcessLightSaberAnimation();
			
			 if(DeactivateCollider && connector.isMine)
                m_Controller.enabled = anim.GetFloat("Collider") > 0.5f;

			if(inAction == true)
			{
				if(posBeforeWallEnterOnLightsaber ==  Vector3.zero )
				{
					// The root follows the animator's x/z so the character travels with the clip
					// while keeping its own height. The animator is then put back at its reference
					// local position so the offset is not applied twice.
					transform.position =  new Vector3(anim.transform.position.x, transform.position.y, anim.transform.position.z);
				}
                anim.transform.localPosition    =   avatarReferencePosition.localPosition;
            }
			ProcessMatchTarget();
		}
		
		// The following else belongs to the inner if, so the AI branch also needs initialized.
		if(initialized)
			if(!connector.isAI)
			{
				if(connector.isMine)
				{
					if(Constants.CAN_SHOOT)
					 	ReturnToRun(); 
				}
				else{
					// A remote player that just died skips locomotion for 3.5 s (see Die).
					if(!iAmOtherAndDead)
						ReturnToRunOthers();
				}
				
			}
			else
			{
			ReturnToRunOthers();
			if(connector.isMine)
			{
				if(!gManager.IsGameFinished && Player!=null)
				{		
					// Measured once per frame. The state machine, ReturnToRunOthers and Attack all
					// read this value.
					distancePlayer = Vector3.Distance(Player.position, transform.position);
					
					switch (state)
					{
					case State.Chase:
						if(Player != null)
						{
							// Chase forces chaseRange to 100 every frame, which overrides
							// SetParams. Any target within 100 units then counts as within range,
							// and SetRandomPositionNearMe can wander up to 100 units.
							chaseRange = 100;
							HealthAndDamage Root = Player.root.gameObject.GetComponent<HealthAndDamage>();
							if(Root != null)
							{
								// Retargets when the current target is tagged Respawn or its
								// HealthAndDamage reports destroyed.
								if(Player.tag== "Respawn" || Root.destroyed)
								{	
									Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
								}
							}
							else
							{
								Debug.LogError("Nema HealthAndDamage, a ima ga");
							}
						}
						
						LookAt();	
						
						// With line of sight, the range decides the action. Inside attackFromMelee
						// a melee weapon attacks at once. A sniper shoots at a sniper-tagged
						// target or switches to weapons[0]. Other guns wait and may swap to the
						// knife. Inside attackFromRange the AI stops and enters Shoot. Beyond
						// chaseRange it holds position.
						if (destroyed == false && inAnimation == false)
						{
							if(isEnemyInWay == false)
							{
								// Starts one 0.2 s look for a closer enemy in front. The coroutine
								// clears the flag again so that a later frame can start the next
								// one.
								isEnemyInWay = true;
								StartCoroutine(CheckIfPlayerInMyWay());
							}
							
							Chase();
							
							if(DidIHitEnemy())
							{
								if(distancePlayer < attackFromMelee)
								{
									if(connector.animType == GunType.Knife || connector.animType == GunType.Hand)
									{
										Attack();
										return;
									}
									
									// SNIPER
									else if(connector.animType == GunType.Sniper)
									{
										if(Player.tag == "sniper")
										{
											MecanimFire();
											StartCoroutine("ChangeSniperTarget");
										}
										
										else{
											connector.ChangeWeapon(connector.weapons[0]);
										}
										state = State.Shoot;
									}
									else if(connector.animType != GunType.Knife && connector.animType != GunType.Hand) 
									{
										state = State.Wait;
										// Waits a random 0.4 to 1 s before
										// ChangeWeaponToKnifeDelay, which then moves to Shoot.
										Invoke("ChangeWeaponToKnifeDelay",UnityEngine.Random.Range(0.4f,1.0f));
									}
									if(state != State.Shoot)
									{
										distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
												
										// Once within 1.2 units of the current destination, a new
										// random point is chosen, so the AI keeps moving around
										// the target instead of standing still.
										if(distanceToDestination <= 1.2f)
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
								else if(distancePlayer < chaseRange)
								{
									if(distancePlayer < attackFromRange)
									{
										state = State.Shoot;
										agent.Stop();
									}
								}
								else 
								{
									state = State.Chase;
									// Setting the destination to its own position makes the agent
									// hold still.
									destinationPoint = transform.position;
									agent.SetDestination(destinationPoint);
									
									agent.Resume();
								}
							}
							else
							{
								// Without line of sight the AI wanders near the target or near
								// itself, or walks straight to the target when it is out of range.
								distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
								if(distanceToDestination <= 1.2f)
								{
									if(distancePlayer < attackFromMelee)
									{
										SetRandomPositionNearEnemy();
									}
									else if(distancePlayer < chaseRange)
									{
										SetRandomPositionNearMe();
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
						// Losing line of sight drops back to Chase. A melee weapon farther than
						// attackFromMelee + 1 away, or a non-sniper farther than chaseRange + 3,
						// schedules a swap to a ranged weapon and resumes Chase. Other non-snipers
						// keep moving between random points while they attack. A sniper stands
						// still and attacks.
						if(DidIHitEnemy())
						{
							LookAt();
							if(destroyed == false)
							{
								if((connector.animType == GunType.Knife || connector.animType == GunType.Hand) && distancePlayer > attackFromMelee+1)
								{
									Invoke("ChangeWeaponToDistanceWeaponDelay",UnityEngine.Random.Range(0.1f,1.0f));
									state = State.Chase;
									agent.Resume();
								}
								else if(connector.animType != GunType.Sniper && distancePlayer > chaseRange+3)
								{
									Invoke("ChangeWeaponToDistanceWeaponDelay",UnityEngine.Random.Range(0.3f,1.0f));
									state = State.Chase;
									agent.Resume();
								}
								else if(connector.animType != GunType.Sniper)
								{
									distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
									if(distanceToDestination <= 1.2f)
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
								else
								{				
									LookAt();
									Attack();
								}
							}
						}
						else
						{
							state = State.Chase;
							agent.Resume();
						}
						break;
						
					case State.Wait:
						break;
					}
				}
					
				// After the game ends the agent is stopped every frame for as long as it stays
				// enabled.
				if(gManager.IsGameFinished)
					if(agent.enabled)
						agent.Stop(true);
			}
			}
	}
	
	/// <summary>
	/// Line-of-sight test to Player: a 50-unit ray that ignores layer 2. It is true only when the
	/// first hit's transform is Player itself. The result is left in the shared hit field.
	/// </summary>
	private bool DidIHitEnemy()
	{
		var layerMask = ~(1 << 2);
		
		Vector3 dir = Player.position - transform.position;
		
		if(Physics.Raycast(transform.position, dir, out hit, 50.0f, layerMask) && hit.transform==Player)
				return true;
		
		return false;
	}
	
	/// <summary>
	/// Random.Range(0,100) gives 0 to 99, so values 71 to 99 (29 of 100) swap to weapons[0]. In
	/// every case the AI then enters Shoot.
	/// </summary>
	private void ChangeWeaponToKnifeDelay()
	{	
		int rnd = UnityEngine.Random.Range(0,100);
		if(rnd>70)
		{
			SetStateMachine(MecanimStateMachine.changeWeapon);
			
			connector.ChangeWeapon(connector.weapons[0]);
		}
		state = State.Shoot;
	} 
	
	/// <summary>
	/// 29 of 100 rolls pick weapons[2] and the rest pick weapons[1]. The changeWeapon state is set
	/// either way.
	/// </summary>
	private void ChangeWeaponToDistanceWeaponDelay()
	{	
		int rnd = UnityEngine.Random.Range(0,100);
		if(rnd>70)
		{
			connector.ChangeWeapon(connector.weapons[2]);
		}
		else
		{
			connector.ChangeWeapon(connector.weapons[1]);
		}
		SetStateMachine(MecanimStateMachine.changeWeapon);
		state = State.Shoot;
	}
	
	/// <summary>
	/// Pulses the ChangeWeapon bool. The coroutine is stopped by name before it restarts, so a
	/// quick second change resets the 0.1 s timer instead of running two timers.
	/// </summary>
	public void ChangeWeaponFromCharConnector(int typeOFGun)
	{
		anim.SetBool("ChangeWeapon", true);
		anim.SetInteger("weaponType", typeOFGun);
		StopCoroutine("ChandeWeaponAnimDelay");
		StartCoroutine("ChandeWeaponAnimDelay");
	}
	
	IEnumerator ChandeWeaponAnimDelay()
	{
		yield return new WaitForSeconds(0.1f);
		ChangeAnimData("ChangeWeapon", false);
	}
	
	void ShootAIAnimation()
	{
		MecanimFire();
	}
	
	/// <summary>
	/// Starts the upper-body fire animation. Only the local shooter raises gManager.IsShooting.
	/// Snipers play the reload state on layer 1 instead of shoot.
	/// </summary>
	void MecanimFire()
	{
		if(gameObject == Helpers.GetShooter())
		{
			gManager.IsShooting = true;
		}
			
		anim.SetLayerWeight(1, 1);
		if(connector.GunSelected.Type != GunType.Sniper)
			SetStateMachine(MecanimStateMachine.shoot);
		else
			SetStateMachine(MecanimStateMachine.reload);
			
		CancelInvoke("ResetMecanimFire");
		StartCoroutine(GetCurrentStateAnimationClipDuration());
	}
	
	/// <summary>
	/// Waits until the end of the frame so the Animator has begun the transition on layer 1, then
	/// uses the next state's length as the reset delay. A current Punch state uses a fixed 0.8 s
	/// instead.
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
		
		// Cancelling first keeps a single pending reset, so rapid shots extend the animation
		// instead of cutting it short.
		CancelInvoke("ResetMecanimFire");
		Invoke("ResetMecanimFire", animationDuration);
	}
	
	/// <summary>
	/// Ends the fire animation by dropping layer 1 and the state. IsShooting stays true for another
	/// 0.7 s, through TpsCameraIsShooting.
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
	/// Lightsaber lunge. While the base layer is knife_idle or LocomotionKnife, the match target is
	/// 11.55 units ahead and the first such frame enters inAction. An Untagged surface within 0.5
	/// units ahead stores the current position, which stops Update from pulling the root along.
	/// </summary>
	void ProcessLightSaberAnimation()
	{
		bool Hit = false;
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("knife_idle") ||
			anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionKnife"))
		{
			m_Target = transform.position + 11.55f * fwd;
    
		    if (inAction == false)
		    {
				if(avatarReferencePosition == null)
					avatarReferencePosition = transform.Find("avatarReferencePosition");
				
				
		        inAction           =   true;
		        ChangeAnimData("jump",false);
		    }
			
			Debug.DrawRay(transform.position, fwd * 1.5f, Color.green);
		    if (Physics.Raycast(transform.position, fwd, out hit, 0.5f)) 
		    {
				if(hit.transform.tag == "Untagged")
				{
					posBeforeWallEnterOnLightsaber = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				}   
		    }   
		}
	}
	/// <summary>
	/// MatchTarget acts on the current state, so nothing is matched during a transition. Vault
	/// matches the left hand in all axes with no rotation weight. Slide and LightSaberAnimations
	/// match only root x/z.
	/// </summary>
	void ProcessMatchTarget()
    {

     	if (anim.IsInTransition(0)) return;
     	
     	AnimatorStateInfo animState =   anim.GetCurrentAnimatorStateInfo(0);

        if (animState.IsName("Base Layer.Vault"))
        {
            if (MatchTarget)
                anim.MatchTarget(m_Target, new Quaternion(), AvatarTarget.LeftHand, new MatchTargetWeightMask(Vector3.one,0), m_VaultMatchTargetStart, m_VaultMatchTargetStop);
        }
		else if (animState.IsName("Base Layer.Slide"))
		{
			if (MatchTarget)
				anim.MatchTarget(m_Target, new Quaternion(), AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1,0,1),0), m_SlideMatchTargetStart, m_SlideMatchTargetStop);
		}
		else if (animState.IsName("Base Layer.LightSaberAnimations"))
		{
			if (MatchTarget)
				anim.MatchTarget(m_Target, new Quaternion(), AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1,0,1),0), m_SlideMatchTargetStart, m_SlideMatchTargetStop);
		}
    }
	
	/// <summary>
	/// Slide check, done only in the listed locomotion states. A ray starts 1.5 units above the
	/// root and reaches 10 units. An Obstacle closer than 6 units triggers the slide. The target is
	/// 1.25 times the hit distance ahead, so an obstacle 4 units away gives a target 5 units ahead,
	/// 1 unit past it.
	/// </summary>
	void ProcessSlide()
	{
		bool Hit = false;
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Locomotion")  ||
			anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffle")  ||
			anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionKnife") ||
		   anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffleFight"))

		{
			if (Physics.Raycast(transform.position + new Vector3(0, 1.5f, 0), fwd, out hit, 10.0f)) 
			{
				if(hit.collider.tag == "Obstacle")
				{
					m_Target = transform.position + 1.25f * hit.distance * fwd;
					Hit = (hit.distance < 6.0f);

					if(Hit)
					{
						if (inAction == false)
						{
							
							if(avatarReferencePosition == null)
								avatarReferencePosition = transform.Find("avatarReferencePosition");
							
							
							DeactivateCollider = true;
							inAction = true;

							ChangeAnimData("jump", false);
						}
					}
				}    
			}
		}
		
		// Sent every frame, so the Slide bool drops to false once no obstacle is in range.
		ChangeAnimData("Slide", Hit);
	}
	
	/// <summary>
	/// Vault check: a ray from 0.3 units up reaching 10 units. An Obstacle closer than 2.5 units
	/// triggers the vault, and the collider is handed over to the "Collider" curve through
	/// DeactivateCollider.
	/// </summary>
	void ProcessVault()
	{
		bool Hit = false;
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Locomotion")  ||
			anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffle")  ||
			anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionKnife") ||
		   anim.GetCurrentAnimatorStateInfo(0).IsName("LocomotionRiffleFight"))
		{
			if (Physics.Raycast(transform.position + new Vector3(0,0.3f,0), fwd, out hit, 10.0f)) 
			{
				if(hit.collider.tag == "Obstacle")
				{
					m_Target = hit.point;
					// Target height is the obstacle's bounds centre plus half of this collider's
					// half-height plus 0.075. With centre y 0.5 and extents.y 1 that gives 0.5 +
					// 0.5 + 0.075 = 1.075.
					m_Target.y = hit.collider.bounds.center.y + 0.5f * GetComponent<Collider>().bounds.extents.y + 0.075f;
					
					float distance = Vector3.Distance(hit.point, anim.transform.position);
					
					Hit = (hit.distance < 2.5);
					
					if(Hit)
					{
						if (inAction == false)
						{
							
							if(avatarReferencePosition == null)
								avatarReferencePosition = transform.Find("avatarReferencePosition");
							
							
							DeactivateCollider = true;
							inAction = true;
							
							ChangeAnimData("jump", false);
						}
					}
				}    
			}
		}
		ChangeAnimData("Vault", Hit);
	}
	
	/// <summary>
	/// TakeCover values follow the cover enum: 0 none, 1 right corner, 2 left corner.
	/// </summary>
	public void ChangeCornerState(bool enter, bool left)
	{
		if(!enter)
			ChangeAnimData("TakeCover",0);
		else if(left)
			ChangeAnimData("TakeCover",2);
		else
			ChangeAnimData("TakeCover",1);
	}
	
	//Svodjenje svih anim.SetData u jednoj metodi
	public void ChangeAnimData(string key , int data)
	{
		anim.SetInteger(key, data);
		if(key == "MecanimStateMachine")
			connector.ChangeAnimStateData(key,data);
	}
	
	/// <summary>
	/// Every bool except InRunTwoHanded is forwarded through connector.ChangeAnimData.
	/// </summary>
	public void ChangeAnimData(string key , bool data)
	{
		anim.SetBool(key,data);
		
		if(key != "InRunTwoHanded")
			connector.ChangeAnimData(key,data);
	}
	
	/// <summary>
	/// The float overloads set the animator only and forward nothing.
	/// </summary>
	public void ChangeAnimData(string key , float data)
	{
		anim.SetFloat(key,data);
	}
	
	 public void ChangeAnimData(string key, float data, float dampTime, float deltaTime)
	{
		anim.SetFloat(key,data,dampTime,deltaTime);
	}
	
	//Metode kojima se setuju anim value primljene kroz network
	//---------------------------------------------------------------------------------
	public void ChangeAnimDataNetworkIntM(string key , int data)
	{
		anim.SetInteger(key, data);
		connector.ChangeAnimData(key, data);
	}
	
	public void ChangeAnimDataNetworkBoolM(string key, bool data)
	{
		// Keeps the cached move flag in step with the received value.
		if(key == "move")
		{
			move = data;
		}
		anim.SetBool(key,data);
	}
	
	public void ChangeAnimDataNetworkFloatM(string key, float data)
	{
		anim.SetFloat(key,data);
	}
	
	public void ChangeAnimDataNetworkDampM(string key, float data, float dampTime, float deltaTime)
	{
		anim.SetFloat(key,data,dampTime,deltaTime);
	}
	
	/// <summary>
	/// Mirrors the knife branch of Shoot for a remote attacker, using the clip index chosen on the
	/// attacker's side.
	/// </summary>
	public void ChangeAnimStateKnifeShootDataNetworkIntM(int data)
	{
		if(CanLightSaberAnimOn)
		{
			LightSaberAnimOn            =   true;
		}
		else
		{
			if(avatarReferencePosition == null)
				avatarReferencePosition = transform.Find("avatarReferencePosition");
			inAction                    =   true;
			posBeforeWallEnterOnLightsaber = transform.position;
		}
		anim.SetLayerWeight(1,1);
		anim.SetInteger("MecanimStateMachine", (int)MecanimStateMachine.shoot);
		ChangeAnimData("AnimationID", (float)data);
	}
	
	/// <summary>
	/// Applies a received state. none drops layer 1 and reload runs the remote reload timing. The
	/// Enum.Parse round-trip yields the same value as a direct cast for member values.
	/// </summary>
	public void ChangeAnimStateDataNetworkIntM(string key, int data)
	{
		anim.SetInteger(key, data);
		
		MecanimStateMachine state =  (MecanimStateMachine)(int)Enum.Parse(typeof(MecanimStateMachine), data.ToString());
		
		switch(state)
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
	//---------------------------------------------------------------------------------

	public void IsInActionOff()
	{
		inAction = false;
		DeactivateCollider = false;
		if(connector.isMine && !connector.isAI)
            m_Controller.enabled = true;
        
		if(CanLightSaberAnimOn)
		{
			posBeforeWallEnterOnLightsaber = Vector3.zero;
			LightSaberAnimOn = false;
		}
			
		myStateMachine = MecanimStateMachine.none;
		
		SetStateMachine(myStateMachine);
		
		Constants.CAN_SHOOT = true;
		if(connector.isMine)
		{
			if(connector.PlayerMotor && !connector.isAI)
				connector.PlayerMotor.enabled  = true;
		}
		
		if(connector.swordCollider != null)
		{
			connector.swordCollider.canTrigger = false;
			anim.SetLayerWeight(1, 0);
		}
		ChangeAnimData("jump", false);
		
		Invoke("CheckIfCanShoot", 4f);
	}
	
	/// <summary>
	/// Runs 4 s after IsInActionOff. If CAN_SHOOT is still false then, shooting and, for humans,
	/// the PlayerMotor are forced back on.
	/// </summary>
	void CheckIfCanShoot()
	{
		CancelInvoke("CheckIfCanShoot");
		if(!Constants.CAN_SHOOT)
		{
			Constants.CAN_SHOOT = true;
			if(!connector.isAI)
				connector.PlayerMotor.enabled = true;
		}
	}
	
	/// <summary>
	/// Stores input axes. ReturnToRun turns them into VelocityX and VelocityZ.
	/// </summary>
	public void Move(float xH, float zV)
	{
		h = xH;
		v = zV;
	}
	
	public void MoveONOFF(bool isMoving)
	{
		move = isMoving;
		ChangeAnimData("move", move);
	}
	
	/// <summary>
	/// Entering the trigger (true) stops lunges and stores the current position, which stops Update
	/// from pulling the root. Leaving it (false) in third person re-enables lunges and clears that
	/// position.
	/// </summary>
	public void LightSaberAnimOffFromTrigger(bool lsStart)
	{
		if(lsStart)
		{
			CanLightSaberAnimOn = false;
			LightSaberAnimOn = false;
			posBeforeWallEnterOnLightsaber = transform.position;
		}
		else if(Constants.TPS_CAMERA)
		{
			CanLightSaberAnimOn = true;
			LightSaberAnimOn = false;
			posBeforeWallEnterOnLightsaber = Vector3.zero;
		}
	}
	
	private float v,h;
	
	/// <summary>
	/// Locomotion for the local human. It damps VelocityX and VelocityZ over 0.25 s and sends move
	/// only when it changes. In third person, a two-handed gun enters the two-handed run when
	/// forward input is above 0.95. Footstep audio follows the motor's moving flag.
	/// </summary>
	void ReturnToRun()		// IsMine
	{
		if(Constants.CAN_SHOOT)
		{
			bool isMoving = connector.PlayerMotor.GetisMovingForAnimationController();
			
			ChangeAnimData("VelocityX" ,h, 0.25f, Time.deltaTime);
			ChangeAnimData("VelocityZ" ,v, 0.25f, Time.deltaTime);
			
			if(h != 0 || v != 0)
			{
				if(!move)
				{
					move=true;
					ChangeAnimData("move", true);
				}
			}
			else if(move)
			{
				move=false;
				ChangeAnimData("move", false);
			}
			
			//IN RUN TWO HANDED
			if(Constants.TPS_CAMERA && connector.GunSelected!=null && connector.GunSelected.twoHanded)
			{
				Constants.IN_RUN_TWO_HANDED = (v > 0.95f) ? true : false;
				ChangeAnimData("InRunTwoHanded",  Constants.IN_RUN_TWO_HANDED);
			}
			
			connector.cameraAudio.WalkOrStop(isMoving);
		}
	}
	
	int findLastCoverIndex = 0;
	private int lastRunOthersFrame = -1;
	/// <summary>
	/// Locomotion for remote characters and AI, taken from position change since the previous call.
	/// Moving 0.1 units straight to the character's right gives local direction (1,0,0), so h = 1
	/// and v = 0. Below 0.01 units the character counts as stopped and h and v keep their last
	/// values.
	/// </summary>
	void ReturnToRunOthers()
	{
		// Only the first call in a frame measures movement, since a later call would always see
		// none.
		if(lastRunOthersFrame == Time.frameCount)
			return;
		lastRunOthersFrame = Time.frameCount;
		
		bool Valid = false;
		
		if(Vector3.Distance(oldPos, transform.position) > 0.01f)
		{
			Valid = true;
		}
		if(Valid)
		{
			Vector3 dir = new Vector3(transform.position.x - oldPos.x, transform.position.y - oldPos.y, transform.position.z - oldPos.z);
			
			dir = dir.normalized;
			
			var local = transform.InverseTransformDirection(dir);
			
			h  = local.x;
			v  = local.z;
		}
		
		oldPos = transform.position;
		
			// A locally owned AI that stopped while chasing picks a new destination. Inside melee
			// range it goes to a point near itself, inside chaseRange to a point near the target,
			// and otherwise to the target's position (or its own, with no target).
			if(!Valid && state == State.Chase && connector.isMine)
			{
				if(distancePlayer < attackFromMelee)
				{
					SetRandomPositionNearMe();
				}
				else
				{
					findLastCoverIndex++;
					
					if(distancePlayer < chaseRange)
					{
						SetRandomPositionNearEnemy();
						findLastCoverIndex = 0;
					}
					else 
					{
						if(player != null)
						{
							destinationPoint = player.position;
						}else
						{
							destinationPoint = transform.position;
						}
						agent.SetDestination(destinationPoint);	
						findLastCoverIndex = 0;
					}
					if(findLastCoverIndex>10)
					{
						if(player != null)
						{
							destinationPoint = player.position;
						}else
						{
							destinationPoint = transform.position;
						}
						agent.SetDestination(destinationPoint);	
						findLastCoverIndex = 0;
					}
				}
			}
		else
		{
			ChangeAnimData("VelocityX" ,h, 0.25f, Time.deltaTime);
			ChangeAnimData("VelocityZ" ,v, 0.25f, Time.deltaTime);
			connector.cameraAudio.WalkOrStop (Valid);
		}
		
	}
	
	/// <summary>
	/// Plays the weapon-change animation for the weapon now selected. It re-tunes the AI
	/// parameters, sends weaponType and ChangeWeapon, and ends any current action. The reset is
	/// then timed to the change clip.
	/// </summary>
	public void ChangeWeaponMecanim()
	{
		if(anim == null)
		{	
			Debug.LogError(gameObject.name +" animator je null !!!");
			return;
		}
		
		SetParams();
		ChangeAnimData("InRunTwoHanded",  Constants.IN_RUN_TWO_HANDED);
		
		ChangeAnimData("weaponType",(int) connector.GunSelected.Type);
		
		//Pokreni ChangeWeapon anim
		anim.SetBool("ChangeWeapon", true);
		
		IsInActionOff();
		// Blocks the local player's firing (IsInActionOff has just allowed it) until ResetAnim runs
		// after the change-weapon clip, or until CheckIfCanShoot restores it 4 s after IsInActionOff.
		if (connector.isMine && !connector.isAI)
		{
			Constants.CAN_SHOOT  =   false;
		}

		anim.SetLayerWeight(1, 1);
		
		//Pratiti ciklus animacije
		StartChangeWeaponCoroutine();
	}
	
	void StartChangeWeaponCoroutine()
	{
		StopCoroutine("ResetAnimCoroutine");
		StartCoroutine("ResetAnimCoroutine");
	}
	
	/// <summary>
	/// Uses the length of the state that layer 1 is entering, read after the frame ends, as the
	/// ResetAnim delay.
	/// </summary>
	IEnumerator ResetAnimCoroutine()
	{
		yield return new WaitForEndOfFrame();
		
		AnimatorStateInfo animInfo = anim.GetNextAnimatorStateInfo(1);
		
		animationDuration = animInfo.length;
		
		Invoke("ResetAnim", animationDuration);
	}
	
	/// <summary>
	/// Ends the weapon change: clears the state and layer 1, sends weaponType again, pulses
	/// ChangeWeapon off after 0.1 s, and allows shooting.
	/// </summary>
	public void ResetAnim()
	{
		if(connector && connector.GunSelected != null)
		{
			SetStateMachine(MecanimStateMachine.none);
			anim.SetLayerWeight(1, 0);
			
				ChangeAnimData("weaponType",(int) connector.GunSelected.Type);
				StartCoroutine( ChandeWeaponAnimDelay());
			
			Constants.CAN_SHOOT = true;
		}
	}	
	
	//Metoda za eksplozivne objekte
	public void ExplosionPosition(GameObject goHitPoz)
	{
		
		float maxExplozionDamage  = 2.0f;
		switch(goHitPoz.name)
		{
			case "rocket_BMFG":
				maxExplozionDamage = 5.0f;
				break;
				case "Grenade_AMO":
				maxExplozionDamage = 4.0f;
				break;
			case "Frag_Grenade":
				maxExplozionDamage = 5.0f;
				break;
		}
		
		GameObject[] allZombies = GameObject.FindGameObjectsWithTag("Enemy");
		
		
		foreach(var zombie in allZombies)
		{
			if(Vector3.Distance(zombie.transform.position, goHitPoz.transform.position) <= maxExplozionDamage  && zombie!=gameObject)
			{
				// Single player uses a GetDamaged message. Multiplayer applies the same team and
				// guard rules as melee, credits Helpers.GetShooter(), and asks connector to play
				// the explosion hit on other machines.
				if(Constants.IS_SINGLE_PLAYER)
				{
					zombie.transform.SendMessage("GetDamaged", connector.GunSelected.Damage , SendMessageOptions.DontRequireReceiver);
				}
				else
				{	

					HealthAndDamage scrpt = zombie.transform.GetComponent<HealthAndDamage>();
					
					if(!Constants.DEATHMACH)
					{
						if(scrpt.myTeam != hDamage.myTeam)
						{			
							if(connector.MyGuardCharConnector)
							{
								if(scrpt.connector != connector.MyGuardCharConnector)
								{
									connector.MyGuardCharConnector.ExecuteDeffend(scrpt.networkViewID);
									scrpt.myAttacker = Helpers.GetShooter().name;
									scrpt.JustHited (connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, zombie.transform), Helpers.NetViewID);
								}
							}
							else
							{
								scrpt.myAttacker = Helpers.GetShooter().name;
								scrpt.JustHited (connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, zombie.transform), Helpers.NetViewID);
							}
						}
					}
					else
					{
						if(connector.MyGuardCharConnector)
						{
							if(scrpt.connector != connector.MyGuardCharConnector)
							{
								connector.MyGuardCharConnector.ExecuteDeffend(scrpt.networkViewID);
								scrpt.myAttacker = Helpers.GetShooter().name;
								scrpt.JustHited (connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, zombie.transform), Helpers.NetViewID);
							}
						}
						else
						{
							scrpt.myAttacker = Helpers.GetShooter().name;
							scrpt.JustHited (connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, zombie.transform), Helpers.NetViewID);
						}
					}
					
					//1) NON AI UPDATE EXPLODE ANIMATION FOR EACH OTHER PLAYER
					connector.CallReceiveExplosionHit(goHitPoz);
				}
			}
		}
	}

	bool iAmOtherAndDead = false;
	/// <summary>
	/// Plays death and ends any action. iAmOtherAndDead keeps Update from feeding remote locomotion
	/// for 3.5 s.
	/// </summary>
	public void Die()
	{
		iAmOtherAndDead = true;
		ChangeAnimData("Death", true);
		
		IsInActionOff();
		
		Invoke("IAmOtherAndNotDead",3.5f);
	}
	
	void IAmOtherAndNotDead()
	{
		iAmOtherAndDead = false;
	}
	
	/// <summary>
	/// Turns toward Player around the vertical axis only, easing at Time.deltaTime * damping per
	/// frame. With damping 10 at 60 fps that is about 0.17 of the remaining angle each frame.
	/// </summary>
	void LookAt()
	{
		Vector3 rotationVector = Player.position - transform.position;
		
		if(rotationVector != Vector3.zero)  // avoids "Look rotation viewing vector is zero" warning
		{
			Vector3 tmp = Quaternion.LookRotation(rotationVector).eulerAngles;
			tmp.x = 0;
			tmp.z = 0;
			
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(tmp), Time.deltaTime * damping);
		}
	}
	
	/// <summary>
	/// Sends the agent to destinationPoint, not to Player directly, and turns move on. Update has
	/// already called ReturnToRunOthers this frame, so the call here returns early.
	/// </summary>
	void Chase()
	{	
		ReturnToRunOthers();
		
		if(inAnimation){
			inAnimation = false;
		}
		
		agent.SetDestination(destinationPoint);
		
		MoveONOFF(true);

		
	}
	/// <summary>
	/// AI attack, limited by canShoot and the attackTime cooldown. It stops the move animation and
	/// then acts by weapon type. Hand and Knife need melee range. Staff needs under 40 units and
	/// Egg under 15. Sniper, Pistol and unlisted types shoot with ShootAI. Staff and Dynamite use
	/// the longer elemental repeat time.
	/// </summary>
	public void Attack()
	{	
		if( canShoot == true) {
			MoveONOFF(false);
			if(Time.time > attackTime)
			{
				
				inAnimation = true;

				switch (connector.GunSelected.Type)
				{
				case GunType.Hand:
					if(distancePlayer < attackFromMelee) {
						attackTime = Time.time + rangeAttackRepeatTime;
						// Only a non-AI character runs the melee raycast here. AI hand damage
						// comes through MakeDamageWithDamage.
						if(!connector.isAI)HitByMelee();	
					}
					break;
					// SNIPER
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
					if(distancePlayer < attackFromMelee) 
					{
						attackTime = Time.time + rangeAttackRepeatTime;
						
						connector.ShootOverNetwork();
						if(connector.swordCollider != null)
							connector.swordCollider.canTrigger = true;
						
						ChangeAnimData("jump", false);
						if(CanLightSaberAnimOn)
						{
							LightSaberAnimOn            =   true;
						}
						else
						{
							if(avatarReferencePosition == null)
								avatarReferencePosition = transform.Find("avatarReferencePosition");
							inAction                    =   true;
							posBeforeWallEnterOnLightsaber = transform.position;
						}
						
						// Unlike the player knife in Shoot, this does not clear
						// Constants.CAN_SHOOT.
						connector.PlayerMotor.enabled = false;
						CancelInvoke("ResetMecanimFire");
						int animID = connector.allAnimationsForLightsaber[UnityEngine.Random.Range(0, connector.allAnimationsForLightsaber.Length-1)];
						SetShootKnifeStateMachine(animID);
						ChangeAnimData("AnimationID", (float)animID);
					}
					break;
				case GunType.nestoNestoNesto:
					MecanimFire();
					break;
				case GunType.StaffShooting:
					if(distancePlayer < 40f)
					{
						MecanimFire();
						attackTime = Time.time + rangeElementalAttackRepeatTime;
						
						ParticleShoot();
					}
				break;
				case GunType.ThunderSword:
					// A Thunder Sword attack blocks the next for a random 0.25 to 1 s and 3 to 8 s,
					// until ShootControllerForTesla allows it again.
					if(canShootForTesla)
					{
						canShootForTesla = false;
						connector.ShootThunderSwordBot();
						float timer = UnityEngine.Random.Range(3.0f, 8.0f);
						float waitTimer = UnityEngine.Random.Range(0.25f, 1.0f);
						
						StartCoroutine(ShootControllerForTesla(timer, waitTimer));
					}
				break;
				case GunType.Dynamite:
					MecanimFire();
					attackTime = Time.time + rangeElementalAttackRepeatTime;
					ParticleShoot();
				break;
				case GunType.Egg:
					if(distancePlayer < 15f)
					{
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
	}
	
	/// <summary>
	/// AI hit-scan toward Player, limited to attackToDealDmg and ignoring layer 2. A body hit calls
	/// HitEnemy and a head collider calls HitEnemyHeadShot. Anything else in the way absorbs the
	/// shot.
	/// </summary>
	void ShootRay()
	{
		var layerMask = ~(1 << 2);
		
		Vector3 dir = Player.position - transform.position; 
		if(Physics.Raycast(transform.position, dir, out hit, attackToDealDmg, layerMask))
		{	
			if(hit.transform.tag == "Player" && hit.transform.gameObject!=gameObject)
			{
				

				HitEnemy();
			}
			else if(hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject!=gameObject)
			{
				
				HitEnemyHeadShot();
			}
		}
	}
	
	/// <summary>
	/// Damages the current Player, not the object that was hit, using the same team and guard rules
	/// as the melee path.
	/// </summary>
	public void HitEnemy()
	{
		if(Player!=null)
		{
			connector.ShootOverNetwork();
			
			HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
			
			
			if(!Constants.DEATHMACH)
			{
				if(HDscript.myTeam != hDamage.myTeam)
				{			
					if(connector.MyGuardCharConnector)
					{
						if(HDscript.connector != connector.MyGuardCharConnector)
						{
							connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
							
							HDscript.myAttacker = transform.name;
							HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
						}
					}
					else
					{
						HDscript.myAttacker = transform.name;
						HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
					}
				}
			}
			else
			{
				if(connector.MyGuardCharConnector)
				{
					if(HDscript.connector != connector.MyGuardCharConnector)
					{
						connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
						
						HDscript.myAttacker = transform.name;
						HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
					}
				}
				else
				{
					HDscript.myAttacker = transform.name;
					HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
				}
			}

				
		}	
		else{
			gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}

	/// <summary>
	/// Head-shot version of HitEnemy: sparkle, 1.3x damage truncated to int, and a notification
	/// naming this character.
	/// </summary>
	public void HitEnemyHeadShot()
	{
		if(Player!=null)
		{
			connector.StartSparcle();
			connector.ShootOverNetwork();
			connector.Invoke("StopSparcleEffect",0.15f);
			
			HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
			if(!Constants.DEATHMACH)
			{
				if(HDscript.myTeam != hDamage.myTeam)
				{
					if(connector.MyGuardCharConnector)
					{
						if(HDscript.connector != connector.MyGuardCharConnector)
						{
							connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
							HDscript.myAttacker = transform.name;
							HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
						}
					}
					else
					{
						HDscript.myAttacker = transform.name;	
						HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
					}
				}
			}
			else
			{
				if(connector.MyGuardCharConnector)
				{
					if(HDscript.connector != connector.MyGuardCharConnector)
					{
						connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
						HDscript.myAttacker = transform.name;
						HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
					}
				}
				else
				{
					HDscript.myAttacker = transform.name;	
					HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
				}
			}
			gManager.ChickNotification(transform.name +" accomplished head shot" , false, false, false);
		}
		else{
			gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}
	

	
	/// <summary>
	/// Each hit makes the AI faster and more persistent: moveSpeed +0.2 and chaseRange +4 per call.
	/// </summary>
	public void ApplyDamage()
	{
		moveSpeed += 0.2f;
		lookAtDistance = 25f;
		chaseRange += 4f;
	}
		
	/// <summary>
	/// Needs a legacy Animation component on this object. Clears the destroyed and inAnimation
	/// flags.
	/// </summary>
	public void ResetMe()
	{
		GetComponent<Animation>().Stop();
		destroyed = false;
		moveSpeed = 5;
        inAnimation = false;
	}
	
	public void Reset()
	{
		moveSpeed = 5;
        inAnimation = false;
	}
	
	/// <summary>
	/// Hits at once through the ray, then plays the fire animation and audio. inAnimation is
	/// cleared after rangeAttackRepeatTime.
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
	/// Deals melee damage only when the target is within attackFromMelee - 1.5 (1.5 units when
	/// attackFromMelee is 3). Any exception is logged, not thrown.
	/// </summary>
	public void MakeDamageWithDamage()
	{
		if(connector.isMine && !destroyed && Player != null)
		{
			try{
				float distance = Vector3.Distance(Player.transform.position, transform.position);
				if(distance <= (attackFromMelee-1.5f))
				{
					
					HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
					
					if(!Constants.DEATHMACH)
					{
						if(HDscript.myTeam != hDamage.myTeam)
						{
							if(connector.MyGuardCharConnector)
							{
								if(HDscript.connector != connector.MyGuardCharConnector)
								{
									connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
									HDscript.myAttacker = transform.name;
									HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
								}
							}
							else
							{
								HDscript.myAttacker = transform.name;
								HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
							}
						}
					}
					else
					{
						if(connector.MyGuardCharConnector)
						{
							if(HDscript.connector != connector.MyGuardCharConnector)
							{
								connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
								HDscript.myAttacker = transform.name;
								HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
							}
						}
						else
						{
							HDscript.myAttacker = transform.name;
							HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
						}
					}
				}
			}
			catch(Exception e)
			{
				Debug.Log("greska" + e.Message);
			}
		}
	}
	
	void AttackSound(bool melee)
	{
		if(melee)
		{
			// Range(0,4) yields 0 to 3, so one of the four zombie clips is picked. For weapon
			// audio the Length-1 maximum leaves out the last path.
			int rand = UnityEngine.Random.Range(0,4);
			switch(rand)
			{
			case 0:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
				break;
			case 1 :
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie2", typeof(AudioClip));
				break;
			case 2:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie3", typeof(AudioClip));
				break;
			case 3 :
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie4", typeof(AudioClip));
				break;
			default:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
				break;
			}
		}
		else
		{
			GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.GunSelected.PathToWeaponAudio[UnityEngine.Random.Range(0, connector.GunSelected.PathToWeaponAudio.Length-1)], typeof(AudioClip));
		}
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
	}
	
	/// <summary>
	/// Tunes the AI for Constants.DIFICULTY and the weapon type. Difficulty 1 covers every type.
	/// Difficulty 2 changes only Pistol and Shotgun. Any other difficulty or type keeps the current
	/// values. A sniper's chaseRange of 0 here is later replaced by Chase's 100.
	/// </summary>
	void SetParams()
	{
		
		switch(Constants.DIFICULTY)
		{
			case 1:
			switch(connector.animType)
			{
				case GunType.Pistol:
				chaseRange = 6;
				moveSpeed = 12;
				damping = 10;
				attackToDealDmg = 100f;
				attackFromMelee = 2;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1;
				lookAtDistance = 25;
				break;
				
				case GunType.Shotgun:
				case GunType.Rifle:
				case GunType.MachineGun:
				case GunType.GrenadeLauncher:
				chaseRange = 15f;
				moveSpeed = 12f;
				damping = 10f;
				attackToDealDmg = 50f;
				attackFromMelee = 2;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1;
				lookAtDistance = 25;
				break;
				
				case GunType.Sniper:
				chaseRange = 0;
				moveSpeed = 12;
				damping = 10;
				attackToDealDmg = 150f;
				attackFromMelee = 2;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1;
				lookAtDistance = 25;
				break;
				
				case GunType.Hand:
				case GunType.Knife:
				chaseRange = 2f;
				moveSpeed = 12;
				damping = 10;
				attackToDealDmg = 3f;
				attackFromMelee = 3;
				attackFromRange = 4f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f;
				rangeElementalAttackRepeatTime = 2.2f;
				lookAtDistance = 25;
				break;
				
				case GunType.StaffShooting:
				case GunType.Egg:
				chaseRange = 2f;
				moveSpeed = 12;
				damping = 10;
				attackToDealDmg = 3f;
				attackFromMelee = 7;
				attackFromRange = 2f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1f;
				rangeElementalAttackRepeatTime = 2.2f;
				lookAtDistance = 25;
				break;
				
				case GunType.Tesla:
				case GunType.ForceLightning:
				case GunType.ThunderSword:
				case GunType.nestoNesto:
				chaseRange = 2f;
				moveSpeed = 12;
				damping = 10;
				attackToDealDmg = 10f;
				attackFromMelee = 1;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1;
				lookAtDistance = 25;
				break;
				
				default:
				chaseRange = 15;
				moveSpeed = 12;
				damping = 10;
				attackToDealDmg = 100f;
				attackFromMelee = 2;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1;
				lookAtDistance = 25;
				break;
			}
		
			break;
		
		case 2:
			switch(connector.animType)
			{
			
			case GunType.Pistol:
				lookAtDistance = 25f;
				chaseRange = 8f;
				moveSpeed = 8f;
				damping = 6f;
				attackFromMelee = 2;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1;
				break;
			
			case GunType.Shotgun:
				lookAtDistance = 25f;
				chaseRange = 8.0f;
				moveSpeed = 8.0f;
				damping = 6.0f;
				attackFromMelee = 2;
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1;
				break;
			}
			
			break;
		}
		
	}
	
	public void SetShooter()
	{
		Player = Helpers.GetShooter().transform;
	}
	
	//Method for co-op
	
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
	/// Every 1.5 s, when not in the shop or paused and no aim is in progress, it asks GameManager
	/// for a sniper target and starts AIShootOnEnemy. It runs until stopped by name.
	/// </summary>
	IEnumerator ChangeSniperTarget()
	{
		while(true)
		{
			if(!gManager.inShop && !Constants.PAUSED && agent != null && !inRotation)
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
	/// Turns toward Player each frame. Once within 10 degrees it casts one ray from the FPS camera
	/// to the target's Teme child. The target is damaged only if the hit's parent is Player, and
	/// after the ray the aim ends whether or not it hit. A missing Player also ends it.
	/// </summary>
	IEnumerator AIShootOnEnemy()
	{
		while(inRotation)
		{
			if(Player != null)
			{
				LookAt();
				float angle = Vector3.Angle(Player.position - transform.position, transform.forward);
				if(angle < 10f)
				{
					var layerMask = ~(1 << 2);
					Vector3 camPos = connector.cameraFPS.transform.position;
					Ray ray = new Ray(camPos, Player.FindChild("Teme").position - camPos);
					Debug.DrawRay(camPos, (Player.position - camPos) * 50f, Color.blue);
					if(Physics.Raycast(ray, out hit, attackToDealDmg, layerMask))
					{
						if(hit.transform.parent == Player)
						{
							connector.StartSparcle();
							connector.ShootOverNetwork();
							connector.Invoke("StopSparcleEffect",0.15f);
							
							HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
							// One combined test covers both modes: any target in deathmatch,
							// otherwise only other teams.
							if(Constants.DEATHMACH || HDscript.myTeam != hDamage.myTeam)
							{
								if(connector.MyGuardCharConnector)
								{
									if(HDscript.connector != connector.MyGuardCharConnector)
									{
										connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
										HDscript.myAttacker = transform.name;
										HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
									}
								}
								else
								{
									HDscript.myAttacker = transform.name;
									HDscript.JustHited (connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), transform.GetComponent<NetworkView>().viewID.ToString());
								}
							}
						}
						inRotation = false;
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
	
	/// <summary>
	/// True while AIShootOnEnemy is aiming. ChangeSniperTarget starts no new aim while it is set.
	/// </summary>
	bool inRotation =  false;
	
	UnityEngine.Vector3 destinationPoint;
	
	bool destinationRun = false;
	
	/// <summary>
	/// Destination on a sphere of radius 2 around the target. The y offset is random as well.
	/// </summary>
	void SetRandomPositionNearEnemy()
	{
		if(Player)
		{			
			destinationPoint = UnityEngine.Random.onUnitSphere * 2 + Player.position;
			
			agent.SetDestination(destinationPoint);
		}
	}
	
	/// <summary>
	/// Non-snipers pick a point within chaseRange of themselves at their own height. A sniper walks
	/// to a target that is not sniper-tagged, otherwise holds still, fires and restarts the sniper
	/// search.
	/// </summary>
	void SetRandomPositionNearMe()
	{
		if(connector.animType != GunType.Sniper)
		{
			Vector2 circlePoint = UnityEngine.Random.insideUnitCircle * chaseRange + new Vector2(transform.position.x, transform.position.z);
			destinationPoint = new Vector3(circlePoint.x, transform.position.y, circlePoint.y);
			
			agent.SetDestination(destinationPoint);	
		}
		else
		{
			if(Player && (Player.tag != "sniper"))
			{			
				destinationPoint = Player.position;
				
				agent.SetDestination(destinationPoint);
				
			}
			else{
				
				destinationPoint = transform.position;
				agent.SetDestination(destinationPoint);	
				
				MecanimFire();
				
				StopCoroutine("ChangeSniperTarget");
				StartCoroutine("ChangeSniperTarget");
			}
		}
	}
	
	/// <summary>
	/// The loop body runs once: it looks for an enemy in front (same team filtered out unless
	/// deathmatch), switches to it if it is closer than the current target, waits 0.2 s and clears
	/// the flag.
	/// </summary>
	IEnumerator CheckIfPlayerInMyWay()
	{
		while(isEnemyInWay)
		{		
			GameObject go;
			if(Constants.DEATHMACH)
				go = gManager.GetMeEnemyInFront(connector.cameraFPS.gameObject);
			else
				go = gManager.GetMeEnemyInFrontTeam(connector.cameraFPS.gameObject, hDamage.myTeam);
			
			if(go != null && Vector3.Distance(this.transform.position, go.transform.position) < this.distancePlayer)
			{
				Player = go.transform;
			}
			
			yield return new WaitForSeconds(0.2f); 
			isEnemyInWay = false;
		}
	}

	/// <summary>
	/// Reaction of a locally owned AI to being hit. A non-sniper not in Shoot turns on the
	/// attacker. A sniper in Shoot only retargets. Otherwise the sniper swaps to weapons[1] and
	/// chases the attacker.
	/// </summary>
	public void ChangeWeaponWhenHit(string attackerNetViewID)
	{
		if(connector.isMine)
		{
			if(connector.animType != GunType.Sniper)
			{
				if(this.state != State.Shoot)
				{	
					Transform atkOnScene = gManager.GetPlayerFromNetViewID(attackerNetViewID);
					if(atkOnScene != null && atkOnScene != Player)
					{
						Player = atkOnScene;
				
						destinationPoint = Player.position;
						
						agent.SetDestination(destinationPoint);
					}
				}
			}
			else
			{
				Transform atkOnScene = gManager.GetPlayerFromNetViewID(attackerNetViewID);
				if(atkOnScene != null && atkOnScene != Player)
				{
					if(state == State.Shoot)
					{
						Player = atkOnScene;
					}
					else
					{
						SetStateMachine(MecanimStateMachine.changeWeapon);
						connector.ChangeWeapon(connector.weapons[1]);
					
						Player = atkOnScene;
						
						destinationPoint = Player.position;
					
						agent.SetDestination(destinationPoint);
						
						state = State.Chase;
						agent.Resume();
						isEnemyInWay = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// After a weapon change, knife or hand plays the reload animation. A Bomb without a weapon in
	/// hand refills its clip from reserve. AI characters are then re-tuned, and a sniper heads to
	/// the sniper position.
	/// </summary>
	public void ChangeWeaponReflection()
	{
		if(connector.weaponInHand != null)
		{
			if(connector.GunSelected.Type == GunType.Knife || connector.GunSelected.Type == GunType.Hand)
			{
				if(!connector.isAI)
				{	
					if(anim != null)
					{
						ReloadMecanimValues();
					}
				}
				else
				{
					ReloadMecanimValues();
				}
			}
		}
		else
		{
			switch(connector.GunSelected.Type)
			{				
			case GunType.Bomb:
				// Example: BulletsNow 1, BulletsMax 5 and a clip of 3 give num 6, so Now becomes 3
				// and Max 3. With num 2 both rounds go in the clip and Max becomes 0.
				int num = connector.GunSelected.BulletsNow + connector.GunSelected.BulletsMax;
				// The carried total is split into a full clip and the reserve.
				if(num > connector.GunSelected.BulletsInClip)
				{
					connector.GunSelected.BulletsNow = connector.GunSelected.BulletsInClip;
					connector.GunSelected.BulletsMax = num - connector.GunSelected.BulletsInClip;
				}
				else
				{
					connector.GunSelected.BulletsNow = num;
					connector.GunSelected.BulletsMax = 0;
				}
				ReloadMecanimValues();
				break;
				
				case GunType.Knife:
					ReloadMecanimValues();
				break;
				
			default:break;
			}
		}
		
		if(connector.isAI)
		{
			SetParams();
			
			if(connector.GunSelected.Type == GunType.Sniper)
			{
				Player = gManager.GetSniperPosition();
				destinationPoint = Player.position;
				agent.SetDestination(destinationPoint);
			}
		}
	}
	
	/// <summary>
	/// Respawns an AI. It unhides the avatar, restores health, rolls and equips a new weapons[2],
	/// picks a target unless it is a sniper, walks toward the target and returns to Chase when
	/// owned locally.
	/// </summary>
	public void RespawnPlayer()
	{
		connector.avatarCustomSkin.UnHideAvatar();
		

		GameObject handEgg = connector.CheckHand(connector.GunSelected.NameStatic);
		if(handEgg != null)
		{
			handEgg.SetActive(true);
		}
		
		isEnemyInWay = false;
		
		hDamage.SetMaxHealth();
		
		Player = null;	
		
		connector.weapons[2] = GunDefinition.ShooseAIWepon(connector.Character.weapons);
		
		SetStateMachine(MecanimStateMachine.changeWeapon);
		connector.ChangeWeapon(connector.weapons[2]);
		
		Player = null;
		
		if(connector.animType != GunType.Sniper)
		{
			Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
		
		if(Player != null)
		{
			destinationPoint = Player.position;
			agent.enabled = true;
			agent.SetDestination(destinationPoint);
		}
		
		if(connector.isMine)
		{
			this.state = State.Chase;
			agent.Resume();
		}
		
		destroyed = false;
		
		canShoot = true;
	}
	
	/// <summary>
	/// Death handling: hides the avatar, marks destroyed, halts the agent and stops the sniper
	/// search, then teleports to the spawn point that GameManager picks. In deathmatch the team
	/// argument is a random 1 or 2. Respawn is scheduled only while there are fewer than 7 network
	/// connections.
	/// </summary>
	public void MovePlayerToStartingPos()
	{
		connector.avatarCustomSkin.HideAvatar();

		GameObject handEgg = connector.CheckHand(connector.GunSelected.NameStatic);
		if(handEgg != null)
		{
			handEgg.SetActive(false);
		}
		
		destroyed = true;
				
		destinationPoint = transform.position;
		
		agent.SetDestination(destinationPoint);
		
		inRotation = false;
		StopCoroutine("ChangeSniperTarget");
		if(!Constants.DEATHMACH)
		{		
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
		}
		else
		{
			int i = UnityEngine.Random.Range(1, 3);
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, i);
		}
		
		if(Network.connections.Length < 7)
		{
			Invoke("RespawnPlayer", 1.5f);
			ChangeAnimData("Death", false);
		}
	}
	//Method for co-op ENDS HERE
	
	public void MovePlayerToStartingPosLightSaber()
	{
		connector.avatarCustomSkin.HideAvatar();

		GameObject handEgg = connector.CheckHand(connector.GunSelected.NameStatic);
		if(handEgg != null)
		{
			handEgg.SetActive(false);
		}
		
		destroyed = true;
				
		inRotation = false;
		StopCoroutine("ChangeSniperTarget");
		if(!Constants.DEATHMACH)
		{		
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
		}
		else
		{
			int i = UnityEngine.Random.Range(1, 3);
			transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, i);
		}
		
		Invoke("RespawnPlayerLightsaber", 0.1f);
	}
	
	/// <summary>
	/// Respawn for lightsaber mode. It keeps the current weapon, clears Death and pulses
	/// ChangeWeapon. A local human in switchable camera mode is returned to first person.
	/// </summary>
	public void RespawnPlayerLightsaber()
	{
		connector.avatarCustomSkin.UnHideAvatar();
		
		GameObject handEgg = connector.CheckHand(connector.GunSelected.NameStatic);
		if(handEgg != null)
		{
			handEgg.SetActive(true);
		}
		
		isEnemyInWay = false;
		hDamage.SetMaxHealth();
		
		Player = null;	
		
		Player = null;
		
		if(connector.animType != GunType.Sniper)
		{
			Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}

		destroyed = false;
		
		ChangeAnimData("Death", false);
		ChangeAnimData("ChangeWeapon", true);
		StopCoroutine("ChandeWeaponAnimDelay");
		StartCoroutine("ChandeWeaponAnimDelay");
		
		if(Constants.TPS_CAMERA_CHANGEABLE && connector.isMine && !connector.isAI)
		{
			Constants.TPS_CAMERA = false;
			gManager.ToggleCamera();
		}
	}
	
	/// <summary>
	/// Takes a newly arrived enemy only when there is no target yet.
	/// </summary>
	public void EnemyJoined(Transform enemy)
	{
		if(Player == null)
		{
			Player = enemy;
		}
	}
	
	/// <summary>
	/// Replaces the target only when the enemy who left was the current target.
	/// </summary>
	public void EnemyLeaved(Transform enemy)
	{
		if(Player == enemy)
		{
			Player = gManager.GetEnemyForMeExclude(this.transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}
	
	/// <summary>
	/// Broadcast for every death. It retargets if the victim was the current target and posts a
	/// suicide or kill message. If this character died it plays Death, and an AI stops moving and
	/// attacking until RespawnPlayer.
	/// </summary>
	public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId)
	{
		// Set target to another player when the current one is destroyed
		if(gManager.GetPlayerFromNetViewID(netviewId) == Player)
		{	
			Player = gManager.GetEnemyForMeExclude(Player, connector.MyGuardCharConnector, hDamage.myTeam);
			
			isEnemyInWay = false;
		}
		
		// Print kill message
		if(destroyedPlayer == attacker && netviewId == attackersViewId)
			gManager.GlobalNotification(destroyedPlayer + " suicide" , true);
		
		else
			gManager.GlobalNotification(attacker + " killed " + destroyedPlayer, true);
		
		
		if(netviewId == connector.networkPlayerID)
		{
			ChangeAnimData("Death", true);
			if(connector.isAI)
			{
				agent.Stop();
				player = null;
				canShoot = false;
			}
		}
	}
	
	/// <summary>
	/// Duplicates the UI camera and splits the screen between the two copies, left half and right
	/// half.
	/// </summary>
	void CreateVRCamera()
	{
		Camera vrCamCopy    =   gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();
        GameObject tmpCam   =   GameObject.Instantiate(vrCamCopy.gameObject) as GameObject;
        tmpCam.transform.parent = vrCamCopy.transform.parent;
        tmpCam.transform.position = vrCamCopy.gameObject.transform.position;
        Camera cam2 = tmpCam.GetComponent<Camera>();
        cam2.CopyFrom(vrCamCopy);
       
        vrCamCopy.rect =   new Rect(0, 0, 0.5f, 1);
        cam2.rect =    new Rect(0.5f, 0, 1, 1);
	}
	
	/// <summary>
	/// Creates the VR camera now, or waits frame by frame until the HUD parent becomes active.
	/// </summary>
	IEnumerator NewVRCam()
	{
		GameObject hudChild =   gManager.pnlHud.transform.parent.gameObject;
		
		if(hudChild.activeInHierarchy)
		{
			CreateVRCamera();   
		}
		else
		{
			while(!hudChild.activeInHierarchy)
				yield return new WaitForEndOfFrame();
			
			CreateVRCamera();   
		}
	}
	
	/// <summary>
	/// Main entry point once the avatar exists: binds its Animator and connector, then runs
	/// Initialize.
	/// </summary>
	public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
	{
		anim = goAvatar.GetComponent<Animator>();
		initialized = true;
		connector = con;
		Initialize();
	}
	
	/// <summary>
	/// Rebinds the Animator to the avatar that has just become active. Lightsaber lunges are
	/// allowed only in third person.
	/// </summary>
	public void ToggleTPSCamera(GameObject goAvatar)
	{
		anim = goAvatar.GetComponent<Animator>();
		
        if(Constants.TPS_CAMERA)
            CanLightSaberAnimOn =   true;
        else
            CanLightSaberAnimOn =   false;
    }
	
	/// <summary>
	/// Stores the length of the Reload clip in reloadDuration and logs every clip's name and
	/// length.
	/// </summary>
	private void SetAnimDurations()
    {
        AnimatorClipInfo[]  animationInfoNext       =   anim.GetNextAnimatorClipInfo(1);
        AnimatorStateInfo   animationInfoCurrent    =   anim.GetCurrentAnimatorStateInfo(1);
            
        AnimationClip[] clips = anim.runtimeAnimatorController.animationClips;
        
        foreach(AnimationClip clip in clips)
        {
            if(clip.name == "Reload")
                reloadDuration  =   clip.length;
                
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
		StartCoroutine("NewVRCam");
	}
	
	public Transform GetPlayer()
	{
		return Player;
	}
	
	public void StopMonster()
	{
		this.enabled = false;
	}
	
	/// <summary>
	/// Keeps canShootForTesla false for waitTimer + timer seconds in total (3.25 to 9 s from
	/// Attack), then sets it to true.
	/// </summary>
	IEnumerator ShootControllerForTesla(float timer, float waitTimer)
	{
		yield return new WaitForSeconds(waitTimer);
		canShootForTesla = false;
		yield return new WaitForSeconds(timer);
		canShootForTesla = true;
	}
	
	/// <summary>
	/// true stops the component and its agent when the game finishes, and false restarts it. Only a
	/// locally owned AI gets its agent back. The this != null test uses Unity's check for a
	/// destroyed component.
	/// </summary>
	void StartStopMe(bool StopOrStart)
	{
		if(StopOrStart)
		{
			if(this != null)
			{
				this.enabled = false;
				if(agent.enabled == true)
				{
					agent.Stop();
					agent.enabled = false;
				}
			}
		}
		else
		{
			if(this != null)
			{
				this.enabled = true;
				if(connector.isMine && connector.isAI)
				{
					agent.enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Goes through the int ChangeAnimData, so the new state is also forwarded through
	/// connector.ChangeAnimStateData.
	/// </summary>
	public void SetStateMachine(MecanimStateMachine state)
	{
		myStateMachine = state;
		ChangeAnimData("MecanimStateMachine", (int)myStateMachine);
	}
	
	/// <summary>
	/// Sets shoot on the animator directly. Instead of forwarding the state, it sends the chosen
	/// clip index through connector.ChangeAnimStateKnifeShootData.
	/// </summary>
	public void SetShootKnifeStateMachine(int animName)
	{
		myStateMachine = MecanimStateMachine.shoot;
		anim.SetInteger("MecanimStateMachine", (int)myStateMachine);
		connector.ChangeAnimStateKnifeShootData(animName);
	}
	
	//Get StateMachine
	public MecanimStateMachine GetStateMachine()
	{
		return myStateMachine;
	}
	
	/// <summary>
	/// Jump requests are ignored during a lightsaber lunge.
	/// </summary>
	public void Jump(bool jump)
	{
		if(!LightSaberAnimOn)
		{
			ChangeAnimData("jump", jump);
		}
	}
	
	/// <summary>
	/// An ID outside 1 to 2 (including the default -1) is replaced by a random 1 or 2. The agent
	/// stops and layer 1 is cleared. Update then skips all processing while Dance is true.
	/// </summary>
	public void StartDance(int danceID = -1)
	{
		if(danceID < 1 || danceID > 2)
		{
			danceID = UnityEngine.Random.Range(1, 3);				//1 && 2
		}
		
		agent.Stop();
		ChangeAnimData("Dance", true);
		ChangeAnimData("DanceID", danceID);
		
		anim.SetLayerWeight(1, 0.0f);
	}
	
	public void StopDance()
	{
		ChangeAnimData("Dance", false);
		ChangeAnimData("DanceID", -1);
		
		anim.SetLayerWeight(1, 0.0f);
	}
	
	private bool IsDancing()
	{
		if(anim == null)
			return false;
		return anim.GetBool("Dance");
	}
	
	/// <summary>
	/// The integer values 0 to 5 are what the MecanimStateMachine animator parameter carries.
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
	/// AI behaviour state. Wait does nothing until a delayed weapon change moves it to Shoot.
	/// </summary>
	private enum State
	{
		Chase,
		Shoot,
		Wait
	}
	
	/// <summary>
	/// Same order as the TakeCover values set in ChangeCornerState.
	/// </summary>
	private enum cover
	{
		none,
		rightCorner,
		leftCorner
	}
}
