/*
 * Main-menu controller for the game. Awake registers the first DfManager as the static instance,
 * then prepares in-app purchases, trophies, coin buttons, the shared GUI, the chest panel, a
 * one-time intro movie and the ad SDK. Start then builds pooled leaderboard rows, the achievement
 * and daily-quest singletons and the avatar models for the selected character. It also hides every
 * menu panel, sets up optional particles, signs in again with stored credentials and opens the
 * double-prize panel according to the ad settings. Most persistent choices are wrapped in
 * properties that read and write PlayerPrefs keys directly, so other code sees the stored value on
 * each get.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Xml.Serialization;
using TMPro;
using UnityEngine.UI;
using System.Linq;

public partial class DfManager : MonoBehaviour
{
    #region Shop Specific
    /// <summary>
    /// Looked up in Start with FindObjectOfType only when it is still unset, just before the stored
    /// credentials are used to sign in.
    /// </summary>
    private AutorizationController autorizationController;
    private Shop shop;
    #endregion
    /// <summary>
    /// Coin label texts collected from the main menu.
    /// </summary>
    List<TextMeshProUGUI> allCoinsFromMain = new List<TextMeshProUGUI>();
    /// <summary>
    /// Reusable leaderboard row objects; Start fills it with 10 instances of playerLeaderBoard
    /// under spnlLeaderboard.
    /// </summary>
    public List<GameObject> leaderboardPool = new List<GameObject>();

    #region DailyPriceObjects
    private Button dfbtnRightArrowTDM, dfbtnLeftArrowTDM, dfbtnLeftArrowProfile, dfbtnRightArrowProfile;
    private Transform mainpage;
    #endregion

    #region Shop
    /// <summary>
    /// Assigned in Start from the first SetGunsModule in the scene, before the default character's
    /// weapons may be passed to it.
    /// </summary>
    private SetGunsModule scrollerGuns;
    #endregion

    #region Vars
    int tableNumber;
    int gameModeNumber;

    /// <summary>
    /// When ticked in the inspector, Start wipes every PlayerPrefs key before any stored setting is
    /// read, so the whole menu starts from defaults.
    /// </summary>
    public bool DeleteAll;

    int daysPlayed, expiration, daysActivated;

    /// <summary>
    /// Starts at 1, the same default the EnableAds getter uses when the key is missing.
    /// </summary>
    private int enableAds = 1;


    #endregion
    #region ADS

    [HideInInspector]
    public Button btnBuyAdsControl;

    #endregion

    int characterId = 0;
    int numSkin = 0;
    /// <summary>
    /// Starts at 1, the same default the EnableAds getter uses when the key is missing.
    /// </summary>
    int skinPosition = 0;

    /// <summary>
    /// Placeholder of length 3; Start replaces it with every Material under the AvatarSkins
    /// resources folder, so its real length depends on that folder.
    /// </summary>
    [HideInInspector]
    public Material[] skinMaterial = new Material[3];

    [HideInInspector]
    public SkinnedMeshRenderer[] avatarMeshes;

    /// <summary>
    /// Default limits, 7 enemies and 6 players.
    /// </summary>
    int maxEnemies = 7;
    int maxPlayers = 6;


    #region RoomsVars
    private string playerName = string.Empty;
    private string password = string.Empty;
    private HostData roomHostData; 
    #endregion
    #region GameNotificationVars
    private GameObject pnlGlobalNotification;
    private TextMeshProUGUI lblGNotificationText; 
    #endregion

    #region DailyRewardsVars

    private GameObject pnlRewards;

    private ScrollRectSnap RewardsScroller;

    /// <summary>
    /// Backing field for RewardsSelectedIndex; writing the field directly does not update the
    /// scroller.
    /// </summary>
    private int rewardsSelectedIndex;

    public int RewardsSelectedIndex
    {
        get { return rewardsSelectedIndex; }
        // Each assignment is mirrored into the scroller's currentSelectedIndex, so RewardsScroller
        // must be assigned before the setter is used.
        set
        {
            rewardsSelectedIndex = value;
            RewardsScroller.currentSelectedIndex = rewardsSelectedIndex;
        }
    }


    private int consecutiveDays;

    private bool hadResponse;
    #endregion
    #region GUIVars
    private GameObject pnlGlobalRooms;
    private GameObject pnlLocalRooms;
    private GameObject pnlAvatar;
    private GameObject pnlMain;
    private GameObject pnlGameModes;

    private AvatarLoader avatarLoader;
    private GameObject pnlMultiplayer;
    private GameObject pnlSelectTeam;
    private GameObject pnlOptions;
    public GameObject pnlShop;
    private GameObject pnlCoins;
    private GridChildrenScaler pnlCoinsScroller;
    private GameObject pnlSurvival;
    #endregion

    #region RateUs Pannel
    private GameObject pnlRateUs;
    private Button btnRate;
    private Button btnRateLater;
    private Button btnRateNever;
    private TextMeshProUGUI txtRateText;
    private BGTween twnRateContainerIn;
    private BGTween twnRateContainerOut;

    #endregion
    #region chest prize
    private GameObject pnlChestPrize;
    private GameObject pnlChest;
    #endregion
    public Button btnThermalUGUI;
    public Button btnNightVisionUGUI;

    private Button btnEarnMoney;

    private GameObject btnSurvival;
    private GameObject btnLevelEditor;

    #region AchievementsVars
    private GameObject pnlAchivements;
    private Transform spnlAchivements;

    [HideInInspector]
    public GameObject AchivementPrefab;

    [HideInInspector]
    public GameObject AchiCategoryBtnPrefab;
    private int achivementPoints;
    private TextMeshProUGUI lblCurrentRank;
    private TextMeshProUGUI lblFutureRank;
    private Image sprtRankAchivements;
    GameObject btnWeaponsAch;
    GameObject btnMapsAch;
    GameObject btnExplorationAch;
    GameObject btnKills;
    GameObject btnOther;
    #endregion



    TMP_InputField maxEnemiesTexBox;
    private int clickCounter;


    public string storeLink;

    #region SFX
    [HideInInspector]
    public CameraAudioMainMenu cm;
    #endregion
    #region Exit Buttons
    private Button btnBackAvatarFromCoins;
    private Button btnBackMainFromCoins;
    private Button btnBackShopFromCoins;
    private Button btnBackMultiplayerFromCoins;
    private Button btnBackSurvivalFromCoins;
    #endregion
    #region Other GUI buttons
    private Characters charContainer;
    private Button btnMultiplayer;
    private Button btnAvatar;
    private Button btnOptions;
    private Button btnShop;
    private Button btnLeaderboard;
    private Button btnPlayHunter;
    private Transform spnlNeutralTeam;
    private Transform spnlRedTeam;
    private Transform spnlBlueTeam;
    TMP_InputField maxPlayersTexBox;
    private Button btnCreateGameGlobal;
    private Button btnCreateGameLocal;
    GameObject player;
    #endregion


    #region Avatar GUI
    private Transform avatarPosition;
    private GameObject avatar;
    private List<GameObject> avatars;

    CharacterData characterData;
    #endregion

    #region Profile GUI
    private Button btnBackProfile;
    private TextMeshProUGUI lblrankValue;
    private TextMeshProUGUI lblkillsEnemiesValue;
    private TextMeshProUGUI lblkillsPlayersValue;
    private TextMeshProUGUI lblYourRank;
    private Image sprtRank;

    #endregion
    #region Leaderboard GUI Vars
    public GameObject pnlLeaderBoard;
    public Transform spnlLeaderboard;
    public GameObject playerLeaderBoard;

    #endregion
    #region Campaign Vars

    private GameObject pnlCampaign;
    Slate.BezierPath[] splinePaths;
    private GameObject splineCikica;
    Image fogMask;



    private Toggle cbxDeathmatch;
    private Toggle cbxPublic;
    private Toggle cbxPrivate;

    int teamDeath;

    #endregion

    #region Coverflow GUI Vars
    private Transform coverflowGameModes;
    private Transform coverflowMaps;
    private Transform coverflowMapsSurvival;
    #endregion

    #region ProfileVars
    private TMP_InputField txtNick;
    private TMP_InputField txtPassword;
    private TMP_InputField txtEmail;
    int loggedIn;
    private Toggle cbxLogin;
    private TextMeshProUGUI lblEmail;
    private TextMeshProUGUI lblPassword;
    private TextMeshProUGUI lblWarningAvatar;
    #endregion

    #region MultiplayerVars
    private Transform scrollPanelGlobal;
    private Transform scrollPanelLocal;
    private GameObject roomItemPrefab;
    private GameObject lblPN;
    private TMP_InputField playerNameTextBox;
    private TMP_InputField passwordTextBox;
    #endregion
    #region game items
    private TextMeshProUGUI nameOfTheSkin;
    #endregion
    #region OurGamesVars

    private GameObject pnlOurGames;
    private Button btnBackFromOurGames;

    private GameObject pnlGamePreview;

    private Button btnGoToLink;
    private Image imgGameIcon;
    private TextMeshProUGUI lblOurGameTitle;
    private TextMeshProUGUI lblOurGameDescription;
    private Button btnOurGames;
    private Button btnBackToOurGames;
    #endregion

    #region AchievementsVars
    Achivements achivements;
    List<GameObject> achivementsPool = new List<GameObject>();
    #endregion

    #region SplashvARS

    public RawImage splash;
    private SplashScreen splashScreen;

    #endregion
    #region StartNewGameStuff

    #endregion
    /// <summary>
    /// Serializable so Unity can show and save the point in the inspector.
    /// </summary>
    [System.Serializable]
    public class CheckPoint
    {
        public Vector3 point;
    }

    #region ForGameName
    public Image imgGameName;
    #endregion
    #region TrophyRoom
    private GameObject btnTrophyRoom;
    private Button btnBackTrophyRoom;
    private GameObject pnlTrophyRoom;
    private TextMeshProUGUI txtTrophyRoomInfo;
    private GameObject pnlTrophyDetails;
    private RawImage imgTrophyDetails;
    private TextMeshProUGUI m_nameTrophyDetails;
    private TextMeshProUGUI descTrophyDetails;
    private Button btnBackFromTrophyInfo;

    /// <summary>
    /// Trophy lookup table with int keys and int values.
    /// </summary>
    private Dictionary<int, int> trophy = new Dictionary<int, int>();
    private List<Transform> placeForTrophy = new List<Transform>();
    /// <summary>
    /// Starts empty, not null, so it can be iterated before it is filled.
    /// </summary>
    CharacterData[] charse = new CharacterData[0];
    Sprite[] trophySprites;

    private GameObject trophyPrefab;
    private Transform trophyRoomParent;
    List<GameObject> trophyRoomPool = new List<GameObject>();
    #endregion
    #region Opne chest before time

    private Transform pnlOpenChestBeforeTimer;
    private Button btnYesOpenBeforeTime;
    private Button btnNoOpenBeforeTime;
    private TextMeshProUGUI txtOpenBeforeTime;

    /// <summary>
    /// Raised to listeners subscribed from outside; only the declaration is here.
    /// </summary>
    public event GetTimeReceived onTimeReceived;
    #endregion

    #region MasterNotification

    private Button btnMasterNotifications;
    private TextMeshProUGUI txtNotificationsUnread;
    private GameObject pnlBtnMasterNotificationsContainer;
    private GameObject pnlMasterNotifications;
    private BGTween twnPnlSideBarNotificationsSlideIn;
    private BGTween twnPnlSideBarNotificationsSlideOut;
    private BGTween twnPnlContentNotificationSlideIn;
    private BGTween twnPnlContentNotificationSlideOut;
    private Button btnCloseMasterNotifications;
    private GameObject btnPrefabMasterNotification;
    private Transform parentMasterNotificationsSidebar;

    private RawImage imgMasterNotification;

    private TextMeshProUGUI txtMasterNotificationTitle;
    private TextMeshProUGUI txtMasterNotificationDescription;

    private Button btnMasterNotificationLink;

    private GameObject pnlMasterNotificationPopups;
    private BGTween twnMasterNotificationPopupsContentScaleIn;
    private BGTween twnMasterNotificationPopupsContentSlideOut;
    private Button btnCloseMasterNotificationPopup;
    private TextMeshProUGUI txtMasterNotificationPopupTitle;
    private TextMeshProUGUI txtMasterNotificationPopupDescription;
    private RawImage imgMasterNotificationPopupIcon;
    private Button btnPopupNotificationLink;
    /// <summary>
    /// Popup notifications waiting to be shown.
    /// </summary>
    private List<MasterNotification> allPopupNotifications;
    #endregion

    #region Facebook
    private Button btnFacebook;
    #endregion


    private GameObject pnlScrollerGuns;
    private GameObject backgroundFront;
    public bool useParticleInMain = false;
    private GameObject pnlParticles;

    private string goToPanel;

    public int adsTriggerCount;

    private bool canMoveMaps;
    private bool canMoveWeapons;
    private bool canMoveMapsSP;

    private Button btnRestoreTransactions;

    private SetGunsModule aGuns;

    private GameObject pnlDoublePrice;

    private DragRotator dragRotator;
    /// <summary>
    /// Set in Awake to the first DfManager that wakes; later instances leave it unchanged.
    /// </summary>
    public static DfManager instance;


    #region VideoReward

    private Button btnVideoReward;

    //Cars Game
    private Button btnCarsGame;
    //Hunter 
    private Button btnHunterGame;


    private Transform pnlVideoRewardLockedCars;
    private Button btnVideoRewardLockedCars;
    private Button payForCarsGame;

    private Button btnPlayCarsGame;

    /// <summary>
    /// Free plays granted before the Cars game is locked, 3 by default.
    /// </summary>
    public int freeTimesForPlayCarsGame = 3;

    private bool canPlayCarsGame;
    private int watchVideoCounterCars;




    private float videoTimeForCars;

    private IEnumerator watchVideoRewardCoroutine;

    private float videoTimeForHunter;




    private Transform pnlVideoRewardLockedHunter;
    private Button btnVideoRewardLockedHunter;
    private Button payForHunterGame;

    private Button btnPlayHunterGame;

    public int freeTimesForPlayHunterGame = 3;
    private bool canPlayHunterGame;
    private int watchVideoCounterHunter;
    /// <summary>
    /// -1 marks a count that has not been loaded yet for either game.
    /// </summary>
    public int timesPlayedCarsGame = -1;
    public int timesPlayedHunterGame = -1;



    #endregion

    #region RotatorWithVideoStuff
    /// <summary>
    /// Invoked by the ClickCounter setter; Start subscribes ShowAds here when annoying ads are on
    /// and ads were not removed.
    /// </summary>
    private event ClickCounterChanged onClickCounterChanged;


    private bool canWatchVideoCars;
    private bool canWatchVideoHunter;

    private TextMeshProUGUI lblCarsTimer;
    private TextMeshProUGUI lblHunterTimer;
    #endregion

    //Achievement display
    private Slider pnlAchievementDisplay;
    private TextMeshProUGUI txtAchievementDisplayName;
    private TextMeshProUGUI txtAchievementDisplayDescription;
    private RawImage imgAchievementDisplay;
    private TextMeshProUGUI txtAchievementDisplayPoints;





    /// <summary>
    /// Gift limit of 2, with nowGift as the current gift.
    /// </summary>
    int maxGifts = 2;
    private int nowGift;
    private GunCard prizeCard;

    #region LoadSceneAsynch

    #endregion
    #region LeaderboardAchievements

    #endregion

    /// <summary>
    /// Empty; Unity creates this component itself, and the real setup is done in Awake and Start.
    /// </summary>
    public DfManager()
    {

    }
    #region Helpers
    private int ClickCounter
    {
        // With annoying ads on, every read refreshes from the ClickCounter key (default 0);
        // otherwise it returns the in-memory field, which the setter then never changes.
        get
        {
            if (Helpers.DataCont.useAnnoyingAds)
            {
                clickCounter = PlayerPrefs.GetInt("ClickCounter", 0);
            }
            return clickCounter;
        }
        // Ignored entirely when annoying ads are off. Otherwise it stores the value, persists it
        // and raises onClickCounterChanged, which lets ShowAds react to each click count.
        set
        {
            if (Helpers.DataCont.useAnnoyingAds)
            {
                clickCounter = value;
                PlayerPrefs.SetInt("ClickCounter", value);
                if (onClickCounterChanged != null)
                {
                    onClickCounterChanged();
                }
            }
        }

    }
    #endregion

    /// <summary>
    /// On quit it starts GetTimeDate with false and clears the stored video-reward prefs.
    /// </summary>
    void OnApplicationQuit()
    {
        StartCoroutine(GetTimeDate(false));
        DeletePlayerPrefsForVideoReward();
    }

    #region AvatarDataSaving
    /// <summary>
    /// The setter takes a position in the available-character list. With MORE_CHARACTERS it saves
    /// the character ID found at that position; otherwise it saves the position itself. In both
    /// cases it then calls SetSkin. The getter returns characterId, which this setter does not
    /// change.
    /// </summary>
    public int Skin
    {
        get
        {
            return characterId;
        }
        set
        {
            numSkin = value;
            if (Constants.MORE_CHARACTERS)
            {
                // Indexes allCharactersAvailable directly, so the value must be a valid position
                // in that list.
                characterData = charContainer.allCharactersAvailable[numSkin];
                PlayerPrefs.SetInt("AvatarSkin", charContainer.GetCharacterForPositionInAvailableList(numSkin));
                SetSkin();
            }
            else
            {
                PlayerPrefs.SetInt("AvatarSkin", numSkin);
                SetSkin();
            }
        }
    }


    /// <summary>
    /// Any value other than 1 is stored as 0, and each get reloads from PlayerPrefs (default 0).
    /// Example: setting 2 stores 0, so the next get returns 0.
    /// </summary>
    public int LoggedIn
    {
        get
        {
            loggedIn = PlayerPrefs.GetInt("LoggedIn", 0);
            return loggedIn;
        }
        set
        {
            loggedIn = value;
            if (loggedIn == 1)
            {
                PlayerPrefs.SetInt("LoggedIn", 1);
            }
            else
            {
                PlayerPrefs.SetInt("LoggedIn", 0);
            }
        }
    }
    /// <summary>
    /// Each get reloads from the EnableAds key with default 1, so ads count as enabled until 0 is
    /// stored; any value other than 1 is stored as 0.
    /// </summary>
    public int EnableAds
    {
        get
        {
            enableAds = PlayerPrefs.GetInt("EnableAds", 1);
            return enableAds;
        }
        set
        {
            enableAds = value;
            if (enableAds == 1)
            {
                PlayerPrefs.SetInt("EnableAds", 1);
            }
            else
            {
                PlayerPrefs.SetInt("EnableAds", 0);
            }
        }
    }

    /// <summary>
    /// Missing key reads as 1. Any non-zero value is stored as 1, so setting 5 persists 1 although
    /// the field keeps 5 until the next get.
    /// </summary>
    public int TeamDeath
    {
        get
        {
            teamDeath = PlayerPrefs.GetInt("TeamDeath", 1);
            return teamDeath;
        }
        set
        {
            teamDeath = value;
            if (teamDeath == 0)
            {
                PlayerPrefs.SetInt("TeamDeath", 0);
            }
            else
            {
                PlayerPrefs.SetInt("TeamDeath", 1);
            }
        }
    }

    /// <summary>
    /// The getter asks the Achivements singleton for the live total, so the singleton must exist
    /// first. The setter writes the AchivementPoints key, which this getter never reads.
    /// </summary>
    public int AchivementPoints
    {
        get
        {
            achivementPoints = Achivements.singleton.GetTotalAchivementPoints();
            return achivementPoints;
        }
        set
        {
            achivementPoints = value;
            PlayerPrefs.SetInt("AchivementPoints", value);
        }
    }
    #endregion

    public void CallFromtimer(object vcl)
    {
        Debug.LogError("CallFromtimer jeee" + vcl.ToString());
    }


    /// <summary>
    /// Steps run in a fixed order: the instance is claimed, IAP objects are generated and then
    /// trophy and GUI setup follow. pnlChest is dereferenced after Initialize and SetupHnSGUI, so
    /// it must be assigned by then.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        Helpers.DataCont.GenerateIAPsInScene(true);

        SetTrophiesFromMonsterList();

        TurnOffAllCoinButtons();

        Initialize();

        SetupHnSGUI();

        // The chest panel is shown only when the data container enables chests.
        if (!Helpers.DataCont.useChest)
        {
            pnlChest.SetActive(false);
            Debug.Log("chest treba da je iskljucen");
        }
        else
        {
            pnlChest.SetActive(true);
            Debug.Log("chest treba da je ukljucen");
        }

        // The flag is set after playback, so later loads of this scene in the same run skip the
        // intro movie.
        if (!Constants.SPLASH_VIDEO_PLAYED)
        {
            Handheld.PlayFullScreenMovie("LightsaberIntro.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
            Constants.SPLASH_VIDEO_PLAYED = true;
        }

        // The ad SDK starts when either normal or annoying ads are enabled, using the key from
        // Constants.
        if (Helpers.DataCont.useAds || Helpers.DataCont.useAnnoyingAds)
        {
            Heyzap.HeyzapAds.Start(Constants.HEYZAP_KEY, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        }

    }


    // Use this for initialization
    void Start()
    {
        // Pre-creates 10 leaderboard rows under spnlLeaderboard into leaderboardPool.
        Helpers.Pool(playerLeaderBoard, spnlLeaderboard.transform, ref leaderboardPool, 10);

        // Forces multisampling off whenever any level is set.
        if (UnityEngine.QualitySettings.antiAliasing > 0)
        {
            UnityEngine.QualitySettings.antiAliasing = 0;
        }

        // Starts the splash camera before any PlayerPrefs are possibly cleared.
        splashScreen.StartVRCamera();

        // The wipe happens before playerName, AvatarSkin and the other keys are read, so
        // everything below sees defaults.
        if (DeleteAll)
        {
            PlayerPrefs.DeleteAll();
        }
        // Falls back to the charactersData resource when no container was assigned.
        if (charContainer == null)
        {
            charContainer = (Characters)Resources.Load("charactersData");
        }

        Helpers.DataCont.LoadMapData();

        scrollerGuns = FindObjectOfType(typeof(SetGunsModule)) as SetGunsModule;

        #region AchivementsAWAKE

        // Creates and wakes the achievements singleton only if no earlier scene did. Its GUI
        // listeners are then reset before DisplayAchievement is subscribed.
        if (Achivements.singleton == null)
        {
            Achivements.singleton = new Achivements();
            Achivements.singleton.Awake();
        }
        Achivements.singleton.ResetAllGUIEventListeners();

        Achivements.singleton.onAchievementGranted += DisplayAchievement;
        #endregion

        // The quest manager and its reward handler are set up only on the first creation, so
        // returning to this scene does not subscribe the handler again.
        if (DailyQuestsManager.singleton == null)
        {
            DailyQuestsManager.singleton = new DailyQuestsManager();
            DailyQuestsManager.singleton.Initialize((Characters)Resources.Load("charactersData"));
            // A completed quest pays its reward through the shop of whichever scene is running.
            DailyQuestsManager.singleton.onQuestCompleted += quest => FindObjectOfType<Shop>().AddCrystals(quest.GetRewardValue());
        }
        // Must come after the Achivements singleton exists, because the AchivementPoints getter
        // queries it.
        SetRankProgressAchievements(AchivementPoints);


        cm = FindObjectOfType(typeof(CameraAudioMainMenu)) as CameraAudioMainMenu;

        playerName = PlayerPrefs.GetString("playerName");
        // Both coroutines are started by name, so they can be stopped by the same names.
        StartCoroutine("CheckDailyPrice");
        StartCoroutine("CheckDaysPlayed");


        skinMaterial = Resources.LoadAll("AvatarSkins", typeof(Material)).Cast<Material>().ToArray();

        // With MORE_CHARACTERS, AvatarSkin holds a character ID; otherwise it holds a position
        // index, matching what the Skin setter writes.
        if (Constants.MORE_CHARACTERS)
        {
            // generisi avatare iz liste svih dostupnih karaktera
            avatars = new List<GameObject>();

            // One hidden model is instantiated per available character, parented to
            // avatarPosition, so the list index equals the position in allCharactersAvailable.
            foreach (CharacterData c in charContainer.allCharactersAvailable)
            {
                GameObject cow = (GameObject)Instantiate(Resources.Load("Characters/" + c.PrefabPath, typeof(GameObject)), avatarPosition.position, avatarPosition.rotation);
                cow.transform.parent = avatarPosition;
                cow.transform.localScale = Vector3.one;
                // On a 480x320 screen each model is halved in scale and its parent is raised by
                // 0.15 units.
                if (Screen.width == 480 && Screen.height == 320)
                {
                    cow.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    cow.transform.parent.position = new Vector3(cow.transform.parent.position.x, cow.transform.parent.position.y + 0.15f, cow.transform.parent.position.z);
                }
                cow.SetActive(false);
                avatars.Add(cow);
            }
            // A stored ID is reused. Otherwise the first character becomes the default, its ID is
            // saved and its weapons are loaded into the gun scroller.
            if (PlayerPrefs.HasKey("AvatarSkin"))
            {
                characterId = PlayerPrefs.GetInt("AvatarSkin");
            }
            else
            {
                // postavi podrazumevani
                characterData = charContainer.GetFirstCharacter();
                characterId = characterData.ID;
                numSkin = 0;
                PlayerPrefs.SetInt("AvatarSkin", characterId);
                scrollerGuns.RegenerateData(characterData.weapons);
            }
            // Turns the ID back into a list position. Example: if the stored ID sits third in the
            // available list, numSkin becomes 2 and avatars[2] is shown.
            numSkin = charContainer.GetPositionInAvailableForId(characterId);
            avatar = avatars[numSkin];

            // The mesh array comes from the AvatarCustomSkin on the chosen model, so every
            // character prefab needs that component.
            avatarMeshes = avatar.GetComponent<AvatarCustomSkin>().avatarMesh;
        }
        else
        {
            // Only the first character's model is built here, so avatar is always avatars[0] while
            // numSkin keeps the stored index.
            avatars = new List<GameObject>();
            characterData = charContainer.GetFirstCharacter();

            GameObject cow = (GameObject)Instantiate(Resources.Load("Characters/" + characterData.PrefabPath, typeof(GameObject)), avatarPosition.position, avatarPosition.rotation);
            cow.transform.parent = avatarPosition;
            cow.transform.localScale = Vector3.one;
            if (Screen.width == 480 && Screen.height == 320)
            {
                cow.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                cow.transform.parent.position = new Vector3(cow.transform.parent.position.x, cow.transform.parent.position.y + 0.15f, cow.transform.parent.position.z);
            }
            cow.SetActive(false);
            avatars.Add(cow);
            // In this mode the saved value is an index, and 0 is written as the default.
            if (PlayerPrefs.HasKey("AvatarSkin"))
            {
                numSkin = PlayerPrefs.GetInt("AvatarSkin");
            }
            else
            {
                // postavi podrazumevani
                characterData = charContainer.GetFirstCharacter();
                characterId = characterData.ID;
                numSkin = 0;
                PlayerPrefs.SetInt("AvatarSkin", numSkin);
            }
            avatar = avatars[0];
            avatarMeshes = avatar.GetComponent<AvatarCustomSkin>().avatarMesh;
        }


        // Menu wiring, login state, item scaling, map locks and play time are set up only after
        // the avatar fields exist.
        MenuInteractive();


        IsLoggedIn();



        RescaleOurGamesItems();
        RemoveAllLocksForMaps();

        SetPlayerTimePlayed();


        #region showhidepanels

        // Starts the menu with every secondary panel hidden.
        pnlCoins.SetActive(false);
        pnlLeaderBoard.SetActive(false);

        // The campaign panel is touched only when a campaign mode exists, since it is not needed
        // otherwise.
        if(Helpers.DataCont.HasSomeGameMode(ModType.campaign))
            pnlCampaign.SetActive(false);

        pnlShop.SetActive(false);
        pnlLocalRooms.SetActive(false);
        pnlGameModes.SetActive(false);
        pnlMultiplayer.SetActive(false);
        pnlOptions.SetActive(false);
        pnlSelectTeam.SetActive(false);
        pnlGlobalRooms.SetActive(false);
        pnlAvatar.SetActive(false);
        pnlGlobalNotification.SetActive(false);
        pnlSurvival.SetActive(false);
        pnlAchivements.SetActive(false);
        pnlOurGames.SetActive(false);
        pnlGamePreview.SetActive(false);
        pnlRewards.SetActive(false);
        pnlTrophyRoom.SetActive(false);
        pnlTrophyDetails.SetActive(false);

        // The survival button starts hidden.
        btnSurvival.SetActive(false);

        // Unread master-notification counts are refreshed only when the feature is enabled.
        if (Helpers.DataCont.useMasterNotifications)
        {
            SetUnreadMasterNotifications();
        }

        #endregion

        // Particles are built only when both the flag and a prefab path are set; a missing path
        // only logs an error.
        if (Helpers.DataCont.gameType.useParticleInMain)
        {
            if (!string.IsNullOrEmpty(Helpers.DataCont.gameType.ParticlePrefabPath))
            {
                MakeParticles();
            }
            else
            {
                Debug.LogError("Particle prefab path is missing!!!");
            }
        }

        // The child found by that name under mainpage is shown only when animated textures are
        // used.
        if (Helpers.DataCont.gameType.UseAnimatedTexture)
        {
            mainpage.Find("animZraci").gameObject.SetActive(true);
        }
        else
        {
            mainpage.Find("animZraci").gameObject.SetActive(false);
        }

        if (Helpers.DataCont.gameType.UseGuiParticle)
            SetupGUIParticles();

        // Without a ParticlesFor2D object in the scene, the render-texture children on both chest
        // buttons are disabled.
        GameObject particlesFor2D = GameObject.Find("ParticlesFor2D");
        if (particlesFor2D == null)
        {
            pnlChest.transform.Find("btnLeftChest").transform.FindChild("GuiParticlesRenderTexture").gameObject.SetActive(false);
            pnlChest.transform.Find("btnRightChest").transform.FindChild("GuiParticlesRenderTexture").gameObject.SetActive(false);
        }

        // Auto sign-in runs only when name, email and password are all stored as non-empty
        // strings.
        if (PlayerPrefs.GetString("playerName") != string.Empty && PlayerPrefs.GetString("PlayerEmail") != string.Empty && PlayerPrefs.GetString("PlayerPassword") != string.Empty)
        {
            //Autologin
            if (!autorizationController)
            {
                autorizationController = UnityEngine.Object.FindObjectOfType<AutorizationController>();
            }
            // Reuses the stored email and password, passing true as the third argument.
            autorizationController.SignIn(PlayerPrefs.GetString("PlayerEmail"), PlayerPrefs.GetString("PlayerPassword"), true);
        }
        // Ad settings are checked before the reward panel is opened below.
        CheckAds();

        // The double-prize panel is opened in every path except videoReward.Point and unknown
        // values, which leave it untouched.
        if (Helpers.DataCont.useAds)
        {
            switch (Helpers.DataCont.videoRewardType)
            {
                case videoReward.Coins:
                    //ako ima stari iznos za double potencijalni coin prize onda aktiviraj db price
                    if (PlayerPrefs.HasKey("CollectedCoins"))
                    {
                        // A stored CollectedCoins value is offered again as the prize; without it
                        // the panel opens inactive with 5.
                        int currentPrize = PlayerPrefs.GetInt("CollectedCoins");
                        OpenDoublePricePanel(true, currentPrize);
                    }
                    else
                    {
                        OpenDoublePricePanel(false, 5);

                    }
                    break;
                // The panel is active only when GunWithMostKills holds a non-empty name, with 5 in
                // both cases.
                case videoReward.Exp:
                    if (!string.IsNullOrEmpty(PlayerPrefs.GetString("GunWithMostKills")))
                    {
                        OpenDoublePricePanel(true, 5);
                    }
                    else
                    {
                        OpenDoublePricePanel(false, 5);
                    }
                    break;
                case videoReward.None:
                    OpenDoublePricePanel(false, 5);
                    break;
                case videoReward.Point:
                    
                    break;
                default:
                    break;
            }
        }
        else
        {
            // With ads off, the panel always opens inactive with 5.
            OpenDoublePricePanel(false, 5);
        }

        if (Helpers.DataCont.useAnnoyingAds)
        {
            // The int overload excludes the maximum, so minVal 3 and maxVal 6 give 3, 4 or 5.
            adsTriggerCount = UnityEngine.Random.Range(Helpers.DataCont.minVal, Helpers.DataCont.maxVal);
            // ShowAds is subscribed only when RemoveAds is not 1; after that it fires on each
            // ClickCounter change.
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                onClickCounterChanged += ShowAds;
            }
        }

        

    }
}
