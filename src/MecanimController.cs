/*
 * Drives a character's Mecanim Animator and, for AI-controlled characters, a NavMeshAgent
 * chase-and-shoot behaviour. Setup goes through StartFromCharConnector or SetAnimsOnAvatar, which
 * take the game manager and health component from a CharConnector, subscribe to game events and
 * decide whether the agent runs, based on the single-player, AI and ownership flags. Firing,
 * reloading and weapon changes share one pattern: raise Animator layer 1 to full weight, write a
 * MecanimStateMachine integer, wait one frame to read the next state's length, then schedule a
 * reset that drops the layer weight. Update derives a "move" flag from position change, and for a
 * locally owned AI runs a Chase/Shoot/Wait state machine that picks targets, destinations and
 * attacks. Damage to other characters goes through HealthAndDamage.JustHited after the same team
 * and guard checks.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MecanimController : MonoBehaviour,IAnimConnector {
    /// <summary>
    /// Written from the ray hit distance in HitByMelee and compared with maxDistance, so melee
    /// damage lands only under 2 units even when the ray reach (attackToDealDmg) is longer.
    /// </summary>
    float distance;
    float maxDistance = 2f;
    private bool jumping = false;
    /// <summary>
    /// Looked up once in Start and used by ParticleShoot to fetch and launch pooled throwables; it
    /// stays null if the scene has no BombPool.
    /// </summary>
    private BombPool allBombs;
    /// <summary>
    /// Position from the previous ReturnToRunOthers call, used to decide whether a character walked
    /// more than 0.03 units since then.
    /// </summary>
    Vector3 oldPos = Vector3.zero;
    /// <summary>
    /// Position from the previous Update, rounded to two decimals, which drives the Animator "move"
    /// bool.
    /// </summary>
    Vector3 oldPositionMecanim = Vector3.zero;
    Vector3 lastPos = Vector3.zero;
    /// <summary>
    /// Gate for the ThunderSword bot attack in Attack, released again by ShootControllerForTesla.
    /// </summary>
    private bool canShootForTesla = true;
    /// <summary>
    /// Chase moves the agent and decides when to attack, Shoot stands and attacks, Wait makes
    /// Update do nothing until a delayed weapon-change callback sets Shoot.
    /// </summary>
    enum State {
        Chase,
        Shoot,
        Wait
    }
    private State state;

    #region Mecanaim Properties
    Animator anim;
    /// <summary>
    /// Cast to int and written to the Animator "MecanimStateMachine" parameter, so the declared
    /// order fixes the values: none 0, reload 1, changeWeapon 2, shoot 3, die 4, jump 5. Reordering
    /// members changes what the controller receives.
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
    /// Copy of the last value sent through SetStateMachine, returned by GetStateMachine without
    /// reading the Animator.
    /// </summary>
    MecanimStateMachine myStateMachine;
    #endregion
    GameManager gManager;
    public GameObject weaponGameObject;
    /// <summary>
    /// Grenade prefab, loaded on the first grenade-launcher shot and kept for later pool creation.
    /// </summary>
    GameObject rocketPrefab;
    /// <summary>
    /// Pool of ten grenade instances, built on the first grenade-launcher shot while the array is
    /// empty; inactive entries are free for reuse.
    /// </summary>
    public GameObject[] rocket;
    /// <summary>
    /// Launch point for pooled grenades, taken from the grenade launcher's WeaponPos on the FPS
    /// weapon holder.
    /// </summary>
    Transform roketTransform;

    /// <summary>
    /// Set by Die for 3.5 seconds; while true, Update skips ReturnToRunOthers for a non-owned human
    /// character.
    /// </summary>
    bool iAmOtherAndDead = false;
    /// <summary>
    /// True while a CheckIfPlayerInMyWay pass is pending. Update starts a new pass only when it is
    /// false, so one check runs at a time.
    /// </summary>
    bool isEnemyInWay = false;
    /// <summary>
    /// True while AIShootOnEnemy is turning toward and firing at a sniper target;
    /// ChangeSniperTarget picks a new target only when it is false.
    /// </summary>
    bool inRotation = false;
    bool destinationRun = false;

    // Navigation and Path Finding paramaters
    Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// Last point handed to the agent. Update treats arriving within 1.2 units of it as the moment
    /// to choose a fresh point.
    /// </summary>
    Vector3 destinationPoint;
    public bool destroyed = false;
    float lookAtDistance = 25f;
    float chaseRange = 8f;
    /// <summary>
    /// Raised by ApplyDamage and reset to 5 by ResetMe and Reset.
    /// </summary>
    float moveSpeed = 8f;
    /// <summary>
    /// Turn-rate factor for LookAt: 2 by default, 10 at difficulty 1, 6 at difficulty 2 for pistol
    /// and shotgun.
    /// </summary>
    float damping = 2f;

    GameObject bulletPrefab;
    GameObject bulletSpawn;

    HealthAndDamage hDamage;
    CharacterMotorCS charMotor;
    NavMeshAgent agent;
    /// <summary>
    /// Shared ray result written by DidIHitEnemy, ShootRay and AIShootOnEnemy; each overwrites it
    /// before reading it.
    /// </summary>
    RaycastHit hit;
    public Transform player;
    /// <summary>
    /// Set while Attack runs and cleared again by Attack, Chase, ShootAI and the reset methods;
    /// Update only chases while it is false.
    /// </summary>
    bool inAnimation = false;
    int locationCounter = 0;
    /// <summary>
    /// Distance to the current target. Update recomputes it each frame only for an owned AI with a
    /// target; ReturnToRunOthers, Attack and CheckIfPlayerInMyWay read it.
    /// </summary>
    public float distancePlayer;

    public float attackFromMelee = 2f;
    float attackFromRange = 15f;
    int meleeAttackRepeatTime = 1;
    float rangeAttackRepeatTime = 1f;
    float rangeElementalAttackRepeatTime = 2.2f;
    public float attackToDealDmg = 3f;
    /// <summary>
    /// Time.time after which Attack may fire again. Initialize sets it to Time.deltaTime, so a new
    /// AI can attack almost at once.
    /// </summary>
    float attackTime = 0;

    float lookSmoother = 3f;
    float distanceToDestination;
    float v;
    float h;
    
    float lookWeight;
    Transform targetHeadLooking;
    public Transform Player {
        get { return player; }
        set { player = value; }
    }

    CharConnector connector;
    /// <summary>
    /// Set by both setup entry points; Update does its ownership and AI work only after it is true.
    /// </summary>
    bool initialized;
    /// <summary>
    /// Material index shared by the egg shown in hand and the egg thrown, so both use the same
    /// skin; ParticleShoot rolls a new index after each throw.
    /// </summary>
    int EggRandomSkinIndex;
    /// <summary>
    /// Setup entry point for a connector-driven character; the connector must be set before
    /// Initialize because Initialize reads it at once.
    /// </summary>
    public void StartFromCharConnector(CharConnector cCon) {
        initialized = true;
        connector = cCon;
        Initialize();
    }
    /// <summary>
    /// Only the bomb pool lookup happens here; everything that depends on the connector waits for
    /// Initialize.
    /// </summary>
    private void Start() {
        allBombs = GameObject.FindObjectOfType<BombPool>();
    }
    /// <summary>
    /// Only Reload has an effect: it starts the reload animation cycle. The other events are
    /// accepted and ignored.
    /// </summary>
    private void AnimationEvent(AnimEnum animEnum) {
        switch (animEnum) {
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
    /// Falls back to the CharConnector on the same object when none was passed in; without one, the
    /// next lines fail because game manager and health come from it.
    /// </summary>
    void Initialize() {
        
        if (connector == null) {
            connector = transform.GetComponent<CharConnector>();
        }
        agent = transform.GetComponent<NavMeshAgent>();
        gManager = connector.gManager;
        hDamage = connector.hDamage;
        // Subscribes before checking the current state, so a character set up after the game
        // already ended is stopped at once through the same handler.
        gManager.onGameIsFinished += StartStopMe;
        if (gManager.IsGameFinished) {
            StartStopMe(true);
        }

        // inicijalizacija nav mesha

        if (!connector.isAI) {
            // In multiplayer a human character never uses the agent; only the owning client loads
            // the rocket prefab.
            if (!Constants.IS_SINGLE_PLAYER) {
                agent.enabled = false;
            }
            if (connector.isMine) {
                bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
            }
        }
        else {
            if (!Constants.IS_SINGLE_PLAYER) {
                agent = transform.GetComponent<NavMeshAgent>();
            }
            // A remote copy of an AI stays in Wait with its agent off, so only the owning client
            // drives it; the owner enables the agent and starts in Chase.
            if (!connector.isMine) {
                state = State.Wait;
                agent.enabled = false;
            }
            else {
                agent.enabled = true;
                bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject)) as GameObject;
            }
            if (connector.isMine) {
                state = State.Chase;
            }
        }

        // inicijalizacija animacija i mecanim rig

        if (connector.isAI) {
            // Only AI characters get difficulty parameters, join and leave handlers, and an
            // initial target chosen from enemies other than the guard and own team.
            attackTime = Time.deltaTime;
            SetParams();
            gManager.enemyArrived += EnemyJoined;
            gManager.enemyDisconnected += EnemyLeaved;
            if (Player == null) {
                Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector,hDamage.myTeam);
            }
        }
    }
    /// <summary>
    /// Plays one shot's effects per weapon type: network sync, weapon sound, the game manager's
    /// automatic-shoot step, muzzle sparkle stopped 0.15 s later by an Invoke on the connector, and
    /// the fire animation. Types that have no case fall through with nothing done.
    /// </summary>
    public void Shoot() {
        switch (connector.animType) {
            case GunType.Pistol:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                connector.Invoke("StopSparcleEffect", 0.15f);
                MecanimFire();
                break;
            case GunType.Shotgun:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();

                gManager.AutomaticShootFromCharacter();

                connector.StartSparcle();
                MecanimFire();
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
                // The sniper sparkle shows only when the game manager reports the sniper as not
                // visible for it.
                if (!gManager.IsSniperVisibleForSparkle()) {
                    connector.StartSparcle();
                    connector.Invoke("StopSparcleEffect", 0.15f);
                }
                // AWP and SniperX hide the scope and wait for a reload before the next shot; other
                // sniper guns keep automatic shooting.
                if (connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX") {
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
                    // The pool is created once: ten inactive grenades parented under a new empty
                    // holder and named "Grenade_AMO", which is the name ExplosionPosition uses to
                    // pick the 4-unit radius.
                    if (rocket.Length == 0) {
                        GameObject rocketHolder = new GameObject();
                        if (rocketPrefab == null) {
                            rocketPrefab = (GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
                        }
                        roketTransform = connector.weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;
                        rocket = new GameObject[10];
                        for (int i = 0; i < 10; i++) {
                            rocket[i] = (GameObject)Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);
                            rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
                            rocket[i].transform.parent = rocketHolder.transform;
                            rocket[i].SetActive(false);
                            rocket[i].name = "Grenade_AMO";
                        }
                    }

                    // Finds the first inactive grenade. If slots 0 to 2 are active and slot 3 is
                    // not, the loop stops with rocketCount 3. If all ten are active, reaching
                    // index 9 resets rocketCount to -1, so no grenade launches but the sound,
                    // automatic shoot and animation still run.
                    int rocketCount = -1;
                    bool found = false;
                    do {
                        rocketCount++;
                        if (!rocket[rocketCount].activeInHierarchy) {
                            found = true;
                        }
                        if (rocketCount == 9 && !found) {
                            found = true;
                            rocketCount = -1;
                        }
                    } while (!found);
                    if (rocketCount >= 0) {
                        rocket[rocketCount].transform.position = roketTransform.position;
                        rocket[rocketCount].transform.rotation = roketTransform.rotation;
                        rocket[rocketCount].SetActive(true);
                        // Velocity is cleared before the impulse so a reused grenade does not keep
                        // momentum from its last flight; the push is 1000 along the muzzle's
                        // forward axis.
                        rocket[rocketCount].GetComponent<Rigidbody>().velocity = Vector3.zero;
                        rocket[rocketCount].GetComponent<Rigidbody>().AddForce(roketTransform.forward * 1000);
                    }

                    gManager.AutomaticShootFromCharacter();
                    MecanimFire();
                break;
            case GunType.Knife:
                connector.ShootOverNetwork();
                MecanimFire();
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
            // Dynamite and Egg only play the fire animation here; the projectile itself is
            // launched by ParticleShoot.
            case GunType.Dynamite:
            case GunType.Egg:
                MecanimFire();
                break;
        }
    }
    public void BombShoot() {
    }
    /// <summary>
    /// Works out a throw target and angle, then launches a pooled throwable. When this object is
    /// the shooter returned by Helpers.GetShooter, it casts a ray from the screen centre (FPS
    /// camera) or from the accuracy spot through the TPS camera. Other characters aim straight at
    /// player.position with their own rotation. The amShooter flag is true on that second path.
    /// </summary>
    public void ParticleShoot() {
        // 1 << 2 is 4; its complement sets every bit except layer 2, so the ray sees all layers
        // except Unity's Ignore Raycast layer.
        int ignoredLayers = ~((1 << 2)); //Ignore Raycast
        bool amShooter = false;
        Vector3 throwingAngle = Vector3.zero, targetPosition = Vector3.zero;
        Ray ray;
        RaycastHit hit;
        if (gameObject == Helpers.GetShooter()) {
            if (!Constants.TPS_CAMERA) {
                GameObject cam = Helpers.GetMainCameraGO();
                ray = cam.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));
            }
            else {
                Camera tpsCam = Helpers.GetMainCameraGO().transform.Find("Camera_TPS").GetComponent<Camera>();
                ray = tpsCam.ScreenPointToRay(gManager.GetSpotByAccuracy());
            }
        }
        else {
            amShooter = true;
            ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
        }
        // The target point is taken only from tagged hits other than "Elemental Bullet". A miss or
        // an untagged hit leaves targetPosition at Vector3.zero, and the throw still uses the
        // camera's angle.
        if (!amShooter) {
            if (Physics.Raycast(ray, out hit, 1000f, ignoredLayers)) {
                if (hit.transform.tag != "Untagged" && hit.transform.tag != "Elemental Bullet") {
                    targetPosition = hit.point;
                }
            }
            throwingAngle = Helpers.GetMainCameraGO().transform.eulerAngles;
        }
        else {
            targetPosition = player.position;
            throwingAngle = transform.eulerAngles;
        }
        // The network view ID string goes with the bomb so it can be tied to this character.
        string netID = GetComponent<NetworkView>().viewID.ToString();

        // The in-hand egg gets the current skin before and after GetBomb, so the thrown egg and
        // the one in hand match for this throw.
        GameObject egg = connector.CheckHand(connector.GunSelected.NameStatic);
        if (egg != null && connector.GunSelected.NameStatic == "Egg") {
            ((MeshRenderer)egg.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>()).material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
        GameObject bomb = allBombs.GetBomb(allBombs.GetThrowableID(connector.GunSelected.ID),
                                            connector.bulletSpawn.transform.position, throwingAngle, targetPosition, netID, EggRandomSkinIndex);

        // Only Dynamite spends ammo here, and the HUD count is refreshed right after.
        if (connector.GunSelected.Type == GunType.Dynamite) {
            connector.GunSelected.BulletsNow--;
            gManager.ShowBullets();
        }
        if (egg != null && connector.GunSelected.NameStatic == "Egg") {
            ((MeshRenderer)egg.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>()).material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
        if (bomb != null) {
            WeaponBehaviour w = bomb.GetComponent<WeaponBehaviour>();
            allBombs.SetupAndShootLocal(bomb, (int)w.weaponType, EggRandomSkinIndex, connector);
            // Local environment handling is set only for bombs whose force flag is off, and it
            // follows whether this client owns the character.
            if (!w.force) {
             w.SetEnviroLocal((connector.isMine) ? true : false);
            }

        }
        // Dynamite and Egg throws play no weapon sound here.
        if (connector.animType != GunType.Dynamite && connector.animType != GunType.Egg) {
            connector.WeaponAudio.StartShooting();
        }
        // After the throw a new random skin index is rolled and shown on the egg in hand, ready
        // for the next throw.
        if (egg != null && connector.GunSelected.NameStatic == "Egg") {
            EggRandomSkinIndex = UnityEngine.Random.Range(0, gManager.allMaterialForEggs.Count);
            ((MeshRenderer)egg.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>()).material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
    }
    /// <summary>
    /// Melee hit test: a ray from the main camera through the accuracy spot, up to attackToDealDmg
    /// long, with damage only when the hit is under maxDistance. "Enemy" objects get a GetDamaged
    /// message. "Player" objects other than self go through the team and guard rules. A
    /// "TemeColider" whose parent is not self takes 1.3 times damage and shows a hit notification.
    /// </summary>
    public void HitByMelee() {
        RaycastHit hit;
        Ray ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
        if (Physics.Raycast(ray, out hit, attackToDealDmg)) {
            if (hit.transform.tag == "Enemy") {
                distance = hit.distance;
                if (distance < maxDistance) {
                    hit.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                }
            }
            else {
                if (hit.transform.tag == "Player" && hit.transform.gameObject != gameObject) {
                    distance = hit.distance;
                    if (distance < maxDistance) {
                        HealthAndDamage HDscript = hit.transform.GetComponent<HealthAndDamage>();
                        // Outside deathmatch the target must be on another team. In both modes,
                        // with a guard present, the target must not be that guard, and the guard
                        // is first told to defend against the target's network ID.
                        if (!Constants.DEATHMACH) {
                            if (HDscript.myTeam != hDamage.myTeam) {
                                if ((bool)connector.MyGuardCharConnector) {
                                    if (HDscript.connector != connector.MyGuardCharConnector) {
                                        connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                        HDscript.myAttacker = transform.name;
                                        HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform),
                                                            GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                                else {
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                        }
                        else {
                            if ((bool)connector.MyGuardCharConnector) {
                                if (HDscript.connector != connector.MyGuardCharConnector) {
                                    connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform),
                                                        GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else {
                                HDscript.myAttacker = transform.name;
                                HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                    }
                }
                else {
                    if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != gameObject) {
                        distance = hit.distance;
                        if (distance < maxDistance) {
                            HealthAndDamage HDscript = hit.transform.parent.GetComponent<HealthAndDamage>();
                            if (!Constants.DEATHMACH) {
                                if (HDscript.myTeam != hDamage.myTeam) {
                                    if ((bool)connector.MyGuardCharConnector) {
                                        if (HDscript.connector != connector.MyGuardCharConnector) {
                                            connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                            HDscript.myAttacker = transform.name;
                                            // The scaled damage is truncated to int: a gun with
                                            // Damage 25 gives 32.5, which becomes 32.
                                            HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), 
                                                                gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
                                        }
                                    }
                                    else {
                                        HDscript.myAttacker = transform.name;
                                        HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                            }
                            else {
                                if ((bool)connector.MyGuardCharConnector) {
                                    if (HDscript.connector != connector.MyGuardCharConnector) {
                                        connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                        HDscript.myAttacker = transform.name;
                                        HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform),
                                                            GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                                else {
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            // Shown for any close hit on this collider, including one the team
                            // check kept from doing damage.
                            gManager.ChickNotification("You hit his head!", false, false, false);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Called when a shot ends. A rocket launcher always plays the reload cycle. Other weapons
    /// reload for AWP or SniperX. Because &amp;&amp; binds tighter than ||, a gun named SniperX
    /// qualifies whatever its type, while AWP also needs the Sniper type. Staff and Bomb also tell
    /// the game manager that shooting stopped.
    /// </summary>
    public void EndShoot() {
        if (connector.animType != GunType.RocketLauncher) {
            if (connector.GunSelected.Type == GunType.Sniper
                                && connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX") {
                ReloadMecanimValues();
            }
            if (connector.animType == GunType.StaffShooting ||
                                                                            connector.animType == GunType.Bomb) {
                gManager.StopShoot();
            }
        }
        else {
            ReloadMecanimValues();
        }
    }
    /// <summary>
    /// Plays the reload sound, gives the upper layer full weight and switches the state machine to
    /// reload. The coroutine then schedules ResetReloadAnim for when the clip should be over.
    /// </summary>
    private void ReloadMecanimValues() {
        connector.WeaponAudio.PlayReloadSound();
        anim.SetLayerWeight(1, 1);

        SetStateMachine(MecanimStateMachine.reload);
        StartEndAnimCoroutine();
    }
    /// <summary>
    /// Most weapon types play the reload animation. StaffShooting, ThunderSword and the nestoNesto
    /// type skip it and tell the game manager at once that shooting may resume.
    /// </summary>
    public void ReloadWeapon() {
        switch (connector.animType) {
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
    /// <summary>
    /// Started by name, so StopCoroutine("EndReloadAnimCoroutine") can cancel it.
    /// </summary>
    private void StartEndAnimCoroutine() {
        StartCoroutine("EndReloadAnimCoroutine");
    }
    /// <summary>
    /// Waits to the end of the frame so the Animator has taken the new state integer. It then reads
    /// the length of the state layer 1 is moving into and delays the reset by that many seconds.
    /// The shared animationDuration field is overwritten by each of the three similar coroutines.
    /// </summary>
    private IEnumerator EndReloadAnimCoroutine() {
        yield return new WaitForEndOfFrame();
        AnimatorStateInfo animInfo = anim.GetNextAnimatorStateInfo(1);
        animationDuration = animInfo.length;
        Invoke("ResetReloadAnim", animationDuration);
    }
    /// <summary>
    /// Sets the state machine back to none and gives layer 1 zero weight, so only the base layer
    /// drives the pose again.
    /// </summary>
    public void ResetReloadAnim() {
        Debug.Log("ResetReloadAnim");
        SetStateMachine(MecanimStateMachine.none);
        Debug.Log("ResetReloadAnim");
        anim.SetLayerWeight(1, 0);
    }
    /// <summary>
    /// Runs every frame unless a dance is active. It updates the move flag for every character,
    /// then splits into the local human, remote human and AI paths.
    /// </summary>
    void Update() {
        if (IsDancing()) {
            return;
        }
        // Each coordinate is rounded to two decimals through its string form: x 3.14159 becomes
        // "3.14" and then 3.14, so movement under about 0.005 units between frames does not count.
        Vector3 temp = new Vector3(float.Parse(transform.position.x.ToString("0.00")), float.Parse(transform.position.y.ToString("0.00")), float.Parse(transform.position.z.ToString("0.00")));

        // Only x and z are compared, so falling or jumping in place does not switch "move" on.
        if (oldPositionMecanim.x != temp.x ||
                oldPositionMecanim.z != temp.z) {
            anim.SetBool("move", true);
        }
        else {
            anim.SetBool("move", false);
        }
        oldPositionMecanim = temp;
        
        if (initialized) {
            if (!connector.isAI) {
                if (connector.isMine) {
                    if (Constants.CAN_SHOOT) {
                        // The local human updates direction and walking audio only while CAN_SHOOT
                        // is true, so they pause during a weapon change.
                        ReturnToRun();
                    }
                }
                else {
                    if (!iAmOtherAndDead) {
                        ReturnToRunOthers();
                    }
                }
            }
            else {
                // Every AI runs ReturnToRunOthers for walking audio and idle repositioning. Only
                // the owner, while the game runs and a target exists, goes through the state
                // machine below.
                ReturnToRunOthers();
                if (connector.isMine && !gManager.IsGameFinished && Player != null) {
                        distancePlayer = Vector3.Distance(Player.position, transform.position);

                        switch (state) {
                            case State.Chase:
                                // Shoot stops the agent, so Chase resumes it each frame.
                                agent.Resume();
                                if (Player != null) {
                                    // With a target, chaseRange is raised to 100 in Chase,
                                    // overriding SetParams. The "beyond chase range" branches then
                                    // need a target 100 or more units away, and Shoot's leave test
                                    // becomes more than 103.
                                    chaseRange = 100;
                                }
                                // A target tagged "Respawn", or one whose health component reports
                                // destroyed, is replaced with a fresh enemy before LookAt uses it.
                                if (Player.tag == "Respawn" || (Player.gameObject.GetComponent<HealthAndDamage>().destroyed)) {
                                    Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector,hDamage.myTeam);
                                }
                                LookAt();
                                if (!destroyed && !inAnimation) {
                                    if (!isEnemyInWay) {
                                        isEnemyInWay = true;
                                        StartCoroutine(CheckIfPlayerInMyWay());
                                    }
                                    Chase();
                                    // With line of sight, the choice goes by distance. Example at
                                    // difficulty 1 with a pistol (melee 2, range 11): at 1.5 units
                                    // the melee branch runs; at 8 units the state becomes Shoot
                                    // and the agent stops; at 20 units nothing changes and the
                                    // agent keeps heading to its current destination.
                                    if (DidIHitEnemy()) {
                                        if (distancePlayer < attackFromMelee) {

                                            if (connector.animType == GunType.Knife) {
                                                Attack();
                                            }
                                            else {
                                                if (connector.animType == GunType.Sniper) {
                                                    // A sniper at melee range fires and restarts the
                                                    // target loop when its target is tagged "sniper",
                                                    // and otherwise switches to its first weapon; either
                                                    // way it goes to Shoot.
                                                    if (Player.tag == "sniper") {
                                                        MecanimFire();
                                                        StartCoroutine("ChangeSniperTarget");

                                                    }
                                                    else {
                                                        connector.ChangeWeapon(connector.weapons[0]);
                                                    }
                                                    state = State.Shoot;
                                                }
                                            }

                                            // Any other non-knife weapon at melee range goes to
                                            // Wait. After a random 0.4 to 1 second,
                                            // ChangeWeaponToKnifeDelay may switch to the knife and
                                            // sets Shoot.
                                            if (connector.animType != GunType.Sniper) {
                                                if (connector.animType != GunType.Knife) {
                                                    state = State.Wait;
                                                    Invoke("ChangeWeaponToKnifeDelay", UnityEngine.Random.Range(0.4f, 1));
                                                }
                                            }
                                            // Once within 1.2 units of its destination and not in
                                            // Shoot, the bot picks a new point: near the enemy
                                            // when close enough for melee, near itself when inside
                                            // chase range.
                                            if (state != State.Shoot) {
                                                distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                                if (distanceToDestination <= 1.2f) {
                                                    if (distancePlayer < attackFromMelee) {
                                                        SetRandomPositionNearEnemy();
                                                    }
                                                    else if (distancePlayer < chaseRange) {
                                                        SetRandomPositionNearMe();
                                                    }
                                                }
                                            }
                                        }
                                        else if (distancePlayer < chaseRange) {
                                            if (distancePlayer < attackFromRange) {
                                                state = State.Shoot;
                                                agent.Stop();
                                            }
                                        }
                                        else {
                                            state = State.Chase;
                                            destinationPoint = transform.position;
                                            agent.SetDestination(destinationPoint);
                                        }
                                    }
                                    else {
                                        // Without line of sight the bot only re-picks its
                                        // destination on arrival. Beyond chase range it heads
                                        // straight for the target's position.
                                        distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                        if (distanceToDestination <= 1.2f) {
                                            if (distancePlayer < attackFromMelee) {
                                                SetRandomPositionNearEnemy();
                                            }
                                            else if (distancePlayer < chaseRange) {
                                                SetRandomPositionNearMe();
                                            }
                                            else {
                                                destinationPoint = Player.position;
                                                agent.SetDestination(destinationPoint);
                                            }
                                        }
                                    }
                                }

                                break;
                            // Shoot lasts while the target stays visible; losing sight returns to
                            // Chase.
                            case State.Shoot:

                                if (DidIHitEnemy()) {
                                    LookAt();
                                    if (!destroyed) {
                                        // A knife user whose target is more than attackFromMelee +
                                        // 1 away goes back to a distance weapon; at difficulty 1
                                        // that is beyond 5 units (4 + 1).
                                        if (connector.animType == GunType.Knife && distancePlayer > attackFromMelee + 1) {
                                            Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.1f, 1));
                                            state = State.Chase;
                                        }
                                        else {
                                            // A non-sniper with the target beyond chaseRange + 3
                                            // also goes back to Chase with a distance weapon. A
                                            // sniper in Shoot only turns here, because its shots
                                            // come from ChangeSniperTarget and AIShootOnEnemy.
                                            if (connector.animType != GunType.Sniper && distancePlayer > chaseRange + 3) {
                                                Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.3f, 1));
                                                state = State.Chase;
                                            }
                                            else {
                                                if (connector.animType != GunType.Sniper) {
                                                    distanceToDestination = Vector3.Distance(destinationPoint, transform.position);

                                                    if (distanceToDestination <= 1.2f) {
                                                        if (distancePlayer < attackFromMelee) {
                                                            SetRandomPositionNearEnemy();
                                                        }
                                                        else if (distancePlayer < chaseRange) {
                                                            SetRandomPositionNearMe();
                                                        }
                                                    }
                                                    Chase();
                                                    LookAt();
                                                    Attack();
                                                }
                                            }
                                        }
                                    }
                                }
                                else {
                                    state = State.Chase;
                                }
                                break;
                            // Wait is left only through the Invoke callbacks that set Shoot.
                            case State.Wait:
                                break;
                        }
                }
                // When the game is finished, any AI with an enabled agent stops it, whether or not
                // this client owns it.
                if (gManager.IsGameFinished) {
                    if (agent.enabled) {
                        agent.Stop(true);

                    }
                }
            }
        }
    }

    /// <summary>
    /// Line-of-sight test: a ray from this pivot toward the target's pivot, at most 50 units,
    /// skipping layer 2. It is true only when the first hit is reported as the target's own
    /// transform, so a target farther than 50 units, or hidden behind anything, counts as not
    /// visible.
    /// </summary>
    bool DidIHitEnemy() {
        int ignoredLayers = ~((1 << 2)); //Ignore Raycast
        Vector3 dir = Player.position - transform.position;
        if (Physics.Raycast(transform.position, dir, out hit, 50, ignoredLayers)) {
            if (hit.transform == Player) {
                return true;
            }
            else {
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// Range(0, 100) on ints gives 0 to 99, so "&gt; 70" passes for 71 to 99: a 29% chance to take
    /// weapons[0]. In every case the bot moves to Shoot.
    /// </summary>
    void ChangeWeaponToKnifeDelay() {
        if (UnityEngine.Random.Range(0, 100) > 70) {
            connector.ChangeWeapon(connector.weapons[0]);
        }
        state = State.Shoot;
    }

    /// <summary>
    /// Same 29% roll: weapons[2] on success, otherwise weapons[1]; the bot then moves to Shoot.
    /// </summary>
    void ChangeWeaponToDistanceWeaponDelay() {
        if (UnityEngine.Random.Range(0, 100) > 70) {
            connector.ChangeWeapon(connector.weapons[2]);
        }
        else {
            connector.ChangeWeapon(connector.weapons[1]);
        }
        state = State.Shoot;
    }
    void ShootAIAnimation() {
        MecanimFire();
    }
    /// <summary>
    /// Starts or extends the fire animation. Cancelling the pending ResetMecanimFire means rapid
    /// shots keep layer 1 up, and the coroutine then schedules one reset timed from the latest
    /// shot.
    /// </summary>
    private void MecanimFire() {
        gManager.IsShooting = true;
        anim.SetLayerWeight(1, 1);
        SetStateMachine(MecanimStateMachine.shoot);
        CancelInvoke("ResetMecanimFire");
        StartCoroutine(GetCurrentStateAnimationClipDuration());
    }
    private IEnumerator GetCurrentStateAnimationClipDuration() {
        yield return new WaitForEndOfFrame();
        AnimatorStateInfo animInfo = anim.GetNextAnimatorStateInfo(1);
        animationDuration = animInfo.length;
        CancelInvoke("ResetMecanimFire");

        Invoke("ResetMecanimFire", animationDuration);
    }
    /// <summary>
    /// IsShooting stays true for 0.7 s after the animation ends, and each reset restarts that
    /// timer, so the TPS camera sees one continuous shooting period across back-to-back shots.
    /// </summary>
    private void ResetMecanimFire() {
        CancelInvoke("TpsCameraIsShooting");
        Invoke("TpsCameraIsShooting", 0.7f);
        anim.SetLayerWeight(1, 0);
        SetStateMachine(MecanimStateMachine.none);
    }
    private void TpsCameraIsShooting() {
        gManager.IsShooting = false;
    }
    /// <summary>
    /// Picks a point on a sphere of radius 2 around the target. The offset can be vertical too, so
    /// the height may differ from the ground by up to 2 units.
    /// </summary>
    void SetRandomPositionNearEnemy() {
        if (Player) {
            destinationPoint = UnityEngine.Random.onUnitSphere * 2 + Player.position;
            agent.SetDestination(destinationPoint);
        }
    }
    /// <summary>
    /// Non-snipers wander to a random point within a circle of radius chaseRange at their own
    /// height, up to 100 units away while Chase holds it at 100. Snipers head for a target not
    /// tagged "sniper". Otherwise they stay put, fire, and restart the target loop by name so only
    /// one loop runs.
    /// </summary>
    void SetRandomPositionNearMe() {
        if (connector.animType != GunType.Sniper) {
            Vector2 randomCircle = UnityEngine.Random.insideUnitCircle * chaseRange + new Vector2(transform.position.x, transform.position.z);
            destinationPoint = new Vector3(randomCircle.x, transform.position.y, randomCircle.y);
            agent.SetDestination(destinationPoint);
        }
        else {
            if (Player && Player.tag != "sniper") {
                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
            else {
                destinationPoint = transform.position;
                agent.SetDestination(destinationPoint);

                MecanimFire();
                StopCoroutine("ChangeSniperTarget");
                StartCoroutine("ChangeSniperTarget");
            }
        }
    }
    /// <summary>
    /// Checks once per start despite the loop: it looks for an enemy in front of the FPS camera
    /// (any team in deathmatch, otherwise other teams) and takes it if it is closer than the
    /// current target. After 0.2 s it clears the flag, which ends the loop and lets Update start
    /// the next check.
    /// </summary>
    IEnumerator CheckIfPlayerInMyWay() {
        while (isEnemyInWay) {
            GameObject go;
            if (Constants.DEATHMACH) {
                go = gManager.GetMeEnemyInFront(connector.cameraFPS.gameObject);
            }
            else {
                go = gManager.GetMeEnemyInFrontTeam(connector.cameraFPS.gameObject, hDamage.myTeam);
            }
            if ((go != null) && (Vector3.Distance(transform.position, go.transform.position) < distancePlayer)) {
                Player = go.transform;
            }
            yield return new WaitForSeconds(0.2f);
            isEnemyInWay = false;
        }
    }

    /// <summary>
    /// Only the owner reacts to being hit. A non-sniper turns on its attacker only when not in
    /// Shoot. A sniper in Shoot just retargets. A sniper in any other state switches to weapons[1]
    /// and chases the attacker, and setting isEnemyInWay keeps Update from starting a new in-front
    /// check while it stays true.
    /// </summary>
    public void ChangeWeaponWhenHit(string attackerNetViewID) {
        if (connector.isMine) {
            if (connector.animType != GunType.Sniper) {
                if (state != State.Shoot) {
                    Transform attacker = gManager.GetPlayerFromNetViewID(attackerNetViewID);
                    if ((attacker != null) && (attacker != Player)) {
                        Player = attacker;
                        destinationPoint = Player.position;
                        agent.SetDestination(destinationPoint);
                    }
                }
            }
            else {
                Transform attacker = gManager.GetPlayerFromNetViewID(attackerNetViewID);
                if ((attacker != null) && (attacker != Player)) {
                    if (state == State.Shoot) {
                        Player = attacker;
                    }
                    else {
                        connector.ChangeWeapon(connector.weapons[1]);
                        Player = attacker;
                        destinationPoint = Player.position;
                        agent.SetDestination(destinationPoint);
                        state = State.Chase;
                        isEnemyInWay = true;
                    }
                }
            }
        }

    }
    /// <summary>
    /// Called after a weapon change. A held knife plays the reload cycle; a human needs its
    /// Animator assigned first. With nothing in hand, Bomb refills its clip from the reserve and
    /// Knife plays the cycle. An AI then reloads its parameters, and a sniper heads for the sniper
    /// position.
    /// </summary>
    public void ChangeWeaponReflection() {
        if (connector.weaponInHand != null) {
            if (connector.GunSelected.Type == GunType.Knife) {
                if (!connector.isAI) {
                    if (anim != null) {
                        ReloadMecanimValues();
                    }
                }
                else {
                    ReloadMecanimValues();
                }
            }
        }
        else {
            switch (connector.GunSelected.Type) {
                case GunType.Bomb:
                    // The carried total is split into a full clip and the reserve.
                    int numOfBullets = connector.GunSelected.BulletsNow + connector.GunSelected.BulletsMax;
                    // Example: BulletsNow 1, BulletsMax 7, BulletsInClip 3 gives a total of 8, so
                    // the clip becomes 3 and the reserve 5. A total of 2 leaves the clip at 2 and
                    // the reserve at 0.
                    if (numOfBullets > connector.GunSelected.BulletsInClip) {
                        connector.GunSelected.BulletsNow = connector.GunSelected.BulletsInClip;
                        connector.GunSelected.BulletsMax = numOfBullets - connector.GunSelected.BulletsInClip;
                    }
                    else {
                        connector.GunSelected.BulletsNow = numOfBullets;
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

        if (connector.isAI) {
            SetParams();
            if (connector.GunSelected.Type == GunType.Sniper) {
                // For a sniper, Player is set to the sniper-position transform and used as a
                // destination until SniperColides or ChangeSniperTarget picks a real enemy.
                Player = gManager.GetSniperPosition();
                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
        }
    }
    /// <summary>
    /// Gets the character motor on first use. The Direction float is damped over 0.25 s, and
    /// walking audio follows the motor's own moving flag.
    /// </summary>
    void ReturnToRun() {
        if (Constants.CAN_SHOOT) {
            if (charMotor == null) {
                charMotor = GetComponent<CharacterMotorCS>();
            }
            bool isMoving = charMotor.GetisMovingForAnimationController();
            anim.SetFloat("Direction", h, 0.25f, Time.deltaTime);
            connector.cameraAudio.WalkOrStop(isMoving);
        }
    }
    void ReturnToRunOthers() {
        bool move = false;
        // A move of more than 0.03 units since the last call counts as walking.
        if (Vector3.Distance(oldPos, transform.position) > 0.03f) {
            move = true; // other player walking
        }
        else {
            move = false; // other player not moving
        }
        oldPos = transform.position;
        // An owned AI standing still in Chase gets a new destination: near itself when at melee
        // range, near the enemy inside chase range, otherwise the target's position, or its own
        // position when there is no target. Every other case only updates the Direction parameter
        // and walking audio.
        if (!move && state == State.Chase && connector.isMine) {
            if (distancePlayer < attackFromMelee) {
                SetRandomPositionNearMe();
            }
            else {
                locationCounter++;
                if (distancePlayer < chaseRange) {
                    SetRandomPositionNearEnemy();
                    locationCounter = 0;
                }
                else {
                    if (player != null) {
                        destinationPoint = player.position;
                    }
                    else {
                        destinationPoint = transform.position;
                    }
                    agent.SetDestination(destinationPoint);
                    locationCounter = 0;
                }

                if (locationCounter > 10) {
                    if (player != null) {
                        destinationPoint = player.position;
                    }
                    else {
                        destinationPoint = transform.position;
                    }
                    agent.SetDestination(destinationPoint);
                    locationCounter = 0;


                }
            }
        }
        else {
            anim.SetFloat("Direction", h, 0.25f, Time.deltaTime);
            connector.cameraAudio.WalkOrStop(move);
        }
    }
    #region Setting parameters,changing weapon
    float animationDuration = 0f;
    /// <summary>
    /// Starts the weapon-change animation: weaponType is set to -1 during the change and layer 1
    /// gets full weight. The coroutine schedules ResetAnim, which writes the new weapon type after
    /// the clip length. Without an Animator it logs an error and changes nothing.
    /// </summary>
    public void ChangeWeaponMecanim() {
        if (anim == null) {
            Debug.LogError(gameObject.name + " animator je null !!!");
            return;
        }

        // CAN_SHOOT is a global, so only a non-AI character clears it here until ResetAnim sets it
        // again.
        if (!connector.isAI) {
            Constants.CAN_SHOOT = false;
        }
        anim.SetInteger("weaponType", -1);
        anim.SetLayerWeight(1, 1);
        SetStateMachine(MecanimStateMachine.changeWeapon);
        StartChangeWeaponCoroutine();

        Debug.Log("ChangeWeapon....");
    }
    /// <summary>
    /// Stopping by name first means a quick second change restarts the timing coroutine rather than
    /// running two at once.
    /// </summary>
    void StartChangeWeaponCoroutine() {
        StopCoroutine("ResetAnimCoroutine");
        StartCoroutine("ResetAnimCoroutine");
    }
    /// <summary>
    /// Same one-frame wait as the reload and fire paths, so the length comes from the change-weapon
    /// state layer 1 is entering.
    /// </summary>
    IEnumerator ResetAnimCoroutine() {
        yield return new WaitForEndOfFrame();
        AnimatorStateInfo animInfo = anim.GetNextAnimatorStateInfo(1);
        animationDuration = animInfo.length;
        Invoke("ResetAnim", animationDuration);
    }
    /// <summary>
    /// Ends the change: the state returns to none, layer 1 is released, and weaponType is set to
    /// the selected gun's GunType as an int, so the Animator conditions depend on the GunType
    /// order. A human character may shoot again.
    /// </summary>
    public void ResetAnim() {
        SetStateMachine(MecanimStateMachine.none);
        anim.SetLayerWeight(1, 0);
        anim.SetInteger("weaponType", (int)(connector.GunSelected.Type));
        if (!connector.isAI) {
            Constants.CAN_SHOOT = true;
        }
    }
    #endregion
    #region Setting the explosion position
    /// <summary>
    /// Applies area damage around a projectile's hit point. The radius comes from the projectile's
    /// name: 5 for "rocket_BMFG" and "Frag_Grenade", 4 for "Grenade_AMO", 2 for anything else.
    /// Every "Enemy"-tagged object within the radius, other than this one, takes the gun's full
    /// damage, with no falloff by distance.
    /// </summary>
    public void ExplosionPosition(GameObject goHitPoz) {
        float radije = 2f;
        switch (goHitPoz.name) {
            case "rocket_BMFG":
                radije = 5f;
                break;
            case "Grenade_AMO":
                radije = 4f;
                break;
            case "Frag_Grenade":
                radije = 5f;
                break;
        }
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemys) {
            if (Vector3.Distance(enemy.transform.position, goHitPoz.transform.position) <= radije && enemy != gameObject) {
                // Single player sends a GetDamaged message. Multiplayer uses the team and guard
                // rules with the shooter's name as attacker, then calls CallReceiveExplosionHit
                // once for each enemy in range.
                if (Constants.IS_SINGLE_PLAYER) {
                    enemy.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                }
                else {
                    HealthAndDamage HDscript = enemy.transform.GetComponent<HealthAndDamage>();
                    if (!Constants.DEATHMACH) {
                        if (HDscript.myTeam != hDamage.myTeam) {
                            if ((bool)connector.MyGuardCharConnector) {
                                if (HDscript.connector != connector.MyGuardCharConnector) {
                                    connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                    HDscript.myAttacker = Helpers.GetShooter().name;
                                    HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform),
                                                        Helpers.NetViewID);
                                }
                            }
                            else {
                                HDscript.myAttacker = Helpers.GetShooter().name;
                                HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                            }
                        }
                    }
                    else {
                        if ((bool)connector.MyGuardCharConnector) {
                            if (HDscript.connector != connector.MyGuardCharConnector) {
                                connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                HDscript.myAttacker = Helpers.GetShooter().name;
                                HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                            }
                        }
                        else {
                            HDscript.myAttacker = Helpers.GetShooter().name;
                            HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                        }
                    }
                    connector.CallReceiveExplosionHit(goHitPoz);
                }
            }
        }
    }
    #endregion

    #region Jumping
	/// <summary>
	/// Only sets the Animator's jump bool; movement for the jump is handled elsewhere.
	/// </summary>
	public void Jump(bool jump) {
		anim.SetBool("jump", jump);
    }
    #endregion

    #region Die
    /// <summary>
    /// Sets the Death bool, and for 3.5 s keeps a remote human out of ReturnToRunOthers. The Death
    /// bool itself is not cleared here.
    /// </summary>
    public void Die() {
        //declaring myself dead
        iAmOtherAndDead = true;

        anim.SetBool("Death", true);
        Invoke("IAmOtherAndNotDead", 3.5f);
    }
    void IAmOtherAndNotDead() {
        iAmOtherAndDead = false;
    }
    #endregion

    #region LookAt
    /// <summary>
    /// Turns toward the target only around the vertical axis: x and z of the look rotation are
    /// zeroed so the body does not tilt toward higher or lower targets. A zero offset is skipped
    /// because LookRotation has no direction to use.
    /// </summary>
    void LookAt() {
        Vector3 rotationPos = (Player.position - transform.position);
        if (rotationPos != Vector3.zero) {
            Quaternion rotation = Quaternion.LookRotation(rotationPos);
            rotation.x = 0;
            rotation.z = 0;
            // The blend factor is Time.deltaTime * damping; at 60 fps with damping 10 the bot
            // covers about a sixth of the remaining turn each frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
        }
    }
    #endregion
    #region Attacking
    /// <summary>
    /// Clears any attack-in-progress mark and re-sends the current destinationPoint to the agent;
    /// choosing that point is left to the caller.
    /// </summary>
    void Chase() {
        if (inAnimation) {
            inAnimation = false;
        }
        agent.SetDestination(destinationPoint);
    }
    /// <summary>
    /// Cooldown-gated attack by weapon type. Sniper, Pistol and Egg wait rangeAttackRepeatTime (1
    /// s), Staff and Dynamite wait 2.2 s, and the default waits meleeAttackRepeatTime. ThunderSword
    /// ignores attackTime and uses its own flag. Staff only fires within 40 units and Egg within
    /// 15.
    /// </summary>
    public void Attack() {
        if (Time.time > attackTime) {
            inAnimation = true;
            switch (connector.GunSelected.Type) {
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
                    // An AI with a knife only advances the cooldown here; HitByMelee runs only for
                    // a non-AI character.
                    if (distancePlayer < attackFromMelee) {
                        attackTime = Time.time + rangeAttackRepeatTime;
                        if (!connector.isAI) {
                            HitByMelee();
                        }
                    }
                    break;

                case GunType.nestoNestoNesto:
                    MecanimFire();
                    break;
                case GunType.StaffShooting:
                    if (distancePlayer < 40) {
                        MecanimFire();
                        attackTime = Time.time + rangeElementalAttackRepeatTime;
                        ParticleShoot();
                    }
                    break;
                case GunType.ThunderSword:
                    // canShootForTesla turns false at the shot and back true after a random 0.25 to
                    // 1 second and another 3 to 8 seconds.
                    if (canShootForTesla) {
                        canShootForTesla = false;
                        connector.ShootThunderSwordBot();
                        float timerForWaitingBeforeNextVaweShoot = UnityEngine.Random.Range(3f, 8f);
                        float timerForWaitingBeforeShootAtive = UnityEngine.Random.Range(0.25f, 1f);
                        StartCoroutine(ShootControllerForTesla(timerForWaitingBeforeNextVaweShoot, timerForWaitingBeforeShootAtive));
                    }
                    break;
                case GunType.Dynamite:
                    MecanimFire();
                    attackTime = Time.time + rangeElementalAttackRepeatTime;
                    ParticleShoot();
                    break;
                case GunType.Egg:
                    if (distancePlayer < 15) {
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
    /// Ray from this pivot toward the target, limited to attackToDealDmg (50 for most guns at
    /// difficulty 1, 100 for sniper). A "Player"-tagged hit calls HitEnemy and a "TemeColider" hit
    /// calls HitEnemyHeadShot; both damage the current target rather than the object the ray hit.
    /// </summary>
    void ShootRay() {
        int ignoredLayers = ~((1 << 2)); //Ignore Raycast
        Vector3 dir = Player.position - transform.position;
        
        if (Physics.Raycast(transform.position, dir, out hit, attackToDealDmg, ignoredLayers)) {
            if (hit.transform.tag == "Player" && hit.transform.gameObject != gameObject) {
                HitEnemy();
            }
            else {
                if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != gameObject) {
                    HitEnemyHeadShot();
                }
            }
        }
    }
    /// <summary>
    /// Syncs the shot over the network, then damages the current target under the team and guard
    /// rules, crediting this object's name and network view.
    /// </summary>
    public void HitEnemy() {
        if (Player != null) {
            connector.ShootOverNetwork();
            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
            if (!Constants.DEATHMACH) {
                if (HDscript.myTeam != hDamage.myTeam) {
                    if ((bool)connector.MyGuardCharConnector) {
                        if (HDscript.connector != connector.MyGuardCharConnector) {
                            connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                            HDscript.myAttacker = transform.name;
                            HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform),
                                                GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    else {
                        HDscript.myAttacker = transform.name;
                        HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                    }
                }
            }
            else {
                if ((bool)connector.MyGuardCharConnector) {
                    if (HDscript.connector != connector.MyGuardCharConnector) {
                        connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                        HDscript.myAttacker = transform.name;
                        HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                    }
                }
                else {
                    HDscript.myAttacker = transform.name;
                    HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                }
            }
        }
        else {
            gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector,hDamage.myTeam);
        }
    }
    /// <summary>
    /// Same as HitEnemy but with sparkle, damage truncated after scaling by 1.3, and a global
    /// head-shot notice that appears even when the team check blocks the damage.
    /// </summary>
    public void HitEnemyHeadShot() {

        if (Player != null) {
            connector.StartSparcle();
            connector.ShootOverNetwork();
            connector.Invoke("StopSparcleEffect", 0.15f);

            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
            if (!Constants.DEATHMACH) {
                if (HDscript.myTeam != hDamage.myTeam) {
                    if ((bool)connector.MyGuardCharConnector) {
                        if (HDscript.connector != connector.MyGuardCharConnector) {
                            connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                            HDscript.myAttacker = transform.name;
                            HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    else {
                        HDscript.myAttacker = transform.name;
                        HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                    }
                }
            }
            else {
                if ((bool)connector.MyGuardCharConnector) {
                    if (HDscript.connector != connector.MyGuardCharConnector) {
                        connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                        HDscript.myAttacker = transform.name;
                        HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                    }
                }
                else {
                    HDscript.myAttacker = transform.name;
                    HDscript.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                }
            }
            gManager.ChickNotification(transform.name + " accomplished head shot", false, false, false);
        }
        else {
            gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector,hDamage.myTeam);
        }
    }
    #endregion
    #region Death

    /// <summary>
    /// Each call makes the bot faster and widens its chase range: chaseRange 15 becomes 19, and
    /// moveSpeed rises by 0.2.
    /// </summary>
    public void ApplyDamage() {
        moveSpeed += 0.2f;
        lookAtDistance = 25f;
        chaseRange += 4f;

    }
    /// <summary>
    /// Stops the legacy Animation component and clears the destroyed and attack marks so the bot
    /// can act again.
    /// </summary>
    public void ResetMe() {
        GetComponent<Animation>().Stop();
        destroyed = false;
        moveSpeed = 5f;
        inAnimation = false;
    }
    public void Reset() {
        moveSpeed = 5f;
        inAnimation = false;
    }

    /// <summary>
    /// Performs one AI shot (damage ray, fire animation, sound) and clears the attack mark after
    /// rangeAttackRepeatTime seconds.
    /// </summary>
    IEnumerator ShootAI() {
        ShootRay();
        ShootAIAnimation();
        connector.WeaponAudio.StartShooting();
        yield return new WaitForSeconds(rangeAttackRepeatTime);
        inAnimation = false;
    }
    
    /// <summary>
    /// Melee damage for an owned, living bot with a target. The target must be within
    /// attackFromMelee - 1.5: 2.5 units for a difficulty-1 knife (4 - 1.5), 0.5 units with the
    /// default 2. Any exception in the damage step is caught and logged.
    /// </summary>
    public void MakeDamageWithDamage() {
        if (connector.isMine) {
            if (!destroyed) {
                if (Player != null) {
                    try {
                        float dist = Vector3.Distance(player.transform.position, transform.position);
                        if (dist <= attackFromMelee - 1.5f) {
                            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
                            if (!Constants.DEATHMACH) {
                                if (HDscript.myTeam != hDamage.myTeam) {
                                    if ((bool)connector.MyGuardCharConnector) {
                                        if (HDscript.connector != connector.MyGuardCharConnector) {
                                            connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                            HDscript.myAttacker = transform.name;
                                            HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform),
                                                                GetComponent<NetworkView>().viewID.ToString());
                                        }
                                    }
                                    else {
                                        HDscript.myAttacker = transform.name;
                                        HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                            }
                            else {
                                if ((bool)connector.MyGuardCharConnector) {
                                    if (HDscript.connector != connector.MyGuardCharConnector) {
                                        connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                        HDscript.myAttacker = transform.name;
                                        HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                                else {
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                        }
                    }
                    catch (Exception e) {
                        Debug.Log("greska" + e.Message);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Melee picks one of four clips at random; otherwise a clip path is taken from the selected
    /// gun. PlayOneShot lets overlapping attacks layer their sounds.
    /// </summary>
    void AttackSound(bool melee) {
        if (melee) {

            int rndSound = UnityEngine.Random.Range(0, 4);
            switch (rndSound) {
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
        else {
            GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.GunSelected.PathToWeaponAudio[UnityEngine.Random.Range(0, connector.GunSelected.PathToWeaponAudio.Length - 1)], typeof(AudioClip));
        }
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
    }
    #endregion
    // Set attack and damage paramater depending on level in GameDeathmatch
    void SetParams() {
        // Only difficulty 1 sets values for every weapon type; difficulty 2 covers Pistol and
        // Shotgun only. Any other combination keeps whatever the fields held before. A sniper's
        // chaseRange of 0 is overridden to 100 while in Chase.
        switch (Constants.DIFICULTY) {
            case 1:
                switch (connector.animType) {
                    case GunType.Pistol:
                        chaseRange = 6;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 50;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    case GunType.Shotgun:
                    case GunType.Rifle:

                    case GunType.MachineGun:
                    case GunType.GrenadeLauncher:
                        chaseRange = 15;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 50;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    case GunType.Sniper:
                        chaseRange = 0;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 100;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;

                    case GunType.Knife:
                        chaseRange = 2;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 3;
                        attackFromMelee = 4;
                        attackFromRange = 4;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        rangeElementalAttackRepeatTime = 2.2f;
                        lookAtDistance = 25f;
                        break;


                    case GunType.StaffShooting:

                    case GunType.Egg:
                        chaseRange = 2;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 3;
                        attackFromMelee = 7;
                        attackFromRange = 2;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        rangeElementalAttackRepeatTime = 2.2f;
                        lookAtDistance = 25f;

                        break;
                    case GunType.Tesla:
                    case GunType.ForceLightning:
                    case GunType.ThunderSword:
                    case GunType.nestoNesto:
                        chaseRange = 2;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 10;
                        attackFromMelee = 1;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    default:
                        chaseRange = 15;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 50;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                }
                break;
            case 2:
                switch (connector.animType) {
                    case GunType.Pistol:
                        lookAtDistance = 25f;
                        chaseRange = 8f;
                        moveSpeed = 8f;
                        damping = 6;
                        attackFromMelee = 2f;
                        attackFromRange = 11f;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        break;
                    case GunType.Shotgun:
                        lookAtDistance = 25f;
                        chaseRange = 8f;
                        moveSpeed = 8f;
                        damping = 6;
                        attackFromMelee = 2f;
                        attackFromRange = 11f;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        break;
                }
                break;
        }
    }

	/// <summary>
	/// Targets whatever Helpers.GetShooter returns.
	/// </summary>
	public void SetShooter() {
		Player = Helpers.GetShooter().transform;
	}

    /// <summary>
    /// Reached when the sniper-position marker is hit: the bot stops on the spot, switches to
    /// Shoot, fires once, and starts the target loop.
    /// </summary>
    public void SniperColides(Transform sniperCollider) {
        if (Player == sniperCollider) {
            destinationPoint = transform.position;
            agent.SetDestination(destinationPoint);
            agent.Stop();
            state = State.Shoot;
            MecanimFire();
            StartCoroutine("ChangeSniperTarget");
        }
    }
    /// <summary>
    /// Endless loop stopped only by name. Every 1.5 s, when not in the shop or paused and no aim is
    /// in progress, it asks the game manager for a sniper target and starts AIShootOnEnemy on it.
    /// </summary>
    IEnumerator ChangeSniperTarget() {
        while (true) {
            if (!gManager.inShop && !Constants.PAUSED && agent != null) {
                if (!inRotation) {
                    GameObject go = gManager.GetMeEnemyforSniper(connector.cameraFPS.gameObject);
                    if (go != null) {
                        Player = go.transform;
                        inRotation = true;
                        StartCoroutine(AIShootOnEnemy());
                    }
                }
            }
            yield return new WaitForSeconds(1.5f);
        }



    }
    /// <summary>
    /// Each frame turns toward the target. Within 10 degrees it casts a ray from the FPS camera to
    /// the target's "Teme" child. The hit counts only when the collider's parent is the target, and
    /// any ray result ends the aim so ChangeSniperTarget can choose again. Above 10 degrees it
    /// keeps turning.
    /// </summary>
    IEnumerator AIShootOnEnemy() {
        while (inRotation) {

            if (Player != null) {
                LookAt();
                float angle = Vector3.Angle(Player.position - transform.position, transform.forward);

                if (Vector3.Angle(Player.position - transform.position, transform.forward) < 10) {
                    int ignoredLayers = ~((1 << 2)); //Ignore Raycast
                    Ray ray = new Ray(connector.cameraFPS.transform.position, Player.transform.FindChild("Teme").transform.position - connector.cameraFPS.transform.position);
                    Debug.DrawRay(connector.cameraFPS.transform.position, (Player.transform.position - connector.cameraFPS.transform.position) * 50, Color.blue);
                    if (Physics.Raycast(ray, out hit, attackToDealDmg, ignoredLayers)) {
                        if (hit.transform.parent == Player) {
                            connector.StartSparcle();
                            connector.ShootOverNetwork();
                            connector.Invoke("StopSparcleEffect", 0.15f);
                            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
                            if (!Constants.DEATHMACH) {
                                if (HDscript.myTeam != hDamage.myTeam) {
                                    if ((bool)connector.MyGuardCharConnector) {
                                        if (HDscript.connector != connector.MyGuardCharConnector) {
                                            connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                            HDscript.myAttacker = transform.name;
                                            HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform),
                                                                GetComponent<NetworkView>().viewID.ToString());
                                        }
                                    }
                                    else {
                                        HDscript.myAttacker = transform.name;
                                        HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                            }
                            else {
                                if ((bool)connector.MyGuardCharConnector) {
                                    if (HDscript.connector != connector.MyGuardCharConnector) {
                                        connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                        HDscript.myAttacker = transform.name;
                                        HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                                else {
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited(connector.GunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                }
                            }

                            inRotation = false;

                        }
                        else {
                            inRotation = false;
                        }
                    }
                    else {
                        inRotation = false;
                    }
                }
            }
            else {
                inRotation = false;
            }

            yield return new WaitForEndOfFrame();
        }
    }
    #region Respawn player in Deathmatch

    /// <summary>
    /// Restores a bot after MovePlayerToStartingPos: the avatar and held weapon are shown, health
    /// is filled, and slot 2 gets a weapon chosen from the character's list and equipped. A
    /// non-sniper gets a new enemy target; the agent is re-enabled only when a target exists.
    /// </summary>
    public void RespawnPlayer() {
        connector.avatarCustomSkin.UnHideAvatar();
        GameObject weaponInHand = connector.CheckHand(connector.GunSelected.NameStatic);
        if (weaponInHand != null) {
            weaponInHand.SetActive(true);
        }
        isEnemyInWay = false;
        hDamage.SetMaxHealth();
        Player = null;
        connector.weapons[2] = GunDefinition.ShooseAIWepon(connector.Character.weapons);
        connector.ChangeWeapon(connector.weapons[2]);
        Player = null;
        if (connector.animType != GunType.Sniper) {
            Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector,hDamage.myTeam);
        }
        if (connector.isMine) {
            state = State.Chase;
        }
        if (Player != null) {
            destinationPoint = Player.position;
            agent.enabled = true;
            agent.SetDestination(destinationPoint);
        }
        destroyed = false;
    }
    /// <summary>
    /// Hides the bot, marks it destroyed so Chase does nothing, stops its movement and sniper loop,
    /// and moves it to a far spawn point. In deathmatch the team for spawn selection is random:
    /// Range(1, 3) gives 1 or 2.
    /// </summary>
    public void MovePlayerToStartingPos() {
        connector.avatarCustomSkin.HideAvatar();
        GameObject weaponInHand = connector.CheckHand(connector.GunSelected.NameStatic);
        if (weaponInHand != null) {
            weaponInHand.SetActive(false);
        }
        destroyed = true;
        destinationPoint = transform.position;
        agent.SetDestination(destinationPoint);
        inRotation = false;
        StopCoroutine("ChangeSniperTarget");

        if (!Constants.DEATHMACH) {
            transform.position = gManager.GetSpawnPositionAsFarAsCan(transform,hDamage.myTeam);
        }
        else {
            int team = UnityEngine.Random.Range(1, 3);
            transform.position = gManager.GetSpawnPositionAsFarAsCan(transform,team);
        }

        // RespawnPlayer is scheduled for 1.5 s later only while fewer than 7 network connections
        // exist.
        if (Network.connections.Length < 7) {
            Invoke("RespawnPlayer", 1.5f);
        }
    }

    /// <summary>
    /// A joining enemy becomes the target only when the bot has none.
    /// </summary>
    public void EnemyJoined(Transform enemy) {
        if (Player == null) {
            Player = enemy;
        }
    }
    /// <summary>
    /// Retargets only when the enemy that left was the current target.
    /// </summary>
    public void EnemyLeaved(Transform enemy) {
        if (Player == enemy) {
            Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector,hDamage.myTeam);
        }
    }

    /// <summary>
    /// When the dead player was the current target, a new one is chosen excluding it, and the
    /// in-front check is re-armed. Matching names and view IDs for victim and attacker produce a
    /// suicide notice instead of a kill notice.
    /// </summary>
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId) {
        if (gManager.GetPlayerFromNetViewID(netviewId) == Player) {
            Player = gManager.GetEnemyForMeExclude(Player, connector.MyGuardCharConnector,hDamage.myTeam);
            isEnemyInWay = false;
        }
        if (destroyedPlayer == attacker && netviewId == attackersViewId) {
            gManager.GlobalNotification((destroyedPlayer + " suicide"), true);
        }
        else {
            gManager.GlobalNotification((attacker + " killed " + destroyedPlayer), true);
        }

    }
    #endregion

    #region EventsForAnimationInFPS

    /// <summary>
    /// Clones the HUD's "UI Camera" next to it and splits the screen: the original draws into the
    /// left half, and the clone's viewport starts at x 0.5.
    /// </summary>
    void CreateVRCamera() {
        Camera cam = gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();
        GameObject newGo = GameObject.Instantiate(cam.gameObject) as GameObject;
        newGo.transform.parent = cam.transform.parent;
        newGo.transform.position = cam.gameObject.transform.position;
        Camera newCam = newGo.GetComponent<Camera>();
        newCam.CopyFrom(cam);
        cam.rect = new Rect(0, 0, 0.5f, 1);
        newCam.rect = new Rect(0.5f, 0, 1, 1);
    }
    /// <summary>
    /// Waits frame by frame until the HUD's parent object is active, since the camera to clone
    /// lives under it.
    /// </summary>
    IEnumerator NewVRCam() {
        GameObject hudGO = gManager.pnlHud.gameObject.transform.parent.gameObject;
        if (hudGO.activeInHierarchy) {
            CreateVRCamera();
        }
        else {
            while (!hudGO.activeInHierarchy) {
                yield return new WaitForEndOfFrame();
            }
            CreateVRCamera();
        }
    }
    /// <summary>
    /// Binds the avatar's Animator before anything else, because Initialize's follow-up and
    /// ChangeWeaponMecanim both use it. The weapon change at the end sends the current weapon type
    /// to the new Animator.
    /// </summary>
    public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
    {
        anim = goAvatar.GetComponent<Animator>();
        initialized = true;
        connector = con;
        Initialize();
        ChangeWeaponMecanim();
    }
    /// <summary>
    /// Rebinds to the new avatar's Animator and replays the weapon change so it gets the current
    /// weaponType.
    /// </summary>
    public void ToggleTPSCamera(GameObject goAvatar) {
        anim = goAvatar.GetComponent<Animator>();
        ChangeWeaponMecanim();
    }
    public void PlayAnimation() {
    }
    public void CameraFPSOnOff(bool camBool) {
        connector.cameraFPS.enabled = camBool;
    }
    private void CreateVRCameraOrWait() {
        StartCoroutine("NewVRCam");
    }

    public Transform GetPlayer() {
        return player;
    }

    /// <summary>
    /// Disabling the component stops Update, but coroutines and Invokes already started on it keep
    /// running.
    /// </summary>
    public void StopMonster() {
        enabled = false;
    }
    /// <summary>
    /// The total lockout is the sum of both waits: for example 0.5 s plus 5 s gives 5.5 s, and
    /// overall it lies between 3.25 and 9 seconds.
    /// </summary>
    IEnumerator ShootControllerForTesla(float timer, float waitTimer) {
        yield return new WaitForSeconds(waitTimer);
        canShootForTesla = false;
        yield return new WaitForSeconds(timer);
        canShootForTesla = true;
    }
    #endregion
    /// <summary>
    /// Handler for the game manager's finished event: true disables the component and shuts the
    /// agent off, false re-enables the component and turns the agent back on only for an owned AI.
    /// </summary>
    void StartStopMe(bool StopOrStart) {
        if (StopOrStart) {
            enabled = false;
            if (agent.enabled) {
                agent.Stop();
                agent.enabled = false;
            }
        }
        else {
            enabled = true;
            if (connector.isMine && connector.isAI) {
                agent.enabled = true;
            }
        }
    }

    /// <summary>
    /// Keeps the local copy and the Animator parameter in step.
    /// </summary>
    public void SetStateMachine(MecanimStateMachine state) {
        myStateMachine = state;
        anim.SetInteger("MecanimStateMachine", (int)myStateMachine);
    }

    public MecanimStateMachine GetStateMachine() {
        return myStateMachine;
    }

	#region Dancing
	/// <summary>
	/// A dance ID outside 1 to 2, including the default -1, becomes a random 1 or 2 (Range(1, 3) on
	/// ints). The agent stops and layer 1 is released. While the Dance bool is set, Update returns
	/// at once, so all movement and AI logic pause until StopDance.
	/// </summary>
	public void StartDance(int danceID = -1) {
        if(danceID < 1 || danceID > 2) {
            danceID = UnityEngine.Random.Range(1, 3);
            Debug.Log("Random ID "+danceID);
        }
        agent.Stop();
        anim.SetBool("Dance", true);
        anim.SetInteger("DanceID", danceID);
        anim.SetLayerWeight(1, 0f);
    }

    /// <summary>
    /// Clears the dance bool and ID so Update resumes on the next frame; layer 1 stays at zero
    /// weight until another animation raises it.
    /// </summary>
    public void StopDance()
    {
        anim.SetBool("Dance", false);
        anim.SetInteger("DanceID", -1);
        anim.SetLayerWeight(1, 0f);
    }
	
	/// <summary>
	/// Reads the Animator parameter directly, so the Animator is the single source for whether a
	/// dance is active.
	/// </summary>
	private bool IsDancing() {
        return anim.GetBool("Dance");
	}
    #endregion
}
