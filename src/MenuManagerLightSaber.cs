/*
 * Runs a 3D main menu. Awake calls Initialize, which finds every panel by its hierarchy path,
 * wires button listeners, builds pooled lists for maps, characters, achievements, the leaderboard,
 * weapon skins and in-app offers, and restores the name, rank and character from PlayerPrefs. To
 * change panels, a method sets currentTransition and invokes TransitionToPanel 0.3 s later. That
 * plays a camera clip, points the shared back button at the reverse transition and schedules the
 * target panel's scale-and-fade coroutine. Gun, skin and map purchases spend shop.Crystals and
 * sync through AutorizationController. Server time drives a timed supply chest that pays out three
 * prizes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Networking;
using MiniJSON;
using System.Xml;
using System.Collections;
using System.Linq;
using Prime31;

public class MenuManagerLightSaber : MonoBehaviour
{
    /// <summary>
    /// Preview replacements for weapon materials. GetWeaponMaterialByName matches an instantiated
    /// material named X to an entry named X + "_preview". A material with no match keeps its
    /// original.
    /// </summary>
    public Material[] weaponPreviewMaterial;
    /// <summary>
    /// Each value is one case in TransitionToPanel. Every forward case sets up the back button to
    /// trigger its reverse value, so the two members of a pair must stay in step.
    /// </summary>
    private enum PanelTransition
    {
        MainToWeapons, WeaponsToPreview, PreviewToWeapons, WeaponsToMain,
        MainToSettings, SettingsToMain,
        MainToProfile, ProfileToMain,
        MainToMapSelection, MapSelectionToMain,
        ProfileToCharacterSelection, CharacterSelectionToProfile,
        ProfileToTopTen, TopTenToProfile,
        ProfileToAchievements, AchievementsToProfile
    }
    /// <summary>
    /// Keys of allNavBars. SwitchNavBar activates only the bar whose key equals barToActivateOnShow
    /// and deactivates the others.
    /// </summary>
    private enum AllNavigationPanels
    {
        Main, BackOnly, BackAndBattle,
    }
    /// <summary>
    /// Labels for the achievement category buttons. SelectAchievementsByCategory compares button
    /// text with ToString() of these values, so the label shown is the enum name. Exploration has a
    /// case in SetupAchievements, but no button is built for it.
    /// </summary>
    private enum AchievementCategory
    {
        Weapons, Maps, Exploration, Kills, Other
    }

    /// <summary>
    /// Only its colour is set in this class: green when at least one filter word loaded from
    /// languageFilter, red when none did.
    /// </summary>
    private TextMeshProUGUI FPS;
    private RankManager rankManager;
    public CameraAudioMainMenu cm;

    //refereces that need initialization...
    //PlayerModelContainer
    private Transform playerModelContainer;

    //Guns
    private SetGunsModuleLightsaber guns;
    /// <summary>
    /// Set by SelectGunPreview. SetGunStats, the buy, upgrade, boost and skin handlers all read it
    /// and expect it to hold the gun shown in the preview.
    /// </summary>
    private GunLightsaber currentlySelectedGun;

    //World Canvas references
    private Transform worldCanvas;

    private Transform OverlayCanvas;
    private Transform weaponStackContainer;

    //pnlSelectedWeapon
    private Transform weaponModelContainer;

    //pnlWeaponStats
    private GameObject pnlWeaponStats;

    private CanvasGroup pnlWeaponProperties;

    //pnlWeaponSelection
    private GameObject pnlWeaponSelection;

    private CanvasGroup pnlArmory;

    //pnlSettings
    private GameObject pnlSettings;

    private CanvasGroup settingsStats;

    //pnlProfile
    private GameObject pnlProfile;

    private CanvasGroup profileStats;//meny animation now uses this

    //weapon stats
    private Slider sldPrecision, sldFirepower, sldFireRate;

    private Slider sldGunExperience;

    private TextMeshProUGUI txtGunExperienceDisplay, txtGunExperienceRange;

    private TextMeshProUGUI txtGunLevel;
    private TextMeshProUGUI txtGunName;

    private Button btnBoost24, btnBoost48, btnLevelUp;
    private TextMeshProUGUI boostText;
    //Overlay canvas GUI references
    private Button btnBack;

    //Always Visible
    private Transform pnlAlwaysVisible;

    private TextMeshProUGUI txtPlayerLevel;
    private TextMeshProUGUI txtPlayerNameOverlay;
    private Slider sldPlayerExperienceOverlay;

    //Bottom progress bar
    private Slider sldBottomExperienceOverlay;

    private Button btnOpenSupply;
    private TextMeshProUGUI txtNextSupply;

    //pnlCoins
    private Transform pnlCoinsGlobal;

    private TextMeshProUGUI txtCurrency1;
    /// <summary>
    /// Becomes true when SupplyCounter finishes or a saved delivery is already due. WeaponsToMain
    /// and ProfileToMain show the open-supply button again only when it is true.
    /// </summary>
    private bool chestReadyToOpen = false;
    private Image imgCurrency1;
    private Image imgCurrency2;
    private TextMeshProUGUI txtCurrency2;

    private Button btnBuyCurrencies;
    private TextMeshProUGUI txtNextSale;

    //pnlOverlayAchievement
    private Slider pnlAchievementDisplay;

    private TextMeshProUGUI txtAchievementDisplayName;
    private TextMeshProUGUI txtAchievementDisplayDescription;
    private RawImage imgAchievementDisplay;
    private TextMeshProUGUI txtAchievementDisplayPoints;

    //selected prize
    private GameObject pnlSupplyPrize;

    private Image imgPrize;
    private TextMeshProUGUI txtPrize;
    private Button btnNextSupplyPrize;

    //pnlMapSelection
    private Transform mapButtonsParent;

    private CanvasGroup mapStats;
    private GameObject mapButtonPrefab;
    private TextMeshProUGUI txtMapName, txtMapDescription;
    private RawImage imgMapPreview;

    //pnlMapBuyConfirmation
    private GameObject pnlMapBuyConfirmation;

    private GameObject pnlMapPurchaseConfirmationPanel;
    private CanvasGroup mapPurchaseStats;//meny animation now uses this

    private Button btnPurchaseMap, btnCancelMapPurchase;
    private TextMeshProUGUI txtMapPurchaseText;

    //pnlProfile
    private TextMeshProUGUI txtPlayerNameProfile, txtPlayerLevelProfile, txtRanking;

    private Slider sldPlayerXPProfile;
    private InputField tbxPlayerNameProfile, tbxNextRankProfile;

    //pnlSettings
    private CustomToggle tglMuteSound, tglDamageEffect, tglBloodEffect;

    //navigationBar
    private RectTransform navigationsContainer;

    private GameObject navBar;
    private Button btnArmory, btnSettings, btnProfile, btnSocial, btnBattle;
    private GameObject backBar;

    private GameObject BackAndBattleBar;
    private Button btnBackMap, btnBattleMap;

    //pnlNotification
    private Slider sldNotification;

    private TextMeshProUGUI txtNotification;
    private Image fillOrigin;

    //pnlCharacterSelection
    private GameObject pnlCharacterSelection;

    private CanvasGroup characterSelectionStats;//for animations
    private Transform charSelectionGUIParent;
    private GameObject charSelectionGUIPrefab;
    /// <summary>
    /// Filled by GenerateMatureLanguageFilters with lower-case entries stripped of spaces and
    /// asterisks. CotnainsMatureLanguage matches them as substrings.
    /// </summary>
    private List<string> matureWords = new List<string>();
    private Button btnCharSelection, btnTopTen, btnAchievements;
    /// <summary>
    /// Holds a character ID, not a list position. It stays -1 until InstantiatePlayerModelByIndex
    /// succeeds. SelectCharacterModel returns early when asked for this same ID, and the back
    /// button refuses to leave character selection while this character is locked.
    /// </summary>
    private int selectedPlayerModelIndex = -1;
    private List<RectTransform> mapButtons = new List<RectTransform>();
    /// <summary>
    /// Filled once in FindAllGUI. Dictionary.Add throws on a repeated key, so FindAllGUI must not
    /// run twice on the same instance.
    /// </summary>
    private Dictionary<AllNavigationPanels, GameObject> allNavBars = new Dictionary<AllNavigationPanels, GameObject>();

    //splashScreen
    private SplashScreen splashScreenLS;

    /// <summary>
    /// CShowNavBars reads this when it starts, not when it is scheduled. It must therefore be set
    /// before the delayed ShowNavBars fires.
    /// </summary>
    private AllNavigationPanels barToActivateOnShow = AllNavigationPanels.Main;

    /// <summary>
    /// Starts at -1 so the first preview always loads a model. SetGunPreviewModel rebuilds the
    /// model only when the selected gun's ID differs from this value.
    /// </summary>
    private int cachedGunID = -1;

    //animation
    private Animation menuCamera3D;

    /// <summary>
    /// Maps a clip name to its AnimationClip. Built by LoadAllTransitionClips from the clips
    /// already on menuCamera3D.
    /// </summary>
    private Dictionary<string, AnimationClip> panelTransitions;

    //Top10
    private List<GameObject> topTenPool;

    private GameObject topTenPrefab;
    private Transform topTenParent;
    private GameObject pnlTopTen;
    private CanvasGroup topTenStats;

    //Achievements
    private GameObject pnlAchievements;

    private CanvasGroup achievementStats;
    private GameObject achievementCategoryPrefab;
    private Transform achievementCategoryParent;
    private GameObject achievementPrefab;
    private Transform achievementParent;
    private List<GameObject> achievementsPool;
    private List<GameObject> achievementCategoriesPool;
    /// <summary>
    /// The single pulsing coroutine on btnLevelUp. SetGunStats stops it and restores full alpha
    /// before starting another, so only one fade loop drives the button.
    /// </summary>
    private Coroutine animateButtonCoroutine;

    //accSettings
    private Button btnAccountSettings;
    private GameObject pnlAccountSettings;
    private GameObject pnlLogin, pnlChangePassword, pnlLoginDetails;
    private TMP_InputField tbxEmail, tbxPassword, tbxOldPassowrd, tbxNewPassword, tbxRepeatpassword;
    private Button btnSubmitLogin, btnChangePassword, btnLogOut, btnBackFromAccountSettings, btnChangePasswordPanel;
    private TextMeshProUGUI txtLoggedUser;

    //gunSkins
    private Transform weaponSkinsParent;

    private GameObject weaponSkinsPrefab;
    private List<GameObject> weaponSkinsPool;
    private GameObject pnlConfirmUnlockSkin;
    private Button btnYesUnlockSkin, btnNoUnlockSkin;

    //inApps
    private GameObject pnlInApps;
    private Transform sidebarParent;
    private GameObject btnSideBarPrefab;
    private Transform inAppsParent;
    private GameObject inAppsPrefab;
    private List<GameObject> allInApps;
    private InAppItem.Type currentlySelectedInAppType;

    /// <summary>
    /// An empty string means no valid name is set. MainToMapSelection then sends the player to the
    /// profile instead of map selection, and CheckNameInput keeps the nav bars hidden.
    /// </summary>
    private string playerName = string.Empty;

    /// <summary>
    /// Receives the server time as a DateTime string, or the local time when parsing the response
    /// fails.
    /// </summary>
    public delegate void GetTimeReceived(string timeGlobal);

    /// <summary>
    /// Raised at the end of every GetTimeDate run. SetupSupplyDelivery stays subscribed except
    /// while a chest is being opened, so every time request outside that window also re-evaluates
    /// the supply timer.
    /// </summary>
    public event GetTimeReceived onTimeReceived;

    /// <summary>
    /// Requests server time with Now false, so a parsed reply is stored under lastPlayedDateTime
    /// instead of timeAndDateNow.
    /// </summary>
    private void OnApplicationQuit()
    {
        StartCoroutine(GetTimeDate(false));
    }

    /// <summary>
    /// The getter always re-reads PlayerPrefs and defaults to 1 when the key is missing. The setter
    /// folds any nonzero value to 1: setting 5 stores 1, and only 0 stores 0. GoToBattle sets
    /// Constants.DEATHMACH true when this reads 1.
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
    /// The getter always recomputes the total from Achivements.singleton and never reads the
    /// PlayerPrefs key the setter writes. Assigning a value therefore does not change what the next
    /// read returns.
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

    private Shop shop;
    private AutorizationController autorizationCtrl;
    private int achivementPoints;
    private int teamDeath;
    private ServerControl serverCtrl;
    private PanelTransition currentTransition;
    private AchievementCategory selectedAchievementCategory;

    /// <summary>
    /// The intro movie plays only once per app run, because the static flag stays set across scene
    /// reloads. Initialize follows immediately.
    /// </summary>
    void Awake()
    {
        if (!Constants.SPLASH_VIDEO_PLAYED)
        {
            Handheld.PlayFullScreenMovie("LightsaberIntro.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
            Constants.SPLASH_VIDEO_PLAYED = true;
        }
        Initialize();
    }

    /// <summary>
    /// The order matters. GUI lookups come first because every later step reads those fields.
    /// SetClassReferences supplies rankManager, shop and the splash screen. Map data must load
    /// before GenerateMaps. Achievement data must be set before SetupAchievements reads it.
    /// TurnOffUnusedMenuObjectsInitialize runs last because it hides the splash screen found
    /// earlier.
    /// </summary>
    private void Initialize()
    {
        LoadAllResources();
        FindAllGUI();
        SetClassReferences();
        // SetAllEvents ends with CheckSupplyDelivery, so the first server time request starts
        // here, while the remaining setup continues.
        SetAllEvents();
        SetPostReferencesValues();
        LoadAllTransitionClips();
        FindAllCoins();
        SetWorldPanelsForAnimation();
        Helpers.DataCont.LoadMapData();
        GenerateMaps();
        // cm here is the component fetched in SetClassReferences, which replaces any value
        // assigned in the inspector.
        cm.PlayBackgroundMusicMain();
        SetExperienceRankingAndLevel();
        SetName();

        GenerateCharacterSelectionGUI();

        // guns was taken from weaponStackContainer in FindAllGUI. It is initialized again on every
        // MainToArmory.
        guns.Initialize();
        SetupTopTen();

        GenerateMatureLanguageFilters();
        // Must precede SetupAchievements, which builds the Weapons list at once through
        // GetAchievementCollection.
        Helpers.DataCont.SetAchivments();


        SetupInapps();
        SetupAchievements();
        PoolWeaponSkins();

        LoginAwake();
        // Frees assets loaded with Resources.Load during setup that nothing references any more,
        // such as textures replaced on pooled items.
        Resources.UnloadUnusedAssets();
        TurnOffUnusedMenuObjectsInitialize();
    }

    private TextMeshProUGUI lblPlayerExpirience;

    /// <summary>
    /// Every lookup uses a fixed hierarchy path or child name. Renaming or moving an object in the
    /// scene makes Find return null, and the chained GetComponent call then throws during Awake.
    /// Several lists use child 0 of their container as the template for pooled or cloned entries,
    /// so that template must stay the first child.
    /// </summary>
    private void FindAllGUI()
    {
        menuCamera3D = GameObject.Find("menuNavigationCamera").GetComponent<Animation>();
        worldCanvas = GameObject.Find("WorldGUI").transform;
        OverlayCanvas = GameObject.Find("OverlayGUI").transform;
        weaponStackContainer = worldCanvas.Find("pnlWeaponSelection/pnlArmory/pnlWeapons/pnlweaponContainer");

        guns = weaponStackContainer.GetComponent<SetGunsModuleLightsaber>();

        weaponModelContainer = worldCanvas.Find("pnlSelectedWeapon/Cylinder/WeaponRotator/WeaponContainer");
        pnlWeaponSelection = worldCanvas.Find("pnlWeaponSelection").gameObject;
        pnlArmory = pnlWeaponSelection.transform.Find("pnlArmory").GetComponent<CanvasGroup>();
        pnlWeaponStats = worldCanvas.Find("pnlSelectedWeapon/pnlWeaponStats").gameObject;
        pnlWeaponProperties = pnlWeaponStats.transform.Find("pnlAllProperties").GetComponent<CanvasGroup>();
        pnlSettings = worldCanvas.Find("pnlSettings").gameObject;
        settingsStats = pnlSettings.transform.Find("pnlAllProperties").GetComponent<CanvasGroup>();
        tglMuteSound = settingsStats.transform.Find("tglMuteSound").GetComponent<CustomToggle>();
        tglDamageEffect = settingsStats.transform.Find("tglDamageEffect").GetComponent<CustomToggle>();
        tglBloodEffect = settingsStats.transform.Find("tglBloodEffect").GetComponent<CustomToggle>();

        pnlProfile = worldCanvas.Find("pnlProfile").gameObject;
        lblPlayerExpirience = pnlProfile.transform.Find("pnlAllProperties/txtCharacterLevelLabela").GetComponent<TextMeshProUGUI>();
        profileStats = pnlProfile.transform.Find("pnlAllProperties").GetComponent<CanvasGroup>();

        sldPrecision = pnlWeaponProperties.transform.Find("sldPrecision").GetComponent<Slider>();
        sldFirepower = pnlWeaponProperties.transform.Find("sldFirepower").GetComponent<Slider>();
        sldFireRate = pnlWeaponProperties.transform.Find("sldFireRate").GetComponent<Slider>();
        sldGunExperience = pnlWeaponProperties.transform.Find("sldGunExperience").GetComponent<Slider>();
        txtGunExperienceDisplay = pnlWeaponProperties.transform.Find("txtGunExperience").GetComponent<TextMeshProUGUI>();
        txtGunExperienceRange = sldGunExperience.transform.Find("txtGunExperienceRange").GetComponent<TextMeshProUGUI>();
        txtGunLevel = pnlWeaponProperties.transform.Find("txtGunLevel").GetComponent<TextMeshProUGUI>();
        txtGunName = pnlWeaponProperties.transform.Find("txtGunName").GetComponent<TextMeshProUGUI>();
        btnBoost24 = pnlWeaponProperties.transform.Find("pnlBottomBarOptions/btnBoost24").GetComponent<Button>();
        btnBoost48 = pnlWeaponProperties.transform.Find("pnlBottomBarOptions/btnBoost48").GetComponent<Button>();
        boostText = btnBoost48.transform.Find("btnBoostText").GetComponent<TextMeshProUGUI>();
        btnLevelUp = pnlWeaponProperties.transform.Find("pnlBottomBarOptions/btnLevelUp").GetComponent<Button>();

        backBar = OverlayCanvas.Find("pnlNavigationBar/pnlBackBar").gameObject;
        btnBack = backBar.transform.Find("btnBack").GetComponent<Button>();

        pnlAlwaysVisible = OverlayCanvas.Find("pnlAlwaysVisible");
        pnlCoinsGlobal = pnlAlwaysVisible.Find("pnlCoins");
        txtPlayerLevel = pnlAlwaysVisible.Find("txtLevel").GetComponent<TextMeshProUGUI>();
        sldPlayerExperienceOverlay = pnlAlwaysVisible.Find("sldXP").GetComponent<Slider>();
        txtPlayerNameOverlay = sldPlayerExperienceOverlay.transform.Find("txtOverlayName").GetComponent<TextMeshProUGUI>();
        sldBottomExperienceOverlay = pnlAlwaysVisible.Find("sldBottomXP").GetComponent<Slider>();
        txtNextSupply = pnlAlwaysVisible.Find("txtSupplyTime").GetComponent<TextMeshProUGUI>();
        btnOpenSupply = pnlAlwaysVisible.Find("btnOpenSupply").GetComponent<Button>();
        txtCurrency1 = pnlCoinsGlobal.Find("txtCurrency1").GetComponent<TextMeshProUGUI>();
        imgCurrency1 = pnlCoinsGlobal.Find("imgCurrency1").GetComponent<Image>();
        imgCurrency2 = pnlCoinsGlobal.Find("imgCurrency2").GetComponent<Image>();
        txtCurrency2 = pnlCoinsGlobal.Find("txtCurrency2").GetComponent<TextMeshProUGUI>();
        btnBuyCurrencies = pnlCoinsGlobal.Find("btnBuyCoins").GetComponent<Button>();
        txtNextSale = pnlCoinsGlobal.Find("txtNextSaleCoins").GetComponent<TextMeshProUGUI>();

        sldNotification = OverlayCanvas.Find("Notification").GetComponent<Slider>();
        fillOrigin = sldNotification.transform.Find("Fill Area/Fill").GetComponent<Image>();
        txtNotification = fillOrigin.transform.Find("txtNotification").GetComponent<TextMeshProUGUI>();

        navigationsContainer = OverlayCanvas.Find("pnlNavigationBar").GetComponent<RectTransform>();
        navBar = navigationsContainer.Find("pnlGlobalNavigation").gameObject;
        btnArmory = navBar.transform.Find("btnArmory").GetComponent<Button>();
        btnSettings = navBar.transform.Find("btnSettings").GetComponent<Button>();
        btnProfile = navBar.transform.Find("btnProfile").GetComponent<Button>();
        btnSocial = navBar.transform.Find("btnSocial").GetComponent<Button>();
        btnBattle = navBar.transform.Find("btnBattle").GetComponent<Button>();

        mapButtonsParent = worldCanvas.Find("pnlMapSelection/pnlNewMapSelection/Panel/pnlMapScroller/Container");
        // The first child of the map scroller is the template that GenerateMaps clones for every
        // map.
        mapButtonPrefab = mapButtonsParent.transform.GetChild(0).gameObject;
        txtMapName = worldCanvas.Find("pnlMapSelection/pnlNewMapSelection/Panel/pnlMapPreview/pnlMapDescription/txtMapName").GetComponent<TextMeshProUGUI>();
        txtMapDescription = worldCanvas.Find("pnlMapSelection/pnlNewMapSelection/Panel/pnlMapPreview/pnlMapDescription/txtMapDescription").GetComponent<TextMeshProUGUI>();
        imgMapPreview = worldCanvas.Find("pnlMapSelection/pnlNewMapSelection/Panel/pnlMapPreview/imgMap").GetComponent<RawImage>();

        pnlMapBuyConfirmation = worldCanvas.Find("pnlMapSelection/pnlConfirmMapUnlock").gameObject;
        pnlMapPurchaseConfirmationPanel = pnlMapBuyConfirmation.transform.Find("pnlConfirm").gameObject;
        mapPurchaseStats = pnlMapPurchaseConfirmationPanel.transform.Find("pnlContent").GetComponent<CanvasGroup>();
        btnPurchaseMap = mapPurchaseStats.transform.Find("btnYes").GetComponent<Button>();
        btnCancelMapPurchase = mapPurchaseStats.transform.Find("btnNo").GetComponent<Button>();
        txtMapPurchaseText = mapPurchaseStats.transform.Find("txtUnlockMap").GetComponent<TextMeshProUGUI>();

        playerModelContainer = GameObject.Find("Scenografija/teleportPlayer/PlayerModelContainer").transform;

        txtPlayerNameProfile = profileStats.transform.Find("txtCharName").GetComponent<TextMeshProUGUI>();
        txtPlayerLevelProfile = profileStats.transform.Find("txtCharacterLevel").GetComponent<TextMeshProUGUI>();
        txtRanking = profileStats.transform.Find("txtRanking").GetComponent<TextMeshProUGUI>();
        sldPlayerXPProfile = profileStats.transform.Find("sldCharacterXP").GetComponent<Slider>();
        tbxPlayerNameProfile = profileStats.transform.Find("tbxCharacterName").GetComponent<InputField>();
        tbxNextRankProfile = profileStats.transform.Find("tbxNextRank").GetComponent<InputField>();
        btnCharSelection = profileStats.transform.Find("btnCharacterSelection").GetComponent<Button>();
        btnTopTen = profileStats.transform.Find("btnTop").GetComponent<Button>();
        btnAchievements = profileStats.transform.Find("btnAchievements").GetComponent<Button>();

        BackAndBattleBar = navigationsContainer.Find("pnlBackAndBattle").gameObject;
        btnBackMap = BackAndBattleBar.transform.Find("btnBack").GetComponent<Button>();
        btnBattleMap = BackAndBattleBar.transform.Find("btnBattle").GetComponent<Button>();

        pnlCharacterSelection = worldCanvas.Find("pnlCharacterSelection").gameObject;
        characterSelectionStats = pnlCharacterSelection.transform.Find("pnlAllProperties").GetComponent<CanvasGroup>();
        charSelectionGUIParent = pnlCharacterSelection.transform.Find("pnlAllProperties/pnlCharacterScroller/pnlCharacterSelectorContainer");
        // The first child of the character scroller is the template that
        // GenerateCharacterSelectionGUI clones for every character.
        charSelectionGUIPrefab = charSelectionGUIParent.transform.GetChild(0).gameObject;

        pnlTopTen = worldCanvas.Find("pnlTopTen").gameObject;
        topTenStats = pnlTopTen.transform.Find("pnlAllProperties").GetComponent<CanvasGroup>();
        topTenParent = topTenStats.transform.Find("pnlCharacterScroller/pnlTopTenList");
        topTenPrefab = topTenParent.GetChild(0).gameObject;

        pnlInApps = OverlayCanvas.Find("pnlInapps").gameObject;
        sidebarParent = pnlInApps.transform.Find("pnlInappContainers/pnlSideBar/InappTypes/InappTypesContainer");
        btnSideBarPrefab = sidebarParent.transform.GetChild(0).gameObject;
        inAppsParent = pnlInApps.transform.Find("pnlInappContainers/pnlMainBar/InappTypeScroller/Container");
        inAppsPrefab = inAppsParent.GetChild(0).gameObject;

        pnlAchievementDisplay = OverlayCanvas.transform.Find("pnlDisplayAchievements/sldAchievement").GetComponent<Slider>();
        txtAchievementDisplayName = pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/txtName").GetComponent<TextMeshProUGUI>();
        txtAchievementDisplayDescription = pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/txtDescription").GetComponent<TextMeshProUGUI>();
        imgAchievementDisplay = pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/imgIcon").GetComponent<RawImage>();
        txtAchievementDisplayPoints = pnlAchievementDisplay.transform.Find("Fill Area/Fill/pnlAchievementSldDisplay/imgPoints/Text").GetComponent<TextMeshProUGUI>();

        pnlAchievements = worldCanvas.Find("pnlAchievements").gameObject;
        achievementStats = pnlAchievements.transform.Find("pnlAllProperties").GetComponent<CanvasGroup>();
        achievementCategoryParent = achievementStats.transform.Find("pnlAchievementCategories/pnlAchievementCategoriesContainer");
        achievementCategoryPrefab = achievementCategoryParent.GetChild(0).gameObject;
        achievementParent = achievementStats.transform.Find("pnlAllAchievements/allAchievements");
        achievementPrefab = achievementParent.GetChild(0).gameObject;

        pnlSupplyPrize = pnlAlwaysVisible.Find("pnlSupplyPrize").gameObject;
        imgPrize = pnlSupplyPrize.transform.Find("pnlPrize/Image").GetComponent<Image>();
        txtPrize = pnlSupplyPrize.transform.Find("pnlPrize/Text").GetComponent<TextMeshProUGUI>();
        btnNextSupplyPrize = pnlSupplyPrize.transform.Find("btnNextPrize").GetComponent<Button>();

        FPS = OverlayCanvas.Find("FPS").GetComponent<TextMeshProUGUI>();

        // allNavBars maps each bar enum to its GameObject. SwitchNavBar is the only place that
        // toggles these three bars.
        allNavBars.Add(AllNavigationPanels.Main, navBar);
        allNavBars.Add(AllNavigationPanels.BackOnly, backBar);
        allNavBars.Add(AllNavigationPanels.BackAndBattle, BackAndBattleBar);

        btnAccountSettings = profileStats.transform.Find("btnAccountSettings").GetComponent<Button>();
        pnlAccountSettings = OverlayCanvas.Find("pnlAccountSettings").gameObject;
        btnBackFromAccountSettings = pnlAccountSettings.transform.Find("pnlBackBar/btnBack").GetComponent<Button>();
        pnlLogin = pnlAccountSettings.transform.Find("pnlMainBar/pnlLogin").gameObject;
        pnlChangePassword = pnlAccountSettings.transform.Find("pnlMainBar/pnlChangePassword").gameObject;
        pnlLoginDetails = pnlAccountSettings.transform.Find("pnlMainBar/pnlLoginDetails").gameObject;

        tbxEmail = pnlLogin.transform.Find("tbxEmail").GetComponent<TMP_InputField>();
        tbxPassword = pnlLogin.transform.Find("tbxPassword").GetComponent<TMP_InputField>();
        tbxOldPassowrd = pnlChangePassword.transform.Find("tbxOldPassword").GetComponent<TMP_InputField>();
        tbxNewPassword = pnlChangePassword.transform.Find("tbxNewPassword").GetComponent<TMP_InputField>();
        tbxRepeatpassword = pnlChangePassword.transform.Find("tbxRepeatPassword").GetComponent<TMP_InputField>();

        btnSubmitLogin = pnlLogin.transform.Find("btnSubmit").GetComponent<Button>();
        btnChangePassword = pnlChangePassword.transform.Find("btnSubmit").GetComponent<Button>();
        txtLoggedUser = pnlLoginDetails.transform.Find("txtLoginEmail").GetComponent<TextMeshProUGUI>();
        btnLogOut = pnlLoginDetails.transform.Find("btnSubmit").GetComponent<Button>();
        btnChangePasswordPanel = pnlLoginDetails.transform.Find("btnChangePassword").GetComponent<Button>();

        weaponSkinsParent = pnlWeaponProperties.transform.Find("pnlWeaponSkins/pnlSkins/weaponSkinsContainer");
        weaponSkinsPrefab = weaponSkinsParent.transform.GetChild(0).gameObject;

        pnlConfirmUnlockSkin = pnlWeaponProperties.transform.Find("pnlConfirmSkinUnlock").gameObject;
        btnYesUnlockSkin = pnlConfirmUnlockSkin.transform.Find("pnlConfirm/pnlContent/btnYes").GetComponent<Button>();
        btnNoUnlockSkin = pnlConfirmUnlockSkin.transform.Find("pnlConfirm/pnlContent/btnNo").GetComponent<Button>();
    }

    /// <summary>
    /// Each listener is a lambda that calls a private handler, so the handlers can be renamed
    /// without touching the scene. The back button is not wired here; SetupBackButtonWorldCanvas
    /// rebinds it for each panel.
    /// </summary>
    private void SetAllEvents()
    {
        tglMuteSound.OnValueChanged += () => { ToggleMute(); };
        btnArmory.onClick.AddListener(() => { MainToArmory(); });
        btnSettings.onClick.AddListener(() => { MainToSettings(); });
        btnProfile.onClick.AddListener(() => { MainToProfile(); });
        btnBattle.onClick.AddListener(() => { MainToMapSelection(); });
        btnBackMap.onClick.AddListener(() => { MapSelectionToMain(); });
        // Any end of editing, including losing focus, re-validates the name and may hide the nav
        // bars.
        tbxPlayerNameProfile.onEndEdit.AddListener((string a) => { CheckNameInput(); });
        btnBattleMap.onClick.AddListener(() => { GoToBattle(); });
        btnCharSelection.onClick.AddListener(() => { ProfileToCharacterSelection(); });
        btnTopTen.onClick.AddListener(() => { ProfileToTopTen(); });
        btnAchievements.onClick.AddListener(() => { ProfileToAchievements(); });
        btnBuyCurrencies.onClick.AddListener(() => { ToggleInApps(); });
        btnOpenSupply.onClick.AddListener(() => { OpenSupply(); });
        btnNextSupplyPrize.onClick.AddListener(() => { GeneratePrize(); });
        btnAccountSettings.onClick.AddListener(() => { OpenAccountSettings(); });
        btnSubmitLogin.onClick.AddListener(() => { LogInUser(); });
        btnChangePassword.onClick.AddListener(() => { ChangePassword(); });
        btnLogOut.onClick.AddListener(() => { LogOutUser(); });
        btnBackFromAccountSettings.onClick.AddListener(() => { AccountSettingsToProfile(); });
        btnChangePasswordPanel.onClick.AddListener(() => { AccountSettingsToChangePassword(); });
        btnNoUnlockSkin.onClick.AddListener(() => { CloseSkinPurchase(); });
        // Subscribes SetupSupplyDelivery to onTimeReceived and fires the first server time
        // request.
        CheckSupplyDelivery();
    }

    /// <summary>
    /// The loaded data is cached in the static Helpers.CharactersData, so later instances of the
    /// menu reuse it instead of loading again.
    /// </summary>
    private void LoadAllResources()
    {
        if (Helpers.CharactersData == null)
            Helpers.CharactersData = (Characters)Resources.Load("charactersData");
    }

    /// <summary>
    /// Shop, AutorizationController and CameraAudioMainMenu must sit on the same GameObject as this
    /// component. A missing AutorizationController is tolerated by the later `if
    /// (autorizationCtrl)` checks. The splash screen comes from its static instance when one
    /// exists, otherwise from a scene search.
    /// </summary>
    private void SetClassReferences()
    {
        shop = GetComponent<Shop>();
        autorizationCtrl = GetComponent<AutorizationController>();
        cm = GetComponent<CameraAudioMainMenu>();
        rankManager = new RankManager();
        SetupAchievementsSingletonAndEvents();
        serverCtrl = FindObjectOfType<ServerControl>();

        if (SplashScreen._splashInstance != null)
        {
            splashScreenLS = SplashScreen._splashInstance;
        }
        else
        {
            splashScreenLS = FindObjectOfType<SplashScreen>();
        }
    }

    /// <summary>
    /// Values like sounds, textAssets which need to have their refrences set and can be modified.
    /// </summary>
    private void SetPostReferencesValues()
    {
        // The toggle is set only when the key exists; 1 turns it on and any other number turns it
        // off. Without the key, the toggle keeps its scene default.
        if (PlayerPrefs.HasKey("MuteSound"))
        {
            int yes = PlayerPrefs.GetInt("MuteSound");
            if (yes == 1)
            {
                tglMuteSound.IsOn = true;
            }
            else
            {
                tglMuteSound.IsOn = false;
            }
        }

        // Chip is chosen so that SetupInapps' later GenerateInApps(Crystal) call sees a different
        // type. GenerateInApps returns early when the requested type equals this field.
        currentlySelectedInAppType = InAppItem.Type.Chip;
    }

    /// <summary>
    /// Rebinds the one shared back button. A click runs the hide action, then records the
    /// transition and bar and invokes TransitionToPanel 0.3 s later. When the transition is
    /// CharacterSelectionToProfile and the selected character is not Unlocked, the click returns
    /// before anything happens, so the player stays in character selection. A null action skips
    /// that check and the hide step entirely.
    /// </summary>
    private void SetupBackButtonWorldCanvas(PanelTransition transition, AllNavigationPanels barToActivate, Action a)
    {
        btnBack.onClick.RemoveAllListeners();
        btnBack.onClick.AddListener(() =>
        {
            if (a != null)
            {
                if (transition == PanelTransition.CharacterSelectionToProfile && Helpers.CharactersData.GetCharDataById(selectedPlayerModelIndex).Unlocked == false)//stopiranje ako karakter nije kupljen
                {
                    return;
                }
                a();
            }
            currentTransition = transition;
            barToActivateOnShow = barToActivate;
            Invoke("TransitionToPanel", 0.3f);
        });
    }

    /// <summary>
    /// Runs last in Initialize. It hides the map purchase dialog and the splash screen's parent
    /// until GoToBattle or StartLevel shows it again.
    /// </summary>
    private void TurnOffUnusedMenuObjectsInitialize()
    {
        pnlMapBuyConfirmation.SetActive(false);
        splashScreenLS.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ten entries are created in advance. TopTen reuses them through Helpers.GetFromPool.
    /// </summary>
    private void SetupTopTen()
    {
        topTenPool = new List<GameObject>();
        Helpers.Pool(topTenPrefab, topTenParent, ref topTenPool, 10);
    }

    /// <summary>
    /// vSyncCount is forced to 0 on every frame, so a change made elsewhere lasts at most one frame
    /// while this menu is active.
    /// </summary>
    private void Update()
    {
        QualitySettings.vSyncCount = 0;
    }

    /// <summary>
    /// Fetches the server time and reads the text of the XML string element through
    /// AutorizationController.GetStringForResponse. The parsed value is stored under timeAndDateNow
    /// when Now is true and under lastPlayedDateTime otherwise, then passed to onTimeReceived.
    /// Callers that read timeAndDateNow right after StartCoroutine see the value saved by an
    /// earlier, finished request.
    /// </summary>
    private IEnumerator GetTimeDate(bool Now)
    {
        
        WWW www = new WWW("http://game-server.example:11148/Service/UserService/GetTimeAndDate");

        yield return www;

        string response = AutorizationController.GetStringForResponse(www.text);
        DateTime dt = Helpers.GetTimeFromString(response);
        if (dt.ToString() != null)
        {
            if (Now)
            {
                PlayerPrefs.SetString("timeAndDateNow", dt.ToString());
            }
            else
            {
                PlayerPrefs.SetString("lastPlayedDateTime", dt.ToString());
            }

            if (onTimeReceived != null)
            {
                onTimeReceived.Invoke(dt.ToString());
            }

        }
        else
        {
            if (onTimeReceived != null)
            {
                // This branch passes the device's local time to subscribers instead of a server
                // time.
                onTimeReceived.Invoke(DateTime.Now.ToString());
            }
        }


    }

    /// <summary>
    /// A snapshot taken in Initialize. CoinsControl objects created later are not in it and get no
    /// text updates.
    /// </summary>
    private List<CoinsControl> allCoinsFromMain = new List<CoinsControl>();

    private void FindAllCoins()
    {
        CoinsControl[] coins = FindObjectsOfType<CoinsControl>();
        allCoinsFromMain = new List<CoinsControl>();
        for (int i = 0; i < coins.Length; i++)
        {
            allCoinsFromMain.Add(coins[i]);
        }
    }

    /// <summary>
    /// Pushes a new amount to every coin display of the given type. Displays of the other currency
    /// type are left alone.
    /// </summary>
    public void UpdateAllCoinsTextValues(int currentCoins, CoinsControl.CoinType type)
    {
        for (int i = 0; i < allCoinsFromMain.Count; i++)
        {
            if (allCoinsFromMain[i].myCoinType == type)
            {
                allCoinsFromMain[i].ChangeChoins(currentCoins);
            }
        }
    }

    /// <summary>
    /// The Prime31 callback runs once for each restored product ID. DataCont maps each ID to a list
    /// of PlayerPrefs keys, and each key is set to 1. A null list sets nothing.
    /// </summary>
    public void RestoreTransactions()
    {
        Prime31.IAP.restoreCompletedTransactions((productId) =>
        {
            Debug.LogError("restore products " + productId);
            string[] productIdsToRestore = Helpers.DataCont.GetListNonConsumableForName(productId);
            if (productIdsToRestore != null)
            {
                for (int i = 0; i < productIdsToRestore.Length; i++)
                {
                    PlayerPrefs.SetInt(productIdsToRestore[i], 1);
                }
            }
        });
    }

    /// <summary>
    /// Subscribed to Achivements.onAchievementGranted in SetupAchievementsSingletonAndEvents. It
    /// resets and restarts the banner, then refreshes rank and level because AchivementPoints is
    /// recomputed from the achievements.
    /// </summary>
    public void DisplayAchievement(string name, string description, string imagePath, int points)
    {
        txtAchievementDisplayName.text = name;
        txtAchievementDisplayDescription.text = description;
        imgAchievementDisplay.texture = Resources.Load<Texture2D>(imagePath);
        txtAchievementDisplayPoints.text = points.ToString();
        StopAchievementsDisplayAnimation();
        StartCoroutine("AnimateAchievementDisplay");
        SetExperienceRankingAndLevel();
    }

    /// <summary>
    /// The coroutine is stopped by its name. This only works because DisplayAchievement also starts
    /// it by name.
    /// </summary>
    private void StopAchievementsDisplayAnimation()
    {
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
        StopCoroutine("AnimateAchievementDisplay");
    }

    /// <summary>
    /// Four phases. First a 1 s slide-in while the icon spins four full turns (0 to 1440 degrees)
    /// and grows from 0 to 1. Then a 0.2 s pulse up to 1.2 and a 0.2 s return. Then a 2 s hold and
    /// a 0.5 s slide-out, about 3.9 s in total. Each phase ends by snapping to its exact end value,
    /// because timer/time rarely lands on 1.
    /// </summary>
    private IEnumerator AnimateAchievementDisplay()
    {
        float timer = 0;
        float time = 1f;
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
        while (timer < time)
        {
            pnlAchievementDisplay.value = Mathf.Lerp(pnlAchievementDisplay.minValue, pnlAchievementDisplay.maxValue, timer / time);
            imgAchievementDisplay.transform.localEulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0, 0, 360 * 4), timer / time);
            imgAchievementDisplay.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        pnlAchievementDisplay.value = pnlAchievementDisplay.maxValue;
        imgAchievementDisplay.transform.localEulerAngles = Vector3.zero;
        imgAchievementDisplay.transform.localScale = Vector3.one;

        timer = 0;
        time = 0.2f;
        while (timer < time)
        {
            imgAchievementDisplay.transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(1.2f, 1.2f, 1.2f), timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        imgAchievementDisplay.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        timer = 0;
        time = 0.2f;
        while (timer < time)
        {
            imgAchievementDisplay.transform.localScale = Vector3.Lerp(new Vector3(1.2f, 1.2f, 1.2f), Vector3.one, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        imgAchievementDisplay.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(2.0f);
        timer = 0;
        time = 0.5f;
        while (timer < time)
        {
            pnlAchievementDisplay.value = Mathf.Lerp(pnlAchievementDisplay.maxValue, pnlAchievementDisplay.minValue, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
    }
    /// <summary>
    /// Returns every pooled entry, then fills one entry per achievement of the given types.
    /// GetProgressValues packs min in x, max in y and current in z for the slider. Afterwards,
    /// every pooled category and achievement item gets local z, rotation and scale reset, so
    /// entries parented under the world-space canvas lie flat in the panel.
    /// </summary>
    public void GetAchievements(Achivements.AchievementType[] list)
    {
        Helpers.ClearPool(achievementsPool);
        List<Achievement> achievements = Achivements.singleton.GetAchievementCollection(list);
        for (int i = 0; i < achievements.Count; i++)
        {
            GameObject go = Helpers.GetFromPool(achievementPrefab, achievementParent, ref achievementsPool);
            Slider sldAch = go.transform.Find("sldAchievement").GetComponent<Slider>();
            TextMeshProUGUI txtProgress = go.transform.Find("sldAchievement/txtValues").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI description = go.transform.Find("txtAchievementDescription").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI name = go.transform.Find("txtAchievementName").GetComponent<TextMeshProUGUI>();
            RawImage image = go.transform.Find("AchievementPicture").GetComponent<RawImage>();
            Image miniPicture = image.transform.Find("MiniPicture").GetComponent<Image>();
            name.text = achievements[i].Name;
            Texture2D t = Resources.Load<Texture2D>(achievements[i].PictureComplete);
            Sprite miniPic = Resources.Load<Sprite>(achievements[i].MiniPicture);
            image.texture = t;
            // Achievements without a mini picture hide the overlay image instead of keeping the
            // sprite left over from a previous pooled use.
            if (miniPic != null)
            {
                miniPicture.gameObject.SetActive(true);
                miniPicture.sprite = miniPic;
            }
            else
            {
                miniPicture.gameObject.SetActive(false);
            }

            txtProgress.text = achievements[i].GetCounterText();
            description.text = achievements[i].GetDescription();
            sldAch.minValue = achievements[i].GetProgressValues().x;
            sldAch.maxValue = achievements[i].GetProgressValues().y;
            sldAch.value = achievements[i].GetProgressValues().z;
        }
        for (int i = 0; i < achievementCategoriesPool.Count; i++)
        {
            Transform t = achievementCategoriesPool[i].transform;
            t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, 0);
            t.localEulerAngles = Vector3.zero;
            t.localScale = Vector3.one;
        }
        for (int i = 0; i < achievementsPool.Count; i++)
        {
            Transform t = achievementsPool[i].transform;
            t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, 0);
            t.localEulerAngles = Vector3.zero;
            t.localScale = Vector3.one;
        }
    }

    ///meni
    private void TransitionToPanel()
    {
        if (menuCamera3D.isPlaying)
        {
            return;
        }
        switch (currentTransition)
        {
            case PanelTransition.MainToWeapons:
                {
                    menuCamera3D.clip = GetTransitionByClip("MainToWeapons2");
                    menuCamera3D.Play();
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.WeaponsToMain, AllNavigationPanels.Main, () => { HideArmoryStats(); });
                    Invoke("ShowArmoryStats", menuCamera3D.clip.length);
                    // The Y scale is collapsed to 0 and the contents made transparent, so
                    // ShowArmoryStats grows the panel from nothing. X and Z must equal the
                    // constant that ShowArmoryStats and HideArmoryStats use.
                    pnlWeaponSelection.transform.localScale = new Vector3(2.136841f, 0, 2.136841f);
                    pnlArmory.alpha = 0;
                    // The supply button and timer stay hidden while the armory is open.
                    // WeaponsToMain brings them back.
                    btnOpenSupply.gameObject.SetActive(false);
                    txtNextSupply.gameObject.SetActive(false);
                }
                break;
            case PanelTransition.WeaponsToMain:
                {
                    menuCamera3D.clip = GetTransitionByClip("Weapons2ToMain");
                    menuCamera3D.Play();
                    // The open-supply button returns only when a chest is ready, but the countdown
                    // text returns either way.
                    if (chestReadyToOpen)
                    {
                        btnOpenSupply.gameObject.SetActive(true);
                    }
                    txtNextSupply.gameObject.SetActive(true);
                }
                break;
            // No camera move here: the armory list collapses and the weapon stats panel appears 1
            // s later, in the same camera view.
            case PanelTransition.WeaponsToPreview:
                {
                    HideArmoryStats();
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.PreviewToWeapons, AllNavigationPanels.BackOnly, () => { HideWeaponStats(); });
                    Invoke("ShowWeaponStats", 1f);
                    pnlWeaponStats.transform.localScale = new Vector3(2.519515f, 0, 2.519515f);
                    pnlWeaponProperties.alpha = 0;
                    CloseSkinPurchase();
                }
                break;
            case PanelTransition.PreviewToWeapons:
                {
                    SetupBackButtonWorldCanvas(PanelTransition.WeaponsToMain, AllNavigationPanels.Main, () => { HideArmoryStats(); });
                    Invoke("ShowArmoryStats", 1f);
                    pnlWeaponSelection.transform.localScale = new Vector3(2.136841f, 0, 2.136841f);
                    pnlArmory.alpha = 0;
                    CloseSkinPurchase();

                    // Leaving the preview re-applies the gun's saved skin, since a skin selected
                    // but not bought during preview may still be on the model.
                    if (currentlySelectedGun.myGunClass.idSkin != -1)
                    {
                        ChangeWeaponSkin(currentlySelectedGun.myGunClass.idSkin);
                    }
                }
                break;
            case PanelTransition.MainToSettings:
                {
                    menuCamera3D.clip = GetTransitionByClip("MainToSettings");
                    menuCamera3D.Play();
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.SettingsToMain, AllNavigationPanels.Main, () => { HideSettingsStats(); });
                    Invoke("ShowSettingsStats", menuCamera3D.clip.length);
                    pnlSettings.transform.localScale = new Vector3(3.013693f, 0, 3.013693f);
                    settingsStats.alpha = 0;
                }
                break;
            case PanelTransition.SettingsToMain:
                {
                    menuCamera3D.clip = GetTransitionByClip("SettingsToMain");
                    menuCamera3D.Play();
                }
                break;
            case PanelTransition.MainToProfile:
                {
                    menuCamera3D.clip = GetTransitionByClip("MainToProfile");
                    menuCamera3D.Play();
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.ProfileToMain, AllNavigationPanels.Main, () => { HideProfileStats(); });
                    Invoke("ShowProfileStats", menuCamera3D.clip.length);
                    pnlSettings.transform.localScale = new Vector3(3.206193f, 0, 3.206193f);
                    profileStats.alpha = 0;
                    btnOpenSupply.gameObject.SetActive(false);
                    txtNextSupply.gameObject.SetActive(false);
                }
                break;
            case PanelTransition.ProfileToMain:
                {
                    menuCamera3D.clip = GetTransitionByClip("ProfileToMain");
                    menuCamera3D.Play();
                    if (chestReadyToOpen)
                    {
                        btnOpenSupply.gameObject.SetActive(true);
                    }
                    txtNextSupply.gameObject.SetActive(true);
                }
                break;
            case PanelTransition.ProfileToCharacterSelection:
                {
                    HideProfileStats();
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.CharacterSelectionToProfile, AllNavigationPanels.Main, () => { HideCharacterSelectionStats(); });
                    Invoke("ShowCharacterSelectionStats", 1);
                }
                break;
            case PanelTransition.CharacterSelectionToProfile:
                {
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.ProfileToMain, AllNavigationPanels.Main, () => { HideProfileStats(); });
                    Invoke("ShowProfileStats", 1);
                }
                break;
            case PanelTransition.ProfileToTopTen:
                {
                    HideProfileStats();
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.TopTenToProfile, AllNavigationPanels.Main, () => { HideTopTenStats(); });
                    Invoke("ShowTopTenStats", 1);
                }
                break;
            case PanelTransition.TopTenToProfile:
                {
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.ProfileToMain, AllNavigationPanels.Main, () => { HideProfileStats(); });
                    Invoke("ShowProfileStats", 1);
                }
                break;
            case PanelTransition.ProfileToAchievements:
                {
                    HideProfileStats();
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.AchievementsToProfile, AllNavigationPanels.Main, () => { HideAchievementsStats(); });
                    Invoke("ShowAchievementsStats", 1);
                }
                break;
            case PanelTransition.AchievementsToProfile:
                {
                    barToActivateOnShow = AllNavigationPanels.BackOnly;
                    SetupBackButtonWorldCanvas(PanelTransition.ProfileToMain, AllNavigationPanels.Main, () => { HideProfileStats(); });
                    Invoke("ShowProfileStats", 1);
                }
                break;
            default:
                Debug.LogError("Unknown transition location!");
                break;
        }
        // Every transition hides the nav bars now and shows them after the current clip's length.
        // ShowNavBars activates the bar in barToActivateOnShow, which the case above may have
        // changed.
        HideNavBars();
        Invoke("ShowNavBars", menuCamera3D.clip.length);
    }
    /// <summary>
    /// The states are collected before any clip is added, so adding clips does not change the
    /// collection being enumerated. Dictionary.Add throws if two clips share a name.
    /// </summary>
    private void LoadAllTransitionClips()
    {
        panelTransitions = new Dictionary<string, AnimationClip>();
        List<AnimationClip> clips = new List<AnimationClip>();
        foreach (AnimationState clip in menuCamera3D)
        {
            clips.Add(clip.clip);
        }
        for (int i = 0; i < clips.Count; i++)
        {
            panelTransitions.Add(clips[i].name, clips[i]);
            menuCamera3D.AddClip(clips[i], clips[i].name);
        }
    }
    /// <summary>
    /// Returns null for an unknown name. Callers read clip.length right away, so every name passed
    /// here must match a clip on menuCamera3D.
    /// </summary>
    private AnimationClip GetTransitionByClip(string clipName)
    {
        if (panelTransitions.ContainsKey(clipName))
        {
            return panelTransitions[clipName];
        }
        return null;
    }
    /// <summary>
    /// The stats and model are filled at once, so the panel already has content when
    /// ShowWeaponStats runs about 1.3 s later (0.3 s invoke plus 1 s inside the WeaponsToPreview
    /// case).
    /// </summary>
    private void SetGunPreview()
    {
        if (currentlySelectedGun == null)
        {
            return;
        }
        currentTransition = PanelTransition.WeaponsToPreview;
        Invoke("TransitionToPanel", 0.3f);
        SetGunStats();
        SetGunPreviewModel();
    }

    /// <summary>
    /// Runs 0.3 s after SetGunPreviewModel. By then the previous model, which was destroyed at the
    /// end of its frame, is gone, so child 0 is the new model. The model was instantiated inactive
    /// and is only activated here.
    /// </summary>
    private void InvokeSkinBug()
    {
        if (currentlySelectedGun.myGunClass.idSkin != -1)
        {
            ChangeWeaponSkin(currentlySelectedGun.myGunClass.idSkin);
        }
        weaponModelContainer.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Fire rate shows 1 - Pause, so a Pause of 0.25 gives 0.75. Firepower uses the module's
    /// maxGunDamage as its maximum. Precision has a maximum of BulletsInClip and a value of
    /// BulletsInClip * Pause, so 30 bullets at Pause 0.2 shows 6 of 30.
    /// </summary>
    private void SetGunStats()
    {
        txtGunName.text = currentlySelectedGun.GunName;
        txtGunLevel.text = currentlySelectedGun.myGunClass.GunLevel.ToString();
        sldFireRate.value = 1 - currentlySelectedGun.myGunClass.Pause;
        sldFirepower.maxValue = guns.maxGunDamage;
        sldFirepower.value = currentlySelectedGun.myGunClass.Damage;
        sldPrecision.maxValue = currentlySelectedGun.myGunClass.BulletsInClip;
        sldPrecision.value = currentlySelectedGun.myGunClass.BulletsInClip * currentlySelectedGun.myGunClass.Pause;
        SetupSkinsForWeapon();
        //leveling up
        TextMeshProUGUI txtNextGunLevel = btnLevelUp.transform.Find("txtNextGunLevel").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI txtPrice = btnLevelUp.transform.Find("txtPrice").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI txtLevelText = btnLevelUp.transform.Find("btnBoostText").GetComponent<TextMeshProUGUI>();
        // The level button has four states. A locked gun shows PURCHASE with its Cost. A gun with
        // enough XP shows a pulsing LEVEL UP. A gun short of XP shows a notice with the missing
        // XP. A gun at max level (GetNextGunLevel returns -1) shows Max Upgrade, has no listener
        // and hides the XP bar.
        if (currentlySelectedGun.myGunClass.Unlocked)
        {
            int nextLevel = currentlySelectedGun.GetNextGunLevel();
            if (nextLevel != -1)
            {
                if (currentlySelectedGun.HasEnoughExperienceToUpgrade())
                {
                    txtLevelText.text = "LEVEL UP";
                    txtNextGunLevel.text = nextLevel.ToString();
                    txtPrice.text = currentlySelectedGun.GetNextLevelPrice().ToString();
                    // Every branch removes all listeners first, because this method runs again
                    // after each purchase, boost and prize, and the handlers would otherwise
                    // stack.
                    btnLevelUp.onClick.RemoveAllListeners();
                    btnLevelUp.onClick.AddListener(() => { UpgradeGun(); });

                    // Stops any earlier pulse and restores full alpha before starting a new one,
                    // so two AnimateButton loops never fight over the same Image.
                    if (animateButtonCoroutine != null)
                    {
                        StopCoroutine(animateButtonCoroutine);
                        BackToDefaultAlpha(ref btnLevelUp);
                    }
                    Image img = btnLevelUp.GetComponent<Image>();
                    animateButtonCoroutine = StartCoroutine(AnimateButton(img, 0.7f));
                }
                else
                {
                    txtLevelText.text = "Not Enough XP";
                    txtNextGunLevel.text = nextLevel.ToString();
                    txtPrice.text = currentlySelectedGun.GetNextLevelPrice().ToString();
                    btnLevelUp.onClick.RemoveAllListeners();
                    btnLevelUp.onClick.AddListener(() => { cm.PlayEffect("click_button"); Notify(currentlySelectedGun.GetMissingXP() + " more XP required.");
                    });

                    if (animateButtonCoroutine != null)
                    {
                        StopCoroutine(animateButtonCoroutine);
                        BackToDefaultAlpha(ref btnLevelUp);
                    }
                }

                // GetExperienceRange packs min in x, max in y and current in z. The label reads
                // "z/y", for example "340/500".
                Vector3 minMaxCurrent = currentlySelectedGun.GetExperienceRange();
                txtGunExperienceDisplay.gameObject.SetActive(true);
                sldGunExperience.gameObject.SetActive(true);
                sldGunExperience.minValue = minMaxCurrent.x;
                sldGunExperience.maxValue = minMaxCurrent.y;
                sldGunExperience.value = minMaxCurrent.z;

                txtGunExperienceRange.text = minMaxCurrent.z + "/" + minMaxCurrent.y;
            }
            else
            {
                txtLevelText.text = "Max Upgrade";
                txtNextGunLevel.text = string.Empty;
                txtPrice.text = string.Empty;
                btnLevelUp.onClick.RemoveAllListeners();
                txtGunExperienceDisplay.gameObject.SetActive(false);
                sldGunExperience.gameObject.SetActive(false);
                if (animateButtonCoroutine != null)
                {
                    StopCoroutine(animateButtonCoroutine);
                    BackToDefaultAlpha(ref btnLevelUp);
                }
            }
        }
        else
        {
            txtLevelText.text = "PURCHASE";
            txtNextGunLevel.text = string.Empty;
            txtPrice.text = currentlySelectedGun.myGunClass.Cost.ToString();
            btnLevelUp.onClick.RemoveAllListeners();
            btnLevelUp.onClick.AddListener(() => { BuyGun(); });
            txtGunExperienceDisplay.gameObject.SetActive(false);
            sldGunExperience.gameObject.SetActive(false);
        }

        //boosting
        TextMeshProUGUI txtBoost48Price = btnBoost48.transform.Find("txtPrice").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI txtBoost48Time = btnBoost48.transform.Find("txtTime").GetComponent<TextMeshProUGUI>();

        // While a boost is active, BoostTimeRealtime refreshes the countdown each second and the
        // button shows the full time instead of buying. Otherwise, the button buys a boost only
        // when GunLevel is below the last index of gunLevels. With 5 levels, GunLevel 4 leaves the
        // button disabled.
        if (currentlySelectedGun.myGunClass.BoostActive == true)
        {
            boostText.text = currentlySelectedGun.GetBoostTimeCountDown();
            StopCoroutine("BoostTimeRealtime");
            StartCoroutine("BoostTimeRealtime");

            txtBoost48Price.text = string.Empty;
            txtBoost48Time.text = "24h";
            btnBoost48.onClick.RemoveAllListeners();
            btnBoost48.onClick.AddListener(() => { cm.PlayEffect("click_button");  Notify(currentlySelectedGun.GetBoostFullTime()); });
       }
        else
        {
            StopCoroutine("BoostTimeRealtime");
            boostText.text = "Boost";
            txtBoost48Price.text = currentlySelectedGun.myGunClass.BoostCost.ToString();
            txtBoost48Time.text = "24h";
            btnBoost48.onClick.RemoveAllListeners();
            if (currentlySelectedGun.myGunClass.GunLevel < currentlySelectedGun.myGunClass.gunLevels.Count - 1)
            {
                btnBoost48.interactable = true;
                btnBoost48.onClick.AddListener(() =>
                {
                    BoostGun();
                });
            }
            else
            {
                btnBoost48.interactable = false;
            }
        }
        // Refreshes timeAndDateNow so that a later BoostGun finds a recent stored time in
        // GetBoostEndTime.
        StartCoroutine(GetTimeDate(true));
        

    }
    /// <summary>
    /// Started and stopped by name from SetGunStats. It ticks once per second. When the boost
    /// expires, it calls SetGunStats to redraw the button in its buy state and exits, since that
    /// call has already stopped and restarted the named coroutine as needed.
    /// </summary>
    private IEnumerator BoostTimeRealtime()
    {
        while (true)
        {
            boostText.text = currentlySelectedGun.GetBoostTimeCountDown();
            yield return new WaitForSeconds(1);
            if (currentlySelectedGun != null && currentlySelectedGun.myGunClass.BoostActive == false)
            {
                SetGunStats();
                break;
            }
        }
    }

    /// <summary>
    /// The gun is unlocked before the Cost is deducted. Both read the same myGunClass.Cost, so the
    /// amount charged equals the amount checked. The lock overlay on the gun's list item is hidden,
    /// and the panel is redrawn as an unlocked gun.
    /// </summary>
    private void BuyGun()
    {
        cm.PlayEffect("confirm_button");
        if (shop.Crystals >= currentlySelectedGun.myGunClass.Cost)
        {
            currentlySelectedGun.UnlockGun();
            shop.Crystals -= currentlySelectedGun.myGunClass.Cost;
            Notify(currentlySelectedGun.GunName + " successfully purchased!");
            currentlySelectedGun.pnlLocked.SetActive(false);
            SetGunStats();
            // A Unity object in a bool context is false when missing or destroyed, so the server
            // sync is skipped without an AutorizationController.
            if (autorizationCtrl)
            {
                autorizationCtrl.SendGunData(currentlySelectedGun.myGunClass, false);
            }
        }
        else
        {
            Notify("Not enough funds!");
        }
    }

    /// <summary>
    /// The affordability check uses GetNextLevelPrice before upgrading. After UpgradeGun, the
    /// charge is read from gunLevels at the new GunLevel, so these two must refer to the same entry
    /// for the checked and charged amounts to agree.
    /// </summary>
    private void UpgradeGun()
    {
        cm.PlayEffect("confirm_button");
        int cost = currentlySelectedGun.GetNextLevelPrice();
        if (shop.Crystals >= cost)
        {
            currentlySelectedGun.UpgradeGun();

            shop.Crystals -= currentlySelectedGun.myGunClass.gunLevels[currentlySelectedGun.myGunClass.GunLevel].cost;
            if (currentlySelectedGun.GetNextGunLevel() == -1)
            {
                Notify(currentlySelectedGun.GunName + " successfully upgraded to max level!");
            }
            else
            {
                Notify(currentlySelectedGun.GunName + " successfully upgraded to level " + currentlySelectedGun.GetNextGunLevel() + "!");
            }
            SetGunStats();
            if (autorizationCtrl)
            {
                autorizationCtrl.SendGunData(currentlySelectedGun.myGunClass, true);
            }
        }
        else
        {
            Notify("Not enough funds!");
        }
    }

    /// <summary>
    /// A locked gun cannot be boosted. The end time comes from GetBoostEndTime, which adds
    /// GUN_BOOST_DURATION hours to the last stored server time.
    /// </summary>
    private void BoostGun()
    {
        cm.PlayEffect("confirm_button");
        if (currentlySelectedGun.myGunClass.Unlocked == false)
        {
            Notify("You cannot boost locked gun");
            return;
        }
        int cost = currentlySelectedGun.myGunClass.BoostCost;
        if (shop.Crystals >= cost)
        {
            currentlySelectedGun.BoostWeapon(GetBoostEndTime());
            shop.Crystals -= currentlySelectedGun.myGunClass.BoostCost;
            Notify(currentlySelectedGun.GunName + " boost is now active for the next 24h!");
            SetGunStats();
            if (autorizationCtrl)
            {
                autorizationCtrl.SendGunData(currentlySelectedGun.myGunClass, true);
            }
        }
        else
        {
            Notify("Not enough funds!");
        }
    }

    /// <summary>
    /// Entry point for choosing a gun. It stores the selection and starts the preview transition
    /// with its stats and model.
    /// </summary>
    public void SelectGunPreview(GunLightsaber g)
    {
        cm.PlayEffect("click_button");
        currentlySelectedGun = g;
        SetGunPreview();
    }

    /// <summary>
    /// Reloads the model only when the gun ID changes; reopening the same gun reuses the one
    /// already shown. Knives get a different container rotation than other types. The new instance
    /// stays inactive until InvokeSkinBug, has its materials swapped for preview versions and is
    /// parented with an identity local transform.
    /// </summary>
    private void SetGunPreviewModel()
    {

        if (currentlySelectedGun == null)
        {
            return;
        }
        if (currentlySelectedGun.myGunClass.ID != cachedGunID)
        {
            cachedGunID = currentlySelectedGun.myGunClass.ID;
            if (weaponModelContainer.childCount > 0)
            {
                Destroy(weaponModelContainer.GetChild(0).gameObject);
            }

            GameObject go = Resources.Load<GameObject>(currentlySelectedGun.myGunClass.PathToPrefab);

            if (currentlySelectedGun.myGunClass.Type != GunType.Knife)
            {
                weaponModelContainer.localEulerAngles = new Vector3(-65, 0, 0);
            }
            else
            {
                weaponModelContainer.localEulerAngles = new Vector3(35, 0, 13);
            }

            // When the prefab path does not load, the old model is already destroyed and the
            // container stays empty, while cachedGunID still records the new ID.
            if (go != null)
            {
                go = Instantiate(go);
                go.SetActive(false);
                MeshRenderer[] meshRenderers = go.GetComponentsInChildren<MeshRenderer>();
                Material[] materials;
                for (int i = 0; i < meshRenderers.Length; i++)
                {
                    // Renderer.materials returns a copy of the array, so the edited array must be
                    // assigned back for the swap to take effect.
                    materials = meshRenderers[i].materials;
                    for (int m = 0; m < materials.Length; m++)
                    {
                        Material newMaterial = null;
                        newMaterial = GetWeaponMaterialByName(materials[m].name);
                        if (newMaterial != null)
                        {
                            materials[m] = newMaterial;
                        }
                    }
                    meshRenderers[i].materials = materials;
                }
                go.transform.parent = weaponModelContainer;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
        }
        Invoke("InvokeSkinBug", 0.3f);

    }
    /// <summary>
    /// Unity appends " (Instance)" to the names of instantiated materials, so that suffix is
    /// removed before matching. For example, "Blade (Instance)" looks for "Blade_preview". It
    /// returns null, and logs, when no entry matches.
    /// </summary>
    private Material GetWeaponMaterialByName(string materialName)
    {
        for (int i = 0; i < weaponPreviewMaterial.Length; i++)
        {
            string name = materialName.Replace(" (Instance)", string.Empty);
            if (weaponPreviewMaterial[i].name == name + "_preview")
            {
                return weaponPreviewMaterial[i];
            }
        }
        Debug.LogError("vratio null");
        return null;
    }

    /// <summary>
    /// guns.Initialize runs again before every armory entry, so the weapon grid is rebuilt from the
    /// gun module's current state.
    /// </summary>
    private void MainToArmory()
    {
        guns.Initialize();
        currentTransition = PanelTransition.MainToWeapons;
        Invoke("TransitionToPanel", 0.3f);
        cm.PlayEffect("click_button");
    }

    private void MainToSettings()
    {
        currentTransition = PanelTransition.MainToSettings;
        Invoke("TransitionToPanel", 0.3f);
        cm.PlayEffect("click_button");
    }

    private void MainToProfile()
    {
        currentTransition = PanelTransition.MainToProfile;
        Invoke("TransitionToPanel", 0.3f);
        cm.PlayEffect("click_button");
    }

    /// <summary>
    /// Exactly one bar is active afterwards: the one matching barToActivateOnShow.
    /// </summary>
    private void SwitchNavBar()
    {
        foreach (KeyValuePair<AllNavigationPanels, GameObject> item in allNavBars)
        {
            if (barToActivateOnShow == item.Key)
            {
                item.Value.SetActive(true);
            }
            else
            {
                item.Value.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Slides the whole navigation container down by its own height over 0.3 s. It always starts
    /// from y 0, not from the current position.
    /// </summary>
    private IEnumerator CHideNavBars()
    {
        float timer = 0;
        float time = 0.3f;
        Vector2 navPos = new Vector2(navigationsContainer.anchoredPosition.x, -navigationsContainer.rect.height);

        while (timer < time)
        {
            navigationsContainer.anchoredPosition = Vector2.Lerp(Vector2.zero, navPos, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        navigationsContainer.anchoredPosition = navPos;

    }

    /// <summary>
    /// The visible bar is swapped before the slide, while the container is still off screen. The
    /// slide then runs from wherever the container is back to 0.
    /// </summary>
    private IEnumerator CShowNavBars()
    {
        float timer = 0;
        float time = 0.3f;

        Vector2 navPos = navigationsContainer.anchoredPosition;
        SwitchNavBar();
        while (timer < time)
        {
            navigationsContainer.anchoredPosition = Vector2.Lerp(navPos, Vector2.zero, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        navigationsContainer.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Started and stopped by name, so a repeated call restarts the slide instead of running two at
    /// once.
    /// </summary>
    private void ShowNavBars()
    {
        StopCoroutine("CShowNavBars");
        StartCoroutine("CShowNavBars");
    }
    private void HideNavBars()
    {
        StopCoroutine("CHideNavBars");
        StartCoroutine("CHideNavBars");
    }

    /// <summary>
    /// One show handle and one hide handle serve every panel. Starting any show stops the show in
    /// progress, even one on a different panel; a hide running at the same time is left alone.
    /// </summary>
    private IEnumerator fadeInAnimationCoroutine;
    private IEnumerator fadeOutAnimationCoroutine;

    /// <summary>
    /// Grows the panel's Y scale from 0 to localScale over 0.3 s, then fades its content from 0 to
    /// 1 over another 0.3 s. X and Z are kept as they are, so localScale must equal the panel's
    /// authored Y scale, for example 2.136841 for the armory.
    /// </summary>
    private IEnumerator AnimateWeaponStatsShow(GameObject panel, CanvasGroup childPanelAlpha, float localScale)
    {
        float timer = 0;
        float time = 0.3f;
        childPanelAlpha.alpha = 0;
        panel.SetActive(true);
        cm.PlayEffect("popUp_screen2");
        while (timer < time)
        {
            panel.transform.localScale = new Vector3(panel.transform.localScale.x, Mathf.Lerp(0, localScale, timer / time), panel.transform.localScale.z);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        panel.transform.localScale = new Vector3(panel.transform.localScale.x, localScale, panel.transform.localScale.z);


        timer = 0;
        time = 0.3f;
        childPanelAlpha.alpha = 0;
        while (timer < time)
        {
            childPanelAlpha.alpha = Mathf.Lerp(0, 1, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        childPanelAlpha.alpha = 1;
    }

    /// <summary>
    /// Every Show/Hide pair below uses this pattern. Each pair passes the same panel, content group
    /// and Y scale that SetWorldPanelsForAnimation and TransitionToPanel use for that panel.
    /// </summary>
    private void ShowWeaponStats()
    {
        if (fadeInAnimationCoroutine != null)
        {
            StopCoroutine(fadeInAnimationCoroutine);
        }

        fadeInAnimationCoroutine = AnimateWeaponStatsShow(pnlWeaponStats, pnlWeaponProperties, 2.519515f);
        StartCoroutine(fadeInAnimationCoroutine);
    }

    /// <summary>
    /// The reverse of the show: fade the content out for 0.3 s, collapse Y to 0 for 0.3 s, then
    /// deactivate. The show coroutine re-activates the panel first.
    /// </summary>
    private IEnumerator AnimateWeaponStatsHide(GameObject panel, CanvasGroup childPanelAlpha, float localScale)
    {
        float timer = 0;
        float time = 0.3f;
        cm.PlayEffect("popUp_screen_reverse");
        childPanelAlpha.alpha = 1;
        while (timer < time)
        {
            childPanelAlpha.alpha = Mathf.Lerp(1, 0, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        childPanelAlpha.alpha = 0;

        timer = 0;
        time = 0.3f;
        while (timer < time)
        {
            panel.transform.localScale = new Vector3(panel.transform.localScale.x, Mathf.Lerp(localScale, 0, timer / time), panel.transform.localScale.z);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        panel.transform.localScale = new Vector3(panel.transform.localScale.x, 0, panel.transform.localScale.z);
        panel.SetActive(false);
    }

    private void HideWeaponStats()
    {
        if (fadeOutAnimationCoroutine != null)
        {
            StopCoroutine(fadeOutAnimationCoroutine);
        }
        fadeOutAnimationCoroutine = AnimateWeaponStatsHide(pnlWeaponStats, pnlWeaponProperties, 2.519515f);

        StartCoroutine(fadeOutAnimationCoroutine);
    }

    private void ShowArmoryStats()
    {
        if (fadeInAnimationCoroutine != null)
        {
            StopCoroutine(fadeInAnimationCoroutine);
        }

        fadeInAnimationCoroutine = AnimateWeaponStatsShow(pnlWeaponSelection, pnlArmory, 2.136841f);
        StartCoroutine(fadeInAnimationCoroutine);
    }

    private void HideArmoryStats()
    {
        if (fadeOutAnimationCoroutine != null)
        {
            StopCoroutine(fadeOutAnimationCoroutine);
        }
        fadeOutAnimationCoroutine = AnimateWeaponStatsHide(pnlWeaponSelection, pnlArmory, 2.136841f);

        StartCoroutine(fadeOutAnimationCoroutine);
    }

    private void ShowSettingsStats()
    {
        if (fadeInAnimationCoroutine != null)
        {
            StopCoroutine(fadeInAnimationCoroutine);
        }

        fadeInAnimationCoroutine = AnimateWeaponStatsShow(pnlSettings, settingsStats, 3.013693f);
        StartCoroutine(fadeInAnimationCoroutine);
    }

    private void HideSettingsStats()
    {
        if (fadeOutAnimationCoroutine != null)
        {
            StopCoroutine(fadeOutAnimationCoroutine);
        }
        fadeOutAnimationCoroutine = AnimateWeaponStatsHide(pnlSettings, settingsStats, 3.013693f);

        StartCoroutine(fadeOutAnimationCoroutine);
    }

    private void ShowProfileStats()
    {
        if (fadeInAnimationCoroutine != null)
        {
            StopCoroutine(fadeInAnimationCoroutine);
        }

        fadeInAnimationCoroutine = AnimateWeaponStatsShow(pnlProfile, profileStats, 3.206193f);
        StartCoroutine(fadeInAnimationCoroutine);
        // Re-checks the stored name every time the profile opens. With an empty or rejected name,
        // the nav bars are hidden again.
        CheckNameInput();
    }

    private void HideProfileStats()
    {
        if (fadeOutAnimationCoroutine != null)
        {
            StopCoroutine(fadeOutAnimationCoroutine);
        }

        fadeOutAnimationCoroutine = AnimateWeaponStatsHide(pnlProfile, profileStats, 3.206193f);

        StartCoroutine(fadeOutAnimationCoroutine);
    }

    private void ShowCharacterSelectionStats()
    {
        if (fadeInAnimationCoroutine != null)
        {
            StopCoroutine(fadeInAnimationCoroutine);
        }

        fadeInAnimationCoroutine = AnimateWeaponStatsShow(pnlCharacterSelection, characterSelectionStats, 3.206193f);
        StartCoroutine(fadeInAnimationCoroutine);
    }

    private void HideCharacterSelectionStats()
    {
        if (fadeOutAnimationCoroutine != null)
        {
            StopCoroutine(fadeOutAnimationCoroutine);
        }

        fadeOutAnimationCoroutine = AnimateWeaponStatsHide(pnlCharacterSelection, characterSelectionStats, 3.206193f);

        StartCoroutine(fadeOutAnimationCoroutine);
    }

    private void ShowTopTenStats()
    {
        if (fadeInAnimationCoroutine != null)
        {
            StopCoroutine(fadeInAnimationCoroutine);
        }

        fadeInAnimationCoroutine = AnimateWeaponStatsShow(pnlTopTen, topTenStats, 3.206193f);
        StartCoroutine(fadeInAnimationCoroutine);
    }

    private void HideTopTenStats()
    {
        if (fadeOutAnimationCoroutine != null)
        {
            StopCoroutine(fadeOutAnimationCoroutine);
        }

        fadeOutAnimationCoroutine = AnimateWeaponStatsHide(pnlTopTen, topTenStats, 3.206193f);

        StartCoroutine(fadeOutAnimationCoroutine);
    }

    private void ShowAchievementsStats()
    {
        if (fadeInAnimationCoroutine != null)
        {
            StopCoroutine(fadeInAnimationCoroutine);
        }

        fadeInAnimationCoroutine = AnimateWeaponStatsShow(pnlAchievements, achievementStats, 3.206193f);
        StartCoroutine(fadeInAnimationCoroutine);
    }

    private void HideAchievementsStats()
    {
        if (fadeOutAnimationCoroutine != null)
        {
            StopCoroutine(fadeOutAnimationCoroutine);
        }

        fadeOutAnimationCoroutine = AnimateWeaponStatsHide(pnlAchievements, achievementStats, 3.206193f);

        StartCoroutine(fadeOutAnimationCoroutine);
    }

    private void ShowMapPurchaseStats()
    {
        if (fadeInAnimationCoroutine != null)
        {
            StopCoroutine(fadeInAnimationCoroutine);
        }

        // The map purchase panel uses a Y scale of 1, matching SetWorldPanelsForAnimation.
        fadeInAnimationCoroutine = AnimateWeaponStatsShow(pnlMapPurchaseConfirmationPanel, mapPurchaseStats, 1);
        StartCoroutine(fadeInAnimationCoroutine);
    }

    private void HideMapPurchaseStats()
    {
        if (fadeOutAnimationCoroutine != null)
        {
            StopCoroutine(fadeOutAnimationCoroutine);
        }

        fadeOutAnimationCoroutine = AnimateWeaponStatsHide(pnlMapPurchaseConfirmationPanel, mapPurchaseStats, 1);

        StartCoroutine(fadeOutAnimationCoroutine);
    }

    /// <summary>
    /// Collapses each animated panel to a Y scale of 0 and deactivates it, so its first show grows
    /// from nothing. The X and Z values must match the constants used by the matching Show/Hide
    /// calls.
    /// </summary>
    private void SetWorldPanelsForAnimation()
    {
        pnlWeaponStats.transform.localScale = new Vector3(2.519515f, 0, 2.519515f);
        pnlWeaponSelection.transform.localScale = new Vector3(2.136841f, 0, 2.136841f);
        pnlSettings.transform.localScale = new Vector3(3.013693f, 0, 3.013693f);
        pnlProfile.transform.localScale = new Vector3(3.206193f, 0, 3.206193f);
        pnlCharacterSelection.transform.localScale = new Vector3(3.206193f, 0, 3.206193f);
        pnlTopTen.transform.localScale = new Vector3(3.206193f, 0, 3.206193f);
        pnlMapPurchaseConfirmationPanel.transform.localScale = new Vector3(1, 0, 1);
        pnlAchievements.transform.localScale = new Vector3(3.206193f, 0, 3.206193f);

        Helpers.SetActive(false, pnlWeaponStats, pnlWeaponSelection, pnlSettings, pnlProfile, pnlCharacterSelection, pnlTopTen, pnlMapPurchaseConfirmationPanel, pnlAchievements);
    }

    /// <summary>
    /// Clones the template once per map and labels it. Locked maps keep their lock overlay, with
    /// the unlock button bound to the dialog. The last step selects map 0, so the map list must
    /// hold at least one map.
    /// </summary>
    private void GenerateMaps()
    {
        for (int i = 0; i < Helpers.DataCont.allMapsForGame.MapsForGame.Count; i++)
        {
            GameObject go = Instantiate(mapButtonPrefab);
            go.SetActive(true);
            // Setting transform.parent keeps the world transform, so local rotation, scale and z
            // are reset afterwards to line the button up with the scroller.
            go.transform.parent = mapButtonsParent;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
            RawImage mapImage = go.transform.Find("mapImage").GetComponent<RawImage>();
            TextMeshProUGUI txtMapName = go.transform.Find("txtMapName").GetComponent<TextMeshProUGUI>();
            mapImage.texture = Resources.Load<Texture2D>(Helpers.DataCont.allMapsForGame.MapsForGame[i].TexturePath);
            txtMapName.text = Helpers.DataCont.allMapsForGame.MapsForGame[i].mapName;
            Button btn = go.GetComponent<Button>();
            // The subscriber helper copies the index and map into its own parameters. A lambda
            // written directly in this for loop would capture the shared i and see its final
            // value.
            MapButtonEventSubscriber(btn, Helpers.DataCont.allMapsForGame.MapsForGame[i], i, mapImage);
            GameObject lockPanel = mapImage.transform.parent.Find("pnlLocked").gameObject;
            if (Helpers.DataCont.allMapsForGame.MapsForGame[i].Unlocked)
            {
                lockPanel.SetActive(false);
            }
            else
            {
                Button unlockBtn = lockPanel.transform.Find("btnUnlock").GetComponent<Button>();
                MapUnlockEventSubscriber(unlockBtn, i, lockPanel);
            }

        }
        SelectMap(Helpers.DataCont.allMapsForGame.MapsForGame[0], 0);
    }

    private void MapButtonEventSubscriber(Button btn, Map m, int selectedIndex, RawImage img)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { SelectMap(m, selectedIndex, img); });
    }
    private void MapUnlockEventSubscriber(Button btn, int selectedIndex, GameObject lockPanel)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { UnlockMapConfirmationDialog(selectedIndex, lockPanel); });
    }

    /// <summary>
    /// Cancels any pending close so the panel is not deactivated just after it reopens. Content
    /// alpha starts at 0 for the fade-in, and the Yes button is rebound to this map and this lock
    /// overlay.
    /// </summary>
    private void UnlockMapConfirmationDialog(int index, GameObject lockPanel)
    {
        CancelInvoke("TurnOffMapBlockPanel");
        mapPurchaseStats.alpha = 0;
        txtMapPurchaseText.text = "Do you want to unlock " + Helpers.DataCont.allMapsForGame.MapsForGame[index].mapName + " for " + Helpers.DataCont.allMapsForGame.MapsForGame[index].Price;
        pnlMapBuyConfirmation.gameObject.SetActive(true);
        btnPurchaseMap.onClick.RemoveAllListeners();
        btnPurchaseMap.onClick.AddListener(() => { UnlockMap(index, lockPanel); });
        btnCancelMapPurchase.onClick.AddListener(() => { CancelMapPurchase(); });
        ShowMapPurchaseStats();
    }

    /// <summary>
    /// On success: deduct Price, mark the map unlocked, persist it, hide its lock overlay, close
    /// the dialog and sync the map to the server. On failure, only a notice and the close.
    /// </summary>
    private void UnlockMap(int index, GameObject lockPanel)
    {
        if (shop.Crystals >= Helpers.DataCont.allMapsForGame.MapsForGame[index].Price)
        {
            cm.PlayEffect("confirm_button");
            shop.Crystals -= Helpers.DataCont.allMapsForGame.MapsForGame[index].Price;
            Helpers.DataCont.allMapsForGame.MapsForGame[index].unlocked = true;
            // Saved as the main menu saves the same unlock.
            Helpers.DataCont.SaveMapDataToPlayerPrefs(Helpers.DataCont.allMapsForGame.MapsForGame[index].Name);
            lockPanel.SetActive(false);
            Notify(Helpers.DataCont.allMapsForGame.MapsForGame[index].mapName + " Unlocked!");
            CancelMapPurchase();
            if (autorizationCtrl)
            {
                autorizationCtrl.SetMapData(Helpers.DataCont.allMapsForGame.MapsForGame[index], true);
            }
        }
        else
        {
            Notify("Not enough funds!");
            CancelMapPurchase();
        }

    }

    /// <summary>
    /// The hide animation takes 0.6 s. The outer panel is deactivated 1 s later, after the
    /// animation finishes. Any earlier pending close is cancelled first so only one is queued.
    /// </summary>
    private void CancelMapPurchase()
    {
        HideMapPurchaseStats();
        CancelInvoke("TurnOffMapBlockPanel");
        Invoke("TurnOffMapBlockPanel", 1);
    }

    private void TurnOffMapBlockPanel()
    {
        pnlMapBuyConfirmation.SetActive(false);
    }

    /// <summary>
    /// Reuses the clicked button's texture when one is passed, otherwise loads it from the path.
    /// The position in the map list becomes Constants.SELECTED_MAP_SCENE_INDEX, and GoToBattle and
    /// the splash screen add 1 to it.
    /// </summary>
    private void SelectMap(Map m, int selectedIndex, RawImage img = null)
    {
        Texture2D rawImageTexture = null;
        if (img != null && img.texture != null)
        {
            rawImageTexture = (Texture2D)img.texture;
        }
        else
        {
            rawImageTexture = Resources.Load<Texture2D>(m.TexturePath);
        }
        txtMapName.text = m.mapName;
        txtMapDescription.text = m.mapDescription;
        imgMapPreview.texture = rawImageTexture;

        //ovo je ID level-a novi!
        Constants.SELECTED_MAP_SCENE_INDEX = selectedIndex;
        cm.PlayEffect("confirm_button");
    }
    /// <summary>
    /// Map selection uses its own Back-and-Battle bar and buttons, not the shared back button. The
    /// team mode is forced to 1 each time. Without a valid name, the profile opens instead.
    /// </summary>
    private void MainToMapSelection()
    {
        cm.PlayEffect("click_button");
        if (playerName != string.Empty)
        {
            barToActivateOnShow = AllNavigationPanels.BackAndBattle;
            HideNavBars();
            menuCamera3D.clip = GetTransitionByClip("MainToMapSelection");
            menuCamera3D.Play();
            Invoke("ShowNavBars", menuCamera3D.clip.length);
            TeamDeath = 1;
        }
        else
        {
            MainToProfile();
        }
    }

    /// <summary>
    /// The purchase dialog is closed too if it is open, so it does not stay up on the main view.
    /// </summary>
    private void MapSelectionToMain()
    {
        cm.PlayEffect("click_button");
        barToActivateOnShow = AllNavigationPanels.Main;
        HideNavBars();
        menuCamera3D.clip = GetTransitionByClip("MapSelectionToMain");
        menuCamera3D.Play();
        Invoke("ShowNavBars", menuCamera3D.clip.length);
        if (pnlMapBuyConfirmation.activeSelf)
        {
            CancelMapPurchase();
        }
    }

    private void ProfileToCharacterSelection()
    {
        currentTransition = PanelTransition.ProfileToCharacterSelection;
        Invoke("TransitionToPanel", 0.3f);
        cm.PlayEffect("click_button");
    }

    private void ProfileToTopTen()
    {
        cm.PlayEffect("click_button");
        currentTransition = PanelTransition.ProfileToTopTen;
        Invoke("TransitionToPanel", 0.3f);
        GetTopTen();
    }

    public void ProfileToAchievements()
    {
        cm.PlayEffect("click_button");
        currentTransition = PanelTransition.ProfileToAchievements;
        Invoke("TransitionToPanel", 0.3f);
    }

    private void ToggleMute()
    {
        if (cm != null)
        {
            cm.Mute = tglMuteSound.IsOn;
        }
    }

    /// <summary>
    /// ranks[0] is the current rank and ranks[1] the next one, or null at the top rank. At the top,
    /// min and max are both the current rank's requirement. The label shows the range bounds, not
    /// the current points: with 100 required now and 250 for the next rank, it reads "Experience
    /// 100 / 250".
    /// </summary>
    private void SetExperienceRankingAndLevel()
    {

        Rank[] ranks = rankManager.GetRankFromPoints(AchivementPoints);
        sldPlayerXPProfile.minValue = ranks[0].pointsRequired;
        sldPlayerExperienceOverlay.minValue = ranks[0].pointsRequired;
        txtPlayerLevel.text = ranks[0].level.ToString();
        txtPlayerLevelProfile.text = "Level " + ranks[0].level;
        txtRanking.text = ranks[0].rankName;
        if (ranks[1] != null)
        {
            sldPlayerXPProfile.maxValue = ranks[1].pointsRequired;
            sldPlayerExperienceOverlay.maxValue = ranks[1].pointsRequired;
            tbxNextRankProfile.text = ranks[1].rankName;
        }
        else
        {
            sldPlayerXPProfile.maxValue = ranks[0].pointsRequired;
            sldPlayerExperienceOverlay.maxValue = ranks[0].pointsRequired;
        }
        lblPlayerExpirience.text = "Experience " + sldPlayerXPProfile.minValue + " / "  + sldPlayerXPProfile.maxValue;
        sldPlayerXPProfile.value = AchivementPoints;
        sldPlayerExperienceOverlay.value = AchivementPoints;
    }
    /// <summary>
    /// Removes spaces and every non-letter, so "Jo hn_42!" becomes "John". An empty result clears
    /// the name and hides the bars. A result containing a filter word also clears it and saves the
    /// empty value. Otherwise the name is saved to PlayerPrefs and the bars are shown.
    /// </summary>
    private void CheckNameInput()
    {
        string playNameInput = tbxPlayerNameProfile.text.Replace(" ", string.Empty);
        playNameInput.ToLower();
        List<char> removeChars = new List<char>();
        // Non-letters are collected first and then removed with Replace, which removes every
        // occurrence. A character that appears twice is simply replaced twice.
        for (int i = playNameInput.Length - 1; i >= 0; i--)
        {
            if (!char.IsLetter(playNameInput[i]))
            {
                removeChars.Add(playNameInput[i]);
            }
        }
        for (int i = 0; i < removeChars.Count; i++)
        {
            playNameInput = playNameInput.Replace(removeChars[i].ToString(), string.Empty);
        }
       
        if (playNameInput.Length == 0)
        {
            HideNavBars();
            playerName = playNameInput;
            txtPlayerNameProfile.text = playerName;
            txtPlayerNameOverlay.text = playerName;
            tbxPlayerNameProfile.text = playerName;
            Notify("ENTER PLAYER NAME");
        }
        else if (!CotnainsMatureLanguage(playNameInput))
        {
            playerName = playNameInput;
            txtPlayerNameProfile.text = playerName;
            txtPlayerNameOverlay.text = playerName;
            tbxPlayerNameProfile.text = playerName;
            PlayerPrefs.SetString("playerName", playerName);
            ShowNavBars();
        }
        else
        {
            HideNavBars();
            playerName = string.Empty;
            txtPlayerNameProfile.text = playerName;
            txtPlayerNameOverlay.text = playerName;
            tbxPlayerNameProfile.text = playerName;
            PlayerPrefs.SetString("playerName", playerName);
            Notify("Invalid Name");
        }
    }
    /// <summary>
    /// Only copies the stored name into the three name fields. It does not re-validate it or change
    /// the nav bars.
    /// </summary>
    private void SetName()
    {
        if (PlayerPrefs.HasKey("playerName") == true)
        {
            playerName = PlayerPrefs.GetString("playerName");
        }
        else
        {
            playerName = string.Empty;
        }
        tbxPlayerNameProfile.text = playerName;
        txtPlayerNameProfile.text = playerName;
        txtPlayerNameOverlay.text = playerName;
    }
    /// <summary>
    /// Creates the singleton and calls its Awake by hand when none exists yet, then attaches
    /// DisplayAchievement as the handler for granted achievements.
    /// </summary>
    private void SetupAchievementsSingletonAndEvents()
    {
        if (Achivements.singleton == null)
        {
            Achivements.singleton = new Achivements();
            Achivements.singleton.Awake();
        }
        Achivements.singleton.ResetAllGUIEventListeners();
        Achivements.singleton.onAchievementGranted += new Achivements.AchievementGranted(DisplayAchievement);
    }
    /// <summary>
    /// Requires serverCtrl.canConnect. A locked selected map does nothing at all. Otherwise the
    /// deathmatch flag follows TeamDeath, the splash shows texture index + 1, and a room search for
    /// the selected map starts.
    /// </summary>
    private void GoToBattle()
    {
        cm.PlayEffect("confirm_button");
        if (serverCtrl.canConnect)
        {
            if (Helpers.DataCont.allMapsForGame.mapsForGame[Constants.SELECTED_MAP_SCENE_INDEX].Unlocked)
            {
                if(TeamDeath == 1)
                {
                    Constants.DEATHMACH = true;
                }
                else
                {
                    Constants.DEATHMACH = false;
                }
                splashScreenLS.ChangeTexture(Constants.SELECTED_MAP_SCENE_INDEX + 1);
                splashScreenLS.transform.parent.gameObject.SetActive(true);
                serverCtrl.GetActiveRoomsGlobal(Constants.SELECTED_MAP_SCENE_INDEX, "Shooter");
            }
        }
        else
        {
            splashScreenLS.transform.parent.gameObject.SetActive(false);
            Notify("Check your internet connection!");
        }
    }
    /// <summary>
    /// Only the deathmatch path goes on to create a room and start the level.
    /// </summary>
    public void TeamFromGlobalRooms()
    {
        if (!Constants.DEATHMACH)
        {
            Debug.LogError("Ovde ne sme da udje dok se testira");
        }
        else
        {
            CreateDeathMatch();
        }
    }
    /// <summary>
    /// The room is created under the current playerName, and then the level splash starts for the
    /// same map index.
    /// </summary>
    public void CreateDeathMatch()
    {
        serverCtrl.CreateRoomGlobal(playerName, 10, Constants.SELECTED_MAP_SCENE_INDEX);
        StartLevel(Constants.SELECTED_MAP_SCENE_INDEX);
    }
    /// <summary>
    /// The splash level number is the map index plus 1, the same offset GoToBattle uses for the
    /// splash texture.
    /// </summary>
    public void StartLevel(int level)
    {
        splashScreenLS.transform.parent.gameObject.SetActive(true);
        splashScreenLS.StartSplash(level+1);
    }

    /// <summary>
    /// Same ID: no change. Empty character list: logs and returns. Otherwise the old model is
    /// destroyed. An ID not found in the data falls back to the first available character. The
    /// saved value is selectedPlayerModelIndex, which InstantiatePlayerModelByIndex has just set to
    /// the ID actually shown.
    /// </summary>
    private void SelectCharacterModel(int id)
    {
        if (selectedPlayerModelIndex == id)
        {
            return;
        }
        if (Helpers.CharactersData.allCharactersAvailable.Count == 0)
        {
            Debug.LogError("CharactersData nije setovan!!");
            return;
        }
        cm.PlayEffect("confirm_button");
        ClearModelContainers();

        CharacterData cd = Helpers.CharactersData.GetCharDataById(id);
        if (cd != null)
        {
            InstantiatePlayerModelByIndex(id);
            PlayerPrefs.SetInt("AvatarSkin", selectedPlayerModelIndex);
        }
        else if (Helpers.CharactersData.allCharactersAvailable.Count > 0)
        {
            InstantiatePlayerModelByIndex(Helpers.CharactersData.allCharactersAvailable[0].ID);
            PlayerPrefs.SetInt("AvatarSkin", selectedPlayerModelIndex);
        }
    }

    private void LoadSavedCharacterModel()
    {
        if (PlayerPrefs.HasKey("AvatarSkin"))
        {
            int id = PlayerPrefs.GetInt("AvatarSkin");
            SelectCharacterModel(id);
        }
        else if (Helpers.CharactersData.allCharactersAvailable.Count > 0)
        {
            SelectCharacterModel(Helpers.CharactersData.allCharactersAvailable[0].ID);

        }
        else
        {
            Debug.LogError("NO CHARACTERS SELECTED IN CHARACTER DATA!");
        }
    }

    /// <summary>
    /// The parameter is a character ID passed to GetCharDataById, not a list index. The prefab
    /// loads from "Characters/" + PrefabPath, and the ID is recorded only after it is instantiated.
    /// </summary>
    private void InstantiatePlayerModelByIndex(int index)
    {
        CharacterData cd = Helpers.CharactersData.GetCharDataById(index);
        if (cd == null)
            return;
        GameObject go = Resources.Load<GameObject>("Characters/" + cd.PrefabPath);
        go = Instantiate(go);
        go.transform.parent = playerModelContainer;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        selectedPlayerModelIndex = cd.ID;
    }

    /// <summary>
    /// Destroys the children from last to first, so the indices stay valid while iterating.
    /// </summary>
    private void ClearModelContainers()
    {
        if (playerModelContainer.childCount > 0)
        {
            for (int i = playerModelContainer.childCount - 1; i >= 0; i--)
            {
                Destroy(playerModelContainer.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Every character gets a button, locked ones with the "Locked" sprite variant. A locked
    /// character can still be selected for viewing, but the back button will not leave while it is
    /// selected. The saved or default model loads once the buttons exist.
    /// </summary>
    private void GenerateCharacterSelectionGUI()
    {
        if (Helpers.CharactersData.allCharactersAvailable == null)
        {
            return;
        }
        for (int i = 0; i < Helpers.CharactersData.allCharactersAvailable.Count; i++)
        {
            GameObject go = Instantiate(charSelectionGUIPrefab);
            go.SetActive(true);
            go.transform.parent = charSelectionGUIParent;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
            Button btn = go.GetComponent<Button>();
            if (Helpers.CharactersData.allCharactersAvailable[i].Unlocked)
            {
                btn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Sprites/" + Helpers.CharactersData.allCharactersAvailable[i].PrefabPath);
            }
            else
            {
                btn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Characters/Sprites/" + Helpers.CharactersData.allCharactersAvailable[i].PrefabPath + "Locked");
            }
            CharacterSelectionButtonSubscrber(btn, Helpers.CharactersData.allCharactersAvailable[i].ID);
        }
        LoadSavedCharacterModel();

    }
    private void CharacterSelectionButtonSubscrber(Button btn, int id)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { SelectCharacterModel(id); });
    }

    /// <summary>
    /// Restarted by name, so a second click cancels the request still in flight.
    /// </summary>
    private void GetTopTen()
    {   StopCoroutine("TopTen");
        StartCoroutine("TopTen");
    }

    /// <summary>
    /// When the request fails, the list stays empty. The pool is still cleared, so the old rows
    /// disappear and nothing is shown. Rows are numbered from 1 in the order returned, and the row
    /// whose nick equals playerName is tinted red.
    /// </summary>
    IEnumerator TopTen()
    {
        List<object> topTenAL = new List<object>();
        WWW www = new WWW("http://game-server.example:11148/Service/UserService/GetTop/" + 4073);

        yield return www;

        if (www.error == null)
        {
            topTenAL = (List<object>)MiniJSON.MiniJsonExtensions.listFromJsonMiniJSON(GetStringForResponse(www.text));
        }

        Helpers.ClearPool(topTenPool);
        int i = 1;
        foreach (Dictionary<string, object> ht in topTenAL)
        {
            string nick = ht["Nick"] == null ? string.Empty : ht["Nick"].ToString().Trim();
            string email = ht["Email"] == null ? string.Empty : ht["Email"].ToString().Trim();
            string score = ht["Score"] == null ? string.Empty : ht["Score"].ToString().Trim();
            GameObject go = Helpers.GetFromPool(topTenPrefab, topTenParent, ref topTenPool);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
            go.transform.localScale = Vector3.one;
            Image img = go.GetComponent<Image>();
            TextMeshProUGUI txtPName = go.transform.Find("txtName").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI txtPScore = go.transform.Find("txtScore").GetComponent<TextMeshProUGUI>();
            txtPName.text = i+ ". " + nick;
            txtPScore.text = score;
            if (nick == playerName)
            {
                img.color = Color.red;
            }
            else
            {
                img.color = Color.white;
            }
            i++;
        }
        i = 1;
    }

    /// <summary>
    /// Parses the text as XML and returns the inner text of the first element named "string".
    /// Setting XmlResolver to null stops the document from resolving external entities.
    /// "&lt;string&gt;abc&lt;/string&gt;" gives "abc". Empty text is returned unchanged, and
    /// malformed XML throws XmlException.
    /// </summary>
    public static string GetStringForResponse(string text)
    {
        if (text != string.Empty)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(text);
            return doc.GetElementsByTagName("string")[0].InnerText;
        }
        return text;
    }

    /// <summary>
    /// The separator becomes a set of single characters, so lines split on any \r or \n, and the
    /// empty pieces this creates are skipped. Each entry loses spaces and asterisks and is
    /// lower-cased, so "bad word*" is stored as "badword". The languageFilter text asset must
    /// exist; a missing one throws when its text is read.
    /// </summary>
    private void GenerateMatureLanguageFilters()
    {
        TextAsset t = Resources.Load<TextAsset>("languageFilter");
        var separator = System.Environment.NewLine + "\n\r";
        string[] lines = t.text.Split(separator.ToCharArray());
        for (int i = 0; i < lines.Length; i++)
        {
            string indexLine = lines[i].Replace(" ", string.Empty);
            string finalLine = indexLine.Replace("*", string.Empty);
            string lowerCase = finalLine.ToLower();
            if (!string.IsNullOrEmpty(lowerCase))
            {
                    matureWords.Add(lowerCase);
            }
        }
        if (matureWords.Count > 0)
        {
            FPS.color = Color.green;
        }
        else
        {
            FPS.color = Color.red;
        }
    }

    /// <summary>
    /// Matches substrings case-insensitively, so a name that merely contains a filter word is
    /// rejected as well.
    /// </summary>
    private bool CotnainsMatureLanguage(string s)
    {
        if (matureWords != null)
        {
            string lower = s.ToLower();
            for (int i = 0; i < matureWords.Count; i++)
            {
                if (lower.Contains(matureWords[i].ToLower()))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Any message in progress is cut off and replaced: StopNotify resets the bar and text before
    /// the new text is set.
    /// </summary>
    public void Notify(string text)
    {
        StopNotify();
        txtNotification.text = text;
        StartCoroutine("CNotification");
    }
    private void StopNotify()
    {
        StopCoroutine("CNotification");
        sldNotification.value = 0;
        txtNotification.text = string.Empty;
    }
    /// <summary>
    /// 0.3 s in, 2 s hold, 0.3 s out. Changing fillOrigin between the phases changes the edge the
    /// fill is anchored to when it grows and when it shrinks.
    /// </summary>
    private IEnumerator CNotification()
    {
        float timer = 0;
        float time = 0.3f;
        fillOrigin.fillOrigin = 0;
        while (timer < time)
        {
            sldNotification.value = Mathf.Lerp(0, 1, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        sldNotification.value = 1;
        yield return new WaitForSeconds(2);
        timer = 0;
        time = 0.3f;
        fillOrigin.fillOrigin = 1;
        while (timer < time)
        {
            sldNotification.value = Mathf.Lerp(1, 0, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        sldNotification.value = 0;
    }

    /// <summary>
    /// Uses the timeAndDateNow stored by an earlier finished request plus GUN_BOOST_DURATION hours.
    /// The request started here only refreshes the value for later calls.
    /// </summary>
    public string GetBoostEndTime()
    {
        StartCoroutine(GetTimeDate(true));
        string timeNow = PlayerPrefs.GetString("timeAndDateNow");
        DateTime currentTime = Helpers.GetTimeFromString(timeNow);
        currentTime = currentTime.AddHours(Constants.GUN_BOOST_DURATION);
        return currentTime.ToString();
    }

    private void PoolWeaponSkins()
    {
        weaponSkinsPool = new List<GameObject>();
        Helpers.Pool(weaponSkinsPrefab, weaponSkinsParent, ref weaponSkinsPool, 10);
    }

    /// <summary>
    /// Each skin shows its level requirement and price unless it is already unlocked and the gun
    /// has reached its level; then both labels are blank. Each button passes the skin's array index
    /// to the handler.
    /// </summary>
    private void SetupSkinsForWeapon()
    {
        if (currentlySelectedGun == null)
        {
            return;
        }
        Helpers.ClearPool(weaponSkinsPool);
        for (int i = 0; i < currentlySelectedGun.myGunClass.skins.Length; i++)
        {
            GameObject go = Helpers.GetFromPool(weaponSkinsPrefab, weaponSkinsParent, ref weaponSkinsPool);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            RawImage weaponSkin = go.transform.Find("weaponImage").GetComponent<RawImage>();
            TextMeshProUGUI level = go.transform.Find("pnlPrices/txtLevel").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI skinPrice = go.transform.Find("pnlPrices/txtSkinPrice").GetComponent<TextMeshProUGUI>();
            weaponSkin.texture = Resources.Load<Texture2D>(currentlySelectedGun.myGunClass.skins[i].pathToIcon);
            level.text = "Level " + currentlySelectedGun.myGunClass.skins[i].availableAt;
            skinPrice.text = currentlySelectedGun.myGunClass.skins[i].price + " " ;

            Button btn = go.GetComponent<Button>();
            WeaponSkinEventSubscriber(btn, i);

            if (currentlySelectedGun.myGunClass.skins[i].availableAt <= currentlySelectedGun.myGunClass.GunLevel && currentlySelectedGun.myGunClass.skins[i].unlocked)
            {
                level.text = string.Empty;
                skinPrice.text = string.Empty;
            }
            else
            {
                level.text = "Level " + currentlySelectedGun.myGunClass.skins[i].availableAt;
                skinPrice.text = currentlySelectedGun.myGunClass.skins[i].price + " ";
            }
        }
    }

    private void WeaponSkinEventSubscriber(Button btn, int skinIndex)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { SelectOrPurchaseWeaponSkin(skinIndex); });
    }

    /// <summary>
    /// Three cases by availability and ownership. Available but not bought: preview the skin and
    /// open the confirm dialog bound to BuySkin. Available and owned: apply it and save idSkin. Not
    /// yet reached: preview only. The save path depends on Constants.MORE_CHARACTERS.
    /// </summary>
    private void SelectOrPurchaseWeaponSkin(int skinIndex)
    {
        if (currentlySelectedGun.myGunClass.skins[skinIndex].availableAt <= currentlySelectedGun.myGunClass.GunLevel && currentlySelectedGun.myGunClass.skins[skinIndex].unlocked == false)
        {
            btnYesUnlockSkin.onClick.RemoveAllListeners();
            btnYesUnlockSkin.onClick.AddListener(() => { BuySkin(skinIndex); });
            ChangeWeaponSkin(skinIndex);
            pnlConfirmUnlockSkin.SetActive(true);
        }
        else if (currentlySelectedGun.myGunClass.skins[skinIndex].availableAt <= currentlySelectedGun.myGunClass.GunLevel && currentlySelectedGun.myGunClass.skins[skinIndex].unlocked == true)
        {
            ChangeWeaponSkin(skinIndex);
            currentlySelectedGun.myGunClass.idSkin = currentlySelectedGun.myGunClass.skins[skinIndex].id;
            if (!Constants.MORE_CHARACTERS)
            {
                Helpers.DataCont.SaveGunDataToPlayerPrefs();
            }
            else
            {
                Helpers.DataCont.SaveCharacterSpecificWeapons();
            }
        }
        else
        {
            ChangeWeaponSkin(skinIndex);
        }
    }

    /// <summary>
    /// Gun data is saved and the dialog closed on both success and failure. On success, SetGunStats
    /// rebuilds the skin list so the bought skin loses its price label.
    /// </summary>
    private void BuySkin(int skinIndex)
    {
        if (shop.Crystals >= currentlySelectedGun.myGunClass.skins[skinIndex].price)
        {
            shop.Crystals -= currentlySelectedGun.myGunClass.skins[skinIndex].price;
            currentlySelectedGun.myGunClass.skins[skinIndex].unlocked = true;
            currentlySelectedGun.myGunClass.idSkin = currentlySelectedGun.myGunClass.skins[skinIndex].id;
            Notify("Skin Unlocked!");
            SetGunStats();
        }
        else
        {
            Notify("Not enough crystals!");
        }

        if (!Constants.MORE_CHARACTERS)
        {
            Helpers.DataCont.SaveGunDataToPlayerPrefs();
        }
        else
        {
            Helpers.DataCont.SaveCharacterSpecificWeapons();
        }
        CloseSkinPurchase();
    }

    private void CloseSkinPurchase()
    {
        pnlConfirmUnlockSkin.SetActive(false);
    }

    /// <summary>
    /// Non-knife weapons get the skin as the main texture of every material. Knives only change the
    /// emission map on materials whose names contain a fixed substring. The container must already
    /// hold a model.
    /// </summary>
    private void ChangeWeaponSkin(int skinIndex)
    {
        GameObject weaponModel = weaponModelContainer.GetChild(0).gameObject;
        if (weaponModel == null)
        {
            return;
        }
        Texture t = Resources.Load<Texture>(currentlySelectedGun.myGunClass.skins[skinIndex].path);
        MeshRenderer[] meshes = weaponModel.GetComponentsInChildren<MeshRenderer>();
        Material[] materials;
        if (currentlySelectedGun.myGunClass.Type != GunType.Knife)
        {
            for (int i = 0; i < meshes.Length; i++)
            {
                materials = meshes[i].materials;
                for (int m = 0; m < materials.Length; m++)
                {
                    materials[m].mainTexture = t;
                }
                meshes[i].materials = materials;
            }
        }
        else
        {
            for (int i = 0; i < meshes.Length; i++)
            {
                materials = meshes[i].materials;
                for (int m = 0; m < materials.Length; m++)
                {
                    if (materials[m].name.Contains("secivo"))
                    {
                        materials[m].SetTexture("_EmissionMap", t);
                    }
                }
                meshes[i].materials = materials;
            }
        }
    }

    /// <summary>
    /// One entry of each kind is pooled up front. Buttons are built in the order Kills, Maps,
    /// Weapons, Other, and the list opens on Weapons.
    /// </summary>
    private void SetupAchievements()
    {
        achievementCategoriesPool = new List<GameObject>();
        Helpers.Pool(achievementCategoryPrefab, achievementCategoryParent, ref achievementCategoriesPool, 1);
        achievementsPool = new List<GameObject>();
        Helpers.Pool(achievementPrefab, achievementParent, ref achievementsPool, 1);

        AchievementCategory[] cats = (AchievementCategory[])Enum.GetValues(typeof(AchievementCategory));
        AchievementCategory[] cats1 = new AchievementCategory[] { AchievementCategory.Kills, AchievementCategory.Maps, AchievementCategory.Weapons, AchievementCategory.Other };
        for (int i = 0; i < cats1.Length; i++)
        {
            GameObject go = Helpers.GetFromPool(achievementCategoryPrefab, achievementCategoryParent, ref achievementCategoriesPool);
            TextMeshProUGUI txtName = go.transform.Find("txtName").GetComponent<TextMeshProUGUI>();
            txtName.text = cats1[i].ToString();
            Button btn = go.GetComponent<Button>();
            switch (cats1[i])
            {
                case AchievementCategory.Weapons:
                    AchievementCategoryBinder(btn, cats1[i], new Achivements.AchievementType[] { Achivements.AchievementType.WeaponKill, Achivements.AchievementType.WeaponUpgrade });
                    break;
                case AchievementCategory.Maps:
                    AchievementCategoryBinder(btn, cats1[i], new Achivements.AchievementType[] { Achivements.AchievementType.MapPlay, Achivements.AchievementType.MapWin });
                    break;
                case AchievementCategory.Exploration:
                    AchievementCategoryBinder(btn, cats1[i], new Achivements.AchievementType[] { Achivements.AchievementType.Secret });
                    break;
                case AchievementCategory.Kills:
                    AchievementCategoryBinder(btn, cats1[i], new Achivements.AchievementType[] { Achivements.AchievementType.KillsPlayers, Achivements.AchievementType.KillsMonsters });
                    break;
                case AchievementCategory.Other:
                    AchievementCategoryBinder(btn, cats1[i], new Achivements.AchievementType[] { Achivements.AchievementType.Others, Achivements.AchievementType.Supplements });
                    break;
                default:
                    break;
            }
        }
        SelectAchievementsByCategory(AchievementCategory.Weapons, new Achivements.AchievementType[] { Achivements.AchievementType.WeaponKill, Achivements.AchievementType.WeaponUpgrade});
    }

    private void AchievementCategoryBinder(Button btn, AchievementCategory aCat, Achivements.AchievementType[] list)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { SelectAchievementsByCategory(aCat, list); });
    }

    /// <summary>
    /// A category is highlighted by comparing each button's label with the enum name: the match
    /// turns white, the rest take a colour parsed from a hex string.
    /// </summary>
    private void SelectAchievementsByCategory(AchievementCategory aCat, Achivements.AchievementType[] list)
    {
        for (int i = 0; i < achievementCategoriesPool.Count; i++)
        {
            TextMeshProUGUI txtName = achievementCategoriesPool[i].transform.Find("txtName").GetComponent<TextMeshProUGUI>();
            if (txtName.text == aCat.ToString())
            {
                txtName.color = Color.white;
            }
            else
            {
                txtName.color = Helpers.GetColorFromHex("E48C28FF");
            }
        }
        cm.PlayEffect("click_button");
        GetAchievements(list);
    }
    /// <summary>
    /// Only the Crystal sidebar button is built, and it is instantiated directly, not pooled. The
    /// initial GenerateInApps(Crystal) call builds entries because currentlySelectedInAppType
    /// starts as Chip.
    /// </summary>
    private void SetupInapps()
    {
        allInApps = new List<GameObject>();
        Helpers.Pool(inAppsPrefab, inAppsParent, ref allInApps, 10);

        InAppItem.Type[] arr = (InAppItem.Type[])Enum.GetValues(typeof(InAppItem.Type));
        InAppItem.Type[] arrCollapsed = new InAppItem.Type[1] { InAppItem.Type.Crystal };

        for (int i = 0; i < arrCollapsed.Length; i++)
        {
            GameObject go = Instantiate(btnSideBarPrefab);
            go.transform.parent = sidebarParent;

            go.SetActive(true);

            Button btn = go.GetComponent<Button>();
            Image img = go.GetComponent<Image>();

            switch (arrCollapsed[i])
            {
                case InAppItem.Type.Crystal:
                    img.sprite = imgCurrency1.sprite;

                    break;
                case InAppItem.Type.Chip:
                    img.sprite = imgCurrency2.sprite;
                    break;
                default:
                    break;
            }
            BindSidebar(btn, arrCollapsed[i]);
        }

        if (arrCollapsed != null && arrCollapsed.Length > 0)
        {
            GenerateInApps(arrCollapsed[0]);
        }
    }

    private void BindSidebar(Button btn, InAppItem.Type type)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { GenerateInApps(type); });
    }

    /// <summary>
    /// Clicking the type already shown does nothing, not even the click sound. Otherwise the pool
    /// is cleared and filled with the active in-app items of that type only.
    /// </summary>
    private void GenerateInApps(InAppItem.Type typeToGenerate)
    {
        if (currentlySelectedInAppType == typeToGenerate)
        {
            return;
        }
        cm.PlayEffect("click_button");
        currentlySelectedInAppType = typeToGenerate;
        Helpers.ClearPool(allInApps);
       
        switch (typeToGenerate)
        {
            case InAppItem.Type.Crystal:
                List<InAppItem> crystalInAppsList = new List<InAppItem>();

                for (int i = 0; i < Helpers.DataCont.inApps.Count; i++)
                {
                    if (Helpers.DataCont.inApps[i].Active && Helpers.DataCont.inApps[i].myType == InAppItem.Type.Crystal)
                    {
                        crystalInAppsList.Add(Helpers.DataCont.inApps[i]);
                    }
                }

                for (int i = 0; i < crystalInAppsList.Count; i++)
                {
                    SetupSingleInapp(crystalInAppsList[i], typeToGenerate);
                }
                break;
            case InAppItem.Type.Chip:
                List<InAppItem> chipInAppsList = new List<InAppItem>();
                for (int i = 0; i < Helpers.DataCont.inApps.Count; i++)
                {
                    if (Helpers.DataCont.inApps[i].Active && Helpers.DataCont.inApps[i].myType == InAppItem.Type.Chip)
                    {
                        chipInAppsList.Add(Helpers.DataCont.inApps[i]);
                    }
                }

                for (int i = 0; i < chipInAppsList.Count; i++)
                {
                    SetupSingleInapp(chipInAppsList[i], typeToGenerate);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The pooled object is renamed to the item's SKU. Its currency icon comes from the overlay
    /// coin images, so it matches the top bar.
    /// </summary>
    private void SetupSingleInapp(InAppItem item, InAppItem.Type currencyType)
    {
        GameObject go = Helpers.GetFromPool(inAppsPrefab, inAppsParent, ref allInApps);
        go.name = item.Sku_item;
        Image imgCurrency = go.transform.Find("mask").Find("imgCurrencyGet").GetComponent<Image>();
        go.GetComponent<InAppItemPlaceholder>().SetInAppData(item);
        go.GetComponent<MarketItem>().isCoins = true;
        switch (currencyType)
        {
            case InAppItem.Type.Crystal:
                imgCurrency.sprite = imgCurrency1.sprite;
                break;
            case InAppItem.Type.Chip:
                imgCurrency.sprite = imgCurrency2.sprite;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The supply button is disabled while the shop is open and the nav bars slide away, both
    /// restored when it closes.
    /// </summary>
    public void ToggleInApps()
    {
        cm.PlayEffect("click_button");
        if (pnlInApps.activeSelf)
        {
            pnlInApps.SetActive(false);
            btnOpenSupply.interactable = true;
            ShowNavBars();
        }
        else
        {
            pnlInApps.SetActive(true);
            btnOpenSupply.interactable = false;
            HideNavBars();
        }
    }

    private void CheckSupplyDelivery()
    {
        onTimeReceived += SetupSupplyDelivery;
        StartCoroutine(GetTimeDate(true));
    }
    /// <summary>
    /// With a saved delivery, the slider runs from 0 to its total length in seconds, with the
    /// elapsed time as its value. For example, a start at 12:00, an end at 12:30 and a server time
    /// of 12:10 give a maximum of 1800 and a value of 600, and the countdown continues from there.
    /// With no saved delivery, a new one starts. The chest controls stay hidden while a weapon
    /// preview is open.
    /// </summary>
    private void SetupSupplyDelivery(string timeFromServer)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Notify("Chests will not work without Internet Connection");
            txtNextSupply.text = "No Internet";
            btnOpenSupply.gameObject.SetActive(false);
            return;
        }
        if (PlayerPrefs.HasKey("SupplyDelivery"))//check for sale
        {
            string supplyDeliveryData = PlayerPrefs.GetString("SupplyDelivery");
            // The server time is passed through ToString and GetTimeFromString again, so it is
            // compared in the same string form as the stored start and end times.
            DateTime currentTime = Helpers.GetTimeFromString(Helpers.GetTimeFromString(timeFromServer).ToString());
            SupplyDelivery supplyDeliveryNow = Helpers.DeserializeBinaryDataFromString<SupplyDelivery>(supplyDeliveryData);
            DateTime supplyCollected = Helpers.GetTimeFromString(supplyDeliveryNow.startTime);
            DateTime supplyReady = Helpers.GetTimeFromString(supplyDeliveryNow.endTime);
            TimeSpan tsReady = supplyReady - supplyCollected;
            TimeSpan tsCollected = currentTime - supplyCollected;
            sldBottomExperienceOverlay.minValue = 0;
            sldBottomExperienceOverlay.maxValue = (float)tsReady.TotalSeconds;
            sldBottomExperienceOverlay.value = (float)tsCollected.TotalSeconds;
            if (tsCollected.TotalSeconds < tsReady.TotalSeconds)//not ready
            {
                chestReadyToOpen = false;
                StartSupplyCountDown((float)tsCollected.TotalSeconds, (float)tsReady.TotalSeconds);               
            }
            else//ready
            {
                chestReadyToOpen = true;
                txtNextSupply.text = string.Empty;
                btnOpenSupply.gameObject.SetActive(true);

            }
        }
        else
        {
            StartNewSupplyDelivery(timeFromServer);
            chestReadyToOpen = false;
        }
        if (currentTransition == PanelTransition.WeaponsToPreview)
        {
            btnOpenSupply.gameObject.SetActive(false);
            txtNextSupply.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Stores start = now and end = now + SUPPLY_PRIZE_WAIT_DURATION minutes as a serialized
    /// record. The time request at the end fires onTimeReceived again, and SetupSupplyDelivery then
    /// finds the record and starts the countdown.
    /// </summary>
    private void StartNewSupplyDelivery(string timeFromServer)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Notify("Chests will not work without Internet Connection");
            txtNextSupply.text = "No Internet";
            btnOpenSupply.gameObject.SetActive(false);
            return;
        }
        btnOpenSupply.gameObject.SetActive(false);
        DateTime currentTime = Helpers.GetTimeFromString(timeFromServer);
        DateTime endTime = currentTime.AddMinutes(Constants.SUPPLY_PRIZE_WAIT_DURATION);
        SupplyDelivery supply = new SupplyDelivery(currentTime.ToString(), endTime.ToString());
        Helpers.SerializeBinaryDataToPrefs(supply, "SupplyDelivery");
        StartCoroutine(GetTimeDate(true));
    }
    /// <summary>
    /// Any running countdown is stopped first, so a repeated time response does not start a second
    /// counter.
    /// </summary>
    private void StartSupplyCountDown(float currentTime, float endTime)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Notify("Chests will not work without Internet Connection");
            txtNextSupply.text = "No Internet";
            btnOpenSupply.gameObject.SetActive(false);
            return;
        }
        if (supplyCoroutine != null)
        {
            StopCoroutine(supplyCoroutine);
        }
        supplyCoroutine = SupplyCounter(currentTime, endTime);
        StartCoroutine(supplyCoroutine);
    }
    private IEnumerator supplyCoroutine;
    /// <summary>
    /// Advances one second per WaitForSeconds(1). From 600 towards 1800, the first tick shows 1199
    /// s as "00:19:59". When the count reaches the end, the open button appears and the chest is
    /// marked ready.
    /// </summary>
    private IEnumerator SupplyCounter(float startTime, float endTime)
    {
        while (startTime < endTime)
        {
            startTime++;
            sldBottomExperienceOverlay.value = startTime;
            float delta = endTime - startTime;
            TimeSpan ts = System.TimeSpan.FromSeconds(delta);
            txtNextSupply.text = "Next Supply \nDelivery in " + ts.Hours.ToString("D2") + ":" + ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2");
            yield return new WaitForSeconds(1);
        }
        txtNextSupply.text = string.Empty;
        btnOpenSupply.gameObject.SetActive(true);
        chestReadyToOpen = true;
    }
    private void OpenSupply()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Notify("Chests will not work without Internet Connection");
            txtNextSupply.text = "No Internet";
            btnOpenSupply.gameObject.SetActive(false);
            return;
        }
        // Unsubscribes while the prizes are shown, so the time requests made by prize handlers do
        // not reset the delivery. Case 0 of GeneratePrize subscribes again.
        onTimeReceived -= SetupSupplyDelivery;
        cm.PlayEffect("click_button");
        HideNavBars();
        giftsRemaining = 3;
        btnNextSupplyPrize.GetComponent<Transform>().Find("Text").GetComponent<TextMeshProUGUI>().text = "Next";
        GeneratePrize();
    }

    private int giftsRemaining;

    /// <summary>
    /// giftsRemaining counts down from 3 to 0 with one step per click. 3 gives crystals. 2 gives a
    /// weapon boost, except when Range(0, 100) returns 0 (a 1 in 100 chance), which gives crystals.
    /// 1 gives weapon XP and relabels the button Close. 0 hides the panel, deletes the saved
    /// delivery and requests time so a new delivery starts.
    /// </summary>
    private void GeneratePrize()
    {
        cm.PlayEffect("click_button");
        pnlSupplyPrize.gameObject.SetActive(true);
        switch (giftsRemaining)
        {
            case 3:
                GiveCrystalsPrize();
                break;
            case 2:
                int boostChance = UnityEngine.Random.Range(0, 100);
                if (boostChance < 1)
                {
                    GiveCrystalsPrize();
                }
                else
                {
                    BoostWeaponPrize();
                }
                break;
            case 1:
                WeaponExperiencePrize();
                btnNextSupplyPrize.GetComponent<Transform>().Find("Text").GetComponent<TextMeshProUGUI>().text = "Close";
                break;
            case 0:
                pnlSupplyPrize.gameObject.SetActive(false);
                PlayerPrefs.DeleteKey("SupplyDelivery");
                onTimeReceived += SetupSupplyDelivery;
                StartCoroutine(GetTimeDate(true));
                ShowNavBars();
                break;
            default:
                break;
        }
        // After case 0, the counter goes negative, and further calls only reach the default case.
        giftsRemaining--;
    }

    private void GiveCrystalsPrize()
    {
        imgPrize.sprite = imgCurrency1.sprite;
        // The integer Range excludes its upper bound, so the prize is 5 to 14 crystals.
        int crystals = UnityEngine.Random.Range(5, 15);
        txtPrize.text = "+" + crystals + " Crystals";
        shop.Crystals += crystals;
        if (autorizationCtrl)
        {
            autorizationCtrl.SetGameData(true);
        }
    }

    /// <summary>
    /// Falls back to crystals when no gun is eligible. The end time uses the previously stored
    /// timeAndDateNow, and the gun data is saved at once, before the server sync.
    /// </summary>
    private void BoostWeaponPrize()
    {
        GunLightsaber randomGun = guns.GetRandomGunForBoost();
        if (randomGun != null)
        {
            randomGun.myGunClass.BoostActive = true;
            StartCoroutine(GetTimeDate(true));
            DateTime currentTime = Helpers.GetTimeFromString(PlayerPrefs.GetString("timeAndDateNow"));
            DateTime endTime = currentTime.AddHours(Constants.GUN_BOOST_DURATION);
            randomGun.myGunClass.boostEndTime = endTime.ToString();
            Helpers.DataCont.SaveGunDataToPlayerPrefs();
            imgPrize.sprite = Resources.Load<Sprite>(randomGun.myGunClass.PathToIcon);
            txtPrize.text = randomGun.myGunClass.Name + " boosted for " + Constants.GUN_BOOST_DURATION + " hours";
            if (currentlySelectedGun != null)
            {
                SetGunStats();
            }
            if (autorizationCtrl)
            {
                autorizationCtrl.SendGunData(randomGun.myGunClass, true);
            }
        }
        else
        {
            GiveCrystalsPrize();
        }


    }

    /// <summary>
    /// When no gun can take experience, the player gets crystals instead. The open preview is
    /// redrawn so the new XP appears on the gun's XP bar.
    /// </summary>
    private void WeaponExperiencePrize()
    {
        GunLightsaber randomGun;
        int experienceAdded;
        if (!guns.AddExperienceToRandomGun(out randomGun, out experienceAdded))
        {
            GiveCrystalsPrize();
            return;
        }
        imgPrize.sprite = Resources.Load<Sprite>(randomGun.myGunClass.PathToIcon);
        txtPrize.text = randomGun.myGunClass.Name + " +" + experienceAdded + " experience";
        if (currentlySelectedGun != null)
        {
            SetGunStats();
        }
        if (autorizationCtrl)
        {
            autorizationCtrl.SendGunData(randomGun.myGunClass, true);
        }
    }


    /// <summary>
    /// Loops until stopped. Alpha rises from 0 to 1 over _time, then falls back to 0 as the timer
    /// counts down, so 0.7 gives a 1.4 s cycle. RGB is kept from the Image's colour when the loop
    /// started.
    /// </summary>
    private IEnumerator AnimateButton(Image img, float _time)
    {

        Color color = img.color;
        float timer = 0;
        float time = _time;

        color.a = 0;
        while (true)
        {
            while (timer < time)
            {
                color.a = Mathf.Lerp(0, 1, timer / time);
                img.color = color;
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            color.a = 1;
            img.color = color;
            time = 0;
            float tmpTime = _time;
            timer = _time;
            while (timer > time)
            {

                color.a = Mathf.Lerp(0, 1, timer / tmpTime);
                img.color = color;

                timer -= Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            color.a = 0;
            img.color = color;

            timer = 0;
            time = _time;
        }
    }

    /// <summary>
    /// Sets only alpha back to 1. Used after stopping AnimateButton, which can stop at any alpha.
    /// </summary>
    private void BackToDefaultAlpha(ref Button btn)
    {
        Image img = btn.GetComponent<Image>();
        Color c = img.color;
        c.a = 1;
        img.color = c;
    }

    /// <summary>
    /// Signs in silently at startup only when both the email and password keys exist.
    /// </summary>
    private void LoginAwake()
    {
        string emailLogin = string.Empty;
        string passwordLogin = string.Empty;

        if (PlayerPrefs.HasKey("PlayerEmail") && PlayerPrefs.HasKey("PlayerPassword"))
        {
            emailLogin = PlayerPrefs.GetString("PlayerEmail");
            passwordLogin = PlayerPrefs.GetString("PlayerPassword");
            txtLoggedUser.text = emailLogin;
            autorizationCtrl.SignIn(emailLogin, passwordLogin, true);
        }
    }
    /// <summary>
    /// The login form or the logged-in details show depending on whether both credential keys
    /// exist. The change-password view is always closed.
    /// </summary>
    public void CheckAccount()
    {
        string emailLogin = string.Empty;
        string passwordLogin = string.Empty;
        pnlChangePassword.SetActive(false);
        if (PlayerPrefs.HasKey("PlayerEmail") && PlayerPrefs.HasKey("PlayerPassword"))
        {
            emailLogin = PlayerPrefs.GetString("PlayerEmail");
            passwordLogin = PlayerPrefs.GetString("PlayerPassword");
            txtLoggedUser.text = emailLogin;
            pnlLogin.SetActive(false);
            pnlLoginDetails.SetActive(true);
        }
        else
        {
            pnlLogin.SetActive(true);
            pnlLoginDetails.SetActive(false);
        }
    }
    /// <summary>
    /// Both fields must be filled and the email must pass AutorizationController.IsEmail before
    /// SignIn runs. The account view is refreshed right after the call.
    /// </summary>
    private void LogInUser()
    {
        string playNameInput = tbxEmail.text;
        string password = tbxPassword.text;
        if (string.IsNullOrEmpty(playNameInput) || string.IsNullOrEmpty(password))
        {
            Notify("Fields cannot be empty!");
            return;
        }
        if (AutorizationController.IsEmail(playNameInput))
        {
            autorizationCtrl.SignIn(playNameInput, password, false);
            CheckAccount();
        }
        else
        {
            Notify("Invalid Email");
        }
    }

    /// <summary>
    /// Removes the stored ID and credentials, then redraws the account view as logged out.
    /// </summary>
    private void LogOutUser()
    {
        PlayerPrefs.DeleteKey("PlayerID");
        PlayerPrefs.DeleteKey("PlayerEmail");
        PlayerPrefs.DeleteKey("PlayerPassword");
        CheckAccount();
    }
    private void OpenAccountSettings()
    {
        CheckAccount();
        pnlAccountSettings.SetActive(true);
        HideNavBars();
    }
    private void AccountSettingsToProfile()
    {
        pnlAccountSettings.SetActive(false);
        ShowNavBars();
    }
    /// <summary>
    /// Points the back button at BackFromChangePassword, so the first back returns to the account
    /// view instead of closing the settings. BackFromChangePassword restores the normal binding.
    /// </summary>
    private void AccountSettingsToChangePassword()
    {
        pnlLogin.SetActive(false);
        pnlLoginDetails.SetActive(false);
        pnlChangePassword.SetActive(true);
        btnBackFromAccountSettings.onClick.RemoveAllListeners();
        btnBackFromAccountSettings.onClick.AddListener(() => { BackFromChangePassword(); });
    }

    private void BackFromChangePassword()
    {
        CheckAccount();
        btnBackFromAccountSettings.onClick.RemoveAllListeners();
        btnBackFromAccountSettings.onClick.AddListener(() => { AccountSettingsToProfile(); });
    }

    /// <summary>
    /// The stored PlayerPassword is compared in its EncryptPassword form, so the old password typed
    /// is encrypted before comparing. The new encrypted value is saved first, and
    /// ChangeUserPassword receives the value stored before the change.
    /// </summary>
    private void ChangePassword()
    {
        if (string.IsNullOrEmpty(tbxOldPassowrd.text) || string.IsNullOrEmpty(tbxNewPassword.text) || string.IsNullOrEmpty(tbxRepeatpassword.text))
        {
            Notify("Fields cannot be empty!");
            return;
        }
        string oldPassword = autorizationCtrl.EncryptPassword(tbxOldPassowrd.text);
        string currentPassword = PlayerPrefs.GetString("PlayerPassword");
        if (oldPassword == currentPassword)
        {
            if (tbxNewPassword.text == tbxRepeatpassword.text)
            {
                string newPassword = autorizationCtrl.EncryptPassword(tbxNewPassword.text);
                PlayerPrefs.SetString("PlayerPassword", newPassword);
                autorizationCtrl.ChangeUserPassword(currentPassword);
                Notify("Password Successfully Changed!");
            }
            else
            {
                Notify("New Passwords don't match!");
            }
        }
        else
        {
            Notify("Wrong Password!");
        }
    }
}
