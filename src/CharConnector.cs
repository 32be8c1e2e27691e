/*
 * Binds one networked character object (a player, bot or monster) to its character data, animation
 * controller, cameras, weapons and nameplate. Setup begins in Start, which looks up this object's
 * record in the PlayerDatabase on the "ServerCore" object by network view ID and picks character
 * or monster data. It then calls AwakeFromAbove, which stores that data, resolves the animation
 * controller and runs Initialize; when the record is missing or marked destroyed, setup is
 * deferred to GameManager events or the object is hidden. Most gameplay calls are forwarded by
 * reflection to the controller component, whose methods are looked up by name. Weapon changes,
 * shots, explosions and animator parameters reach other peers through NetworkView RPCs, and each
 * receiver compares view IDs before acting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharConnector : MonoBehaviour
{
	[HideInInspector]
	public string networkPlayerID = "-1";

	/// <summary>
	/// Cached in Start and reassigned in AwakeFromAbove. RPC senders and receivers compare its
	/// viewID to decide whether a message concerns this object.
	/// </summary>
	private NetworkView netView;

	/// <summary>
	/// Stays -1 until AwakeFromAbove copies the character data id into it.
	/// </summary>
	public int prefabID = -1;

	private CharacterData character;

	public Color32 colorGreenTeam = new Color32(0, byte.MaxValue, 97, byte.MaxValue);

	public Color32 colorRedTeam = new Color32(byte.MaxValue, 47, 0, byte.MaxValue);

	private WeaponAudio weaponAudio;

	public CameraAudio cameraAudio;

	private GunClass gunSelected;

	/// <summary>
	/// Filled only for AI characters in Initialize: slot 0 holds the knife, slot 1 the pistol and
	/// slot 2 the chosen main weapon, which is the one equipped.
	/// </summary>
	public GunClass[] weapons = new GunClass[3];

	/// <summary>
	/// The character data's weapon list, or the single gun set by SetWeaponFromAbove. For AI
	/// characters its contents decide what goes into the three weapon slots.
	/// </summary>
	public List<GunClass> myGuns = new List<GunClass>();

	[HideInInspector]
	public GameManager gManager;

	[HideInInspector]
	public HealthAndDamage hDamage;

	/// <summary>
	/// Setting this also reloads the lightsaber animation list for level 0 and refreshes the
	/// nameplate, so the pCanvas children looked up by FindNamePlateIndicatorReferences must
	/// already exist.
	/// </summary>
	public CharacterData Character
	{
		get
		{
			return character;
		}
		set
		{
			character = value;
			allAnimationsForLightsaber = Helpers.DataCont.GetAnimationsForMyLevel(0);
			SetMyNameplates();
		}
	}

	[HideInInspector]
	public WeaponAudio WeaponAudio
	{
		get
		{
			if (weaponAudio == null)
			{
				weaponAudio = base.transform.GetComponent<WeaponAudio>();
			}
			return weaponAudio;
		}
		set
		{
			weaponAudio = value;
		}
	}

	public GunClass GunSelected
	{
		get
		{
			return gunSelected;
		}
		set
		{
			gunSelected = value;
		}
	}

	[HideInInspector]
	public VisionControl[] visionControl;

	[HideInInspector]
	public DayNightSpan dayNightSpan;

	/// <summary>
	/// True for the locally controlled copy, which includes every object in single player, and
	/// false for copies owned by another peer. Initialize decides it, and it gates ammo, camera and
	/// weapon-reply logic.
	/// </summary>
	public bool isMine;

	public int myTeam;

	public GunType animType;

	public bool isAI = false;

	/// <summary>
	/// Set by SetMyGuard. When set, explosion damage spares the guard's own object and asks the
	/// guard to defend against each damaged target, and the tesla enemy queries receive it.
	/// </summary>
	public CharConnector MyGuardCharConnector;

	/// <summary>
	/// Set by AwakeFromAbove so that a repeated Start does nothing. EnemyJoined and
	/// SetDataOnServerResponce clear it before re-initialising, and SetTeamHideAndSeek ignores
	/// calls until it is set.
	/// </summary>
	private bool initialized;

	public bool isMonster;

	/// <summary>
	/// Loaded with level 0 when Character is set or the first-person view is active, and with level
	/// 8 by ToggleFPSAnimator under the third-person camera.
	/// </summary>
	public int[] allAnimationsForLightsaber = null;

	private Component animCtrl;

	/// <summary>
	/// Resolved lazily by SetAnimationVar, so it stays null while Character is null. Every
	/// reflective forwarding call below depends on it.
	/// </summary>
	public Component AnimCtrl
	{
		get
		{
			if (animCtrl == null)
			{
				SetAnimationVar();
			}
			return animCtrl;
		}
		set
		{
			animCtrl = value;
		}
	}

	public IKControl IkControl;

	public GameObject avatar;

	public GameObject avatarFPS;

	public GameObject weaponPos;

	public GameObject weaponPosFPS;

	public GameObject weaponInHand;

	public GameObject bulletSpawn;

	[HideInInspector]
	public GameObject[] sparcleEffects;

	/// <summary>
	/// Pools of bolt effects, one list per weapon kind. Each is created on the first shot from the
	/// bolt on the weapon tip and grown by cloning its first entry, so there is one bolt per
	/// target.
	/// </summary>
	private List<Thunderbolt> tesla;

	private List<Thunderbolt> lightning;

	private List<Thunderbolt> thunderSword;

	public Animation animWeapon;

	public Camera cameraFPS;

	public Camera cameraFPSVR;

	public Camera cameraTPS;

	[HideInInspector]
	public Camera currentCamera;

	public AvatarCustomSkin avatarCustomSkin;

	public string myRank = string.Empty;

	/// <summary>
	/// Maps rank keys from Constants to sprite names under the Resources folder "Rank/". It is
	/// rebuilt every time FindNamePlateIndicatorReferences runs.
	/// </summary>
	private Dictionary<string, string> rankList = new Dictionary<string, string>();

	public RaidLoot myLoot;

	public GameObject forceField;

	/// <summary>
	/// Loaded only for AI monsters in hunter mode and null otherwise, in which case the death sound
	/// coroutine ends at once.
	/// </summary>
	private List<AudioClip> monstersDeathAudioClips;

	private AudioClip DeathSound;

	public TextMeshProUGUI worldPlayerRank;

	public Image worldPlayerRankImage;

	public TextMeshProUGUI worldPlayerName;

	public Slider worldPlayerHealth;

	public Image sliderColorReference;

	public SwordCollider swordCollider;

	public CharacterMotorCS PlayerMotor { get; set; }

	/// <summary>
	/// Does first-time setup unless initialized is already set. With more than one entry in
	/// PlayerList the record is resolved here; otherwise DataReceved is subscribed to
	/// onServerDataReceived and does the work later.
	/// </summary>
	private void Start()
	{
		if (!initialized)
		{
			// The PlayerDatabase must sit on an object named "ServerCore"; if that object is
			// absent, the call that follows throws.
			GameObject gameObject = GameObject.Find("ServerCore");
			PlayerDatabase component = gameObject.GetComponent<PlayerDatabase>();
			if (netView == null)
			{
				netView = GetComponent<NetworkView>();
			}
			hDamage = base.transform.GetComponent<HealthAndDamage>();
			hDamage.dataScript = component;
			FindNamePlateIndicatorReferences();
			if (component.PlayerList.Count > 1)
			{
				// Player records are keyed by the network view ID in string form.
				PlayerDataClass playerDataClass = component.FindCharacter(netView.viewID.ToString());
				if (playerDataClass != null)
				{
					networkPlayerID = playerDataClass.networkViewID;
					base.gameObject.name = playerDataClass.playerName;
					myRank = playerDataClass.playerRank;
					hDamage.playerName = playerDataClass.playerName;
					hDamage.SetNamePlateName();
					// Human players show their stored rank, while AI players get a random entry
					// from rankList.
					if (!playerDataClass.isAI)
					{
						SetPlayerRank(playerDataClass.playerRank);
					}
					else
					{
						SetRandomAIRank();
					}
					if (gManager == null)
					{
						gManager = UnityEngine.Object.FindObjectOfType<GameManager>();
					}
					Characters characters = (Characters)Resources.Load("charactersData", typeof(Characters));
					CharacterData characterData;
					// isCharacter chooses between the character catalogue and the monster
					// catalogue, both read from the charactersData resource.
					if (playerDataClass.isCharacter)
					{
						characterData = characters.GetCharDataById(playerDataClass.idCharacter);
					}
					else
					{
						characterData = characters.GetMonsterForID(playerDataClass.idCharacter);
					}
					// Records marked destroyed are hidden and wait for enemyArrived instead of
					// being initialised.
					if (!playerDataClass.isDestroyed)
					{
						AwakeFromAbove(gManager, characterData, playerDataClass.isAI);
					}
					else
					{
						HideMonster();
					}
				}
				else
				{
					UnityEngine.Debug.LogError("gasim objekat   " + base.gameObject.name);
					// Re-runs Start by name after one second. Because initialized is still false,
					// the lookup repeats until the record appears.
					Invoke("Start", 1f);
				}
			}
			else
			{
				if (gManager == null)
				{
					gManager = UnityEngine.Object.FindObjectOfType<GameManager>();
				}
				gManager.onServerDataReceived += DataReceved;
				UnityEngine.Debug.Log("Error zakrpa ------ne valja");
			}
		}
	}

	/// <summary>
	/// Disables navigation, movement, the box collider, the radar marker, the nameplate canvas and
	/// the avatar, and retags the object "Respawn".
	/// </summary>
	private void HideMonster()
	{
		base.transform.GetComponent<NavMeshAgent>().enabled = false;
		GetComponent<MovementUpdate>().enabled = false;
		GetComponent<BoxCollider>().enabled = false;
		GetComponent<RadarMarker>().enabled = false;
		base.transform.tag = "Respawn";
		base.transform.Find("pCanvas").gameObject.SetActive(false);
		avatar.SetActive(false);
		if (gManager == null)
		{
			gManager = UnityEngine.Object.FindObjectOfType<GameManager>();
		}
		// Only objects that still have no character data wait on enemyArrived; its handler,
		// EnemyJoined, wakes them once their record appears.
		if (Character == null)
		{
			gManager.enemyArrived += EnemyJoined;
		}
	}

	/// <summary>
	/// Performs the same lookup as Start once the server data event fires. Unlike Start, a missing
	/// record hides the object instead of retrying.
	/// </summary>
	private void DataReceved()
	{
		FindNamePlateIndicatorReferences();
		UnityEngine.Debug.LogError("data received");
		GameObject gameObject = GameObject.Find("ServerCore");
		PlayerDatabase component = gameObject.GetComponent<PlayerDatabase>();
		hDamage = base.transform.GetComponent<HealthAndDamage>();
		hDamage.dataScript = component;
		PlayerDataClass playerDataClass = component.FindCharacter(netView.viewID.ToString());
		if (playerDataClass != null)
		{
			networkPlayerID = playerDataClass.networkViewID;
			myRank = playerDataClass.playerRank;
			base.gameObject.name = playerDataClass.playerName;
			hDamage.playerName = playerDataClass.playerName;
			hDamage.SetNamePlateName();
			if (gManager == null)
			{
				gManager = UnityEngine.Object.FindObjectOfType<GameManager>();
			}
			Characters characters = (Characters)Resources.Load("charactersData", typeof(Characters));
			if (!playerDataClass.isAI)
			{
				SetPlayerRank(playerDataClass.playerRank);
			}
			else
			{
				SetRandomAIRank();
			}
			CharacterData characterData;
			if (playerDataClass.isCharacter)
			{
				characterData = characters.GetCharDataById(playerDataClass.idCharacter);
			}
			else
			{
				characterData = characters.GetMonsterForID(playerDataClass.idCharacter);
			}
			if (!playerDataClass.isDestroyed)
			{
				AwakeFromAbove(gManager, characterData, playerDataClass.isAI);
			}
			else
			{
				HideMonster();
			}
		}
		else
		{
			UnityEngine.Debug.Log("ovo samo UNET popravlja!!!!");
			HideMonster();
		}
	}

	/// <summary>
	/// Adds a controller component only when the game object lacks one of the resolved type, then
	/// caches it in AnimCtrl. Without a Character it leaves AnimCtrl unchanged.
	/// </summary>
	public void SetAnimationVar()
	{
		if (Character != null)
		{
			Type type = null;
			// The controller type comes from the character data as a type name that is resolved by
			// reflection: the survival behaviour in single player, otherwise the multiplayer
			// behaviour. In HnS and egg hunt, playable characters always use
			// MecanimControllerAnimBasedHnS.
			type = ((!Constants.IS_SINGLE_PLAYER) ? Type.GetType(Character.myBehaviour.ToString()) : Type.GetType(Character.mySurvivalBehaviour.ToString()));
			if ((Constants.GAMEMODE == ModType.HnS || Constants.GAMEMODE == ModType.eggHunt) && Character.isCharacter)
			{
				type = Type.GetType("MecanimControllerAnimBasedHnS");
			}
			if (!base.gameObject.GetComponent(type))
			{
				base.gameObject.AddComponent(type);
			}
			AnimCtrl = base.gameObject.GetComponent(type);
		}
	}

	/// <summary>
	/// Order matters here. Character must be set and loaded before SetAnimationVar reads its
	/// behaviour names and before Initialize calls into AnimCtrl and reads the character flags. On
	/// the shooter's own object, its vitality is also pushed into GameManager.MaxHealth.
	/// </summary>
	public void AwakeFromAbove(GameManager gMan, CharacterData charData, bool isThisAI)
	{
		netView = GetComponent<NetworkView>();
		initialized = true;
		gManager = gMan;
		Character = charData;
		Character.Load();
		isAI = isThisAI;
		SetAnimationVar();
		prefabID = charData.id;
		if (base.gameObject == Helpers.GetShooter())
		{
			gManager.MaxHealth = Character.vitalityPoints;
		}
		Initialize();
	}

	/// <summary>
	/// In multiplayer it first takes the name and ID from the skin record. It then applies one of
	/// three setups: a remote human (third-person avatar, cameras and motor off), the local human
	/// (motor and controller on, camera chosen by TPS_CAMERA) or an AI (input, cameras, motor and
	/// audio off, weapons taken from the character). It ends by asking peers for this object's
	/// weapon and handing itself to HealthAndDamage.
	/// </summary>
	private void Initialize()
	{
		if (!Constants.IS_SINGLE_PLAYER)
		{
			GameObject gameObject = GameObject.Find("ServerCore");
			PlayerDatabase component = gameObject.GetComponent<PlayerDatabase>();
			PlayerDataClass skinForSpecifiedPlayer = component.GetSkinForSpecifiedPlayer(netView.viewID.ToString());
			hDamage = base.transform.GetComponent<HealthAndDamage>();
			hDamage.dataScript = component;
			if (skinForSpecifiedPlayer != null)
			{
				networkPlayerID = skinForSpecifiedPlayer.networkViewID;
				base.gameObject.name = skinForSpecifiedPlayer.playerName;
			}
		}
		else
		{
			hDamage = base.transform.GetComponent<HealthAndDamage>();
		}
		PlayerMotor = base.transform.GetComponent<CharacterMotorCS>();
		WeaponAudio = base.transform.GetComponent<WeaponAudio>();
		// Only human players look up the ForceField child.
		if (!isAI)
		{
			if (base.transform.FindChild("ForceField") != null)
			{
				forceField = base.transform.FindChild("ForceField").gameObject;
			}
			else
			{
				UnityEngine.Debug.LogError("Force field je null");
			}
		}
		// A record that left the ID unset falls back to this object's own view ID, so RPCs matched
		// by networkPlayerID still find it.
		if (!Constants.IS_SINGLE_PLAYER && (string.IsNullOrEmpty(networkPlayerID) || networkPlayerID == "-1"))
		{
			networkPlayerID = GetComponent<NetworkView>().viewID.ToString();
		}
		cameraAudio = base.transform.FindChild("Main Camera").GetComponent<CameraAudio>();
		// Human players outside HnS get two VisionControl entries: the main camera at index 0 and
		// the third-person camera at index 1. The main camera object is registered with Helpers if
		// none is registered yet.
		if (!isAI && Constants.GAMEMODE != ModType.HnS)
		{
			visionControl = new VisionControl[2];
			if (Helpers.GetMainCameraGO() == null)
			{
				Helpers.SetMainCameraGO(base.transform.FindChild("Main Camera").gameObject);
			}
			visionControl[0] = Helpers.GetMainCameraGO().GetComponent<VisionControl>();
			visionControl[1] = cameraTPS.GetComponent<VisionControl>();
			// Each camera's AmplifyColorEffect follows the cameraAmplifyColor setting, and when
			// the setting is off the effect is destroyed rather than just disabled.
			AmplifyColorEffect amplifyColorEffect = cameraFPS.GetComponent<AmplifyColorEffect>();
			if (amplifyColorEffect != null)
			{
				amplifyColorEffect.enabled = Helpers.DataCont.cameraAmplifyColor;
				if (!Helpers.DataCont.cameraAmplifyColor)
				{
					UnityEngine.Object.Destroy(amplifyColorEffect);
				}
			}
			amplifyColorEffect = cameraTPS.GetComponent<AmplifyColorEffect>();
			if (amplifyColorEffect != null)
			{
				amplifyColorEffect.enabled = Helpers.DataCont.cameraAmplifyColor;
				if (!Helpers.DataCont.cameraAmplifyColor)
				{
					UnityEngine.Object.Destroy(amplifyColorEffect);
				}
			}
		}
		CharacterController component2 = GetComponent<CharacterController>();
		BoxCollider component3 = GetComponent<BoxCollider>();
		AudioSource component4 = GetComponent<AudioSource>();
		// The box collider is always enabled as a trigger, whereas the CharacterController is
		// enabled only for the local human.
		component3.enabled = true;
		component3.isTrigger = true;
		if (!isAI)
		{
			base.transform.GetComponent<NavMeshAgent>().enabled = false;
			if (netView != null && !netView.isMine)
			{
				isMine = false;
				avatarFPS.SetActive(false);
				avatar.SetActive(true);
				cameraTPS.gameObject.SetActive(false);
				cameraFPS.gameObject.SetActive(false);
				currentCamera = cameraFPS;
				PlayerMotor.enabled = false;
				component2.enabled = false;
				component3.enabled = true;
				avatarCustomSkin = avatar.GetComponent<AvatarCustomSkin>();
				IkControl = avatar.GetComponent<IKControl>();
				// SetAnimsOnAvatar receives the avatar that is visible in this setup: the
				// third-person avatar for remote players and AI, and the first-person avatar for
				// the local player.
				AnimCtrl.GetType().GetMethod("SetAnimsOnAvatar").Invoke(AnimCtrl, new object[2] { avatar, this });
			}
			else
			{
				component2.enabled = true;
				PlayerMotor.enabled = true;
				isMine = true;
				avatarCustomSkin = avatar.GetComponent<AvatarCustomSkin>();
				IkControl = avatarFPS.GetComponent<IKControl>();
				avatar.SetActive(false);
				avatarFPS.SetActive(true);
				if (Constants.TPS_CAMERA)
				{
					cameraFPS.gameObject.SetActive(false);
					cameraTPS.gameObject.SetActive(true);
					currentCamera = cameraTPS;
					cameraTPS.gameObject.AddComponent<AmplifyTextureSelector>();
				}
				else
				{
					cameraFPS.gameObject.SetActive(true);
					cameraTPS.gameObject.SetActive(false);
					currentCamera = cameraFPS;
				}
				AnimCtrl.GetType().GetMethod("SetAnimsOnAvatar").Invoke(AnimCtrl, new object[2] { avatarFPS, this });
				// After SetAnimsOnAvatar has bound avatarFPS, ToggleFPSAnimator switches to
				// whichever avatar the current camera mode needs.
				ToggleFPSAnimator();
			}
		}
		else
		{
			base.transform.GetComponent<MobileFPSInputController>().enabled = false;
			cameraTPS.gameObject.SetActive(false);
			cameraFPS.gameObject.SetActive(false);
			currentCamera = cameraFPS;
			cameraAudio.transform.GetComponent<Camera>().enabled = false;
			PlayerMotor.enabled = false;
			component2.enabled = false;
			component4.enabled = false;
			// Up to five death clips are loaded, numbered 0 to 4 under the character's
			// AudioClipsPath. Missing numbers are skipped, so the list can be shorter or even
			// empty.
			if (Constants.GAMEMODE == ModType.hunter && !Character.isCharacter)
			{
				monstersDeathAudioClips = new List<AudioClip>();
				for (int i = 0; i < 5; i++)
				{
					AudioClip audioClip = Resources.Load<AudioClip>("Audio/CharacterSounds/Death/" + Character.AudioClipsPath + i);
					if (audioClip != null)
					{
						monstersDeathAudioClips.Add(audioClip);
					}
				}
			}
			// In multiplayer, AI copies owned by another peer are not mine; in single player every
			// AI is mine.
			if (!Constants.IS_SINGLE_PLAYER)
			{
				if (netView != null && !netView.isMine)
				{
					isMine = false;
				}
				else
				{
					isMine = true;
				}
			}
			else
			{
				isMine = true;
			}
			avatarFPS.SetActive(false);
			avatar.SetActive(true);
			avatarCustomSkin = avatar.GetComponent<AvatarCustomSkin>();
			AnimCtrl.GetType().GetMethod("SetAnimsOnAvatar").Invoke(AnimCtrl, new object[2] { avatar, this });
			// Without character weapons, the knife and pistol come from the full catalogue and the
			// main weapon from ShooseAIWepon's default choice; otherwise all three are picked from
			// the character's list. In both cases slot 2 is the one equipped.
			if (Character.isCharacter && Constants.GAMEMODE != ModType.HnS)
			{
				myGuns = Character.weapons;
				weapons = new GunClass[3];
				if (myGuns == null || myGuns.Count == 0)
				{
					weapons[0] = GunDefinition.FindByNameInitial(GunType.Knife);
					weapons[1] = GunDefinition.FindByNameInitial(GunType.Pistol);
					weapons[2] = GunDefinition.ShooseAIWepon();
					ChangeWeapon(weapons[2]);
				}
				else
				{
					weapons[0] = GunDefinition.FindByNameInitial(myGuns, GunType.Knife);
					weapons[1] = GunDefinition.FindByNameInitial(myGuns, GunType.Pistol);
					weapons[2] = GunDefinition.ShooseAIWepon(myGuns);
					ChangeWeapon(weapons[2]);
				}
			}
		}
		if (!Constants.IS_SINGLE_PLAYER)
		{
			// Peers receive AskForMyWeapon carrying this view ID, and the owning copy answers with
			// YourWeaponIs so that newly created copies show the right weapon.
			netView.RPC("AskForMyWeapon", RPCMode.Others, netView.viewID);
		}
		hDamage.StartFromCharConnector(this);
	}

	/// <summary>
	/// Under TPS_CAMERA it shows the third-person avatar and loads the level 8 animation list;
	/// otherwise it shows the first-person avatar with level 0. Either way, the shown avatar is
	/// passed to the controller's ToggleTPSCamera.
	/// </summary>
	public void ToggleFPSAnimator()
	{
		if (Constants.TPS_CAMERA)
		{
			avatar.SetActive(true);
			avatarFPS.SetActive(false);
			allAnimationsForLightsaber = Helpers.DataCont.GetAnimationsForMyLevel(8);
			AnimCtrl.GetType().GetMethod("ToggleTPSCamera").Invoke(AnimCtrl, new object[1] { avatar });
		}
		else
		{
			avatar.SetActive(false);
			avatarFPS.SetActive(true);
			allAnimationsForLightsaber = Helpers.DataCont.GetAnimationsForMyLevel(0);
			AnimCtrl.GetType().GetMethod("ToggleTPSCamera").Invoke(AnimCtrl, new object[1] { avatarFPS });
		}
	}

	public void FPS(GameManager gMan)
	{
		gManager = gMan;
	}

	/// <summary>
	/// Reading returns false when there is no motor. Setting requires a PlayerMotor to be present;
	/// it also copies the value to pushUp while levitating and forwards it to the controller's Jump
	/// method.
	/// </summary>
	public bool Jump
	{
		get
		{
			return (PlayerMotor != null) ? PlayerMotor.inputJump : false;
		}
		set
		{
			if ((bool)PlayerMotor)
			{
				PlayerMotor.inputJump = value;
			}
			if (PlayerMotor.Levitate)
			{
				PlayerMotor.pushUp = value;
			}
			AnimCtrl.GetType().GetMethod("Jump", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[1] { value });
		}
	}

	/// <summary>
	/// Firearms shoot at any time, but the knife shoots only while the motor reports grounded, so
	/// knife attacks started in the air are dropped.
	/// </summary>
	public void Shoot()
	{
		if (GunSelected.Type != GunType.Knife)
		{
			AnimCtrl.GetType().GetMethod("Shoot", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, null);
		}
		else if (PlayerMotor.grounded)
		{
			AnimCtrl.GetType().GetMethod("Shoot", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, null);
		}
	}

	/// <summary>
	/// Triggers the particle effect first and then the normal Shoot on the controller.
	/// </summary>
	public void ElementalShoot()
	{
		AnimCtrl.GetType().GetMethod("ParticleShoot").Invoke(AnimCtrl, null);
		AnimCtrl.GetType().GetMethod("Shoot", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, null);
	}

	public void ShootAudio()
	{
		WeaponAudio.StartShooting();
	}

	public void ReturnFromOptions()
	{
		WeaponAudio.ReturnFromOptions();
	}

	public void StopWeaponAudioFromGM()
	{
		WeaponAudio.StopShooting();
	}

	/// <summary>
	/// Picks a random sound path from the selected gun. The dynamite and egg animation types change
	/// the clip but do not start playing it.
	/// </summary>
	public void SwordSound()
	{
		WeaponAudio.ChangeSound(GunSelected.PathToWeaponAudio[UnityEngine.Random.Range(0, GunSelected.PathToWeaponAudio.Length - 1)]);
		if (animType != GunType.Dynamite && animType != GunType.Egg)
		{
			WeaponAudio.StartShooting();
		}
	}

	public void RefreshWeaponSound()
	{
		WeaponAudio.RefreshWeaponSound();
	}

	public void ShootEmptyWeaponSound()
	{
		WeaponAudio.ChangeWeaponSound("Audio/muzika/EmptyWeapon");
		WeaponAudio.StartShooting();
	}

	/// <summary>
	/// Only the local copy buys a clip, and its size is taken from the selected gun's BulletsMax
	/// rather than from the gun named by gunID.
	/// </summary>
	public void AddBullets(int gunID)
	{
		if (isMine)
		{
			GunDefinition.BuyClip(gunID, GunSelected.BulletsMax);
		}
	}

	/// <summary>
	/// The blast radius, chosen by the hit object's name, is 5 for rocket_BMFG and Frag_Grenade, 4
	/// for Grenade_AMO and 2 otherwise. Every object tagged Enemy within the radius, except this
	/// one, takes the selected gun's damage. For example, a Grenade_AMO landing 3.5 units from an
	/// enemy hits it because 3.5 is at most 4, while at 4.5 units it misses.
	/// </summary>
	public void ExplosionPosition(GameObject goHitPoz)
	{
		float num = 2f;
		GameObject[] array;
		switch (goHitPoz.name)
		{
		case "rocket_BMFG":
			num = 5f;
			break;
		case "Grenade_AMO":
			num = 4f;
			break;
		case "Frag_Grenade":
			num = 5f;
			break;
		}
		array = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject gameObject in array)
		{
			if (Vector3.Distance(gameObject.transform.position, goHitPoz.transform.position) <= num && gameObject != base.gameObject)
			{
				// In single player, damage is delivered by SendMessage and the loop moves to the
				// next target, so no RPC is sent.
				if (Constants.IS_SINGLE_PLAYER)
				{
					gameObject.transform.SendMessage("GetDamaged", GunSelected.Damage, SendMessageOptions.DontRequireReceiver);
					continue;
				}
				HealthAndDamage component = gameObject.transform.GetComponent<HealthAndDamage>();
				// Outside deathmatch only targets on a different team from ours are hit; in
				// deathmatch team is ignored. When a guard is set, the guard's own object is
				// spared and the guard is told to defend against the target.
				if (!Constants.DEATHMACH)
				{
					if (component.myTeam != hDamage.myTeam)
					{
						if ((bool)MyGuardCharConnector)
						{
							if (component.connector != MyGuardCharConnector)
							{
								MyGuardCharConnector.ExecuteDeffend(component.networkViewID);
								component.myAttacker = Helpers.GetShooter().name;
								component.JustHited(GunSelected.Damage, gManager.GetHited(goHitPoz.transform, gameObject.transform), Helpers.NetViewID);
							}
						}
						else
						{
							component.myAttacker = Helpers.GetShooter().name;
							component.JustHited(GunSelected.Damage, gManager.GetHited(goHitPoz.transform, gameObject.transform), Helpers.NetViewID);
						}
					}
				}
				else if ((bool)MyGuardCharConnector)
				{
					if (component.connector != MyGuardCharConnector)
					{
						MyGuardCharConnector.ExecuteDeffend(component.networkViewID);
						component.myAttacker = Helpers.GetShooter().name;
						component.JustHited(GunSelected.Damage, gManager.GetHited(goHitPoz.transform, gameObject.transform), Helpers.NetViewID);
					}
				}
				else
				{
					component.myAttacker = Helpers.GetShooter().name;
					component.JustHited(GunSelected.Damage, gManager.GetHited(goHitPoz.transform, gameObject.transform), Helpers.NetViewID);
				}
				// The explosion effect is broadcast once per target hit, so other peers can
				// receive several ReceiveExplosionHit calls for a single blast.
				netView.RPC("ReceiveExplosionHit", RPCMode.Others, base.transform.name, goHitPoz.name, goHitPoz.transform.position.x, goHitPoz.transform.position.y, goHitPoz.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Forwarded only when the character uses an Animator; otherwise the call does nothing.
	/// </summary>
	public void Move(float hTmp, float vTmp)
	{
		if (Character.IsAnimator)
		{
			AnimCtrl.GetType().GetMethod("Move").Invoke(AnimCtrl, new object[2] { hTmp, vTmp });
		}
	}

	public void MoveONOFF(bool moveOn)
	{
		if (Character.IsAnimator)
		{
			AnimCtrl.GetType().GetMethod("MoveONOFF").Invoke(AnimCtrl, new object[1] { moveOn });
		}
	}

	public void ReloadWeapon()
	{
		AnimCtrl.GetType().GetMethod("ReloadWeapon").Invoke(AnimCtrl, null);
	}

	public void MakeDamageWithDamage()
	{
		AnimCtrl.GetType().GetMethod("MakeDamageWithDamage").Invoke(AnimCtrl, null);
	}

	/// <summary>
	/// The first-person weapon mount is searched only for the local human in first person, and the
	/// third-person mount otherwise. The child named searchedWeapon is activated and supplies
	/// animWeapon, while every other active child is hidden. A bomb stays hidden when the selected
	/// gun has no bullets left. If no child matches, it returns null, and ChangeWeaponLocal then
	/// instantiates the prefab.
	/// </summary>
	public GameObject CheckHand(string searchedWeapon)
	{
		GameObject result = null;
		GameObject gameObject;
		if (!isAI && !Constants.TPS_CAMERA && isMine)
		{
			gameObject = weaponPosFPS;
		}
		else
		{
			gameObject = weaponPos;
		}
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			if (gameObject.transform.GetChild(i).name == searchedWeapon)
			{
				result = gameObject.transform.GetChild(i).gameObject;
				if (GunSelected.Type != GunType.Bomb)
				{
					result.SetActive(true);
				}
				else if (GunSelected.BulletsNow > 0)
				{
					result.SetActive(true);
				}
				animWeapon = result.GetComponent<WeaponPos>().animationObj;
				animType = GunSelected.Type;
			}
			else if (gameObject.transform.GetChild(i).gameObject.activeInHierarchy)
			{
				gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		return result;
	}

	/// <summary>
	/// Runs the same search as CheckHand on the third-person mount only, without the bomb ammo
	/// check, for copies driven by RPCs.
	/// </summary>
	public GameObject CheckHandOthers(string searchedWeapon)
	{
		GameObject result = null;
		for (int i = 0; i < weaponPos.transform.childCount; i++)
		{
			if (weaponPos.transform.GetChild(i).name == searchedWeapon)
			{
				result = weaponPos.transform.GetChild(i).gameObject;
				result.SetActive(true);
				animWeapon = result.GetComponent<WeaponPos>().animationObj;
				animType = GunSelected.Type;
			}
			else if (weaponPos.transform.GetChild(i).gameObject.activeInHierarchy)
			{
				weaponPos.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		return result;
	}

	/// <summary>
	/// Ignored in HnS or when gundef is null. IN_RUN_TWO_HANDED is global: under TPS only the local
	/// human sets it from the gun, and first person always clears it. After the local switch, peers
	/// receive ChangeWeaponOnRoomLevel with the gun ID, level, networkPlayerID and skin.
	/// </summary>
	public void ChangeWeapon(GunClass gundef)
	{
		if (Constants.GAMEMODE == ModType.HnS || gundef == null)
		{
			return;
		}
		GunSelected = gundef;
		if (Constants.TPS_CAMERA)
		{
			if (isMine && !isAI)
			{
				Constants.IN_RUN_TWO_HANDED = GunSelected.twoHanded;
			}
		}
		else
		{
			Constants.IN_RUN_TWO_HANDED = false;
		}
		ChangeWeaponLocal();
		if (!Constants.IS_SINGLE_PLAYER)
		{
			base.GetComponent<NetworkView>().RPC("ChangeWeaponOnRoomLevel", RPCMode.Others, GunSelected.ID, GunSelected.GunLevel, networkPlayerID, GunSelected.idSkin);
		}
	}

	/// <summary>
	/// Reuses a weapon already under the mount when one matches NameStatic; otherwise it loads
	/// PathToPrefab and instantiates it parented to the mount that CheckHand would search.
	/// </summary>
	private void ChangeWeaponLocal()
	{
		if (Constants.GAMEMODE == ModType.HnS)
		{
			return;
		}
		try
		{
			if (GunSelected == null)
			{
				UnityEngine.Debug.Log("basa gresku");
			}
			weaponInHand = CheckHand(GunSelected.NameStatic);
		}
		catch (Exception)
		{
			throw;
		}
		if (weaponInHand != null)
		{
			bulletSpawn = weaponInHand.GetComponent<WeaponPos>().vrh.gameObject;
			sparcleEffects = weaponInHand.GetComponent<WeaponPos>().sparcleEffects;
			WeaponAudio.ChangeSound(GunSelected.PathToWeaponAudio[UnityEngine.Random.Range(0, GunSelected.PathToWeaponAudio.Length - 1)]);
			// Knives connect their SwordCollider to this owner, the GameManager and the selected
			// gun so that sword hits can be attributed.
			if (GunSelected.Type == GunType.Knife)
			{
				swordCollider = weaponInHand.GetComponent<WeaponPos>().animationObj.transform.GetComponent<SwordCollider>();
				if (swordCollider != null)
				{
					swordCollider.SetMe(base.gameObject, gManager, GunSelected);
				}
				else
				{
					UnityEngine.Debug.LogError("Sword collider is null! " + GunSelected.Name);
				}
			}
		}
		else
		{
			string str = GunSelected.PathToPrefab;
			if (!isAI && !Constants.TPS_CAMERA)
			{
				GameObject gameObject = Resources.Load<GameObject>(str);
				if (gameObject != null)
				{
					weaponInHand = (GameObject)UnityEngine.Object.Instantiate(gameObject, weaponPosFPS.transform.position, weaponPosFPS.transform.rotation);
					// Instantiate appends "(Clone)", which is seven characters long. Removing them
					// keeps the name equal to NameStatic, so CheckHand finds this instance on the
					// next switch instead of creating another.
					weaponInHand.name = weaponInHand.name.Remove(weaponInHand.name.Length - 7);
					weaponInHand.transform.parent = weaponPosFPS.transform;
				}
				else
				{
					UnityEngine.Debug.LogError("Path ne valja: " + str);
				}
			}
			else
			{
				GameObject gameObject2 = (GameObject)Resources.Load(str, typeof(GameObject));
				if (gameObject2 != null)
				{
					weaponInHand = (GameObject)UnityEngine.Object.Instantiate(gameObject2, weaponPos.transform.position, weaponPos.transform.rotation);
					weaponInHand.name = weaponInHand.name.Remove(weaponInHand.name.Length - 7);
					weaponInHand.transform.parent = weaponPos.transform;
				}
				else
				{
					UnityEngine.Debug.LogError("Path ne valja: " + str);
				}
			}
			if (weaponInHand == null)
			{
				UnityEngine.Debug.LogError("ChangeWeaponLocal failed, weapon is null!");
				return;
			}
			// A newly instantiated knife needs the same SwordCollider connection as a reused one.
			if (GunSelected.Type == GunType.Knife)
			{
				swordCollider = weaponInHand.GetComponent<WeaponPos>().animationObj.transform.GetComponent<SwordCollider>();
				if (swordCollider != null)
				{
					swordCollider.SetMe(base.gameObject, gManager, GunSelected);
				}
				else
				{
					UnityEngine.Debug.LogError("Ne postoji sword collider");
				}
			}
			if (weaponInHand.GetComponent<WeaponPos>().vrh != null)
			{
				// The weapon and its tip are put on layer 4 for the local first-person view and on
				// layer 2 otherwise.
				if (!isAI && !Constants.TPS_CAMERA)
				{
					weaponInHand.GetComponent<WeaponPos>().ObjectsLayer(4);
					weaponInHand.GetComponent<WeaponPos>().vrh.gameObject.layer = 4;
				}
				else
				{
					weaponInHand.GetComponent<WeaponPos>().ObjectsLayer(2);
					weaponInHand.GetComponent<WeaponPos>().vrh.gameObject.layer = 2;
				}
				bulletSpawn = weaponInHand.GetComponent<WeaponPos>().vrh.gameObject;
			}
			else
			{
				UnityEngine.Debug.LogError("VRH NIJE REFERENCIRAN NA ORUZIJU!");
			}
			animType = GunSelected.Type;
			animWeapon = weaponInHand.GetComponent<WeaponPos>().animationObj;
			sparcleEffects = weaponInHand.GetComponent<WeaponPos>().sparcleEffects;
			// Bombs keep their current sound; every other type picks a random path from the gun.
			if (GunSelected.Type != GunType.Bomb)
			{
				if (WeaponAudio == null)
				{
					WeaponAudio = base.transform.GetComponent<WeaponAudio>();
				}
				WeaponAudio.ChangeSound(GunSelected.PathToWeaponAudio[UnityEngine.Random.Range(0, GunSelected.PathToWeaponAudio.Length - 1)]);
			}
		}
		// A skin index of 0 or more selects from the gun's skins, while a negative index leaves
		// the default. Knives are flagged to ChangeSkin.
		if (GunSelected.idSkin >= 0)
		{
			weaponInHand.GetComponent<WeaponPos>().ChangeSkin(GunSelected.skins[GunSelected.idSkin], GunSelected.Type == GunType.Knife);
		}
		// This reads the backing field animCtrl rather than the lazy property, so the controller
		// must already have been resolved.
		if (Character.isAnimator)
		{
			animCtrl.GetType().GetMethod("ChangeWeaponMecanim").Invoke(animCtrl, null);
		}
	}

	/// <summary>
	/// Used for copies controlled elsewhere. It tells the controller the new gun type as an int,
	/// then reuses or instantiates the weapon on the third-person mount, where new instances are
	/// put on layer 0.
	/// </summary>
	public void ChangeWeaponOthers()
	{
		if (Constants.GAMEMODE == ModType.HnS)
		{
			return;
		}
		weaponInHand = CheckHandOthers(GunSelected.NameStatic);
		if ((bool)AnimCtrl)
		{
			AnimCtrl.GetType().GetMethod("ChangeWeaponFromCharConnector", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[1] { (int)GunSelected.Type });
		}
		if (weaponInHand != null)
		{
			weaponInHand.SetActive(true);
			bulletSpawn = weaponInHand.GetComponent<WeaponPos>().vrh.gameObject;
			sparcleEffects = weaponInHand.GetComponent<WeaponPos>().sparcleEffects;
		}
		else
		{
			string str = GunSelected.PathToPrefab;
			weaponInHand = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load(str, typeof(GameObject)), weaponPos.transform.position, weaponPos.transform.rotation);
			weaponInHand.name = weaponInHand.name.Remove(weaponInHand.name.Length - 7);
			weaponInHand.transform.parent = weaponPos.transform;
			animType = GunSelected.Type;
			bulletSpawn = weaponInHand.GetComponent<WeaponPos>().vrh.gameObject;
			animWeapon = weaponInHand.GetComponent<WeaponPos>().animationObj;
			sparcleEffects = weaponInHand.GetComponent<WeaponPos>().sparcleEffects;
			weaponInHand.GetComponent<WeaponPos>().ObjectsLayer(0);
			weaponInHand.GetComponent<WeaponPos>().vrh.gameObject.layer = 0;
		}
		if (GunSelected.idSkin >= 0)
		{
			weaponInHand.GetComponent<WeaponPos>().ChangeSkin(GunSelected.skins[GunSelected.idSkin], GunSelected.Type == GunType.Knife);
		}
	}

	/// <summary>
	/// Only the owning copy answers, and only when it already has a selected gun and the requested
	/// ID is its own view ID.
	/// </summary>
	[RPC]
	private void AskForMyWeapon(NetworkViewID netID)
	{
		if (Constants.GAMEMODE == ModType.HnS)
		{
			return;
		}
		if (isMine && base.GetComponent<NetworkView>().viewID == netID && GunSelected != null)
		{
			netView.RPC("YourWeaponIs", RPCMode.Others, new object[3] { netID, GunSelected.ID, GunSelected.idSkin });
		}
	}

	/// <summary>
	/// The copy whose view ID matches takes the owner's gun ID and skin. An ID that FindByID cannot
	/// resolve leaves GunSelected null and nothing else happens. The skin index is written into the
	/// GunClass object returned by FindByID.
	/// </summary>
	[RPC]
	private void YourWeaponIs(NetworkViewID netID, int yourWeaponId, int skinID)
	{
		if (Constants.GAMEMODE != ModType.HnS && netID == netView.viewID)
		{
			GunSelected = GunDefinition.FindByID(yourWeaponId);
			if (!(GunSelected == null))
			{
				GunSelected.idSkin = skinID;
				ChangeWeaponOthers();
				if (GunSelected.Type != GunType.Bomb)
				{
					WeaponAudio.ChangeSound(GunSelected.PathToWeaponAudio[UnityEngine.Random.Range(0, GunSelected.PathToWeaponAudio.Length - 1)]);
				}
			}
		}
	}

	/// <summary>
	/// Matched by the networkPlayerID string rather than by NetworkViewID. It takes the same path
	/// as YourWeaponIs once the gun is found.
	/// </summary>
	[RPC]
	private void ChangeWeaponOnRoomLevel(int gunID, int level, string netViewID, int skinID)
	{
		if (Constants.GAMEMODE == ModType.HnS)
		{
			return;
		}
		if (netViewID == networkPlayerID)
		{
			GunSelected = GunDefinition.FindByID(gunID);
			if (!(GunSelected == null))
			{
				GunSelected.idSkin = skinID;
				ChangeWeaponOthers();
				if (GunSelected.Type != GunType.Bomb)
				{
					WeaponAudio.ChangeSound(GunSelected.PathToWeaponAudio[UnityEngine.Random.Range(0, GunSelected.PathToWeaponAudio.Length - 1)]);
				}
			}
		}
	}

	public void CallReceiveExplosionHit(GameObject goHitPoz)
	{
		netView.RPC("ReceiveExplosionHit", RPCMode.Others, base.transform.name, goHitPoz.name, goHitPoz.transform.position.x, goHitPoz.transform.position.y, goHitPoz.transform.position.z);
	}

	/// <summary>
	/// Single player sends nothing; in multiplayer each call makes other peers play one shot
	/// through NetworkShoot.
	/// </summary>
	public void ShootOverNetwork()
	{
		if (!Constants.IS_SINGLE_PLAYER)
		{
			netView.RPC("NetworkShoot", RPCMode.Others);
		}
	}

	/// <summary>
	/// Plays the muzzle flash on the remote copy and, except for bombs, the shot sound.
	/// </summary>
	[RPC]
	private void NetworkShoot()
	{
		if (GunSelected != null)
		{
			AnimShootOthers();
			if (GunSelected.Type != GunType.Bomb)
			{
				WeaponAudio.StartShooting();
			}
		}
	}

	/// <summary>
	/// Pistols, shotguns, rifles, snipers, grenade launchers and machine guns flash one spark
	/// effect for 0.15 seconds; every other type shows nothing.
	/// </summary>
	private void AnimShootOthers()
	{
		if (!(GunSelected != null))
		{
			return;
		}
		switch (GunSelected.Type)
		{
		case GunType.Pistol:
			StartSparcle();
			Invoke("StopSparcleEffect", 0.15f);
			break;
		case GunType.Shotgun:
		case GunType.Rifle:
		case GunType.Sniper:
		case GunType.GrenadeLauncher:
			StartSparcle();
			Invoke("StopSparcleEffect", 0.15f);
			break;
		case GunType.MachineGun:
			StartSparcle();
			Invoke("StopSparcleEffect", 0.15f);
			break;
		}
	}

	private void StopSparcleEffect()
	{
		// Cancelling first drops any stop still pending from an earlier shot, so only one stop
		// runs.
		CancelInvoke("StopSparcleEffect");
		StopSparcle();
	}

	/// <summary>
	/// The first call builds the pool from the Thunderbolt on the tip of the weapon found by
	/// CheckHand. Each shot then ensures one bolt per enemy: with one pooled bolt and three
	/// enemies, two clones are made under the same parent and bolts 0 to 2 are aimed. Bolts beyond
	/// the enemy count are left untouched. Each target also sends NetworkShoot and restarts the
	/// shot sound.
	/// </summary>
	public void ShootTesla()
	{
		if (tesla == null)
		{
			tesla = new List<Thunderbolt>();
			GameObject gameObject = CheckHand(GunSelected.NameStatic);
			tesla.Add(gameObject.GetComponent<WeaponPos>().vrh.GetComponent<Thunderbolt>());
			tesla[0].gameObject.SetActive(false);
		}
		// Multiplayer uses the team-aware enemy query and tells peers to replay the shot through
		// TeslaFollow; single player uses its own query and sends no replay.
		if (!Constants.IS_SINGLE_PLAYER)
		{
			List<GameObject> enemiesForTeslaExcludeMe = gManager.GetEnemiesForTeslaExcludeMe(base.transform, MyGuardCharConnector, Constants.TEAM_PLAYER);
			if (tesla.Count < enemiesForTeslaExcludeMe.Count)
			{
				int num = enemiesForTeslaExcludeMe.Count - tesla.Count;
				for (int i = 0; i < num; i++)
				{
					Thunderbolt thunderbolt = UnityEngine.Object.Instantiate(tesla[0], tesla[0].transform.position, tesla[0].transform.localRotation) as Thunderbolt;
					thunderbolt.transform.parent = tesla[0].transform.parent;
					tesla.Add(thunderbolt);
					thunderbolt.gameObject.SetActive(false);
				}
			}
			if (enemiesForTeslaExcludeMe.Count > 0)
			{
				for (int j = 0; j < enemiesForTeslaExcludeMe.Count; j++)
				{
					GameObject enemy = enemiesForTeslaExcludeMe[j];
					tesla[j].SetEnemy(enemy, GunSelected, true);
					ShootOverNetwork();
					WeaponAudio.StartShooting();
				}
			}
			gManager.AutomaticShootFromCharacter();
			CallTeslaFollow();
			return;
		}
		List<GameObject> enemiesForTeslaExcludeMeSinglePlayer = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(base.transform, MyGuardCharConnector);
		if (tesla.Count < enemiesForTeslaExcludeMeSinglePlayer.Count)
		{
			int num2 = enemiesForTeslaExcludeMeSinglePlayer.Count - tesla.Count;
			for (int k = 0; k < num2; k++)
			{
				Thunderbolt thunderbolt2 = UnityEngine.Object.Instantiate(tesla[0], tesla[0].transform.position, tesla[0].transform.localRotation) as Thunderbolt;
				thunderbolt2.transform.parent = tesla[0].transform.parent;
				tesla.Add(thunderbolt2);
				thunderbolt2.gameObject.SetActive(false);
			}
		}
		if (enemiesForTeslaExcludeMeSinglePlayer.Count > 0)
		{
			for (int l = 0; l < enemiesForTeslaExcludeMeSinglePlayer.Count; l++)
			{
				GameObject enemy2 = enemiesForTeslaExcludeMeSinglePlayer[l];
				tesla[l].SetEnemy(enemy2, GunSelected, true);
				ShootOverNetwork();
				WeaponAudio.StartShooting();
			}
		}
		gManager.AutomaticShootFromCharacter();
	}

	/// <summary>
	/// Works like ShootTesla with its own pool, taking the bolt from the tip's children, and peers
	/// are told to replay through LightningFollow.
	/// </summary>
	public void ShootLightning()
	{
		if (lightning == null)
		{
			lightning = new List<Thunderbolt>();
			GameObject gameObject = CheckHand(GunSelected.NameStatic);
			lightning.Add(gameObject.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
			lightning[0].gameObject.SetActive(false);
		}
		if (!Constants.IS_SINGLE_PLAYER)
		{
			List<GameObject> enemiesForTeslaExcludeMe = gManager.GetEnemiesForTeslaExcludeMe(base.transform, MyGuardCharConnector, Constants.TEAM_PLAYER);
			if (lightning.Count < enemiesForTeslaExcludeMe.Count)
			{
				int num = enemiesForTeslaExcludeMe.Count - lightning.Count;
				for (int i = 0; i < num; i++)
				{
					Thunderbolt thunderbolt = UnityEngine.Object.Instantiate(lightning[0], lightning[0].transform.position, lightning[0].transform.localRotation) as Thunderbolt;
					thunderbolt.transform.parent = lightning[0].transform.parent;
					lightning.Add(thunderbolt);
					thunderbolt.gameObject.SetActive(false);
				}
			}
			if (enemiesForTeslaExcludeMe.Count > 0)
			{
				for (int j = 0; j < enemiesForTeslaExcludeMe.Count; j++)
				{
					GameObject enemy = enemiesForTeslaExcludeMe[j];
					lightning[j].SetEnemy(enemy, GunSelected, true);
					ShootOverNetwork();
					WeaponAudio.StartShooting();
				}
			}
			gManager.AutomaticShootFromCharacter();
			CallLightningFollow();
			return;
		}
		List<GameObject> enemiesForTeslaExcludeMeSinglePlayer = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(base.transform, MyGuardCharConnector);
		if (lightning.Count < enemiesForTeslaExcludeMeSinglePlayer.Count)
		{
			int num2 = enemiesForTeslaExcludeMeSinglePlayer.Count - lightning.Count;
			for (int k = 0; k < num2; k++)
			{
				Thunderbolt thunderbolt2 = UnityEngine.Object.Instantiate(lightning[0], lightning[0].transform.position, lightning[0].transform.localRotation) as Thunderbolt;
				thunderbolt2.transform.parent = lightning[0].transform.parent;
				lightning.Add(thunderbolt2);
				thunderbolt2.gameObject.SetActive(false);
			}
		}
		if (enemiesForTeslaExcludeMeSinglePlayer.Count > 0)
		{
			for (int l = 0; l < enemiesForTeslaExcludeMeSinglePlayer.Count; l++)
			{
				GameObject enemy2 = enemiesForTeslaExcludeMeSinglePlayer[l];
				lightning[l].SetEnemy(enemy2, GunSelected, true);
				ShootOverNetwork();
				WeaponAudio.StartShooting();
			}
		}
		gManager.AutomaticShootFromCharacter();
	}

	public void ShootThunderSword()
	{
		if (thunderSword == null)
		{
			thunderSword = new List<Thunderbolt>();
			GameObject gameObject = CheckHand(GunSelected.NameStatic);
			thunderSword.Add(gameObject.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
			thunderSword[0].gameObject.SetActive(false);
		}
		// Before shooting, every pooled bolt is reparented under the weapon currently in hand,
		// because the pool can outlive a weapon switch.
		for (int i = 0; i < thunderSword.Count; i++)
		{
			if (thunderSword[i].transform.parent != CheckHand(GunSelected.NameStatic).transform)
			{
				thunderSword[i].transform.parent = CheckHand(GunSelected.NameStatic).transform;
			}
		}
		if (!Constants.IS_SINGLE_PLAYER)
		{
			List<GameObject> enemiesForTeslaExcludeMe = gManager.GetEnemiesForTeslaExcludeMe(base.transform, MyGuardCharConnector, Constants.TEAM_PLAYER);
			if (thunderSword.Count < enemiesForTeslaExcludeMe.Count)
			{
				int num = enemiesForTeslaExcludeMe.Count - thunderSword.Count;
				for (int j = 0; j < num; j++)
				{
					Thunderbolt thunderbolt = UnityEngine.Object.Instantiate(thunderSword[0], thunderSword[0].transform.position, thunderSword[0].transform.localRotation) as Thunderbolt;
					thunderbolt.transform.parent = thunderSword[0].transform.parent;
					thunderSword.Add(thunderbolt);
					thunderbolt.gameObject.SetActive(false);
				}
			}
			if (enemiesForTeslaExcludeMe.Count > 0)
			{
				for (int k = 0; k < enemiesForTeslaExcludeMe.Count; k++)
				{
					GameObject enemy = enemiesForTeslaExcludeMe[k];
					thunderSword[k].SetEnemy(enemy, GunSelected, true);
					ShootOverNetwork();
					WeaponAudio.StartShooting();
				}
			}
			gManager.AutomaticShootFromCharacter();
			// Peers replay this shot through TeslaFollow, which uses their tesla pool.
			CallTeslaFollow();
			return;
		}
		List<GameObject> enemiesForTeslaExcludeMeSinglePlayer = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(base.transform, MyGuardCharConnector);
		if (thunderSword.Count < enemiesForTeslaExcludeMeSinglePlayer.Count)
		{
			int num2 = enemiesForTeslaExcludeMeSinglePlayer.Count - thunderSword.Count;
			for (int l = 0; l < num2; l++)
			{
				Thunderbolt thunderbolt2 = UnityEngine.Object.Instantiate(thunderSword[0], thunderSword[0].transform.position, thunderSword[0].transform.localRotation) as Thunderbolt;
				thunderbolt2.transform.parent = thunderSword[0].transform.parent;
				thunderSword.Add(thunderbolt2);
				thunderbolt2.gameObject.SetActive(false);
			}
		}
		if (enemiesForTeslaExcludeMeSinglePlayer.Count > 0)
		{
			for (int m = 0; m < enemiesForTeslaExcludeMeSinglePlayer.Count; m++)
			{
				GameObject enemy2 = enemiesForTeslaExcludeMeSinglePlayer[m];
				thunderSword[m].SetEnemy(enemy2, GunSelected, true);
				ShootOverNetwork();
				WeaponAudio.StartShooting();
			}
		}
		gManager.AutomaticShootFromCharacter();
	}

	/// <summary>
	/// Runs only in multiplayer. Unlike ShootThunderSword, it neither reparents the bolts nor calls
	/// AutomaticShootFromCharacter, and it sends the TeslaFollow RPC directly.
	/// </summary>
	public void ShootThunderSwordBot()
	{
		if (thunderSword == null)
		{
			thunderSword = new List<Thunderbolt>();
			GameObject gameObject = CheckHand(GunSelected.NameStatic);
			thunderSword.Add(gameObject.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
			thunderSword[0].gameObject.SetActive(false);
		}
		if (!Constants.IS_SINGLE_PLAYER)
		{
			List<GameObject> enemiesForTeslaExcludeMe = gManager.GetEnemiesForTeslaExcludeMe(base.transform, MyGuardCharConnector, Constants.TEAM_PLAYER);
			if (thunderSword.Count < enemiesForTeslaExcludeMe.Count)
			{
				int num = enemiesForTeslaExcludeMe.Count - thunderSword.Count;
				for (int i = 0; i < num; i++)
				{
					Thunderbolt thunderbolt = UnityEngine.Object.Instantiate(thunderSword[0], thunderSword[0].transform.position, thunderSword[0].transform.localRotation) as Thunderbolt;
					thunderbolt.transform.parent = thunderSword[0].transform.parent;
					thunderSword.Add(thunderbolt);
					thunderbolt.gameObject.SetActive(false);
				}
			}
			if (enemiesForTeslaExcludeMe.Count > 0)
			{
				for (int j = 0; j < enemiesForTeslaExcludeMe.Count; j++)
				{
					GameObject enemy = enemiesForTeslaExcludeMe[j];
					thunderSword[j].SetEnemy(enemy, GunSelected, true);
					ShootOverNetwork();
					WeaponAudio.StartShooting();
				}
			}
			netView.RPC("TeslaFollow", RPCMode.Others);
		}
	}

	public void CallTeslaFollow()
	{
		netView.RPC("TeslaFollow", RPCMode.Others);
	}

	public void CallLightningFollow()
	{
		netView.RPC("LightningFollow", RPCMode.Others);
	}

	/// <summary>
	/// Replays a tesla shot on a remote copy. The pool is built from the third-person weapon,
	/// targets come from the same enemy query evaluated from this copy, and SetEnemy receives false
	/// instead of true. In single player only the pool is built.
	/// </summary>
	[RPC]
	private void TeslaFollow()
	{
		if (tesla == null)
		{
			tesla = new List<Thunderbolt>();
			GameObject gameObject = CheckHandOthers(GunSelected.NameStatic);
			tesla.Add(gameObject.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
			tesla[0].gameObject.SetActive(false);
		}
		if (!Constants.IS_SINGLE_PLAYER)
		{
			List<GameObject> enemiesForTeslaExcludeMe = gManager.GetEnemiesForTeslaExcludeMe(base.transform, MyGuardCharConnector, Constants.TEAM_PLAYER);
			if (tesla.Count < enemiesForTeslaExcludeMe.Count)
			{
				int num = enemiesForTeslaExcludeMe.Count - tesla.Count;
				for (int i = 0; i < num; i++)
				{
					Thunderbolt thunderbolt = UnityEngine.Object.Instantiate(tesla[0], tesla[0].transform.position, tesla[0].transform.localRotation) as Thunderbolt;
					thunderbolt.transform.parent = tesla[0].transform.parent;
					tesla.Add(thunderbolt);
					thunderbolt.gameObject.SetActive(false);
				}
			}
			if (enemiesForTeslaExcludeMe.Count > 0)
			{
				for (int j = 0; j < enemiesForTeslaExcludeMe.Count; j++)
				{
					GameObject enemy = enemiesForTeslaExcludeMe[j];
					tesla[j].SetEnemy(enemy, GunSelected, false);
					ShootOverNetwork();
					WeaponAudio.StartShooting();
				}
			}
		}
	}

	/// <summary>
	/// Same replay as TeslaFollow for the lightning pool, taking the bolt from the tip itself
	/// rather than from its children.
	/// </summary>
	[RPC]
	private void LightningFollow()
	{
		if (lightning == null)
		{
			lightning = new List<Thunderbolt>();
			GameObject gameObject = CheckHandOthers(GunSelected.NameStatic);
			lightning.Add(gameObject.GetComponent<WeaponPos>().vrh.GetComponent<Thunderbolt>());
			lightning[0].gameObject.SetActive(false);
		}
		if (!Constants.IS_SINGLE_PLAYER)
		{
			List<GameObject> enemiesForTeslaExcludeMe = gManager.GetEnemiesForTeslaExcludeMe(base.transform, MyGuardCharConnector, Constants.TEAM_PLAYER);
			if (lightning.Count < enemiesForTeslaExcludeMe.Count)
			{
				int num = enemiesForTeslaExcludeMe.Count - lightning.Count;
				for (int i = 0; i < num; i++)
				{
					Thunderbolt thunderbolt = UnityEngine.Object.Instantiate(lightning[0], lightning[0].transform.position, lightning[0].transform.localRotation) as Thunderbolt;
					thunderbolt.transform.parent = lightning[0].transform.parent;
					lightning.Add(thunderbolt);
					thunderbolt.gameObject.SetActive(false);
				}
			}
			if (enemiesForTeslaExcludeMe.Count > 0)
			{
				for (int j = 0; j < enemiesForTeslaExcludeMe.Count; j++)
				{
					GameObject enemy = enemiesForTeslaExcludeMe[j];
					lightning[j].SetEnemy(enemy, GunSelected, false);
					ShootOverNetwork();
					WeaponAudio.StartShooting();
				}
			}
		}
	}

	/// <summary>
	/// Spawns the explosion prefab at the received position for rocket, grenade, flashbang and frag
	/// names, and the smoke prefab for SmokeGrenade, each removed after 2 seconds. A flashbang also
	/// triggers BombFlashbang on every receiving peer. Any other name spawns nothing.
	/// </summary>
	[RPC]
	private void ReceiveExplosionHit(string attName, string bullName, float x, float y, float z)
	{
		switch (bullName)
		{
		case "rocket_BMFG":
		{
			GameObject original3 = (GameObject)Resources.Load("Weapons/Bombs/eksplozija", typeof(GameObject));
			GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(original3, new Vector3(x, y, z), Quaternion.identity);
			UnityEngine.Object.Destroy(gameObject3, 2f);
			break;
		}
		case "Grenade_AMO":
		{
			GameObject original = (GameObject)Resources.Load("Weapons/Bombs/eksplozija", typeof(GameObject));
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(original, new Vector3(x, y, z), Quaternion.identity);
			UnityEngine.Object.Destroy(gameObject, 2f);
			break;
		}
		case "Flashbang":
		{
			GameObject original2 = (GameObject)Resources.Load("Weapons/Bombs/eksplozija", typeof(GameObject));
			GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(original2, new Vector3(x, y, z), Quaternion.identity);
			UnityEngine.Object.Destroy(gameObject2, 2f);
			gManager.BombFlashbang();
			break;
		}
		case "Frag_Grenade":
		{
			GameObject original4 = (GameObject)Resources.Load("Weapons/Bombs/eksplozija", typeof(GameObject));
			GameObject gameObject4 = (GameObject)UnityEngine.Object.Instantiate(original4, new Vector3(x, y, z), Quaternion.identity);
			UnityEngine.Object.Destroy(gameObject4, 2f);
			break;
		}
		case "SmokeGrenade":
		{
			GameObject original5 = (GameObject)Resources.Load("Weapons/Bombs/SmokeBomb", typeof(GameObject));
			GameObject gameObject5 = (GameObject)UnityEngine.Object.Instantiate(original5, new Vector3(x, y, z), Quaternion.identity);
			UnityEngine.Object.Destroy(gameObject5, 2f);
			break;
		}
		}
	}

	public void CameraOnOff(bool camBool)
	{
		AnimCtrl.GetType().GetMethod("CameraFPSOnOff").Invoke(AnimCtrl, new object[1] { camBool });
	}

	public GameObject GetSkinMeshFPS()
	{
		return avatarFPS;
	}

	public GameObject GetSkinMeshAvatar()
	{
		return avatar;
	}

	/// <summary>
	/// A locally owned human character takes melee damage through GameManager, while an AI monster
	/// answers with its controller's Attack, which may be non-public. Other combinations do
	/// nothing.
	/// </summary>
	public void HitByMelee()
	{
		if (Character.isCharacter && !isAI && isMine)
		{
			gManager.MeleeDamage();
		}
		else if (!Character.isCharacter && isAI)
		{
			AnimCtrl.GetType().GetMethod("Attack", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(AnimCtrl, null);
		}
	}

	/// <summary>
	/// Only hides the avatar, after 2 seconds through DestroyDelay; the game object itself is kept.
	/// </summary>
	public void DieDinosaur()
	{
		Invoke("DestroyDelay", 2f);
	}

	public void HideAvatar()
	{
		avatarCustomSkin.HideAvatar();
		weaponPos.SetActive(false);
	}

	/// <summary>
	/// Acts only for copies that are not owned locally.
	/// </summary>
	public void UnhideAvatar()
	{
		if (!isMine)
		{
			avatarCustomSkin.UnHideAvatar();
			weaponPos.SetActive(true);
		}
	}

	public void SetMySkin(Material mat)
	{
		if (mat == null)
		{
			UnityEngine.Debug.LogError("Hit skin is null.");
		}
		else
		{
			avatarCustomSkin.SetMaterialOnMeshes(mat);
		}
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so 2 to 5 clips are added for the gun
	/// currently selected in GameManager. The return value tells the caller whether anything was
	/// applied.
	/// </summary>
	public bool AddSupplement()
	{
		if (isMine)
		{
			int num = UnityEngine.Random.Range(2, 6);
			ActiveGuns activeGuns = UnityEngine.Object.FindObjectOfType<ActiveGuns>();
			GunDefinition.AddKlip(gManager.GunSelected.ID, num, activeGuns);
			gManager.ShowBullets();
		}
		return isMine;
	}

	/// <summary>
	/// The same as the other overload but for the given gun; tempCampaign always adds exactly 5
	/// clips.
	/// </summary>
	public bool AddSupplement(int gunId)
	{
		if (isMine)
		{
			int num = UnityEngine.Random.Range(2, 6);
			ActiveGuns activeGuns = UnityEngine.Object.FindObjectOfType<ActiveGuns>();
			if (Constants.GAMEMODE != ModType.tempCampaign)
			{
				GunDefinition.AddKlip(gunId, num, activeGuns);
			}
			else
			{
				GunDefinition.AddKlip(gunId, 5, activeGuns);
			}
			gManager.ShowBullets();
		}
		return isMine;
	}

	public void EndOfGunReload()
	{
		gManager.CanShootAfterReload();
	}

	public void EndShoot()
	{
		AnimCtrl.GetType().GetMethod("EndShoot").Invoke(AnimCtrl, null);
	}

	public void SetShooter()
	{
		AnimCtrl.GetType().GetMethod("SetShooter").Invoke(AnimCtrl, null);
	}

	public void ChangeWeaponWhenHit(string attackerNetViewID)
	{
		AnimCtrl.GetType().GetMethod("ChangeWeaponWhenHit").Invoke(AnimCtrl, new object[1] { attackerNetViewID });
	}

	public void MovePlayerToStartingPos()
	{
		AnimCtrl.GetType().GetMethod("MovePlayerToStartingPos").Invoke(AnimCtrl, null);
	}

	public void MovePlayerToStartingPosLightsaber()
	{
		AnimCtrl.GetType().GetMethod("MovePlayerToStartingPosLightSaber").Invoke(AnimCtrl, null);
	}

	/// <summary>
	/// Forwards the death to the controller, then posts a kill feed entry using the icon of the
	/// attacker's current gun, or no icon if the attacker has none. If the attacker cannot be
	/// found, no entry is posted. In hunter mode with loot, the loot is detached, shown, registered
	/// under the dead player's view ID and the nameplate is hidden.
	/// </summary>
	public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackerViewID)
	{
		AnimCtrl.GetType().GetMethod("SomeoneDied").Invoke(AnimCtrl, new object[4] { netviewId, destroyedPlayer, attacker, attackerViewID });
		Transform playerFromNetViewID = gManager.GetPlayerFromNetViewID(attackerViewID);
		if (playerFromNetViewID != null)
		{
			CharConnector component = playerFromNetViewID.GetComponent<CharConnector>();
			if (component.GunSelected != null)
			{
				Sprite icon = Resources.Load<Sprite>(component.GunSelected.PathToIcon);
				gManager.SetNewKillInfo(attacker, icon, destroyedPlayer);
			}
			else
			{
				gManager.SetNewKillInfo(attacker, null, destroyedPlayer);
			}
		}
		if (Constants.GAMEMODE == ModType.hunter && myLoot != null)
		{
			myLoot.transform.parent = null;
			myLoot.gameObject.SetActive(true);
			gManager.lootList.Add(netviewId, myLoot);
			GameObject gameObject = base.transform.Find("pCanvas").gameObject;
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}
	}

	public void BombShoot()
	{
		AnimCtrl.GetType().GetMethod("BombShoot").Invoke(AnimCtrl, null);
	}

	public void ParticleShoot()
	{
		AnimCtrl.GetType().GetMethod("ParticleShoot").Invoke(AnimCtrl, null);
	}

	/// <summary>
	/// Has effect only without MORE_CHARACTERS. An ID of -1 selects the hit skin, and any other
	/// value indexes skinMaterial.
	/// </summary>
	public void SetSkinOfSpecificAvatar(int IDOfSkin)
	{
		if (!Constants.MORE_CHARACTERS)
		{
			if (IDOfSkin != -1)
			{
				SetMySkin(gManager.skinMaterial[IDOfSkin]);
			}
			else
			{
				SetMySkin(gManager.hitedSkin);
			}
		}
	}

	/// <summary>
	/// Switching vision off restores the skin at hDamage.avatarSkin.
	/// </summary>
	public void SetVisonSkin(bool isVision)
	{
		if (!Constants.MORE_CHARACTERS)
		{
			if (isVision)
			{
				SetMySkin(gManager.visionSkin);
			}
			else
			{
				SetMySkin(gManager.skinMaterial[hDamage.avatarSkin]);
			}
		}
	}

	/// <summary>
	/// Switching on swaps in the predator material; switching off restores the avatar's own skin
	/// meshes.
	/// </summary>
	public void PredatorsEyesAbility(bool isOn)
	{
		if (isOn)
		{
			SetupMaterialsOnAvatarMeshes();
		}
		else
		{
			avatarCustomSkin.SetSkinMeshes();
		}
	}

	/// <summary>
	/// Replaces every material slot of every avatar mesh with predatorsEyesMaterial while keeping
	/// the slot count. A mesh with three materials gets three copies.
	/// </summary>
	private void SetupMaterialsOnAvatarMeshes()
	{
		for (int i = 0; i < avatarCustomSkin.avatarMesh.Length; i++)
		{
			Material[] array = new Material[avatarCustomSkin.avatarMesh[i].materials.Length];
			for (int j = 0; j < array.Length; j++)
			{
				array[j] = gManager.predatorsEyesMaterial;
			}
			avatarCustomSkin.avatarMesh[i].materials = array;
		}
	}

	public void NowCallChangeWeapon()
	{
		if (Constants.GAMEMODE != ModType.HnS && Character.IsAnimator)
		{
			AnimCtrl.GetType().GetMethod("ResetAnim").Invoke(AnimCtrl, null);
		}
	}

	/// <summary>
	/// Controllers that lack a Deffend method are skipped without an error.
	/// </summary>
	public void ExecuteDeffend(string attackerViewId)
	{
		MethodInfo method = AnimCtrl.GetType().GetMethod("Deffend");
		if (method != null)
		{
			method.Invoke(AnimCtrl, new object[1] { attackerViewId });
		}
	}

	/// <summary>
	/// Like HideMonster but keeps the avatar, disables the NavMeshAgent only for AI, removes the
	/// object from GameManager's player lists and calls StopMonster on the controller, so a
	/// Character must be set for AnimCtrl to resolve.
	/// </summary>
	public void StopMonsterCharacter()
	{
		if (isAI)
		{
			base.transform.GetComponent<NavMeshAgent>().enabled = false;
		}
		GetComponent<MovementUpdate>().enabled = false;
		GetComponent<BoxCollider>().enabled = false;
		GetComponent<RadarMarker>().enabled = false;
		base.transform.tag = "Respawn";
		base.transform.Find("pCanvas").gameObject.SetActive(false);
		if (gManager == null)
		{
			gManager = UnityEngine.Object.FindObjectOfType<GameManager>();
		}
		gManager.PlayerLeaved(base.transform);
		gManager.RefreshPlayers();
		AnimCtrl.GetType().GetMethod("StopMonster").Invoke(AnimCtrl, null);
	}

	/// <summary>
	/// Runs on every enemyArrived event while the record is missing. Once the record is found it
	/// unsubscribes, re-enables the radar marker, audio, "Player" tag and avatar, clears
	/// initialized and re-runs AwakeFromAbove with AI forced to true.
	/// </summary>
	private void EnemyJoined(Transform enemy)
	{
		FindNamePlateIndicatorReferences();
		UnityEngine.Debug.LogError("charconnector-> EnemyJoined " + enemy.name);
		PlayerDataClass playerDataClass = hDamage.dataScript.FindCharacter(netView.viewID.ToString());
		if (playerDataClass != null)
		{
			networkPlayerID = playerDataClass.networkViewID;
			gManager.enemyArrived -= EnemyJoined;
			myRank = playerDataClass.playerRank;
			base.gameObject.name = playerDataClass.playerName;
			hDamage.playerName = playerDataClass.playerName;
			hDamage.SetNamePlateName();
			gManager = UnityEngine.Object.FindObjectOfType<GameManager>();
			Characters characters = (Characters)Resources.Load("charactersData", typeof(Characters));
			if (!playerDataClass.isAI)
			{
				SetPlayerRank(playerDataClass.playerRank);
			}
			else
			{
				SetRandomAIRank();
			}
			CharacterData characterData;
			if (playerDataClass.isCharacter)
			{
				characterData = characters.GetCharDataById(playerDataClass.idCharacter);
			}
			else
			{
				characterData = characters.GetMonsterForID(playerDataClass.idCharacter);
			}
			if (!playerDataClass.isDestroyed)
			{
				UnityEngine.Debug.LogError("EnemyJoined " + base.transform.name);
				initialized = false;
				GetComponent<RadarMarker>().enabled = true;
				GetComponent<AudioSource>().enabled = true;
				base.transform.tag = "Player";
				avatar.SetActive(true);
				AwakeFromAbove(gManager, characterData, isThisAI: true);
			}
			else
			{
				HideMonster();
			}
		}
	}

	/// <summary>
	/// Character is set before SetAnimationVar so that the controller StopMonsterCharacter calls
	/// into can be resolved.
	/// </summary>
	public void StopMonstersFromServer(PlayerDataClass pData)
	{
		if (pData != null)
		{
			networkPlayerID = pData.networkViewID;
			gManager = UnityEngine.Object.FindObjectOfType<GameManager>();
			Characters characters = (Characters)Resources.Load("charactersData", typeof(Characters));
			if (pData.isCharacter)
			{
				Character = characters.GetCharDataById(pData.idCharacter);
			}
			else
			{
				Character = characters.GetMonsterForID(pData.idCharacter);
			}
			SetAnimationVar();
			StopMonsterCharacter();
		}
	}

	/// <summary>
	/// Server-pushed form of EnemyJoined. It unsubscribes from enemyArrived before setup so
	/// EnemyJoined cannot repeat it, and it takes the AI flag from the record.
	/// </summary>
	public void SetDataOnServerResponce(PlayerDataClass pData)
	{
		if (pData != null)
		{
			networkPlayerID = pData.networkViewID;
			base.gameObject.name = pData.playerName;
			gManager = UnityEngine.Object.FindObjectOfType<GameManager>();
			gManager.enemyArrived -= EnemyJoined;
			Characters characters = (Characters)Resources.Load("charactersData", typeof(Characters));
			CharacterData characterData;
			if (pData.isCharacter)
			{
				characterData = characters.GetCharDataById(pData.idCharacter);
			}
			else
			{
				characterData = characters.GetMonsterForID(pData.idCharacter);
			}
			if (!pData.isDestroyed)
			{
				UnityEngine.Debug.LogError("EnemyJoined " + base.transform.name);
				initialized = false;
				GetComponent<RadarMarker>().enabled = true;
				GetComponent<AudioSource>().enabled = true;
				base.transform.tag = "Player";
				avatar.SetActive(true);
				AwakeFromAbove(gManager, characterData, pData.isAI);
			}
			else
			{
				HideMonster();
			}
		}
	}

	private void SetMyRankOverNetwork(string networkViewID)
	{
	}

	/// <summary>
	/// Rank keys not in rankList leave everything unchanged, including myRank.
	/// </summary>
	public void SetPlayerRank(string rank)
	{
		if (rankList.ContainsKey(rank))
		{
			myRank = rank;
			worldPlayerRankImage.sprite = Resources.Load<Sprite>("Rank/" + rankList[rank]);
			worldPlayerRank.text = "<" + rank + ">";
		}
	}

	/// <summary>
	/// Integer Random.Range(0, Count) draws any position; with 11 ranks it yields 0 to 10, and a
	/// draw of 3 selects the fourth entry in the dictionary's enumeration order. If the rank UI is
	/// missing, it stops without setting myRank. An empty rankList draws 0 and the loop sets
	/// nothing.
	/// </summary>
	public void SetRandomAIRank()
	{
		int num = 0;
		int num2 = UnityEngine.Random.Range(0, rankList.Count);
		foreach (KeyValuePair<string, string> rank in rankList)
		{
			if (num == num2)
			{
				if (worldPlayerRankImage == null || worldPlayerRank == null)
				{
					print("...");
					break;
				}
				worldPlayerRankImage.sprite = Resources.Load<Sprite>("Rank/" + rank.Value);
				myRank = rank.Key;
				worldPlayerRank.text = "<" + myRank + ">";
				break;
			}
			num++;
		}
	}

	/// <summary>
	/// Keys come from Constants, and Dictionary.Add throws if two of those constants hold the same
	/// string.
	/// </summary>
	private void PopulateRanksToList()
	{
		rankList = new Dictionary<string, string>();
		rankList.Add(Constants.TO_PRIVATE_STRING, "Private");
		rankList.Add(Constants.TO_PRIVATE2_STRING, "Private 2");
		rankList.Add(Constants.TO_SPECIALIST_STRING, "Specialist");
		rankList.Add(Constants.TO_CORPORAL_STRING, "Corporal");
		rankList.Add(Constants.TO_SERGEANT_STRING, "Sergeant");
		rankList.Add(Constants.TO_OFFICER_STRING, "Officer");
		rankList.Add(Constants.TO_LIEUTENANT_STRING, "Lieutenant");
		rankList.Add(Constants.TO_CAPTAIN_STRING, "Captain");
		rankList.Add(Constants.TO_MAJOR_STRING, "Major");
		rankList.Add(Constants.TO_COLONEL_STRING, "Colonel");
		rankList.Add(Constants.TO_GENERAL_STRING, "General");
	}

	/// <summary>
	/// A MaxHealth of -1 with character data present triggers SetMaxHealth before the slider range
	/// is set from 0 to MaxHealth and filled with the current health. In hunter mode the name is
	/// written only if the label exists.
	/// </summary>
	public void SetMyNameplates()
	{
		FindNamePlateIndicatorReferences();
		if (hDamage == null)
		{
			hDamage = base.transform.GetComponent<HealthAndDamage>();
		}
		worldPlayerHealth.minValue = 0f;
		if (hDamage.MaxHealth == -1 && character != null)
		{
			hDamage.SetMaxHealth();
		}
		worldPlayerHealth.maxValue = hDamage.MaxHealth;
		worldPlayerHealth.value = hDamage.Health;
		if (Constants.GAMEMODE != ModType.hunter)
		{
			worldPlayerName.text = hDamage.playerName;
		}
		else if (worldPlayerName != null)
		{
			worldPlayerName.text = hDamage.playerName;
		}
	}

	/// <summary>
	/// Repopulates rankList and finds each label under pCanvas again on every call; a missing child
	/// makes the GetComponent chain throw.
	/// </summary>
	public void FindNamePlateIndicatorReferences()
	{
		PopulateRanksToList();
		worldPlayerRank = base.transform.Find("pCanvas/pRank").GetComponent<TextMeshProUGUI>();
		worldPlayerRankImage = base.transform.Find("pCanvas/pRankImage").GetComponent<Image>();
		worldPlayerHealth = base.transform.Find("pCanvas/pHealth").GetComponent<Slider>();
		sliderColorReference = worldPlayerHealth.transform.Find("Fill Area/Fill").GetComponent<Image>();
		worldPlayerName = base.transform.Find("pCanvas/pName").GetComponent<TextMeshProUGUI>();
	}

	public void DisableNameplatesForMyself()
	{
		// The name label's parent is the nameplate canvas, so hiding it hides the rank, health and
		// name together.
		GameObject gameObject = worldPlayerName.transform.parent.gameObject;
		gameObject.SetActive(false);
	}

	public void SetMyGuard(CharConnector myGuard)
	{
		MyGuardCharConnector = myGuard;
	}

	/// <summary>
	/// Acts on the given connector rather than on this one, and only in multiplayer.
	/// </summary>
	public void DisableNameplates(CharConnector connector, bool disabled)
	{
		if (!Constants.IS_SINGLE_PLAYER && connector != null)
		{
			GameObject gameObject = connector.gameObject.transform.Find("pCanvas").gameObject;
			if (gameObject != null)
			{
				gameObject.SetActive(!disabled);
			}
			else
			{
				UnityEngine.Debug.LogError("Ne mogu da nadjem nameplates canvas");
			}
		}
	}

	public void StartPlayDeathSoundCoroutine()
	{
		// Starting the coroutine by name allows it to be stopped by the same name.
		StartCoroutine("PlayDeathSoundCoroutine");
	}

	/// <summary>
	/// Unless GameManager audio is muted, it plays a random death clip at the "SoundEffects" volume
	/// from PlayerPrefs, or 0.8 when no value is saved. It enables the AudioSource if needed and
	/// disables it again after the clip's length.
	/// </summary>
	private IEnumerator PlayDeathSoundCoroutine()
	{
		if (monstersDeathAudioClips == null)
		{
			yield break;
		}
		if (!gManager.cAudio.Mute && monstersDeathAudioClips.Count > 0)
		{
			int random = UnityEngine.Random.Range(0, monstersDeathAudioClips.Count);
			DeathSound = monstersDeathAudioClips[random];
			AudioSource audio = GetComponent<AudioSource>();
			if (!audio.enabled)
			{
				audio.enabled = true;
			}
			float volume;
			if (PlayerPrefs.HasKey("SoundEffects"))
			{
				volume = PlayerPrefs.GetFloat("SoundEffects");
			}
			else
			{
				volume = 0.8f;
			}
			audio.volume = volume;
			audio.clip = DeathSound;
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length);
			audio.enabled = false;
		}
	}

	private void DestroyDelay()
	{
		avatar.SetActive(false);
	}

	/// <summary>
	/// A value of exactly 1000 resets health to the maximum instead of being stored; any other
	/// value is written directly.
	/// </summary>
	public void SetHealthValueFromManagers(int boundHealth)
	{
		if (boundHealth == 1000)
		{
			hDamage.SetMaxHealth();
		}
		else
		{
			hDamage.Health = boundHealth;
		}
	}

	/// <summary>
	/// The name is parsed as an integer gun ID, so a non-numeric name throws FormatException. The
	/// list then holds only that gun.
	/// </summary>
	private void SetWeaponFromAbove(string wepName)
	{
		myGuns = new List<GunClass>();
		myGuns.Add(Helpers.DataCont.GetGunDataForIDPlayerPrefs(int.Parse(wepName)));
	}

	/// <summary>
	/// For character collectables, the collectable's ID is parsed and the matching data turns this
	/// object into an AI driven by that data. A skin is appended to the shared skinMaterial array,
	/// so with 4 existing materials the new one gets index 4, which becomes avatarSkin and skinID.
	/// Character weapons replace myGuns only when the list is non-empty.
	/// </summary>
	public void SetCollectableFromAbove(Collectable collectableOnMe)
	{
		switch (collectableOnMe.TypeOfItem)
		{
		case CollectableItemType.PathCharacter:
		case CollectableItemType.character:
		{
			CharacterData fromAllCharDataById = Helpers.CharactersData.GetFromAllCharDataById(int.Parse(collectableOnMe.IdOrOtherValueData));
			if (fromAllCharDataById != null)
			{
				HealthAndDamage component2 = base.transform.GetComponent<HealthAndDamage>();
				if (!string.IsNullOrEmpty(fromAllCharDataById.SkinName))
				{
					Material material = new Material(Shader.Find("Unlit/Transparent Cutout"));
					material.mainTexture = (Texture)Resources.Load(fromAllCharDataById.SkinName, typeof(Texture));
					avatarCustomSkin = avatar.GetComponent<AvatarCustomSkin>();
					if (gManager == null)
					{
						gManager = UnityEngine.Object.FindObjectOfType<GameManager>();
					}
					Material[] skinMaterial = gManager.skinMaterial;
					Material[] array = new Material[skinMaterial.Length + 1];
					for (int i = 0; i < skinMaterial.Length; i++)
					{
						array[i] = skinMaterial[i];
					}
					array[array.Length - 1] = material;
					gManager.skinMaterial = array;
					component2.avatarSkin = gManager.skinMaterial.Length - 1;
					component2.skinID = component2.avatarSkin;
					SetMySkin(material);
				}
				if (fromAllCharDataById.weapons != null && fromAllCharDataById.weapons.Count > 0)
				{
					myGuns = fromAllCharDataById.weapons;
				}
				fromAllCharDataById.SetDataForAI();
				// Object.Destroy takes effect at the end of the frame, so the Start call that
				// follows still finds this NetworkView.
				UnityEngine.Object.Destroy(base.gameObject.GetComponent<NetworkView>());
				Start();
				isAI = true;
				AwakeFromAbove(gManager, fromAllCharDataById, isThisAI: true);
				// Audio listeners under this object are switched off once it becomes AI.
				AudioListener[] componentsInChildren = base.gameObject.GetComponentsInChildren<AudioListener>();
				for (int j = 0; j < componentsInChildren.Length; j++)
				{
					componentsInChildren[j].enabled = false;
				}
				component2.playerName = collectableOnMe.Name;
				component2.SetTeam(1);
				gManager.RefreshPlayersSinglePlayer();
				NavMeshAgent component3 = base.transform.GetComponent<NavMeshAgent>();
				// The agent is switched off and on again, then given its own position as
				// destination and resumed, so it restarts standing where it is.
				component3.enabled = false;
				component3.enabled = true;
				component3.SetDestination(base.transform.position);
				component3.Resume();
			}
			break;
		}
		case CollectableItemType.weapon:
			SetWeaponFromAbove(collectableOnMe.Name);
			break;
		}
	}

	public void CollidesWithCorner(bool enter, bool cornerType)
	{
		AnimCtrl.GetType().GetMethod("ChangeCornerState", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[2] { enter, cornerType });
	}

	public void IsInActionOff()
	{
		AnimCtrl.GetType().GetMethod("IsInActionOff", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, null);
	}

	/// <summary>
	/// The int variant always sends. The receiving copy acts only when the view ID matches its own
	/// and then forwards the key and value to the controller's matching method.
	/// </summary>
	public void ChangeAnimData(string key, int data)
	{
		netView.RPC("ChangeAnimDataNetworkInt", RPCMode.Others, netView.viewID, key, data);
	}

	[RPC]
	public void ChangeAnimDataNetworkInt(NetworkViewID netID, string key, int data)
	{
		if ((bool)netView && netID == netView.viewID)
		{
			AnimCtrl.GetType().GetMethod("ChangeAnimDataNetworkIntM", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[2] { key, data });
		}
	}

	/// <summary>
	/// The bool and float variants send only when both the NetworkView and the controller are
	/// present.
	/// </summary>
	public void ChangeAnimData(string key, bool data)
	{
		if ((bool)netView && (bool)AnimCtrl)
		{
			netView.RPC("ChangeAnimDataNetworkBool", RPCMode.Others, netView.viewID, key, data);
		}
	}

	[RPC]
	public void ChangeAnimDataNetworkBool(NetworkViewID netID, string key, bool data)
	{
		if ((bool)netView && netID == netView.viewID && AnimCtrl != null)
		{
			AnimCtrl.GetType().GetMethod("ChangeAnimDataNetworkBoolM", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[2] { key, data });
		}
	}

	public void ChangeAnimData(string key, float data)
	{
		if ((bool)netView && (bool)AnimCtrl)
		{
			netView.RPC("ChangeAnimDataNetworkFloat", RPCMode.Others, netView.viewID, key, data);
		}
	}

	[RPC]
	public void ChangeAnimDataNetworkFloat(NetworkViewID netID, string key, float data)
	{
		if ((bool)netView && netID == netView.viewID)
		{
			AnimCtrl.GetType().GetMethod("ChangeAnimDataNetworkFloatM", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[2] { key, data });
		}
	}

	/// <summary>
	/// Sends the value together with its damping time and delta time so the receiving copy can
	/// apply the same damped change.
	/// </summary>
	public void ChangeAnimData(string key, float data, float dampTime, float deltaTime)
	{
		netView.RPC("ChangeAnimDataNetworkDamp", RPCMode.Others, netView.viewID, key, data, dampTime, deltaTime);
	}

	[RPC]
	public void ChangeAnimDataNetworkDamp(NetworkViewID netID, string key, float data, float dampTime, float deltaTime)
	{
		if ((bool)netView && netID == netView.viewID)
		{
			AnimCtrl.GetType().GetMethod("ChangeAnimDataNetworkDampM", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[4] { key, data, dampTime, deltaTime });
		}
	}

	/// <summary>
	/// Requires both the NetworkView and the controller on the sending side, and checks them again
	/// on the receiving side.
	/// </summary>
	public void ChangeAnimStateData(string key, int data)
	{
		if ((bool)netView && (bool)AnimCtrl)
		{
			netView.RPC("ChangeAnimStateDataNetworkInt", RPCMode.Others, netView.viewID, key, data);
		}
	}

	[RPC]
	public void ChangeAnimStateDataNetworkInt(NetworkViewID netID, string key, int data)
	{
		if ((bool)netView && netID == netView.viewID && (bool)AnimCtrl)
		{
			AnimCtrl.GetType().GetMethod("ChangeAnimStateDataNetworkIntM", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[2] { key, data });
		}
	}

	/// <summary>
	/// Sends without checking the controller; the receiver checks both the view ID and the
	/// controller.
	/// </summary>
	public void ChangeAnimStateKnifeShootData(int data)
	{
		netView.RPC("ChangeAnimStateKnifeShootDataNetworkInt", RPCMode.Others, netView.viewID, data);
	}

	[RPC]
	public void ChangeAnimStateKnifeShootDataNetworkInt(NetworkViewID netID, int data)
	{
		if ((bool)netView && netID == netView.viewID && (bool)AnimCtrl)
		{
			AnimCtrl.GetType().GetMethod("ChangeAnimStateKnifeShootDataNetworkIntM", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[1] { data });
		}
	}

	/// <summary>
	/// Does nothing when the controller is missing or lacks LightSaberAnimOffFromTrigger.
	/// </summary>
	public void StartStopLightsaberAnim(bool sb)
	{
		if ((bool)AnimCtrl)
		{
			MethodInfo method = AnimCtrl.GetType().GetMethod("LightSaberAnimOffFromTrigger");
			if (method != null)
			{
				method.Invoke(AnimCtrl, new object[1] { sb });
			}
		}
	}

	/// <summary>
	/// Activates one spark effect from the array and does nothing when the array is null or empty.
	/// </summary>
	public void StartSparcle()
	{
		if (sparcleEffects != null && sparcleEffects.Length > 0)
		{
			sparcleEffects[UnityEngine.Random.Range(0, sparcleEffects.Length - 1)].SetActive(true);
		}
	}

	public void StopSparcle()
	{
		if (sparcleEffects != null)
		{
			for (int i = 0; i < sparcleEffects.Length; i++)
			{
				sparcleEffects[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Skips null entries; the array exists only after Initialize has built it for human players
	/// outside HnS.
	/// </summary>
	public void VisionControls(bool active)
	{
		for (int i = 0; i < visionControl.Length; i++)
		{
			if (visionControl[i] != null)
			{
				visionControl[i].enabled = active;
			}
		}
	}

	/// <summary>
	/// Unlike VisionControls, this requires both entries to be non-null.
	/// </summary>
	public void SetVisionType(VisionType type)
	{
		for (int i = 0; i < visionControl.Length; i++)
		{
			visionControl[i].visionType = type;
		}
	}

	/// <summary>
	/// Ignored until AwakeFromAbove has run; then the team is applied locally, to HealthAndDamage
	/// and to GameManager's HnS table under this view ID.
	/// </summary>
	public void SetTeamHideAndSeek(int team)
	{
		if (initialized)
		{
			myTeam = team;
			hDamage.SetTeam(team);
			gManager.ChangeTeamHnS(GetComponent<NetworkView>().viewID.ToString(), team);
		}
	}

	public void SomeoneDiedHnS(string netviewId, string destroyedPlayer, string attacker)
	{
		if (!(AnimCtrl == null))
		{
			AnimCtrl.GetType().GetMethod("SomeoneDiedHnS").Invoke(AnimCtrl, new object[3] { netviewId, destroyedPlayer, attacker });
		}
	}

	/// <summary>
	/// Blocks movement through the controller now and moves the bot to its spawn point 3 seconds
	/// later.
	/// </summary>
	public void SimulateBotRespawn()
	{
		BotRespawnBlockMovement();
		Invoke("MovePlayerToStartingPosHnS", 3f);
	}

	public void MovePlayerToStartingPosHnS()
	{
		// A zero vector means no level editor spawn point is set, so the team spawn position from
		// GameManager is used instead.
		if (gManager.placeForSpawnInLevelEditor == Vector3.zero)
		{
			base.transform.position = gManager.GetSpawnPosition(hDamage.myTeam);
		}
		else
		{
			base.transform.position = gManager.placeForSpawnInLevelEditor;
		}
	}

	public void ResetHnSAnimations()
	{
		AnimCtrl.GetType().GetMethod("OnCameraChangeSetAnimations", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[0]);
	}

	public void BotRespawnBlockMovement()
	{
		AnimCtrl.GetType().GetMethod("SimulateBotRespawn", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[0]);
	}

	public void SimulateBotCountdown()
	{
		AnimCtrl.GetType().GetMethod("BotCountDown", BindingFlags.Instance | BindingFlags.Public).Invoke(AnimCtrl, new object[0]);
	}

	public delegate void AnimDelegate(AnimEnum animEnum);
}
