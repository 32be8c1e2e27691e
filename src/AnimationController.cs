/*
 * Drives character animation, AI combat and the damage and targeting around them for one
 * character, which may be the local player, a networked copy or a bot. It starts with
 * StartFromCharConnector or SetAnimsOnAvatar, which set connector and call Initialize; only
 * SetAnimsOnAvatar assigns anim, which the animation calls use. Update then picks clips from each
 * character's movement and equipped GunType, and for a bot this machine owns it runs a
 * Chase/Shoot/Wait state machine on a NavMeshAgent toward the target in Player. Hits go through
 * HealthAndDamage.JustHited with team and guard checks, and several coroutines and Invoke
 * callbacks change state, target and weapon later.
 */
using UnityEngine;
using System.Collections;

public class AnimationController : MonoBehaviour, IAnimConnector
{
    /// <summary>
    /// distance holds the last melee ray distance; maxDistance is the cutoff, so a melee hit only
    /// counts when it is closer than 2 units, even if the ray reaches further.
    /// </summary>
    float distance, maxDistance = 2f;
    bool jumping = false;
    BombPool allBombs;

    /// <summary>
    /// Clip names for the local player's own avatar, used by index; for example 2 is "Reload", 3 is
    /// "HitKnife", 5 is "Shoot" and 8 is "HitElemental".
    /// </summary>
    string[] animName = new string[] { 
        "Walk", "WalkGun", "Reload", "HitKnife", "Static", "Shoot", "ShootGun", 
        "StaticGun", "HitElemental", "DropBomb", "HitElementalTesla"
    };
    /// <summary>
    /// Clip names for bots and remote characters, used by index; several names appear at more than
    /// one index, so each index is chosen by weapon type in the switches below rather than by
    /// unique name.
    /// </summary>
    string[] animNameOther = {
        "Run Onehanded",    //0
        "Run Twohanded",    //1
        "Death Onehanded",  //2
        "Death Twohanded",  //3
        "Run Onehanded",    //4
        "Death Twohanded",  //5
        "Run Twohanded",    //6
        "Death Twohanded",  //7
        "Run Onehanded",    //8
        "Death Onehanded",  //9
        "Idle Avatar",      //10
        "Idle Onehanded",   //11
        "Idle Twohanded",   //12
        "Idle Twohanded",   //13
        "Idle Twohanded",    //14
        "Idle Onehanded",    //15
        "HitKnife",          //16
        "Shoot OneHanded",    //17
        "Shoot TwoHanded",    //18
        "Shoot StaticOneHanded", //19
        "Shoot StaticTwoHanded" //20
        , "HitKnifeParticle"  //21
    };

    /// <summary>
    /// Position at the previous movement check, compared each frame to tell whether a remote
    /// character or bot has moved.
    /// </summary>
    Vector3 oldPos = Vector3.zero;
    Vector3 lastPos = Vector3.zero;
    /// <summary>
    /// Set by Die and cleared 3.5 s later by IAmOtherAndNotDead; while true, Update does not let
    /// ReturnToRunOthers replace the death clip on a remote player.
    /// </summary>
    bool iAmOtherAndDead = false;
    /// <summary>
    /// True while a CheckIfPlayerInMyWay coroutine is pending, so the Chase state starts at most
    /// one at a time.
    /// </summary>
    bool isEnemyInWay = false;
    /// <summary>
    /// True while AIShootOnEnemy is aiming at a sniper target; ChangeSniperTarget picks no new
    /// target until it is false again.
    /// </summary>
    bool inRotation = false;

    /// <summary>
    /// Gates ThunderSword attacks in Attack; ShootControllerForTesla sets it back to true.
    /// </summary>
    private bool canShootForTesla = true;

    private Vector3 moveDirection = Vector3.zero;
    private bool destinationRun = false;
    /// <summary>
    /// Current NavMeshAgent goal; most repositioning code writes it first and then passes it to
    /// SetDestination, and Chase sends it again on each call.
    /// </summary>
    private Vector3 destinationPoint = Vector3.zero;
    public bool destroyed = false;
    /// <summary>
    /// Bot behaviour: Chase moves toward or around the target, Shoot stays and attacks, and Wait
    /// does nothing until an Invoke callback sets another state.
    /// </summary>
    private enum State { Chase, Shoot, Wait }
    private float lookAtDistance = 25f;
    private float chaseRange = 8f;
    private float moveSpeed = 8f;
    private float damping = 2f;
    public float attackFromMelee = 2f;
    private float attackFromRange = 15f;
    private int meleeAttackRepeatTime = 1;
    private float rangeAttackRepeatTime = 1f;
    private float rangeElementalAttackRepeatTime = 2.2f;
    public float attackToDealDmg = 3f;
    private float lookSmoother = 3f;
    private GameObject bulletPrefab;
    private GameObject bulletSpawn;
    private GameObject rocketPrefab;
    public GameObject[] rocket;
    private Transform roketTransform;
    private HealthAndDamage hDamage;
    private CharacterMotorCS charMotor;
    private NavMeshAgent agent;
    RaycastHit hit;
    public Transform player;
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
    /// Defaults to Chase; Initialize sets Wait for bots owned by another machine, and only the
    /// owner runs the state machine in Update.
    /// </summary>
    private State state;
    private Animation anim;
    private GameManager gManager;
    public GameObject weaponGameObject;
    /// <summary>
    /// Set while Attack runs; the Chase state only moves and attacks when it is false, and Chase
    /// clears it.
    /// </summary>
    private bool inAnimation;
    private int locationCounter = 0;
    /// <summary>
    /// Distance to Player, refreshed each Update for an owned bot and read by the range checks in
    /// Update, Attack and ReturnToRunOthers.
    /// </summary>
    public float distancePlayer = 0;
    /// <summary>
    /// Earliest Time.time for the next Attack; Attack does nothing until Time.time passes it.
    /// </summary>
    private float attackTime;
    private float distanceToDestination;
    private float v;
    private float h;
    private float lookWeight;
    private Transform targetHeadLooking;
    private CharConnector connector;
    private bool initialized;
    /// <summary>
    /// Material index for the next thrown egg; ParticleShoot passes it to the bomb pool and then
    /// rolls a new one.
    /// </summary>
    private int EggRandomSkinIndex;
    /// <summary>
    /// Setup entry that takes the connector and runs Initialize without assigning anim;
    /// SetAnimsOnAvatar is the entry that also binds the Animation.
    /// </summary>
    public void StartFromCharConnector(CharConnector cCon){
        initialized = true;
        connector = cCon;
        Initialize();
    }

    /// <summary>
    /// Finds the scene's BombPool, which ParticleShoot uses for every thrown weapon.
    /// </summary>
    void Start(){
        allBombs = FindObjectOfType<BombPool>();
    }

    /// <summary>
    /// Only Reload does anything here: it plays clip 2 ("Reload"); every other value just breaks.
    /// </summary>
    private void AnimationEvent(AnimEnum animEnum){
        switch (animEnum){
            case AnimEnum.Shoot: 
                break;
            case AnimEnum.Reload:
                anim.Play(animName[2]);
                break;
            case AnimEnum.walk: break;
            case AnimEnum.idle: break;
            default: break;
        }
    }

	/// <summary>
	/// Wires this controller to the connector's game manager and health, subscribes to game events
	/// and sets up the agent and state by role (human or AI, owned or remote). connector must be
	/// set by the caller or exist as a component on this object, since gManager and hDamage are
	/// read from it.
	/// </summary>
	private void Initialize() {
        if (connector == null){
            connector = transform.GetComponent<CharConnector>();
        }
        // agent is fetched before StartStopMe can run below, because StartStopMe reads
        // agent.enabled.
        agent = transform.GetComponent<NavMeshAgent>();
        gManager = connector.gManager;
        hDamage = connector.hDamage;
        // Subscribing first and then checking IsGameFinished means a character created after the
        // game ended is stopped at once, and the event covers later changes.
        gManager.onGameIsFinished += StartStopMe;
        if (gManager.IsGameFinished)
            StartStopMe(true);

        // Human characters: in multiplayer the agent is turned off because movement comes from
        // input or the network, and only the owned copy loads the rocket prefab.
        if (!connector.isAI){
            if (!Constants.IS_SINGLE_PLAYER)
                agent.enabled = false;
            if (connector.isMine){
                bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
            }
        }
        else{
			if(!Constants.IS_SINGLE_PLAYER)
			    agent = transform.GetComponent<NavMeshAgent>();
            // A bot owned by another machine only mirrors animations, so it waits with its agent
            // off; the owned bot drives the agent and starts in Chase.
            if (!connector.isMine){
                state = State.Wait;
                agent.enabled = false;
            }
            else{
                agent.enabled = true;
                bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
            }
            if (connector.isMine)
                state = State.Chase;
        }
        // Bot-only setup: attackTime starts at one frame's deltaTime so the first attack is not
        // delayed, SetParams applies difficulty values, and join and leave events keep Player
        // pointing at a live enemy.
        if (connector.isAI){
            attackTime = Time.deltaTime;
            SetParams();
            gManager.enemyArrived += EnemyJoined;
            gManager.enemyDisconnected += EnemyLeaved;
            if (Player == null){
                Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
            }
        }
    }

    /// <summary>
    /// Fires the equipped weapon for the player's avatar by GunType: most firearms notify the
    /// network, start audio, tell the game manager, show a muzzle flash and play a shoot clip.
    /// Elemental types hand off to connector methods, and Bomb, Dynamite and Egg only play clip 8,
    /// with the throw itself coming from ParticleShoot.
    /// </summary>
    public void Shoot(){
        switch (connector.animType){
            case GunType.Pistol:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                // The flash is turned off 0.15 s later through Invoke on the connector, so each
                // shot shows a short flash.
                connector.Invoke("StopSparcleEffect", 0.15f);
                anim.Play(animName[6]);
                if (connector.animWeapon.GetClip("Shoot") != null)
                    connector.animWeapon.Play("Shoot");
                break;
            case GunType.Shotgun:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                anim.Play(animName[5]);
                connector.Invoke("StopSparcleEffect", 0.15f);
                break;
            case GunType.Rifle:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                anim.Play(animName[5]);
                connector.Invoke("StopSparcleEffect", 0.15f);
                break;
            // The sniper flash only shows when IsSniperVisibleForSparkle returns false; "AWP" and
            // "SniperX" hide the scope and wait for a reload before the next shot, while other
            // sniper rifles fire automatically.
            case GunType.Sniper:
                {
                    connector.ShootOverNetwork();
                    connector.WeaponAudio.StartShooting();
                    anim.Play(animName[5]);
                    if (gManager.IsSniperVisibleForSparkle() == false){
                        connector.StartSparcle();
                        connector.Invoke("StopSparcleEffect", 0.15f);
                    }
                    if (connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX")
                    {
                        gManager.HideSniper();
                        gManager.CallCanShootAfterReload();
                    }
                    else
                        gManager.AutomaticShootFromCharacter();
                }
                break;
            case GunType.Bomb:
                anim.Play(animName[8]);
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                break;
            case GunType.MachineGun:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                connector.Invoke("StopSparcleEffect", 0.15f);
                break;
            // The grenade launcher fires real physics projectiles from a pool built on first use.
            case GunType.GrenadeLauncher:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                // The pool is built only when the array is empty: ten grenades are spawned at the
                // launcher muzzle, parented under a new empty GameObject, and disabled until
                // fired.
                if (rocket.Length == 0)
                {
                    GameObject go = new GameObject();
                    if (rocketPrefab == null)
                    {
                        rocketPrefab = (GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
                    }
                    roketTransform = connector.weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;
                    rocket = new GameObject[10];
                    for (int i = 0; i < 10; i++)
                    {
                        rocket[i] = (GameObject)Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);
                        rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
                        rocket[i].transform.parent = go.transform;
                        rocket[i].SetActive(false);
                        // The name matters: ExplosionPosition gives objects named "Grenade_AMO" a
                        // 4-unit damage radius.
                        rocket[i].name = "Grenade_AMO";
                    }
                }
                // Searches for the first inactive grenade. If the loop reaches index 9 without
                // one, it sets counter back to -1 and stops, so with all ten in flight no grenade
                // is launched.
                int counter = -1;
                bool found = false;

                do
                {
                    counter++;
                    if (!rocket[counter].activeInHierarchy)
                    {
                        found = true;
                    }
                    if (counter == 9 && found == false)
                    {
                        found = true;
                        counter = -1;
                    }

                } while (found == false);

                // The reused grenade's velocity is cleared before the forward force of 1000 is
                // applied, so each throw starts from rest.
                if (counter >= 0)
                {
                    rocket[counter].transform.position = roketTransform.position;
                    rocket[counter].transform.rotation = roketTransform.rotation;
                    rocket[counter].SetActive(true);
                    rocket[counter].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    rocket[counter].GetComponent<Rigidbody>().AddForce(roketTransform.forward * 1000);
                }
                gManager.AutomaticShootFromCharacter();
                break;
            // The knife only crossfades to "HitKnife" here; the damage comes from HitByMelee.
            case GunType.Knife:
                connector.ShootOverNetwork();
                gManager.AutomaticShootFromCharacter();
                anim.CrossFade(animName[3]);
                break;
            case GunType.nesto:
                break;
            // Tesla, ForceLightning and ThunderSword play no clip here; the connector methods
            // handle their effects.
            case GunType.Tesla:
                connector.ShootTesla();
                break;
            case GunType.ForceLightning:
                connector.ShootLightning();
                break;
            case GunType.StaffShooting:
                connector.ShootOverNetwork();
                anim.Play(animName[8]);
                break;
            case GunType.ThunderSword:
                connector.ShootThunderSword();
                break;
            case GunType.Dynamite:
            case GunType.Egg:
                anim.Play(animName[8]);
                break;
            default:
                break;
        }
    }

    public void BombShoot() {
    }

    /// <summary>
    /// Throws a pooled projectile (bomb, dynamite, egg or elemental shot) toward an aim point. The
    /// local shooter aims by camera raycast; any other caller, such as a bot from Attack, aims at
    /// Player.
    /// </summary>
    public void ParticleShoot(){
        // ~4 clears only bit 2, so the ray tests every layer except layer 2.
        int layerMask = 4;
        layerMask = ~layerMask;
        bool aiShoter = false;
        Vector3 cameraEulerAngle = Vector3.zero;
        Vector3 hitPoint = Vector3.zero;
        Ray ray = new Ray();
        // The local shooter aims through the screen centre in first person, or through the
        // accuracy spot of the "Camera_TPS" child camera in third person.
        if (this.gameObject == Helpers.GetShooter()){
            if (!Constants.TPS_CAMERA){
                GameObject go = Helpers.GetMainCameraGO();
                ray = go.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));
            }
            else{
                Camera camTPS = Helpers.GetMainCameraGO().transform.Find("Camera_TPS").GetComponent<Camera>();
                ray = camTPS.ScreenPointToRay(gManager.GetSpotByAccuracy());
            }                
        }
        else{
            // Any other character counts as an AI shooter; its aim point and angles are set from
            // Player and its own transform further down.
            aiShoter = true;
            ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
        }
        RaycastHit hit;
        // Only hits on tagged objects other than "Elemental Bullet" set hitPoint; a miss or an
        // untagged hit within 1000 units leaves hitPoint at Vector3.zero.
        if (aiShoter == false){
            if (Physics.Raycast(ray, out hit, 1000f, layerMask) && hit.transform.tag != "Untagged"
                && hit.transform.tag != "Elemental Bullet"){
                hitPoint = hit.point;
            }
            cameraEulerAngle = Helpers.GetMainCameraGO().transform.eulerAngles;
        }
        else {
            // AI throws aim straight at the target's position and use the body's own rotation
            // instead of the camera's.
            hitPoint = player.position;
            cameraEulerAngle = transform.eulerAngles;
        }

        string netid = GetComponent<NetworkView>().viewID.ToString();
        // go1 is the weapon model in the hand, if any; for "Egg" its mesh gets the current random
        // egg material before and after the throw.
        GameObject go1 = connector.CheckHand(connector.GunSelected.NameStatic);
        if(go1 != null){
            if (connector.GunSelected.NameStatic == "Egg")
                (go1.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>() as MeshRenderer).material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
        // The pool maps the gun's ID to a throwable ID and spawns from bulletSpawn with the
        // angles, aim point, this object's network view ID and the egg skin index.
        GameObject bomb = allBombs.GetBomb(allBombs.GetThrowableID(connector.GunSelected.ID), connector.bulletSpawn.transform.position,
            cameraEulerAngle, hitPoint, netid, EggRandomSkinIndex);

        // Only dynamite takes ammo here, one per throw, and the HUD count is refreshed at once.
        if(connector.GunSelected.Type == GunType.Dynamite){
            connector.GunSelected.BulletsNow--;
            gManager.ShowBullets();
        }
        if (go1 != null){
            if (connector.GunSelected.NameStatic == "Egg")
                (go1.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>() as MeshRenderer).material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
        // The pool can return null, so setup and the local shot run only when an object came back;
        // SetEnviroLocal is called only when the weapon's force flag is off.
        if (bomb != null) {
            WeaponBehaviour bombScript = bomb.GetComponent<WeaponBehaviour>();
            allBombs.SetupAndShootLocal(bomb, (int)bombScript.weaponType, EggRandomSkinIndex, connector);
            if(!bombScript.force)
                bombScript.SetEnviroLocal(connector.isMine);
        }
        // Dynamite and eggs are thrown without the firing sound.
        if (connector.animType != GunType.Dynamite && connector.animType != GunType.Egg)
            connector.WeaponAudio.StartShooting();

        //Randomize egg color after Egg is used
        if (go1 != null && connector.GunSelected.NameStatic == "Egg"){
            // Random.Range with ints excludes the upper bound, so the index is 0 to count-1; the
            // egg in hand shows the colour the next throw will use.
            EggRandomSkinIndex = UnityEngine.Random.Range(0, gManager.allMaterialForEggs.Count);
            (go1.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>() as MeshRenderer).material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
    }

    /// <summary>
    /// Melee hit test for the local player: a ray from the main camera through the accuracy spot,
    /// as long as attackToDealDmg, but any hit at 2 units or more is ignored. With attackToDealDmg
    /// 3, a target found at 2.5 units takes no damage.
    /// </summary>
    public void HitByMelee(){
        RaycastHit hit;
        GameObject go = Helpers.GetMainCameraGO();
        Ray ray = go.GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
        // "Enemy" tags take damage through a GetDamaged message; "Player" tags other than self
        // take normal damage, and "TemeColider" colliders other than this object's own take 1.3
        // times damage on the parent's HealthAndDamage.
        if (Physics.Raycast(ray, out hit, attackToDealDmg)){
            if (hit.transform.tag == "Enemy") {
                distance = hit.distance;
                if (distance < maxDistance) {
                    hit.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject){
                // In team modes a hit only lands on the other team; with DEATHMACH set, any player
                // can be hit.
                distance = hit.distance;
                if (distance < maxDistance){
                    HealthAndDamage hd = hit.transform.GetComponent<HealthAndDamage>();
                    if (!Constants.DEATHMACH){
                        if (hd.myTeam != hDamage.myTeam){
							// When this character has a guard connector, the guard is never hit by
							// its owner and is told to defend against the victim; without a guard
							// the hit is applied directly. The same guard pattern repeats in every
							// damage path below.
							if(connector.MyGuardCharConnector) {
								if(hd.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
									hd.myAttacker = transform.name;
									hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
								}
							}
							else {
								hd.myAttacker = transform.name;
								hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());                                
							}
                        }
                    }
                    else {
						if(connector.MyGuardCharConnector) {
							if(hd.connector != connector.MyGuardCharConnector) {
								connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
								hd.myAttacker = transform.name;
								hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
							}
						}
						else {
							hd.myAttacker = transform.name;
							hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
						}
                    }
                }
            }
            else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject){
                // The victim's HealthAndDamage sits on the collider's parent.
                distance = hit.distance;
                if (distance < maxDistance){
                    HealthAndDamage hd = hit.transform.parent.GetComponent<HealthAndDamage>();
                    if (!Constants.DEATHMACH){
                        if (hd.myTeam != hDamage.myTeam){
							if(connector.MyGuardCharConnector) {
								if(hd.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
									hd.myAttacker = transform.name;
									// The (int) cast truncates, so Damage 25 becomes 32 rather
									// than 32.5.
									hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
								}
							}
							else {
								hd.myAttacker = transform.name;
								hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
							}
                        }
                    }
                    else{
						if(connector.MyGuardCharConnector) {
							if(hd.connector != connector.MyGuardCharConnector) {
								connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
								hd.myAttacker = transform.name;
								hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
							}
						}
						else {
							hd.myAttacker = transform.name;
							hd.JustHited((int)(connector.GunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), GetComponent<NetworkView>().viewID.ToString());
						}
                    }
                    // The head-hit notice is shown for any such hit inside maxDistance, even when
                    // the team check skipped the damage.
                    gManager.ChickNotification("You hit his head!", false, false, false);
                }
            }
        }
    }

    /// <summary>
    /// Runs after a shot ends: the rocket launcher plays clip 2 ("Reload"), and staff and bomb
    /// weapons also tell the game manager to stop shooting.
    /// </summary>
    public void EndShoot(){
        if (connector.animType != GunType.RocketLauncher){
            if (connector.GunSelected.Type == GunType.Sniper && connector.GunSelected.NameStatic == "AWP" || connector.GunSelected.NameStatic == "SniperX")
                anim.Play(animName[2]);
            else if(connector.GunSelected.Type == GunType.Bomb) {

            }
            if(connector.animType == GunType.StaffShooting ||
                connector.animType == GunType.Bomb)
                gManager.StopShoot();
        }
        else{
            anim.Play(animName[2]);
        }
    }

    /// <summary>
    /// Plays clip 2 ("Reload") on the avatar and, for weapons with their own clip, "Reload" on the
    /// weapon model. StaffShooting, ThunderSword and nestoNesto skip the clips and restore shooting
    /// at once.
    /// </summary>
    public void ReloadWeapon(){

        switch (connector.animType){
            case GunType.Pistol:
                anim.Play(animName[2]);
                connector.animWeapon.Play("Reload");
                break;
            case GunType.Shotgun:
                anim.Play(animName[2]);
                connector.animWeapon.Play("Reload");
                break;
            case GunType.Rifle:
            case GunType.GrenadeLauncher:
                anim.Play(animName[2]);
                connector.animWeapon.Play("Reload");
                break;
            case GunType.Sniper:
                anim.Play(animName[2]);
                connector.animWeapon.Play("Reload");
                break;
            case GunType.RocketLauncher:
                anim.Play(animName[2]);
                break;
            case GunType.Bomb:
                anim.Play(animName[2]);
                break;
            case GunType.MachineGun:
                anim.Play(animName[2]);
                break;
            case GunType.Tesla:
                anim.Play(animName[2]);
                break;
            case GunType.ForceLightning:
                anim.Play(animName[2]);
                break;
            case GunType.StaffShooting:
            case GunType.ThunderSword:
            case GunType.nestoNesto:
                gManager.CanShootAfterReload();
                break;
            default:
                anim.Play(animName[2]);
                break;
        }
    }
	// Update is called once per frame
	void Update() {
        // Nothing runs until one of the setup entries has set initialized. The owned human plays
        // clips through ReturnToRun while CAN_SHOOT is set, and a remote human uses
        // ReturnToRunOthers unless it is playing its death. Every bot uses ReturnToRunOthers, and
        // the owned bot also runs the Chase/Shoot/Wait machine while the game is on and a target
        // exists.
        if (initialized){
            //For Animation Controller not for AI
            if (!connector.isAI){
                // Only the owning client reads local input state, so only it picks clips from
                // CharacterMotorCS.
                if (connector.isMine){
                    if (Constants.CAN_SHOOT){
                        ReturnToRun();
                    }
                }
                else{
                    if (iAmOtherAndDead == false)
                        ReturnToRunOthers();
                }
            }
            else //Animations for AI and NetworkConnected players
            {
                // Clip selection runs before the state machine, so it works from the previous
                // frame's state and distancePlayer.
                ReturnToRunOthers();
                if (connector.isMine && gManager.IsGameFinished == false && Player != null)
                {
                    distancePlayer = Vector3.Distance(Player.position, transform.position);

                    // Each case runs fully inside one frame; transitions take effect next frame,
                    // except the Invoke callbacks, which set state after a random delay.
                    switch (state)
                    {
                        case State.Chase:
                            agent.Resume();
                            if (Player != null){
                                // Player is never null here, so each Chase frame sets chaseRange
                                // to 100, and that value is used by the range checks below and by
                                // the Shoot state.
                                chaseRange = 100f;
                            }
                            // A target that is respawning or destroyed is swapped for another
                            // enemy before the bot turns toward it.
                            if (Player.tag == "Respawn" || Player.gameObject.GetComponent<HealthAndDamage>().destroyed)
                                Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
                            LookAt();
                            // A bot marked destroyed (between MovePlayerToStartingPos and
                            // RespawnPlayer) or mid-attack only turns and does not move.
                            if (!destroyed && !inAnimation){
                                // Starts one pass of CheckIfPlayerInMyWay, which may retarget to a
                                // closer enemy in front.
                                if (!isEnemyInWay){
                                    isEnemyInWay = true;
                                    StartCoroutine(CheckIfPlayerInMyWay());
                                }
                                Chase();
                                // With a clear line to the target: in melee range a knife bot
                                // attacks; other non-sniper bots wait and, after 0.4–1 s,
                                // ChangeWeaponToKnifeDelay may switch to weapons[0] and always
                                // sets Shoot.
                                if (DidIHitEnemy()){
                                    if (distancePlayer < attackFromMelee){
                                        if (connector.animType == GunType.Knife) {
                                            Attack();
                                        }
                                        // For a sniper in melee range: against a target tagged
                                        // "sniper" it idles and scans for targets; otherwise it
                                        // switches to weapons[0]; both go to Shoot.
                                        if (connector.animType != GunType.Sniper){
                                            if (connector.animType != GunType.Knife){
                                                state = State.Wait;
                                                Invoke("ChangeWeaponToKnifeDelay", Random.Range(0.4f, 1f));
                                            }
                                        }
                                        else{
                                            if(Player.tag == "sniper"){
                                                anim.CrossFade(animNameOther[11]);
                                                StartCoroutine("ChangeSniperTarget");
                                            }
                                            else{
                                                connector.ChangeWeapon(connector.weapons[0]);
                                            }
                                            state = State.Shoot;
                                        }
                                        // Only when not switching to Shoot, and once the bot is
                                        // within 1.2 units of its waypoint, does it pick a new
                                        // one: around the enemy when very close, otherwise around
                                        // itself.
                                        if (state != State.Shoot){
                                            distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                            if (distanceToDestination <= 1.2f){
                                                if (distancePlayer < attackFromMelee)
                                                    SetRandomPositionNearEnemy();
                                                else if (distancePlayer < chaseRange)
                                                    SetRandomPositionNearMe();
                                            }
                                        }
                                    }
                                    else if (distancePlayer < chaseRange){
                                        // Inside the attack range (11 at difficulty 1) the bot
                                        // stops the agent and shoots next frame; between that and
                                        // chaseRange nothing changes.
                                        if (distancePlayer < attackFromRange){
                                            state = State.Shoot;
                                            agent.Stop();
                                        }
                                    }
                                    else{
                                        // Beyond chaseRange the bot stops by setting its own
                                        // position as the goal.
                                        state = State.Chase;
                                        destinationPoint = transform.position;
                                        agent.SetDestination(destinationPoint);
                                    }
                                }
                                else {
                                    // Without line of sight the bot picks a new waypoint only when
                                    // it is within 1.2 units of the last one: near the enemy, near
                                    // itself, or, beyond chaseRange, the enemy's position.
                                    distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                    if (distanceToDestination <= 1.2f){
                                        if (distancePlayer < attackFromMelee)
                                            SetRandomPositionNearEnemy();
                                        else if (distancePlayer < chaseRange)
                                            SetRandomPositionNearMe();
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
                            {
                                // Shoot holds only while the target is visible; losing sight sends
                                // the bot back to Chase.
                                if (DidIHitEnemy()){
                                    LookAt();
                                    if (!destroyed){
                                        // A knife bot whose target moves out beyond
                                        // attackFromMelee + 1 (5 units with the difficulty 1 knife
                                        // value of 4) goes back to Chase and switches to a ranged
                                        // weapon after 0.1–1 s.
                                        if (connector.animType == GunType.Knife && distancePlayer > (attackFromMelee + 1)){
                                            Invoke("ChangeWeaponToDistanceWeaponDelay", Random.Range(0.1f, 1f));
                                            state = State.Chase;
                                        }
                                        else if (connector.animType != GunType.Sniper && distancePlayer > (chaseRange + 3)){
                                            // The same switch happens for any non-sniper beyond
                                            // chaseRange + 3; chaseRange is 100 after a Chase
                                            // frame, so that means beyond 103 units.
                                            Invoke("ChangeWeaponToDistanceWeaponDelay", Random.Range(0.3f, 1f));
                                            state = State.Chase;
                                        }
                                        else if (connector.animType != GunType.Sniper){
                                            // Non-sniper bots keep moving between waypoints while
                                            // attacking; Attack limits its own rate through
                                            // attackTime. A sniper in Shoot only turns to the
                                            // target here.
                                            distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                            if (distanceToDestination <= 1.2f){
                                                if (distancePlayer < attackFromMelee)
                                                    SetRandomPositionNearEnemy();
                                                else if (distancePlayer < chaseRange)
                                                    SetRandomPositionNearMe();
                                            }
                                            Chase();
                                            LookAt();
                                            Attack();
                                        }
                                    }
                                }
                                else{
                                    // Sight lost: the bot returns to Chase.
                                    state = State.Chase;
                                }
                            }
                            break;
                        case State.Wait:
                            break;
                    }
                }
                // Halts the agent when the game ends while it is still enabled, which also covers
                // bots whose state machine branch is skipped.
                if (gManager.IsGameFinished && agent.enabled){
                    agent.Stop(true);
                }
            }
        }
	}

    /// <summary>
    /// Line-of-sight test: a ray toward Player up to 50 units, over all layers except layer 2, is
    /// true only when the first thing hit is Player itself. Any object in between, or a target
    /// beyond 50 units, makes it false.
    /// </summary>
    private bool DidIHitEnemy(){
        int layerMask = 4;
        layerMask = ~layerMask;
        Vector3 fwd = Player.position - transform.position;
        if (Physics.Raycast(transform.position, fwd, out hit, 50f, layerMask) && hit.transform == Player)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Random.Range(0, 100) gives 0–99, so values 71–99 pass: a 29% chance to switch to weapons[0].
    /// State becomes Shoot either way, which ends the Wait set in Chase.
    /// </summary>
    private void ChangeWeaponToKnifeDelay(){
        if (Random.Range(0, 100) > 70)
            connector.ChangeWeapon(connector.weapons[0]);
        state = State.Shoot;        
    }

    /// <summary>
    /// Same 29% roll: weapons[2] on a pass, otherwise weapons[1], then Shoot.
    /// </summary>
    private void ChangeWeaponToDistanceWeaponDelay(){
        if (Random.Range(0, 100) > 70){
            connector.ChangeWeapon(connector.weapons[2]);
        }
        else
            connector.ChangeWeapon(connector.weapons[1]);
        state = State.Shoot;
    }

    /// <summary>
    /// Plays a bot's shooting clip from its movement since the last call: moving more than 0.1
    /// units sets the flag named idle and picks the moving clip (index 17 or 18), otherwise the
    /// static clip (19 or 20). The same flag drives the footstep audio.
    /// </summary>
    private void ShootAIAnimation(){
        bool idle = false;
        if (Vector3.Distance(oldPos, transform.position) > 0.1f)
            idle = true;
        oldPos = transform.position;
        switch (connector.animType)
        {
            case GunType.Pistol:
                if(idle)
                    anim.CrossFade(animNameOther[17]);
                else
                    anim.CrossFade(animNameOther[19]);
                break;
            case GunType.Shotgun:
                if (idle)
                    anim.CrossFade(animNameOther[18]);
                else
                    anim.CrossFade(animNameOther[20]);
                break;
            case GunType.Rifle:
                if (idle)
                    anim.CrossFade(animNameOther[18]);
                else
                    anim.CrossFade(animNameOther[20]);
                break;
            case GunType.Sniper:
                if (idle)
                    anim.CrossFade(animNameOther[18]);
                else
                    anim.CrossFade(animNameOther[20]);
                break;
            case GunType.RocketLauncher:
                if (idle)
                    anim.CrossFade(animNameOther[18]);
                else
                    anim.CrossFade(animNameOther[20]);
                break;
            case GunType.MachineGun:
                if (idle)
                    anim.CrossFade(animNameOther[18]);
                else
                    anim.CrossFade(animNameOther[20]);
                break;
            case GunType.nesto:
                if (idle)
                    anim.CrossFade(animNameOther[1]);
                else
                    anim.CrossFade(animNameOther[12]);
                break;
            default:
                break;
        }

        connector.cameraAudio.WalkOrStop(idle);
    }

    /// <summary>
    /// Picks a point on a sphere of radius 2 around the target, so the goal can sit up to 2 units
    /// above or below the target.
    /// </summary>
    private void SetRandomPositionNearEnemy(){
        if (Player){
            destinationPoint = Random.onUnitSphere * 2f + Player.position;
            agent.SetDestination(destinationPoint);
        }
    }
    /// <summary>
    /// Non-sniper bots wander to a random point within chaseRange on the horizontal plane at their
    /// own height; with chaseRange 100 that can be up to 100 units away. A sniper walks to a target
    /// that is not tagged "sniper", and otherwise holds position and scans.
    /// </summary>
    private void SetRandomPositionNearMe() {
        if(connector.animType != GunType.Sniper){
            Vector2 randomCirclePoint = Random.insideUnitCircle * chaseRange + new Vector2(transform.position.x, transform.position.z);
            destinationPoint = new Vector3(randomCirclePoint.x, transform.position.y, randomCirclePoint.y);
            agent.SetDestination(destinationPoint);
        }
        else if (Player && Player.tag != "sniper"){
            destinationPoint = Player.position;
            agent.SetDestination(destinationPoint);
        }
        else{
            // Stopping the named coroutine before starting it keeps a single ChangeSniperTarget
            // loop running.
            destinationPoint = transform.position;
            agent.SetDestination(destinationPoint);
            anim.CrossFade(animNameOther[11]);
            StopCoroutine("ChangeSniperTarget");
            StartCoroutine("ChangeSniperTarget");
        }
    }

    /// <summary>
    /// Checks once for an enemy in front of the FPS camera, from any team in DEATHMACH or another
    /// team otherwise, and retargets if it is closer than the current target. It then clears
    /// isEnemyInWay after 0.2 s, which ends the loop and lets Chase start a new check.
    /// </summary>
    private IEnumerator CheckIfPlayerInMyWay() {
        
        while (isEnemyInWay){
            GameObject go = null;
            if (Constants.DEATHMACH)
                go = gManager.GetMeEnemyInFront(connector.cameraFPS.gameObject);
            else
                go = gManager.GetMeEnemyInFrontTeam(connector.cameraFPS.gameObject, hDamage.myTeam);
            if (go != null)
                if(Vector3.Distance(transform.position, go.transform.position) < distancePlayer)
                    Player = go.transform;
            yield return new WaitForSeconds(0.2f);
            isEnemyInWay = false;
        }
    }

    /// <summary>
    /// Reaction of an owned bot to being hit, given the attacker's network view ID. A non-sniper
    /// outside Shoot turns on a different attacker and heads to them. A sniper retargets, and
    /// unless it is shooting it also switches to weapons[1] and chases.
    /// </summary>
    public void ChangeWeaponWhenHit(string attackerNetViewID){
        if (connector.isMine)
        {
            if (connector.animType != GunType.Sniper){
                if (state != State.Shoot){
                    Transform attacer = gManager.GetPlayerFromNetViewID(attackerNetViewID);
                    if (attacer != null && attacer != Player)
                    {
                        Player = attacer;
                        destinationPoint = Player.position;
                        agent.SetDestination(destinationPoint);
                    }
                }
            }
            else{
                Transform attacer = gManager.GetPlayerFromNetViewID(attackerNetViewID);
                if (attacer != null){
                    if (attacer != Player){
                        if (state == State.Shoot)
                            Player = attacer;
                        else{
                            connector.ChangeWeapon(connector.weapons[1]);
                            Player = attacer;
                            destinationPoint = Player.position;
                            agent.SetDestination(destinationPoint);
                            state = State.Chase;
                            // Setting the flag keeps Chase from starting CheckIfPlayerInMyWay, so
                            // the new target is not replaced by a closer enemy in front.
                            isEnemyInWay = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called after a weapon change, with a branch for whether weaponInHand is set. A knife plays
    /// its clip, crossfading for bots, and with no weapon in hand a bomb first reloads from its
    /// reserve. Bots then reapply difficulty settings, and a sniper bot targets the sniper position
    /// from the game manager.
    /// </summary>
    public void ChangeWeaponReflection(){
        
        if(connector.weaponInHand != null){
            if (connector.GunSelected.Type == GunType.Knife){
                if (!connector.isAI){
                    if (anim != null && anim[animName[3]])
                        anim.Play(animName[3]);
                }
                else
                    anim.CrossFade(animNameOther[13]);
            }
        }
        else{
            switch (connector.GunSelected.Type){
                case GunType.Bomb:
                    // For example BulletsNow 1 and BulletsMax 5 with BulletsInClip 3 give maxB 6,
                    // so the result is 3 in the clip and 3 in reserve; with maxB 2 the clip gets 2
                    // and the reserve 0.
                    int maxB = connector.GunSelected.BulletsNow + connector.GunSelected.BulletsMax;
                    // The carried total is split into a full clip and the reserve.
                    if (maxB > connector.GunSelected.BulletsInClip){
                        connector.GunSelected.BulletsNow = connector.GunSelected.BulletsInClip;
                        connector.GunSelected.BulletsMax = maxB - connector.GunSelected.BulletsInClip;
                    }
                    else{
                        connector.GunSelected.BulletsNow = maxB;
                        connector.GunSelected.BulletsMax = 0;
                    }
                    if (!connector.isAI){
                        anim.Play(animName[0]);
                    }
                    else{
                        anim.Play(animNameOther[1]);
                    }
                    break;
                case GunType.Knife:
                    if (!connector.isAI){
                        if (anim != null && anim[animName[3]])
                            anim.Play(animName[3]);
                    }
                    else{
                        if (anim != null)
                            anim.CrossFade(animNameOther[13]);
                    }
                    break;
                default:
                    break;
            }
        }
        // SetParams runs again because its values depend on the new animType.
        if(connector.isAI){
            SetParams();
            if (connector.GunSelected.Type == GunType.Sniper){
                Player = gManager.GetSniperPosition();
                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
        }
    }

    /// <summary>
    /// Picks the local player's body clip from CharacterMotorCS's moving flag and the weapon's
    /// animType, and passes the same flag to the footstep audio. The charMotor lookup is cached on
    /// first use.
    /// </summary>
    private void ReturnToRun(){
        if (Constants.CAN_SHOOT){
            if (charMotor == null){
                charMotor = GetComponent<CharacterMotorCS>();
            }
            bool walking = charMotor.GetisMovingForAnimationController();
            switch (connector.animType)
            {
                case GunType.Pistol:
                    if (walking)
                        anim.CrossFade(animName[1]);
                    else
                        anim.CrossFade(animName[7]);
                    break;
                case GunType.Shotgun:
                    if (walking)
                        anim.CrossFade(animName[0]);
                    else
                        anim.CrossFade(animName[4]);
                    break;
                case GunType.Rifle:
                    if (walking)
                        anim.CrossFade(animName[0]);
                    else
                        anim.CrossFade(animName[4]);
                    break;
                case GunType.Sniper:
                    if (walking)
                        anim.CrossFade(animName[0]);
                    else
                        anim.CrossFade(animName[4]);
                    break;
                case GunType.RocketLauncher:
                    if (walking)
                        anim.CrossFade(animName[0]);
                    else
                        anim.Play(animName[4]);
                    break;
                case GunType.Bomb:
                    if (walking)
                        anim.CrossFade(animName[0]);
                    else
                        anim.CrossFade(animName[7]);
                    break;
                case GunType.MachineGun:
                    if (walking)
                        anim.CrossFade(animName[0]);
                    else
                        anim.CrossFade(animName[0]);
                    break;
                case GunType.GrenadeLauncher:
                    if (walking)
                        anim.CrossFade(animName[0]);
                    else
                        anim.CrossFade(animName[4]);
                    break;
                // Knife and staff poses never cut off a running "HitKnife" clip; they only return
                // to the walk or idle pose once it has finished.
                case GunType.Knife:
                    if (walking)
                    {
                        if (anim.IsPlaying(animName[3]) == false)
                            anim.CrossFade(animName[1]);
                    }
                    else
                    {
                        if (anim.IsPlaying(animName[3]) == false)
                            anim.CrossFade(animName[7]);
                    }
                    break;
                case GunType.StaffShooting:
                    if (walking)
                    {
                        if (anim.IsPlaying(animName[3]) == false)
                            anim.CrossFade(animName[1]);
                    }
                    else
                    {
                        if (anim.IsPlaying(animName[3]) == false)
                            anim.CrossFade(animName[7]);
                    }
                    break;
                default:
                    if (walking)
                        anim.CrossFade(animName[0]);
                    else
                        anim.CrossFade(animName[0]);
                    break;
            }

            connector.cameraAudio.WalkOrStop(walking);
        }
    }

    /// <summary>
    /// Movement check for bots and remote players, using 0.03 units per frame as the threshold. An
    /// owned bot in Chase that has not moved gets a new goal instead of a new clip that frame; in
    /// every other case a run or idle clip is chosen by weapon type and passed on to the footstep
    /// audio.
    /// </summary>
    private void ReturnToRunOthers(){

        bool idle = false;
        if (Vector3.Distance(oldPos, transform.position) > 0.03f)
            idle = true;
        oldPos = transform.position;
        // Standing still in Chase means the agent has no progress, so the goal is reset: around
        // itself when in melee range, around the enemy within chaseRange, otherwise straight to
        // the target.
        if (idle == false && state == State.Chase && connector.isMine)
        {
            if (distancePlayer < attackFromMelee)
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
                    if(player != null)
                        destinationPoint = player.position;
                    else
                        destinationPoint = transform.position;
                    agent.SetDestination(destinationPoint);
                    locationCounter = 0;
                }

                if (locationCounter > 10)
                {
                    if (player != null)
                        destinationPoint = player.position;
                    else
                        destinationPoint = transform.position;
                    agent.SetDestination(destinationPoint);
                    locationCounter = 0;
                }
            }
        }
        else
        {
            // The flag named idle is true when the character moved, so it picks the "Run" clip,
            // and false picks "Idle".
            switch (connector.animType)
            {
                case GunType.Pistol:
                    if (idle)
                        anim.CrossFade(animNameOther[0]);
                    else
                        anim.CrossFade(animNameOther[11]);
                    break;
                case GunType.Shotgun:
                    if (idle)
                        anim.CrossFade(animNameOther[1]);
                    else
                        anim.CrossFade(animNameOther[12]);
                    break;
                case GunType.Rifle:
                    if (idle)
                        anim.CrossFade(animNameOther[1]);
                    else
                        anim.CrossFade(animNameOther[12]);
                    break;
                case GunType.Sniper:
                    if (idle)
                        anim.CrossFade(animNameOther[1]);
                    else
                        if(!connector.isAI)
                        anim.CrossFade(animNameOther[12]);
                    else
                            anim.CrossFade(animNameOther[1]);
                    break;
                case GunType.RocketLauncher:
                    if (idle)
                        anim.CrossFade(animNameOther[4]);
                    else
                        anim.CrossFade(animNameOther[13]);
                    break;
                case GunType.Bomb:
                    if (idle)
                        anim.CrossFade(animNameOther[0]);
                    else
                        anim.CrossFade(animNameOther[15]);
                    break;
                case GunType.MachineGun:
                    if (idle)
                        anim.CrossFade(animNameOther[6]);
                    else
                        anim.CrossFade(animNameOther[14]);
                    break;
                case GunType.GrenadeLauncher:
                    if (idle)
                        anim.CrossFade(animNameOther[1]);
                    else
                        anim.CrossFade(animNameOther[13]);
                    break;
                case GunType.nesto:
                    if (idle)
                        anim.CrossFade(animNameOther[1]);
                    else
                        anim.CrossFade(animNameOther[13]);
                    break;
                default:
                    if (idle)
                        anim.CrossFade(animNameOther[6]);
                    else
                        anim.CrossFade(animNameOther[14]);
                    break;
            }
            connector.cameraAudio.WalkOrStop(idle);
        }
    }

    /// <summary>
    /// Applies splash damage where a projectile exploded. The radius comes from the projectile
    /// object's name: 5 units for "rocket_BMFG", 4 for "Grenade_AMO", 5 for "Frag_Grenade", and 2
    /// for anything else. Every "Enemy"-tagged object in range except this one is damaged.
    /// </summary>
    public void ExplosionPosition(GameObject goHitPoz){
        float dmgRadius = 2f;
        switch (goHitPoz.name)
        {
            case "rocket_BMFG":
                dmgRadius = 5f;
                break;
            case "Grenade_AMO":
                dmgRadius = 4f;
                break;
            case "Frag_Grenade":
                dmgRadius = 5f;
                break;
            default:
                break;
        }
        GameObject[] goE = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in goE){
            if (Vector3.Distance(go.transform.position, goHitPoz.transform.position) <= dmgRadius){
                if (go != this.gameObject){
                    // Single-player damage goes by message; multiplayer uses the team and guard
                    // rules, credits the local shooter's name and network ID, and calls
                    // CallReceiveExplosionHit for each object in range, even when the team check
                    // skipped its damage.
                    if (Constants.IS_SINGLE_PLAYER){
                        go.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                    }
                    else{
                        HealthAndDamage hd = go.transform.GetComponent<HealthAndDamage>();
                        if (!Constants.DEATHMACH){
                            if (hd.myTeam != hDamage.myTeam){
								if(connector.MyGuardCharConnector) {
									if(hd.connector != connector.MyGuardCharConnector) {
										connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
										hd.myAttacker = Helpers.GetShooter().name;
										hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go.transform), Helpers.NetViewID);
									}
								}
								else {
									hd.myAttacker = Helpers.GetShooter().name;
									hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go.transform), Helpers.NetViewID);
								}
                            }
                        }
                        else {
							if(connector.MyGuardCharConnector) {
								if(hd.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend(hd.networkViewID);
									hd.myAttacker = Helpers.GetShooter().name;
									hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go.transform), Helpers.NetViewID);
								}
							}
							else {
								hd.myAttacker = Helpers.GetShooter().name;
								hd.JustHited(connector.GunSelected.Damage, gManager.GetHited(goHitPoz.transform, go.transform), Helpers.NetViewID);
							}
                        }
                        connector.CallReceiveExplosionHit(goHitPoz);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays a death clip chosen by weapon type (no clip for types not listed) and blocks the
    /// run/idle clips in Update for 3.5 s so the death animation is not overwritten.
    /// </summary>
    public void Die(){
        iAmOtherAndDead = true;
        switch (connector.animType){
            case GunType.Pistol:
                anim.CrossFade(animNameOther[2]);
                break;
            case GunType.Shotgun:
                anim.CrossFade(animNameOther[3]);
                break;
            case GunType.Rifle:
                anim.CrossFade(animNameOther[3]);
                break;
            case GunType.Sniper:
                anim.CrossFade(animNameOther[3]);
                break;
            case GunType.RocketLauncher:
                anim.CrossFade(animNameOther[5]);
                break;
            case GunType.Bomb:
                anim.CrossFade(animNameOther[9]);
                break;
            case GunType.MachineGun:
                anim.CrossFade(animNameOther[7]);
                break;
            case GunType.GrenadeLauncher:
                anim.CrossFade(animNameOther[3]);
                break;
            case GunType.Tesla:
                anim.CrossFade(animNameOther[7]);
                break;
            case GunType.ForceLightning:
                anim.CrossFade(animNameOther[7]);
                break;
            case GunType.ThunderSword:
            case GunType.nestoNesto:
                anim.CrossFade(animNameOther[7]);
                break;
            default:
                break;
        }
        Invoke("IAmOtherAndNotDead", 3.5f);
    }


    private void IAmOtherAndNotDead(){
        iAmOtherAndDead = false;
    }

    /// <summary>
    /// Turns the body toward Player around the vertical axis only.
    /// </summary>
    private void LookAt(){
        Vector3 relativePosition = Player.position - transform.position;
        if (relativePosition != Vector3.zero){
            Quaternion rotation = Quaternion.LookRotation(relativePosition);
            // Zeroing x and z leaves a rotation about the vertical axis, so the body does not tilt
            // toward targets above or below it.
            rotation.x = 0f;
            rotation.z = 0f;
            // Slerp by deltaTime × damping eases the turn; with damping 10 at 60 fps each frame
            // covers about a sixth of the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
        }
    }

    /// <summary>
    /// Clears the attack flag and sends the stored waypoint to the agent again; it does not pick a
    /// new waypoint.
    /// </summary>
    private void Chase(){
        if (inAnimation)
            inAnimation = false;
        agent.SetDestination(destinationPoint);
    }

    /// <summary>
    /// Starts one bot attack when attackTime has passed, picking the method by weapon type and
    /// pushing attackTime forward by that weapon's repeat time. For example, an attack at Time.time
    /// 10 with rangeAttackRepeatTime 1 blocks the next until 11.
    /// </summary>
    public void Attack(){
        if (Time.time > attackTime){
            inAnimation = true;
            switch (connector.GunSelected.Type)
            {
                // Sniper, pistol and the default case fire a ray through ShootAI; the default uses
                // meleeAttackRepeatTime instead.
                case GunType.Sniper:
                    StartCoroutine(ShootAI());
                    attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                case GunType.Pistol:
                    StartCoroutine(ShootAI());
                    attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                case GunType.nesto:
                    StartCoroutine(DoAnimation(animNameOther[11]));
                    attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                // The knife attacks only in melee range, and only a non-AI caller also runs the
                // camera-based HitByMelee test.
                case GunType.Knife:
                    if(distancePlayer < attackFromMelee){
                        StartCoroutine(DoAnimation(animNameOther[16]));
                        attackTime = Time.time + rangeAttackRepeatTime;
                        if (!connector.isAI)
                        {
                            HitByMelee();
                        }
                    }
                    break;
                // Staff shots need the target within 40 units and use the longer elemental delay
                // (2.2 s by default).
                case GunType.StaffShooting:
                    if (distancePlayer < 40f)
                    {
                        StartCoroutine(DoAnimation(animNameOther[21]));
                        attackTime = Time.time + rangeElementalAttackRepeatTime;
                        ParticleShoot();
                    }
                    break;
                case GunType.ThunderSword:
                    // ThunderSword does not use attackTime. It is gated by canShootForTesla, which
                    // is cleared at once and restored by ShootControllerForTesla after waitTimer
                    // and timer. This gives one strike and then a 3.25–9 s pause.
                    if (canShootForTesla)
                    {
                        canShootForTesla = false;
                        connector.ShootThunderSwordBot();
                        float controllerTimer = Random.Range(3f, 8f);
                        float waitTimer = Random.Range(0.25f, 1f);
                        StartCoroutine(ShootControllerForTesla(controllerTimer, waitTimer));
                    }
                    break;
                // Dynamite throws have no range check; eggs need the target within 15 units.
                case GunType.Dynamite:
                    StartCoroutine(DoAnimation(animNameOther[21]));
                    attackTime = Time.time + rangeElementalAttackRepeatTime;
                    ParticleShoot();
                    break;
                case GunType.Egg:
                    if (distancePlayer < 15f){
                        attackTime = Time.time + rangeAttackRepeatTime;
                        StartCoroutine(DoAnimation(animNameOther[21]));
                        ParticleShoot();
                    }
                    break;
                default:
                    StartCoroutine(ShootAI());
                    attackTime = Time.time + meleeAttackRepeatTime;
                    break;
            }
            // The flag is cleared before returning, so the coroutines started above do not keep
            // the bot locked while they run.
            inAnimation = false;
        }
    }

    /// <summary>
    /// Ray from the body toward Player, attackToDealDmg long, ignoring layer 2. A "Player"-tagged
    /// hit other than self does normal damage and a "TemeColider" hit does 1.3× damage, both to
    /// Player and not to the object hit; with the difficulty 1 knife value of 3, the ray only
    /// reaches 3 units.
    /// </summary>
    private void ShootRay()
    {        
        int layerMask = 4;
        layerMask = ~layerMask;
        Vector3 fwd = Player.position - transform.position;
        if (Physics.Raycast(transform.position, fwd, out hit, attackToDealDmg, layerMask)){
            if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject){
                HitEnemy();
            }
            else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject){
                HitEnemyHeadShot();
            }
        }
    }
    /// <summary>
    /// Applies a normal hit from this bot to its current target through the team and guard rules,
    /// and tells the network a shot was fired.
    /// </summary>
    public void HitEnemy(){
        if (Player != null){
            connector.ShootOverNetwork();
            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
            if (!Constants.DEATHMACH){
                if (HDscript.myTeam != hDamage.myTeam){
					if(connector.MyGuardCharConnector) {
						if(HDscript.connector != connector.MyGuardCharConnector) {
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
				if(connector.MyGuardCharConnector) {
					if(HDscript.connector != connector.MyGuardCharConnector) {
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
        else 
            gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
    }

    /// <summary>
    /// Same as HitEnemy but with a muzzle flash and 1.3× damage truncated to int, followed by a
    /// global head shot notice naming this object.
    /// </summary>
    public void HitEnemyHeadShot(){
        if (Player != null){
            connector.StartSparcle();
            connector.ShootOverNetwork();
            connector.Invoke("StopSparcleEffect", 0.15f);
            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
            if (!Constants.DEATHMACH){
                if (HDscript.myTeam != hDamage.myTeam){
					if(connector.MyGuardCharConnector) {
						if(HDscript.connector != connector.MyGuardCharConnector) {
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
				if(connector.MyGuardCharConnector) {
					if(HDscript.connector != connector.MyGuardCharConnector) {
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
            // The notice is posted even when the team check skipped the damage.
            gManager.ChickNotification(transform.name + " accomplished head shot", false, false, false);
        }
        else 
            gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
    }

    /// <summary>
    /// Each call makes the bot faster by 0.2 and widens chaseRange by 4, so repeated damage stacks;
    /// lookAtDistance goes back to 25.
    /// </summary>
    public void ApplyDamage(){
        moveSpeed += 0.2f;
        lookAtDistance = 25f;
        chaseRange += 4f;
    }

    /// <summary>
    /// Stops every clip, marks the bot alive, sets moveSpeed to 5 and clears the attack flag.
    /// </summary>
    public void ResetMe(){
        GetComponent<Animation>().Stop();
        destroyed = false;
        moveSpeed = 5;
        inAnimation = false;
    }

    /// <summary>
    /// Like ResetMe without stopping clips or changing destroyed.
    /// </summary>
    public void Reset(){
        moveSpeed = 5;
        inAnimation = false;
    }

    /// <summary>
    /// Crossfades to the named clip and clears inAnimation once the clip's length has passed.
    /// </summary>
    private IEnumerator DoAnimation(string animationName){
        anim.CrossFade(animationName);
        yield return new WaitForSeconds(anim[animationName].length);
        inAnimation = false;
    }

    /// <summary>
    /// One AI shot: the ray hit test, the shooting clip and the firing sound, then inAnimation is
    /// cleared after rangeAttackRepeatTime.
    /// </summary>
    private IEnumerator ShootAI(){
        ShootRay();
        ShootAIAnimation();
        connector.WeaponAudio.StartShooting();

        yield return new WaitForSeconds(rangeAttackRepeatTime);
        inAnimation = false;
    }

    /// <summary>
    /// Melee damage for an owned, living bot, only when the target is within attackFromMelee - 1.5
    /// units: 2.5 with the difficulty 1 knife value of 4, and 0.5 with the default of 2.
    /// </summary>
    public void MakeDamageWithDamage(){
        if (connector.isMine){
            if (!destroyed){
                if (Player != null){
                    try{
                        float distance = Vector3.Distance(Player.transform.position, this.transform.position);
                        if (distance <= attackFromMelee - 1.5f){
                            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
                            if (!Constants.DEATHMACH){
                                if (HDscript.myTeam != hDamage.myTeam){
									if(connector.MyGuardCharConnector) {
										if(HDscript.connector != connector.MyGuardCharConnector) {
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
                            else
                            {
								if(connector.MyGuardCharConnector) {
									if(HDscript.connector != connector.MyGuardCharConnector) {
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
                    catch (System.Exception e){
                        // Any exception during the hit is caught and logged, so it does not stop
                        // the caller.
                        Debug.Log("greska" + e.Message);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads and plays one attack sound: a random choice of four creature clips for melee, or a
    /// clip from the gun's audio paths otherwise.
    /// </summary>
    private void AttackSound(bool melee){
        if (melee){
            // Random.Range(0, 4) with ints gives 0–3, one for each listed clip.
            int i = Random.Range(0, 4);
            switch (i)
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
        else{
            GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.GunSelected.PathToWeaponAudio
                [Random.Range(0, (connector.GunSelected.PathToWeaponAudio.Length - 1))], typeof(AudioClip));
        }
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
    }

    /// <summary>
    /// Sets bot tuning from Constants.DIFICULTY and the weapon's animType. Level 1 sets every value
    /// for each type, level 2 sets only pistol and shotgun values, and any other level or type
    /// leaves the current values as they are.
    /// </summary>
    private void SetParams(){
        switch (Constants.DIFICULTY){
            case 1:
                switch (connector.animType){
                    case GunType.Pistol:
                        chaseRange = 6;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 50;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25;
                        break;
                    case GunType.Shotgun:
                        chaseRange = 15f;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 50;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25;
                        break;
                    case GunType.Rifle:
                        chaseRange = 15f;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 50;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25;
                        break;
                    case GunType.Sniper:
                        // A sniper at level 1 gets chaseRange 0 and a ray reach of 100 for
                        // AIShootOnEnemy.
                        chaseRange = 0f;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 100;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25;
                        break;
                    case GunType.MachineGun:
                        chaseRange = 15f;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 50;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25;
                        break;
                    case GunType.GrenadeLauncher:
                        chaseRange = 15f;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 50;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25;
                        break;
                    // The knife's longer melee range (4) lets Chase start knife attacks from
                    // further out, and its ray reach of 3 limits ShootRay to close range.
                    case GunType.Knife:
                        chaseRange = 2f;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 3;
                        attackFromMelee = 4;
                        attackFromRange = 4;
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
                        attackToDealDmg = 3;
                        attackFromMelee = 7;
                        attackFromRange = 2;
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
                        attackToDealDmg = 10;
                        attackFromMelee = 1;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25;
                        break;
                    default:
                        chaseRange = 15f;
                        moveSpeed = 12;
                        damping = 10;
                        attackToDealDmg = 50;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25;
                        break;
                }
                break;
            case 2:
                switch (connector.animType)
                {
                    case GunType.Pistol:
                        lookAtDistance = 25;
                        chaseRange = 8f;
                        moveSpeed = 8;
                        damping = 6;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        break;
                    case GunType.Shotgun:
                        lookAtDistance = 25;
                        chaseRange = 8f;
                        moveSpeed = 8;
                        damping = 6;
                        attackFromMelee = 2;
                        attackFromRange = 11;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        break;
                    default:
                        break;

                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Makes the local shooter the target.
    /// </summary>
    public void SetShooter(){
        Player = Helpers.GetShooter().transform;
    }

    /// <summary>
    /// When the sniper collider met is the bot's own target, the bot stops where it is, enters
    /// Shoot, idles and starts scanning for sniper targets.
    /// </summary>
    public void SniperColides(Transform sniperCollider){
        if (Player == sniperCollider){
            destinationPoint = transform.position;
            agent.SetDestination(destinationPoint);
            agent.Stop();
            state = State.Shoot;
            anim.CrossFade(animNameOther[11]);
            StartCoroutine("ChangeSniperTarget");
        }
    }

    /// <summary>
    /// Endless scan, every 1.5 s: when not in the shop or paused and no aim is in progress, it
    /// picks a target from the FPS camera and starts AIShootOnEnemy. It ends only through
    /// StopCoroutine with its name, which works because every start also uses the name string.
    /// </summary>
    private IEnumerator ChangeSniperTarget(){
        while (true){
            // inRotation keeps a second AIShootOnEnemy from starting while one is still aiming.
            if (!gManager.inShop && !Constants.PAUSED && agent != null && inRotation == false){
                GameObject go = gManager.GetMeEnemyforSniper(connector.cameraFPS.gameObject);
                if (go){
                    Player = go.transform;
                    inRotation = true;
                    StartCoroutine(AIShootOnEnemy());

                }
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    /// <summary>
    /// Each frame turns toward Player; once within 10 degrees, it casts one ray from the FPS camera
    /// to the target's "Teme" child, attackToDealDmg long. A hit whose parent is Player does normal
    /// damage through the team and guard rules. A null target or any ray result ends the loop;
    /// until the angle is under 10 degrees it keeps turning.
    /// </summary>
    IEnumerator AIShootOnEnemy(){
        while (inRotation){
            if (Player != null){
                LookAt();
                HealthAndDamage HDscript;
                float angle = Vector3.Angle(Player.position - transform.position, transform.forward);
                // The angle check recomputes the same value stored in angle above.
                if (Vector3.Angle(Player.position - transform.position, transform.forward) < 10){
                    RaycastHit hit;
                    int layerMask = 4;
                    layerMask = ~layerMask;
                    Ray ray = new Ray(connector.cameraFPS.transform.position, Player.transform.FindChild("Teme").transform.position - connector.cameraFPS.transform.position);
                    Debug.DrawRay(connector.cameraFPS.transform.position, 
                        (Player.transform.position - connector.cameraFPS.transform.position) * 50, Color.blue);
                    if (Physics.Raycast(ray, out hit, attackToDealDmg, layerMask)){
                        // Counts only colliders whose parent is Player.
                        if (hit.transform.parent == Player){
                            connector.StartSparcle();
                            connector.ShootOverNetwork();
                            connector.Invoke("StopSparcleEffect", 0.15f);
                            HDscript = Player.GetComponent<HealthAndDamage>();
                            if (!Constants.DEATHMACH){
                                if (HDscript.myTeam != hDamage.myTeam){
									if(connector.MyGuardCharConnector) {
										if(HDscript.connector != connector.MyGuardCharConnector) {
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
								if(connector.MyGuardCharConnector) {
									if(HDscript.connector != connector.MyGuardCharConnector) {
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
                            // inRotation is cleared after any raycast result, so each aim cycle
                            // fires at most one shot.
                            inRotation = false;
                        }
                        else
                            inRotation = false;
                    }
                    else {
                        inRotation = false;
                    }
                }
            }
            else
                inRotation = false;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Brings a bot back after MovePlayerToStartingPos: shows the avatar and hand weapon, restores
    /// health and equips a fresh AI weapon in slot 2. Non-sniper bots then pick a new target, an
    /// owned bot returns to Chase, and the agent is enabled and sent to the target when there is
    /// one.
    /// </summary>
    public void RespawnPlayer(){
        connector.avatarCustomSkin.UnHideAvatar();
        GameObject go = connector.CheckHand(connector.GunSelected.NameStatic);
        if (go != null){
            go.SetActive(true);
        }
        isEnemyInWay = false;
        hDamage.SetMaxHealth();
        Player = null;
        // ShooseAIWepon writes slot 2 before the change, so ChangeWeapon and the following
        // SetParams see the new weapon.
        connector.weapons[2] = GunDefinition.ShooseAIWepon();
        connector.ChangeWeapon(connector.weapons[2]);
        Player = null;
        // Sniper bots keep Player null here; ChangeWeaponReflection may already have set it to the
        // sniper position.
        if (connector.animType != GunType.Sniper)
            Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        if (connector.isMine)
            state = State.Chase;
        if (Player != null){
            destinationPoint = Player.position;
            agent.enabled = true;
            agent.SetDestination(destinationPoint);
        }

        destroyed = false;
    }

    public void ToggleTPSCamera(GameObject goAvatar){
        
    }

    /// <summary>
    /// Sends a bot back to spawn: hides it and its weapon, marks it destroyed so Chase stops moving
    /// it, halts the agent and ends sniper aiming. It then moves to the spawn farthest from the
    /// others for its team, or for team 1 or 2 at random in DEATHMACH.
    /// </summary>
    public void MovePlayerToStartingPos(){
        connector.avatarCustomSkin.HideAvatar();
        GameObject go = connector.CheckHand(connector.GunSelected.NameStatic);
        if (go != null){
            go.SetActive(false);
        }
        destroyed = true;
        destinationPoint = transform.position;
        agent.SetDestination(destinationPoint);
        inRotation = false;
        StopCoroutine("ChangeSniperTarget");
        if (!Constants.DEATHMACH)
            transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
        else{
            // Random.Range(1, 3) with ints gives 1 or 2.
            int rndom = Random.Range(1, 3);
            transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, rndom);
        }
        // Respawn is scheduled 1.5 s later only while fewer than 7 network connections exist.
        if(Network.connections.Length < 7)
            Invoke("RespawnPlayer", 1.5f);
    }

    /// <summary>
    /// Handler for gManager.enemyArrived: a bot with no target takes the new arrival.
    /// </summary>
    public void EnemyJoined(Transform enemy){
        if (Player == null){
            Player = enemy;
        }
    }

    /// <summary>
    /// Handler for gManager.enemyDisconnected: if the leaving enemy was the target, another one is
    /// chosen.
    /// </summary>
    public void EnemyLeaved(Transform enemy){
        if (Player == enemy)
        {
            Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }
    }

    /// <summary>
    /// If the dead player was this bot's target, it picks a new one and allows a fresh in-front
    /// check. It then posts a global notice: "suicide" when attacker and victim names and view IDs
    /// both match, otherwise "killed".
    /// </summary>
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId){

        if (gManager.GetPlayerFromNetViewID(netviewId) == Player){
            Player = gManager.GetEnemyForMeExclude(Player, connector.MyGuardCharConnector, hDamage.myTeam);
            isEnemyInWay = false;
        }
        if (destroyedPlayer == attacker && netviewId == attackersViewId){
            gManager.GlobalNotification(destroyedPlayer + " suicide",
                true);
        }
        else{
            gManager.GlobalNotification(attacker 
                + " killed " + destroyedPlayer
                , true);
        }
    }

    /// <summary>
    /// Clones the HUD's "UI Camera" under the same parent and splits the screen: the original takes
    /// the left half, and the copy's viewport starts at the middle.
    /// </summary>
    private void CreateVRCamera(){
        Camera uiCamera = gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();
        GameObject newCam = (GameObject)Instantiate(uiCamera.gameObject);
        newCam.transform.parent = uiCamera.transform.parent;
        newCam.transform.position = uiCamera.gameObject.transform.position;
        Camera newUICam = newCam.GetComponent<Camera>();
        newUICam.CopyFrom(uiCamera);
        uiCamera.rect = new Rect(0, 0, 0.5f, 1f);
        newUICam.rect = new Rect(0.5f, 0, 1f, 1f);
    }

    
    /// <summary>
    /// Builds the split cameras at once if the HUD parent is active, otherwise checks at the end of
    /// every frame until it is.
    /// </summary>
    IEnumerator NewVRCam(){
        GameObject go = gManager.pnlHud.transform.parent.gameObject;
        if (go.activeInHierarchy){
            CreateVRCamera();
        }
        else{
            while (!go.activeInHierarchy){
                yield return new WaitForEndOfFrame();
            }
            CreateVRCamera();
        }
    }

    /// <summary>
    /// The only place anim is assigned; it binds the avatar's Animation, then sets up as
    /// StartFromCharConnector does.
    /// </summary>
    public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con){
        anim = goAvatar.GetComponent<Animation>();
        initialized = true;
        connector = con;        
        Initialize();
    }

    public void PlayAnimation(){
        
    }


    /// <summary>
    /// Switches the connector's FPS camera component on or off.
    /// </summary>
    public void CameraFPSOnOff(bool camBool){
        connector.cameraFPS.enabled = camBool;
    }

    /// <summary>
    /// Starts NewVRCam by name.
    /// </summary>
    private void CreateVRCameraOrWait() {
        StartCoroutine("NewVRCam");
    }


    public Transform GetPlayer(){
        return Player;
    }

    /// <summary>
    /// Turns this component off, which stops Update and everything it drives.
    /// </summary>
    public void StopMonster() {
        this.enabled = false;
    }

    IEnumerator ShootControllerForTesla(float timer, float waitTimer){
	    yield return new WaitForSeconds(waitTimer);
	    // The bot stays blocked for waitTimer and then for timer seconds.
	    canShootForTesla = false;
	    yield return new WaitForSeconds(timer);
	    canShootForTesla = true;
    }

    /// <summary>
    /// Handler for gManager.onGameIsFinished: true disables this component and halts and disables
    /// the agent. false enables it again, and turns the agent back on only for a bot this machine
    /// owns.
    /// </summary>
    private void StartStopMe(bool StopOrStart) {

        if (StopOrStart) {
            this.enabled = false;
            if (agent.enabled) {
                agent.Stop();
                agent.enabled = false;
            }
        }
        else {
            this.enabled = true;
            if (connector.isMine && connector.isAI) {
                agent.enabled = true;
            }
        }
    }

}
