/*
 * Drives one character's Mecanim animator and, when that character is a locally owned AI, a
 * NavMeshAgent combat brain that chases enemies, shoots at them and follows a guarded target. A
 * CharConnector passes itself in through StartFromCharConnector or SetAnimsOnAvatar, and
 * Initialize then subscribes to game manager events and picks the starting State. Each frame
 * Update animates locomotion for human and remote characters and, for a local AI, runs a Chase,
 * Shoot, Wait and Follow state machine built around the current enemy in Player and the
 * guardingTarget. Attacks go through Attack, Shoot, ParticleShoot and the hit methods, which apply
 * damage through HealthAndDamage with team and guard checks. Weapon changes and reloads set
 * animator flags that timed coroutines clear again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds per-character animation and AI state. Most methods assume that Initialize has already set
/// connector, gManager and hDamage, and that the AI paths also have a NavMeshAgent in agent.
/// </summary>
public class GuardMecanim : MonoBehaviour, IAnimConnector
{
    private CharConnector connector;

    /// <summary>
    /// Distance of the latest melee ray hit in HitByMelee, compared against maxDistance before any
    /// damage is dealt.
    /// </summary>
    private float distance;
    /// <summary>
    /// Second reach limit for HitByMelee. A ray hit counts only when it is nearer than this value,
    /// so the real reach is the smaller of this and attackToDealDmg.
    /// </summary>
    private float maxDistance = 2f;
    private bool jumping = false;

    /// <summary>
    /// Pool resolved in Start. ParticleShoot draws every thrown projectile from it.
    /// </summary>
    private BombPool allBombs;

    /// <summary>
    /// Current AI mode read by the switch in Update. It is written by Initialize,
    /// SetMyGuardingTarget, the Chase and Shoot branches, the delayed weapon-change callbacks and
    /// the hit handlers.
    /// </summary>
    private GuardMecanim.State state;
    private GuardMecanim.CharacterState _characterState = CharacterState.Idle;
    public bool rotateHead = false;
    [HideInInspector]
    public Animator anim;
    /// <summary>
    /// Local offset that ReturnToRunOthers writes back onto the avatar every frame, keeping the
    /// avatar pinned under the character root.
    /// </summary>
    private Vector3 defaultPosition = new Vector3(0f, -0.75f, 0f);
    private AnimatorStateInfo currentBaseState;
    private AnimatorStateInfo type1Layer;
    private float animSpeed = 1.5f;
    private int jumpHash = Animator.StringToHash("Jump");
    private int runStateHash = Animator.StringToHash("Base Layer.Run");
    private int shootType1StateHash = Animator.StringToHash("UpperBody.Fire");    

    public SkinnedMeshRenderer[] avatarMeshes;
    private GameManager gManager;
    public GameObject weaponGameObject;
    private GameObject rocketPrefab;
    /// <summary>
    /// Grenade launcher projectile pool. Shoot fills it with ten entries the first time it fires a
    /// GrenadeLauncher while the array is empty.
    /// </summary>
    public GameObject[] rocket;
    private Transform roketTransform;
    /// <summary>
    /// Set by Die and cleared 3.5 seconds later by IAmOtherAndNotDead. While it is true, Update
    /// skips locomotion for a remote human character.
    /// </summary>
    public bool iAmOtherAndDead = false;
    /// <summary>
    /// Guards CheckIfPlayerInMyWay. Update starts that coroutine only while this flag is false, and
    /// the coroutine clears the flag again after one pass.
    /// </summary>
    private bool isEnemyInWay = false;
    /// <summary>
    /// Cleared when Attack fires the thunder sword and set again at the end of
    /// ShootControllerForTesla, so at most one thunder sword shot is pending at a time.
    /// </summary>
    private bool canShootForTesla = true;

    /// <summary>
    /// True while AIShootOnEnemy is turning toward and firing at a sniper target.
    /// ChangeSniperTarget picks no new target until this flag clears.
    /// </summary>
    private bool inRotation = false;

    private bool destinationRun = false;

    /// <summary>
    /// Where the NavMeshAgent is sent. Chase reapplies it each frame, and several branches compare
    /// the distance to it against 1.2 units to decide when to pick a fresh point.
    /// </summary>
    private Vector3 destinationPoint;
    /// <summary>
    /// True from MovePlayerToStartingPos until RespawnPlayer runs. It blocks chasing and attacking
    /// in Update and blocks damage in MakeDamageWithDamage.
    /// </summary>
    public bool destroyed = false;
    private GameObject bulletPrefab;
    private GameObject bulletSpawn;

    private HealthAndDamage hDamage;
    private CharacterMotorCS charMotor;
    private NavMeshAgent agent;
    private RaycastHit hit;
    /// <summary>
    /// Current enemy that the AI looks at, chases and damages. While it is null, Update runs only
    /// the follow behaviour.
    /// </summary>
    public Transform player;
    
    private bool inAnimation = false;    
    /// <summary>
    /// Position from the previous frame. ReturnToRunOthers uses it to measure how far the character
    /// moved.
    /// </summary>
    private Vector3 oldPos = Vector3.zero;
    private Vector3 lastPos = Vector3.zero;
    private Vector3 moveDirection = Vector3.zero;

    public Transform guardingTarget;

    private int locationCounter = 0;
    /// <summary>
    /// Distance to the current enemy, or to the guarded target inside the Follow branches. Update
    /// refreshes it, and Attack and the repositioning helpers read it.
    /// </summary>
    public float distancePlayer = 0.0f;

    public Transform Player
    {
        get { return player; }
        set { player = value; }
    }

    /// <summary>
    /// Setting a target links both sides. The target's CharConnector receives this guard's
    /// connector through SetMyGuard, and this connector stores the target's connector as
    /// MyGuardCharConnector. Assigning null only clears the field and leaves any earlier links in
    /// place.
    /// </summary>
    public Transform GuardingTarget
    {
        get { return guardingTarget; }
        set
        {
            guardingTarget = value;
            if (!guardingTarget)
            {
                return;
            }
            guardingTarget.GetComponent<CharConnector>().SetMyGuard(this.connector);
            connector.MyGuardCharConnector = guardingTarget.GetComponent<CharConnector>();
        }
    }


    /// <summary>
    /// Time.time after which Attack may fire again. Initialize seeds it with Time.deltaTime so the
    /// first attack is not delayed.
    /// </summary>
    private float attackTime = 0.0f;
    private float lookAtDistance = 25.0f;
    /// <summary>
    /// Distance band used for random repositioning and for the switch from Chase to Shoot.
    /// SetParams retunes it per weapon and difficulty, and the Chase state raises it to 100
    /// whenever an enemy is set.
    /// </summary>
    private float chaseRange = 8.0f;
    private float moveSpeed = 8.0f;
    private float damping = 2.0f;
    private float attackFromMeleeDistance = 2.0f;
    private float attackFromRangeDistance = 11.0f;
    /// <summary>
    /// Cooldown that Attack uses for weapon types without a case of their own.
    /// </summary>
    private float meleeAttackRepeatTimeMin = 0.8f;
    private float meleeAttackRepeatTimeMax = 1.1f;
    /// <summary>
    /// Cooldown after sniper, pistol, knife and egg attacks. ShootAI also waits this long before
    /// clearing inAnimation.
    /// </summary>
    private float rangeAttackRepeatTime = 1.0f;
    /// <summary>
    /// Longer cooldown applied after staff and dynamite attacks.
    /// </summary>
    private float rangeElementalAttackRepeatTime = 2.2f;
    /// <summary>
    /// Ray length for ShootRay, HitByMelee and AIShootOnEnemy. SetParams sets it per weapon; on
    /// difficulty 1, for example, it is 50 for rifles, 100 for snipers and 10 for the knife.
    /// </summary>
    public float attackToDealDmg = 3.0f;


    /// <summary>
    /// Scratch distance from the guard to destinationPoint, compared against 1.2 to tell when a
    /// point has been reached.
    /// </summary>
    private float distanceToDestination = 0f;

    void Start()
    {
        // Resolved once here; ParticleShoot assumes the pool was found.
        allBombs = FindObjectOfType<BombPool>();
    }

    void AnimationEvent(AnimEnum animEnum)
    {
        switch (animEnum)
        {
            case AnimEnum.Shoot:
                break;
            case AnimEnum.Reload:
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
    /// Set by both entry points. Update does nothing until it is true.
    /// </summary>
    bool initialized = false;

    /// <summary>
    /// Entry point for a connector whose animator is already set up. Unlike SetAnimsOnAvatar, it
    /// does not assign anim, so anim has to be set before Update runs.
    /// </summary>
    public void StartFromCharConnector(CharConnector cCon)
    {
        initialized = true;
        connector = cCon;
        Initialize();
    }

    /// <summary>
    /// Takes gManager and hDamage from the connector, so the connector must be set up before this
    /// runs. It subscribes to game events and turns off the NavMeshAgent for remote AIs and,
    /// outside single player, for human characters. It also picks the starting State.
    /// </summary>
    private void Initialize()
    {
        if (connector == null)
        {
            connector = transform.GetComponent<CharConnector>();
        }

        agent = transform.GetComponent<NavMeshAgent>();

        this.gManager = connector.gManager;
        this.hDamage = connector.hDamage;

        // Subscribing first catches a finish that happens later, and the immediate call below
        // covers a game that is already over.
        gManager.onGameIsFinished += StartStopMe;
        if (gManager.IsGameFinished)
        {
            this.StartStopMe(true);
        }

        if (!connector.isAI)
        {
            // Only human characters receive fire-button release events through ShootOver.
            gManager.shootEnabled += ShootOver;
            if (!Constants.IS_SINGLE_PLAYER)
            {            
                agent.enabled = false;
            }

            if (connector.isMine)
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

            // A remote copy of an AI waits with its agent off. Its movement is still animated from
            // position changes by ReturnToRunOthers.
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

            // Owning AIs start in Chase, but SetMyGuardingTarget below moves them to Follow when
            // it finds a guarded target.
            if (connector.isMine)
            {
                state = State.Chase;
            }

        }

        if (connector.isAI)
        {
            // A tiny value, so the first Time.time > attackTime check in Attack passes at once.
            attackTime = Time.deltaTime;
            SetParams();

            // Keeps Player filled as enemies join and replaces it when the current enemy
            // disconnects.
            gManager.enemyArrived += EnemyJoined;
            gManager.enemyDisconnected += EnemyLeaved;
            SetMyGuardingTarget();

        }

    }

    /// <summary>
    /// Falls back to the object Unity returns for the Player tag when no target was assigned. With
    /// a target the AI follows it; otherwise it waits.
    /// </summary>
    public void SetMyGuardingTarget()
    {
        if (!GuardingTarget)
        {
            GuardingTarget = GameObject.FindGameObjectWithTag("Player").transform;
        }

        if (GuardingTarget)
        {
            state = State.Follow;
        }
        else
        {
            state = State.Wait;
        }
    }

    /// <summary>
    /// Fires the selected weapon for this character. MecanimFire first raises the upper-body fire
    /// layer, then the branch for connector.animType adds network, audio and effect calls. This
    /// switch uses animType, while Attack switches on GunSelected.Type.
    /// </summary>
    public void Shoot()
    {
        MecanimFire();

        switch (connector.animType)
        {
            case GunType.Pistol:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                // StopSparcleEffect shuts the muzzle spark off 0.15 s later.
                Invoke("StopSparcleEffect",0.15f);
                // The weapon's own legacy Shoot clip plays only when that clip exists.
                if (connector.animWeapon.GetClip("Shoot") != null)
                {
                    connector.animWeapon.Play("Shoot");                
                }
                Debug.Log("Pucam iz blastera");
                break;

            case GunType.Shotgun:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                Invoke("StopSparcleEffect", 0.15f);
                break;

            case GunType.Rifle:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                Invoke("StopSparcleEffect", 0.15f);
                break;

            case GunType.Sniper:
                connector.ShootOverNetwork();

                connector.WeaponAudio.StartShooting();
                anim.SetBool("fire", true);

                // The spark shows only when the game manager reports that the sniper view does not
                // cover it.
                if (!gManager.IsSniperVisibleForSparkle())
                {
                    connector.StartSparcle();
                    Invoke("StopSparcleEffect", 0.15f);
                }

                // These two named rifles hide the sniper view after each shot; every other sniper
                // gun calls CallCanShootFromCharacter instead.
                if (connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX")
                {
                    gManager.HideSniper();
                }
                else
                {
                    gManager.CallCanShootFromCharacter();
                }
                break;

            // Only the animation starts here. The throw itself happens later in BombShoot.
            case GunType.Bomb:
                anim.SetBool("fire", true);
                break;

            case GunType.MachineGun:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                Invoke("StopSparcleEffect", 0.15f);
                break;

            case GunType.GrenadeLauncher:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                // Builds the grenade pool once. It holds ten inactive copies of Grenade_AMO, each
                // parented under a new empty object and told which connector fired it.
                if (rocket.Length == 0)
                {
                    GameObject rocketPack = new GameObject();
                    if (rocketPrefab == null)
                    {
                        rocketPrefab = (GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
                    }
                    // The spawn point is the vrh transform on the WeaponPos of the
                    // Grenade_Launcher child under the FPS weapon holder.
                    roketTransform = connector.weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;

                    rocket = new GameObject[10];

                    for (int i = 0; i < 10; i++)
                    {
                        rocket[i] = (GameObject)Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);
                        rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
                        rocket[i].transform.parent = rocketPack.transform;
                        rocket[i].SetActive(false);
                        rocket[i].name = "Grenade_AMO";
                    }
                }



                // Linear scan for the first inactive grenade. If grenades 0 and 1 are active and 2
                // is not, howMuch stops at 2. If all ten are active, the check at index 9 sets
                // howMuch to -1 and nothing is fired.
                int howMuch = -1;
                bool found = false;
                do
                {
                    howMuch = howMuch + 1;
                    if (!rocket[howMuch].activeInHierarchy)
                    {
                        found = true;
                    }
                    if (howMuch == 9)
                    {
                        if (!found)
                        {
                            found = true;
                            howMuch = -1;
                        }
                    }
                } while (!found);
                if (howMuch >= 0)
                {
                    rocket[howMuch].transform.position = roketTransform.position;
                    rocket[howMuch].transform.rotation = roketTransform.rotation;
                    rocket[howMuch].SetActive(true);
                    // Velocity is cleared before the push so a reused grenade carries no momentum
                    // from its last flight. The forward force is 1000.
                    rocket[howMuch].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    rocket[howMuch].GetComponent<Rigidbody>().AddForce((roketTransform.forward) * 1000);
                }
                gManager.AutomaticShootFromCharacter();
                break;

            case GunType.Knife:
                // Setting relaxState to false holds the swing pose. ResetHitAnimCoroutine clears
                // the fire layer after one second.
                anim.SetBool("relaxState", false);
                connector.ShootOverNetwork();
                StartCoroutine(ResetHitAnimCoroutine(1.0f));
                break;

            case GunType.Tesla:
                connector.ShootTesla();
                break;

            case GunType.ForceLightning:
                connector.ShootLightning();
                break;

            case GunType.StaffShooting:
                connector.ShootOverNetwork();
                anim.SetBool("fire", true);
                break;

            case GunType.ThunderSword:
                connector.ShootThunderSword();
                break;

            case GunType.Dynamite:
                anim.SetBool("fire", true);
                connector.WeaponAudio.StartShooting();
                break;

            case GunType.Egg:
                anim.SetBool("fire", true);
                connector.WeaponAudio.StartShooting();
                break;

            default:
                break;
        }

    }

    /// <summary>
    /// Throws a copy of the bomb held at connector.bulletSpawn and hides the held one. EndShoot
    /// shows the held bomb again while bullets remain.
    /// </summary>
    public void BombShoot()
    {
        GameObject bomb = (GameObject)Instantiate(connector.bulletSpawn, connector.bulletSpawn.transform.position, connector.bulletSpawn.transform.rotation);
        // Moves the copy's vrh object to layer 0, Unity's Default layer.
        bomb.GetComponent<WeaponPos>().vrh.gameObject.layer = 0;
        connector.bulletSpawn.SetActive(false);
        // Instantiate appends the seven-character suffix (Clone) to the name; removing it leaves
        // the copy with the plain prefab name.
        bomb.name = bomb.name.Remove(bomb.name.Length - 7);
        bomb.SetActive(true);

        bomb.GetComponent<WeaponBehaviour>().enabled = true;
        bomb.GetComponent<WeaponBehaviour>().SetAnimController(connector);
        // The copy gets a fresh Rigidbody, zero velocity and a forward force of 900.
        bomb.AddComponent<Rigidbody>();
        bomb.GetComponent<Rigidbody>().velocity = Vector3.zero;
        bomb.GetComponent<Rigidbody>().AddForce(bomb.transform.forward * 900);
        gManager.CallCanShootFromCharacter();

    }

    /// <summary>
    /// Launches a pooled projectile from BombPool toward a target point. The local shooter aims
    /// through a camera: the screen centre in first person, or the accuracy spot through the
    /// Camera_TPS child in third person. Any other caller aims at player.position and uses its own
    /// rotation.
    /// </summary>
    public void ParticleShoot()
    {
        Ray rayShooting;
        RaycastHit hitShooting;
        // Inverting bit 2 selects every layer except layer 2, Unity's built-in Ignore Raycast
        // layer.
        int layerMaskP = 1 << 2;
        layerMaskP = ~layerMaskP;
        bool enemyShooting = false;
        Vector3 myRotation = Vector3.zero;
        Vector3 endPosition = Vector3.zero;

        if (this.gameObject == Helpers.GetShooter())
        {
            if (Constants.TPS_CAMERA == false)
            {
                GameObject cameraFPSGO = Helpers.GetMainCameraGO();
                rayShooting = cameraFPSGO.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));
            }
            else
            {
                GameObject cameraFPSGO = Helpers.GetMainCameraGO();
                Camera tpsCam = cameraFPSGO.transform.Find("Camera_TPS").GetComponent<Camera>();
                rayShooting = tpsCam.ScreenPointToRay(gManager.GetSpotByAccuracy());
            }

        }
        else
        {
            rayShooting = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
            enemyShooting = true;
        }

        if (!enemyShooting)
        {
            if (Physics.Raycast(rayShooting, out hitShooting, 1000f, layerMaskP))
            {
                // Untagged and Elemental Bullet hits leave endPosition at Vector3.zero, which is
                // then what GetBomb receives.
                if (hitShooting.transform.tag != "Untagged" && hitShooting.transform.tag != "Elemental Bullet")
                {
                    endPosition = hitShooting.point;
                }
            }
            myRotation = Helpers.GetMainCameraGO().transform.eulerAngles;
        }
        else
        {
            endPosition = player.position;
            myRotation = transform.eulerAngles;
        }

        // The shooter's network view id is passed to GetBomb along with the shot.
        string netID = this.GetComponent<NetworkView>().viewID.ToString();

        // When an egg is selected, the held egg is repainted with the current skin index before
        // and after the pool call, so the hand and the thrown copy show the same skin.
        GameObject egg = connector.CheckHand(connector.GunSelected.NameStatic);
        if ((egg != null) && (connector.GunSelected.NameStatic == "Egg"))
        {
            egg.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }

        GameObject goBomb = allBombs.GetBomb(allBombs.GetThrowableID(connector.GunSelected.ID), connector.bulletSpawn.transform.position, myRotation, endPosition, netID, EggRandomSkinIndex);

        if ((egg != null) && (connector.GunSelected.NameStatic == "Egg"))
        {
            egg.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }

        if (goBomb != null)
        {
            WeaponBehaviour wbBomb = goBomb.GetComponent<WeaponBehaviour>();
            allBombs.SetupAndShootLocal(goBomb, (int)wbBomb.weaponType, EggRandomSkinIndex, connector);

            // Only projectiles whose force flag is false get the local environment setup.
            if (!wbBomb.force)
            {
                wbBomb.SetEnviroLocal(connector.isMine);
            }
        }
        connector.WeaponAudio.StartShooting();

        if ((egg != null) && (connector.GunSelected.NameStatic == "Egg"))
        {
            // Integer Random.Range excludes its upper bound, so the new index stays below Count
            // when the list is not empty. The held egg then shows the skin that the next throw
            // will use.
            EggRandomSkinIndex = UnityEngine.Random.Range(0, gManager.allMaterialForEggs.Count);
            egg.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
    }

    /// <summary>
    /// Melee hit test along the main camera's accuracy ray. A hit must fall within both
    /// attackToDealDmg, the ray length, and maxDistance; with the defaults of 3 and 2, the reach is
    /// 2 units. Enemy-tagged targets are sent GetDamaged by message, Player-tagged bodies take full
    /// damage, and TemeColider head colliders take 1.3 times the damage.
    /// </summary>
    public void HitByMelee()
    {
        RaycastHit hitShoot;
        Ray ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
        if (Physics.Raycast(ray, out hitShoot, attackToDealDmg))
        {
            if (hitShoot.transform.tag == "Enemy")
            {
                distance = hitShoot.distance;
                if (distance < maxDistance)
                {
                    hitShoot.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                }

            }

            else if (hitShoot.transform.tag == "Player")
            {
                // Skips its own collider.
                if (hitShoot.transform.gameObject != this.gameObject)
                {
                    distance = hitShoot.distance;


                    if (distance < maxDistance)
                    {
                        HealthAndDamage hd = hitShoot.transform.GetComponent<HealthAndDamage>();
                        // Outside deathmatch, only members of a different team can be hit; in
                        // deathmatch anyone can.
                        if (!Constants.DEATHMACH)
                        {
                            if (hd.myTeam != hDamage.myTeam)
                            {
 
                                // When this character guards someone, the guarded character is
                                // never hit. Its connector is instead passed the victim's network
                                // view id through ExecuteDeffend.
                                if (connector.MyGuardCharConnector)
                                {
                                    if (hd.connector != connector.MyGuardCharConnector)
                                    {
                                        connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                                        hd.myAttacker = transform.name;
                                        hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hitShoot.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                                else
                                {
                                    hd.myAttacker = transform.name;
                                    hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hitShoot.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }

                            }
                        }
                        else
                        {
                            if (connector.MyGuardCharConnector)
                            {
                                if (hd.connector != connector.MyGuardCharConnector)
                                {
                                    connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                                    hd.myAttacker = transform.name;
                                    hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hitShoot.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                hd.myAttacker = transform.name;
                                hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hitShoot.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                    }
                }
            }
            else if (hitShoot.transform.tag == "TemeColider")
            {
                // Head colliders sit on a child object, so ownership and HealthAndDamage are taken
                // from the parent.
                if (hitShoot.transform.parent.gameObject != this.gameObject)
                {
                    distance = hitShoot.distance;


                    if (distance < maxDistance)
                    {
                        HealthAndDamage hd = hitShoot.transform.parent.GetComponent<HealthAndDamage>();
                        if (!Constants.DEATHMACH)
                        {
                            if (hd.myTeam != hDamage.myTeam)
                            {

                                if (connector.MyGuardCharConnector)
                                {
                                    if (hd.connector != connector.MyGuardCharConnector)
                                    {
                                        connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                                        hd.myAttacker = transform.name;
                                        // Head damage is 1.3 times the weapon damage, truncated to
                                        // int; 25 becomes 32, for example.
                                        hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hitShoot.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                                else
                                {
                                    hd.myAttacker = transform.name;
                                    hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hitShoot.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }

                            }
                        }
                        else
                        {
                            if (connector.MyGuardCharConnector)
                            {
                                if (hd.connector != connector.MyGuardCharConnector)
                                {
                                    connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                                    hd.myAttacker = transform.name;
                                    hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hitShoot.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                hd.myAttacker = transform.name;
                                hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hitShoot.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                        gManager.ChickNotification("You hit his head!", false, false, false);
                    }
                }
            }
        }



    }

    /// <summary>
    /// Returns the animator to its relaxed base state after any shot, weapon change or
    /// special-layer action, and stops the weapon audio.
    /// </summary>
    public void EndShoot()
    {
        anim.SetBool("fire", false);
        anim.SetBool("ChangeWeapon", false);
        anim.SetBool("layerSpecial", false);
        anim.SetLayerWeight(1, 0);
        anim.SetBool("relaxState", true);
        Debug.Log("EndShoot");

        // A bomb in hand reappears only while ammunition remains.
        if (connector.GunSelected.Type == GunType.Bomb)
        {
            if (connector.GunSelected.BulletsNow > 0)
            {
                connector.bulletSpawn.SetActive(true);
            }

        }

        connector.WeaponAudio.StopShooting();
    }

    /// <summary>
    /// Cancelling the pending calls collapses a burst into one stop. Shots at 0 s and 0.1 s
    /// schedule stops at 0.15 s and 0.25 s, and the first stop cancels the second.
    /// </summary>
    private void StopSparcleEffect()
    {
        CancelInvoke("StopSparcleEffect");
        connector.StopSparcle();
    }

    /// <summary>
    /// Blocks firing through the shared Constants.CAN_SHOOT flag and plays the reload on the
    /// upper-body layer. EndReloadAnimCoroutine clears the animator flags after 2.12 s.
    /// </summary>
    public void ReloadWeapon()
    {
        Constants.CAN_SHOOT = false;
        anim.SetLayerWeight(1, 1);
        anim.SetBool("fire", false);
        anim.SetBool("layerSpecial", true);
        anim.SetBool("reload", true);
        Debug.Log("reload");

        StartCoroutine(EndReloadAnimCoroutine());
    }


    /// <summary>
    /// Per-frame driver. Human characters get animation speed, head-look weighting and local or
    /// remote locomotion. AI characters get remote-style locomotion and, when owned locally, the
    /// State machine, which is skipped once the game is finished.
    /// </summary>
    void Update()
    {
        if (initialized)
        {
            if (!connector.isAI)
            {
                anim.speed = animSpeed;

                // lookWeight eases toward 1 or 0 by Time.deltaTime * lookSmoother of the remaining
                // gap. With lookSmoother at 3 and a 0.02 s frame, each step closes 6% of the gap.
                if (rotateHead)
                {
                    anim.SetLookAtPosition(targetHeadLooking.position);
                    lookWeight = Mathf.Lerp(lookWeight, 1, Time.deltaTime * lookSmoother);
                }
                else
                {
                    lookWeight = Mathf.Lerp(lookWeight, 0, Time.deltaTime * lookSmoother);
                }
                
                if (connector.isMine)
                {
                    // The local player's locomotion update pauses while a weapon change or reload
                    // holds CAN_SHOOT false.
                    if (Constants.CAN_SHOOT)
                    {
                        ReturnToRun();
                    }
                }
                else
                {
                    if (!iAmOtherAndDead)
                    {
                        ReturnToRunOthers();
                    }
                }
            }

            else
            {                
                ReturnToRunOthers();
                if (connector.isMine)
                {
                    if (!gManager.IsGameFinished)
                    {
                        if (Player != null)
                        {
                            distancePlayer = Vector3.Distance(Player.position, transform.position);

                            // Chase moves toward or around the enemy, Shoot attacks, Wait does
                            // nothing and Follow stays close to the guarded target.
                            switch (state)
                            {
                                case State.Chase:
                                    agent.Resume();
                                    if (Player != null)
                                    {
                                        // Once an enemy exists, chaseRange is widened to 100.
                                        // Almost any visible enemy out of melee range then leads
                                        // to Shoot, and random points around the guard can land up
                                        // to 100 units away.
                                        chaseRange = 100f;
                                    }
                                    LookAt();
                                    // destroyed is true while respawning, and inAnimation is true
                                    // while an attack is in progress.
                                    if (!destroyed && !inAnimation)
                                    {
                                        if (!isEnemyInWay)
                                        {
                                            isEnemyInWay = true;
                                            StartCoroutine(CheckIfPlayerInMyWay());
                                        }
                                        Chase();

                                        // DidIHitEnemy reports a clear line of sight to the enemy.
                                        if (DidIHitEnemy())
                                        {
                                            if (distancePlayer < attackFromMeleeDistance)
                                            {


                                                if (connector.animType == GunType.Knife)
                                                {
                                                    Attack();
                                                }

                                                if (connector.animType == GunType.Sniper)
                                                {

                                                    // A sniper close to an enemy that is tagged sniper
                                                    // fires and starts picking sniper targets; otherwise
                                                    // it switches to weapons[0]. Either way it enters
                                                    // Shoot.
                                                    if (Player.tag == "sniper")
                                                    {
                                                        MecanimFire();
                                                        StartCoroutine("ChangeSniperTarget");
                                                    }
                                                    else
                                                    {
                                                        ChangeWeapon(connector.weapons[0]);
                                                    }
                                                    state = State.Shoot;
                                                }
                                                else
                                                {
                                                    // Other weapons pause in Wait.
                                                    // ChangeWeaponToKnifeDelay runs 0.4 to 1 s later and
                                                    // moves the state to Shoot.
                                                    if (connector.animType != GunType.Knife)
                                                    {
                                                        state = State.Wait;
                                                        Invoke("ChangeWeaponToKnifeDelay", UnityEngine.Random.Range(0.4f, 1f));
                                                    }
                                                }

                                                // While still chasing, a new point is picked once
                                                // the guard is within 1.2 units of the old one:
                                                // around the enemy inside melee range, otherwise
                                                // around the guard itself inside chaseRange.
                                                if (state != State.Shoot)
                                                {
                                                    distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                                    if (distanceToDestination <= 1.2f)
                                                    {
                                                        if (distancePlayer < attackFromMeleeDistance)
                                                        {
                                                            SetRandomPositionNearEnemy();
                                                        }
                                                        else
                                                        {
                                                            if (distancePlayer < chaseRange)
                                                            {
                                                                SetRandomPositionNearMe();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Out of melee range but inside chaseRange, the
                                                // guard stops where it stands and switches to Shoot.
                                                if (distancePlayer < chaseRange)
                                                {

                                                    state = State.Shoot;
                                                    destinationPoint = transform.position;
                                                    agent.SetDestination(destinationPoint);
                                                    agent.Stop();

                                                }
                                            }
                                        }

                                        else
                                        {
                                            // Without line of sight, the guard picks a new point
                                            // once the old one is reached: near the enemy in melee
                                            // range, near itself inside chaseRange, or the enemy's
                                            // own position beyond that.
                                            distanceToDestination = Vector3.Distance(destinationPoint, transform.position);

                                            if (distanceToDestination <= 1.2f)
                                            {
                                                if (distancePlayer < attackFromMeleeDistance)
                                                {
                                                    SetRandomPositionNearEnemy();
                                                }
                                                else
                                                {
                                                    if (distancePlayer < chaseRange)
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
                                    }
                                    break;

                                case State.Shoot:
                                    if (DidIHitEnemy())
                                    {
                                        LookAt();

                                        if (!destroyed)
                                        {

                                            // A knife user whose enemy is more than one unit past
                                            // melee range, beyond 3 units with the default of 2,
                                            // goes back to Chase and switches to a ranged weapon
                                            // after a short random delay.
                                            if (connector.animType == GunType.Knife && distancePlayer > attackFromMeleeDistance + 1f)
                                            {
                                                Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.1f, 1f));
                                                state = State.Chase;
                                            }
                                            else if (connector.animType != GunType.Sniper && distancePlayer > chaseRange + 3.0f)
                                            {
                                                // Non-snipers also leave Shoot when the enemy is
                                                // more than 3 units beyond chaseRange.
                                                Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.3f, 1f));
                                                state = State.Chase;
                                            }
                                            else if (connector.animType != GunType.Sniper)
                                            {
                                                // Any other non-sniper strafes: it picks new points
                                                // as each is reached, keeps moving, faces the enemy
                                                // and attacks. A sniper in Shoot only keeps facing
                                                // the enemy.
                                                distanceToDestination = Vector3.Distance(destinationPoint, transform.position);

                                                if (distanceToDestination <= 1.2f)
                                                {
                                                    if (distancePlayer < attackFromMeleeDistance)
                                                    {
                                                        SetRandomPositionNearEnemy();
                                                    }
                                                    else
                                                    {
                                                        if (distancePlayer < chaseRange)
                                                        {
                                                            SetRandomPositionNearMe();
                                                        }
                                                    }


                                                }

                                                Chase();

                                                LookAt();

                                                Attack();
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // Losing line of sight sends the guard back to Chase.
                                        state = State.Chase;
                                    }
                                    break;

                                case State.Wait:

                                    break;

                                case State.Follow:
                                    LookAt();
                                    distancePlayer = Vector3.Distance(GuardingTarget.position, transform.position);

                                    // Within 4 units, the guard stops and copies the target's
                                    // facing.
                                    if (distancePlayer < 4)
                                    {
                                        transform.rotation = GuardingTarget.rotation;
                                        agent.velocity = Vector3.zero;
                                        agent.ResetPath();
                                        agent.Stop();
                                    }
                                    else
                                    {
                                        // Farther away, the guard checks the path to the follow
                                        // point first. An invalid or partial path halts the agent
                                        // instead of sending it.
                                        FollowGuardingTarget();
                                        NavMeshPath path = new NavMeshPath();
                                        agent.CalculatePath(destinationPoint, path);
                                        if (path.status == NavMeshPathStatus.PathInvalid || path.status == NavMeshPathStatus.PathPartial)
                                        {
                                            if (agent.velocity.sqrMagnitude == 0)
                                            {
                                                // Returning ends this Update early. The
                                                // game-finished check below is not needed because
                                                // this branch runs only while the game is on.
                                                return;
                                            }

                                            else
                                            {
                                                agent.velocity = Vector3.zero;
                                                agent.ResetPath();
                                                agent.Stop();
                                            }

                                        }
                                        else
                                        {
                                            agent.SetDestination(destinationPoint);
                                            agent.Resume();
                                        }
                                    }


                                    break;
                            }

                        }
                        else
                        {
                            // With no enemy, the guard still follows its target, using the same
                            // distance and path rules as the Follow case above.
                            if (GuardingTarget && state == State.Follow)
                            {
                                LookAt();
                                distancePlayer = Vector3.Distance(GuardingTarget.position, transform.position);

                                if (distancePlayer < 4)
                                {
                                    transform.rotation = GuardingTarget.rotation;
                                    agent.velocity = Vector3.zero;
                                    agent.ResetPath();
                                    agent.Stop();
                                }
                                else
                                {
                                    FollowGuardingTarget();
                                    NavMeshPath path = new NavMeshPath();
                                    agent.CalculatePath(destinationPoint, path);
                                    if (path.status == NavMeshPathStatus.PathInvalid || path.status == NavMeshPathStatus.PathPartial)
                                    {
                                        if (agent.velocity.sqrMagnitude == 0)
                                        {
                                            return;
                                        }

                                        else
                                        {
                                            agent.velocity = Vector3.zero;
                                            agent.ResetPath();
                                            agent.Stop();
                                        }

                                    }
                                    else
                                    {
                                        agent.SetDestination(destinationPoint);
                                        agent.Resume();
                                    }
                                }
                            }
                        }

                    }
                }

                // Halts an enabled agent once the game is over.
                if (gManager.IsGameFinished)
                {
                    if (agent.enabled)
                    {
                        agent.Stop(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The follow point is half a unit ahead of and half a unit to the left of the target. For a
    /// target at the origin facing +z with right along +x, the point is (-0.5, 0, 0.5).
    /// </summary>
    private void FollowGuardingTarget()
    {
        if (guardingTarget)
        {
            destinationPoint = guardingTarget.position - guardingTarget.forward * -0.5f + guardingTarget.right * -0.5f;
        }
    }

    /// <summary>
    /// Line-of-sight test with a 100-unit ray from the guard's pivot toward Player that ignores
    /// layer 2. It returns true only when the first collider hit belongs to Player's own transform,
    /// so a hit on a child collider or on anything in between gives false. It also overwrites the
    /// shared hit field.
    /// </summary>
    private bool DidIHitEnemy()
    {
        int layerMask = 1 << 2;
        layerMask = ~layerMask;
        Vector3 directionToEnemy = Player.position - transform.position;
        if (Physics.Raycast(transform.position, directionToEnemy, out hit, 100, layerMask))
        {
            if (hit.transform == Player)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Integer Random.Range(0, 100) yields 0 to 99, so values above 70 (71 to 99) give a 29% chance
    /// of switching to weapons[0]. The state moves to Shoot either way.
    /// </summary>
    private void ChangeWeaponToKnifeDelay()
    {
        if (UnityEngine.Random.Range(0, 100) > 70)
        {
            ChangeWeapon(connector.weapons[0]);
        }
        state = State.Shoot;
    }

    /// <summary>
    /// There is a 29% chance of weapons[2] and otherwise weapons[1]; the state then moves to Shoot.
    /// </summary>
    private void ChangeWeaponToDistanceWeaponDelay()
    {
        if (UnityEngine.Random.Range(0, 100) > 70)
        {
            ChangeWeapon(connector.weapons[2]);
        }
        else
        {
            ChangeWeapon(connector.weapons[1]);
        }
        state = State.Shoot;
    }

    private void ShootAIAnimation()
    {
        MecanimFire();
    }

    /// <summary>
    /// Picks a point on a sphere of radius 2 around the enemy, which may lie above or below the
    /// enemy, and sends the agent toward it.
    /// </summary>
    private void SetRandomPositionNearEnemy()
    {
        destinationPoint = UnityEngine.Random.onUnitSphere * 2 + Player.position;
        agent.SetDestination(destinationPoint);
    }

    /// <summary>
    /// Non-snipers get a random point inside a circle of radius chaseRange around their own x/z
    /// position, at their current height. With chaseRange 8 at (10, 0, 10), the point lies within 8
    /// units of it. Snipers head for the enemy, or, when the enemy is tagged sniper, stop, wait and
    /// start picking sniper targets.
    /// </summary>
    private void SetRandomPositionNearMe()
    {
        if (connector.animType != GunType.Sniper)
        {
            Vector2 randomCircleRange = UnityEngine.Random.insideUnitCircle * chaseRange + new Vector2(transform.position.x, transform.position.z);
            destinationPoint = new Vector3(randomCircleRange.x, transform.position.y, randomCircleRange.y);
            agent.SetDestination(destinationPoint);
        }
        else
        {
            if (Player.tag != "sniper")
            {
                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
            else
            {
                destinationPoint = transform.position;
                agent.SetDestination(destinationPoint);
                agent.Stop();
                state = State.Wait;
                MecanimFire();
                StartCoroutine("ChangeSniperTarget");
            }

        }
    }


    /// <summary>
    /// Each pass asks the game manager for an enemy in front of the FPS camera, filtered by team
    /// outside deathmatch. It switches Player to that enemy when it is nearer than the current one
    /// and is not the guarded target. Clearing the flag after the 0.2 s wait ends the loop, so
    /// Update starts a new pass and checks repeat about every 0.2 s.
    /// </summary>
    IEnumerator CheckIfPlayerInMyWay()
    {
        while (isEnemyInWay)
        {
            GameObject go;

            if (Constants.DEATHMACH == true)
            {
                go = gManager.GetMeEnemyInFront(connector.cameraFPS.gameObject);
            }
            else
            {
                go = gManager.GetMeEnemyInFrontTeam(connector.cameraFPS.gameObject, hDamage.myTeam);
            }
            if (go != null)
            {

                if ((Vector3.Distance(transform.position, go.transform.position) < distancePlayer) && GuardingTarget != go.transform)
                {
                    Player = go.transform;
                }
            }

            yield return new WaitForSeconds(0.2f);
            isEnemyInWay = false;
        }

    }

    /// <summary>
    /// Reacts to a hit from the attacker's network view id, on the owning side only. A non-sniper
    /// outside Shoot turns on the attacker and heads toward it. A sniper in Shoot only retargets;
    /// otherwise it takes weapons[1] and chases. The guarded target is never chosen.
    /// </summary>
    public void ChangeWeaponWhenHit(string attackerNetViewID)
    {
        if (connector.isMine)
        {
            if (connector.animType != GunType.Sniper)
            {
                if (state != State.Shoot)
                {
                    Transform newPlayer = gManager.GetPlayerFromNetViewID(attackerNetViewID);
                    if (newPlayer != null)
                    {
                        if (newPlayer != Player)
                        {
                            if (newPlayer == GuardingTarget)
                            {
                                return;
                            }
                            Player = newPlayer;
                            destinationPoint = Player.position;
                            agent.SetDestination(destinationPoint);
                        }
                    }
                }
            }
            else
            {
                Transform newPlayer = gManager.GetPlayerFromNetViewID(attackerNetViewID);
                if (newPlayer != null)
                {
                    if (newPlayer != Player)
                    {
                        if (newPlayer == GuardingTarget)
                        {
                            return;
                        }
                        if (state == State.Shoot)
                        {
                            Player = newPlayer;
                        }
                        else
                        {
                            ChangeWeapon(connector.weapons[1]);

                            Player = newPlayer;
                            destinationPoint = Player.position;
                            agent.SetDestination(destinationPoint);
                            state = State.Chase;
                            isEnemyInWay = true;
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Plays the reload animation for knives and bombs after a weapon change. With nothing in hand,
    /// a bomb first refills its clip from the reserve. AI characters then rerun SetParams, and a
    /// bomb-carrying AI heads for the sniper position that the game manager reports.
    /// </summary>
    public void ChangeWeaponReflection()
    {
        if (connector.weaponInHand != null)
        {
            if (connector.GunSelected.Type == GunType.Knife)
            {
                if (!connector.isAI)
                {
                    if (anim != null)
                    {
                        anim.SetBool("reload", true);
                    }
                }
                else
                {
                    anim.SetBool("reload", true);
                }
            }
        }
        else
        {
            switch (connector.GunSelected.Type)
            {
                case GunType.Bomb:
                    // With BulletsNow 1, BulletsMax 5 and BulletsInClip 3, ammo is 6, so the clip
                    // becomes 3 and the reserve 3. With ammo 2, the clip becomes 2 and the reserve
                    // 0.
                    int ammo = connector.GunSelected.BulletsNow + connector.GunSelected.BulletsMax;

                    // The carried total is split into a full clip and the reserve.
                    if (ammo > connector.GunSelected.BulletsInClip)
                    {
                        connector.GunSelected.BulletsNow = connector.GunSelected.BulletsInClip;
                        connector.GunSelected.BulletsMax = ammo - connector.GunSelected.BulletsInClip;
                    }
                    else
                    {
                        connector.GunSelected.BulletsNow = ammo;
                        connector.GunSelected.BulletsMax = 0;
                    }

                    anim.SetBool("reload", true);
                    break;

                case GunType.Knife:
                    anim.SetBool("reload", true);
                    break;

                default:
                    break;

            }
        }

        if (connector.isAI)
        {
            SetParams();
            if (connector.GunSelected.Type == GunType.Bomb)
            {
                Player = gManager.GetSniperPosition();
                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
        }
    }

    /// <summary>
    /// Feeds the input axes to the animator; move is false only when both axes are exactly zero.
    /// </summary>
    public void Move(float hmove, float vmove)
    {
        h = hmove;
        v = vmove;
        anim.SetFloat("Speed", v);
        anim.SetFloat("Direction", h);

        if (h == v && h == 0)
        {
            anim.SetBool("move", false);
        }
        else
        {
            anim.SetBool("move", true);
        }
    }

    /// <summary>
    /// Local player locomotion. Direction is smoothed over 0.25 s, and footstep audio follows the
    /// character motor's moving flag. CharacterMotorCS is looked up on first use.
    /// </summary>
    private void ReturnToRun()
    {
        if (Constants.CAN_SHOOT)
        {
            if (charMotor == null)
            {
                charMotor = GetComponent<CharacterMotorCS>();
            }
            bool playerMoving = charMotor.GetisMovingForAnimationController();
            float dir = 0;
            anim.SetFloat("Direction", h, 0.25f, Time.deltaTime);
            connector.cameraAudio.WalkOrStop(playerMoving);
        }
    }

    /// <summary>
    /// Infers movement from the position change since the last frame: more than 0.001 units counts
    /// as moving, and deltaPos and move are set on the animator.
    /// </summary>
    private void ReturnToRunOthers()
    {
        bool playerMovig = false;
        float moveDelta = (Vector3.Distance(oldPos, transform.position));
        anim.SetFloat("deltaPos", moveDelta);
        if (moveDelta > 0.001f)
        {
            playerMovig = true;
        }
        oldPos = transform.position;
        connector.avatar.transform.localPosition = defaultPosition;
        anim.SetBool("move", playerMovig);

        // An owning AI standing still in Chase picks a new destination: near itself in melee
        // range, near the enemy inside chaseRange, otherwise the enemy's position.
        if (!playerMovig && state == State.Chase && connector.isMine)
        {
            if (distancePlayer < attackFromMeleeDistance)
            {
                SetRandomPositionNearMe();
            }
            else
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

                if (locationCounter > 10)
                {
                    destinationPoint = player.position;
                    agent.SetDestination(destinationPoint);
                    locationCounter = 0;
                }
            }
        }
        else
        {
            // All other cases only smooth Direction and update footstep audio.
            anim.SetFloat("Direction", h, 0.25f, Time.deltaTime);
            connector.cameraAudio.WalkOrStop(playerMovig);
        }
    }

    /// <summary>
    /// Starts the weapon-change animation and blocks firing through the shared CAN_SHOOT flag.
    /// weaponType stays at -1 until ResetAnim runs 0.8 s later and sets the new gun's type.
    /// </summary>
    public void ChangeWeapon(GunClass gundef)
    {
        Constants.CAN_SHOOT = false;
        connector.GunSelected = gundef;
        anim.SetInteger("weaponType", -1);
        anim.SetLayerWeight(1, 1);
        anim.SetBool("fire", false);
        anim.SetBool("layerSpecial", true);
        anim.SetBool("ChangeWeapon", true);

        StartCoroutine(ResetAnimCoroutine());
    }

    IEnumerator ResetAnimCoroutine()
    {
        yield return new WaitForSeconds(.8f);
        ResetAnim();
    }

    /// <summary>
    /// Ends the change: drops the upper layer, writes the new gun's GunType as an int to
    /// weaponType, lets the connector swap weapons and re-enables shooting.
    /// </summary>
    public void ResetAnim()
    {
        anim.SetBool("layerSpecial", false);
        anim.SetBool("ChangeWeapon", false);
        anim.SetLayerWeight(1, 0);
        anim.SetInteger("weaponType", (int)connector.GunSelected.Type);
        connector.ChangeWeapon(connector.GunSelected);
        Constants.CAN_SHOOT = true;
    }

    IEnumerator EndReloadAnimCoroutine()
    {
        // Waits 2.3 - 0.18 = 2.12 s.
        yield return new WaitForSeconds(2.3f - .18f);
        ResetReloadAnim();
    }

    public void ResetReloadAnim()
    {
        Debug.Log("ResetReloadAnim");
        anim.SetBool("layerSpecial", false);
        anim.SetBool("reload", false);
        Debug.Log("ResetReloadAnim");
        anim.SetLayerWeight(1, 0);
    }



    /// <summary>
    /// Applies area damage around an exploding object. The radius depends on its name: 5 for
    /// rocket_BMFG and Frag_Grenade, 4 for Grenade_AMO and 2 otherwise. Each Enemy-tagged object
    /// within the radius, other than this one, is sent GetDamaged in single player; in multiplayer
    /// it goes through HealthAndDamage with the usual team and guard rules and is passed on to
    /// CallReceiveExplosionHit.
    /// </summary>
    public void ExplosionPosition(GameObject goHitPoz)
    {
        GameObject[] go;
        float rangeHit = 2f;


        switch (goHitPoz.name)
        {
            case "rocket_BMFG":
                rangeHit = 5f;
                break;

            case "Grenade_AMO":
                rangeHit = 4f;
                break;

            case "Frag_Grenade":
                rangeHit = 5f;
                break;

            default:

                break;

        }

        go = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject g in go)
        {
            // Distance is measured between pivots, so a Grenade_AMO 3.9 units away hits and one
            // 4.1 units away does not.
            if (Vector3.Distance(g.transform.position, goHitPoz.transform.position) <= rangeHit)
            {
                if (g != this.gameObject)
                {

                    if (Constants.IS_SINGLE_PLAYER)
                    {
                        g.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        HealthAndDamage hd = g.transform.GetComponent<HealthAndDamage>();
                        if (!Constants.DEATHMACH)
                        {
                            if (hd.myTeam != hDamage.myTeam)
                            {

                                if (connector.MyGuardCharConnector)
                                {
                                    if (hd.connector != connector.MyGuardCharConnector)
                                    {
                                        connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                                        hd.myAttacker = Helpers.GetShooter().name;
                                        hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, g.transform), Helpers.NetViewID);
                                    }
                                }
                                else
                                {
                                    hd.myAttacker = Helpers.GetShooter().name;
                                    hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, g.transform), Helpers.NetViewID);
                                }


                            }
                        }
                        else
                        {
                            if (connector.MyGuardCharConnector)
                            {
                                if (hd.connector != connector.MyGuardCharConnector)
                                {
                                    connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                                    hd.myAttacker = Helpers.GetShooter().name;
                                    hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, g.transform), Helpers.NetViewID);
                                }
                            }
                            else
                            {
                                hd.myAttacker = Helpers.GetShooter().name;
                                hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, g.transform), Helpers.NetViewID);
                            }
                        }
                        // Runs once per object in range that is not this one, even when the team
                        // or guard rules blocked its damage.
                        connector.CallReceiveExplosionHit(goHitPoz);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the death animation and marks the character dead for 3.5 s, which pauses remote
    /// locomotion in Update.
    /// </summary>
    public void Die()
    {
        iAmOtherAndDead = true;
        anim.SetBool("Death", true);
        Invoke("IAmOtherAndNotDead", 3.5f);
    }

    void IAmOtherAndNotDead()
    {
        iAmOtherAndDead = false;
    }


    /// <summary>
    /// Muzzle spark only, for a shot seen on another character. Rockets, bombs and unlisted types
    /// show nothing.
    /// </summary>
    void AnimShootOthers()
    {
        if (connector.GunSelected != null)
        {
            switch (connector.GunSelected.Type)
            {
                case GunType.Pistol:
                    connector.StartSparcle();
                    Invoke("StopSparcleEffect", 0.15f);
                    break;

                case GunType.Shotgun:
                    connector.StartSparcle();
                    Invoke("StopSparcleEffect", 0.15f);
                    break;

                case GunType.Rifle:
                    connector.StartSparcle();
                    Invoke("StopSparcleEffect", 0.15f);
                    break;

                case GunType.Sniper:
                    connector.StartSparcle();
                    Invoke("StopSparcleEffect", 0.15f);
                    break;

                case GunType.RocketLauncher:
                    break;

                case GunType.Bomb:
                    break;

                case GunType.MachineGun:
                    connector.StartSparcle();
                    Invoke("StopSparcleEffect", 0.15f);
                    break;

                case GunType.GrenadeLauncher:
                    connector.StartSparcle();
                    Invoke("StopSparcleEffect", 0.15f);
                    break;

                default:

                    break;

            }
        }
    }

    /// <summary>
    /// Turns the guard toward its look target at a rate of damping per second. It does nothing when
    /// there is no target or the offset is zero.
    /// </summary>
    private void LookAt()
    {
        Vector3 direction = Vector3.zero;

        // Outside Follow the guard faces its current enemy (Player). In Follow it faces the
        // guarded target.
        if (state != State.Follow)
        {
            if (Player)
            {
                direction = Player.position - transform.position;
            }
        }
        else
        {
            if (guardingTarget)
            {
                direction = guardingTarget.position - transform.position;
            }
        }



        if (direction == Vector3.zero)
        {
            return;
        }

        // Zeroing the x and z components leaves only the yaw part, so the guard turns about the
        // vertical axis without tilting toward targets above or below.
        Quaternion rotation = Quaternion.LookRotation(direction);
        rotation.x = 0;
        rotation.z = 0;

        // With damping 10 and a 0.02 s frame, each call covers 20% of the remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
    }

    private void Chase()
    {
        if (inAnimation)
        {
            inAnimation = false;
        }
        agent.SetDestination(destinationPoint);
    }

    /// <summary>
    /// Fires once the attackTime cooldown has passed, choosing the branch by GunSelected.Type, and
    /// then sets the next allowed time. A pistol firing at Time.time 12.0 with
    /// rangeAttackRepeatTime 1 cannot fire again before 13.0. Knife, staff and egg attacks also
    /// need the enemy within attackFromMeleeDistance, 40 and 15 units respectively; otherwise the
    /// cooldown stays open.
    /// </summary>
    private void Attack()
    {
        if (Time.time > attackTime)
        {
            // inAnimation is raised and lowered within this call; ShootAI also clears it after its
            // wait.
            inAnimation = true;

            switch (connector.GunSelected.Type)
            {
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
                    if (distancePlayer < attackFromMeleeDistance)
                    {
                        MecanimFire();
                        attackTime = Time.time + rangeAttackRepeatTime;
                    }
                    break;

                case GunType.StaffShooting:
                    if (distancePlayer < 40f)
                    {
                        MecanimFire();
                        attackTime = Time.time + rangeElementalAttackRepeatTime;
                        ParticleShoot();
                    }
                    break;

                case GunType.ThunderSword:
                    // canShootForTesla is cleared at once, so Attack cannot fire the thunder sword
                    // again until ShootControllerForTesla allows it.
                    if (canShootForTesla)
                    {
                        canShootForTesla = false;
                        // The next thunder sword shot waits through a random 0.25 to 1 s delay
                        // plus a 3 to 8 s lockout, 3.25 to 9 s in total.
                        connector.ShootThunderSwordBot();
                        float timerBetweenShoots = UnityEngine.Random.Range(3f, 8f);
                        float timerInWaiting = UnityEngine.Random.Range(0.25f, 1f);
                        StartCoroutine(ShootControllerForTesla(timerBetweenShoots, timerInWaiting));
                    }
                    break;

                case GunType.Dynamite:
                    MecanimFire();
                    attackTime = Time.time + rangeElementalAttackRepeatTime;
                    ParticleShoot();
                    break;

                case GunType.Egg:
                    if (distancePlayer < 15f)
                    {
                        attackTime = Time.time + rangeAttackRepeatTime;
                        ParticleShoot();
                    }
                    break;

                default:
                    StartCoroutine(ShootAI());
                    attackTime = Time.time + meleeAttackRepeatTimeMin;
                    break;
            }

            

            inAnimation = false;
        }

    }

    /// <summary>
    /// Casts a ray from the guard's pivot toward Player with length attackToDealDmg. A
    /// Player-tagged hit other than itself leads to HitEnemy, and a head collider leads to
    /// HitEnemyHeadShot. Both then damage Player rather than the object hit.
    /// </summary>
    void ShootRay()
    {
        int layerMask = 1 << 2;
        layerMask = ~layerMask;
        Vector3 directionToEnemy = Player.position - transform.position;
        if (Physics.Raycast(transform.position, directionToEnemy, out hit, attackToDealDmg, layerMask))
        {
            if (hit.transform.tag == "Player")
            {
                if (hit.transform.gameObject != this.gameObject)
                {
                    HitEnemy();
                }

            }
            else if (hit.transform.tag == "TemeColider")
            {
                if (hit.transform.parent.gameObject != this.gameObject)
                {
                    HitEnemyHeadShot();
                }
            }
        }
    }

    /// <summary>
    /// Applies weapon damage to the current enemy under the usual team and guard rules. With no
    /// enemy, the guard falls back to Follow.
    /// </summary>
    public void HitEnemy()
    {
        if (Player != null)
        {
            connector.ShootOverNetwork();

            HealthAndDamage hd = Player.GetComponent<HealthAndDamage>();
            if (!Constants.DEATHMACH)
            {
                if (hd.myTeam != hDamage.myTeam)
                {


                    if (connector.MyGuardCharConnector)
                    {
                        if (hd.connector != connector.MyGuardCharConnector)
                        {
                            connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                            hd.myAttacker = transform.name;
                            hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    else
                    {
                        hd.myAttacker = transform.name;
                        hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                    }

                }
            }
            else
            {
                if (connector.MyGuardCharConnector)
                {
                    if (hd.connector != connector.MyGuardCharConnector)
                    {
                        connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                        hd.myAttacker = transform.name;
                        hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                    }
                }
                else
                {
                    hd.myAttacker = transform.name;
                    hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                }
            }
        }
        else
        {
            state = State.Follow;
        }
    }

    /// <summary>
    /// Works like HitEnemy but with 1.3 times the damage, a muzzle spark and a head-shot
    /// notification.
    /// </summary>
    public void HitEnemyHeadShot()
    {

        if (Player != null)
        {
            connector.StartSparcle();
            connector.ShootOverNetwork();
            Invoke("StopSparcleEffect", 0.15f);
            HealthAndDamage hd = Player.GetComponent<HealthAndDamage>();

            if (!Constants.DEATHMACH)
            {
                if (hd.myTeam != hDamage.myTeam)
                {


                    if (connector.MyGuardCharConnector)
                    {
                        if (hd.connector != connector.MyGuardCharConnector)
                        {
                            connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                            hd.myAttacker = transform.name;
                            hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    else
                    {
                        hd.myAttacker = transform.name;
                        hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                    }

                }
            }
            else
            {
                if (connector.MyGuardCharConnector)
                {
                    if (hd.connector != connector.MyGuardCharConnector)
                    {
                        connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                        hd.myAttacker = transform.name;
                        hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                    }
                }
                else
                {
                    hd.myAttacker = transform.name;
                    hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                }
            }
            gManager.ChickNotification(transform.name + " accomplished head shot", false, false, false);
        }
        else
        {
            state = State.Follow;
        }


    }

    /// <summary>
    /// Each call makes the AI more aggressive: moveSpeed rises by 0.2 and chaseRange by 4 (8
    /// becomes 12, for example), while lookAtDistance is reset to 25.
    /// </summary>
    public void ApplyDamage()
    {
        moveSpeed += 0.2f;
        lookAtDistance = 25.0f;
        chaseRange += 4.0f;
    }

    public void ResetMe()
    {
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
    /// One AI shot: ray hit test, fire animation and audio, then inAnimation clears after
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
    /// Damage entry for the owning side only, skipped while respawning or when there is no enemy.
    /// Any exception from the lookup or the hit is caught and logged.
    /// </summary>
    public void MakeDamageWithDamage()
    {
        if (connector.isMine)
        {
            if (!destroyed)
            {
                if (Player != null)
                {
                    try
                    {
                        HealthAndDamage hd = Player.GetComponent<HealthAndDamage>();
                        if (!Constants.DEATHMACH)
                        {
                            if (hd.myTeam != hDamage.myTeam)
                            {


                                if (connector.MyGuardCharConnector)
                                {
                                    if (hd.connector != connector.MyGuardCharConnector)
                                    {
                                        connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                                        hd.myAttacker = transform.name;
                                        hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                                else
                                {
                                    hd.myAttacker = transform.name;
                                    hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }

                            }
                        }
                        else
                        {
                            if (connector.MyGuardCharConnector)
                            {
                                if (hd.connector != connector.MyGuardCharConnector)
                                {
                                    connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
                                    hd.myAttacker = transform.name;
                                    hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                hd.myAttacker = transform.name;
                                hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("greska" + ex.Message);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Melee picks one of four clips with Random.Range(0, 4), which yields 0 to 3; a ranged attack
    /// picks from the weapon's audio paths.
    /// </summary>
    private void AttackSound(bool melee)
    {
        if (melee)
        {
            int random = UnityEngine.Random.Range(0, 4);
            switch (random)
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
            GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.GunSelected.PathToWeaponAudio[UnityEngine.Random.Range(0, connector.GunSelected.PathToWeaponAudio.Length - 1)], typeof(AudioClip));
        }
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
    }

    /// <summary>
    /// Retunes ranges, speeds and cooldowns from Constants.DIFICULTY and connector.animType.
    /// Difficulty 1 covers the listed weapon types, and difficulty 2 only pistol and shotgun; every
    /// other combination keeps the current values.
    /// </summary>
    private void SetParams()
    {
        switch (Constants.DIFICULTY)
        {
            case 1:

                switch (connector.animType)
                {
                    case GunType.Pistol:

                        lookAtDistance = 25.0f;
                        chaseRange = 6.0f;
                        moveSpeed = 12f;
                        damping = 10.0f;
                        attackToDealDmg = 50f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;
                        break;

                    case GunType.Shotgun:

                        lookAtDistance = 25.0f;
                        chaseRange = 15.0f;
                        moveSpeed = 12f;
                        damping = 10.0f;
                        attackToDealDmg = 50f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;
                        break;

                    case GunType.Rifle:

                        lookAtDistance = 25.0f;
                        chaseRange = 15.0f;
                        moveSpeed = 12f;
                        damping = 10.0f;
                        attackToDealDmg = 50f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;
                        break;

                    case GunType.Sniper:

                        lookAtDistance = 25.0f;
                        // The Chase state replaces this zero with 100 once an enemy is set.
                        chaseRange = 0.0f;
                        moveSpeed = 12f;
                        damping = 10.0f;
                        attackToDealDmg = 100f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;
                        break;

                    case GunType.MachineGun:

                        lookAtDistance = 25.0f;
                        chaseRange = 15.0f;
                        moveSpeed = 12f;
                        damping = 10.0f;
                        attackToDealDmg = 50f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;
                        break;

                    case GunType.GrenadeLauncher:

                        lookAtDistance = 25.0f;
                        chaseRange = 15.0f;
                        moveSpeed = 12f;
                        damping = 10.0f;
                        attackToDealDmg = 50f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;
                        break;

                    case GunType.Knife:

                        lookAtDistance = 25.0f;
                        chaseRange = 2.0f;
                        moveSpeed = 12f;
                        damping = 10.0f;
                        attackToDealDmg = 10f;
                        attackFromMeleeDistance = 1.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;

                        break;

                    case GunType.Tesla:

                        lookAtDistance = 25.0f;
                        chaseRange = 2.0f;
                        moveSpeed = 12f;
                        damping = 10.0f;
                        attackToDealDmg = 10f;
                        attackFromMeleeDistance = 1.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;

                        break;

                    case GunType.ForceLightning:

                        lookAtDistance = 25.0f;
                        chaseRange = 2.0f;
                        moveSpeed = 12f;
                        damping = 10.0f;
                        attackToDealDmg = 10f;
                        attackFromMeleeDistance = 1.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;

                        break;

                    default:
                        break;
                }

                break;
            case 2:
                switch (connector.animType)
                {
                    case GunType.Pistol:

                        lookAtDistance = 25.0f;
                        chaseRange = 8.0f;
                        moveSpeed = 8f;
                        damping = 6.0f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;
                        break;

                    case GunType.Shotgun:

                        lookAtDistance = 25.0f;
                        chaseRange = 8.0f;
                        moveSpeed = 8f;
                        damping = 6.0f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1.0f;
                        rangeAttackRepeatTime = 1.0f;
                        break;

                    default:
                        break;
                }
                break;

            default:
                break;
        }
    }

    public void SetShooter()
    {
        Player = Helpers.GetShooter().transform;
    }

    /// <summary>
    /// When the collider passed in is the current target, the guard halts, enters Shoot, fires and
    /// starts the sniper target loop.
    /// </summary>
    public void SniperColides(Transform sniperCollider)
    {
        if (Player == sniperCollider)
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
    /// Started by name, so MovePlayerToStartingPos can stop it with the string form of
    /// StopCoroutine. Every 1.5 s, unless the shop is open, the game is paused or an aim is in
    /// progress, it asks for an enemy in front of the FPS camera and starts AIShootOnEnemy on it.
    /// </summary>
    IEnumerator ChangeSniperTarget()
    {
        while (true)
        {
            if (!gManager.inShop && !Constants.PAUSED && agent != null && !inRotation)
            {
                GameObject enemy = gManager.GetMeEnemyforSniper(connector.cameraFPS.gameObject);
                if (enemy != null)
                {
                    Player = enemy.transform;
                    inRotation = true;
                    StartCoroutine(AIShootOnEnemy());
                }
            }


            yield return new WaitForSeconds(1.5f);
        }

    }

    /// <summary>
    /// Turns toward the target each frame until the angle is under 10 degrees, then casts one ray
    /// from the FPS camera to the target's Teme child with length attackToDealDmg. A hit whose
    /// parent is the target deals weapon damage. Any hit or miss after that, or a lost target, ends
    /// the loop by clearing inRotation.
    /// </summary>
    IEnumerator AIShootOnEnemy()
    {
        while (inRotation)
        {
            if (Player != null)
            {
                LookAt();
                float angleBetweenBotAndPlayer = Vector3.Angle(Player.position - transform.position, transform.forward);
                if (Vector3.Angle(Player.position - transform.position, transform.forward) < 10)
                {
                    int layerMask = 1 << 2;
                    layerMask = ~layerMask;
                    Ray ray = new Ray(connector.cameraFPS.transform.position, Player.transform.FindChild("Teme").transform.position - connector.cameraFPS.transform.position);
                    Debug.DrawRay(connector.cameraFPS.transform.position, (Player.transform.position - connector.cameraFPS.transform.position) * 50, Color.blue);
                    if (Physics.Raycast(ray, out hit, attackToDealDmg, layerMask))
                    {
                        if (hit.transform.parent == Player)
                        {
                            connector.StartSparcle();
                            connector.ShootOverNetwork();
                            Invoke("StopSparcleEffect", 0.15f);

                            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
                            // Only team rules apply here; there is no guard check.
                            if (!Constants.DEATHMACH)
                            {
                                if (HDscript.myTeam != hDamage.myTeam)
                                {
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = transform.name;
                                HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }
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

    /// <summary>
    /// Brings the AI back after MovePlayerToStartingPos. It shows the avatar and egg, restores
    /// health, picks a new third weapon from the character's list and switches to it, then targets
    /// an enemy other than the guarded one.
    /// </summary>
    public void RespawnPlayer()
    {
        connector.avatarCustomSkin.UnHideAvatar();
        GameObject egg = connector.CheckHand(connector.GunSelected.NameStatic);
        if (egg != null)
        {
            egg.SetActive(true);
        }

        isEnemyInWay = false;
        hDamage.SetMaxHealth();
        connector.weapons[2] = GunDefinition.ShooseAIWepon(connector.Character.weapons);
        ChangeWeapon(connector.weapons[2]);

        // Snipers keep their previous target.
        if (connector.animType != GunType.Sniper)
        {
            Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }

        if (connector.isMine)
        {
            state = State.Chase;
        }
        if (Player != null)
        {
            destinationPoint = Player.position;
            agent.SetDestination(destinationPoint);
        }

        destroyed = false;
    }

    /// <summary>
    /// Hides the avatar, marks the character destroyed, halts movement and sniper targeting, and
    /// teleports it to the spawn point the game manager picks for its team. RespawnPlayer follows
    /// 1.5 s later only while there are fewer than 7 network connections.
    /// </summary>
    public void MovePlayerToStartingPos()
    {
        connector.avatarCustomSkin.HideAvatar();
        GameObject egg = connector.CheckHand(connector.GunSelected.NameStatic);
        if (egg != null)
        {
            egg.SetActive(false);
        }

        destroyed = true;
        destinationPoint = transform.position;
        agent.SetDestination(destinationPoint);
        inRotation = false;
        StopCoroutine("ChangeSniperTarget");
        transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
        if (Network.connections.Length < 7)
            Invoke("RespawnPlayer", 1.5f);
    }

    /// <summary>
    /// Adopts a newly joined enemy only when no enemy is set.
    /// </summary>
    public void EnemyJoined(Transform enemy)
    {
        if (Player == null)
        {
            Player = enemy;
        }
    }

    public void EnemyLeaved(Transform enemy)
    {
        if (Player == enemy)
        {
            Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }
    }

    /// <summary>
    /// If the dead player was the current enemy, the guard picks another one and allows a fresh
    /// in-front check. It then posts a suicide notice when victim and attacker names match, and a
    /// kill notice otherwise.
    /// </summary>
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId)
    {
        if (gManager.GetPlayerFromNetViewID(netviewId) == Player)
        {
            Player = gManager.GetEnemyForMeExclude(Player, connector.MyGuardCharConnector, hDamage.myTeam);
            isEnemyInWay = false;
        }

        if (destroyedPlayer == attacker)
        {
            gManager.GlobalNotification(destroyedPlayer + " suicide", true);
        }
        else
        {
            gManager.GlobalNotification(attacker + " killed " + destroyedPlayer, true);
        }
    }

    /// <summary>
    /// Clones the UI camera beside the original and splits the screen: the original keeps the left
    /// half (x from 0 to 0.5), and the clone starts at the middle.
    /// </summary>
    private void CreateVRCamera()
    {
        Camera uiCam = gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();
        GameObject vrcam = Instantiate(uiCam.gameObject) as GameObject;
        vrcam.transform.parent = uiCam.transform.parent;
        vrcam.transform.position = uiCam.gameObject.transform.position;
        Camera vrcamCam = vrcam.GetComponent<Camera>();
        vrcamCam.CopyFrom(uiCam);

        uiCam.rect = new Rect(0, 0, 0.5f, 1);
        vrcamCam.rect = new Rect(0.5f, 0, 1, 1);
    }

    /// <summary>
    /// Waits frame by frame until the HUD's parent is active, then creates the camera.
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
            while (!go.activeInHierarchy)
            {
                yield return new WaitForEndOfFrame();
            }
            CreateVRCamera();
        }
    }

    /// <summary>
    /// Entry point that also takes the Animator from the avatar object before initializing.
    /// </summary>
    public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
    {
        anim = goAvatar.GetComponent<Animator>();
        initialized = true;
        connector = con;
        Initialize();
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
        return this.Player;
    }


    #region Animation
    private void MecanimFire()
    {
        anim.SetLayerWeight(1, 1);
        anim.SetBool("fire", true);
        anim.SetBool("layerSpecial", true);
    }
    #endregion
    #region Gun

    /// <summary>
    /// On fire-button release, drops the fire layer unless the current action has to play out.
    /// </summary>
    public void ShootOver(bool shootOver)
    {
        if (!shootOver && CanInteruptAnimationWhenButtonIsReleased())
        {
            anim.SetBool("fire", false);
            anim.SetBool("layerSpecial", false);
            anim.SetLayerWeight(1, 0);
        }
    }

    /// <summary>
    /// Reload, weapon change, knife and bomb animations run to completion instead of being cut off
    /// when the button is released.
    /// </summary>
    private bool CanInteruptAnimationWhenButtonIsReleased()
    {
        if (!anim.GetBool("reload") && !anim.GetBool("ChangeWeapon") && connector.animType != GunType.Knife && connector.animType != GunType.Bomb)
        {
            return true;
        }
        return false;
    }

    #endregion

    #region Knife

    private IEnumerator ResetHitAnimCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
        ResetHitAnim();
    }


    public void ResetHitAnim()
    {
        anim.SetBool("fire", false);
        anim.SetBool("layerSpecial", false);
        anim.SetLayerWeight(1, 0);
    }
    #endregion

    public void StopMonster()
    {
        this.enabled = false;
    }

    private IEnumerator ShootControllerForTesla(float timer, float waitTimer)
    {
        // The shot already cleared canShootForTesla; it stays blocked through the short wait and
        // the lockout of the given length.
        yield return new WaitForSeconds(waitTimer);
        canShootForTesla = false;
        yield return new WaitForSeconds(timer);
        canShootForTesla = true;
    }

    /// <summary>
    /// true disables this component and its agent; false re-enables the component and re-enables
    /// the agent only for a locally owned AI.
    /// </summary>
    private void StartStopMe(bool StopOrStart)
    {
        if (StopOrStart)
        {
            this.enabled = false;
            agent.Stop();
            agent.enabled = false;
        }
        else
        {
            this.enabled = true;
            if (connector.isMine && connector.isAI)
            {
                agent.enabled = true;
            }
        }
    }

    private enum CharacterState
    {
        Idle = 0,
        Attack1 = 1,
        Attack2 = 2,
        Attack3 = 3,
        Attack4 = 4,
        Attack5 = 5,
        Attack6 = 6,
        Attack7 = 7,
        Attack8 = 8,
        Attack9 = 9,
        Attack10 = 10,
        Locomotion = 12,
        BattleIdle = 30,
        Magic = 20,
        StabSpiders = 21,
        Combo1 = 41,
        Combo2 = 42,
        Combo3 = 43,
        Death = 15
    }

    /// <summary>
    /// AI modes read by the switch in Update.
    /// </summary>
    private enum State
    {
        Chase = 0,
        Shoot = 1,
        Wait = 2,
        Follow = 3
    }

    /// <summary>
    /// Latest horizontal and vertical input from Move; both locomotion methods smooth Direction
    /// from h.
    /// </summary>
    float h = 0.0f;
    float v = 0.0f;
    /// <summary>
    /// Head-look blend that Update eases toward 1 or 0.
    /// </summary>
    float lookWeight;
    Transform targetHeadLooking;

    static Dictionary<string, int> aam;

    /// <summary>
    /// Skin index for the held egg. ParticleShoot passes it with each throw and then draws a new
    /// one.
    /// </summary>
    private int EggRandomSkinIndex = 0;

    float lookSmoother = 3.0f;
}
