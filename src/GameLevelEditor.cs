/*
 * A Unity level editor: a flying navigator camera casts a ray through the screen centre, and that
 * ray either carries a copy of a chosen prefab, hidden until it first lands, or outlines an object
 * already placed. One action button places, selects or does nothing according to the current
 * ControlType. Each placed object is recorded twice: as a PlaceableObjectHelper in allObjects
 * under its category, and in the MapSector grid built for the chosen map size. Placing, moving
 * between sectors and deleting keep both records in step while checking each sector's triangle
 * budget. Saving follows a screenshot: the map becomes a dictionary that is appended to a
 * serialized list in PlayerPrefs and posted to a web service, and that same list drives the local
 * map buttons, loading, deletion and the duplicate checks. A leaderboard panel pages through maps
 * from the service and can download them, while test play and the multiplayer panel hand control
 * from the navigator to a spawned player or a game manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Newtonsoft.Json;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MiniJSON;

/// <summary>
/// Meant to exist once per scene: Awake keeps the first instance in the static instance field.
/// Initialize then finds its UI and scene objects by fixed names and paths, so renaming any of them
/// in the scene makes the lookup return null and the next member access throw.
/// </summary>
public class GameLevelEditor : MonoBehaviour
{
	/// <summary>
	/// Keys of both the prefab catalog and the placed-object lists. Only Buildings, Roads, Nature
	/// and Other receive prefabs in LoadAllPlacingObjects. SVE, the default value, therefore also
	/// stands for "no category shown yet" in SetLevelGrid.
	/// </summary>
	public enum ObjectCategory
	{
        SVE,
        Furniture,
        Electric,
        Buildings,
        Roads,
        Nature,
        Other
	}

    /// <summary>
    /// Decides what the action and cancel buttons do and which per-frame routine runs. Placing
    /// moves the ghost, Selecting outlines what is under the crosshair, and Editing enables the
    /// value buttons. Screenshot matches none of these checks, so nothing in the scene reacts while
    /// a capture is prepared.
    /// </summary>
    public enum ControlType
    {
        Placing,
        Selecting,
        Editing,
        Screenshot
    }

    /// <summary>
    /// Chooses which transform property the more and less buttons change. GlobalScale changes all
    /// three scale components together, which is why SetEditingType hides the axis panel for it.
    /// </summary>
    public enum EditingType
    {
        Position,
        Rotation,
        GlobalScale
    }

    /// <summary>
    /// Component targeted by position and rotation edits. It is kept across selections, so a new
    /// selection starts on the last axis used.
    /// </summary>
    public enum Axis
    {
        X,
        Y,
        Z
    }

    /// <summary>
    /// When true, ShowPlacingObject moves the ghost so that one of its vertices meets a vertex of
    /// the nearest placed object, instead of putting it on the hit point. The snapped path never
    /// activates the ghost, so it relies on the ghost having been shown unsnapped first.
    /// </summary>
    public bool snap;
	/// <summary>
	/// Indexed by skinID in the two skin setters; with the initial three slots the valid ids are 0,
	/// 1 and 2.
	/// </summary>
	public Material[] skinMaterial = new Material[3];
    private Transform HudParent;

    /// <summary>
    /// True while the options menu covers the HUD; set by MenuOptionsShow and cleared by
    /// MenuOptionsHide.
    /// </summary>
    [HideInInspector]
    public bool paused;

    [HideInInspector]
    public CameraAudio cAudio;

    #region Test_Play_Mode
    /// <summary>
    /// Prefab copied once per sector by GenerateMapSectors. The copies sit under testGridContainer,
    /// so ToggleTestGrid can hide them together and LoadMap can destroy them together.
    /// </summary>
    public GameObject testGrid;
    private GameObject testGridContainer;

    /// <summary>
    /// While true, Update skips EditorMode, so the navigator camera, the ghost and the hover
    /// outline stay frozen while the spawned player is in control.
    /// </summary>
    public bool testPlayMode;

    /// <summary>
    /// Placed objects grouped by category. This dictionary is what Save serializes and LoadMap
    /// restores. Each entry's instance field links it to its scene object, which is how lookups by
    /// selectedObject find the record.
    /// </summary>
    private Dictionary<ObjectCategory, List<PlaceableObjectHelper>> allObjects;
    public delegate void ShooterCreated();
    /// <summary>
    /// Raised after Helpers.SetShooter in both SetupTestPlayMode and UnsetTestPlayMode. By the time
    /// handlers run, the shooter has been set to the new player or to null.
    /// </summary>
    public event ShooterCreated shooterCreated;

    private Transform ground;
    /// <summary>
    /// Size presets keyed by their name. SetMapSize accepts only these keys, and the name of the
    /// chosen preset is what Save stores as mapSize.
    /// </summary>
    Dictionary<string, MapSizeHelper> mapSizes;

    private GameObject hud;
    private GameObject pnlOptions;
    public Transform pnlJoystick;
    private GameObject pnlLevelGrid;
    private Transform pnlHud;
    private Transform pnlMain;
    private TextMeshProUGUI lblWorldID;
    /// <summary>
    /// Multiplier on camera movement. It is set to 15 when selecting starts and to 5 when placing
    /// starts, so aiming a ghost is slower and finer; editing keeps the selecting value.
    /// </summary>
    public int speedModifier = 5;
    private int speedModifierSelectingMode = 15;
    private int speedModifierDefault = 5;

    private GameObject builder;
    private SpinAround sAround;

    private CharacterData charData;
    private Characters charContainer;

    #region Spawns
    /// <summary>
    /// Spawn points read by GetSpawnPosition, red for team 1 and blue for team 2.
    /// </summary>
    private List<Transform> redSpawns;
    private List<Transform> blueSpawns;
    #endregion

    #endregion Test_Play_Mode

    #region Editor_Properties
    private Camera mainCamera;
    private Transform navigatorCamera;
    private Shader highlightShader;
    private Shader standardShader;
    private Vector3 camMovementDirection;
    private bool mobileGoingUp;
    private bool mobileGoingDown;

    /// <summary>
    /// Set to Selecting in Initialize. Every mode change goes through this field, which DoAction,
    /// CancelAction and the per-frame routines all check.
    /// </summary>
    private ControlType controlType;
    /// <summary>
    /// The ghost copy of the chosen prefab that follows the crosshair. It stays inactive until the
    /// ray first lands on a valid surface. On each placement it becomes the placed object, and a
    /// fresh ghost replaces it.
    /// </summary>
    private GameObject placingObject;

    /// <summary>
    /// Object being edited. It is set only by SelectObject and cleared by UnselectObject, and it is
    /// matched against each record's instance to find its data.
    /// </summary>
    private GameObject selectedObject;
    /// <summary>
    /// Root of the placed object currently under the crosshair, drawn with the outline shader. It
    /// becomes selectedObject when the action button is pressed.
    /// </summary>
    private GameObject tmpSelectedObject;
    private EditingType editingType;
    private Axis selectedAxis;

    /// <summary>
    /// Prefab catalog per category, loaded from Resources. Placing, the category buttons and map
    /// loading all take prefabs from here, and LoadMap finds them by prefab name.
    /// </summary>
    private Dictionary<ObjectCategory, List<GameObject>> allObjectsForPlacing;
    /// <summary>
    /// Prefab behind the current ghost, kept so PlaceObject can spawn the next ghost of the same
    /// kind right after a placement.
    /// </summary>
    private GameObject cachedPlacingObject;
    /// <summary>
    /// World ids already voted for, restored from PlayerPrefs in Awake. LoadMap hides the vote
    /// button for these ids and IncreaseMapVotes refuses them.
    /// </summary>
    private List<int> myVotedMaps = new List<int>();
    private MapSizeHelper selectedMapSize;
    /// <summary>
    /// Grid indexed [row, column] that holds the per-sector triangle budgets. A record's segX and
    /// segY point into it, so those fields must be updated whenever an object changes sector.
    /// </summary>
    private MapSector[,] allSectors;
    /// <summary>
    /// Category of the current ghost, stored in the record when the ghost is placed.
    /// </summary>
    private ObjectCategory currentObjectGlobalCategory;
    /// <summary>
    /// Set by ChangeCategory once a category with prefabs is shown. While it is still SVE,
    /// SetLevelGrid fills the picker with the first catalog category.
    /// </summary>
    private ObjectCategory lastSelectedCategory;

    private Button btnPlace;
    private TextMeshProUGUI placeText;
    private Button btnCancelPlace;
    private TextMeshProUGUI cancelPlaceText;
    private Transform allObjectsContainer;
    private GameObject placingObjectGUIPrefab;
    /// <summary>
    /// Pooled buttons of the prefab picker; ChangeCategory clears and refills them each time a
    /// category is shown.
    /// </summary>
    private List<GameObject> categoriesPoolGUI;

    private GameObject categorySidebarPrefabGUI;
    private Transform categorySidebarParent;
    List<GameObject> categoriesSidebarPoolGUI;

    private GameObject pnlEditControls;
    private GameObject pnlSelectedAxis;
    private Button btnPosition;
    private Button btnRotation;
    private Button btnScale;
    private Button btnAxisX;
    private Button btnAxisY;
    private Button btnAxisZ;
    private TextMeshProUGUI txtCurrentValue;
    private Button btnIncreaseValue;
    private Button btnDecreaseValue;
    private TextMeshProUGUI txtStepValue;
    private Button btnIncreaseStepValue;
    private Button btnDecreaseStepValue;
    private Button btnDeleteObject;

    private Button btnSaveMap;
    private Button btnTestPlayMode;
    private Button btnBattle;
    private Button btnVotes;

    private Button btnToggleGrid;

    private GameObject btnShowPlaceableObjects;
    private GameObject btnGoUp;
    private GameObject btnGoDown;

    private GameObject pnlMapScreenshot;
    private GameObject pnlPreScreenshot;
    private Button btnCapture;
    private Button btnCancelSave;
    private GameObject pnlMapScreenshotPreview;
    private RawImage imgMapPreview;
    private AspectRatioFitter imgMapPreviewARF;
    private Button btnSaveMapScreenshot;
    private Button btnRetry;

    private GameObject pnlMapSizeSelection;
    private Transform mapSizeParent;
    private GameObject mapSizePrefab;
    private List<GameObject> mapSizePool;

    private Transform pnlNotification;
    private TextMeshProUGUI notificationText;

    private InputField mapNameForSave;
    /// <summary>
    /// Holds the last screenshot, which Save encodes as the map's thumbnail. GetAllMyCustomMaps
    /// also assigns each thumbnail it decodes to this field, so after a listing it holds the last
    /// listed thumbnail.
    /// </summary>
    public Texture2D mapTexture;
    private Transform levelLeaderboard;
    private GameObject levelLeaderboardPrefab;
    private Transform levelsGrid;
    private Transform pnlDownload;
    private RawImage imgMap;
    private TextMeshProUGUI lblMapName;
    private Button btnDownloadYes;

    public CameraAudioMainMenuLE cm;

    #endregion Editor_Properties

    GameObject btnMyCustomMapsPrefab;
    Transform pnlMyCustomMaps;
    Transform pnlMultiplayer;
    Transform multiplayerGrid;
    Transform pnlMyMapsMultiplayer;
    Transform pnlPrompt;
    Button btnPromptYes;
    Button btnPromptNo;
    /// <summary>
    /// BackToMainpage asks for confirmation only while this is false.
    /// </summary>
    bool isMapSaved = false;
    Button btnRefresh;
    Transform pnlSettings;
    Button btnReady;
    ServerControl serverCtrl;

    Transform pnlSearch;
    InputField inputSearch;
    Button btnSearchByAuthor;
    Button btnSearchByMap;
    Button btnSearch;
    Button searchNextPage;
    Button searchPrevPage;
    /// <summary>
    /// Maximum number of maps kept in the MyCustomLevels list. Save, OpenDownloadMapPanel and
    /// DownloadMap compare the stored count against it, so with 35 maps stored the next save or
    /// download is refused.
    /// </summary>
    int mapsLimit = 35;

    /// <summary>
    /// Remembers whether the download panel was opened over the search panel, so
    /// BackFromDownloadPanel restores the search UI only in that case.
    /// </summary>
    bool fromSearch = false;

    GameObject pnlLoading;
    RectTransform imgLoading;

    /// <summary>
    /// Search paging state. CallSearchCoroutine keeps currentPage at 1 or more. maxPage is replaced
    /// by the PagingCount entry of a first-page result, and the next button is disabled once
    /// currentPage reaches it.
    /// </summary>
    int currentPage = 1;
    int maxPage = 2;
    /// <summary>
    /// Either "author" or "mapName", kept so the page buttons can repeat the last kind of search
    /// with the text now in the search field.
    /// </summary>
    string lastSearchFilter = string.Empty;

    /// <summary>
    /// Set in Awake by the first editor only; the static StartNotification and CallPlaySoundEffect
    /// go through it.
    /// </summary>
    public static GameLevelEditor instance;

    bool canCreate = false;

    GameManager gManager;
    GameObject enemyGenerator;

    Image snapButtonImage;

    /// <summary>
    /// Amount each more or less press adds or removes while editing. SetStepValue changes it in
    /// steps of 0.1 and applies no bounds.
    /// </summary>
    private float stepValue = 0.1f;

    public Camera MainCamera
    {
        get
        {
            return mainCamera;
        }
        set
        {
            mainCamera = value;
        }
    }

    public CameraAudio CameraAudio
    {
        get { return cAudio; }
        set { cAudio = value; }
    }

    public Transform GetLevelEditorCamera()
    {
        return navigatorCamera;
    }

    /// <summary>
    /// LoadAllButtonImages must run before Initialize, because Initialize gives the action button
    /// the buttonsImages["select_object"] sprite. Initialize must run before the rest of Awake,
    /// which uses the panels and buttons it finds.
    /// </summary>
    public void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        charContainer = (Characters)Resources.Load("charactersData");
        LoadAllButtonImages();
        Initialize();
        levelLeaderboard.gameObject.SetActive(false);
        pnlDownload.gameObject.SetActive(false);
        pnlMain.gameObject.SetActive(true);
        pnlMapSizeSelection.SetActive(false);
        Constants.GAMEMODE = ModType.levelEditor;
        // Restores the voted ids before any map can be loaded, so the vote check in LoadMap sees
        // them.
        GetAllMyVotedMaps();
        cm.PlayBackgroundMusicMain();
        // Both search buttons reset to page 1 but pass pagination as true. CallSearchCoroutine
        // therefore rebuilds the URL with pageNum=1 and adds PagingCount=true, so the reply also
        // reports the page count.
        btnSearchByAuthor.onClick.AddListener(() => {
            currentPage = 1;
            CallSearchCoroutine("author", inputSearch.text,true);
        });
        btnSearchByMap.onClick.AddListener(() => {
            currentPage = 1;
            CallSearchCoroutine("mapName", inputSearch.text,true);
        });

        // The page buttons reuse lastSearchFilter with whatever is now in the search field.
        // CallSearchCoroutine then sets both buttons' interactable state for the new page.
        searchNextPage.onClick.AddListener(() => {
            currentPage++;
            CallSearchCoroutine(lastSearchFilter, inputSearch.text, true);
        });
        searchPrevPage.interactable = false;
        searchPrevPage.onClick.AddListener(() => {
            currentPage--;
            CallSearchCoroutine(lastSearchFilter, inputSearch.text, true);
        });
        searchPrevPage.gameObject.SetActive(false);
        searchNextPage.gameObject.SetActive(false);
        snapButtonImage.gameObject.SetActive(false);

        // When the game was entered to load a saved world, the stored world id is shown in the HUD
        // label.
        if (Constants.LOAD_GAME)
        {
            string id = PlayerPrefs.GetString("WorldId");
            string path = PlayerPrefs.GetString("WorldFile");
            lblWorldID.text = id;
        }
    }

    /// <summary>
    /// Runs after every Awake has finished, so the custom-map list is built only once the UI
    /// references exist. Passing false lists only maps whose author matches the stored player name.
    /// </summary>
    void Start(){
        GetAllMyCustomMaps(pnlMyCustomMaps, false);

        if (mapRawTexture)
        {
            mapRawTexture.SetActive(true);
        }
    }

    /// <summary>
    /// Each preset pairs a name with a two-component size and two integer counts passed to
    /// MapSizeHelper. SetMapSize writes the size to the ground's x and z scale; the S preset, for
    /// example, scales the ground to 90 by 90. Adding an entry here is enough to give it a button,
    /// because SetupMapSizes makes one button per entry.
    /// </summary>
    private void GenerateMapSizes()
    {
        mapSizes = new Dictionary<string, MapSizeHelper>();
        MapSizeHelper s = new MapSizeHelper("S", new Vector2(90, 90), 3, 3);
        mapSizes.Add("S", s);
        s = new MapSizeHelper("M", new Vector2(90, 120), 3, 4);
        mapSizes.Add("M", s);
        s = new MapSizeHelper("L", new Vector2(120, 120), 4, 4);
        mapSizes.Add("L", s);
        s = new MapSizeHelper("XL", new Vector2(150, 150), 5, 5);
        mapSizes.Add("XL", s);

        SetupMapSizes();
    }

    private void SetupMapSizes()
    {
        mapSizePool = new List<GameObject>();
        Helpers.Pool(mapSizePrefab, mapSizeParent, ref mapSizePool, 10);
        foreach(KeyValuePair<string,MapSizeHelper> keyValue in mapSizes)
        {
            GameObject go = Helpers.GetFromPool(mapSizePrefab, mapSizeParent, ref mapSizePool);
            Button btn = go.GetComponent<Button>();
            TextMeshProUGUI lbl = go.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
            SetupMapSizeEventListener(btn, keyValue.Key);
        }
    }

    /// <summary>
    /// Listeners are removed first because pooled buttons can still carry handlers from an earlier
    /// use; without that, one click could apply several sizes in turn. The size string is a method
    /// parameter, so each lambda captures its own value.
    /// </summary>
    private void SetupMapSizeEventListener(Button btn, string size)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            SetMapSize(size);
        });
    }

    /// <summary>
    /// Finds every panel and button by name or path under the editor canvas and wires the click
    /// handlers. Order matters here. GenerateMapSizes needs the size prefab and parent found just
    /// before it. LoadAllPlacingObjects needs the picker prefabs. The action button's sprite comes
    /// from buttonsImages, which Awake has already loaded.
    /// </summary>
    private void Initialize()
    {
        cm = (CameraAudioMainMenuLE)FindObjectOfType(typeof(CameraAudioMainMenuLE));
        // The pivot plane is the ground that SetMapSize rescales to the chosen map size.
        ground = GameObject.Find("pivotplane").transform;
        allObjects = new Dictionary<ObjectCategory, List<PlaceableObjectHelper>>();

        // Both shaders are looked up once here; ChangeMaterialToSelected and
        // ChangeMaterialToUnselected swap between them on every renderer.
        highlightShader = Shader.Find("Custom/Highlight");
        standardShader = Shader.Find("Standard");

        navigatorCamera = GameObject.Find("Navigator").transform;
        HudParent = GameObject.Find("LevelEditorCanvas_game").transform;
        hud = HudParent.transform.Find("pnlHud").gameObject;
        pnlOptions = HudParent.transform.Find("pnlMenuOptions").gameObject;
        pnlOptions.SetActive(false);

        pnlHud = hud.transform;
        pnlMain = HudParent.Find("pnlMain");
        lblWorldID = hud.transform.Find("lblWorldID").GetComponent<TextMeshProUGUI>();
        pnlJoystick = hud.transform.Find("Left Thumbstick");
        pnlLevelGrid = pnlHud.Find("pnlLevelGrid").gameObject;
        // The attack and jump buttons serve as the editor's action and cancel buttons; DoAction
        // and CancelAction decide from controlType what each press does.
        btnPlace = pnlHud.Find("btnAttack").GetComponent<Button>();
        btnPlace.onClick.AddListener(() =>
        {
            DoAction();
        });
        btnCancelPlace = pnlHud.Find("btnJump").GetComponent<Button>();
        btnCancelPlace.onClick.AddListener(() =>
        {
            CancelAction();
        });
        allObjectsContainer = pnlHud.Find("pnlLevelGrid/AchievementsGrid/AchievementsGrid/AchievementsParent");
        placeText = btnPlace.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        cancelPlaceText = btnCancelPlace.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        placingObjectGUIPrefab = allObjectsContainer.Find("Button").gameObject;

        categorySidebarParent = pnlHud.Find("pnlLevelGrid/AchievementsCategory/Panel");
        categorySidebarPrefabGUI = categorySidebarParent.Find("prefab").gameObject;

        pnlEditControls = pnlHud.Find("pnlEditControls").gameObject;
        pnlSelectedAxis = pnlEditControls.transform.Find("pnlSelectAxis").gameObject;
        btnPosition = pnlEditControls.transform.Find("pnlEditMode/btnPosition").GetComponent<Button>();
        btnPosition.onClick.AddListener(() =>
        {
            SetEditingType(EditingType.Position);
        });
        btnRotation = pnlEditControls.transform.Find("pnlEditMode/btnRotation").GetComponent<Button>();
        btnRotation.onClick.AddListener(() =>
        {
            SetEditingType(EditingType.Rotation);
        });
        btnScale = pnlEditControls.transform.Find("pnlEditMode/btnScale").GetComponent<Button>();
        btnScale.onClick.AddListener(() =>
        {
            SetEditingType(EditingType.GlobalScale);
        });

        btnAxisX = pnlSelectedAxis.transform.Find("axisX").GetComponent<Button>();
        btnAxisX.onClick.AddListener(() =>
        {
            SelectAxis(Axis.X);
        });
        btnAxisY = pnlSelectedAxis.transform.Find("axisY").GetComponent<Button>();
        btnAxisY.onClick.AddListener(() =>
        {
            SelectAxis(Axis.Y);
        });
        btnAxisZ = pnlSelectedAxis.transform.Find("axisZ").GetComponent<Button>();
        btnAxisZ.onClick.AddListener(() =>
        {
            SelectAxis(Axis.Z);
        });

        txtCurrentValue = pnlEditControls.transform.Find("pnlChangeValues/currentValue").GetComponent<TextMeshProUGUI>();
        btnIncreaseValue = pnlEditControls.transform.Find("pnlChangeValues/more").GetComponent<Button>();
        btnIncreaseValue.onClick.AddListener(() =>
        {
            IncreaseSelectedAxisValue();
        });
        btnDecreaseValue = pnlEditControls.transform.Find("pnlChangeValues/less").GetComponent<Button>();
        btnDecreaseValue.onClick.AddListener(() =>
        {
            DecreaseSelectedAxisValue();
        });

        txtStepValue = pnlEditControls.transform.Find("pnlSteps/stepValue").GetComponent<TextMeshProUGUI>();
        btnIncreaseStepValue = pnlEditControls.transform.Find("pnlSteps/increaseStep").GetComponent<Button>();
        // Each step button press changes stepValue by a fixed 0.1 up or down.
        btnIncreaseStepValue.onClick.AddListener(() =>
        {
            SetStepValue(0.1f);
        });
        btnDecreaseStepValue = pnlEditControls.transform.Find("pnlSteps/decreaseStep").GetComponent<Button>();
        btnDecreaseStepValue.onClick.AddListener(() =>
        {
            SetStepValue(-0.1f);
        });

        btnDeleteObject = pnlEditControls.transform.Find("btnDeleteObject").GetComponent<Button>();
        btnDeleteObject.onClick.AddListener(() =>
        {
            DeleteObject();
        });

        btnSaveMap = pnlHud.Find("btnSaveMap").GetComponent<Button>();
        btnSaveMap.onClick.AddListener(() =>
        {
            GoToScreenCapture();
        });
        btnTestPlayMode = pnlHud.Find("btnTestPlayMode").GetComponent<Button>();
        btnBattle = pnlHud.Find("btnBattle").GetComponent<Button>();
        btnVotes = pnlHud.Find("btnVotes").GetComponent<Button>();
        btnVotes.onClick.AddListener(() =>
        {
            IncreaseMapVotes();
        });
        // The vote button stays hidden until LoadMap opens a map that has a world id the player
        // has not voted for.
        btnVotes.gameObject.SetActive(false);
        btnBattle.onClick.AddListener(() =>
        {
            Battle();
        });
        btnTestPlayMode.onClick.AddListener(() =>
        {
            ToggleTestPlayMode();
        });
        btnToggleGrid = pnlHud.Find("btnToggleGrid").GetComponent<Button>();
        btnToggleGrid.onClick.AddListener(() =>
        {
            ToggleTestGrid();
        });
        btnShowPlaceableObjects = pnlHud.Find("btnWeapons").gameObject;
        btnGoUp = pnlHud.Find("btnGoUp").gameObject;
        btnGoDown = pnlHud.Find("btnGoDown").gameObject;

        pnlMapScreenshot = HudParent.Find("pnlTakeMapScreenshot").gameObject;
        pnlPreScreenshot = pnlMapScreenshot.transform.Find("pnlScreenshot").gameObject;
        btnCapture = pnlPreScreenshot.transform.Find("btnCapture").GetComponent<Button>();
        btnCapture.onClick.AddListener(() =>
        {
            TakeScreenshot();
        });
        btnCancelSave = pnlPreScreenshot.transform.Find("btnCancelSave").GetComponent<Button>();
        btnCancelSave.onClick.AddListener(() =>
        {
            EditorFromScreenshot();
        });
        pnlMapScreenshotPreview = pnlMapScreenshot.transform.Find("pnlPreview").gameObject;
        imgMapPreview = pnlMapScreenshotPreview.transform.Find("pnlScreenshotPreview/RawImage").GetComponent<RawImage>();
        mapNameForSave = pnlMapScreenshotPreview.transform.Find("pnlScreenshotPreview/tbxMapname").GetComponent<InputField>();
        imgMapPreviewARF = imgMapPreview.GetComponent<AspectRatioFitter>();
        btnSaveMapScreenshot = pnlMapScreenshotPreview.transform.Find("btnSaveMap").GetComponent<Button>();
        btnSaveMapScreenshot.onClick.AddListener(() =>
        {
            Save();
        });
        btnRetry = pnlMapScreenshotPreview.transform.Find("btnTryAgain").GetComponent<Button>();
        btnRetry.onClick.AddListener(() =>
        {
            RetryScreenshot();
        });
        pnlMapSizeSelection = HudParent.Find("pnlMapSizeSelection").gameObject;
        mapSizeParent = pnlMapSizeSelection.transform.Find("pnlMapSize/mapSizeContainer");
        mapSizePrefab = mapSizeParent.Find("mapSizePrefab").gameObject;
        // Must run after mapSizePrefab and mapSizeParent are assigned, because the size buttons
        // are pooled from that prefab under that parent.
        GenerateMapSizes();

        pnlNotification = HudParent.transform.Find("QuestPicoka").transform;
        notificationText = pnlNotification.transform.Find("Label").GetComponent<TextMeshProUGUI>();

        // Builds the prefab catalog and the category sidebar; placingObjectGUIPrefab and
        // categorySidebarPrefabGUI must already be found.
        LoadAllPlacingObjects();
        placeText.transform.parent.GetComponent<Image>().sprite = buttonsImages["select_object"];
        // The editor starts in selecting mode at the faster camera speed, with the action button
        // showing the select icon.
        controlType = ControlType.Selecting;
        speedModifier = speedModifierSelectingMode;
        levelLeaderboard = HudParent.Find("pnlLevels");
        levelLeaderboardPrefab = (GameObject)Resources.Load("UGUIPrefabs/LevelEditorLeaderboard");
        levelsGrid = levelLeaderboard.Find("Panel/Panel/Panel");

        pnlDownload = levelLeaderboard.transform.Find("pnlDownload");
        imgMap = pnlDownload.Find("imgMap").GetComponent<RawImage>();
        lblMapName = pnlDownload.Find("lblMapName").GetComponent<TextMeshProUGUI>();
        btnDownloadYes = pnlDownload.Find("btnYes").GetComponent<Button>();
        btnMyCustomMapsPrefab = (GameObject)Resources.Load("UGUIPrefabs/btnMyCustomMaps");
        pnlMyCustomMaps = levelLeaderboard.Find("myMaps/Panel/MyMapsGrid");

        serverCtrl = FindObjectOfType<ServerControl>();
        enemyGenerator = GameObject.Find("EnemyGenerator");
        enemyGenerator.SetActive(false);

        pnlMultiplayer = HudParent.Find("pnlMultiplayer");
        multiplayerGrid = pnlMultiplayer.Find("Panel/Panel");
        pnlMyMapsMultiplayer = pnlMultiplayer.Find("myMaps/Panel/MyMapsGrid");

        pnlPrompt = pnlHud.transform.Find("pnlPromt");
        btnPromptYes = pnlPrompt.Find("btnYes").GetComponent<Button>();
        btnPromptNo = pnlPrompt.Find("btnNo").GetComponent<Button>();

        btnRefresh = pnlMultiplayer.Find("btnRefresh").GetComponent<Button>();
        // Sets the preview flag before asking ServerControl for the room list with the same
        // arguments OpenMultiplayerPanel uses.
        btnRefresh.onClick.AddListener(() =>
        {
            serverCtrl.isForLevelEditorServerPreview = true;
            serverCtrl.GetActiveRoomsGlobal(555, "LevelEditor");
        });

        pnlSettings = HudParent.Find("pnlOptions");
        playerName = pnlSettings.Find("Panel/playerName").GetComponent<InputField>();
        btnReady = pnlSettings.Find("btnReady").GetComponent<Button>();
        btnReady.onClick.AddListener(() =>
        {
            SaveSettings();
        });

        mapRawTexture = HudParent.Find("mapTexture").gameObject;

        pnlSearch = levelLeaderboard.Find("pnlSearch");
        inputSearch = pnlSearch.Find("Panel/InputField").GetComponent<InputField>();
        btnSearchByAuthor = pnlSearch.Find("Panel/btnAuthor").GetComponent<Button>();
        btnSearchByMap = pnlSearch.Find("Panel/btnMap").GetComponent<Button>();
        searchNextPage = levelLeaderboard.Find("btnNext").GetComponent<Button>();
        searchPrevPage = levelLeaderboard.Find("btnPrev").GetComponent<Button>();
        btnSearch = levelLeaderboard.Find("btnSearch").GetComponent<Button>();

        pnlLoading = levelLeaderboard.Find("pnlLoading").gameObject;
        imgLoading = pnlLoading.transform.Find("imgLoading").GetComponent<RectTransform>();

        snapButtonImage = pnlHud.FindChild("btnSnap").GetComponent<Image>();
    }

    public void MenuOptionsShow()
    {
        pnlOptions.SetActive(true);
        pnlHud.gameObject.SetActive(false);
        paused = true;
    }

    public void MenuOptionsHide()
    {
        pnlOptions.SetActive(false);
        pnlHud.gameObject.SetActive(true);
        paused = false;
    }

    /// <summary>
    /// Showing and then hiding the options menu always leaves it closed, the HUD visible and paused
    /// false, whatever their state was before.
    /// </summary>
    public void SetupGame()
    {
        Constants.IS_SINGLE_PLAYER = true;
        pnlOptions.SetActive(false);
        MenuOptionsShow();
        MenuOptionsHide();
    }

    /// <summary>
    /// Team 1 draws from redSpawns and team 2 from blueSpawns. Any other value first picks an index
    /// in each list, then uses one of the two on a coin flip from Random.value, so both lists must
    /// then hold spawn points. The list used must hold at least one entry.
    /// </summary>
    public Vector3 GetSpawnPosition(int team)
    {
        Vector3 pos = new Vector3();

        switch (team)
        {
            case 1:
                int _r = Random.Range(0, redSpawns.Count - 1);
                pos = redSpawns[_r].position;
                break;

            case 2:
                int _b = Random.Range(0, blueSpawns.Count - 1);
                pos = blueSpawns[_b].position;
                break;

            default:
                int _d1 = Random.Range(0, blueSpawns.Count - 1);
                int _d2 = Random.Range(0, redSpawns.Count - 1);
                if (Random.value > 0.5f)
                {
                    pos = redSpawns[_d2].position;
                }
                else {
                    pos = blueSpawns[_d1].position;
                }
                break;
        }

        return pos;
    }

    /// <summary>
    /// Acts only when Constants.MORE_CHARACTERS is false. It then applies the material through the
    /// avatar's AvatarCustomSkin component, which must be present.
    /// </summary>
    public void SetSkinOfAvatarFPS(GameObject avatarFPS, int skinID)
    {
		if(!Constants.MORE_CHARACTERS)
		{	
			AvatarCustomSkin avatarCustomSkin = avatarFPS.transform.GetComponent<AvatarCustomSkin>();
	        avatarCustomSkin.SetMaterialOnMeshes(skinMaterial[skinID]);
		}
		else{
			
		}
    }

    /// <summary>
    /// Sets the material on the SkinnedMeshRenderer of a child named avatar. Like the FPS variant,
    /// it does nothing when MORE_CHARACTERS is set.
    /// </summary>
    public void SetSkinOfSpecificAvatar(GameObject avatar, int skinID)
    {
        if (!Constants.MORE_CHARACTERS)
        {
            avatar.transform.Find("avatar").GetComponent<SkinnedMeshRenderer>().material = skinMaterial[skinID];
        }
        else
        {

        }
    }

    /// <summary>
    /// The event is checked for subscribers first, because invoking a delegate with none attached
    /// throws a null reference.
    /// </summary>
    private void ShooterIsCreated()
    {
        if(this.shooterCreated != null)
        {
            shooterCreated();
        }
    }

    /// <summary>
    /// Toggles the prefab picker. Opening it hides the joystick, action button and snap button, and
    /// closing it shows them again. SetPlacingObject calls this while the picker is open, so
    /// choosing a prefab also closes the picker.
    /// </summary>
    public void SetLevelGrid()
    {
        if(pnlLevelGrid.activeSelf)
        {
            pnlLevelGrid.SetActive(false);
            pnlJoystick.gameObject.SetActive(true);
            btnPlace.gameObject.SetActive(true);
            snapButtonImage.gameObject.SetActive(true);
        }
        else
        {
            // On opening, if no category has been shown yet (lastSelectedCategory is still SVE),
            // the picker is filled with a real category, because SVE never has a list.
            if((allObjectsForPlacing != null) && (lastSelectedCategory == ObjectCategory.SVE))
            {
                Helpers.ClearPool(categoriesPoolGUI);
                if(allObjectsForPlacing.Count > 0)
                {
                    
                    ObjectCategory category = ObjectCategory.SVE;
					
					// Takes the first key the dictionary enumerates and stops. The catalog never
					// holds SVE, so this always picks a loaded category.
					foreach (KeyValuePair<ObjectCategory, List<GameObject>> keyValue in allObjectsForPlacing) {
						category = keyValue.Key;
						break;
					}

                    ChangeCategory(category);
                }
            }
            else
            {
            }

            pnlLevelGrid.SetActive(true);
            pnlJoystick.gameObject.SetActive(false);
            btnPlace.gameObject.SetActive(false);
            snapButtonImage.gameObject.SetActive(false);
        }
    }
    
    private void Update()
    {
        if(!testPlayMode)
        {
            EditorMode();
        }
    }

    /// <summary>
    /// Order matters here. MobileMovement fills camMovementDirection, and MoveCamera applies and
    /// clears it. Only then are the ghost and the hover outline worked out from the moved camera.
    /// Outside Placing and Selecting modes the last two calls return without work.
    /// </summary>
    private void EditorMode()
    {
        MobileMovement();

        if (camMovementDirection != Vector3.zero)
        {
            MoveCamera();
        }

        ShowPlacingObject();
        StartSelectingObject();
    }

    #region Test_Play_Mode
    /// <summary>
    /// Spawns the player prefab at the navigator camera, turned only by the camera's yaw so it
    /// stands upright. Camera, audio and shooter are handed to it through Helpers before the
    /// navigator is hidden. The test play button is hidden while placing or editing, so this starts
    /// from selecting mode, where the hover outline is the only one to clear.
    /// </summary>
    private void SetupTestPlayMode()
    {
        testPlayMode = true;
        builder = (GameObject)Resources.Load("Characters/PlayerLevelEditor");
        Vector3 eulerangles = Quaternion.identity.eulerAngles;
        eulerangles.y = navigatorCamera.transform.eulerAngles.y;
        builder = (GameObject)Instantiate(builder, navigatorCamera.position, Quaternion.Euler(eulerangles));
        if (Constants.IS_SINGLE_PLAYER)
        {
            Destroy(builder.GetComponent<NetworkView>());
        }
        Helpers.SetShooter(builder);
        GameObject mainCam = builder.transform.FindChild("Main Camera").gameObject;
        mainCam.transform.Find("Camera_FPS").gameObject.SetActive(true);
        Helpers.SetMainCameraGO(mainCam);
        Helpers.SetMainCamera(mainCam.GetComponent<Camera>());
        MainCamera = mainCam.GetComponent<Camera>();
        cAudio = Helpers.GetMainCamera().GetComponent<CameraAudio>();

        cAudio.StartSound(false);
        mainCam.GetComponent<Camera>().fieldOfView = 60.0f;

        builder.SetActive(true);

        navigatorCamera.gameObject.SetActive(false);
        ShooterIsCreated();
        HideEditorGUI();
        // Clears the outline on whatever was under the crosshair when play started;
        // ChangeMaterialToUnselected returns early on null.
        ChangeMaterialToUnselected(tmpSelectedObject);

        MainCamera.enabled = true;

        mainCam.transform.Find("RootZaRuke").gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears isForLevelEditorServerPreview, which the refresh button and OpenMultiplayerPanel set
    /// to true, before requesting rooms for the loaded world. The navigator is hidden even when
    /// ServerControl reports it cannot connect.
    /// </summary>
    void Battle()
    {
        pnlMultiplayer.gameObject.SetActive(false);
        serverCtrl.isForLevelEditorServerPreview = false;

        CreateGlobalRoom();


        navigatorCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Undoes SetupTestPlayMode. The player is destroyed and the Helpers references cleared before
    /// the navigator comes back, and ShowEditorGUI returns to selecting mode.
    /// </summary>
    private void UnsetTestPlayMode()
    {
        testPlayMode = false;
        Destroy(builder);
        Helpers.SetShooter(null);
        Helpers.SetMainCameraGO(null);
        Helpers.SetMainCamera(null);
        cAudio = null;
        navigatorCamera.gameObject.SetActive(true);
        ShooterIsCreated();
        ShowEditorGUI();
    }

    /// <summary>
    /// Nothing is requested while ServerControl reports it cannot connect.
    /// </summary>
    void CreateGlobalRoom()
    {
        if (serverCtrl.canConnect)
        {
            GlobalRoomsFromTable();
        }
    }

    /// <summary>
    /// World id used as the room table. When no LoadedWorldID is stored it keeps its previous
    /// value, starting at 0. GameFromGlobalRooms creates the room with the same value.
    /// </summary>
    int table = 0;
    void GlobalRoomsFromTable()
    {
        if (PlayerPrefs.HasKey("LoadedWorldID"))
        {
            table = PlayerPrefs.GetInt("LoadedWorldID");
        }
        serverCtrl.GetActiveRoomsGlobal(table, "LevelEditor");
        Debug.LogError("GlobalRoomsFromTable + " + table);
    }

    void GetActiveRoomsGlobal()
    {
        if (serverCtrl.canConnect)
        {
            serverCtrl.GetActiveRoomsGlobal(555, "LevelEditor"); // tabela za LevelEditor igru
        }
    }

    /// <summary>
    /// Creates a room by passing the player's name, 10 and the current table. It then builds the
    /// game canvas and its GameManager in shooter mode, with the navigator position as the spawn
    /// point. A client starts connecting with a fresh retry count, while a server initializes the
    /// manager directly. The editor HUD is hidden in both cases.
    /// </summary>
    public void GameFromGlobalRooms()
    {
        serverCtrl.CreateRoomGlobal(PlayerPrefs.GetString("playerName"), 10, table);
        GameObject go = (GameObject)Resources.Load("DF2Canvas_Game");
        go = (GameObject)Instantiate(go);
        go.name = "DF2Canvas_Game";
        go.transform.parent = null;


        gManager = go.transform.Find("GameManager").GetComponent<GameManager>();
        Constants.GAMEMODE = ModType.shooter;
        gManager.isLevelEditorMultiplayer = true;
        gManager.Init();
        gManager.placeForSpawnInLevelEditor = navigatorCamera.position;
        serverCtrl.gameManager = gManager;
        if (!Network.isServer)
        {
            serverCtrl.numberOfTries = 0;
            serverCtrl.TryToConnect();
        }
        else
        {
            gManager.InitializeServer();
        }
        hud.gameObject.SetActive(false);
        Invoke("StartGame", 1);
    }

    void StartGame()
    {
    }

    /// <summary>
    /// hData.comment must hold an integer, since int.Parse throws otherwise. The host data is
    /// handed to ServerControl before StartLevel triggers TryToConnect.
    /// </summary>
    public void JoinTeam(HostData hData)
    {
        
        int r = int.Parse(hData.comment);
        serverCtrl.SetHostData(hData);

        Debug.LogError("JoinTeam " + r);
        StartLevel(r);
    }

    /// <summary>
    /// Same setup as GameFromGlobalRooms, without creating a room or setting a spawn point. A
    /// client begins connecting, a server does nothing further here, and the editor panels and the
    /// navigator are hidden.
    /// </summary>
    void StartLevel(int level)
    {
        GameObject go = (GameObject)Resources.Load("DF2Canvas_Game");
        go = (GameObject)Instantiate(go);
        go.name = "DF2Canvas_Game";
        go.transform.parent = null;


        gManager = go.transform.Find("GameManager").GetComponent<GameManager>();
        Constants.GAMEMODE = ModType.shooter;
        gManager.isLevelEditorMultiplayer = true;
        gManager.Init();

        serverCtrl.gameManager = gManager;
        if (!Network.isServer)
        {
            serverCtrl.numberOfTries = 0;
            serverCtrl.TryToConnect();
        }
        pnlMultiplayer.gameObject.SetActive(false);
        navigatorCamera.gameObject.SetActive(false);
        pnlHud.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns to selecting mode with the cancel button hidden and the picker closed.
    /// </summary>
    private void ShowEditorGUI()
    {
        btnPlace.gameObject.SetActive(true);
        btnCancelPlace.gameObject.SetActive(false);
        btnSaveMap.gameObject.SetActive(true);
        pnlLevelGrid.SetActive(false);
        btnGoUp.gameObject.SetActive(true);
        btnGoDown.gameObject.SetActive(true);
        btnShowPlaceableObjects.gameObject.SetActive(true);
        controlType = ControlType.Selecting;
    }

    private void HideEditorGUI()
    {
        btnPlace.gameObject.SetActive(false);
        btnCancelPlace.gameObject.SetActive(false);
        btnSaveMap.gameObject.SetActive(false);
        pnlLevelGrid.SetActive(false);
        btnGoUp.gameObject.SetActive(false);
        btnGoDown.gameObject.SetActive(false);
        btnShowPlaceableObjects.gameObject.SetActive(false);
    }

    private void ToggleTestPlayMode()
    {
        cm.Play();
        if (testPlayMode)
        {
            UnsetTestPlayMode();
        }
        else
        {
            SetupTestPlayMode();
        }
    }
    #endregion Test_Play_Mode



    /// <summary>
    /// Maps W and S to z, A and D to x, and Q and E to y. A key checked later on the same axis
    /// wins, so holding W and S together gives z = -1. The else branches leave a component as it
    /// is, and MoveCamera clears the whole vector after each move.
    /// </summary>
    private void PCMovement()
    {
        if (Input.GetKey(KeyCode.W))
        {
            camMovementDirection.z = 1;
        }
        else
        {
            if (camMovementDirection.z == 0)
            {
                camMovementDirection.z = 0;
            }
        }

        if (Input.GetKey(KeyCode.S))
        {
            camMovementDirection.z = -1;
        }
        else
        {
            if (camMovementDirection.z == 0)
            {
                camMovementDirection.z = 0;
            }
        }

        if (Input.GetKey(KeyCode.A))
        {
            camMovementDirection.x = -1;
        }
        else
        {
            if (camMovementDirection.x == 0)
            {
                camMovementDirection.x = 0;
            }
        }

        if (Input.GetKey(KeyCode.D))
        {
            camMovementDirection.x = 1;
        }
        else
        {
            if (camMovementDirection.x == 0)
            {
                camMovementDirection.x = 0;
            }
        }

        if (Input.GetKey(KeyCode.Q))
        {
            camMovementDirection.y = -1;
        }
        else
        {
            if (camMovementDirection.y == 0)
            {
                camMovementDirection.y = 0;
            }
        }

        if (Input.GetKey(KeyCode.E))
        {
            camMovementDirection.y = 1;
        }
        else
        {
            if (camMovementDirection.y == 0)
            {
                camMovementDirection.y = 0;
            }
        }
    }

    /// <summary>
    /// Joystick x and z are copied every frame. y is 1 or -1 only while exactly one of the up and
    /// down buttons is held. With both held none of the checks matches and y keeps its value, which
    /// is zero because MoveCamera clears the vector after every move.
    /// </summary>
    private void MobileMovement()
    {
        Vector3 jPositions = JoystickUGUI.GetJoystickPositions();
        camMovementDirection.x = jPositions.x;
        camMovementDirection.z = jPositions.z;

        if(mobileGoingUp && !mobileGoingDown)
        {
            camMovementDirection.y = 1;
        }

        if(!mobileGoingUp && mobileGoingDown)
        {
            camMovementDirection.y = -1;
        }

        if(!mobileGoingUp && !mobileGoingDown)
        {
            camMovementDirection.y = 0;
        }
    }

    /// <summary>
    /// mobileGoingUp stays true until StopGoingUp runs; MobileMovement reads it every frame. The
    /// down pair works the same way.
    /// </summary>
    public void GoUpMobile()
    {
        mobileGoingUp = true;
    }

    public void StopGoingUp()
    {
        mobileGoingUp = false;
    }

    public void GoDownMobile()
    {
        mobileGoingDown = true;
    }

    public void StopGoingDown()
    {
        mobileGoingDown = false;
    }

    /// <summary>
    /// Translate moves in the camera's own space, so forward follows where the camera looks.
    /// Distance per frame is direction × deltaTime × speedModifier: a direction component of 1 at
    /// 60 frames per second in selecting mode moves 1/60 × 15 = 0.25 units. The vector is cleared,
    /// so input must be supplied again each frame.
    /// </summary>
    private void MoveCamera()
    {
        navigatorCamera.Translate(camMovementDirection * Time.deltaTime * speedModifier);
        camMovementDirection = Vector3.zero;
    }

    

    /// <summary>
    /// Fills the catalog from four Resources folders, in the order Buildings, Roads, Nature, Other,
    /// then builds one sidebar button per catalog key. An empty or missing folder still gives a
    /// key, an empty list and a button. Keys are added with Dictionary.Add, so a second call throws
    /// on the first duplicate key.
    /// </summary>
    private void LoadAllPlacingObjects()
    {
        categoriesPoolGUI = new List<GameObject>();
        Helpers.Pool(placingObjectGUIPrefab, allObjectsContainer, ref categoriesPoolGUI, 10);
        categoriesSidebarPoolGUI = new List<GameObject>();
        Helpers.Pool(categorySidebarPrefabGUI, categorySidebarParent, ref categoriesSidebarPoolGUI, 5);

        GameObject[] availableObject = null;
        allObjectsForPlacing = new Dictionary<ObjectCategory, List<GameObject>>();

        availableObject = Resources.LoadAll<GameObject>("MapPainter/Kuce");
        allObjectsForPlacing.Add(ObjectCategory.Buildings, new List<GameObject>());
        for (int i = 0; i < availableObject.Length; ++i )
        {
            allObjectsForPlacing[ObjectCategory.Buildings].Add(availableObject[i]);
        }

        availableObject = Resources.LoadAll<GameObject>("MapPainter/Putevi");
        allObjectsForPlacing.Add(ObjectCategory.Roads, new List<GameObject>());
        for (int i = 0; i < availableObject.Length; ++i)
        {
            allObjectsForPlacing[ObjectCategory.Roads].Add(availableObject[i]);
        }

        availableObject = Resources.LoadAll<GameObject>("MapPainter/LowPolyNature");
        allObjectsForPlacing.Add(ObjectCategory.Nature, new List<GameObject>());
        for (int i = 0; i < availableObject.Length; ++i)
        {
            allObjectsForPlacing[ObjectCategory.Nature].Add(availableObject[i]);
        }

        availableObject = Resources.LoadAll<GameObject>("MapPainter/Ostalo");
        allObjectsForPlacing.Add(ObjectCategory.Other, new List<GameObject>());
        for (int i = 0; i < availableObject.Length; ++i)
        {
            allObjectsForPlacing[ObjectCategory.Other].Add(availableObject[i]);
        }

        Helpers.ClearPool(categoriesSidebarPoolGUI);
        foreach (KeyValuePair<ObjectCategory, List<GameObject>> keyValue in allObjectsForPlacing)
        {
            GameObject btnCategory = Helpers.GetFromPool(categorySidebarPrefabGUI, categorySidebarParent, ref categoriesSidebarPoolGUI) ;
            btnCategory.name = keyValue.Key.ToString();
            TextMeshProUGUI lbl = btnCategory.transform.Find("Label").GetComponent<TextMeshProUGUI>();
            Image img = btnCategory.transform.Find("Image").GetComponent<Image>();
            Button btn = btnCategory.GetComponent<Button>();

            lbl.text = keyValue.Key.ToString();
            SetSideBarButtonEventListener(btn, keyValue.Key);
        }
    }

    /// <summary>
    /// Empties the picker and creates one pooled button per prefab in the category, loading its
    /// icon from LevelEditor/ImagesForModels/ under the prefab's name. When no icon exists, the
    /// pooled button keeps whatever sprite it showed before. lastSelectedCategory is set inside the
    /// loop, so an empty category leaves it unchanged.
    /// </summary>
    private void ChangeCategory(ObjectCategory category)
    {
        GameObject go = null;
        Helpers.ClearPool(categoriesPoolGUI);
        if (allObjectsForPlacing.ContainsKey(category))
        {
            for (int i = 0; i < allObjectsForPlacing[category].Count; ++i)
            {
                go = Helpers.GetFromPool(placingObjectGUIPrefab, allObjectsContainer,ref categoriesPoolGUI); 
                go.SetActive(true);
                TextMeshProUGUI lbl = go.transform.Find("Text").GetComponent<TextMeshProUGUI>();
                go.transform.parent = allObjectsContainer;
                lbl.text = string.Empty;
                Image img = go.transform.Find("Image").GetComponent<Image>();
                Sprite s = Resources.Load<Sprite>("LevelEditor/ImagesForModels/" + allObjectsForPlacing[category][i].name);
                if (s != null)
                {
                    img.sprite = s;
                }
                Button btn = go.GetComponent<Button>();
                SetPlacingObjectButtonEventListener(btn, allObjectsForPlacing[category][i],  category);

                lastSelectedCategory = category;
            }
        }
    }

    /// <summary>
    /// Old handlers are removed because sidebar buttons come from a pool; the captured category is
    /// the value passed in, so each button opens its own category.
    /// </summary>
    private void SetSideBarButtonEventListener(Button btn, ObjectCategory category)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            ChangeCategory(category);
        });
    }

    /// <summary>
    /// Captures this button's prefab and category. RemoveAllListeners stops a reused pool button
    /// from also spawning the prefab it showed before.
    /// </summary>
    private void SetPlacingObjectButtonEventListener(Button btn, GameObject go, ObjectCategory category)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            SetPlacingObject(go, category);
        });
    }

    /// <summary>
    /// Replaces any existing ghost with an inactive copy of the chosen prefab and switches to
    /// placing mode at the slower camera speed. The ghost stays hidden until ShowPlacingObject
    /// finds a surface for it.
    /// </summary>
    private void SetPlacingObject(GameObject go, ObjectCategory category)
    {
        if(placingObject != null)
        {
            Destroy(placingObject);
            placingObject = null;
        }

        currentObjectGlobalCategory = category;

        cachedPlacingObject = go;
        placingObject = Instantiate(go) as GameObject;
        // The copy keeps the prefab's name, which PlaceObject stores in the record and LoadMap
        // uses to find the prefab again.
        placingObject.name = go.name;
        placingObject.SetActive(false);
        controlType = ControlType.Placing;
        speedModifier = speedModifierDefault;
        btnPlace.gameObject.SetActive(true);
        placeText.transform.parent.GetComponent<Image>().sprite = buttonsImages["place_object"];
        btnCancelPlace.gameObject.SetActive(true);
        // The new object is shown where the camera looks (unsnapped), as after each placement.
        if (snap)
        {
            snap = false;
            snapButtonImage.sprite = buttonsImages["snap_object"];
        }
        SetLevelGrid();
        pnlEditControls.SetActive(false);
        // Picker, test play and save buttons are hidden while placing. They come back through
        // ShowUnsharedControls when placing is cancelled.
        HideUnsharedControls();
    }

    /// <summary>
    /// Tags the root and every descendant as PlacedObject. StartSelectingObject checks the root's
    /// tag, and ShowPlacingObject accepts a hit on any tagged child as a surface.
    /// </summary>
    private void SetPlacingObjectTag(GameObject go)
    {
        go.transform.tag = "PlacedObject";
        Transform[] allChildren = go.GetComponentsInChildren<Transform>();
        for(int i = 0; i < allChildren.Length; ++i)
        {
            allChildren[i].tag = "PlacedObject";
        }
    }

    /// <summary>
    /// Reacts only to ray hits on objects tagged Teren or PlacedObject. A hit whose root is the
    /// ghost itself is skipped, so a ghost with its own collider cannot land on itself. Unsnapped,
    /// the ghost goes to the hit point, turns to face the camera and is activated; snapped,
    /// SnapToClosesVertices moves it instead.
    /// </summary>
    private void ShowPlacingObject()
    {
        if (controlType == ControlType.Placing && placingObject != null)
        {
            RaycastHit hit;
            // Screen.width / 2 is integer division; on a 1920 by 1080 screen the ray passes
            // through pixel (960, 540).
            Ray ray = navigatorCamera.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.tag == "Teren" || hit.transform.tag == "PlacedObject")
                {
                    if (hit.transform.root.gameObject != placingObject)
                    {
                        if (!snap)
                        {
                            placingObject.transform.position = hit.point;
                            RotatePlacingObjectTowardCamera();
                            placingObject.SetActive(true);
                        }
                        else
                        {
                            SnapToClosesVertices(hit.point);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares pivot positions, not meshes, across all placed records and returns the closest
    /// instance, or null when nothing has been placed. The cost grows with the number of placed
    /// objects, and this runs every frame while snapping.
    /// </summary>
    private GameObject FindNearestObjectToMousePoint(Vector3 transformPoint)
    {
        float minDist = Mathf.Infinity;
        GameObject target = null;
        foreach(List<PlaceableObjectHelper> laij in allObjects.Values)
        {
            for (int i = 0; i < laij.Count; i++)
            {
                float dist = Vector3.Distance(laij[i].instance.transform.position, transformPoint);
                if (dist < minDist)
                {
                    minDist = dist;
                    target = laij[i].instance;
                }
            }
        }
        
        return target;
    }

    /// <summary>
    /// Moves the point into the object's local space so it can be compared with the raw mesh
    /// vertices. It keeps the vertex with the smallest squared distance, which orders the same as
    /// the true distance without a square root, and returns it in world space. Only a MeshFilter on
    /// the root is searched; without one, index stays -1 and the object's own position is returned.
    /// A null object gives Vector3.zero.
    /// </summary>
    private Vector3 GetClosestVertice(GameObject go, Vector3 transformPoint, out int index)
    {
        if (go == null)
        { 
            index = -1;
            return Vector3.zero;
        }
        Vector3 normalizedTransform = go.transform.InverseTransformPoint(transformPoint);
        MeshFilter mf = go.GetComponent<MeshFilter>();    
        float minDist = Mathf.Infinity;
        index = -1;
        Vector3 finalTarget = Vector3.zero;

        if (mf != null)
        {
            Mesh m = mf.mesh;

            for (int i = 0; i < m.vertices.Length; i++)
            {
                Vector3 v = normalizedTransform - m.vertices[i];
                float dist = v.sqrMagnitude;
                if (dist < minDist)
                {
                    minDist = dist;
                    finalTarget = m.vertices[i];
                    index = i;
                }
            }
        }
        return go.transform.TransformPoint(finalTarget);
    }

    /// <summary>
    /// Finds the target vertex on the nearest placed object, then the ghost vertex nearest to that
    /// target, and shifts the ghost by their difference so the two vertices meet. The ghost is
    /// parented to a temporary pivot at its own vertex, and the pivot is moved onto the target.
    /// With the ghost vertex at (1, 0, 0) and the target at (4, 0, 2), the ghost moves by (3, 0,
    /// 2). The pivot has no rotation, so the ghost's rotation is unchanged.
    /// </summary>
    private void SnapToClosesVertices(Vector3 transformPoint)
    {
        GameObject target = FindNearestObjectToMousePoint(transformPoint);
        int index = -1;

        Vector3 closestVertice = GetClosestVertice(target, transformPoint, out index);
        // A zero vector stands for "no placed object found", so a real vertex lying exactly at the
        // world origin is also treated as no result.
        if(closestVertice == Vector3.zero)
        {
            Debug.Log("ne valja");
            return;
        }
        Vector3 myVertice = GetClosestVertice(placingObject, closestVertice, out index);

        GameObject go = new GameObject();
        go.transform.position = myVertice;
        placingObject.transform.parent = go.transform;
        go.transform.position = closestVertice;
        placingObject.transform.parent = null;
        Destroy(go);
    }
    
    /// <summary>
    /// Toggles snapping and swaps the snap button's icon to the opposite action. Both sprites must
    /// be in buttonsImages, or the lookup throws.
    /// </summary>
    public void TryToSnapObject()
    {
        if (!snap)
        {
            snap = true;
            snapButtonImage.sprite = buttonsImages["cancel_snap_object"];
        }
        else
        {
            snap = false;
            snapButtonImage.sprite = buttonsImages["snap_object"];
        }
    }

    /// <summary>
    /// Clears snap without changing the icon, unlike the resets in SetPlacingObject and
    /// PlaceObject.
    /// </summary>
    private void TurnOffSnapBool()
    {
        snap = false;
    }


    /// <summary>
    /// Takes only the yaw of the direction to the camera and keeps the ghost's own x and z angles,
    /// so it turns to face the viewer without tipping. With the camera straight along +z from the
    /// ghost the yaw is 0; along +x it is 90.
    /// </summary>
    private void RotatePlacingObjectTowardCamera()
    {
        Vector3 dir = navigatorCamera.position - placingObject.transform.position;
        Quaternion lookRot = Quaternion.LookRotation(dir);
        placingObject.transform.localEulerAngles = new Vector3(placingObject.transform.localEulerAngles.x, lookRot.eulerAngles.y,
            placingObject.transform.localEulerAngles.z);
    }

    /// <summary>
    /// Keeps at most one hover outline. When the ray hits a child of a PlacedObject root, that root
    /// gets the outline and the previous one loses it; any other hit clears it. A frame in which
    /// the ray hits nothing keeps the current outline.
    /// </summary>
    private void StartSelectingObject()
    {
        if(controlType == ControlType.Selecting)
        {
            RaycastHit hit;
            Ray ray = navigatorCamera.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));

            if(Physics.Raycast(ray, out hit))
            {
                if (hit.transform.root.tag == "PlacedObject")
                {
                    if (tmpSelectedObject != hit.transform.gameObject)
                    {
                        if (tmpSelectedObject != null)
                        {
                            ChangeMaterialToUnselected(tmpSelectedObject);
                            tmpSelectedObject = hit.transform.root.gameObject;
                            ChangeMaterialToSelected(tmpSelectedObject);
                        }
                        else
                        {
                            tmpSelectedObject = hit.transform.root.gameObject;
                            ChangeMaterialToSelected(tmpSelectedObject);
                        }
                    }
                }
                else
                {
                    if (tmpSelectedObject != null)
                    {
                        ChangeMaterialToUnselected(tmpSelectedObject);
                        tmpSelectedObject = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Switches every child MeshRenderer to the highlight shader and sets its _OutlineColor to
    /// green. Renderer.material gives each renderer its own material instance, so the shared
    /// material assets are left as they were.
    /// </summary>
    private void ChangeMaterialToSelected(GameObject go)
    {
        if(go == null)
        {
            return;
        }
        MeshRenderer[] mesh = go.GetComponentsInChildren<MeshRenderer>();
        for(int i = 0; i < mesh.Length; ++i)
        {
            mesh[i].material.shader = highlightShader;
            mesh[i].material.SetColor("_OutlineColor", Color.green);
        }
    }

    /// <summary>
    /// Puts the Standard shader on every child renderer, so a material that used some other shader
    /// before highlighting comes back as Standard.
    /// </summary>
    private void ChangeMaterialToUnselected(GameObject go)
    {
        if(go == null)
        {
            return;
        }
        MeshRenderer[] mesh = go.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < mesh.Length; ++i)
        {
            mesh[i].material.shader = standardShader;
        }
    }

    /// <summary>
    /// Per-axis maximum of the world-space bounds extents of all child renderers; an object without
    /// renderers gives Vector3.zero. Extents are half sizes, so a 4 by 2 by 6 box gives (2, 1, 3).
    /// </summary>
    private Vector3 GetLargestExtents(GameObject go)
    {
        Vector3 extents = Vector3.zero;
        Renderer[] goRenderer = go.GetComponentsInChildren<Renderer>();
        for(int i = 0; i < goRenderer.Length; ++i)
        {
            if(goRenderer[i].bounds.extents.x > extents.x)
            {
                extents.x = goRenderer[i].bounds.extents.x;
            }

            if(goRenderer[i].bounds.extents.y > extents.y)
            {
                extents.y = goRenderer[i].bounds.extents.y;
            }

            if(goRenderer[i].bounds.extents.z > extents.z)
            {
                extents.z = goRenderer[i].bounds.extents.z;
            }
        }

        return extents;
    }

    /// <summary>
    /// Walks the child renderers and raises the running value by testing the x, then y, then z
    /// extent of each in world space. The result sets the camera distance in
    /// GetFocusPositionFromExtent and is 0 for an object without renderers.
    /// </summary>
    private float GetlargestSingleExtent(GameObject go)
    {
        float extents = 0;
        Renderer[] goRenderer = go.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < goRenderer.Length; ++i)
        {
            if (goRenderer[i].bounds.extents.x > extents)
            {
                extents = goRenderer[i].bounds.extents.x;
            }
            else if (goRenderer[i].bounds.extents.y > extents)
            {
                extents = goRenderer[i].bounds.extents.y;
            }
            else if (goRenderer[i].bounds.extents.z > extents)
            {
                extents = goRenderer[i].bounds.extents.z;
            }
        }

        return extents;
    }

    /// <summary>
    /// Places the camera on the line from the object toward the camera's current position, five
    /// extents out, so an extent of 2 puts it 10 units from the pivot. If the camera already sits
    /// on the pivot, the direction normalizes to zero and the result is the pivot itself.
    /// </summary>
    private Vector3 GetFocusPositionFromExtent(GameObject go)
    {
        Vector3 dir = (navigatorCamera.position - go.transform.position).normalized;
        Vector3 np = go.transform.position;
        float extent = GetlargestSingleExtent(go);
        np = go.transform.position + dir * (extent * 5.0f);

        return np;
    }

    /// <summary>
    /// Gives every mesh-rendering child a MeshCollider so the centre-screen raycasts in selecting
    /// and placing can hit placed objects. It runs once per placement and once per object on load,
    /// so the ghost gets colliders only at the moment it is placed.
    /// </summary>
    private void AddMeshColliders(GameObject go)
    {
        MeshRenderer[] mesh = go.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < mesh.Length; ++i)
        {
            mesh[i].gameObject.AddComponent<MeshCollider>();
        }
    }

    /// <summary>
    /// Jumps the navigator camera to the focus point and turns it toward the object's pivot.
    /// </summary>
    private void FocusToObject(GameObject go)
    {
        Vector3 newCamPosition = GetFocusPositionFromExtent(go);
        navigatorCamera.transform.position = newCamPosition;
        navigatorCamera.transform.LookAt(go.transform);
    }

    /// <summary>
    /// Turns the hovered object into the edited one. Shared controls are hidden, the outline
    /// removed and the camera focused on the object. The mode becomes Editing, and the cancel
    /// button serves as back. The last editing type and axis are kept, so a new selection starts
    /// with them.
    /// </summary>
    private void SelectObject()
    {
        if (controlType == ControlType.Selecting)
        {
            if (tmpSelectedObject != null)
            {
                HideUnsharedControls();

                selectedObject = tmpSelectedObject;
                ChangeMaterialToUnselected(selectedObject);
                FocusToObject(selectedObject);

                controlType = ControlType.Editing;
                btnPlace.gameObject.SetActive(false);
                btnCancelPlace.gameObject.SetActive(true);
                pnlEditControls.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Leaves editing and returns to selecting mode. The object keeps its edited transform;
    /// SyncTransform was already called on its record after each value change.
    /// </summary>
    private void UnselectObject()
    {
        if (controlType == ControlType.Editing)
        {
            ShowUnsharedControls();

            selectedObject = null;

            controlType = ControlType.Selecting;
            btnPlace.gameObject.SetActive(true);
            speedModifier = speedModifierSelectingMode;
            placeText.transform.parent.GetComponent<Image>().sprite = buttonsImages["select_object"];
            pnlEditControls.SetActive(false);
            btnCancelPlace.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the buttons that belong to selecting mode only: picker, test play and save.
    /// ShowUnsharedControls brings the same three back.
    /// </summary>
    private void HideUnsharedControls()
    {
        cm.Play();
        btnShowPlaceableObjects.SetActive(false);
        btnTestPlayMode.gameObject.SetActive(false);
        btnSaveMap.gameObject.SetActive(false);
    }

    private void ShowUnsharedControls()
    {
        cm.Play();
        btnShowPlaceableObjects.SetActive(true);
        btnTestPlayMode.gameObject.SetActive(true);
        btnSaveMap.gameObject.SetActive(true);
    }

    /// <summary>
    /// Commits the ghost where it stands. The sector under its pivot must exist and have room for
    /// its triangles; otherwise nothing changes, and a full sector also plays the error effect and
    /// shows a notice. On success the ghost is tagged and given colliders, then recorded in
    /// allObjects and in its sector. A new inactive ghost of the same prefab replaces it, so
    /// placing can go on.
    /// </summary>
    private void PlaceObject()
    {
        MapSector sector = GetMapSectorFromPosition(placingObject.transform.position);
        if(sector == null)
        {
            return;
        }
        // Counted over all child meshes: a prefab made of two cubes of 12 triangles each counts
        // 24.
        int trisCount = GetTrianglesFromGameObject(placingObject);
        if (!sector.HaveEnoughTriangles(trisCount))
        {
            cm.PlayEffect("object_wrong");
            StartNotification("Cannot place here, placing will exceed triangle limit for this sector!",false);
            return;
        }

        SetPlacingObjectTag(placingObject);

        AddMeshColliders(placingObject);
        if (controlType == ControlType.Placing)
        {
            if(placingObject == null)
            {
                Debug.LogError("PlacingObject is null");
                return;
            }

            // Stores the name, position and local rotation, scale.x as one uniform scale, the
            // category, the triangle count and the sector's grid position. LoadMap applies the
            // stored scale to all three axes.
            PlaceableObjectHelper newObject = new PlaceableObjectHelper(placingObject.name, placingObject.transform.position,
                placingObject.transform.localEulerAngles, placingObject.transform.localScale.x, currentObjectGlobalCategory, trisCount,
                sector.GetGridPos().Key, sector.GetGridPos().Value);

            newObject.instance = placingObject;

            // A category's list is created on first use, so allObjects holds keys only for
            // categories that have objects placed or loaded.
            if(allObjects.ContainsKey(currentObjectGlobalCategory))
            {
                allObjects[currentObjectGlobalCategory].Add(newObject);
            }
            else
            {
                allObjects.Add(currentObjectGlobalCategory, new List<PlaceableObjectHelper>());
                allObjects[currentObjectGlobalCategory].Add(newObject);
            }

            sector.AddToSector(newObject);

            Debug.Log("Adding " + placingObject.name + " to serialzied list of instantiated objects");
            placingObject = Instantiate(cachedPlacingObject) as GameObject;
            placingObject.name = cachedPlacingObject.name;
            placingObject.SetActive(false);
            controlType = ControlType.Placing;
            speedModifier = speedModifierDefault;
            btnPlace.gameObject.SetActive(true);
            placeText.transform.parent.GetComponent<Image>().sprite = buttonsImages["place_object"];
            btnCancelPlace.gameObject.SetActive(true);
            pnlEditControls.SetActive(false);

            snapButtonImage.gameObject.SetActive(true);
            if (snap)
            {
                snap = false;
                snapButtonImage.sprite = buttonsImages["snap_object"];
            }
        }
    }

    /// <summary>
    /// Acts only in placing mode. It destroys the ghost and restores selecting mode, its camera
    /// speed, its icon and the hidden shared controls, and it hides the snap button.
    /// </summary>
    private void CancelObjectPlacing()
    {
        if (controlType == ControlType.Placing)
        {
            Destroy(placingObject);
            placingObject = null;
            controlType = ControlType.Selecting;
            btnPlace.gameObject.SetActive(true);
            btnCancelPlace.gameObject.SetActive(false);
            speedModifier = speedModifierSelectingMode;
            placeText.transform.parent.GetComponent<Image>().sprite = buttonsImages["select_object"];
            ShowUnsharedControls();
            snapButtonImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The action button places in Placing mode and selects in Selecting mode; in Editing and
    /// Screenshot it does nothing.
    /// </summary>
    private void DoAction()
    {
        cm.Play();
        switch (controlType)
        {
            case ControlType.Placing:
                PlaceObject();
                break;

            case ControlType.Selecting:
                SelectObject();
                break;

            case ControlType.Editing:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The cancel button ends placing or editing; in selecting mode there is nothing to cancel.
    /// </summary>
    private void CancelAction()
    {
        cm.Play();
        switch (controlType)
        {
            case ControlType.Placing:
                CancelObjectPlacing();
                break;

            case ControlType.Selecting:
                break;

            case ControlType.Editing:
                UnselectObject();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Adds stepValue to the chosen property, and only while editing. Position on x and z goes
    /// through CheckIfObjectChangedSector, and on y through LimitObjectHeight; either may refuse
    /// the move, and the label then shows the unchanged value. Rotation changes one local Euler
    /// angle. GlobalScale adds the step to all three scale components whatever the axis, and the
    /// label shows the component matching the axis.
    /// </summary>
    private void IncreaseSelectedAxisValue()
    {
        if (controlType == ControlType.Editing)
        {
            switch (selectedAxis)
            {
                case Axis.X:
                    switch (editingType)
                    {
                        case EditingType.Position:
                            // With x at 10 and a step of 0.1 the checked position has x = 10.1;
                            // the object moves only if that point lies in a sector that can take
                            // it.
                            CheckIfObjectChangedSector(new Vector3(selectedObject.transform.position.x + stepValue, selectedObject.transform.position.y, selectedObject.transform.position.z));
                            txtCurrentValue.text = selectedObject.transform.position.x.ToString();
                            break;

                        case EditingType.Rotation:
                            // Writing localEulerAngles rebuilds the rotation from all three
                            // angles, so only the chosen angle changes by the step.
                            selectedObject.transform.localEulerAngles = new Vector3(selectedObject.transform.localEulerAngles.x + stepValue,
                                    selectedObject.transform.localEulerAngles.y, selectedObject.transform.localEulerAngles.z);
                            txtCurrentValue.text = selectedObject.transform.localEulerAngles.x.ToString();
                            break;

                        case EditingType.GlobalScale:
                            selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x + stepValue,
                                selectedObject.transform.localScale.y + stepValue, selectedObject.transform.localScale.z + stepValue);
                            txtCurrentValue.text = selectedObject.transform.localScale.x.ToString();
                            break;

                        default:
                            break;
                    }
                    break;

                case Axis.Y:
                    switch (editingType)
                    {
                        case EditingType.Position:
                            LimitObjectHeight(new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y + stepValue, selectedObject.transform.position.z));
                            txtCurrentValue.text = selectedObject.transform.position.y.ToString();
                            break;

                        case EditingType.Rotation:
                            selectedObject.transform.localEulerAngles = new Vector3(selectedObject.transform.localEulerAngles.x,
                                    selectedObject.transform.localEulerAngles.y + stepValue, selectedObject.transform.localEulerAngles.z);
                            txtCurrentValue.text = selectedObject.transform.localEulerAngles.y.ToString();
                            break;

                        case EditingType.GlobalScale:
                            selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x + stepValue,
                                selectedObject.transform.localScale.y + stepValue, selectedObject.transform.localScale.z + stepValue);
                            txtCurrentValue.text = selectedObject.transform.localScale.y.ToString();
                            break;

                        default:
                            break;
                    }
                    break;

                case Axis.Z:
                    switch (editingType)
                    {
                        case EditingType.Position:
                            CheckIfObjectChangedSector(new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, selectedObject.transform.position.z + stepValue));
                            txtCurrentValue.text = selectedObject.transform.position.z.ToString();
                            break;

                        case EditingType.Rotation:
                            selectedObject.transform.localEulerAngles = new Vector3(selectedObject.transform.localEulerAngles.x,
                                    selectedObject.transform.localEulerAngles.y, selectedObject.transform.localEulerAngles.z + stepValue);
                            txtCurrentValue.text = selectedObject.transform.localEulerAngles.z.ToString();
                            break;

                        case EditingType.GlobalScale:
                            selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x + stepValue,
                                selectedObject.transform.localScale.y + stepValue, selectedObject.transform.localScale.z + stepValue);
                            txtCurrentValue.text = selectedObject.transform.localScale.z.ToString();
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
            // Called on the record whose instance is selectedObject after every branch, even when
            // a move was refused and the transform did not change.
            GetObjectDataFromInstance().SyncTransform();
        }
    }

    /// <summary>
    /// Mirror of IncreaseSelectedAxisValue with stepValue subtracted; the same sector and height
    /// checks guard position changes.
    /// </summary>
    private void DecreaseSelectedAxisValue()
    {
        if (controlType == ControlType.Editing)
        {
            switch (selectedAxis)
            {
                case Axis.X:
                    switch (editingType)
                    {
                        case EditingType.Position:
                            CheckIfObjectChangedSector(new Vector3(selectedObject.transform.position.x - stepValue, selectedObject.transform.position.y, selectedObject.transform.position.z));
                            txtCurrentValue.text = selectedObject.transform.position.x.ToString();
                            break;

                        case EditingType.Rotation:
                            // Euler angles read back from a transform are normalized to the range
                            // 0 to 360, so a 0.1 decrease from 0 shows 359.9 in the label.
                            selectedObject.transform.localEulerAngles = new Vector3(selectedObject.transform.localEulerAngles.x - stepValue,
                                    selectedObject.transform.localEulerAngles.y, selectedObject.transform.localEulerAngles.z);
                            txtCurrentValue.text = selectedObject.transform.localEulerAngles.x.ToString();
                            break;

                        case EditingType.GlobalScale:
                            selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x - stepValue,
                                selectedObject.transform.localScale.y - stepValue, selectedObject.transform.localScale.z - stepValue);
                            txtCurrentValue.text = selectedObject.transform.localScale.x.ToString();
                            break;

                        default:
                            break;
                    }
                    break;

                case Axis.Y:
                    switch (editingType)
                    {
                        case EditingType.Position:
                            // Lowering y is refused once it would go below 0: from y = 0.05 with a
                            // step of 0.1 the check sees -0.05 and the object stays where it is.
                            LimitObjectHeight(new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y - stepValue, selectedObject.transform.position.z));
                            txtCurrentValue.text = selectedObject.transform.position.y.ToString();
                            break;

                        case EditingType.Rotation:
                            selectedObject.transform.localEulerAngles = new Vector3(selectedObject.transform.localEulerAngles.x,
                                    selectedObject.transform.localEulerAngles.y - stepValue, selectedObject.transform.localEulerAngles.z);
                            txtCurrentValue.text = selectedObject.transform.localEulerAngles.y.ToString();
                            break;

                        case EditingType.GlobalScale:
                            selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x - stepValue,
                                selectedObject.transform.localScale.y - stepValue, selectedObject.transform.localScale.z - stepValue);
                            txtCurrentValue.text = selectedObject.transform.localScale.y.ToString();
                            break;

                        default:
                            break;
                    }
                    break;

                case Axis.Z:
                    switch (editingType)
                    {
                        case EditingType.Position:
                            CheckIfObjectChangedSector(new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, selectedObject.transform.position.z - stepValue));
                            txtCurrentValue.text = selectedObject.transform.position.z.ToString();
                            break;

                        case EditingType.Rotation:
                            selectedObject.transform.localEulerAngles = new Vector3(selectedObject.transform.localEulerAngles.x,
                                    selectedObject.transform.localEulerAngles.y, selectedObject.transform.localEulerAngles.z - stepValue);
                            txtCurrentValue.text = selectedObject.transform.localEulerAngles.z.ToString();
                            break;

                        case EditingType.GlobalScale:
                            selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x - stepValue,
                                selectedObject.transform.localScale.y - stepValue, selectedObject.transform.localScale.z - stepValue);
                            txtCurrentValue.text = selectedObject.transform.localScale.z.ToString();
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
            GetObjectDataFromInstance().SyncTransform();
        }
    }

    /// <summary>
    /// Ignored outside editing. The axis panel is shown for position and rotation and hidden for
    /// GlobalScale, which changes all axes at once; selectedAxis is left as it was.
    /// </summary>
    private void SetEditingType(EditingType et)
    {
        if (controlType == ControlType.Editing)
        {
            editingType = et;

            switch (editingType)
            {
                case EditingType.Position:
                    pnlSelectedAxis.SetActive(true);
                    break;

                case EditingType.Rotation:
                    pnlSelectedAxis.SetActive(true);
                    break;

                case EditingType.GlobalScale:
                    pnlSelectedAxis.SetActive(false);
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Ignored outside editing. It stores the axis and writes the object's current value for that
    /// axis into the label, so the next press starts from a value the user can see.
    /// </summary>
    private void SelectAxis(Axis a)
    {
        if (controlType == ControlType.Editing)
        {
            selectedAxis = a;

            switch (selectedAxis)
            {
                case Axis.X:
                    switch (editingType)
                    {
                        case EditingType.Position:
                            txtCurrentValue.text = selectedObject.transform.position.x.ToString();
                            break;

                        case EditingType.Rotation:
                            txtCurrentValue.text = selectedObject.transform.localEulerAngles.x.ToString();
                            break;

                        case EditingType.GlobalScale:
                            txtCurrentValue.text = selectedObject.transform.position.x.ToString();
                            break;

                        default:
                            break;
                    }
                    break;

                case Axis.Y:
                    switch (editingType)
                    {
                        case EditingType.Position:
                            txtCurrentValue.text = selectedObject.transform.position.y.ToString();
                            break;

                        case EditingType.Rotation:
                            txtCurrentValue.text = selectedObject.transform.localEulerAngles.y.ToString();
                            break;

                        case EditingType.GlobalScale:
                            txtCurrentValue.text = selectedObject.transform.position.y.ToString();
                            break;

                        default:
                            break;
                    }
                    break;

                case Axis.Z:
                    switch (editingType)
                    {
                        case EditingType.Position:
                            txtCurrentValue.text = selectedObject.transform.position.z.ToString();
                            break;

                        case EditingType.Rotation:
                            txtCurrentValue.text = selectedObject.transform.localEulerAngles.z.ToString();
                            break;

                        case EditingType.GlobalScale:
                            txtCurrentValue.text = selectedObject.transform.position.z.ToString();
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Works only while editing, and no bounds are applied: from 0.1, one decrease gives about 0
    /// and a second gives about -0.1.
    /// </summary>
    private void SetStepValue(float offset)
    {
        if (controlType == ControlType.Editing)
        {
            stepValue += offset;
            txtStepValue.text = stepValue.ToString();
        }
    }

    /// <summary>
    /// Removes the selected object's record from its sector and from its category list, then
    /// destroys the object and leaves editing. Removing at index i is harmless because the inner
    /// loop stops right after. The break ends only the inner loop, so the remaining categories are
    /// still scanned.
    /// </summary>
    private void DeleteObject()
    {
        if (controlType == ControlType.Editing)
        {
            foreach (List<PlaceableObjectHelper> laij in allObjects.Values)
            {
                for (int i = 0; i < laij.Count; ++i)
                {
                    if (laij[i].instance == selectedObject)
                    {
                        MapSector sector = allSectors[laij[i].segX, laij[i].segY];
                        sector.RemoveFromSector(laij[i]);
                        laij.RemoveAt(i);
                        break;
                    }
                }
            }
            Destroy(selectedObject);
            UnselectObject();
        }
    }

    /// <summary>
    /// Shows the download prompt for a server map, loading the thumbnail in the background. The yes
    /// button is armed only while fewer than mapsLimit maps are stored locally; at 35 it reads MAX
    /// and is disabled. When opened over the search panel, the search UI is hidden and fromSearch
    /// records that it must come back.
    /// </summary>
    public void OpenDownloadMapPanel(long id, string name)
    {
        if(pnlSearch.gameObject.activeSelf)
        {
            fromSearch = true;
            pnlSearch.gameObject.SetActive(false);
            searchPrevPage.gameObject.SetActive(false);
            searchNextPage.gameObject.SetActive(false);
        }
        else
        {
            fromSearch = false;
        }
        
        cm.Play();
        StartCoroutine(GetThumb(id));
        pnlDownload.gameObject.SetActive(true);
        lblMapName.text = name;

        string levelEditorCustomLevelsFromPlayerPrefs = PlayerPrefs.GetString("MyCustomLevels");
        List<Dictionary<string, object>> levelEditorData = new List<Dictionary<string, object>>();
        if (!string.IsNullOrEmpty(levelEditorCustomLevelsFromPlayerPrefs))
        {
            levelEditorData = Helpers.DeserializeBinaryDataFromString<List<Dictionary<string, object>>>(levelEditorCustomLevelsFromPlayerPrefs);
        }
        if (levelEditorData.Count < mapsLimit)
        {
            btnDownloadYes.onClick.RemoveAllListeners();
            btnDownloadYes.onClick.AddListener(() =>
            {
                StartCoroutine(DownloadMap(id));
            });
        }
        else
        {
            btnDownloadYes.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "MAX";
            btnDownloadYes.interactable = false;
        }
    }

    /// <summary>
    /// Rebuilds a panel of map buttons from the MyCustomLevels list in PlayerPrefs. Outside
    /// multiplayer, only maps whose trimmed authorName equals the stored player name are listed,
    /// each with load and delete handlers. In multiplayer every stored map is listed, and a click
    /// loads it and starts Battle. Any exception while reading or building is logged and ends the
    /// listing, keeping the buttons made so far.
    /// </summary>
    private void GetAllMyCustomMaps(Transform panel, bool multiplayer)
    {
        if (panel.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // the loop and every old child is reached.
            for (int i = 0; i < panel.childCount; ++i)
            {
                Destroy(panel.GetChild(i).gameObject);
            }
        }

        string levelEditorCustomLevelsFromPlayerPrefs = PlayerPrefs.GetString("MyCustomLevels");
        Debug.LogError(System.Text.Encoding.ASCII.GetByteCount(levelEditorCustomLevelsFromPlayerPrefs));
        List<Dictionary<string, object>> levelEditorData = new List<Dictionary<string, object>>();
        try
        {
            levelEditorData = Helpers.DeserializeBinaryDataFromString<List<Dictionary<string, object>>>(levelEditorCustomLevelsFromPlayerPrefs);
            // The foreach just below is the whole body of this if, and the else further down pairs
            // with it; neither branch has braces.
            if(!multiplayer)
            foreach (Dictionary<string, object> item in levelEditorData)
            {
                if(item["authorName"].ToString().Trim() == PlayerPrefs.GetString("playerName"))
                {
                    Debug.LogError("Moja je mapa (" + item["mapName"].ToString() + ")");
                    GameObject go = (GameObject)Instantiate(btnMyCustomMapsPrefab);
                    go.transform.parent = panel;
                    go.transform.FindChild("Text").GetComponent<TextMeshProUGUI>().text = item["mapName"].ToString().Trim();
                    // Thumbnails are stored as JPG bytes inside a PictureSerializer; LoadImage
                    // decodes them and resizes the new texture to the image's real size.
                    PictureSerializer ts = (PictureSerializer)item["mapTexture"];
                    byte[] array = (byte[])ts.allPixels;
                    mapTexture = new Texture2D(ts.width, ts.height);
                    mapTexture.LoadImage(array);
                    go.transform.FindChild("Image").GetComponent<RawImage>().texture = mapTexture;

                    SetListenersOnMyMaps(go.GetComponent<Button>(), item, multiplayer);
                }
            }

            else
                foreach (Dictionary<string, object> item in levelEditorData)
                {
                    GameObject go = (GameObject)Instantiate(btnMyCustomMapsPrefab);
                    go.transform.parent = panel;
                    go.transform.FindChild("Text").GetComponent<TextMeshProUGUI>().text = item["mapName"].ToString().Trim();
                    PictureSerializer ts = (PictureSerializer)item["mapTexture"];
                    byte[] array = (byte[])ts.allPixels;
                    mapTexture = new Texture2D(ts.width, ts.height);
                    mapTexture.LoadImage(array);
                    go.transform.FindChild("Image").GetComponent<RawImage>().texture = mapTexture;

                    SetListenersOnMyMaps(go.GetComponent<Button>(), item, multiplayer);
                }
        }
        catch (System.Exception er)
        {
            Debug.LogError(er.Message);
        }
    }

    /// <summary>
    /// The lambdas capture the item dictionary, so each button loads or deletes exactly the map it
    /// was built for.
    /// </summary>
    private void SetListenersOnMyMaps(Button btn, Dictionary<string, object> item,bool multiplayer)
    {
        btn.onClick.RemoveAllListeners();
        if (!multiplayer)
        {
            btn.onClick.AddListener(() =>
            {
                LoadMap(item);
            });
            btn.transform.Find("btnDeleteMap").GetComponent<Button>().onClick.AddListener(() =>
            {
                DeleteCustomMapFromPlayerPrefs(item);
            });

        }

        else
        {
            btn.onClick.AddListener(() =>
            {
                LoadMap(item);
                Battle();
            });
        }
    }

    /// <summary>
    /// Removes the first stored map whose trimmed name matches and writes the list back. The loop
    /// breaks right after Remove, because continuing a foreach over a list that has just changed
    /// throws. The local map list and the leaderboard are then rebuilt, so their downloaded marks
    /// match the stored list.
    /// </summary>
    private void DeleteCustomMapFromPlayerPrefs(Dictionary<string, object> map)
    {
        cm.Play();
        string levelEditorCustomLevelsFromPlayerPrefs = PlayerPrefs.GetString("MyCustomLevels");
        List<Dictionary<string, object>> levelEditorData = new List<Dictionary<string, object>>();
        try
        {
            levelEditorData = Helpers.DeserializeBinaryDataFromString<List<Dictionary<string, object>>>(levelEditorCustomLevelsFromPlayerPrefs);

            foreach(Dictionary<string, object> item in levelEditorData)
            {
                if(item["mapName"].ToString().Trim() == map["mapName"].ToString().Trim())
                {
                    levelEditorData.Remove(item);
                    string data = Helpers.SerializeBinaryDataToString(levelEditorData);
                    PlayerPrefs.SetString("MyCustomLevels", data);
                    GetAllMyCustomMaps(pnlMyCustomMaps,false);
                    ClearPanelLeaderboard(levelsGrid);
                    StartCoroutine(GetTopWorldsCoroutine("http://worlds.example/Service/UserService/GetWorldsNumberOfVotes?pageNum=&pageSize=20&name=&owner="));
                    break;
                }
            }
        }
        catch(System.Exception er)
        {
            Debug.LogError(er.Message);
        }
    }

    /// <summary>
    /// Builds one map record and appends it to the MyCustomLevels list in PlayerPrefs. The record
    /// holds the author, size name, map name, a JPG thumbnail of mapTexture, the sectors and the
    /// objects. If storing worked, the record is also posted to the world service. mapTexture and
    /// selectedMapSize must already be set by the screenshot and the size choice. The editor leaves
    /// the screenshot panel and shows "Map Saved!" as soon as the upload starts, before any reply
    /// arrives.
    /// </summary>
    public void Save()
    {
        cm.Play();
        bool success = true;
        List<Dictionary<string, object>> levelEditorData = new List<Dictionary<string, object>>();
        if (string.IsNullOrEmpty(mapNameForSave.text))
        {
            StartNotification("Map name cannot be empty!", false);
            return;
        }
        Dictionary<string, object> serBitch = new Dictionary<string, object>();
        serBitch.Add("authorName", PlayerPrefs.GetString("playerName"));
        serBitch.Add("mapSize", selectedMapSize.sizeName);
        serBitch.Add("mapName", mapNameForSave.text);
        byte[] array = mapTexture.EncodeToJPG();
        PictureSerializer ts = new PictureSerializer(mapTexture.width, mapTexture.height, array);
        serBitch.Add("mapTexture", ts);
        serBitch.Add("allSectors", allSectors);
        serBitch.Add("allObjects", allObjects);

        // The single record is serialized on its own for the upload, while the local copy is
        // stored as part of the whole list.
        string levelEditorDataForServer = Helpers.SerializeBinaryDataToString(serBitch);

        if (PlayerPrefs.HasKey("MyCustomLevels"))
        {
            string levelEditorCustomLevelsFromPlayerPrefs = PlayerPrefs.GetString("MyCustomLevels");
            List<Dictionary<string, object>> levelEditorDataTmp = new List<Dictionary<string, object>>();
            levelEditorDataTmp = Helpers.DeserializeBinaryDataFromString<List<Dictionary<string, object>>>(levelEditorCustomLevelsFromPlayerPrefs);
            // With mapsLimit at 35, a list already holding 35 maps refuses the save, and nothing
            // is uploaded.
            if (levelEditorDataTmp.Count < mapsLimit)
            {
                foreach (Dictionary<string, object> item in levelEditorDataTmp)
                {
                    // ContainsValue compares the new name with every value of a stored record, not
                    // only mapName, so any record holding an equal value blocks the save. The
                    // notice is shown once per such record.
                    if (item.ContainsValue(mapNameForSave.text))
                    {
                        StartNotification("Map with that name already exist!", false);
                        success = false;
                    }
                }
                if (success)
                {
                    levelEditorDataTmp.Add(serBitch);
                    string data = Helpers.SerializeBinaryDataToString(levelEditorDataTmp);
                    PlayerPrefs.SetString("MyCustomLevels", data);
                }
            }
            else
            {
                Debug.LogError("Imas sacuvanih vise od 20 mapa ili si koristio vec zauzeto ime!");
                success = false;
            }
        }
        else
        {
            // With no list stored yet, the record starts a new list without a limit check.
            levelEditorData.Add(serBitch);
            string data = Helpers.SerializeBinaryDataToString(levelEditorData);
            PlayerPrefs.SetString("MyCustomLevels", data);

        }

        if (success)
        {
            // The form's headers are read before the fields are added and passed to SendWorld with
            // the encoded body. The thumbnail is also sent as Base64 of the same JPG bytes.
            WWWForm form = new WWWForm();
            Dictionary<string, string> headers = form.headers;
            form.AddField("Name", mapNameForSave.text);
            form.AddField("Owner", PlayerPrefs.GetString("playerName"));
            form.AddField("NumberOfVotes", "0");
            form.AddField("UserID", 4073);
            form.AddField("Thumbnail", System.Convert.ToBase64String(array));
            form.AddField("FileOfChanges", levelEditorDataForServer);
            byte[] bArray = form.data;
            string url = "http://worlds.example/Service/UserService/AddWorld";
            StartCoroutine(SendWorld(url, bArray, headers));

            EditorFromScreenshot();
            StartNotification("Map Saved!", true);
        }
    }

    /// <summary>
    /// Rebuilds a stored map in the scene. SetMapSize scales the ground and builds fresh sectors
    /// and a grid, and the stored sectors then replace the fresh ones. Their object references are
    /// cleared and refilled through AddFromLoad as each object is recreated from its prefab. A
    /// record whose prefab is no longer in the catalog gets no instance and no sector entry. A map
    /// carrying a WorldID stores it as LoadedWorldID for voting and battle, and the vote button
    /// appears only when that id has not been voted for.
    /// </summary>
    public void LoadMap(Dictionary<string, object> levelEditorData)
    {
        cm.Play();

        mapRawTexture.SetActive(false);
        // The previous grid preview is removed first, since SetMapSize builds a new one through
        // GenerateMapSectors.
        Destroy(testGridContainer);
        SetMapSize((string)levelEditorData["mapSize"]);
        allSectors = (MapSector[,])levelEditorData["allSectors"];
        allObjects = (Dictionary<ObjectCategory, List<PlaceableObjectHelper>>)levelEditorData["allObjects"];

        // The loops run over the chosen size's rows and columns, so the stored sector array must
        // have at least that shape.
        for (int i = 0; i < selectedMapSize.rows; ++i)
        {
            for (int j = 0; j < selectedMapSize.columns; ++j)
            {
                allSectors[i, j].ClearSectorReferences();
            }
        }

        foreach (List<PlaceableObjectHelper> laij in allObjects.Values)
        {
            for (int i = 0; i < laij.Count; ++i)
            {
                GameObject go = GetItemByCategory(laij[i].category, laij[i].objName);
                if(go != null)
                {
                    GameObject tmpObj = Instantiate(go) as GameObject;
                    laij[i].instance = tmpObj;

                    tmpObj.transform.position = new Vector3(laij[i].posX, laij[i].posY, laij[i].posZ);
                    tmpObj.transform.localEulerAngles = new Vector3(laij[i].rotX, laij[i].rotY, laij[i].rotZ);
                    tmpObj.transform.localScale = new Vector3(laij[i].scale, laij[i].scale, laij[i].scale);

                    SetPlacingObjectTag(tmpObj);
                    AddMeshColliders(tmpObj);
                    controlType = ControlType.Selecting;
                    allSectors[laij[i].segX, laij[i].segY].AddFromLoad(laij[i]);
                }
            }
        }
        levelLeaderboard.gameObject.SetActive(false);
        StartNotification("Map Loaded", true);
        if(levelEditorData.ContainsKey("WorldID"))
        {
            int tableNumber = int.Parse(levelEditorData["WorldID"].ToString());
            PlayerPrefs.SetInt("LoadedWorldID", tableNumber);
            if(myVotedMaps.Contains(tableNumber))
            {
                btnVotes.gameObject.SetActive(false);
            }
            else
            {
                btnVotes.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Linear search of the category's prefabs by name. It returns null when the category has no
    /// list or no prefab has that name, so after a prefab is renamed, saved maps skip its objects.
    /// </summary>
    private GameObject GetItemByCategory(ObjectCategory cat, string objName)
    {
        GameObject go = null;
        if(allObjectsForPlacing.ContainsKey(cat))
        {
            for(int i = 0; i < allObjectsForPlacing[cat].Count; ++i)
            {
                if(allObjectsForPlacing[cat][i].name == objName)
                {
                    go = allObjectsForPlacing[cat][i];
                    break;
                }
            }
        }

        return go;
    }

    /// <summary>
    /// Started by name, so the coroutine can also be addressed by that string.
    /// </summary>
    void TakeScreenshot()
    {
        cm.Play();
        StartCoroutine("TakeScreenShotFromGame");
    }

    /// <summary>
    /// Hides the UI and waits for the end of the frame, so the rendered image no longer contains
    /// it. It then reads the whole screen into an RGB24 texture that becomes mapTexture. The
    /// preview shows that texture at the screen's aspect ratio, for example 1920 / 1080 ≈ 1.78.
    /// </summary>
    public IEnumerator TakeScreenShotFromGame()
    {
        pnlHud.gameObject.SetActive(false);
        pnlOptions.SetActive(false);
        pnlMapScreenshot.SetActive(false);
        pnlHud.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        Texture2D snap = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        snap.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        snap.Apply();
        mapTexture = snap;
        byte[] screenshot = snap.EncodeToPNG();

        pnlMapScreenshot.SetActive(true);
        pnlPreScreenshot.SetActive(false);
        pnlMapScreenshotPreview.SetActive(true);
        imgMapPreview.texture = snap;
        imgMapPreviewARF.aspectRatio = (float)Screen.width / (float)Screen.height;
        pnlHud.gameObject.SetActive(true);
    }

    /// <summary>
    /// Prepares a clear view for the capture: the ghost is destroyed, the hover outline removed and
    /// the editor buttons hidden. Screenshot mode matches neither the placing nor the selecting
    /// check in EditorMode, so no ghost or outline comes back while the camera is still being
    /// moved.
    /// </summary>
    void GoToScreenCapture()
    {
        cm.Play();
        if(placingObject != null)
        {
            Destroy(placingObject);
            placingObject = null;
        }
        ChangeMaterialToUnselected(tmpSelectedObject);
        HideEditorGUI();
        btnTestPlayMode.gameObject.SetActive(false);
        pnlOptions.SetActive(false);
        pnlMapScreenshot.SetActive(true);
        pnlPreScreenshot.SetActive(true);
        pnlMapScreenshotPreview.SetActive(false);
        controlType = ControlType.Screenshot;
        btnVotes.gameObject.SetActive(false);
        snapButtonImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns from the capture panels to selecting mode with the editor buttons restored; Save
    /// also calls this after a successful save.
    /// </summary>
    void EditorFromScreenshot()
    {
        cm.Play();
        ShowEditorGUI();
        btnTestPlayMode.gameObject.SetActive(true);
        pnlOptions.SetActive(false);
        pnlMapScreenshot.SetActive(false);
        pnlPreScreenshot.SetActive(true);
        pnlMapScreenshotPreview.SetActive(false);
        controlType = ControlType.Selecting;
        snapButtonImage.gameObject.SetActive(false);
        btnVotes.gameObject.SetActive(false);
    }

    /// <summary>
    /// Goes back to the capture step with the preview image cleared; mapTexture still holds the
    /// earlier shot until the next capture replaces it.
    /// </summary>
    void RetryScreenshot()
    {
        cm.Play();
        pnlMapScreenshot.SetActive(true);
        pnlPreScreenshot.SetActive(true);
        pnlMapScreenshotPreview.SetActive(false);
        imgMapPreview.texture = null;
    }

    /// <summary>
    /// An unknown name is logged and leaves everything as it was. A known preset scales the
    /// ground's x and z to its size, keeping y, and becomes selectedMapSize. The HUD then opens on
    /// a newly generated sector grid.
    /// </summary>
    private void SetMapSize(string size)
    {
        cm.Play();
        if (mapSizes.ContainsKey(size))
        {
            ground.transform.localScale = new Vector3(mapSizes[size].size.x, ground.transform.localScale.y, mapSizes[size].size.y);
            selectedMapSize = mapSizes[size];
            Debug.Log("Map Size Selected: " + size);
        }
        else
        {
            Debug.LogError("Invalid Size");
            return;
        }
        mapRawTexture.SetActive(false);
        EditorFromMapSizeSelection();
        GenerateMapSectors();
    }

    private void EditorFromMapSizeSelection()
    {
        cm.Play();
        pnlHud.gameObject.SetActive(true);
        pnlMapSizeSelection.SetActive(false);
    }

    /// <summary>
    /// Creates rows × columns sectors, with row index i along x and column index j along z. With
    /// cell sizes of 30, sector [1, 2] covers x from 30 to 60 and z from 60 to 90. Each sector gets
    /// a grid tile at its minimum corner, at y = 0.01 so it sits just above the ground, scaled to
    /// the cell size. All tiles are parented to one container, so the grid can be toggled or
    /// destroyed as a whole.
    /// </summary>
    private void GenerateMapSectors()
    {
        allSectors = new MapSector[selectedMapSize.rows, selectedMapSize.columns];
        testGridContainer = new GameObject();
        testGridContainer.name = "GridPreviewContainer";
        for (int i = 0; i < selectedMapSize.rows; ++i)
        {
            for (int j = 0; j < selectedMapSize.columns; ++j)
            {
                allSectors[i, j] = new MapSector(new Vector2(i * selectedMapSize.cellSizeX, j * selectedMapSize.cellSizeZ), new Vector2((i + 1) * selectedMapSize.cellSizeX, (j + 1) * selectedMapSize.cellSizeZ),i,j);

                GameObject testGridContainerTmpObj = Instantiate(testGrid) as GameObject;

                MeshRenderer renderer = testGridContainerTmpObj.GetComponent<MeshRenderer>();

                testGridContainerTmpObj.transform.position = new Vector3(allSectors[i, j].minX, 0.01f, allSectors[i, j].minZ);
                testGridContainerTmpObj.transform.localScale = new Vector3(selectedMapSize.cellSizeX, 1, selectedMapSize.cellSizeZ);
                testGridContainerTmpObj.transform.parent = testGridContainer.transform;
            }
        }
    }

    /// <summary>
    /// Does nothing before a map size has created the grid container; after that it shows or hides
    /// all tiles together.
    /// </summary>
    private void ToggleTestGrid()
    {
        cm.Play();
        if(testGridContainer == null)
        {
            return;
        }
        else
        {
            if(testGridContainer.activeSelf)
            {
                testGridContainer.SetActive(false);
            }

            else
            {
                testGridContainer.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns the first sector, scanning rows and then columns, whose ContainsPosition accepts the
    /// point, or null for a point outside the map. PlaceObject and CheckIfObjectChangedSector treat
    /// null as "do nothing".
    /// </summary>
    private MapSector GetMapSectorFromPosition(Vector3 pos)
    {
        for(int i = 0; i < selectedMapSize.rows; ++i)
        {
            for(int j = 0; j < selectedMapSize.columns; ++j)
            {
                if(allSectors[i,j].ContainsPosition(pos))
                {
                    return allSectors[i, j];
                }
            }
        }

        Debug.LogError("NISAM NASAO NI 1 SEKTOR");
        return null;
    }

    /// <summary>
    /// Adds index count divided by three for each child mesh, so a cube with 36 indices counts 12
    /// triangles. The total is what each sector's budget is checked against.
    /// </summary>
    private int GetTrianglesFromGameObject(GameObject go)
    {
        int trisCount = 0;
        MeshFilter[] meshFilters = go.GetComponentsInChildren<MeshFilter>();

        for (int i = 0; i < meshFilters.Length; ++i)
        {
            trisCount += meshFilters[i].mesh.triangles.Length / 3;
        }

        return trisCount;
    }

    /// <summary>
    /// Moves the selected object to the given position while keeping its sector data right. Outside
    /// the map nothing moves. Within the same sector the object just moves. A move into another
    /// sector happens only if that sector has room for the object's triangles; segX and segY are
    /// then updated, and the record leaves the old sector and joins the new one. Without room, the
    /// error effect and a notice play and the object stays.
    /// </summary>
    private void CheckIfObjectChangedSector(Vector3 positionToCheck)
    {
        MapSector sector = GetMapSectorFromPosition(positionToCheck);

        if(sector == null)
        {
            return;
        }

        // Each category list is searched for the record, and lists without it are skipped with
        // continue, so only the list holding the record does any work.
        foreach (List<PlaceableObjectHelper> laij in allObjects.Values)
        {
            PlaceableObjectHelper p = null;
            MapSector oldSector = null;
            for (int i = 0; i < laij.Count; ++i)
            {
                if (laij[i].instance == selectedObject)
                {
                    p = laij[i];
                    oldSector = allSectors[laij[i].segX, laij[i].segY];
                    break;
                }
            }

            if(p == null)
            {
                continue;
            }

            if(sector != oldSector)
            {
                if(sector.HaveEnoughTriangles(p.trisCount))
                {
                    p.segX = sector.GetGridPos().Key;
                    p.segY = sector.GetGridPos().Value ;
                    oldSector.RemoveFromSector(p);
                    sector.AddToSector(p);
                    Debug.LogError("Object changed from sector " + oldSector.GetGridPos() + " to sector " + sector.GetGridPos());
                    selectedObject.transform.position = positionToCheck;
                }
                else
                {
                    cm.PlayEffect("object_wrong");
                    StartNotification("Cant move object to this Sector! Sector reached triangles limit!",false);
                    Debug.LogError("Cant move object to this Sector! Sector reached triangles limit");
                    continue;
                }
            }
            else
            {
                selectedObject.transform.position = positionToCheck;
            }
        }
    }

    /// <summary>
    /// Returns the first record whose instance is the selected object, or null when none matches.
    /// </summary>
    private PlaceableObjectHelper GetObjectDataFromInstance()
    {
        PlaceableObjectHelper poh = null;
        foreach (List<PlaceableObjectHelper> laij in allObjects.Values)
        {
            
           for (int i = 0; i < laij.Count; ++i)
            {
                if (laij[i].instance == selectedObject)
                {
                    poh = laij[i];
                    return poh;
                }
            }
        }

        return null;
        
    }

    /// <summary>
    /// Accepts heights from 0 up to cellSizeX inclusive, using the sector width as a ceiling. With
    /// cellSizeX at 30, a move from 29.95 by 0.1 to 30.05 is refused with the error effect and a
    /// notice.
    /// </summary>
    private void LimitObjectHeight(Vector3 positionToCheck)
    {
        if (positionToCheck.y <= selectedMapSize.cellSizeX && positionToCheck.y >= 0)
        {
            selectedObject.transform.position = positionToCheck;
        }
        else
        {
            cm.PlayEffect("object_wrong");
            StartNotification("You cant place object below ground or more than " + selectedMapSize.cellSizeX + " units!",false);
            Debug.LogError("You cant place object below ground or more than " + selectedMapSize.cellSizeX + " units!");
            return;
        }
    }

    /// <summary>
    /// Static so other classes can post messages; it writes through instance, which Awake must have
    /// set. Good news and errors use two different colours given as hex strings. The panel's
    /// BGTweenQueue then plays its queue.
    /// </summary>
    public static void StartNotification(string text, bool good)
    {
        if (good)
        {
            instance.notificationText.color = Helpers.GetColorFromHex("1C7763FF");
        }
        else
        {
            instance.notificationText.color = Helpers.GetColorFromHex("B12619FF");
        }
        instance.notificationText.text = text;
        instance.StopNotification();
        instance.pnlNotification.GetComponent<BGTweenQueue>().PlayQueue();
    }

    /// <summary>
    /// Static wrapper that passes the effect name to instance.cm.PlayEffect, for callers that hold
    /// no reference to the editor.
    /// </summary>
    public static void CallPlaySoundEffect(string effect)
    {
        instance.cm.PlayEffect(effect);
    }

    private void StopNotification()
    {
    }

    /// <summary>
    /// Flattens the texture's pixels into RGBA bytes, four per pixel, in GetPixels32 order. A 2 by
    /// 2 texture gives 16 bytes, with pixel k at bytes 4k to 4k+3. A null texture gives null.
    /// </summary>
    private byte[] SerializeTexture(Texture2D tex)
    {
        if(tex == null)
        {
            return null;
        }

        Texture2D t = tex as Texture2D;
        Color32[] pixels = t.GetPixels32();

        byte[] byteResult = new byte[pixels.Length * 4];
        
        for(int i = 0; i < byteResult.Length; i += 4)
        {
            byteResult[i] = pixels[i/4].r;
            byteResult[i+1] = pixels[i/4].g;
            byteResult[i+2] = pixels[i/4].b;
            byteResult[i+3] = pixels[i/4].a;
        }

        return byteResult;
    }

    /// <summary>
    /// Inverse of SerializeTexture: every four bytes become one Color32. width × height must equal
    /// the byte count divided by four, because SetPixels32 needs exactly one colour per pixel; for
    /// example, 16 bytes fit a 2 by 2 texture.
    /// </summary>
    private Texture2D DeserializeTexture(byte[] sByte, int width, int height)
    {
        if(sByte == null)
        {
            return null;
        }

        Texture2D resultTex = new Texture2D(width,height);
        Color32[] tmpPixels = new Color32[sByte.Length/4];

        for (int i = 0; i < sByte.Length; i += 4)
        {
            tmpPixels[i / 4].r = sByte[i];
            tmpPixels[i / 4].g = sByte[i+1];
            tmpPixels[i / 4].b = sByte[i+2];
            tmpPixels[i / 4].a = sByte[i+3];
        }

        resultTex.SetPixels32(tmpPixels);
        resultTex.Apply();

        return resultTex;
    }

    /// <summary>
    /// Attaches the server's world id to the last record of the stored list and writes the list
    /// back. It relies on the newest appended record being the one the id belongs to. The id must
    /// parse as an integer and the list must not be empty. The record must not already have a
    /// WorldID, because Dictionary.Add throws on an existing key.
    /// </summary>
    private void RegenerateDataInSavedWorldDictionary(string id)
    {
        int _id = int.Parse(id);
        string levelEditorCustomLevelsFromPlayerPrefs = PlayerPrefs.GetString("MyCustomLevels");
        List<Dictionary<string, object>> levelEditorData = Helpers.DeserializeBinaryDataFromString<List<Dictionary<string, object>>>(levelEditorCustomLevelsFromPlayerPrefs);
        Dictionary<string, object> item = levelEditorData[levelEditorData.Count - 1];
        item.Add("WorldID", _id);
        string data = Helpers.SerializeBinaryDataToString(levelEditorData);
        PlayerPrefs.SetString("MyCustomLevels", data);
    }

    /// <summary>
    /// The service replies with XML, and this returns the text of the first element named string.
    /// That text holds the payload the callers then read as JSON, Base64 or a number. An empty
    /// reply is returned as it is; a reply without such an element throws.
    /// </summary>
    public string GetStringForResponse(string text)
    {
        if (text != string.Empty)
        {
            XmlDocument doc = new XmlDocument();
            // With XmlResolver left null, LoadXml does not fetch external resources referenced by
            // the document.
            doc.XmlResolver = null;
            doc.LoadXml(text);
            return doc.GetElementsByTagName("string")[0].InnerText;
        }
        else
        {
            return text;
        }
    }

    /// <summary>
    /// Destroys every child except one named Desc, which is kept. Destruction is deferred to the
    /// end of the frame, so the index loop sees every child.
    /// </summary>
    private void ClearPanelLeaderboard(Transform panel)
    {
        if (panel.childCount > 0)
        {
            for (int i = 0; i < panel.childCount; ++i)
            {
                if (panel.GetChild(i).name != "Desc")
                {
                    Destroy(panel.GetChild(i).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// A player name is required first, because saved maps store it as authorName and the
    /// custom-map list filters on it; without one, the settings panel opens instead.
    /// </summary>
    public void OpenMapSelectorPanel()
    {
        cm.Play();
        if (CheckPlayerName())
        {
            pnlMain.gameObject.SetActive(false);
            pnlMapSizeSelection.SetActive(true);
        }
        else
        {
            OpenSettingsPanel();
        }
    }

    /// <summary>
    /// Lists the open rooms in preview mode and shows every locally stored map, not only the
    /// player's own, each as a starting point for a battle.
    /// </summary>
    public void OpenMultiplayerPanel()
    {
        cm.Play();
        pnlMain.gameObject.SetActive(false);
        pnlMultiplayer.gameObject.SetActive(true);
        serverCtrl.isForLevelEditorServerPreview = true;
        GetActiveRoomsGlobal();
        GetAllMyCustomMaps(pnlMyMapsMultiplayer, true);
    }

    public void MainFromMapSelectorPanel()
    {
        cm.Play();
        pnlMain.gameObject.SetActive(true);
        pnlMapSizeSelection.SetActive(false);
    }

    public void MainFromLevelLeaderboardPanel()
    {
        cm.Play();
        levelLeaderboard.gameObject.SetActive(false);
        pnlMain.gameObject.SetActive(true);
    }

    public void MainFromMultiplayer()
    {
        cm.Play();
        pnlMultiplayer.gameObject.SetActive(false);
        pnlMain.gameObject.SetActive(true);
    }

    public void BackFromDownloadPanel()
    {
        cm.Play();
        pnlDownload.gameObject.SetActive(false);
        if(fromSearch)
        {
            pnlSearch.gameObject.SetActive(true);
            searchPrevPage.gameObject.SetActive(true);
            searchNextPage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the confirmation prompt while isMapSaved is false; when it is true, nothing happens
    /// here.
    /// </summary>
    public void BackToMainpage()
    {
        cm.Play();
        if (!isMapSaved)
        {
            pnlPrompt.gameObject.SetActive(true);
            btnPromptYes.onClick.AddListener(() =>
            {
                GoToMainPage();
            });
            btnPromptNo.onClick.AddListener(() =>
            {
                ClosePromptPanel();
            });
        }
    }

    private void ClosePromptPanel()
    {
        cm.Play();
        pnlPrompt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads scene index 0, leaving the editor scene.
    /// </summary>
    public void GoToMainPage()
    {
        cm.Play();
        SceneManager.LoadScene(0);
    }

    public void OpenSettingsPanel()
    {
        cm.Play();
        pnlSettings.gameObject.SetActive(true);
        pnlMain.gameObject.SetActive(false);
        if (CheckPlayerName())
        {
            playerName.text = PlayerPrefs.GetString("playerName");
        }
    }

    public void CloseSettingsPanel()
    {
        cm.Play();
        pnlSettings.gameObject.SetActive(false);
        pnlMain.gameObject.SetActive(true);
    }

    /// <summary>
    /// Replaces the room list with one row per host; each row's Room component receives its
    /// HostData.
    /// </summary>
    public void PopulateLevelEditorMultiplayer(HostData[] hosts)
    {
        ClearPanelLeaderboard(multiplayerGrid);
        GameObject prefabMultiplayer = (GameObject)Resources.Load("UGUIPrefabs/LevelEditorMultiplayerLeaderboard");

        for (int i = 0; i < hosts.Length; ++i)
        {
            GameObject go = Instantiate(prefabMultiplayer) as GameObject;

            go.transform.parent = multiplayerGrid;
            Room r = go.GetComponent<Room>();
            r.SetHostData(hosts[i]);
        }
    }

    /// <summary>
    /// Without a stored list, myVotedMaps stays the empty list it was created with.
    /// </summary>
    private void GetAllMyVotedMaps()
    {
        if(PlayerPrefs.HasKey("MyVotedMaps"))
        {
            string serialized = PlayerPrefs.GetString("MyVotedMaps");
            myVotedMaps = Helpers.DeserializeBinaryDataFromString<List<int>>(serialized);
        }
    }

    private bool CheckPlayerName() // proveravamo da li imamo ime igraca, u protivnom trazimo da ga unese
    {
        if (!PlayerPrefs.HasKey("playerName") || string.IsNullOrEmpty(PlayerPrefs.GetString("playerName")))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// An empty name is refused with a notice and the panel stays open. Otherwise the name is
    /// stored as playerName, which saving and the custom-map filter both use.
    /// </summary>
    private void SaveSettings()
    {
        cm.Play();
        string newName = playerName.text;
        if (string.IsNullOrEmpty(newName))
        {
            StartNotification("Player name cannot be empty", false);
        }
        else
        {
            PlayerPrefs.SetString("playerName", newName);
            CloseSettingsPanel();
        }
    }

    /// <summary>
    /// Scene object found in Initialize; Start shows it, and choosing a map size or loading a map
    /// hides it.
    /// </summary>
    GameObject mapRawTexture;
    InputField playerName;

    /// <summary>
    /// Icons keyed by file name. A sprite missing from Resources is simply not added, so any later
    /// lookup by that key throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string,Sprite>  buttonsImages = new Dictionary<string, Sprite>();

    /// <summary>
    /// Loads seven icons from LevelEditor/LevelEditorButtons/. Dictionary.Add throws on a duplicate
    /// key, so this may run only once per editor, as it does in Awake.
    /// </summary>
    private void LoadAllButtonImages()
    {
        string parentPath = "LevelEditor/LevelEditorButtons/";
        if(buttonsImages == null)
        {
            buttonsImages = new Dictionary<string, Sprite>();
        }

        Sprite s = Resources.Load<Sprite>(parentPath + "place_object");
        if(s != null)
        {
            buttonsImages.Add("place_object", s);
        }

        s = Resources.Load<Sprite>(parentPath + "select_object");
        if (s != null)
        {
            buttonsImages.Add("select_object", s);
        }

        s = Resources.Load<Sprite>(parentPath + "remove_object");
        if (s != null)
        {
            buttonsImages.Add("remove_object", s);
        }

        s = Resources.Load<Sprite>(parentPath + "download");
        if (s != null)
        {
            buttonsImages.Add("download", s);
        }

        s = Resources.Load<Sprite>(parentPath + "load");
        if (s != null)
        {
            buttonsImages.Add("load", s);
        }

        s = Resources.Load<Sprite>(parentPath + "cancel_snap_object");
        if (s != null)
        {
            buttonsImages.Add("cancel_snap_object", s);
        }

        s = Resources.Load<Sprite>(parentPath + "snap_object");
        if (s != null)
        {
            buttonsImages.Add("snap_object", s);
        }
    }

    /// <summary>
    /// Builds the search URL and starts the fetch. Runs of whitespace become %20, so "red  house"
    /// is sent as red%20house. With pagination the URL is rebuilt for currentPage, and page 1 also
    /// asks for PagingCount so the reply can update maxPage. The page buttons are then set:
    /// previous is enabled only above page 1, next only below maxPage. With maxPage 2, page 2
    /// disables next and enables previous.
    /// </summary>
    private void CallSearchCoroutine(string searchBy, string input, bool pagination = false)
    {
        cm.Play();
        string myUrl = string.Empty;
        string cachedInput = System.Text.RegularExpressions.Regex.Replace(input, @"\s+", "%20");
        switch (searchBy)
        {
            case "author":
                myUrl = "http://worlds.example/Service/UserService/GetWorldsNumberOfVotes/?pageNum=&pageSize=20&name=&owner=" + cachedInput;
                lastSearchFilter = searchBy;
                break;
            case "mapName":
                myUrl = "http://worlds.example/Service/UserService/GetWorldsNumberOfVotes/?pageNum=&pageSize=20&name=" + cachedInput + "&owner=";
                lastSearchFilter = searchBy;
                break;
            // An unknown searchBy leaves the URL empty and keeps the previous filter.
            default:
                break;
        }
        // Without pagination the page resets to 1 and the URL built above is used as it is.
        if(!pagination)
        {
            currentPage = 1;
        }
        else if(!string.IsNullOrEmpty(lastSearchFilter))
        {
            switch (lastSearchFilter)
            {
                case "author":
                    myUrl = string.Format("http://worlds.example/Service/UserService/GetWorldsNumberOfVotes/?pageNum={0}&pageSize=20&name=&owner={1}", currentPage, cachedInput);
                    break;
                case "mapName":
                    myUrl = string.Format("http://worlds.example/Service/UserService/GetWorldsNumberOfVotes/?pageNum={0}&pageSize=20&name={1}&owner=", currentPage, cachedInput);
                    break;
                case "":
                    myUrl = string.Format("http://worlds.example/Service/UserService/GetWorldsNumberOfVotes/?pageNum={0}&pageSize=20&name=&owner=", currentPage);
                    break;
                default:
                    break;
            }
            if(currentPage == 1)
            {
                myUrl += "&PagingCount=true";
            }
        }
        if(currentPage > 1)
        {
            searchPrevPage.interactable = true;
        }
        else
        {
            searchPrevPage.interactable = false;
            currentPage = 1;
        }
        if(currentPage >= maxPage)
        {
            searchNextPage.interactable = false;
        }
        else
        {
            searchNextPage.interactable = true;
        }
        StartCoroutine(GetTopWorldsCoroutine(myUrl));
    }

    /// <summary>
    /// Toggles between the top-worlds view and the search view by swapping the headers, the back
    /// button and the page buttons. Closing the search resets to page 1 and reloads the top worlds.
    /// </summary>
    public void OpenSearchPanel()
    {
        cm.Play();
        
        if (pnlSearch.gameObject.activeSelf)
        {
            levelLeaderboard.Find("Header").gameObject.SetActive(true);
            levelLeaderboard.Find("HeaderSearch").gameObject.SetActive(false);
            levelLeaderboard.Find("btnBack").gameObject.SetActive(true);
            pnlSearch.gameObject.SetActive(false);
            currentPage = 1;
            searchPrevPage.gameObject.SetActive(false);
            searchNextPage.gameObject.SetActive(false);
            GetTopWorlds();
        }
        else
        {
            levelLeaderboard.Find("Header").gameObject.SetActive(false);
            levelLeaderboard.Find("HeaderSearch").gameObject.SetActive(true);
            levelLeaderboard.Find("btnBack").gameObject.SetActive(false);
            pnlSearch.gameObject.SetActive(true);
            searchPrevPage.gameObject.SetActive(true);
            searchNextPage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starting and stopping by name is what lets this reach the running spinner, and stopping
    /// before each start keeps only one spinner alive. The results grid is hidden while loading and
    /// shown again when the spinner stops.
    /// </summary>
    void CallAnimateLoadingCoroutine(bool stop)
    {
        if(stop)
        {
            levelsGrid.gameObject.SetActive(true);

            StopCoroutine("AnimateLoadingScreen");
            pnlLoading.SetActive(false);
        }
        else
        {
            levelsGrid.gameObject.SetActive(false);
            pnlLoading.SetActive(true);
            StopCoroutine("AnimateLoadingScreen");
            StartCoroutine("AnimateLoadingScreen");
        }
    }

    /// <summary>
    /// Rotates the spinner 10 degrees per step and gives up after about seven seconds of frame
    /// time, replacing the list with a "No results." row. A completed fetch stops this coroutine
    /// earlier through CallAnimateLoadingCoroutine(true), so only a failed or empty-handed fetch
    /// ends here.
    /// </summary>
    IEnumerator AnimateLoadingScreen()
    {
        float timer = 7.0f;
        float time = 0;
        while (time < timer)
        {
            imgLoading.Rotate(-Vector3.forward, 10);
            yield return new WaitForSeconds(0.01f);
            time += Time.deltaTime;
        }

        DisplayNoResultsRecord();
    }

    /// <summary>
    /// Shows a single placeholder row with id -1 and its load button hidden, then stops the
    /// spinner.
    /// </summary>
    private void DisplayNoResultsRecord()
    {
        ClearPanelLeaderboard(levelsGrid);

        GameObject go = Instantiate(levelLeaderboardPrefab) as GameObject;

        go.transform.parent = levelsGrid;

        LevelEditorLeaderboardHelper led = go.GetComponent<LevelEditorLeaderboardHelper>();
        led.id = -1;
        led.mapName = "No results.";
        led.votes = string.Empty;
        led.authorName = string.Empty;

        led.PrintInformations();
        go.transform.FindChild("btnLoadWorld").gameObject.SetActive(false);
        CallAnimateLoadingCoroutine(true);
    }

    /// <summary>
    /// Requires a player name, like the map selector. It then requests a page size of 50 and shows
    /// the leaderboard while the results load.
    /// </summary>
    public void GetTopWorlds()
    {
        cm.Play();
        if (CheckPlayerName())
        {
            StartCoroutine(GetTopWorldsCoroutine("http://worlds.example/Service/UserService/GetWorldsNumberOfVotes/?pageSize=50"));
            levelLeaderboard.gameObject.SetActive(true);
            pnlMain.gameObject.SetActive(false);
        }
        else
        {
            OpenSettingsPanel();
        }
    }

    /// <summary>
    /// Clears the grid, starts the spinner and waits for the request. A successful reply is
    /// unwrapped from its XML and parsed with MiniJSON as a list. After an error nothing is shown,
    /// and the spinner later times out into the no-results row.
    /// </summary>
    private IEnumerator GetTopWorldsCoroutine(string url)
    {
        ClearPanelLeaderboard(levelsGrid);
        CallAnimateLoadingCoroutine(false);
        var result = new List<object>();
        WWW www = new WWW(url);
        List<Dictionary<string, object>> levelEditorData = new List<Dictionary<string, object>>();
        yield return www;
        if (www.error == null)
        {
            result = GetStringForResponse(www.text).listFromJsonMiniJSON();
        }
        else
        {
            result = null;
        }
        if (result != null)
        {
            PopulateLeaderboardPanel(result);
        }
    }

    /// <summary>
    /// Adds one row per world record and marks a row as downloaded when a locally stored map has
    /// the same name. An empty record ends the list. A record holding only PagingCount sets maxPage
    /// and also ends the list, so that entry is expected last. Every second row has its background
    /// image turned off: for the second row, counter 1 gives (1 + 1) % 2 == 0.
    /// </summary>
    private void PopulateLeaderboardPanel(List<object> list)
    {
        int counter = 0;
        
        List<Dictionary<string, object>> levelEditorData = new List<Dictionary<string, object>>();
        List<string> mapsNames = new List<string>();
        if (PlayerPrefs.HasKey("MyCustomLevels"))
        {
            string levelEditorCustomLevelsFromPlayerPrefs = PlayerPrefs.GetString("MyCustomLevels");
            levelEditorData = Helpers.DeserializeBinaryDataFromString<List<Dictionary<string, object>>>(levelEditorCustomLevelsFromPlayerPrefs);

            foreach (Dictionary<string, object> item in levelEditorData)
            {
                mapsNames.Add(item["mapName"].ToString());
            }
        }

        // The foreach casts each element to a dictionary, so a list item of any other type throws.
        foreach (Dictionary<string, object> item in list)
        {
            if (item.Count == 0)
            {
                break;
            }
            if(item.Count == 1)
            {
                if(item.ContainsKey("PagingCount"))
                {
                    maxPage = int.Parse(item["PagingCount"].ToString());
                    break;
                }
            }
            GameObject go = Instantiate(levelLeaderboardPrefab) as GameObject;
            if ((counter + 1) % 2 == 0)
            {
                go.GetComponent<Image>().enabled = false;
            }
            go.transform.parent = levelsGrid;

            LevelEditorLeaderboardHelper led = go.GetComponent<LevelEditorLeaderboardHelper>();
            // ID is required and converted to long; Name, NumberOfVotes and Owner fall back to
            // empty strings when absent.
            led.id = System.Convert.ToInt64(item["ID"]);
            led.mapName = item.ContainsKey("Name") ? item["Name"].ToString().Trim() : string.Empty;
            led.votes = item.ContainsKey("NumberOfVotes") ? item["NumberOfVotes"].ToString().Trim() : string.Empty;
            led.authorName = item.ContainsKey("Owner") ? item["Owner"].ToString().Trim() : string.Empty;

            if(levelEditorData.Count > 0 && mapsNames.Contains(led.mapName))
            {
                led.downloaded = true;
            }

            led.PrintInformations();
            counter++;
        }
        CallAnimateLoadingCoroutine(true);
    }

    /// <summary>
    /// On success the reply is the new world's id. It is attached to the most recently stored map,
    /// and then scene index 0 is loaded. On an error the local copy stays stored without an id and
    /// only a log line is written.
    /// </summary>
    private IEnumerator SendWorld(string url, byte[] form, Dictionary<string, string> headers)
    {
        WWW www = new WWW(url, form, headers);

        yield return www;

        if (www.error == null)
        {
            string result = GetStringForResponse(www.text);
            RegenerateDataInSavedWorldDictionary(result);
            Application.LoadLevel(0);
        }
        else
        {
            Debug.LogError("ima errora");
        }
    }

    /// <summary>
    /// Votes once per world: it needs a non-zero LoadedWorldID that is not yet in myVotedMaps. The
    /// id is added to the stored voted list before the request starts, so the local record does not
    /// wait on the reply.
    /// </summary>
    void IncreaseMapVotes()
    {
        cm.Play();
        if (PlayerPrefs.HasKey("LoadedWorldID") && PlayerPrefs.GetInt("LoadedWorldID") != 0)
        {
            if(myVotedMaps != null && !myVotedMaps.Contains(PlayerPrefs.GetInt("LoadedWorldID")))
            {
                int worldID = PlayerPrefs.GetInt("LoadedWorldID");
                WWWForm form = new WWWForm();
                Dictionary<string, string> headers = form.headers;
                form.AddField("WorldID", worldID);
                form.AddField("UserID", 4073);
                byte[] data = form.data;
                string url = "http://worlds.example/Service/UserService/IncreaseNumberOfVoters";
                myVotedMaps.Add(worldID);
                string serialized = Helpers.SerializeBinaryDataToString(myVotedMaps);
                PlayerPrefs.SetString("MyVotedMaps", serialized);
                StartCoroutine(IncreaseVotesCoroutine(url, data, headers));
            }
            else
            {
                StartNotification("You already voted for this map!",false);
            }
        }
    }

    /// <summary>
    /// After a successful reply the LoadedWorldID key is deleted and the vote button hidden; a
    /// failed request shows nothing.
    /// </summary>
    private IEnumerator IncreaseVotesCoroutine(string url, byte[] form, Dictionary<string, string> headers)
    {
        WWW www = new WWW(url, form, headers);

        yield return www;

        if (www.error == null)
        {
            StartNotification("You voted successfully!", true);
            PlayerPrefs.DeleteKey("LoadedWorldID");
            btnVotes.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Fetches the world, reads its FileOfChanges field and deserializes it with LevelDataBinder
    /// into a map record. Below mapsLimit, a map whose mapName is already stored is refused with a
    /// notice. Otherwise the record is appended, saved, given its server id and loaded. At or above
    /// the limit nothing happens.
    /// </summary>
    private IEnumerator DownloadMap(long id)
    {
        WWW www = new WWW("http://worlds.example/Service/UserService/GetWorld/" + id);
        yield return www;

        if (www.error == null)
        {
            string result = GetStringForResponse(www.text);
            Dictionary<string, object> resultDictionary = result.dictionaryFromJsonMiniJSON();
            string fileWorld = resultDictionary.ContainsKey("FileOfChanges") ? resultDictionary["FileOfChanges"].ToString() : string.Empty;
            Dictionary<string, object> tmpLevelData = new Dictionary<string, object>();
            tmpLevelData = Helpers.DeserializeBinaryDataFromString<Dictionary<string, object>>(fileWorld, new LevelDataBinder());
            string savedLevelsFromPlayerPrefs = PlayerPrefs.GetString("MyCustomLevels");
            List<Dictionary<string, object>> levelEditorNewData = new List<Dictionary<string, object>>();
            if(!string.IsNullOrEmpty(savedLevelsFromPlayerPrefs))
            {
                levelEditorNewData =
                    Helpers.DeserializeBinaryDataFromString<List<Dictionary<string, object>>>(savedLevelsFromPlayerPrefs);
            }
            
            if(levelEditorNewData.Count < mapsLimit)
            {
                foreach(Dictionary<string, object> item in levelEditorNewData)
                {
                    if(tmpLevelData["mapName"].ToString() == item["mapName"].ToString())
                    {
                        StartNotification("This map is already downloaded!",false);
                        yield break;
                    }
                }
                levelEditorNewData.Add(tmpLevelData);
                string newData = Helpers.SerializeBinaryDataToString(levelEditorNewData);
                PlayerPrefs.SetString("MyCustomLevels", newData);
                RegenerateDataInSavedWorldDictionary(resultDictionary["Id"].ToString());
                // The loaded map carries the id that its saved copy was given, so it can be voted for.
                tmpLevelData.Add("WorldID", int.Parse(resultDictionary["Id"].ToString()));
                LoadMap(tmpLevelData);
            }
        }
    }

    /// <summary>
    /// The reply carries the image as Base64, and LoadImage resizes the 1 by 1 placeholder texture
    /// to the decoded image. After an error the previous thumbnail stays.
    /// </summary>
    private IEnumerator GetThumb(long id)
    {
        WWW www = new WWW("http://worlds.example/Service/UserService/GetThumbnail/" + id);
        yield return www;

        if (www.error == null)
        {
            string result = GetStringForResponse(www.text);
            Texture2D previewTex = new Texture2D(1, 1, TextureFormat.RGB24, false);
            previewTex.LoadImage(System.Convert.FromBase64String(result));
            imgMap.texture = previewTex;
        }
    }
}
