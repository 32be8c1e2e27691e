/*
 * Holds the game scene's HUD and panel references, the player's health, mana and experience, the
 * play-time counters and the events that other components subscribe to, and sets all of these up
 * when the scene starts. Awake generates the in-scene purchase items and the path display, then
 * calls Init unless the mode is the level editor. Init loads resources, builds the bullet-hole,
 * score and bubble pools and prepares the chosen mode. Campaign mode switches the static flags to
 * single player and deathmatch before the single-player check, so the survival setup runs for
 * campaign rounds too. Setters such as Health, TimeSpent and TempMonsterKills push each new value
 * straight to the matching UI element.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using I2.Loc;
using P31RestKit;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Threading;
using BG;
using ts_pooling.Pooling;
using UnityStandardAssets.ImageEffects;
using UnityEngine.EventSystems;
using StatsHunter;

public partial class GameManager : MonoBehaviour 
{
	#region ALLTRANSFORMFORMS
	private TextMeshProUGUI txtGameTracker;
	private IEnumerator fadeInAnimationCoroutine;
	private IEnumerator fadeOutAnimationCoroutine;
	private Transform scrollerWeaponsParent;
	private ScrollRectSnap scrollerWeaponsSnap;
	public Camera TPS_Camera;
	public Dictionary<string, RaidLoot> lootList = new Dictionary<string, RaidLoot>();
	public float timeToTriggerEvent;
	public bool timeWillTriggerEvent;
	private CharacterData charData;
	public List<Sprite> usedTextures;
	private Transform HudParent;
	private List<GameObject> deathMatchScorePool;
	private List<GameObject> redScorePool;
	private List<GameObject> blueScorePool;
	private float timePlayed = -1;
	/// <summary>
	/// The three-slot array is replaced in Init by every material found under the AvatarSkins
	/// resource folder, so its length follows the assets rather than this initializer.
	/// </summary>
	public Material[] skinMaterial = new Material[3];
	private SetGunsModule scrollerGuns;
	[HideInInspector]
	public CameraAudio cAudio;
	private SpinAround sAround;
	private string playerName = string.Empty;
	[HideInInspector]
	private bool guiHudActivated = true;

	#region HealthPanel

	private Image imgHealthVignette;

	#endregion

	private int timesDied;

	private bool isGameFinished;
	public bool iAmDead;

	[HideInInspector]
	public Transform pnlGameOver;

	#region Panels&Buttons

	private GameObject hud;
	private GameObject pnlOptions;
	private Transform pnlMenuOptions;
	private TextMeshProUGUI player;
	private Transform playerTeam;
	private Transform pnlHitFlash;
	private Transform pnlDeathEffects;
	private BGTween iDied;
	private BGTween iReincarnate;
	private RawImage questChick;
	private BGTweenQueue chickShow;
	private Transform pnlLoading;
	[HideInInspector]
	public bool inShop, inCoins, joined;
	private bool inScore;
	[HideInInspector]
	public bool inChat;
	private bool canRelease;
	public Transform pnlJoystick;
	private Button btnShoot;
	[HideInInspector]
	public Button btnJump;
	private Button btnScore;
	private Button btnMenu;
	private Button btnShop;
	private Transform ChatInMenuOptions;
	private Button btnChatShowHide;
	private Button btnSend;
	private Transform pnlChat;
	private Transform pnlMessages;
	private TextMeshProUGUI lblControls;
	private Transform pnlConfirmExit;
	private Transform pnlOptionsMenuOptions;
	private Transform pnlMenuItems;
	private Transform pnlSoundEffect;
	private Transform pnlMusicVolume;
	private Transform pnlSensitivity;
	private GameObject pnlTeam;
	private Transform spnlNeutralTeam;
	private Transform spnlRedTeam;
	private Transform spnlBlueTeam;
	private Transform spnlDeathMatch;
	private Transform spnlScoreRed;
	private Transform spnlScoreBlue;
	private Transform barRed;
	private Transform barBlue;
	private Transform barDM;
	private GameObject lblPName;
	private bool joinedGame;
	private Transform spnlWeapons;
	private Scrollbar sbWeapons;
	private ScrollRect srWeapons;
	private Transform pnlFirst;
	[HideInInspector]
	public bool weaponsActive;
	private TextMeshProUGUI lblWarningText;
	private TextMeshProUGUI lblWarningTitle;
	private Transform pnlWarning;
	private Image giftSprite;
	private Transform pnlGlobalNotification;
	private TextMeshProUGUI lblGNotificationText;
	private GameObject pnlDeathMatch;
	private GameObject lblPNameDM;
	private Transform playerInTeam;
	private Button bntJoinDMGame;
	private Button bntRestartDMGame;
	private Button btnResumeGame;
	private TextMeshProUGUI lblRankName;
	private RawImage txtSpriteBackground;
	private TextMeshProUGUI lblScoreTitle;
	private Button btnBack;

	//Shop
	[HideInInspector]
	public Transform pnlHud;
	public Transform pnlShop;
	private Transform pnlCoins;

	private GridChildrenScaler pnlCoinsScroller;
	private GridChildrenScaler pnlGunScroller;
	public Button btnVision;
	public Button btnVisionOff;
	public Button btnThermalVision;
	public Button btnNightVision;
	public Button btnThermalUGUI;
	public Button btnNightVisionUGUI;
	private GameObject pnlVisions;
	[HideInInspector]
	public Button btnFullAmmo;
	[HideInInspector]
	public Button btnFullHP;
	private Button btnCoins;
	private Button btnBackHudFromCoins;
	private Button btnBackShopFromCoins;

	[HideInInspector]
	public TextMeshProUGUI lblItemName;
	[HideInInspector]
	public TextMeshProUGUI lblHealth;
	[HideInInspector]
	public GameObject progressBar;
	public Slider playerProgressBar;
	public GameObject[] monsters;
	public GameObject[] suplements;
	private bool Connected;
	[HideInInspector]
	public GameObject shooter;
	[HideInInspector]
	public CharConnector character;
	private GameObject bulletSupplement;
	private List<SpawnPosition> redSpawns;
	private List<SpawnPosition> blueSpawns;
	[HideInInspector]
	public Transform supplementSpawns;
	[HideInInspector]
	public Transform sniperPositions;
	[HideInInspector]
	public Material hitedSkin;
	[HideInInspector]
	public Material visionSkin;
	[HideInInspector]
	public Material predatorsEyesMaterial;
	[HideInInspector]
	public JoystickUGUI joystick;
	[HideInInspector]
	public RadarMain radarMain;
	public GameObject[] bars;
	[HideInInspector]
	public TextMeshProUGUI textLabel;
	private Camera mainCamera;
	[HideInInspector]
	public CameraOptions camOptions;
	private int myMana;
	private int maxHealth = 100;
	private int myHealth = 100;     
	private int myExperience;
	private int maxMana = 100;
	[HideInInspector]
	public TMP_InputField tbChat;
	private string colorChatName = "#FFF";
	[HideInInspector]
	public float tdmTimer = -1;
	[HideInInspector]
	public Transform pnlHitted;
	private bool hadResponse;
	private bool loggedIn;
	private int tempMonstersKilled;
	private int monstersKilled;
	private int playerKilled;
	[HideInInspector]
	public TextMeshProUGUI lblMonstersKilled;
	[HideInInspector]
	public Image sprtMonsters;
	private float secGui;
	private int minGui;
	private int hourGui;
	/// <summary>
	/// These zero-padded strings are the hour, minute and second parts that the TimeSpent setter
	/// joins into the "HH:MM:SS" time label.
	/// </summary>
	private string seconds = "00";
	private string minutes = "00";
	private string hours = "00";
	private bool timeReset;
	private float sec;
	private int min;
	private float offset;
	[HideInInspector]
	public bool timerRunning;
	public TextMeshProUGUI lblTime;
	public Image sprtTime;
	private ServerControl serverCtrl;
	private ActiveGuns aGuns;

	private Sprite[] trophySprites;

	private Transform dinoInfoPanel;
	private GameObject dinoInfoButton;
	private Transform dinoButtonParent;

	private Transform panelDino;
	private Image imgDinoDetails;
	private TextMeshProUGUI m_nameDinoDetails;
	private TextMeshProUGUI descDinoDetails;
	private bool isInitTrophy;

	private Transform trophyPanelContainer;
	public Transform trophyPanelContainerCatched;

	private GameObject trophyPanelPrefab;

	private GameObject trophyTimerLblPrefab;
	public Transform trophyTimerLblParent;
	public List<Transform> trophyPanelList = new List<Transform>();
	private List<Transform> trophyCatchedPanelList = new List<Transform>();

	private List<GameObject> trophyTimerLbls = new List<GameObject>();

	private Dictionary<int, int> trophy = new Dictionary<int, int>();

	public List<CollectableSuplements> collSuplementsList = new List<CollectableSuplements>();

	public bool lootPicked;
	public Vector3 placeForSpawnInLevelEditor = Vector3.zero;

	private Button btnSwitchCamera;
	private Button btnAim;
	private Characters charContainer;
	public RadarUGUI myRadar;
	private GameObject pnlScrollerGuns;

	private int freeTimesForPlayHunterGame;
	private IEnumerator spawnActiveCoroutine;
	private IEnumerator reloadAnimation;
	private Transform reloadObject;
	private Transform currentCrosshair;
	private TextMeshProUGUI respawnLabel;
	private GameObject pnlDeathScreen;
	private Transform myAttackerForRespawn;
	private RectTransform parentRectWeaponContainer;
	private RectTransform weaponContainer;
	private Vector2 initialSize;
	private Dictionary<string, Texture> questPicokaImages;
	private bool SniperZoom;
	private bool inSniperZoom;
	public bool IsShooting;
	private float defaultFOV;
	private string worldCanvasBubblesLocation;
	private Transform bubbleContainer;
	private GameObject bubblePrefab;
	private List<GameObject> bubblePool;
	private bool bubblesInitialized;
	public Image blackScreen;
	private GameObject killStatsPrefab;
	private Transform killStatsParent;
	public bool isLevelEditorMultiplayer;
	private GameObject pnlSeeker;
	private TextMeshProUGUI txtHindersLeft;
	private TextMeshProUGUI txtHindersLeftShadow;
	private TextMeshProUGUI txtHiderNames;
	private TextMeshProUGUI txtHinderNamesShadow;
	private TextMeshProUGUI lblCountdownText;
	private TextMeshProUGUI txtHnSTeam;
	private Color colorHider;
	private Color colorSeeker;
	public List<InventoryItem> allQuickBarSlots;
	private IEnumerator timerCoroutine;
	private GameObject pnlGunXPReward;
	private Button btnCloseXPRewardPanel;
	private BGTween xpGunPanelTween;
	private RawImage xpGunImage;
	private TextMeshProUGUI xpGunName;
	private Slider xpGunSlider;
	private TextMeshProUGUI xpGunXPText;
	private TextMeshProUGUI xpGunRandomAmmount;
	private float preLerpValue;
	private float postLerpValue;
	private GameObject scoreboardDeathScreenPrefab;
	private TextMeshProUGUI txtScoreboardRealTimer;
	private Transform scoreboardDeathScreenParent;
	private Color scoreboardDeathScreenColor;
	public bool isInitSupplement;
	public bool poolIsCreated;
	private float timerForAchievementStart;
	private Button btnFacebook;
	public bool repeatTmpQuest;
	private GameObject bloodSplatter;
	private GameObject damageDisplayPrefab;
	private Transform damageDisplayParent;
	private Slider pnlAchievementDisplay;
	private TextMeshProUGUI txtAchievementDisplayName;
	private TextMeshProUGUI txtAchievementDisplayDescription;
	private RawImage imgAchievementDisplay;
	private TextMeshProUGUI txtAchievementDisplayPoints;
	private PlayerDatabase pDatabase;
	private Button btnSniper;
	private Button btnReload;
	[HideInInspector]
	public Image cross;
	private Image dot;
	public CanvasGroup hitCross;
	private Transform pnlCrossSniper;
	private Transform pnlCrossSniperFPS;
	[HideInInspector]
	public Image sniper;
	private GunClass gunSelected;
	private float accuracyIncrementor;
	private bool accuracyOn;
	private bool accDirection;
	private bool throwBomb;
	/// <summary>
	/// Filled in Init with 35 inactive instances of the BulletHole prefab; it stays null if that
	/// prefab fails to load.
	/// </summary>
	private GameObject[] bulletHolePool;
	public bool IsSeeker;
	private CanvasGroup hitDirectionRotator;
	public Transform tmpTrackedPlayer;
	private bool inAimAssistAnimation;
	private Transform aimAssistTarget;
	public float aimAssistSpeed;
	public Vector3 targetAimAssistRotation;
	private WallhackScreenFX wallhackVFX;
	public Transform pathObject;
	private LineRenderer line;
	private bool inCountDown;
	public string seekerID;
	private Image sprtSeekerDot;
	private bool radarEnabled;

	private int indexOfSuplement = 1;
	private float zoomAnimationSmoothnes = 5f;
	private float shootingFOV = 30f;
	private float sniperFOV = 20f;
	private List<GameObject> statsPool = new List<GameObject>();
	private List<PlayerDataClass> playersToFind = new List<PlayerDataClass>();
	public Dictionary<string, InventoryItemHelper> invetoryGuns = new Dictionary<string, InventoryItemHelper>();
	private Dictionary<int, int> weaponKillsPerMatch = new Dictionary<int, int>();
	private List<GameObject> scoreboardDeathScreenPool = new List<GameObject>();
	private List<TextMeshProUGUI> allCoinsFromGame = new List<TextMeshProUGUI>();
	public List<SupplementHelper> allSupplementsDroppedEver = new List<SupplementHelper>();
	public List<Material> allMaterialForEggs = new List<Material>();
	private List<GameObject> damageDisplayPool = new List<GameObject>();

	#endregion

	#endregion

	#region Event

	/// <summary>
	/// Raised for deaths during campaign rounds; byPlayer: the player made the kill.
	/// </summary>
	public delegate void SomethingDiedCampaign(int id, bool byPlayer);
	public event SomethingDiedCampaign OnSomethingDied;

	public delegate void TimerEvent(float time);
	public event TimerEvent onTimerEvent;
	public delegate void IJustDied();
	public event IJustDied onJustDied;
	public delegate void GetTimeReceived(string time);
	public event GetTimeReceived onTimeReceived;
	public delegate void DataReceivedFromServer();
	public event DataReceivedFromServer onServerDataReceived;
	public delegate void ShootEnabled(bool enabled);
	public event ShootEnabled shootEnabled;

	public delegate void GameIsFinished(bool finished);
	public event GameIsFinished onGameIsFinished;

	public delegate void ShooterCreated();
	public event ShooterCreated shooterCreated;

	public delegate void HitEventHandler(int effectOnScreen);
	public event HitEventHandler HitEvent;

	public delegate void NewEnemyArived(Transform newPlayer);
	public event NewEnemyArived enemyArrived;

	public delegate void EnemyDisconnected(Transform player);
	public event EnemyDisconnected enemyDisconnected;

	public event InventoryDataLoaded onInventoryDataLoaded;

	public event TeamChanged onTeamChanged;

	#endregion
	/// <summary>
	/// Every assignment calls GameStopStart, even when the new value equals the current one.
	/// </summary>
	public bool IsGameFinished {
		get { return isGameFinished; }
		set { 
			isGameFinished = value;
			GameStopStart(isGameFinished);
		}
	}

	public int MaxHealth {
		get { return maxHealth; }
		set { maxHealth = value; }
	}

	/// <summary>
	/// The setter clamps at 0 but not at MaxHealth, and fades in the health vignette as health
	/// drops: alpha is 1 - health/MaxHealth, so 25 of 100 gives 0.75. At 0 the vignette is cleared
	/// instead. The float casts stop integer division from flooring the ratio to 0.
	/// </summary>
	public int Health {
		get { return myHealth; }
		set { 
			myHealth = Mathf.Max (0, value);

			var newColor = imgHealthVignette.color;

			if (myHealth > 0){
				newColor.a = (1f-(float)myHealth/ (float)MaxHealth * 1);
				imgHealthVignette.color = newColor;
			}else{
				newColor.a = (0);
				imgHealthVignette.color = newColor;
			}

			SetHealthSlider();
		}
	}

	/// <summary>
	/// Writes the field directly, so unlike the Health setter it leaves the vignette color as it
	/// is; only the slider is refreshed.
	/// </summary>
	public void SetMaxHealth(){
		myHealth = MaxHealth;
		SetHealthSlider();
	}

	public int Mana {
		get { return myMana; }
		// The value is clamped to the range 0 to maxMana.
		set { myMana = Mathf.Max(0, Mathf.Min(maxMana, value));}
	}

	/// <summary>
	/// Sets the field directly to maxMana and refreshes no UI.
	/// </summary>
	public void SetMaxMana(){
		myMana = maxMana;   
	}

	public int Experience {
		get { return myExperience; }
		// Experience has no upper limit; it never drops below 0.
		set { myExperience = Mathf.Max(0, value);}
	}

	/// <summary>
	/// Reads false while there is no character. Writes are dropped unless a shooter and a character
	/// both exist and the character's PlayerMotor is enabled.
	/// </summary>
	public bool Jump {
		get {
			if (character == null) return false;
			return character.Jump; 
		}
		set {if(shooter != null && character != null && character.PlayerMotor.enabled){character.Jump = value;} }
	}

	public Camera MainCamera { 
		get { return mainCamera; }
		set{ mainCamera = value;  }
	}

	public CameraAudio CameraAudio { 
		get { return cAudio; }
		set{ cAudio = value;  }
	}

	public GameObject Hud {
		get { return hud; } 
		set { hud = value; } 
	}

	/// <summary>
	/// Reading returns the whole label text. Writing appends the value and a line break rather than
	/// replacing the text, then moves the label back to anchoredPosition zero so the new text
	/// shows.
	/// </summary>
	public string MessageBox {
		get { return textLabel.text;}
		set { textLabel.text += value + " \n";
			textLabel.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		}
	}

	/// <summary>
	/// Turns a running seconds count into "HH:MM:SS". While timeReset is true every counter and
	/// string is zeroed first. The seconds string is zero-padded, so 7.4 shows as "07". Once the
	/// whole seconds reach 60, minGui goes up by one and secGui goes back to 0; at 60 minutes
	/// hourGui goes up and the minutes wrap to 0.
	/// </summary>
	public float TimeSpent { 
		get { return secGui; }
		set { 
			secGui = value;

			if(timeReset) 
			{   
				secGui = 0;
				seconds = "00";
				minGui = 0;
				minutes = "00";
				hourGui = 0;
				hours = "00";
			}

			int secInt = (int)secGui;

			if(secInt < 10){
				seconds = "0"+secInt;
			}else{
				seconds = secInt.ToString();
			}

			// Example: set to 60.2 with minGui at 9, so minGui becomes 10, minutes becomes "10"
			// and secGui restarts at 0.
			if(secInt >= 60){
				minGui++;

				if(minGui >= 60){
					hourGui++;
					if(hourGui < 10){
						hours = "0"+hourGui;
					}
					else{
						hours = hourGui.ToString();
					}

					minGui = 0;
				}

				if(minGui < 10){
					minutes = "0"+minGui;
				}
				else{
					minutes = minGui.ToString();
				}
				secGui = 0;
			}	

			// The counters advance in every mode, but the label text changes only in single
			// player.
			if(Constants.IS_SINGLE_PLAYER)
				lblTime.text =  hours+":"+ minutes+":"+seconds;
		}
	} 

	/// <summary>
	/// Keeps a seconds count and a whole-minute count without any text. Reaching 60 seconds adds
	/// one to min and sets sec back to 0, and while timeReset is true both are forced to 0.
	/// </summary>
	public float Timer { 
		get { return sec; }
		set { 
			sec = value; 

			if(timeReset) {sec = 0; min = 0;}

			int secInt = (int)sec;

			if(secInt >= 60){
				min++;
				sec = 0;
			}	
		}
	} 

	/// <summary>
	/// Reverses the list at index 5 of the data container's stepLists in place, then sets
	/// timeReset. From then on the TimeSpent and Timer setters zero their counters on each
	/// assignment, and the time label shows all zeros straight away.
	/// </summary>
	private void ResetTimer(){
		var puk = Helpers.DataCont.stepLists[5];
		puk.Reverse();

		timeReset = true;

		lblTime.text = "00:00:00";
	}

	/// <summary>
	/// Holds the player objects in a dictionary keyed by string.
	/// </summary>
	public Dictionary<string, GameObject> allPlayers = new Dictionary<string, GameObject>();
	private List<string> allRedPlayers = new List<string>();
	private List<string> allBluePlayers = new List<string>();
	private List<GameObject> enemies = new List<GameObject>();
	private List<RemainingTimer> tmpStartupTimers = new List<RemainingTimer>();

	/// <summary>
	/// The getter reads the stored "LoggedIn" preference on every call, with 1 meaning true, and
	/// overwrites the field with it. A value given to the setter therefore lasts only until the
	/// next read.
	/// </summary>
	public bool LoggedIn{
		get{
			if(PlayerPrefs.GetInt("LoggedIn") == 1){
				loggedIn = true;
			}
			else{
				loggedIn = false;
			}
			return loggedIn;
		}
		set{loggedIn=value;}
	}

	/// <summary>
	/// Backed by the "TimesDied" preference. Reads fall back to 0 when the key is missing, and each
	/// write is saved straight back to PlayerPrefs.
	/// </summary>
	public int TimesDied{
		get{
			if(PlayerPrefs.HasKey("TimesDied")){
				timesDied = PlayerPrefs.GetInt("TimesDied");
			}
			else{
				timesDied = 0;
			}
			return timesDied;
		}
		set{
			timesDied = value;
			PlayerPrefs.SetInt("TimesDied", value);
		}
	}

	#region TrophyMethods

	/// <summary>
	/// Each assignment also writes the count to the monsters-killed label, so that label must be
	/// assigned before the first set.
	/// </summary>
	public int TempMonsterKills{
		get{ return tempMonstersKilled; }
		set{
			tempMonstersKilled = value;
			lblMonstersKilled.text = tempMonstersKilled.ToString();
		}
	}

	public bool Day{
		get;
		set;
	}

	private List<Supplement> allSupplementsInGame = new List<Supplement>();

	#endregion

	#region Sunrise

	/// <summary>
	/// Each assignment starts the server's day/night cycle through serverCtrl with the new value.
	/// The field's default of true is set without that call.
	/// </summary>
	public bool Sunrise 
	{
		get{
			return sunrise;
		}
		set{
			sunrise = value;
			serverCtrl.StartCicleServer(value);
		}
	}

	private bool sunrise = true;

	private float deltaAssistRotation = 10f;
	public Vector3 destinationPath = Vector3.zero;
	#endregion

	#region Awake   
	/// <summary>
	/// In level-editor mode Init is skipped here; it is public, so it can be run later.
	/// </summary>
	void Awake()
	{
		Helpers.DataCont.GenerateIAPsInScene(false);
		InitPathDisplay();
		if (Constants.GAMEMODE != ModType.levelEditor) Init();
	}

	/// <summary>
	/// Order matters: coins, character data, UI references, kill info, damage display, quick-bar
	/// slots, loading image, spawn points, chat bubbles and score pools are set up before the code
	/// that uses them.
	/// </summary>
	public void Init()
	{
		FindAllCoins();
		// The shared character data is loaded from Resources only when it is still null, so an
		// earlier load is reused.
		if (Helpers.CharactersData == null)
		{
			Helpers.CharactersData = (Characters)Resources.Load("charactersData");
		}
		Initialize();
		SetKillInfos();
		SetupDamageDisplay();
		GetAllQuickBarSlots();
		SetLoadingPnlImageFromDataContainer();
		GetSpawnPositions();
		SetupChatBubbles();
		lblPNameDM = (GameObject)Resources.Load("UGUIPrefabs/dmScoreUGUI", typeof(GameObject));
		PoolScores();

		// Multiplayer needs a scene object named "SniperPos"; Find returns null when it is absent,
		// and reading its transform then throws.
		if (!Constants.IS_SINGLE_PLAYER) sniperPositions = GameObject.Find("SniperPos").transform;

		CheckIfItIsPC();

		skinMaterial = Resources.LoadAll("AvatarSkins", typeof(Material)).Cast<Material>().ToArray();
		if (hitedSkin == null)
		{
			hitedSkin = (Material)Resources.Load("AvatarHitedSkin/skinHited", typeof(Material));
		}

		if (visionSkin == null)
		{
			visionSkin = (Material)Resources.Load("AvatarVisionSkin/VisionSkin", typeof(Material));
		}

		if (predatorsEyesMaterial == null)
		{
			predatorsEyesMaterial = (Material)Resources.Load("AvatarVisionSkin/PredatorsEyes", typeof(Material));
		}

		playerName = PlayerPrefs.GetString("playerName");

		questChick = GameObject.Find("QuestPicoka").GetComponent<RawImage>();
		// In multiplayer the options panel and HUD start hidden and shooting is turned off through
		// Constants.CAN_SHOOT and ShootOver.
		if (!Constants.IS_SINGLE_PLAYER)
		{
			pnlOptions.SetActive(false);
			hud.SetActive(false);

			Constants.CAN_SHOOT = false;

			ShootOver();
		}

		// An empty parent object keeps the pooled bullet holes together in the hierarchy.
		GameObject bulletHoleHolderGO = new GameObject();
		bulletHoleHolderGO.name = "BulletHolePool";

		GameObject bulletHoleGO = (GameObject)Resources.Load("Weapons/BulletHole", typeof(GameObject));
		if (bulletHoleGO != null)
		{
			// Create the pool of bullet holes
			bulletHolePool = new GameObject[35];
			// Each bullet hole is created at the origin, made a child of the holder and
			// deactivated, ready to be reused.
			for (int i = 0; i < bulletHolePool.Length; i++)
			{
				GameObject tempBulletHole = (GameObject)Instantiate(bulletHoleGO, Vector3.zero, Quaternion.identity);
				tempBulletHole.transform.parent = bulletHoleHolderGO.transform;
				tempBulletHole.SetActive(false);
				bulletHolePool[i] = tempBulletHole;
			}
		}
		else
		{
			Debug.LogError("BULLET NE POSTOJI.....");
		}

		// Campaign forces single-player mode here, and this must happen before the check below so
		// that SetupSurvivalGame runs for campaign rounds. As in survival, every one is for himself:
		// the single-player hits and the bots' targets are handled in the deathmatch branches.
		if (Constants.GAMEMODE == ModType.campaign)
		{
			SetCampaigneData();
			Constants.IS_SINGLE_PLAYER = true;
			Constants.DEATHMACH = true;
		}

		if (Constants.IS_SINGLE_PLAYER) SetupSurvivalGame();

		// Picks the first SpinAround found in the scene; the result is null if there is none.
		sAround = FindObjectOfType(typeof(SpinAround)) as SpinAround;

		// Picks one chat name color for the session.
		colorChatName = getRandColor();

		// Only hunter mode loads the trophy timer label prefab and the trophy sprites.
		if (Constants.GAMEMODE == ModType.hunter)
		{
			trophyTimerLblPrefab = (GameObject)Resources.Load("Trophies/Prefabs/timerlbl", typeof(GameObject));
			LoadAllTrophySprites();
		}

		// Invoke finds FightSound by name half a second later, so renaming that method breaks the
		// call without a compile error.
		Invoke("FightSound", 0.5f);

		// A campaign round switches to the third-person camera when Constants.TPS_CAMERA is set.
		if (Constants.GAMEMODE == ModType.campaign)
		{
			if (Constants.TPS_CAMERA) TpsCamera();
		}
	}

	/// <summary>
	/// Reads the current node's settings from the data container by nodeIDCurrent. GameDuration is
	/// in minutes, so a duration of 5 gives a tdmTimer of 300 seconds. The method then adds a
	/// CampaignManager component to this object.
	/// </summary>
	private void SetCampaigneData()
	{
		var node = Helpers.DataCont.allCampaigne[Helpers.DataCont.nodeIDCurrent];
		tdmTimer = node.GameDuration * 60;
		gameObject.AddComponent<CampaignManager>();
	}
	#endregion
}
