/*
 * Controls one character's animations and weapons and, when the character is flagged as AI, its
 * chase-and-shoot behaviour against a target held in Player. StartFromCharConnector or
 * SetAnimsOnAvatar stores the CharConnector and runs Initialize, and Update does nothing until one
 * of them has set initialized. Update branches on connector.isAI and connector.isMine. A local
 * human gets ReturnToRun, a remote human gets ReturnToRunOthers, and a locally owned AI also runs
 * a Chase/Shoot/Wait state machine that steers a NavMeshAgent. Weapon switches go through
 * ChangeWeapon, ChangeWeaponLocal and CheckHand, which fill animType, bulletSpawn and
 * sparcleEffect for Shoot, Attack and the AI coroutines. Every call to
 * HealthAndDamage.JustHitedSinglePlayer runs only when Constants.IS_SINGLE_PLAYER is true.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
public class SurvivalPlayer : MonoBehaviour,IAnimConnector
{
	/// <summary>
	/// Filled by HitByMelee with the raycast hit distance, then compared against maxDistance.
	/// </summary>
	float distance;
	/// <summary>
	/// A melee hit only counts when it is closer than this, even though the HitByMelee ray itself
	/// reaches out to attackToDealDmg.
	/// </summary>
	float maxDistance = 2f;
    private bool jumping;
    private float distanceToDestination;
    public Transform player;
    private Vector3 oldPos = Vector3.zero;
    private Vector3 lastPos = Vector3.zero;
    private Vector3 moveDirection = Vector3.zero;
    private float lookAtDistance = 25f;
	/// <summary>
	/// Under this distance the AI picks random points instead of heading straight for the target.
	/// Update overwrites it with 100 on every Chase frame that has a target, so SetParams values
	/// mostly matter outside Chase.
	/// </summary>
	private float chaseRange = 8f;
	private float moveSpeed = 8f;
	// How fast the AI turns
	private float damping = 2f;
	// Attack distance	
	private float attackFromMelee = 2f;
	/// <summary>
	/// Once the target is in sight, within chaseRange and closer than this, Chase switches to Shoot
	/// and stops the agent. For example, with 11 a target 9 units away starts shooting and one 30
	/// units away keeps being chased.
	/// </summary>
	private float attackFromRange = 15f;
	/// <summary>
	/// Cooldown in seconds that Attack's default branch adds to Time.time; it is an int, so only
	/// whole seconds fit.
	/// </summary>
	private int meleeAttackRepeatTime = 1;
	/// <summary>
	/// Cooldown for Sniper, Pistol, Knife and Egg attacks. ShootAI also waits this long before
	/// clearing inAnimation.
	/// </summary>
	private float rangeAttackRepeatTime = 1f;
	/// <summary>
	/// Used as a ray length, not as a damage amount: HitByMelee, ShootRay and AIShootOnEnemy pass
	/// it as the raycast maximum distance. SetParams sets it to 3, 10, 50 or 100 depending on the
	/// weapon.
	/// </summary>
	public float attackToDealDmg = 3f;
	private float lookSmoother = 3f;
	/// <summary>
	/// Chase moves the agent and looks for a chance to attack, Shoot attacks from roughly where the
	/// AI stands, and Wait does nothing in Update until an Invoke'd weapon-change method sets
	/// Shoot.
	/// </summary>
	private enum State {Chase, Shoot, Wait};
    private State state;
    // We need to cache our animation
    private Animation anim;
    /// <summary>
    /// Local-player clips, always reached by index: 2 for every reload, 3 for knife hits, 5 and 6
    /// for shots, 8 for staff, dynamite and egg throws. Reordering entries changes which clip every
    /// caller plays.
    /// </summary>
    private string[] animName = new string[] { "Walk", "WalkGun", 
                                            "Reload", "HitKnife",
                                            "Static", "Shoot", "ShootGun", "StaticGun", "HitElemental",
                                            "DropBomb","HitElementalTesla"
                                            };//0,1,2,3,4,5,6,7

    /// <summary>
    /// Clips for remote and AI characters, reached by index in Die, ReturnToRunOthers,
    /// ShootAIAnimation and Attack. Several names repeat (index 4 equals 0) so each index a caller
    /// uses resolves to the wanted clip; 16 is the knife hit and 21 the particle throw.
    /// </summary>
    private string[] animNameOther = new string[] { "Run Onehanded", "Run Twohanded", 
                                                        "Death Onehanded",
                                                        "Death Twohanded",
                                                        "Run Onehanded",
                                                        "Death Twohanded",
                                                        "Run Twohanded",
                                                        "Death Twohanded",
                                                        "Run Onehanded",
                                                        "Death Onehanded"
                                                        ,"Idle Avatar"//10
                                                        ,"Idle Onehanded"
                                                        , "Idle Twohanded"
                                                        , "Idle Twohanded"
                                                        , "Idle Twohanded"
                                                        , "Idle Onehanded"
                                                        , "HitKnife"
                                                        , "Shoot OneHanded",
                                                        "Shoot TwoHanded",
                                                        "Shoot StaticOneHanded",
                                                        "Shoot StaticTwoHanded",
                                                        "HitKnifeParticle"
                                                        };
    private Animation animWeapon;
    /// <summary>
    /// The current target. Update reads it every frame, and EnemyJoined, EnemyLeaved, SomeoneDied,
    /// ChangeSniperTarget, CheckIfPlayerInMyWay and RespawnPlayer replace it.
    /// </summary>
    public Transform Player
    {
        get { return player; }
        set { player = value; }
    }
    private GameManager gManager;
    private string weaponName;
    public GameObject weaponGameObject;
    /// <summary>
    /// Created on the first Tesla shot. Element 0 is the Thunderbolt on the weapon's vrh, and later
    /// elements are clones under the same parent, one per enemy returned by the game manager.
    /// </summary>
    private System.Collections.Generic.List<Thunderbolt> tesla;
    private System.Collections.Generic.List<Thunderbolt> lightning;

    private GameObject rocketPrefab;
    /// <summary>
    /// A pool of ten grenade projectiles, built by Shoot the first time the GrenadeLauncher fires
    /// while the array is empty.
    /// </summary>
    public GameObject[] rocket;
    private Transform roketTransform;
    /// <summary>
    /// Set by Die and cleared 3.5 s later by IAmOtherAndNotDead. While it is set, a remote human
    /// character skips ReturnToRunOthers, so the death clip is not replaced by run or idle.
    /// </summary>
    private bool iAmOtherAndDead;
	private bool isEnemyInWay;
    /// <summary>
    /// True while AIShootOnEnemy is turning toward a sniper target; ChangeSniperTarget picks no new
    /// target until it goes false.
    /// </summary>
    private bool inRotation;
    private bool destinationRun;
    private bool canShootForTesla = true;
    /// <summary>
    /// The last point handed to the agent. Update compares its distance to it against 1.2 to decide
    /// when a new point is needed.
    /// </summary>
    private Vector3 destinationPoint;
    /// <summary>
    /// Cooldown for StaffShooting and Dynamite attacks in Attack.
    /// </summary>
    private float rangeElementalAttackRepeatTime = 2.2f;
    /// <summary>
    /// Set by MovePlayerToStartingPos and cleared by RespawnPlayer. While true, Chase and Shoot
    /// skip moving and attacking and MakeDamageWithDamage does nothing.
    /// </summary>
    public bool destroyed;
    /// <summary>
    /// Sets initialized before Initialize runs, so Update starts processing from the next frame.
    /// Unlike SetAnimsOnAvatar, this path does not assign anim.
    /// </summary>
    public void StartFromCharConnector(CharConnector cCon)
    {
        initialized = true;
        connector = cCon;
        Initialize();
    }
    #region FPS ACTIONS
    void Start()
    {
        // ParticleShoot takes every thrown object from this pool, so ParticleShoot needs Start to
        // have run first.
        allBombs = FindObjectOfType<BombPool>();
    }
    /// <summary>
    /// Of all the cases, only Reload acts: it plays the reload clip.
    /// </summary>
    void AnimationEvent(AnimEnumSurvival animEnum)
    {
        switch (animEnum)
        {
            case AnimEnumSurvival.Shoot:
                break;
            case AnimEnumSurvival.Reload:
                anim.Play(animName[2]);
                break;
            case AnimEnumSurvival.walk:
                break;
            case AnimEnumSurvival.idle:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The connector must be resolved first, because gManager and hDamage are read from it on the
    /// following lines.
    /// </summary>
    private void Initialize()
    {
        if (connector == null)
        {
            connector = transform.GetComponent<CharConnector>();
        }
        agent = transform.GetComponent<NavMeshAgent>();
        gManager = connector.gManager;
        hDamage = connector.hDamage;
        gManager.onGameIsFinished += new GameManager.GameIsFinished(StartStopMe);
        // Being subscribed alone would miss a game that has already ended, so the finished state
        // is applied at once here.
        if (gManager.IsGameFinished)
        {
            StartStopMe(true);
        }
        // For a human character, only the owner's copy loads the projectile prefab.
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
            // An AI copy owned elsewhere stays in Wait with its agent off, so only the owning side
            // moves it.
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
            }
        }
        if (connector.isAI)
        {
            // Starts the cooldown at one frame's length, so the first Attack check against
            // Time.time passes almost at once.
            attackTime = Time.deltaTime;
            SetParams();
            gManager.enemyArrived += new GameManager.NewEnemyArived(EnemyJoined);
            gManager.enemyDisconnected += new GameManager.EnemyDisconnected(EnemyLeaved);
            // With no target yet, the AI falls back to the shooter object returned by
            // Helpers.GetShooter.
            if (Player == null)
            {
                Player = Helpers.GetShooter().transform;
            }
        }
    }
    GameObject bulletPrefab;
    GameObject sparcleEffect;
    GameObject bulletSpawn;
    HealthAndDamage hDamage;
    CharacterMotorCS charMotor;
    /// <summary>
    /// Dispatches on connector.animType. Most firearm branches play the weapon sound, report the
    /// shot through gManager.AutomaticShootFromCharacter, show the muzzle sparkle and schedule
    /// connector's StopSparcleEffect 0.15 s later.
    /// </summary>
    public void Shoot()
    {
        switch (connector.animType)
        {
            case GunType.Hand:
                gManager.AutomaticShootFromCharacter();
                anim.CrossFade(animName[3]);
                break;
            case GunType.Pistol:
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                connector.Invoke("StopSparcleEffect", 0.15f);
                anim.Play(animName[6]);
                if (connector.animWeapon.GetClip("Shoot") != null)
                {
                    connector.animWeapon.Play("Shoot");
                }
                Debug.Log("Pucam iz blastera");
                break;
            case GunType.Shotgun:
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                anim.Play(animName[5]);
                connector.Invoke("StopSparcleEffect", 0.15f);
                break;
            case GunType.Rifle:
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                connector.StartSparcle();
                anim.Play(animName[5]);
                connector.Invoke("StopSparcleEffect", 0.15f);
                break;
            case GunType.Sniper:
                connector.WeaponAudio.StartShooting();
                anim.Play(animName[5]);
                // The sniper only shows its muzzle sparkle when the game manager reports that the
                // sniper view is not visible.
                if (!gManager.IsSniperVisibleForSparkle())
                {
                    connector.StartSparcle();
                    connector.Invoke("StopSparcleEffect", 0.15f);
                }
                // These two weapon names hide the sniper view instead of reporting an automatic
                // shot.
                if (weaponName == "AWP" || weaponName == "SniperX")
                {
                    gManager.HideSniper();
                }
                else
                {
                    gManager.AutomaticShootFromCharacter();
                }
                break;
            case GunType.RocketLauncher:
                connector.WeaponAudio.StartShooting();
				// weaponGameObject is set back to null after each launch, so every shot loads and
				// instantiates a fresh projectile at the launcher's vrh and hands it to physics
				// with a forward force of 900.
				if (weaponGameObject == null) {
					GameObject rocketLauncherPrefab = (GameObject)Resources.Load ("Weapons/rocket_BMFG", typeof(GameObject));
					bulletSpawn = connector.weaponPosFPS.transform.FindChild ("Rocket_Launcher_BMFG").GetComponent<WeaponPos> ().vrh.gameObject;
					weaponGameObject = (GameObject)Instantiate (rocketLauncherPrefab, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
					weaponGameObject.GetComponent<WeaponBehaviour> ().SetAnimController (connector);
					weaponGameObject.name = "rocket_BMFG";
				}
				weaponGameObject.transform.position = bulletSpawn.transform.position;
				weaponGameObject.transform.rotation = bulletSpawn.transform.rotation;
				weaponGameObject.SetActive (true);
				weaponGameObject.GetComponent<Rigidbody>().AddForce(bulletSpawn.transform.forward * 900);
				weaponGameObject = null;
                anim.Play(animName[5]);
                break;
            case GunType.Bomb:
                // Stores the total grenades left (BulletsNow plus BulletsMax, for example 1 plus 2
                // gives 3) under the grenade's name. ChangeWeaponLocal reads that count back and
                // splits it into clip and reserve.
                switch (connector.GunSelected.Name)
                {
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
                // baci granatu

                anim.Play(animName[6]);
                break;
            case GunType.MachineGun:
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();

                connector.StartSparcle();
                connector.Invoke("StopSparcleEffect", 0.15f);
                break;
            case GunType.GrenadeLauncher:
                connector.WeaponAudio.StartShooting();
                // Builds the pool once: ten inactive copies under a new empty parent, each told
                // which connector owns it.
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
                        rocket[i].name = "Grenade_AMO";
                    }
                }
                // Scans indices 0 to 9 for the first inactive grenade. If rockets 0 to 2 are in
                // flight, j ends at 3. If index 9 is reached with all ten active, j is reset to -1
                // and this shot launches nothing.
                int j = -1;
                bool found = false;
                do
                {
                    j++;
                    if (!rocket[j].activeInHierarchy)
                    {
                        found = true;
                    }
                    if (j == 9 && !found)
                    {
                        found = true;
                        j = -1;
                    }
                } while (!found);
                if (j >= 0)
                {
                    rocket[j].transform.position = roketTransform.position;
                    rocket[j].transform.rotation = roketTransform.rotation;
                    rocket[j].SetActive(true);
                    // Clearing the velocity first makes a reused grenade start from rest, so only
                    // the new force of 1000 moves it.
                    rocket[j].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    rocket[j].GetComponent<Rigidbody>().AddForce(roketTransform.forward * 1000);
                }
                gManager.AutomaticShootFromCharacter();
                break;
            case GunType.Knife:
                gManager.AutomaticShootFromCharacter();
                anim.CrossFade(animName[3]);
                Debug.Log("Pucam iz Lightsabera");
                break;
            case GunType.Tesla:
                // The first Tesla call only builds the list and hides the base bolt; the weapon
                // fires from the second call on.
                if (tesla==null)
                {
                    tesla = new System.Collections.Generic.List<Thunderbolt>();
                    GameObject weaponMesh = CheckHand(connector.GunSelected.Name);
                    tesla.Add(weaponMesh.GetComponent<WeaponPos>().vrh.GetComponent<Thunderbolt>());
                    tesla[0].gameObject.SetActive(false);
                }
                else
                {
                    System.Collections.Generic.List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(transform, connector.MyGuardCharConnector);
                    // Grows the bolt list to match the enemy count: one bolt and three enemies
                    // adds two clones. The list never shrinks, and bolts beyond the current enemy
                    // count are left untouched.
                    if (tesla.Count < enemies.Count)
                    {
                        int difference = enemies.Count - tesla.Count;
                        for (int i=0;i<difference;i++)
                        {
                            Thunderbolt go = Instantiate(tesla[0], tesla[0].transform.position, tesla[0].transform.localRotation) as Thunderbolt;
                            go.transform.parent = tesla[0].transform.parent;
                            tesla.Add(go);
                            go.gameObject.SetActive(false);
                        }
                    }
                    if (enemies.Count>0)
                    {
                        for(int i=0;i<enemies.Count;i++)
                        {
                            GameObject s = enemies[i];
                            tesla[i].SetEnemy(s, connector.GunSelected,true);
                            connector.WeaponAudio.StartShooting();
                        }
                    }
                    gManager.AutomaticShootFromCharacter();
                }
                break;
            case GunType.ForceLightning:
                // Unlike Tesla, the lightning branch fires on its first call as well, because the
                // firing code sits outside the setup block.
                if (lightning == null)
                {
                    lightning = new System.Collections.Generic.List<Thunderbolt>();
                    GameObject weaponMesh = CheckHand(connector.GunSelected.Name);
                    lightning.Add(weaponMesh.GetComponent<WeaponPos>().vrh.GetComponent<Thunderbolt>());
                    lightning[0].gameObject.SetActive(false);
                }
                System.Collections.Generic.List<GameObject> enemies3 = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(transform, connector.MyGuardCharConnector);
                if (lightning.Count < enemies3.Count)
                {
                    int difference = enemies3.Count - lightning.Count;
                    for (int i = 0; i < difference; i++)
                    {
                        Thunderbolt go = Instantiate(lightning[0], lightning[0].transform.position, lightning[0].transform.localRotation) as Thunderbolt;
                        go.transform.parent = lightning[0].transform.parent;
                        lightning.Add(go);
                        go.gameObject.SetActive(false);
                    }
                }
                if (enemies3.Count > 0)
                {
                    for (int i = 0; i < enemies3.Count; i++)
                    {
                        GameObject s = enemies3[i];
                        lightning[i].SetEnemy(s, connector.GunSelected,true);
                        connector.WeaponAudio.StartShooting();
                    }
                }
                gManager.AutomaticShootFromCharacter();
                break;
            case GunType.StaffShooting:
                // The staff projectile comes from connector.ShootOverNetwork; this branch only
                // adds the clip.
                connector.ShootOverNetwork();
                anim.Play(animName[8]);
                break;
            case GunType.ThunderSword:
                connector.ShootThunderSword();
                break;
            case GunType.Dynamite:
            // These only animate and sound; the thrown object itself comes from ParticleShoot.
            case GunType.Egg:
                anim.Play(animName[8]);
                connector.WeaponAudio.StartShooting();
                break;
        }
    }
    CharConnector connector;
    bool initialized;
    public void ParticleShoot()
    {
        string spell_id="-1";

        UnityEngine.Ray ray;
        RaycastHit rayHit;
        // ~4 clears bit 2, so the raycast hits every layer except layer 2.
        int mask = 4;
        mask = ~mask;
        bool calledFromAI=false;
        Vector3 spawnPosition=Vector3.zero;
        Vector3 rotation=Vector3.zero;
        // The shooter object aims through the screen centre in first person or through the
        // accuracy spot on the third-person camera. Any other character is treated as AI and aims
        // at its target.
        if(this.gameObject==Helpers.GetShooter())
        {
            if(!Constants.TPS_CAMERA)
            {
                GameObject go=Helpers.GetMainCameraGO();
                ray = go.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));
            }
            else
            {
                ray = connector.cameraTPS.ScreenPointToRay(gManager.GetSpotByAccuracy());
            }
        }
        else
        {
            ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
            calledFromAI=true;
        }
        if (!calledFromAI)
        {
            // spawnPosition stays Vector3.zero when the ray misses or when the hit object is
            // Untagged or tagged "Elemental Bullet".
            if (Physics.Raycast(ray, out rayHit, 1000f, mask) && rayHit.transform.tag!="Untagged" && rayHit.transform.tag!="Elemental Bullet")
            {
                spawnPosition = rayHit.point;
            }
            rotation=Helpers.GetMainCameraGO().transform.eulerAngles;
        }
        else
        {
            // For AI throws, the target's position is the landing point and the character's own
            // rotation is the throw direction.
            spawnPosition=player.position;
            rotation=transform.eulerAngles;
        }
       // For eggs, the held egg shows the current skin index before and after the throw. A new
       // random index is drawn only after the throw, so the next egg in hand already shows the
       // skin it will fly with.
       GameObject alreadySetup=connector.CheckHand(connector.GunSelected.NameStatic);
        if(alreadySetup!=null && connector.GunSelected.NameStatic=="Egg")
        {
            alreadySetup.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material=gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
        // The pool can return null, which the go1 check below handles. The same skin index goes to
        // the pool so the thrown egg matches the one shown in hand.
        GameObject go1=allBombs.GetBomb(allBombs.GetThrowableID(connector.GunSelected.ID),connector.bulletSpawn.transform.position,rotation,spawnPosition,spell_id,EggRandomSkinIndex);
        // Of the throwables, only Dynamite spends ammo here, and the HUD count is refreshed right
        // after.
        if(connector.GunSelected.Type==GunType.Dynamite)
        {
            connector.GunSelected.BulletsNow--;
            gManager.ShowBullets();
        }
        if(alreadySetup!=null && connector.GunSelected.NameStatic=="Egg")
        {
            alreadySetup.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material=gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
        if(go1!=null)
        {
            WeaponBehaviour wb=go1.GetComponent<WeaponBehaviour>();
            allBombs.SetupAndShootLocal(go1,(int)wb.weaponType, EggRandomSkinIndex,connector);
            if(!wb.force)
            wb.SetEnviroLocal(connector.isMine);
        }
        connector.WeaponAudio.StartShooting();
        if(alreadySetup!=null && connector.GunSelected.NameStatic=="Egg")
        {
            EggRandomSkinIndex = UnityEngine.Random.Range(0, gManager.allMaterialForEggs.Count);
            alreadySetup.transform.FindChild(connector.GunSelected.NameStatic).GetComponent<MeshRenderer>().material=gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
    }
    public void BombShoot()
    {
        // Clones the held weapon object and hides the original, which EndShoot shows again while
        // grenades remain.
        GameObject bomb=(GameObject)Instantiate(bulletSpawn,bulletSpawn.transform.position,bulletSpawn.transform.rotation);
        bomb.GetComponent<WeaponPos>().vrh.gameObject.layer=0;
        bulletSpawn.SetActive(false);
        // Unity appends "(Clone)" to instantiated names, and the last 7 characters are removed so
        // the clone keeps its original name.
        bomb.name=bomb.name.Remove(bomb.name.Length-7);
        bomb.SetActive(true);
        bomb.GetComponent<WeaponBehaviour>().enabled=true;
        bomb.GetComponent<WeaponBehaviour>().SetAnimController(connector);
        bomb.AddComponent<Rigidbody>();
        bomb.GetComponent<Rigidbody>().velocity=Vector3.zero;
        bomb.GetComponent<Rigidbody>().AddForce(bomb.transform.forward*900);
        gManager.CallCanShootFromCharacter();
    }
    public void HitByMelee()
    {
       RaycastHit hit;
       // Casts from the main camera through the accuracy spot. The ray length is attackToDealDmg,
       // but only hits under maxDistance deal damage.
       Ray ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
		if (Physics.Raycast(ray, out hit, attackToDealDmg))
		{ 
			// A body hit on a "Player"-tagged object other than the game manager's shooter deals
			// the weapon's plain damage.
			if(hit.transform.tag=="Player"  && hit.transform.gameObject!=gManager.shooter)
			{
				distance = hit.distance;
				if(distance<maxDistance)
				{
                    HealthAndDamage HDScript = hit.transform.GetComponent<HealthAndDamage>();
					if (Constants.IS_SINGLE_PLAYER)
					{
						HDScript.myAttacker = transform.name;
                        HDScript.JustHitedSinglePlayer(connector.GunSelected.Damage,1);
					}
				} 
			}
            else if(hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject)
            {
                distance = hit.distance;
                if (distance < maxDistance)
                {
                    HealthAndDamage HDScript = hit.transform.parent.GetComponent<HealthAndDamage>();
                    if (Constants.IS_SINGLE_PLAYER)
                    {
                        HDScript.myAttacker = transform.name;
                        HDScript.JustHitedSinglePlayer((int)(connector.GunSelected.Damage * 1.30f),1);
                    }
                    gManager.ChickNotification("You hit his head!", false, false, false);
                }
            }
		} 
    }
    public void EndShoot()
    {
        // && binds tighter than ||, so a gun named SniperX matches this test whatever its Type. A
        // Bomb only shows its held object again while BulletsNow is above zero.
        if (connector.animType != GunType.RocketLauncher)
        {
            if (connector.GunSelected.Type == GunType.Sniper && connector.GunSelected.Name=="AWP" || connector.GunSelected.Name=="SniperX")
            {
                anim.Play(animName[2]);   
            }
            else if (connector.GunSelected.Type == GunType.Bomb)
            {
                if (connector.GunSelected.BulletsNow > 0)
                {
                    bulletSpawn.SetActive(true);
                }
            }
        }
        else
        {
            anim.Play(animName[2]);
        }
    }
    void StopSparcleEffect()
    {
        // CancelInvoke drops every pending call of this name on this behaviour, so several quick
        // Invokes end in a single stop.
        CancelInvoke("StopSparcleEffect");
        connector.StopSparcle();
    }
    public void ReloadWeapon()
    {
        // Every weapon type plays the character's reload clip. Pistol, Shotgun, Rifle, Sniper and
        // GrenadeLauncher also play the "Reload" clip on connector.animWeapon.
        switch (connector.animType)
        {
            case GunType.Pistol:
                anim.Play(animName[2]);
                connector.animWeapon.Play("Reload");
                break;
            case GunType.Shotgun:
                anim.Play(animName[2]);
                connector.animWeapon.Play("Reload");
                break;
            case GunType.Rifle:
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
            case GunType.GrenadeLauncher:
                anim.Play(animName[2]);
                connector.animWeapon.Play("Reload");
                break;
            case GunType.Tesla:
                anim.Play(animName[2]);
                break;
            case GunType.ForceLightning:
                anim.Play(animName[2]);
                break;
            default:
                anim.Play(animName[2]);
                break;

        }
    }
    #endregion
    bool isMovingForward;
    
    void Update()
    {
        // Before initialization, connector and gManager may not be set, so the whole update is
        // skipped.
        if (initialized)
        {
            if (!connector.isAI) //OBICNI PLAYERI
            {
                if (connector.isMine)
                {
                    // The local player's run and idle clips only update while shooting is allowed.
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
            else //AI ONOLINE
            {
                // Run and idle clips are chosen for every AI, owned or not. The state machine
                // below runs only on the owning side.
                ReturnToRunOthers();
                if (connector.isMine)
                {
                    if (!gManager.IsGameFinished && Player!=null)
                    {
                        // Stored in a field because ReturnToRunOthers and Attack read it as well.
                        // ReturnToRunOthers runs above, before this update, so it sees last
                        // frame's value.
                        distancePlayer = Vector3.Distance(Player.position, transform.position);
                        
                        switch (state)
                        {
                            case State.Chase:
                                // Undoes any agent.Stop left over from Shoot or SniperColides.
                                agent.Resume();
                                if (Player != null)
                                {
                                    chaseRange = 100f;
                                }
                                LookAt();
                                // inAnimation and destroyed block both moving and attacking;
                                // turning (LookAt) still happens.
                                if (!destroyed && !inAnimation)
                                {
                                    Chase();
                                    if (DidIHitEnemy())
                                    {
                                        #region ChangeWeapon
                                        // In melee range, a knife attacks. Any other non-sniper
                                        // weapon enters Wait and swaps to the first weapon after
                                        // 0.4 to 1 s. A sniper facing a "sniper"-tagged target
                                        // idles and starts ChangeSniperTarget, and otherwise
                                        // switches to the first weapon.
                                        if (distancePlayer < attackFromMelee) //KNIFE
                                        {
                                            if (connector.animType == GunType.Knife)
                                            {
                                                Attack();
                                            }
                                            if (connector.animType != GunType.Sniper)
                                            {
                                                if (connector.animType != GunType.Knife)
                                                {
                                                    state = State.Wait;
                                                    Invoke("ChangeWeaponToKnifeDelay", UnityEngine.Random.Range(0.4f, 1f));
                                                }
                                            }
                                            else
                                            {
                                                if (Player.tag == "sniper")
                                                {
                                                  anim.CrossFade(animNameOther[11]);
                                                  StartCoroutine("ChangeSniperTarget");
                                                }
                                                else
                                                {
                                                    ChangeWeapon(connector.weapons.First<GunClass>());
                                                }
                                                state = State.Shoot;
                                            }
                                            // While not yet shooting, a new point is picked once
                                            // the agent is within 1.2 of its destination: one near
                                            // the target in melee range, otherwise one around the
                                            // AI itself.
                                            if (state != State.Shoot)
                                            {
                                                distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                                if (distanceToDestination <= (1.2f))
                                                {
                                                    if (distancePlayer < attackFromMelee)
                                                    {
                                                        SetRandomPositionNearEnemy();
                                                    }
                                                    else if (distancePlayer < chaseRange)
                                                    {
                                                        SetRandomPositionNearMe();
                                                    }
                                                }
                                            }

                                        }
                                        else if (distancePlayer < chaseRange) //RANGE ATTACK
                                        {
                                            if (distancePlayer < attackFromRange)
                                            {
                                                state = State.Shoot;
                                                agent.Stop();

                                            }
                                        }
                                        else
                                        {
                                            state = State.Chase;
                                            destinationPoint = transform.position;
                                            agent.SetDestination(destinationPoint);    
                                        }
                                        #endregion
                                    }
                                    else
                                    {
                                        // With no line of sight, the AI keeps repositioning and,
                                        // when out of chaseRange, walks straight to the target's
                                        // position.
                                        distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                        if (distanceToDestination <= (1.2f))
                                        {
                                            if (distancePlayer < attackFromMelee)
                                            {
                                                SetRandomPositionNearEnemy();
                                            }
                                            else if (distancePlayer < chaseRange)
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
                                break; //END OF*CHASE HERE   
                            case State.Shoot:
                                // Shoot holds only while the target is in sight; losing sight
                                // drops back to Chase.
                                if (DidIHitEnemy())
                                {
                                    LookAt();
                                    if (!destroyed)
                                    {
                                        // A knife holder more than attackFromMelee + 1 away (3
                                        // with attackFromMelee 2) goes back to a ranged weapon
                                        // after a short random delay. Non-snipers do the same
                                        // beyond chaseRange + 3.
                                        if (connector.animType == GunType.Knife && distancePlayer > attackFromMelee+1)
                                        {
                                            Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.1f, 1f));
                                            state = State.Chase;
                                        }
                                        else if (distancePlayer > (chaseRange + 3) && connector.animType!=GunType.Sniper)
                                        {
                                            Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.3f, 1f));
                                            state = State.Chase;
                                        }
                                        else
                                        {
                                            // Non-snipers strafe between points while attacking. A
                                            // sniper does nothing in this branch; its shots come
                                            // from ChangeSniperTarget and AIShootOnEnemy.
                                            if (connector.animType!=GunType.Sniper)
                                            {
                                                distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                                if (distanceToDestination <= (1.2f))
                                                {
                                                    if (distancePlayer < attackFromMelee)
                                                    {
                                                        SetRandomPositionNearEnemy();
                                                    }
                                                    else if (distancePlayer < chaseRange)
                                                    {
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
                                else
                                {
                                    state = State.Chase;
                                }
                                break; //END OF SHOOT HERE
                            case State.Wait:
                                break; // END OF WAIT HERE
                        }
                    }
                }
                // Checked on every owned and unowned AI frame, so an ended game halts the agent
                // even without the state machine.
                if(gManager.IsGameFinished)
                {
                    agent.Stop(true);
                }
            }
        }
    }
    /// <summary>
    /// Casts from the AI's pivot toward the target, up to 100 units and skipping layer 2. It
    /// returns true only when the first collider's transform is the target itself, so a hit on a
    /// child collider of the target counts as no sight. It also overwrites the shared hit field.
    /// </summary>
    private bool DidIHitEnemy()
    {
        int layerMask = 4;
        layerMask = ~layerMask;
        Vector3 newposition;
        newposition = Player.position - transform.position;
        if (Physics.Raycast(transform.position, newposition, out hit,100f, layerMask))
        {
            if (hit.transform == Player)
            {
                return true;
            }
        }
        return false;
    }
    
    private void ChangeWeaponToKnifeDelay()
    {
        // Random.Range with ints excludes the upper bound, so values 71 to 99 (29 of 100) switch
        // to the first weapon. State becomes Shoot either way.
        if (UnityEngine.Random.Range(0, 100) > 70)
        {
            ChangeWeapon(connector.weapons.First<GunClass>());
        }
        state = State.Shoot;
    }
    private void ChangeWeaponToDistanceWeaponDelay()
    {
        // About 29 in 100 calls pick the weapon at index 2, and the rest the one at index 1, so
        // the weapons list needs at least three entries.
        if (UnityEngine.Random.Range(0, 100) > 70)
        {
            ChangeWeapon(connector.weapons.ElementAt(2));
        }
        else
        {
            ChangeWeapon(connector.weapons.ElementAt(1));
        }
        state = State.Shoot;
    }
    private void ShootAIAnimation()
    {
        bool isMoving = false;
        // Compares against oldPos, the same field ReturnToRunOthers writes, and then stores the
        // current position there.
        if (Vector3.Distance(oldPos, transform.position) > 0.1f)
        {
            isMoving = true;
        }
        oldPos = transform.position;
        // Pistol uses the one-handed moving and standing shoot clips. The listed long guns use the
        // two-handed ones, and nesto uses the two-handed run and idle clips.
        switch (connector.animType)
        {
            case GunType.Pistol:
                if (isMoving)
                {
                    anim.CrossFade(animNameOther[17]);
                }
                else
                {
                    anim.CrossFade(animNameOther[19]);
                }
                break;
            case GunType.Shotgun:
                if (isMoving)
                {
                    anim.CrossFade(animNameOther[18]);
                }
                else
                {
                    anim.CrossFade(animNameOther[20]);
                }
                break;
            case GunType.Rifle:
                if (isMoving)
                {
                    anim.CrossFade(animNameOther[18]);
                }
                else
                {
                    anim.CrossFade(animNameOther[20]);
                }
                break;
            case GunType.Sniper:
                if (isMoving)
                {
                    anim.CrossFade(animNameOther[18]);
                }
                else
                {
                    anim.CrossFade(animNameOther[20]);
                }
                break;
            case GunType.RocketLauncher:
                if (isMoving)
                {
                    anim.CrossFade(animNameOther[18]);
                }
                else
                {
                    anim.CrossFade(animNameOther[20]);
                }
                break;
            case GunType.MachineGun:
                if (isMoving)
                {
                    anim.CrossFade(animNameOther[18]);
                }
                else
                {
                    anim.CrossFade(animNameOther[20]);
                }
                break;
            case GunType.nesto:
                
                if (isMoving)
                {
                    anim.CrossFade(animNameOther[1]);
                }
                else
                {
                    anim.CrossFade(animNameOther[12]);
                }
                break;
            }
            connector.cameraAudio.WalkOrStop(isMoving);
    }
    
    private void SetRandomPositionNearEnemy()
    {
        // Picks a point 2 units from the target in a random 3D direction; a target at (10,0,5)
        // could give (12,0,5) or (10,2,5).
        destinationPoint = UnityEngine.Random.onUnitSphere * 2 + Player.position;
        agent.SetDestination(destinationPoint);
    }
    private void SetRandomPositionNearMe()
    {
		if (connector.animType != GunType.Sniper) {
			// Picks a random x,z inside a disc of radius chaseRange around the AI and keeps its
			// own height. With the Chase override of 100, the point can be up to 100 units away.
			Vector2 target = UnityEngine.Random.insideUnitCircle * chaseRange + new Vector2 (transform.position.x, transform.position.z);
			destinationPoint = new Vector3 (target.x, transform.position.y, target.y);
			agent.SetDestination (destinationPoint);
		} else {
            // A sniper walks to a normal target. Facing a "sniper"-tagged target, it stops, idles
            // and restarts ChangeSniperTarget; both calls use the string name, so the stop matches
            // the earlier string start.
            if (Player.tag!="sniper")
            {
                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
            else
            {
                destinationPoint = transform.position;
                agent.SetDestination(destinationPoint);
                anim.CrossFade(animNameOther[11]);
                StopCoroutine("ChangeSniperTarget");
                StartCoroutine("ChangeSniperTarget");
            }
			
		}
    }
    IEnumerator CheckIfPlayerInMyWay()
    {
        // isEnemyInWay is cleared after the 0.2 s wait, so the loop makes one pass unless
        // something sets the flag again. On each pass the target switches to an enemy in front of
        // the camera only if that enemy is closer than distancePlayer.
        while (isEnemyInWay)
        {
           GameObject go;
            if (Constants.DEATHMACH)
            {
               go = gManager.GetMeEnemyInFront(connector.cameraFPS.gameObject);
            }
            else
            {
               go = gManager.GetMeEnemyInFrontTeam(connector.cameraFPS.gameObject, hDamage.myTeam);   
            }
            if (go != null)
            {
                if (Vector3.Distance(transform.position, go.transform.position) < distancePlayer)
                {
                    Player = go.transform;
                }
            }
            yield return new WaitForSeconds(.2f);
            isEnemyInWay = false;
        }
    }
    
    public void ChangeWeaponWhenHit(string attackerNetViewID)
    {
    }
	
   
    private void ReturnToRun()
    {
        if (Constants.CAN_SHOOT)
        {
            // The motor is looked up once and reused on later frames.
            if (charMotor==null)
            {
                charMotor = GetComponent<CharacterMotorCS>();
         
            }
            // The local player's run or idle choice comes from the character motor, not from a
            // position change.
            bool moving = charMotor.GetisMovingForAnimationController();
            switch (connector.animType)
            {
                case GunType.Pistol:
                    if (moving)
                    {
                        anim.CrossFade(animName[1]);
                    }
                    else
                    {
                        anim.CrossFade(animName[7]); 
                    }
                    break;
                case GunType.Shotgun:
                    if (moving)
                    {
                        anim.CrossFade(animName[0]);
                    }
                    else
                    {
                        anim.CrossFade(animName[4]);
                    }
                    break;
                case GunType.Rifle:
                case GunType.GrenadeLauncher:
                    if (moving)
                    {
                        anim.CrossFade(animName[0]);
                    }
                    else
                    {
                        anim.CrossFade(animName[4]);
                    }
                    break;
                case GunType.Sniper:
                    if (moving)
                    {
                        anim.CrossFade(animName[0]);
                    }
                    else
                    {
                        anim.CrossFade(animName[4]);
                    }
                    break;
                case GunType.RocketLauncher:
                    if (moving)
                    {
                        anim.CrossFade(animName[0]);
                    }
                    else
                    {
                        anim.Play(animName[4]);
                    }
                    break;
                case GunType.Bomb:
                    if (moving)
                    {
                        anim.CrossFade(animName[0]);
                    }
                    else
                    {
                        anim.CrossFade(animName[7]);
                    }
                    break;
                case GunType.MachineGun:
                    if (moving)
                    {
                        anim.CrossFade(animName[0]);
                    }
                    else
                    {
                        anim.CrossFade(animName[0]);
                    }
                    break;
                case GunType.Knife:
                    if (moving)
                    {
                        // While the knife hit clip is playing, the run and idle clips are held
                        // back so the swing is not cut off.
                        if (!anim.IsPlaying(animName[3]))
                        {
                            anim.CrossFade(animName[1]);
                        }
                    }
                    else
                    {
                        if (!anim.IsPlaying(animName[3]))
                        {
                            anim.CrossFade(animName[7]);
                        }
                    }
                    break;
                default:
                    if (moving)
                    {
                        anim.CrossFade(animName[0]);
                    }
                    else
                    {
                        anim.CrossFade(animName[0]);
                    }
                    break;

            }
            // Footstep audio follows the same moving flag as the animation.
            connector.cameraAudio.WalkOrStop(moving);
        }
    }
    private void ReturnToRunOthers()
    {
        bool isMoving = false;
        // 0.03 units per frame is the moving threshold; at 60 frames per second that is about 1.8
        // units per second.
        if (Vector3.Distance(oldPos, transform.position) > 0.03f)
        {
            isMoving = true;
        }
        oldPos = transform.position;
        if (!isMoving && state == State.Chase && connector.isMine) //stand still and search
        {
					// A still, owned AI in Chase picks a new destination and skips the animation
					// update for this frame. In melee range it picks a point around itself, within
					// chaseRange one near the target, and further away the target's position.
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
							locationCounter=0;
						}
						else
						{
                            // Reads the player field directly, the same value as Player; with no
                            // target, the AI stays where it is.
                            if (player!=null)
                            {
                                destinationPoint = player.position; 
                            }
                            else
                            {
                                destinationPoint=transform.position;
                            }
							agent.SetDestination(destinationPoint);
							locationCounter=0;
						}
						if (locationCounter > 10)
						{
                            if (player != null)
                            {
                                destinationPoint = player.position;
                            }
                            else
                            {
                                destinationPoint = transform.position;
                            }
							agent.SetDestination(destinationPoint);
							locationCounter=0;
						}
					}
        }
        else
        {
            switch (connector.animType)
            {
                case GunType.Pistol:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[0]);
                    }
                    else
                    {
                        anim.CrossFade(animNameOther[11]);
                    }
                    break;
                case GunType.Shotgun:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[1]);
                    }
                    else
                    {
                        anim.CrossFade(animNameOther[12]);
                    }
                    break;
                case GunType.Rifle:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[1]);
                    }
                    else
                    {
                        anim.CrossFade(animNameOther[12]);
                    }
                    break;
                // A standing sniper shows the two-handed idle for a human but the two-handed run
                // clip for an AI.
                case GunType.Sniper:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[1]);
                    }
                    else
                    {
                        if (!connector.isAI)
                        {
                            anim.CrossFade(animNameOther[12]);
                        }
                        else
                        {
                            anim.CrossFade(animNameOther[1]);
                        }
                        
                    }
                    break;
                case GunType.RocketLauncher:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[4]);
                    }
                    else
                    {
                        anim.CrossFade(animNameOther[13]);
                    }
                    break;
                case GunType.Bomb:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[0]);
                    }
                    else
                    {
                        anim.CrossFade(animNameOther[15]);
                    }
                    break;
                case GunType.MachineGun:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[6]);
                    }
                    else
                    {
                        anim.CrossFade(animNameOther[14]);
                    }
                    break;
                case GunType.GrenadeLauncher:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[1]);
                    }
                    else
                    {
                        anim.CrossFade(animNameOther[13]);
                    }
                    break;
                case GunType.nesto:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[1]);
                    }
                    else
                    {
                        anim.CrossFade(animNameOther[13]);
                    }
                    break;
                default:
                    if (isMoving)
                    {
                        anim.CrossFade(animNameOther[6]);
                    }
                    else
                    {
                        anim.CrossFade(animNameOther[14]);
                    }
                    break;

            }
            connector.cameraAudio.WalkOrStop(isMoving);
        }
    }
    //--------------------------------------------------CHANGE WEAPON-----------------
    public void ChangeWeapon(GunClass gundef) //CHANGE WEAPON OTHERS
    {
        // Stores the new gun on the connector first, because ChangeWeaponLocal and CheckHand read
        // everything from connector.GunSelected.
        connector.GunSelected = gundef;
        ChangeWeaponLocal();
    }
    private void ChangeWeaponLocal()
    {
        GameObject currWeapon;
        try
        {
            if (connector.GunSelected == null)
            {
                Debug.Log("basa gresku");
            }
            // CheckHand enables the matching child under the weapon mount and disables the others.
            // A null result means the weapon has never been created under this character.
            currWeapon = CheckHand(connector.GunSelected.Name);
        }
        catch (Exception)
        {
            throw;
        }
        // For a weapon already in hand, only the spawn point and the sparkle effect move to it;
        // CheckHand has already set animType.
        if (currWeapon != null) //DISABLE OLDER WEAPON AND ENABLE NEW ONE
        {
            bulletSpawn = currWeapon.GetComponent<WeaponPos>().vrh.gameObject;
            // A single sparkle object is created on first need and then moved and reparented to
            // whichever weapon is current.
            if (sparcleEffect == null)
            {
                GameObject sparc = (GameObject)Resources.Load("Weapons/SparcleEffect", typeof(GameObject));
                sparcleEffect = (GameObject)Instantiate(sparc, Vector3.zero, Quaternion.identity);
                sparcleEffect.name = "sparcleEffect";
            }
            sparcleEffect.transform.position = bulletSpawn.transform.position;
            sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
            sparcleEffect.transform.parent = bulletSpawn.transform;
            if (connector.GunSelected.Type == GunType.Knife)
            {
                if (!connector.isAI)
                {
                    // The indexer returns null when the Animation has no clip of that name, so the
                    // knife clip plays only if it exists.
                    if (anim != null && anim[animName[3]])
                    {
                        anim.Play(animName[3]);
                    }
                }
                else
                {
                    anim.CrossFade(animNameOther[13]);
                }
            }
        }
        else
        {
            string path = connector.GunSelected.PathToPrefab;
            if (!connector.isAI)
            {
                // Human weapons go under weaponPosFPS on layer 4, and AI weapons under weaponPos
                // on layer 0.
                GameObject weaponPrefab = Resources.Load(path) as GameObject;
                currWeapon = (GameObject)Instantiate(weaponPrefab, connector.weaponPosFPS.transform.position, connector.weaponPosFPS.transform.rotation);
                // Removes the 7-character "(Clone)" suffix so later CheckHand searches by
                // GunSelected.Name find this object.
                currWeapon.name = currWeapon.name.Remove(currWeapon.name.Length - 7);
                currWeapon.transform.parent = connector.weaponPosFPS.transform;
            }
            else
            {
                currWeapon = (GameObject)Instantiate(((GameObject)Resources.Load(path, typeof(GameObject))), connector.weaponPos.transform.position, connector.weaponPos.transform.rotation);
                currWeapon.name = currWeapon.name.Remove(currWeapon.name.Length - 7);
                currWeapon.transform.parent = connector.weaponPos.transform;
            }
            if (!connector.isAI)
            {
                currWeapon.GetComponent<WeaponPos>().ObjectsLayer(4);
                currWeapon.GetComponent<WeaponPos>().vrh.gameObject.layer = 4;
            }
            else
            {
                currWeapon.GetComponent<WeaponPos>().ObjectsLayer(0);
                currWeapon.GetComponent<WeaponPos>().vrh.gameObject.layer = 0;
            }
            weaponName = currWeapon.name;
            connector.animType = connector.GunSelected.Type;
            bulletSpawn = currWeapon.GetComponent<WeaponPos>().vrh.gameObject;
            animWeapon = currWeapon.GetComponent<WeaponPos>().animationObj;
            if (sparcleEffect == null)
            {
                GameObject sparc = (GameObject)Resources.Load("Weapons/SparcleEffect", typeof(GameObject));
                sparcleEffect = (GameObject)Instantiate(sparc, Vector3.zero, Quaternion.identity);
                sparcleEffect.name = "sparcleEffect";
            }
            sparcleEffect.transform.position = bulletSpawn.transform.position;
            sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
            sparcleEffect.transform.parent = bulletSpawn.transform;

            if (connector.GunSelected.Type == GunType.Bomb)
            {
                int count = 0;
                switch (connector.GunSelected.Name)
                {
                    case "Frag_Grenade":
                        count = Helpers.GetFragGrenade();
                        break;
                    case "SmokeGrenade":
                        count = Helpers.GetSmokeGrenade();
                        break;
                    case "Flashbang":
                        count = Helpers.GetFlashbang();
                        break;
                }
                // Splits the stored grenade count into clip and reserve: a count of 5 with
                // BulletsInClip 2 gives 2 now and 3 in reserve, and a count of 1 gives 1 now and 0
                // in reserve.
                if (count > connector.GunSelected.BulletsInClip)
                {
                    connector.GunSelected.BulletsNow = connector.GunSelected.BulletsInClip;
                    connector.GunSelected.BulletsMax = count - connector.GunSelected.BulletsInClip;
                }
                else
                {
                    connector.GunSelected.BulletsNow = count;
                    connector.GunSelected.BulletsMax = 0;
                }
                if (!connector.isAI)
                {
                    anim.Play(animName[0]);
                }
                else
                {
                    anim.Play(animNameOther[1]);
                }
            }
            if (connector.GunSelected.Type == GunType.Knife)
            {
                if (!connector.isAI)
                {
                    if (anim != null && anim[animName[3]])
                    {
                        anim.Play(animName[3]);
                    }
                }
                else
                {
                    if (anim != null)
                    {
                        anim.CrossFade(animNameOther[13]);
                    }
                }
            }
        }
        // AI parameters depend on animType, so SetParams must come after the weapon has been set.
        // A sniper also heads to the target's position.
        if(connector.isAI)
        {
            SetParams();
            if (connector.GunSelected.Type == GunType.Sniper)
            {
                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
        }
			if (connector.GunSelected.Type != GunType.Bomb) 
			{
				// The audio component is fetched once when the connector has none.
				if (connector.WeaponAudio == null) {
					connector.WeaponAudio = transform.GetComponent<WeaponAudio> ();
				}
				// The int Random.Range excludes its upper bound, so it picks an index from 0 to
				// Length - 2; with three paths that is 0 or 1, and with one path Range(0,0)
				// returns 0.
				connector.WeaponAudio.ChangeSound (connector.GunSelected.PathToWeaponAudio [UnityEngine.Random.Range (0, connector.GunSelected.PathToWeaponAudio.Length - 1)]);
			}
    }
    private void ChangeWeaponOthers()//CHANGE WEAPON OTHERS
    {
        // Same as ChangeWeaponLocal but always on weaponPos and layer 0. The found branch uses
        // sparcleEffect directly, so an earlier call must already have created it.
        GameObject currWeapon = CheckHandOthers(connector.GunSelected.Name);
		if (currWeapon!=null)
		{
			currWeapon.SetActive (true);
			bulletSpawn = currWeapon.GetComponent<WeaponPos>().vrh.gameObject;
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;
		}
		else
		{
            string path = connector.GunSelected.PathToPrefab;
            currWeapon = (GameObject)Instantiate((GameObject)Resources.Load(path, typeof(GameObject)), connector.weaponPos.transform.position, connector.weaponPos.transform.rotation);
            currWeapon.name = currWeapon.name.Remove(currWeapon.name.Length - 7);
            currWeapon.transform.parent = connector.weaponPos.transform;
			weaponName = currWeapon.name;
			connector.animType = connector.GunSelected.Type;
			bulletSpawn = currWeapon.GetComponent<WeaponPos>().vrh.gameObject;
			animWeapon = currWeapon.GetComponent<WeaponPos>().animationObj;
			if (sparcleEffect == null)
			{
				GameObject sparc = (GameObject)Resources.Load ("Weapons/SparcleEffect", typeof(GameObject));
				sparcleEffect = (GameObject)Instantiate(sparc, Vector3.zero, Quaternion.identity);
			}
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;
			currWeapon.GetComponent<WeaponPos>().ObjectsLayer(0);
			currWeapon.GetComponent<WeaponPos>().vrh.gameObject.layer = 0;
		}


    }
    /// <summary>
    /// Searches the FPS mount for a human and the third-person mount for an AI. A Bomb is enabled
    /// only while BulletsNow is above zero. On a match it records weaponName, animWeapon and
    /// animType. Each other child is disabled, so with no match the hand ends up empty and null is
    /// returned.
    /// </summary>
    private GameObject CheckHand(string searchedWeapon)
    {
        GameObject returnedWeapon = null;
        Transform t;
        GameObject positionForWeaponSearch;
        if (!connector.isAI) //*searhing weapon pos for player
        {
            positionForWeaponSearch = connector.weaponPosFPS;
        }
        else
        {
            positionForWeaponSearch = connector.weaponPos;
        }
        for (int i = 0; i < positionForWeaponSearch.transform.childCount; i++)
        {
            t = positionForWeaponSearch.transform.GetChild(i);
            if (t.name == searchedWeapon)
            {
                returnedWeapon = t.gameObject;
                // Reads connector.GunSelected, so a gun must be selected before any search.
                if (connector.GunSelected.Type != GunType.Bomb)
                {
                    returnedWeapon.SetActive(true);
                }
                else
                {
                    if (connector.GunSelected.BulletsNow > 0)
                    {
                        returnedWeapon.SetActive(true);
                    }
                }
                weaponName = returnedWeapon.name;
                animWeapon = returnedWeapon.GetComponent<WeaponPos>().animationObj;
                connector.animType = connector.GunSelected.Type;
            }
            else
            {
                if (t.gameObject.activeInHierarchy)
                {
                    t.gameObject.SetActive(false);
                }

            }
        }
        return returnedWeapon;
    }
    /// <summary>
    /// Like CheckHand, but always on weaponPos, and a match is enabled whatever its ammo.
    /// </summary>
    private GameObject CheckHandOthers(string searchedWeapon)
    {
        GameObject returnedWeapon=null;
        for (int i = 0; i < connector.weaponPos.transform.childCount; i++)
        {
            Transform t = connector.weaponPos.transform.GetChild(i);
            if (t.name == searchedWeapon)
            {
				returnedWeapon = t.gameObject;
                returnedWeapon.SetActive(true);
                weaponName = returnedWeapon.name;
                animWeapon = returnedWeapon.GetComponent<WeaponPos>().animationObj;
                connector.animType = connector.GunSelected.Type;
            }
            else
            {
                if (t.gameObject.activeInHierarchy)
                {
                    t.gameObject.SetActive(false);
                }
            }
        }
        return returnedWeapon;
    }
    
    //--------------------------------------------------ANIMATION OF OTHER PEOPLE
    public void ExplosionPosition(GameObject goHitPoz)
    {
        // The blast radius comes from the projectile's name: 5 for rocket_BMFG and Frag_Grenade, 4
        // for Grenade_AMO, and 2 for anything else. A Grenade_AMO 3.5 units from an enemy hits it,
        // and one 4.5 away does not.
        float explosionRadius=2;
        switch(goHitPoz.name)
        {
            case "rocket_BMFG":
            explosionRadius=5f;
            break;
            case "Grenade_AMO":
            explosionRadius=4f;
            break;
            case "Frag_Grenade":
            explosionRadius=5f;
            break;
        }
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject good in enemies)
        {
            // Every "Enemy"-tagged object inside the radius except this one is damaged with this
            // character's current gun damage.
            if (Vector3.Distance(good.transform.position, goHitPoz.transform.position) <= explosionRadius)
            {
                if (good != this.gameObject)
                {
                    if (Constants.IS_SINGLE_PLAYER)
                    {
                        // The damage goes by SendMessage with DontRequireReceiver, so enemies
                        // without a GetDamaged handler are skipped quietly.
                        good.transform.SendMessage("GetDamaged", connector.GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        HealthAndDamage hd = good.transform.GetComponent<HealthAndDamage>();
                        if (Constants.IS_SINGLE_PLAYER)
                    {
                        hd.myAttacker = Helpers.GetShooter().name;
                        hd.JustHitedSinglePlayer(connector.GunSelected.Damage,1);
                    }
                    }
                }
                
            }
        }
    }
    public void Die()
    {
        iAmOtherAndDead = true;
        // The death clip depends on the held weapon type. Types without a case, such as Knife,
        // play no death clip.
        switch (connector.animType)
        {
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
        }
        // After 3.5 s, ReturnToRunOthers may drive this character's clips again.
        Invoke("IAmOtherAndNotDead", 3.5f);
    }
    void IAmOtherAndNotDead()
    {
        iAmOtherAndDead = false;
    }
    void AnimShootOthers()
    {
        // For firearms, the sparkle object is switched on and, 0.15 s later, StopSparcleEffect
        // runs. RocketLauncher and Bomb show no flash, and with no gun selected nothing happens.
        if (connector.GunSelected!=null)
        {
            switch (connector.GunSelected.Type)
            {
                case GunType.Pistol:
                    sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    break;
                case GunType.Shotgun:
                    sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    break;
                case GunType.Rifle:
                    sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    break;
                case GunType.Sniper:
                    sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    break;
                case GunType.RocketLauncher:
                    break;
                case GunType.Bomb:

                    break;
                case GunType.MachineGun:
                    sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    break;
                case GunType.GrenadeLauncher:
                    sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    break;
            }
        }
        

    }
    //--------------------------------------------------ROBOT
    public float attackTime = 0.0f;
    private float v;
    private float h;
    private float lookWeight;
    /// <summary>
    /// Set while an attack clip should block Chase and attacks. Attack, DoAnimation, ShootAI and
    /// Chase all clear it.
    /// </summary>
    private bool inAnimation=false;
    int locationCounter;
    private Transform targetHeadLooking;
    NavMeshAgent agent;
    /// <summary>
    /// A single RaycastHit shared by DidIHitEnemy, ShootRay and AIShootOnEnemy; each cast
    /// overwrites it.
    /// </summary>
    RaycastHit hit;
    public float distancePlayer;
    BombPool allBombs;
    /// <summary>
    /// Starts at 0 and is rerolled after each egg throw in ParticleShoot.
    /// </summary>
    private int EggRandomSkinIndex;
    private void LookAt()
    {
        // Zeroing x and z keeps the turn around the vertical axis. The Slerp factor is deltaTime
        // times damping, so at 60 fps with damping 10 each frame covers about a sixth of the
        // remaining turn.
        Quaternion rotation = Quaternion.LookRotation(Player.position - transform.position);
        rotation.x = 0;
        rotation.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
    }
    private void Chase()
    {
        if (inAnimation)
        {
            inAnimation = false;
        }
        // Sends destinationPoint to the agent again on every call, so a point changed elsewhere is
        // picked up on the next Chase.
        agent.SetDestination(destinationPoint);
    }
    public void Attack()
    {
        // attackTime is the earliest Time.time for the next attack. A sniper shot at time 10 with
        // a 1 s repeat blocks further attacks until 11.
        if (Time.time>attackTime)
        {
            inAnimation = true;
            switch (connector.GunSelected.Type) //:TYPE
            {
                case GunType.Sniper:
                        StartCoroutine(ShootAI());
                        attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                case GunType.Pistol:
                        StartCoroutine(ShootAI());
                        attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                case GunType.Knife:
                    // The knife only strikes in melee range. The cooldown still uses
                    // rangeAttackRepeatTime, and only a non-AI caller also runs the camera-based
                    // HitByMelee.
                    if (distancePlayer < attackFromMelee)
                    {
                        StartCoroutine(DoAnimation(animNameOther[16]));
                        attackTime = Time.time + rangeAttackRepeatTime;
                        if (!connector.isAI)
                        {
                            HitByMelee();
                        }
                    }
                    break;
                case GunType.StaffShooting:
                    // The staff fires only when the target is closer than 40 units, and the egg
                    // when it is closer than 15; dynamite has no range limit.
                    if (distancePlayer<40)
                    {
                        StartCoroutine(DoAnimation(animNameOther[21]));
                        attackTime = Time.time + rangeElementalAttackRepeatTime;
                        ParticleShoot();
                    }
                    break;
                case GunType.ThunderSword:
                    // canShootForTesla is cleared at once, so later attacks cannot call
                    // ShootThunderSwordBot again until ShootControllerForTesla allows it.
                    if (canShootForTesla)
                    {
                        canShootForTesla = false;
                        connector.ShootThunderSwordBot();
                        float timeToCanNotShootArgument = UnityEngine.Random.Range(3f, 8f);
                        float timeToWaitOtherAttackArgument = UnityEngine.Random.Range(0.25f, 1f);
                        StartCoroutine(ShootControllerForTesla(timeToCanNotShootArgument, timeToWaitOtherAttackArgument));
                    }

                    break;
                case GunType.Dynamite:
                    StartCoroutine(DoAnimation(animNameOther[21]));
                    attackTime = Time.time + rangeElementalAttackRepeatTime;
                    ParticleShoot();
                    break;
                    case GunType.Egg:
                    if(distancePlayer<15f)
                    {
                        attackTime = Time.time + rangeAttackRepeatTime;
                        StartCoroutine(DoAnimation(animNameOther[21]));
                        ParticleShoot();
                    }
                    break;
                // Weapon types without a case, such as rifles and shotguns, shoot through ShootAI
                // with the melee cooldown.
                default:
                        StartCoroutine(ShootAI());
                        attackTime = Time.time + meleeAttackRepeatTime;
                    break;
            }
            // Cleared before returning, so Update sees inAnimation as false right after the
            // attack.
            inAnimation = false;
        }
    }
    private void ShootRay()
    {
        int layerMask = 4;
        layerMask = ~layerMask;
        Vector3 newposition;
        newposition = Player.position - transform.position;
        // Casts toward the target up to attackToDealDmg, skipping layer 2. A "Player" body hit
        // calls HitEnemy and a "TemeColider" hit calls HitEnemyHeadShot, and in both cases the
        // damage lands on Player rather than on the object hit.
        if (Physics.Raycast(transform.position, newposition, out hit, attackToDealDmg, layerMask))
        {
            if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject)
            {
                HitEnemy();
            }
            else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject)
            {
                HitEnemyHeadShot();
            }
        }
    }
    public void HitEnemy()
    {
        // With no target, the game manager is asked for another enemy; the returned value is not
        // stored here.
        if (Player!=null)
        {
            HealthAndDamage HDScript = Player.GetComponent<HealthAndDamage>();
            if (Constants.IS_SINGLE_PLAYER)
            {
                HDScript.myAttacker = transform.name;
                HDScript.JustHitedSinglePlayer(connector.GunSelected.Damage,1);
            }
        }
        else
        {
            gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }
    }
    public void HitEnemyHeadShot()
    {
        if (Player != null)
        {
            // A head shot flashes the muzzle sparkle, deals damage scaled by 1.30 and cut to an
            // int, and posts a notification with this character's name.
            sparcleEffect.SetActive(true);
            Invoke("StopSparcleEffect", 0.15f);
            HealthAndDamage HDScript = Player.GetComponent<HealthAndDamage>();

            if (Constants.IS_SINGLE_PLAYER)
            {
                HDScript.myAttacker = transform.name;
                HDScript.JustHitedSinglePlayer((int)(connector.GunSelected.Damage*1.30f),1);
            }
            gManager.ChickNotification(transform.name + " accomplished head shot", false, false, false);
        }else gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
    }

    public void ApplyDamage()
    {
        // Each call adds 0.2 to moveSpeed and 4 to chaseRange; two calls on a chaseRange of 8 give
        // 16, until Update's Chase override sets it to 100.
        moveSpeed = moveSpeed + 0.2f;
        lookAtDistance = 25f;
        chaseRange = chaseRange + 4f;
    }
    public void ResetMe()
    {
        // Stops all clips and clears destroyed so Update runs Chase and Shoot again.
        GetComponent<Animation>().Stop();
        destroyed = false;
        moveSpeed = 5f;
		inAnimation = false;
    }
    public void Reset()
    {
        // Unity also calls a method named Reset in the editor when the component is reset, so this
        // runs there as well.
        moveSpeed = 5f;
		inAnimation = false;
    }


    
    IEnumerator DoAnimation(string animationName)
    {
        anim.CrossFade(animationName);
        // Waits the clip's length, so the named clip must exist on anim.
        yield return new WaitForSeconds(anim[animationName].length);
        inAnimation = false;
    }
    private IEnumerator ShootAI()
    {
        // Damage, shoot clip and sound happen at once. Clearing inAnimation waits one
        // rangeAttackRepeatTime.
        ShootRay();
        ShootAIAnimation();
        connector.WeaponAudio.StartShooting();
        yield return new WaitForSeconds(rangeAttackRepeatTime);
        inAnimation = false;
    }
    public void MakeDamageWithDamage()
    {
        {
            if (connector.isMine && !destroyed && Player != null)
            {
                try
                {
                    float distanceBetweenMeAndEnemy = Vector3.Distance(Player.transform.position, transform.position);
                    // Damage applies only within attackFromMelee - 1.5 of the target: 0.5 units
                    // with the default 2, or 2.5 with the knife's 4. Exceptions are caught and
                    // logged.
                    if (distanceBetweenMeAndEnemy <= attackFromMelee - 1.5f)
                    {
                        HealthAndDamage HDScript = Player.GetComponent<HealthAndDamage>();
                        if (Constants.IS_SINGLE_PLAYER)
                        {
                            HDScript.myAttacker = transform.name;
                            HDScript.JustHitedSinglePlayer(connector.GunSelected.Damage,1);
                        }
                    }
                }
                catch (Exception exception)
                {

                    Debug.Log("greska" + exception.Message);
                }
            }
        }
    }
    void AttackSound(bool melee) //MELEE = TRUE
    {
        if (melee)
        {
            // Random.Range(0, 4) gives 0 to 3, so each case above has an equal chance and default
            // is never chosen.
            int randomSound = UnityEngine.Random.Range(0, 4);
            switch (randomSound)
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
            // Non-melee sounds use the same index rule as ChangeWeaponLocal: 0 to Length - 2.
            GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.GunSelected.PathToWeaponAudio[UnityEngine.Random.Range(0, connector.GunSelected.PathToWeaponAudio.Length - 1)], typeof(AudioClip));
        }
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
    }

    void SetParams() //ARGUMENTS FOR AI
    {
        // Only difficulties 1 and 2 are handled, and difficulty 2 only for Pistol and Shotgun. Any
        // other pairing keeps the values already set; for example, difficulty 1 with Sniper gives
        // chaseRange 0 and a 100-unit ray.
        switch (Constants.DIFICULTY)
        {
            case 1:
                switch (connector.animType)
                {
                    case GunType.Pistol: //PISTOL
                        // The distance where the AI starts chasing
                        chaseRange = 6f;
                        moveSpeed = 12f;
                        damping = 10f;
                        attackToDealDmg = 50f;
                        attackFromMelee = 2f;
                        attackFromRange = 11f;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    case GunType.Shotgun:
                    case GunType.Rifle:
                    case GunType.MachineGun:
                    case GunType.GrenadeLauncher: //SHOTGUN, RIFLE, MachineGun , GRENADE LAUNCCHER
                        chaseRange = 15f;
                        moveSpeed = 12f;
                        damping = 10f;
                        attackToDealDmg = 50f;
                        attackFromMelee = 2f;
                        attackFromRange = 11f;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    case GunType.Sniper: //SNIPER
                        // A chaseRange of 0 keeps the sniper out of the random repositioning
                        // branches.
                        chaseRange = 0f;
                        moveSpeed = 12f;
                        damping = 10f;
                        attackToDealDmg = 100f;
                        attackFromMelee = 2f;
                        attackFromRange = 11f;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    case GunType.Knife: //LIGHT BLADE
                        chaseRange = 2f;
                        moveSpeed = 12f;
                        damping = 10f;
                        attackToDealDmg = 3f;
                        attackFromMelee = 4f;
                        attackFromRange = 2f;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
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
                        lookAtDistance = 25f;
                        break;
                }
                break;
            case 2:
                switch (connector.animType)
                {
                    case GunType.Pistol: //PISTOL
                        lookAtDistance = 25f;
                        chaseRange = 8f;
                        moveSpeed = 8f;
                        damping = 6f;
                        attackFromMelee = 2f;
                        attackFromRange = 11f;
                        meleeAttackRepeatTime = 1;
                        rangeAttackRepeatTime = 1f;
                        break;
                    case GunType.Shotgun: //SHOTGUN
                        lookAtDistance = 25f;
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

    //--------------------------------------------------SNIPER
    public void SetShooter()
    {
        // Puts the target back to the shooter object returned by Helpers.GetShooter.
        Player = Helpers.GetShooter().transform;
    }
    public void SniperColides(Transform sniperCollider)
    {
        // The AI reacts only when the collider reported is its current target. It then stops in
        // place, enters Shoot, idles and starts the sniper retargeting loop.
        if(Player==sniperCollider)
        {
            destinationPoint=transform.position;
            agent.SetDestination(destinationPoint);
            agent.Stop();
            state = State.Shoot;
            anim.CrossFade(animNameOther[11]);
            
            StartCoroutine("ChangeSniperTarget");
        }
    }
    IEnumerator ChangeSniperTarget()
    {
        
        // Runs until StopCoroutine is called with its name. Every 1.5 s it asks for a sniper
        // target unless the shop is open, the game is paused, there is no agent, or an aim is
        // already in progress.
        while(true)
        {
            if(!gManager.inShop && !Constants.PAUSED && agent!=null && !inRotation)
            {
                GameObject go=gManager.GetMeEnemyforSniper(connector.cameraFPS.gameObject);
                if(go!=null)
                {
                    Player=go.transform;
                    inRotation=true;
                    StartCoroutine(AIShootOnEnemy());
                }
            }
            yield return new WaitForSeconds(1.5f);
        }
    }
    IEnumerator AIShootOnEnemy()
    {
        // Turns toward the target each frame and fires only once the angle to it is under 10
        // degrees. Any raycast result ends the aim, so each aim fires at most one shot.
        while(inRotation)
        {
            if(Player!=null)
            {
                
                LookAt();
                float angle=Vector3.Angle(Player.position-transform.position,transform.forward);
                if(Vector3.Angle(Player.position-transform.position,transform.forward)<10)
                {
                    int layerMask = 4;
                    layerMask = ~layerMask;
                    // Aims from the FPS camera at the target's child named "Teme", so the target
                    // must have that child.
                    Ray ray=new Ray(connector.cameraFPS.transform.position,Player.transform.FindChild("Teme").transform.position-connector.cameraFPS.transform.position);
                    Debug.DrawRay(connector.cameraFPS.transform.position,(Player.transform.position-connector.cameraFPS.transform.position)*50,Color.blue);
                    if (Physics.Raycast(ray, out hit, attackToDealDmg, layerMask))
                    {
                        // A hit counts only when the collider's parent is the target transform;
                        // damage uses the current gun's Damage.
                        if (hit.transform.parent == Player)
                        {
                            sparcleEffect.SetActive(true);
                            Invoke("StopSparcleEffect", 0.15f);
                            HealthAndDamage HDScript = Player.GetComponent<HealthAndDamage>();
                            if (Constants.IS_SINGLE_PLAYER)
                            {
                                HDScript.myAttacker = transform.name;
                                HDScript.JustHitedSinglePlayer(connector.GunSelected.Damage,1);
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
            }else
            {
                inRotation=false;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void RespawnPlayer()
    {
        connector.avatarCustomSkin.UnHideAvatar();
        // CheckHand runs with the gun selected before respawn. ChangeWeapon further down then
        // switches to the weapon at index 2.
        GameObject gun=CheckHand(connector.GunSelected.Name);
        if(gun!=null)
        {
            gun.SetActive(true);
        }
        isEnemyInWay = false;
        hDamage.SetMaxHealth();
		// The int Random.Range excludes 3, so the spawn index is 1 or 2.
		int val = UnityEngine.Random.Range (1, 3);
		transform.position = connector.gManager.GetSpawnPosition (val);
        gameObject.SetActive(true);
        ChangeWeapon(connector.weapons.ElementAt(2));

        // A sniper keeps its current target; other weapons retarget the shooter.
        if (connector.animType != GunType.Sniper)
        {
            Player = Helpers.GetShooter().transform;
        }

        if (connector.isMine)
        {
            state = State.Chase;
        }
        // With a target, the agent resumes toward it; destroyed is cleared last, so Update does
        // not run Chase while the respawn is still half done.
        if (Player != null)
        {
            destinationPoint = Player.position;
            agent.SetDestination(destinationPoint);
            agent.Resume();
        }
        destroyed = false;

    }
    public void MovePlayerToStartingPos()
    {
        connector.avatarCustomSkin.HideAvatar();
        GameObject gun = CheckHand(connector.GunSelected.Name);
        if (gun != null)
        {
            gun.SetActive(false);
        }
        // Marks the character as destroyed and parks the agent at its own position before moving
        // it to the farthest spawn.
        destroyed = true;
        destinationPoint=transform.position;
        agent.SetDestination(destinationPoint);
        inRotation=false;
        StopCoroutine("ChangeSniperTarget");
        transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
        // The respawn is only scheduled while Unity's legacy networking reports fewer than 7
        // connections.
        if (Network.connections.Length < 7) {
            Invoke ("RespawnPlayer", 1.5f); 
		}
    }
    /// <summary>
    /// NETWORK COMMUNICATION METHODS
    /// </summary>
	public void EnemyJoined (Transform enemy)
	{
		// A joining enemy becomes the target only when there is none yet.
		if (Player==null) {
			Player = enemy;
		}
	}
	public void EnemyLeaved (Transform enemy)
	{
		// When the current target leaves, the game manager supplies the next enemy.
		if (Player==enemy) {
			Player=gManager.GetEnemyForMeExclude (transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}
    public void SomeoneDied(string netviewId,string destroyedPlayer,string attacker,string attackersViewId)
    {
		// If the dead player was the target, a new one is chosen and any pending in-front check is
		// dropped.
		if (gManager.GetPlayerFromNetViewID (netviewId) == Player) {
			Player = gManager.GetEnemyForMeExclude (Player, connector.MyGuardCharConnector, hDamage.myTeam);
			isEnemyInWay = false;
		}
        // The same name as killer and victim is announced as a suicide.
        if (destroyedPlayer == attacker)
        {
            gManager.GlobalNotification(destroyedPlayer + " suicide", true);
        }
        else
        {
            gManager.GlobalNotification(attacker + " killed " + destroyedPlayer, true);
        }
    }

    void CreateVRCamera()
    {
			// Clones the UI camera next to itself. The original gets rect x 0 width 0.5 and the
			// clone x 0.5 width 1, splitting the view into halves.
			Camera left = gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();
			GameObject right = Instantiate (left.gameObject) as GameObject;
			right.transform.parent = left.transform.parent;
			right.transform.position = left.gameObject.transform.position;
			Camera camRight = right.GetComponent<Camera> ();
			camRight.CopyFrom (left);
			left.rect = new Rect (0, 0, 0.5f, 1f);
			camRight.rect = new Rect (0.5f, 0f, 1f, 1f);
	}

	IEnumerator NewVRCam ()
	{
		GameObject go = gManager.pnlHud.transform.parent.gameObject;
		// If the HUD's parent is inactive, the camera split waits frame by frame until it becomes
		// active.
		if (go.activeInHierarchy) {
			CreateVRCamera ();
		} else {
			while (!go.activeInHierarchy) {
				yield return new WaitForEndOfFrame ();
			}
			CreateVRCamera ();
		}
	}
	public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
	{
		// anim is assigned only here, so every clip call in this class relies on this method
		// having run.
		anim=goAvatar.GetComponent<Animation>();
		initialized = true;
		connector=con;
		Initialize();
	}
    #region InterfaceVK
    public void PlayAnimation()
    {
    }

    public void CameraFPSOnOff(bool camBool)
    {
        connector.cameraFPS.enabled = camBool;
    }
    #endregion
	void CreateVRCameraOrWait()
	{
		// Started by string name, so it can also be stopped by that name.
		StartCoroutine ("NewVRCam");
	}

	public Transform GetPlayer()
	{
		return Player;
	}
    public void StopMonster()
    {
        // Disabling stops Update, but coroutines already running on this behaviour keep going.
        enabled = false;
    }
    void StartStopMe(bool StopOrStart)
    {
        // true stops the behaviour and its agent. false re-enables the behaviour, and turns the
        // agent on again only for an AI owned here.
        if (StopOrStart)
        {
            enabled = false;
            agent.Stop();
            agent.enabled=false;
        }
        else
        {
            enabled = true;
            if(connector.isMine && connector.isAI)
            {
                agent.enabled=true;
            }
        }
    }
    IEnumerator ShootControllerForTesla(float timer,float waitTimer)
    {
        // The Thunder Sword stays blocked through the short wait (0.25 to 1 s) and the longer
        // timer (3 to 8 s), then is allowed again.
        yield return new WaitForSeconds(waitTimer);
        canShootForTesla = false;
        yield return new WaitForSeconds(timer);
        canShootForTesla = true;
    }
}
