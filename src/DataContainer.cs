/*
 * Holds the game's configuration and progress data as a Unity ScriptableObject: maps, guns, in-app
 * purchase packs, achievement thresholds, game modes, campaign nodes and menu text styling.
 * SetInitialMaps, or the Regenerate methods, fill the catalogues allGuns and allMapsEver. The
 * PlayerPrefs loaders, the server-merge methods and the ID and name lookups all resolve saved
 * entries against those catalogues, so the catalogues must be filled first. Gun and map progress
 * is stored in PlayerPrefs as MiniJSON text under "GunData" and "MapData", and loading it rebuilds
 * allMapsForGame or pushes lists into the static GunDefinition lists. The derived lists
 * allGunsAvailable, allMapsForGame and allGameModesForGame are filtered views rebuilt from the
 * catalogues. They hold the same object references, so a change made through one list is visible
 * through the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MiniJSON;

public partial class DataContainer : ScriptableObject
{

	public bool useCollectables;
	/// <summary>
	/// Maps an achievement type number to its key string. SetInitialMaps fills it and then calls
	/// SetAchivments, which clears it and refills keys 0 to 5. The SetAchivments set is therefore
	/// the one left in place, and key 4 ends as "bullets".
	/// </summary>
	public Dictionary<int, string> achTypes = new Dictionary<int, string>();

	private Dictionary<int, List<Achievement>> allAchivments = new Dictionary<int, List<Achievement>>();
    public List<CollectableObjectSettings> allCollectableObjects;

    public List<string> allCanvasesMenu;
    public int selectedIndexMenu;

    public List<string> allCanvasesGame;
    public int selectedIndexGame;

    public GameObject selectedCanvasMenu;
    public GameObject selectedCanvasGame;
	public Gameplay gameplay;
	public Image icon;

	public GameTypes gameType;

    public List<GUIAnimationHelper> guiAnimations;
    public List<GUIAnimationHelper> guiParticles;
    public ButtonAnimationType selectedButtonAnimationType;
    /// <summary>
    /// Set true for the duration of SetGunsToScroller and set back to false when that method
    /// finishes building the list.
    /// </summary>
    public bool busy;
    public bool isGeneratingSkinTextures;

    public bool didAnaliticsPopup;

    private RawImage menuTexture;
    private RawImage menuTextureFront;

    public int minVal;
	public int maxVal;
	 




	/// <summary>
	/// Campaign nodes built by GenerateCampaignData. GunDefaultStats reads this list by position
	/// with nodeIDCurrent, while GetNodeByID searches it by node ID. The two give the same node
	/// only when a node's ID equals its index.
	/// </summary>
	public List<Node> allCampaigne;
	public List<Collectable> allCollectabless;

	public string campaigneBackground;
			   
	/// <summary>
	/// Consumable coin packs. SetInitialMaps appends seven packs, UpdateInApps clears the list and
	/// rebuilds the same seven, and GenerateIAPs replaces it with a new keyword-named list.
	/// GetAllSKUs, GetInAppRewardForName and IsInAppItemConsumable all read from it.
	/// </summary>
	public List<InAppItem> inApps = new List<InAppItem>();
	/// <summary>
	/// Seven template tiers filled by SetIAPDatabase. GenerateIAPs copies coins, price and picture
	/// path from its first numberOfIAPs entries.
	/// </summary>
	public List<InAppItem> IAPDatabase = new List<InAppItem>();
	/// <summary>
	/// Prefix for the generated SKUs. GenerateIAPs stores it and GenerateIAPsInScene passes it back
	/// in. While it is empty, GenerateIAPs logs an error and leaves inApps as it was.
	/// </summary>
	public string iapKeyword = string.Empty;
	/// <summary>
	/// Number of packs GenerateIAPs produced, after clamping to the range 0 to 7.
	/// </summary>
	public int numberOfIAPs;
    

    /// <summary>
    /// One-time purchases, filled by UpdateInApps. GetAllSKUs, GetWeaponInAppReward,
    /// IsItemNonConsumableForName and GetListNonConsumableForName read from it.
    /// </summary>
    public List<InAppNonConsumable> inAppNonConsumables = new List<InAppNonConsumable>();

    [HideInInspector]
	public bool hasInApp = true; // Yes, we need it only for immediate adjustment; its set to true by code
    public bool useChest = true;

    public bool useAds = false;
	public bool useAnnoyingAds = false;

	/// <summary>
	/// Set true by SaveCharacterSpecificWeapons after it writes a per-character gun list. No method
	/// here sets it back to false.
	/// </summary>
	public bool gunDataChanged = false;
    public bool setInAPPs = false;
    public bool eraseAllFunctionality;

    /// <summary>
    /// Master gun catalogue loaded from DataWeapons. LoadGunData, SetGunsFromInfo, GetGunsForArray
    /// and the ID and name lookups search it, so it has to be populated before those run.
    /// </summary>
    public List<GunClass> allGuns = new List<GunClass>();
	/// <summary>
	/// The subset of allGuns flagged isAvailableInThisGame. SetAchivments and SetGunsFromInfo
	/// rebuild it, and RegenerateGunsData empties it. The random unlock and booster pickers and
	/// ResetGunsToInitState act only on this subset.
	/// </summary>
	public List<GunClass> allGunsAvailable = new List<GunClass>();
	public List<int> allDemoBrisiList = new List<int>();
	/// <summary>
	/// SetupGuns appends every owned gun that received a server record. Nothing here clears the
	/// list, so repeated SetupGuns calls keep adding entries.
	/// </summary>
	public List<GunClass> modifiedGuns = new List<GunClass>();

    public string GUIAddress = @"\fileserver.example/Shared folder/GameTeam/Games/QuadeRio/Block Strike/Buttons";
    public string skinAddress = @"Assets/_CHARACTERS/Avatars/Blocky/CharacterSkins/Test/";
    public string packagesPath = @"\\fileserver.example\Shared folder\GameTeam\PACKAGES";
    public bool BTN_RESTART_VISIBLE = true;
    public bool AUTOMATIC_RESTART = true;

    public float gravityScale = 9.81f; // normal - 9.81f, we use it for increaseing and decreasing gravity

    public bool useRadar = false;
    public bool useThermal = false;
    public bool useNightVision = false;
    public bool useMasterNotifications = false;
    public bool useRateUs = false;
    public bool useKillInfo = false;
    public bool useDisplayDamage = false;
    public bool useFacebook = false;
    public bool hasMonsters = false;

    public bool onlyOneWeapon = false;
    public bool isVR = false;
    public GunClass onlyWeapon;

    // Paths to scenes in menu
    private Dictionary<int, string> scenesPath = new Dictionary<int, string>();

    // colors for text value
    public bool changeTextColor = false;
    public Color btnLblColor;
    public Color lblTitleColor;
    public Color lblPlayColor;
    public Color clrAchivementActive;
    public Color clrAchivementInactive;

    // We will use these if changeTextColorDra... is set to true
    // Body text drawing
    public bool changeTextColorDrawGradient = false;
    public Color gradientBotomColor;

    public bool changeTextColorDrawOutline = false;
    public Color outlineColor;
    public int outlineSize = 1;

    public bool changeTextColorDrawShadow = false;
    public Color shadowColor;
    public int shadowOffsetX = 1;
    public int shadowOffsetY = -1;

    // PLAY BUTTON TEXT SETTINGS ---------------------------
    public bool changeTextColorDrawGradientBtnPlay = false;
    public Color gradientBotomColorBtnPlay;

    public bool changeTextColorDrawOutlineBtnPlay = false;
    public Color outlineColorBtnPlay;
    public int outlineSizeBtnPlay = 1;

    public bool changeTextColorDrawShadowBtnPlay = false;
    public Color shadowColorBtnPlay;
    public int shadowOffsetXBtnPlay = 1;
    public int shadowOffsetYBtnPlay = -1;

    // TITLE TEXT SETTINGS ---------------------------
    public bool changeTextColorDrawGradientTitle = false;
    public Color gradientBotomColorTitle;

    public bool changeTextColorDrawOutlineTitle = false;
    public Color outlineColorTitle;
    public int outlineSizeTitle = 1;

    public bool changeTextColorDrawShadowTitle = false;
    public Color shadowColorTitle;
    public int shadowOffsetXTitle = 1;
    public int shadowOffsetYTitle = -1;


    public OurGameCompany selectedCompany = OurGameCompany.None; 

    public bool[] folds;

    public List<BlockGame> allOurGames = new List<BlockGame>();
    public List<BlockGame> allOurGamesBraraRel = new List<BlockGame>();

    public List<CollectableSuplements> collectableSuplemetsList = new List<CollectableSuplements>();
    
    public LoadingScreenType selectedLoadingScreenType;
    /// <summary>
    /// Defaults to none, whose numeric value is 0.
    /// </summary>
    public BotPreferedType botSelectedType = BotPreferedType.none;
    public videoReward videoRewardType;

    public List<MasterNotification> allMasterNotifications;
    
    public RatingPlatform ratingPlatform;
    public int ratingAppleStoreID;
    public int ratingSessions;
    
    public string fbShareImageURL;
    public string fbShareLinkCaption;
    public string fbShareLinkName;
    public string fbInviteTitle;
    public string fbInviteMessage;

	/// <summary>
	/// SetInitialMaps replaces this with a new, empty dictionary each time it runs.
	/// </summary>
	public Dictionary<Achivements.AchievementType,Dictionary<int,Achievement>> globalAchivements;
	/// <summary>
	/// ExportAchievementsData serializes this dictionary to a text file and writes nothing while it
	/// is null.
	/// </summary>
	public Dictionary<Achivements.AchievementType,Dictionary<int,Achievement>> availableGlobalAchivements;

    private int[] chestID = new int[3];
    /// <summary>
    /// SetAchivments maps keys 0 to 6 to the threshold lists declared below. The dictionary holds
    /// those same List objects, not copies, so editing tweaponSteps also changes stepLists[0]. Key
    /// 6, XP, has no matching achTypes entry.
    /// </summary>
    public Dictionary<int,List<int>> stepLists = new Dictionary<int,List<int>>();
	// Steps for achivements
	// weapon
	// 1, 5, 50, 100, 200, 300, 500, 1000, 1500, 3000
    
    // game played
	// 1, 2, 5, 10, 20, 50, 100
    
    // game win
	// 1, 2, 4, 6, 8, 10
    
    // kill played
	// 2, 5, 10, 25, 60, 100, 300, 500, 700, 1500, 2000
    
    // Bullets 
	// 10, 50, 100, 300, 600, 900, 1500
    
    // Played Time
	// 4, 9, 15, 30, 45, 60, 80

    //XP
    //0, 300, 900, 2100, 3300, 4500, 5700, 7000, 8500, 10000, 12000

    // Weapon
    public List<int> tweaponSteps = new List<int>() { 1, 5, 50, 100, 200, 300, 500, 1000, 1500, 3000 };
    //GamePlayed
    public List<int> tgamePlayedSteps = new List<int>() { 1, 2, 5, 10, 20, 50, 100 };
    //Game Win
    public List<int> tgameWinSteps = new List<int>() { 1, 2, 4, 6, 8, 10 };
    //kill played
    public List<int> tkillPlayedSteps = new List<int>() { 2, 5, 10, 25, 60, 100, 300, 500, 700, 1500, 2000 };
    //Bullets
    public List<int> tbulletsSteps = new List<int>() { 10, 50, 100, 300, 600, 900, 1500 };
    //Played Time
    public List<int> tplayedMinutesSteps = new List<int>() { 4, 9, 15, 30, 45, 60, 80 };
    //XP
    public List<int> txpSteps = new List<int>() { 0, 300, 900, 2100, 3300, 4500, 5700, 7000, 8500, 10000, 12000 };

    public string mainMenuAudioPath = "Audio/Audio/Main Music/Odlicna_Main/Odlicna_Main";
    /// <summary>
    /// Every known map from DataMaps. GetMapFromName, FindAndReplace, AddNewScene and the map
    /// loaders search this list by ID or by name.
    /// </summary>
    public List<Map> allMapsEver = new List<Map>();
    /// <summary>
    /// Maps enabled in this game. SetMapsFromInfo rebuilds its list from entries of allMapsEver, so
    /// both lists share the same Map objects and an Unlocked change through one shows through the
    /// other.
    /// </summary>
    public Maps allMapsForGame = new Maps();

    public List<string> constantsData = new List<string>();
    public List<string> constList = new List<string>();

    /// <summary>
    /// Position in allCampaigne used by GunDefaultStats, which reads it through Helpers.DataCont.
    /// ResetCampaignDataToAwait sets it back to 0.
    /// </summary>
    public int nodeIDCurrent;

    public bool cameraBloom = false;
    public bool cameraAmplifyColor = false;

    public WeaponSelection weaponSelectionGUI;
    
    public int times = 1;
    public bool useNameplates = true;
    public bool useHitIndicator = true;

    public bool useSpells;

    /// <summary>
    /// Set to 0 by CallGameplayInAllScenes and EraseFacebookCall before they run their scene steps.
    /// </summary>
    public int last_scene_loaded_ID;
    public int maximum_scene_ID;

    /// <summary>
    /// Full list of game modes with their enabled flags. SetGameMode seeds it only while it is
    /// empty.
    /// </summary>
    public List<GameMode> allGameModes = new List<GameMode>();
    /// <summary>
    /// Rebuilt by SetGameModesForGame to hold only the modes of allGameModes whose has_mode is
    /// true.
    /// </summary>
    public List<GameMode> allGameModesForGame = new List<GameMode>();

    #region SetFunctions

	/// <summary>
	/// Builds the default setup in one pass. It sets gameType, merges DataMaps entries into
	/// allMapsEver, fills achievement tables, replaces allGuns from DataWeapons, appends coin packs
	/// and supplements, recreates the GUI animation lists and finally builds campaign data. The
	/// packs and supplements are appended without clearing, so each extra call adds another seven
	/// packs and three supplements. UpdateInApps is the pack routine that clears first.
	/// </summary>
	public void SetInitialMaps()
    {
        gameType = new GameTypes();
        gameType.Id = 0;
        gameType.Name = "Fear";
        gameType.BundleID = "org.quaderio.fear";
        gameType.KeystorePassword = string.Empty;
        gameType.KeystoreAlias = string.Empty;
        // The explicit cast yields null when no resource with this name exists. GetMeBackground
        // and the parameterless GetMeBackgroundForMap then return that null.
        gameType.BackgroundBack = (Texture2D)Resources.Load(@"pozadinskaSlikaNezamagljena");

        // add all maps
        DataMaps dataMaps = new DataMaps();
        Map[] tMaps = dataMaps.GetInitializedData();

        // A new empty dictionary is assigned, so any achievements held before this call are
        // dropped.
        globalAchivements = new Dictionary<Achivements.AchievementType,Dictionary<int,Achievement>>();
		foreach (var item in tMaps) 
		{
			// List.Contains uses Map's Equals, which is reference equality unless Map overrides
			// it. Maps found equal to an existing entry are not added a second time.
			if (!allMapsEver.Contains(item)) {
				allMapsEver.Add (item);
			}
		}
		
		// add all achivad types
		achTypes.Clear();
		achTypes.Add(0, "guns");
		achTypes.Add(1, "gamePlayed");
		achTypes.Add(2, "gameWin");
		achTypes.Add(3, "killedBots");
		achTypes.Add(4, "killedPlayers");
		achTypes.Add(5, "playedOwerTime");
        
        // SetAchivments clears achTypes again and re-adds its own six entries. It also rebuilds
        // allGunsAvailable from allGuns as it stands at this point, which is before the
        // DataWeapons load that follows.
        SetAchivments();
		DataWeapons dGuns = new DataWeapons();
        // Assigns a new list object rather than refilling the old one, so other holders of the
        // previous allGuns reference keep the old list.
        allGuns = dGuns.GetInitializedData();
        InAppItem tInAppItem = new InAppItem(50, "0.99$", "battleoverplanets_item1", "Inapp/Coins 1");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(150, "2.99$", "battleoverplanets_item2", "Inapp/Coins 2");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(300, "4.99$", "battleoverplanets_item3", "Inapp/Coins 3");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(700, "9.99$", "battleoverplanets_item4", "Inapp/Coins 4");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(1500, "19.99$", "battleoverplanets_itemz5", "Inapp/Coins 5");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(4000, "49.99$", "battleoverplanets_item6", "Inapp/Coins 6");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(10000, "99.99$", "battleoverplanets_item7", "Inapp/Coins 7");
        inApps.Add(tInAppItem);

 		// Three supplement entries with ids 0, 1 and 2 are appended to collectableSuplemetsList
 		// without clearing it first.
 		CollectableSuplements collectableSuplemet = new CollectableSuplements(0, "Bullets", 0.5f, "prefabs/bulletSupplement 1", false, "Achivements/Bullets","Achivements/BulletsLocked");
		collectableSuplemetsList.Add(collectableSuplemet);
		
		collectableSuplemet = new CollectableSuplements(1, "Coin", 0.7f, "prefabs/CoinSupplement", false, "Achivements/Coins","Achivements/CoinsLocked");
		collectableSuplemetsList.Add(collectableSuplemet);
				
		collectableSuplemet = new CollectableSuplements(2, "Medkit", 0.3f, "prefabs/Medikit_01", false, "Achivements/Medkit","Achivements/MedkitLocked");
		collectableSuplemetsList.Add(collectableSuplemet);
				        
        // Both GUI lists are recreated on each call, so unlike inApps they do not grow when
        // SetInitialMaps runs again.
        guiAnimations = new List<GUIAnimationHelper>();
        guiAnimations.Add(new GUIAnimationHelper(0, "HorizontalAnimationTexture", 0, false, "texture"));
        guiAnimations.Add(new GUIAnimationHelper(1, "VerticalAnimationTexture", 0, false, "texture"));
        guiAnimations.Add(new GUIAnimationHelper(2, "HorizontalGlowTexture", 5, true, "texture"));

        guiParticles = new List<GUIAnimationHelper>();
        guiParticles.Add(new GUIAnimationHelper(3, "ChestFireNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(4, "ChestGoldNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(5, "ChestIceNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(6, "ChestLinijeNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(7, "ChestMagicNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(8, "ChestPurpleStarsNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(9, "TackiceNew", "particle"));

        // GenerateCampaignData fills allCampaigne only while Helpers.CharactersData is set;
        // otherwise it only logs an error.
        GenerateCampaignData();
    }

	/// <summary>
	/// Sets the default stats for the guns, every new lvl is set here 
	/// </summary>
	public void GunDefaultStats()
	{
        // Outside campaign mode, each gun flagged isAvailableInThisGame re-applies its stored
        // GunLevel through SetGunLevel. Guns not available in this game are skipped.
        if (Constants.GAMEMODE != ModType.campaign)
        {
            foreach (GunClass gun in allGuns)
            {
                if (gun.isAvailableInThisGame)
                {
                    gun.SetGunLevel(gun.GunLevel);
                }
            }
        }
        else
        {
            // The node is picked by list position, not by its ID, using the nodeIDCurrent of the
            // object behind Helpers.DataCont. An index of allCampaigne.Count or more throws
            // ArgumentOutOfRangeException.
            Node node = allCampaigne[Helpers.DataCont.nodeIDCurrent];
            // Each static GunDefinition list is replaced only when the node supplies one. A node
            // can therefore override the owned list, the available list, both or neither.
            if(node.AllMyGuns != null)
            {
                GunDefinition.allMyGuns = node.AllMyGuns;
            }
            if(node.AllAvailableGuns != null)
            {
                GunDefinition.allGuns = node.AllAvailableGuns;
            }
        }
	}

    public Node GetNodeByID(int id)
    {
        // Returns null when no campaign node has this ID.
        return allCampaigne.FirstOrDefault(g => g.ID == id);
    }
     
    public void SetGlobalSettings()
    {

    }

    private void CheckForSceneChanges()
    {
    }

    /// <summary>
    /// Returns the same gameType texture as GetMeBackground. No map is consulted.
    /// </summary>
    public Texture2D GetMeBackgroundForMap()
    {
        return gameType.BackgroundBack;
    }

    /// <summary>
    /// Scene numbers count from 1 while the list counts from 0, so sceneNumber 3 reads
    /// MapsForGame[2]. A sceneNumber whose index is at or past the list's Count returns an empty
    /// string.
    /// </summary>
    public string GetMeBackgroundForMap(int sceneNumber)
    {
        string texturePath = string.Empty;

        int tempID = sceneNumber - 1;

        if (tempID < allMapsForGame.MapsForGame.Count && sceneNumber >= 0)
        {
            texturePath = allMapsForGame.MapsForGame[tempID].TexturePath;
        }

        return texturePath;
    }

    /// <summary>
    /// Uses the same 1-based scene numbering as the texture lookup. Size is cast to int, and 0 is
    /// returned when the index is at or past the list's Count.
    /// </summary>
    public int GetMeMapSizeForCurrentMap(int sceneNumber)
    {
        int mapSize = 0;

        int tempID = sceneNumber - 1;

        if (tempID < allMapsForGame.MapsForGame.Count && sceneNumber >= 0)
        {
            mapSize = (int)allMapsForGame.MapsForGame[tempID].Size;
        }

        return mapSize;
    }

    /// <summary>
    /// Same 1-based indexing. The Environment value is converted with ToString, and an empty string
    /// is returned when the index is at or past the list's Count.
    /// </summary>
    public string GetMeMapEnvironmentForCurrentMap(int sceneNumber)
    {
        string mapEnvironment = string.Empty;

        int tempID = sceneNumber - 1;

        if (tempID < allMapsForGame.MapsForGame.Count && sceneNumber >= 0)
        {
            mapEnvironment = (allMapsForGame.MapsForGame[tempID].Environment).ToString();
        }

        return mapEnvironment;
    }

    public Texture2D GetMeBackground()
    {
        return gameType.BackgroundBack;

    }

    public void SetNewTextures()
    {

    }

    #endregion

    void TurnOffAllScenes() 
	{
    }

    /// <summary>
    /// Copies only Name and TexturePath from tMap onto the map whose ID is editedMapID. The ID and
    /// every other field are kept, and an unknown ID changes nothing.
    /// </summary>
    public void FindAndReplace(int editedMapID, Map tMap)
    {
		
		Map selectedMap = allMapsEver.FirstOrDefault (g => g.ID == editedMapID);
    	if(selectedMap != null)
        {
			selectedMap.Name = tMap.Name;
			selectedMap.TexturePath = tMap.TexturePath;
		}
	}

	/// <summary>
	/// Appends the map only when no map with the same ID exists. Otherwise the list is left
	/// untouched, and a log line is written in both cases.
	/// </summary>
	public void AddNewScene(Map newMapData)
	{
        
        
        Map mapToBeAdded = allMapsEver.FirstOrDefault(g => g.ID == newMapData.ID);

        if (mapToBeAdded == null)
        {
            UnityEngine.Debug.Log("dodao novu scenu u listu svih");
            allMapsEver.Add(newMapData);
        }
        else
        {
            UnityEngine.Debug.Log("vec postoji scena sa ovim id-em !!!");
        }

    }
    
    
    /// <summary>
    /// Rebuilds the "ScrollerGuns" list. It removes the old entries, loads a texture and a name for
    /// every game map, then instantiates one ModelGun prefab per entry, with the entry count capped
    /// by both the gun and the map counts.
    /// </summary>
    public void SetGunsToScroller()
	{
        busy = true;
		// GameObject.Find only returns active objects, so the scroller must be active when this
		// runs.
		Transform parent = GameObject.Find ("ScrollerGuns").transform;
        
        int childs = parent.childCount;

		// The loop runs once per original child and always destroys child 0. DestroyImmediate
		// detaches the child at once, so the next child moves to index 0; four children take four
		// passes.
		for (int i = childs; i-- > 0; ) 
		{
			DestroyImmediate(parent.GetChild(0).gameObject);
		}
		
		if(allGuns.Count() > 0)
		{
			GameObject dummy = (GameObject)Resources.Load("UGUIPrefabs/ModelGun");
			
			// The number of entries is the smaller of the two counts: 12 guns and 5 game maps give
			// 5 entries, named Map0 to Map4.
			int numMapsEver = Mathf.Min(allGuns.Count, allMapsForGame.MapsForGame.Count);
			
			List<UnityEngine.Texture> mapTesture = new List<Texture> ();
			// Textures are loaded for every game map, not only the first numMapsEver. A path that
			// Resources.Load cannot find gives a null texture for that entry.
			for (int i = 0; i < allMapsForGame.MapsForGame.Count; i++) 
			{
				mapTesture.Add((UnityEngine.Texture)Resources.Load(allMapsForGame.MapsForGame[i].TexturePath));
			}
            

			//populating the list
			
			List<string> nameText = new List<string>();
			for(int i = 0;i < allMapsForGame.MapsForGame.Count;i ++)
			{
				nameText.Add (allMapsForGame.MapsForGame[i].Name);
			}
			
			
			for(int i = 0; i < numMapsEver;i ++)
			{
				var obj2 =  (GameObject)Instantiate(dummy);
				
				
				
				// Setting transform.parent this way keeps the object's world position, rotation
				// and scale.
				obj2.transform.parent = parent;
				obj2.name = "Map"+i;
				
				// used to populate items on scroll panel
				((TextMeshProUGUI)obj2.transform.GetChild(0).GetComponent<TextMeshProUGUI>()).text = nameText[i];
                // The ModelGun prefab must have a TextMeshProUGUI on child 0 and a RawImage on
                // child 1. Entry i gets the name and texture of game map i.
                obj2.transform.GetChild(1).GetComponent<RawImage>().texture = mapTesture[i];

			}
		}
		busy = false;
		
	}
	
    /// <summary>
    /// Rebuilds allGunsAvailable from the availability flags in allGuns. It then refills achTypes
    /// with keys 0 to 5 and stepLists with keys 0 to 6.
    /// </summary>
    public void SetAchivments()
    {
        // Both dictionaries are cleared first because Dictionary.Add throws on a key that is
        // already present, and this method is called more than once.
        stepLists.Clear();
		achTypes.Clear();

        allGunsAvailable.Clear();
        // Keeps allGuns order. A gun appears in allGunsAvailable only when its
        // isAvailableInThisGame flag is true at the time of this call.
        foreach (var item in allGuns)
        {
            if (item.isAvailableInThisGame)
            {
                allGunsAvailable.Add(item);
            }
        }

		achTypes.Add(0, "guns");
		achTypes.Add(1, "gamePlayed");
		achTypes.Add(2, "gameWin");
		achTypes.Add(3, "killedBots");
		achTypes.Add(4, "bullets");
		achTypes.Add(5, "playedOwerTime");

        // The threshold lists are stored by reference. Later edits to a t*Steps list show through
        // stepLists without calling this method again.
        stepLists.Add(0, tweaponSteps);
		stepLists.Add(1, tgamePlayedSteps);
		stepLists.Add(2, tgameWinSteps);
		stepLists.Add(3, tkillPlayedSteps);
		stepLists.Add(4, tbulletsSteps);
		stepLists.Add(5, tplayedMinutesSteps);
        // Key 6 holds the XP thresholds and has no matching achTypes entry, so code walking
        // achTypes does not reach it.
        stepLists.Add(6, txpSteps);

	}

	/// <summary>
	/// Appends a placeholder gun built from fixed template values, with six skins and two levels.
	/// Its ID is the current count: with 10 guns it gets ID 10. That ID is free only while existing
	/// IDs run from 0 to count minus 1.
	/// </summary>
	public void AddNewGun()
	{
		GunClass newGun = new GunClass(allGuns.Count,"name","name",11,true,0,GunType.Rifle,30,30,30,30,0.1f,20,0,
                                       "opis",
                                       "Weapons/AK47", "Guns/AK47", "Achivements/AK47", "Achivements/AK47Locked",
                                       new string[] { "Audio/muzika/AK47" },
                                       "Audio/LightsaberAudio/LS_Sounds_Weapon/lightSaber_pistol_reload",false,20, false, 0,
                                       new OneSkin[]
                                       {
                                           new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Sniper_BR", string.Empty, false),
                                           new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Sniper_GB", string.Empty, false),
                                           new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Sniper_GER", string.Empty, false),
                                           new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Sniper_RU", string.Empty, false),
                                           new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Sniper_US", string.Empty, false),
                                           new OneSkin(0, 0, 0, "Guns/Gun_Skins/LS_Sniper_Colour_1",string.Empty, false)
                                       }
        );

        // Two levels are added after construction. AddGunLevel receives the level number first,
        // followed by four values.
        newGun.AddGunLevel(1, 7, 24, 25, 40);
        newGun.AddGunLevel(2, 7, 19, 30, 40);
        // Description is set after construction, so the text passed to the constructor is replaced
        // here.
        newGun.Description = "ovo je opis ovog oruzja";
        allGuns.Add(newGun);

		
		
	}
	
	public void SetStartMultiplayer()
	{
        // Disables the RadarMarker component on the object returned by Helpers.GetShooter(). This
        // requires that object to carry that component.
        Helpers.GetShooter().GetComponent<RadarMarker>().enabled = false;
    }

    public void ChangeHudAndPlayers()
    {
        
    }

    /// <summary>
    /// Resets last_scene_loaded_ID and refreshes Constants.GAMEPLAY_NAME. It then runs the
    /// scene-path step and the gameplay step in that order.
    /// </summary>
    public void CallGameplayInAllScenes()
    {
        last_scene_loaded_ID = 0;
        // Enum.GetName turns the numeric gameplay value into its name in the Gameplay enum below,
        // so a value of 1 gives "HideAndSeek". A value with no matching member gives null.
        Constants.GAMEPLAY_NAME = Enum.GetName(typeof(Gameplay), Constants.GAMEPLAY);
        SetScenePaths();
        SetGameplayInAllScenes();
    }

    public void SetGameplayInAllScenes()
    {
        
    }

    /// <summary>
    /// Turns off the radar, thermal and night-vision options and the erase, IAP and text-colour
    /// flags, and clears Constants.AUTOMATIC_LOAD_SCENE.
    /// </summary>
    void StopLooping()
	{
		useRadar = false;
		useThermal = false;
		useNightVision = false;
		eraseAllFunctionality = false;
		setInAPPs = false;
		changeTextColor = false;
		Constants.AUTOMATIC_LOAD_SCENE = false;
	}
	

	public void SetScenePaths()
	{
	}

    public Map GetMapFromName(string mapName)
    {
        // Exact, case-sensitive match on Name. Returns the first match, or null when no map has
        // this name.
        Map tempMap = allMapsEver.FirstOrDefault(g => g.Name == mapName);

        return tempMap;
    }

    /// <summary>
    /// This overload matches on ID, not on name. The map loaders try it before falling back to the
    /// string overload.
    /// </summary>
    public Map GetMapFromName(int mapID)
    {
        Map tempMap = allMapsEver.FirstOrDefault(g => g.ID == mapID);
        return tempMap;
    }

    /// <summary>
    /// Rebuilds the game's map list from mapsInfo, in input order. Each entry is resolved to the
    /// catalogue object in allMapsEver with the same ID, and the incoming Unlocked value is copied
    /// onto it.
    /// </summary>
    public void SetMapsFromInfo(List<Map> mapsInfo)
    {
        // The list is cleared first, so afterwards it holds only maps named in mapsInfo. A map
        // that was enabled before but is absent from mapsInfo is dropped.
        allMapsForGame.mapsForGame.Clear();
        foreach (var item in mapsInfo)
        {
            Map tempMapI = item;

            // Matching is by ID against allMapsEver. Incoming maps whose IDs are not in the
            // catalogue are skipped.
            Map tempMap = allMapsEver.FirstOrDefault(g => g.ID == tempMapI.ID);

            if (tempMap != null)
            {
                tempMap.unlocked = tempMapI.Unlocked;
                // The list was just cleared, so a match here only happens when mapsInfo repeats an
                // ID. In that case the later entry's Unlocked value wins and no second copy is
                // added.
                Map mapForGame = allMapsForGame.mapsForGame.FirstOrDefault(g => g.ID == tempMapI.ID);
                if (mapForGame == null)
                {
                    allMapsForGame.mapsForGame.Add(tempMap);
                }
                else
                {
                    mapForGame.unlocked = tempMapI.Unlocked;
                }
            }
        }
    }

    /// <summary>
    /// Returns, for each game map in order, its index in allMapsEver. For example, game maps that
    /// are allMapsEver[2] and allMapsEver[0] give [2, 0]. The name search returns the first game
    /// map with that name, and IndexOf gives -1 for a map missing from allMapsEver.
    /// </summary>
    public List<int> ReturnPosOfMapsFromInfo()
    {
        List<int> title = new List<int>();
        for (int i = 0; i < allMapsForGame.mapsForGame.Count; i++)
        {
            Map tempMap = allMapsForGame.mapsForGame.FirstOrDefault(g => g.Name == allMapsForGame.mapsForGame[i].Name);
            if (tempMap != null)
            {
                title.Add(allMapsEver.IndexOf(tempMap));
            }
        }

        return title;
    }
                
    /// <summary>
    /// Marks every catalogue gun unavailable, then matches each incoming gun to a catalogue gun by
    /// Name. The incoming object takes that slot in allGuns and is added to allGunsAvailable.
    /// Incoming names not found in allGuns are ignored.
    /// </summary>
    public void SetGunsFromInfo(List<GunClass> gunsInfo)
    {
        allGunsAvailable.Clear();
        for (int i = 0; i < allGuns.Count; i++)
        {
            allGuns[i].isAvailableInThisGame = false;
        }

        foreach (var item in gunsInfo)
        {
            GunClass tempMap = allGuns.FirstOrDefault(g => g.Name == item.Name);
            // The index is looked up before the null check. It is only used when a catalogue gun
            // with that name exists.
            int index = allGuns.IndexOf(tempMap);

            if (tempMap != null)
            {
                allGuns[index] = item;
                allGunsAvailable.Add(item);
                tempMap.Unlocked = item.Unlocked;
                tempMap.isAvailableInThisGame = true;
                tempMap = item;
            }
        }
    }

    /// <summary>
    /// Does the same preparation as CallGameplayInAllScenes, resetting last_scene_loaded_ID and
    /// refreshing GAMEPLAY_NAME. It then runs SetScenePathsForAll followed by EraseFacebook.
    /// </summary>
    public void EraseFacebookCall()
    {
        last_scene_loaded_ID = 0;
        Constants.GAMEPLAY_NAME = Enum.GetName(typeof(Gameplay), Constants.GAMEPLAY);
        SetScenePathsForAll();
        EraseFacebook();
    }

    public void EraseFacebook()
    {
        
    }

    public void SetScenePathsForAll()
    {
        
    }

    /// <summary>
    /// Saves the static GunDefinition.allMyGuns list, not allGuns, as JSON under "GunData". The
    /// shape is {"guns":{"0":{...},"1":{...}}}, with keys that are list positions. An empty list
    /// saves "{}" with no "guns" key, which LoadGunData treats as nothing to load.
    /// </summary>
    public void SaveGunDataToPlayerPrefs()
    {

        string contentString;

        var dict = new Dictionary<string, object>();

        var gun_dict = new Dictionary<string, object>();

        int num_of_guns = 0;
        foreach (GunClass gun in GunDefinition.allMyGuns)
        {
            var dict_gun = new Dictionary<string, object>();
            dict_gun["ID"] = gun.ID;
            dict_gun["Name"] = gun.Name;
            dict_gun["NameStatic"] = gun.NameStatic;
            dict_gun["Unlocked"] = gun.Unlocked;
            dict_gun["isAvailableInThisGame"] = gun.isAvailableInThisGame;
            dict_gun["GunLevel"] = gun.GunLevel;
            dict_gun["Experience"] = gun.Experience;
            dict_gun["BoostActive"] = gun.BoostActive;
            dict_gun["boostEndTime"] = gun.boostEndTime;
            // JSON object keys are strings, so the position counter becomes the key, and
            // LoadGunData iterates these keys.
            gun_dict.Add(num_of_guns.ToString(), dict_gun);
            num_of_guns++;
        }

        if (gun_dict.Count > 0)
        {
            dict.Add("guns", gun_dict);
        }

        contentString = Json.Serialize(dict);
        PlayerPrefs.SetString("GunData", contentString);
    }

    /// <summary>
    /// Serializes the whole owned-gun list to a string through Helpers and stores it under a key
    /// tied to the current avatar skin. It then flags gunDataChanged.
    /// </summary>
    public void SaveCharacterSpecificWeapons()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so without "AvatarSkin" the data goes
        // under "GunDataID0".
        int CharID = PlayerPrefs.GetInt("AvatarSkin");
        string gunString = Helpers.SerializeBinaryDataToString<List<GunClass>>(GunDefinition.allMyGuns);
        PlayerPrefs.SetString("GunDataID" + CharID, gunString);
        gunDataChanged = true;
        Debug.LogError("Saving all weapons for this character. ID: " + CharID);
    }

    /// <summary>
    /// Merges server weapon records into the owned guns and then saves the per-character list. When
    /// nothing is owned yet, stats are reset and the list is filled from its defaults first.
    /// </summary>
    public void SetupGuns(List<JsonUserWeapon> weapons)
    {
        // An empty owned list triggers ResetGunsToInitState on allGunsAvailable, a clear and
        // GunDefinition.FillAllGunsForFirstTime before any merging.
        if (GunDefinition.allMyGuns.Count == 0)
        {
            this.ResetGunsToInitState();
            GunDefinition.allMyGuns.Clear();
            GunDefinition.FillAllGunsForFirstTime();
        }

        foreach (var oneGun in GunDefinition.allMyGuns)
        {
            // Server records are applied only while a "PlayerID" key exists. Without it the loop
            // changes nothing, but the save at the end still runs.
            if (PlayerPrefs.HasKey("PlayerID"))
            {
                JsonUserWeapon tempWeapon = weapons.FirstOrDefault(w => w.WeaponId == oneGun.ID);

                if (tempWeapon != null)
                {
                    // Level only moves up. A local level of 3 with a server level of 2 stays 3,
                    // while a server level of 5 raises it to 5. Experience follows the same rule
                    // below.
                    if (tempWeapon.GunLevel != null && oneGun.GunLevel < tempWeapon.GunLevel.Value)
                        oneGun.GunLevel = tempWeapon.GunLevel.Value;
                    // SetGunLevel runs whenever a record exists, even when the level did not
                    // change, so the level's stats are re-applied each time.
                    oneGun.SetGunLevel(oneGun.GunLevel);

                    if (tempWeapon.Experience != null && oneGun.Experience < tempWeapon.Experience.Value)
                        oneGun.Experience = tempWeapon.Experience.Value;
                    if (tempWeapon.BoostActive != null)
                        oneGun.BoostActive = tempWeapon.BoostActive.Value;
                    // The boost end time is copied without a presence check, unlike the nullable
                    // fields around it.
                    oneGun.boostEndTime = tempWeapon.BoostEndTime;
                    if (tempWeapon.Unlocked != null)
                        oneGun.Unlocked = tempWeapon.Unlocked.Value;

                    modifiedGuns.Add(oneGun);
                }

            }

        }

        // The save goes through Helpers.DataCont rather than this instance, and it runs whether or
        // not any record matched.
        Helpers.DataCont.SaveCharacterSpecificWeapons();
    }

    /// <summary>
    /// Reads "GunData" and turns each saved entry into a copy of its catalogue gun with the saved
    /// progress laid on top. It then reconciles the result with allGunsAvailable and passes it to
    /// GunDefinition.SetGunsFromPrefs.
    /// </summary>
    public void LoadGunData()
    {
        
        if (PlayerPrefs.HasKey("GunData"))
        {
            string loadString = PlayerPrefs.GetString("GunData");

            var dict = (Dictionary<string, object>)Json.Deserialize(loadString);

            if (dict.ContainsKey("guns"))
            {
                var gun_dict = (Dictionary<string, object>)dict["guns"];

                List<GunClass> gunsForSet = new List<GunClass>();
                int i = 0;
                foreach (var key in gun_dict.Keys.ToList())
                {
                    Dictionary<string, object> gun_data = (Dictionary<string, object>)gun_dict[key];

                    #region Gun data variables
                    int ID = 0;
                    int xp = 0;
                    int boostLVL = 0;
                    string boostEndTime = string.Empty;
                    bool unlocked = false;
                    bool available = false;
                    bool boostActive = false;

                    if (gun_data.ContainsKey("ID"))
                    {
                        // int.Parse and bool.Parse throw FormatException on malformed text.
                        // bool.Parse accepts the "True" and "False" text that bool.ToString
                        // produces. Missing keys keep the defaults above: ID 0, level 0, locked
                        // and not available.
                        ID = int.Parse(gun_data["ID"].ToString());
                    }

                    if (gun_data.ContainsKey("Unlocked"))
                    {
                        unlocked = bool.Parse(gun_data["Unlocked"].ToString());
                    }

                    if (gun_data.ContainsKey("isAvailableInThisGame"))
                    {
                        available = bool.Parse(gun_data["isAvailableInThisGame"].ToString());
                    }

                    if (gun_data.ContainsKey("GunLevel"))
                    {
                        boostLVL = int.Parse(gun_data["GunLevel"].ToString());
                    }

                    if (gun_data.ContainsKey("Experience"))
                    {
                        xp = int.Parse(gun_data["Experience"].ToString());
                    }
                    if (gun_data.ContainsKey("BoostActive"))
                    {
                        boostActive = bool.Parse(gun_data["BoostActive"].ToString());
                    }
                    if (gun_data.ContainsKey("boostEndTime") && gun_data["boostEndTime"] != null && !string.IsNullOrEmpty(gun_data["boostEndTime"].ToString()))
                    {
                        boostEndTime = gun_data["boostEndTime"].ToString();
                    }
                    #endregion
                    // Saved IDs are resolved in allGuns. An entry whose ID is no longer in the
                    // catalogue is skipped without counting as an error.
                    GunClass gun = GetGunDataForIDPlayerPrefs(ID);
                    if (gun == null) continue;
                    // The copy constructor supplies catalogue data such as stats and paths. The
                    // initializer then overwrites only the saved progress fields, and SetGunLevel
                    // re-applies the saved level.
                    GunClass gunToBeSet = new GunClass(gun) { Unlocked = unlocked, isAvailableInThisGame = available, GunLevel = boostLVL, Experience = xp, BoostActive = boostActive, boostEndTime = boostEndTime };
                    
                    gunToBeSet.SetGunLevel(gunToBeSet.GunLevel);

                    if (!gunsForSet.Contains(gunToBeSet))
                    {
                        gunsForSet.Add(gunToBeSet);
                    }

                    i++;
                }

                // Reconciliation runs only when the counts differ. Saved IDs {1, 2, 5} against
                // available IDs {1, 2, 3} first gain gun 3, then lose gun 5, leaving {1, 2, 3}.
                // When the counts already match, the set is kept as loaded.
                if (Helpers.DataCont.allGunsAvailable.Count != gunsForSet.Count)
                {
                    foreach (var itemGun in Helpers.DataCont.allGunsAvailable)
                    {
                        if (!gunsForSet.Exists(g => g.ID == itemGun.ID)) gunsForSet.Add(itemGun);
                    }
                    foreach (var itemGun in gunsForSet.ToList())
                    {
                        // SingleOrDefault throws InvalidOperationException if two entries share
                        // the same ID.
                        if (!Helpers.DataCont.allGunsAvailable.Exists(g => g.ID == itemGun.ID)) { GunClass gun11 = gunsForSet.SingleOrDefault(r => r.ID == itemGun.ID); gunsForSet.Remove(gun11); }
                    }
                }

                // An empty result leaves GunDefinition's lists as they were.
                if (gunsForSet.Count > 0)
                {
                    GunDefinition.SetGunsFromPrefs(gunsForSet);
                }

                // The dictionary is written back exactly as it was read. The reconciliation above
                // changes only what is passed to GunDefinition, not the stored text.
                string contentString = Json.Serialize(dict);
                PlayerPrefs.SetString("GunData", contentString);
            }

            loadString = string.Empty;
        }
    }

    /// <summary>
    /// Parses "GunData" into bare GunClass objects that carry only the saved fields, with no
    /// catalogue stats. Returns null when the text yields no dictionary or has no "guns" key.
    /// </summary>
    List<GunClass> GetGunsListFromPlayerPreffs()
    {
        string loadString = PlayerPrefs.GetString("GunData");

        var dict = (Dictionary<string, object>)Json.Deserialize(loadString);

        if (dict != null && dict.ContainsKey("guns"))
        {
            var gun_dict = (Dictionary<string, object>)dict["guns"];

            List<GunClass> allGuns = new List<GunClass>();
            int i = 0;
            foreach (var key in gun_dict.Keys.ToList())
            {
                Dictionary<string, object> gun_data = (Dictionary<string, object>)gun_dict[key];

                #region Gun data variables
                int ID = 0;
                int xp = 0;
                int boostLVL = 0;
                string boostEndTime = string.Empty;
                string name = string.Empty;
                string nameStatic = string.Empty;
                bool unlocked = false;
                bool available = false;
                bool boostActive = false;

                if (gun_data.ContainsKey("ID"))
                {
                    ID = int.Parse(gun_data["ID"].ToString());
                }

                if (gun_data.ContainsKey("Name"))
                {
                    name = gun_data["Name"].ToString();
                }

                if (gun_data.ContainsKey("NameStatic"))
                {
                    nameStatic = gun_data["NameStatic"].ToString();
                }

                if (gun_data.ContainsKey("Unlocked"))
                {
                    unlocked = bool.Parse(gun_data["Unlocked"].ToString());
                }

                if (gun_data.ContainsKey("isAvailableInThisGame"))
                {
                    available = bool.Parse(gun_data["isAvailableInThisGame"].ToString());
                }

                if (gun_data.ContainsKey("GunLevel"))
                {
                    boostLVL = int.Parse(gun_data["GunLevel"].ToString());
                }

                if (gun_data.ContainsKey("Experience"))
                {
                    xp = int.Parse(gun_data["Experience"].ToString());
                }
                if (gun_data.ContainsKey("BoostActive"))
                {
                    boostActive = bool.Parse(gun_data["BoostActive"].ToString());
                }
                if (gun_data.ContainsKey("boostEndTime") && gun_data["boostEndTime"] != null && !string.IsNullOrEmpty(gun_data["boostEndTime"].ToString()))
                {
                    boostEndTime = gun_data["boostEndTime"].ToString();
                }
                #endregion
                // The parameterless constructor is used, so only the saved fields are set. Unlike
                // LoadGunData, entries are kept even when their ID is not in the catalogue.
                GunClass gunToBeSet = new GunClass() { ID = ID, Name = name, NameStatic = nameStatic, Unlocked = unlocked, isAvailableInThisGame = available, GunLevel = boostLVL, Experience = xp, BoostActive = boostActive, boostEndTime = boostEndTime };

                gunToBeSet.SetGunLevel(gunToBeSet.GunLevel);

                if (!allGuns.Contains(gunToBeSet))
                {
                    allGuns.Add(gunToBeSet);
                }

                i++;
            }

            return allGuns;
        }
        else
            return null;
    }

    /// <summary>
    /// Rewrites saved gun IDs into the catalogue's numbering, choosing the mapping by the
    /// application's bundle identifier. It then saves the list back under "GunData" in the same
    /// JSON shape SaveGunDataToPlayerPrefs uses.
    /// </summary>
    private void CompareGunIdWithDataContainer()
    {
        List<GunClass> allGuns = GetGunsListFromPlayerPreffs();
        if (allGuns == null) return;
        // Each case holds one table from old ID to new ID. Guns whose IDs are not listed keep
        // them.
        switch (UnityEngine.Application.bundleIdentifier)
        {
            case "org.quaderio.blockstrike":
                foreach (var gun in allGuns)
                {
                    // Each gun's switch runs once, so mappings do not chain. A gun saved as 0
                    // becomes 1 and is not then moved on to 2, while a gun saved as 1 becomes 2.
                    switch (gun.ID)
                    {
                        case 0:
                            gun.ID = 1;
                            break;
                        case 1:
                            gun.ID = 2;
                            break;
                        case 2:
                            gun.ID = 3;
                            break;
                        case 3:
                            gun.ID = 8;
                            break;
                        case 4:
                            gun.ID = 9;
                            break;
                        case 5:
                            gun.ID = 10;
                            break;
                        case 6:
                            // ID 6 is split by name: "Machine Gun" becomes 11 and "MiniGun"
                            // becomes 36. Any other name keeps 6.
                            if (gun.Name == "Machine Gun")
                                gun.ID = 11;
                            else if (gun.Name == "MiniGun")
                                gun.ID = 36;
                            break;
                        case 7:
                            gun.ID = 12;
                            break;
                        case 8:
                            gun.ID = 13;
                            break;
                        case 9:
                            gun.ID = 14;
                            break;
                    }
                }
                // "CheckedGunIds" is set to 0 here after the loop. The other cases set it inside
                // the loop once per gun, which ends with the same value.
                PlayerPrefs.SetInt("CheckedGunIds", 0);
                break;
            case "org.quaderio.battleoverplanets":
                foreach (var gun in allGuns)
                {
                    switch (gun.ID)
                    {
                        // Every entry in this table maps an ID to itself. Only the write of
                        // "CheckedGunIds" and the re-save below have an effect.
                        case 16:
                            gun.ID = 16;
                            break;
                        case 28:
                            gun.ID = 28;
                            break;
                        case 29:
                            gun.ID = 29;
                            break;
                        case 30:
                            gun.ID = 30;
                            break;
                        case 31:
                            gun.ID = 31;
                            break;
                        case 32:
                            gun.ID = 32;
                            break;
                        case 33:
                            gun.ID = 33;
                            break;
                        case 34:
                            gun.ID = 34;
                            break;
                        case 36:
                            gun.ID = 36;
                            break;
                        case 37:
                            gun.ID = 37;
                            break;
                        case 38:
                            gun.ID = 38;
                            break;
                    }
                    PlayerPrefs.SetInt("CheckedGunIds", 0);
                }
                break;
            case "org.quaderio.battlecall":
                foreach (var gun in allGuns)
                {
                    switch (gun.ID)
                    {
                        case 0:
                            gun.ID = 1;
                            break;
                        case 1:
                            gun.ID = 35;
                            break;
                        case 4:
                            // ID 4 is split by name: "Uzi" becomes 38 and "MP40" becomes 42. Other
                            // names keep 4.
                            if (gun.Name == "Uzi")
                                gun.ID = 38;
                            else if (gun.Name == "MP40")
                                gun.ID = 42;
                            break;
                        case 6:
                            gun.ID = 39;
                            break;
                        case 7:
                            gun.ID = 37;
                            break;
                        case 8:
                            gun.ID = 41;
                            break;
                        case 9:
                            gun.ID = 40;
                            break;
                    }
                    PlayerPrefs.SetInt("CheckedGunIds", 0);
                }
                break;
            case "org.quaderio.deadmanwalking":
                foreach (var gun in allGuns)
                {
                    switch (gun.ID)
                    {
                        case 0:
                            gun.ID = 1;
                            break;
                        case 1:
                            gun.ID = 2;
                            break;
                        case 5:
                            gun.ID = 10;
                            break;
                        case 8:
                            gun.ID = 13;
                            break;
                        case 9:
                            gun.ID = 14;
                            break;
                        case 7:
                            gun.ID = 37;
                            break;
                        case 4:
                            gun.ID = 38;
                            break;
                    }
                    PlayerPrefs.SetInt("CheckedGunIds", 0);
                }
                break;
            case "org.quaderio.rainbowcommander":
                foreach (var gun in allGuns)
                {
                    switch (gun.ID)
                    {
                        case 0:
                            gun.ID = 1;
                            break;
                        case 1:
                            gun.ID = 2;
                            break;
                        case 3:
                            gun.ID = 8;
                            break;
                        case 4:
                            gun.ID = 9;
                            break;
                        case 5:
                            gun.ID = 10;
                            break;
                        case 6:
                            gun.ID = 11;
                            break;
                        case 7:
                            gun.ID = 12;
                            break;
                        case 8:
                            gun.ID = 13;
                            break;
                        case 9:
                            gun.ID = 14;
                            break;
                    }
                    PlayerPrefs.SetInt("CheckedGunIds", 0);
                }
                break;
            case "org.quaderio.guncraft":
                foreach (var gun in allGuns)
                {
                    switch (gun.ID)
                    {
                        case 0:
                            gun.ID = 1;
                            break;
                        case 1:
                            gun.ID = 2;
                            break;
                        case 2:
                            gun.ID = 3;
                            break;
                        case 3:
                            gun.ID = 8;
                            break;
                        case 4:
                            gun.ID = 9;
                            break;
                        case 5:
                            gun.ID = 10;
                            break;
                        case 6:
                            gun.ID = 11;
                            break;
                        case 7:
                            gun.ID = 12;
                            break;
                        case 8:
                            gun.ID = 13;
                            break;
                        case 9:
                            gun.ID = 14;
                            break;
                    }
                    PlayerPrefs.SetInt("CheckedGunIds", 0);
                }
                break;
            case "org.quaderio.electionisdead":
                foreach (var gun in allGuns)
                {
                    switch (gun.ID)
                    {
                        case 1:
                            gun.ID = 2;
                            break;
                        case 2:
                            gun.ID = 3;
                            break;
                        case 3:
                            gun.ID = 8;
                            break;
                        case 4:
                            // ID 4 splits by name here into 9 or 38, and ID 7 below splits into 37
                            // or 12. Other names keep their IDs.
                            if (gun.Name == "M5")
                                gun.ID = 9;
                            else if (gun.Name == "Uzi")
                                gun.ID = 38;
                            break;
                        case 5:
                            gun.ID = 10;
                            break;
                        case 7:
                            if (gun.Name == "Thompson")
                                gun.ID = 37;
                            else if (gun.Name == "M4")
                                gun.ID = 12;
                            break;
                        case 8:
                            gun.ID = 13;
                            break;
                        case 9:
                            gun.ID = 14;
                            break;
                        case 6:
                            gun.ID = 36;
                            break;
                    }
                    PlayerPrefs.SetInt("CheckedGunIds", 0);
                }
                break;
            case "org.quaderio.supergun":
                foreach (var gun in allGuns)
                {
                    switch (gun.ID)
                    {
                        case 1:
                            gun.ID = 2;
                            break;
                        case 2:
                            gun.ID = 3;
                            break;
                        case 3:
                            gun.ID = 8;
                            break;
                        case 5:
                            gun.ID = 10;
                            break;
                        case 7:
                            gun.ID = 12;
                            break;
                        case 8:
                            gun.ID = 13;
                            break;
                        case 9:
                            gun.ID = 14;
                            break;
                        case 6:
                            gun.ID = 36;
                            break;
                        case 4:
                            gun.ID = 38;
                            break;
                    }
                    PlayerPrefs.SetInt("CheckedGunIds", 0);
                }
                break;
            case "org.quaderio.candyshooter":
                foreach (var gun in allGuns)
                {
                    switch (gun.ID)
                    {
                        case 0:
                            gun.ID = 1;
                            break;
                        case 1:
                            gun.ID = 2;
                            break;
                        case 2:
                            gun.ID = 3;
                            break;
                        case 3:
                            gun.ID = 8;
                            break;
                        case 4:
                            gun.ID = 9;
                            break;
                        case 5:
                            gun.ID = 10;
                            break;
                        case 6:
                            gun.ID = 11;
                            break;
                        case 7:
                            gun.ID = 12;
                            break;
                        case 8:
                            gun.ID = 13;
                            break;
                        case 9:
                            gun.ID = 14;
                            break;
                    }
                    PlayerPrefs.SetInt("CheckedGunIds", 0);
                }
                break;
            case "org.quaderio.wildwestworld":
                foreach (var gun in allGuns)
                {
                    switch (gun.ID)
                    {
                        // This table only moves the 60 to 63 range: 60 becomes 98, 61 becomes 99,
                        // 62 becomes 100 and 63 becomes 101.
                        case 60:
                            gun.ID = 98;
                            break;
                        case 61:
                            gun.ID = 99;
                            break;
                        case 62:
                            gun.ID = 100;
                            break;
                        case 63:
                            gun.ID = 101;
                            break;
                    }
                    PlayerPrefs.SetInt("CheckedGunIds", 0);
                }
                break;
        }

        // The save runs for any bundle identifier. With an unlisted identifier the IDs are
        // unchanged and "CheckedGunIds" is not written, but the list is still re-saved.
        string contentString;

        var dict = new Dictionary<string, object>();

        var gun_dict = new Dictionary<string, object>();

        int num_of_guns = 0;
        foreach (GunClass gun in allGuns)
        {
            var dict_gun = new Dictionary<string, object>();
            dict_gun["ID"] = gun.ID;
            dict_gun["Name"] = gun.Name;
            dict_gun["NameStatic"] = gun.NameStatic;
            dict_gun["Unlocked"] = gun.Unlocked;
            dict_gun["isAvailableInThisGame"] = gun.isAvailableInThisGame;
            dict_gun["GunLevel"] = gun.GunLevel;
            dict_gun["Experience"] = gun.Experience;
            dict_gun["BoostActive"] = gun.BoostActive;
            dict_gun["boostEndTime"] = gun.boostEndTime;
            gun_dict.Add(num_of_guns.ToString(), dict_gun);
            num_of_guns++;
        }

        // An empty list saves "{}" without a "guns" key, which both gun readers treat as no data.
        if (gun_dict.Count > 0)
        {
            dict.Add("guns", gun_dict);
        }

        contentString = Json.Serialize(dict);
        PlayerPrefs.SetString("GunData", contentString);
    }

    /// <summary>
    /// Saves every game map's name, ID and Unlocked flag under "MapData" as {"maps":{"0":{...}}}.
    /// ChangedToUnlocked is true only for the map whose Name equals mapNameUnlocked.
    /// </summary>
    public void SaveMapDataToPlayerPrefs(string mapNameUnlocked)
    {
        string contentString;

        var dict = new Dictionary<string, object>();

        var maps_dict = new Dictionary<string, object>();

        int num_of_maps = 0;
        foreach (var map in allMapsForGame.mapsForGame)
        {
            var dict_maps = new Dictionary<string, object>();
            dict_maps["MapName"] = map.Name;
            dict_maps["MapID"] = map.ID;
            dict_maps["Unlocked"] = map.Unlocked;

            // An argument that names no map, for example an empty string, saves every entry with
            // ChangedToUnlocked false.
            if (map.Name == mapNameUnlocked)
                dict_maps["ChangedToUnlocked"] = true;
            else
                dict_maps["ChangedToUnlocked"] = false;

            maps_dict.Add(num_of_maps.ToString(), dict_maps);
            num_of_maps++;
        }

        if (maps_dict.Count > 0)
        {
            dict.Add("maps", maps_dict);
        }
        
        contentString = Json.Serialize(dict);
        PlayerPrefs.SetString("MapData", contentString);
    }

    /// <summary>
    /// Reads "MapData", updates the matching catalogue maps' Unlocked values and rebuilds
    /// allMapsForGame in saved order through SetMapsFromInfo.
    /// </summary>
    public void LoadMapData()
    {

        if (PlayerPrefs.HasKey("MapData"))
        {

            string loadString = PlayerPrefs.GetString("MapData");
            List<Map> mapsChangedToUnlocked = new List<Map>();

            var dict = (Dictionary<string, object>)Json.Deserialize(loadString);

            if (dict.ContainsKey("maps"))
            {
                var maps_dict = (Dictionary<string, object>)dict["maps"];

                List<Map> mapsForSet = new List<Map>();

                foreach (var key in maps_dict.Keys)
                {
                    Dictionary<string, object> map_data = (Dictionary<string, object>)maps_dict[key];

                    #region Map data variables
                    string mapName = string.Empty;
                    // A missing or empty MapID leaves -1. No catalogue map matches that ID, so the
                    // entry falls back to the name lookup.
                    int mapID = -1;
                    bool unlocked = false;
                    bool justChanged = false;

                    if (map_data.ContainsKey("MapName") && map_data["MapName"] != null && !string.IsNullOrEmpty(map_data["MapName"].ToString()))
                    {
                        mapName = map_data["MapName"].ToString();
                    }
                    if (map_data.ContainsKey("MapID") && map_data["MapID"] != null && !string.IsNullOrEmpty(map_data["MapID"].ToString()))
                    {
                        mapID = int.Parse(map_data["MapID"].ToString());
                    }
                    if (map_data.ContainsKey("Unlocked") && map_data["Unlocked"] != null && !string.IsNullOrEmpty(map_data["Unlocked"].ToString()))
                    {
                        unlocked = bool.Parse(map_data["Unlocked"].ToString());
                    }
                    if (map_data.ContainsKey("ChangedToUnlocked") && map_data["ChangedToUnlocked"] != null && !string.IsNullOrEmpty(map_data["ChangedToUnlocked"].ToString()))
                    {
                        justChanged = bool.Parse(map_data["ChangedToUnlocked"].ToString());

                    }
                    #endregion
                    // Entries without a name are skipped, even when they carry a valid ID.
                    if (!string.IsNullOrEmpty(mapName))
                    {
						// The ID lookup is tried first. When it succeeds, the saved name replaces
						// the catalogue map's Name.
						Map newMap = GetMapFromName(mapID);
						
						
						
                        if (newMap != null)
                        {
                            newMap.Unlocked = unlocked;
							newMap.Name = mapName;
							
							if (!mapsForSet.Contains(newMap))
                            {
                                mapsForSet.Add(newMap);
                                if (justChanged)
                                {
                                    mapsChangedToUnlocked.Add(newMap);
                                }
                            }

                        }
                        else
                        {
                            // Name fallback for saved IDs that are missing or unknown. Only
                            // Unlocked is updated here, and the Name stays as it was.
                            newMap = GetMapFromName(mapName);
                            if(newMap != null)
                            {
                                newMap.Unlocked = unlocked;
                                
                                if (!mapsForSet.Contains(newMap))
                                {
                                    mapsForSet.Add(newMap);
                                    if (justChanged)
                                    {
                                        mapsChangedToUnlocked.Add(newMap);
                                    }
                                }
                            }
                            else
                            {
                                UnityEngine.Debug.Log("map is NULL");
                            }
                        }
                    }
                }

                // With no resolved maps, allMapsForGame is left unchanged rather than emptied.
                if (mapsForSet.Count > 0)
                {
                    SetMapsFromInfo(mapsForSet);
                }
            }

            loadString = string.Empty;
        }
    }

    /// <summary>
    /// Same as LoadMapData, except that when a "PlayerID" key exists, a server record for the same
    /// map ID overrides the locally saved Unlocked value before the list is rebuilt.
    /// </summary>
    public void LoadMapData(List<JsonUserMap> userMaps)
    {

        if (PlayerPrefs.HasKey("MapData"))
        {

            string loadString = PlayerPrefs.GetString("MapData");
            List<Map> mapsChangedToUnlocked = new List<Map>();

            var dict = (Dictionary<string, object>)Json.Deserialize(loadString);

            if (dict.ContainsKey("maps"))
            {
                var maps_dict = (Dictionary<string, object>)dict["maps"];

                List<Map> mapsForSet = new List<Map>();

                foreach (var key in maps_dict.Keys)
                {
                    Dictionary<string, object> map_data = (Dictionary<string, object>)maps_dict[key];

                    #region Map data variables
                    string mapName = string.Empty;
                    int mapID = -1;
                    bool unlocked = false;
                    bool justChanged = false;

                    if (map_data.ContainsKey("MapName") && map_data["MapName"] != null && !string.IsNullOrEmpty(map_data["MapName"].ToString()))
                    {
                        mapName = map_data["MapName"].ToString();
                    }
                    if (map_data.ContainsKey("MapID") && map_data["MapID"] != null && !string.IsNullOrEmpty(map_data["MapID"].ToString()))
                    {
                        mapID = int.Parse(map_data["MapID"].ToString());
                    }
                    if (map_data.ContainsKey("Unlocked") && map_data["Unlocked"] != null && !string.IsNullOrEmpty(map_data["Unlocked"].ToString()))
                    {
                        unlocked = bool.Parse(map_data["Unlocked"].ToString());
                    }
                    if (map_data.ContainsKey("ChangedToUnlocked") && map_data["ChangedToUnlocked"] != null && !string.IsNullOrEmpty(map_data["ChangedToUnlocked"].ToString()))
                    {
                        justChanged = bool.Parse(map_data["ChangedToUnlocked"].ToString());

                    }
                    #endregion
                    if (!string.IsNullOrEmpty(mapName))
                    {
                        Map newMap = GetMapFromName(mapID);

                        if (newMap != null)
                        {
                            newMap.Unlocked = unlocked;
                            newMap.Name = mapName;

                            // The server check runs after the local value is applied, so a server
                            // record always wins over the saved flag.
                            if (PlayerPrefs.HasKey("PlayerID"))
                            {
                                JsonUserMap tempMap = userMaps.FirstOrDefault(w => w.MapId == newMap.ID);

                                if (tempMap != null)
                                {
                                    // For example, a map saved as locked whose server record says
                                    // unlocked ends up unlocked. A map with no server record keeps
                                    // its saved flag.
                                    newMap.Unlocked = tempMap.Unlocked;
                                }
                            }
                            if (!mapsForSet.Contains(newMap))
                            {
                                mapsForSet.Add(newMap);
                                if (justChanged)
                                {
                                    mapsChangedToUnlocked.Add(newMap);
                                }
                            }

                        }
                        else
                        {
                            newMap = GetMapFromName(mapName);
                            if (newMap != null)
                            {
                                newMap.Unlocked = unlocked;
								// The name-fallback path applies the same server override as the
								// ID path.
								if (PlayerPrefs.HasKey("PlayerID"))
								{
									JsonUserMap tempMap = userMaps.FirstOrDefault(w => w.MapId == newMap.ID);
									
									if (tempMap != null)
									{
										newMap.Unlocked = tempMap.Unlocked;
									}
								}
								
                                if (!mapsForSet.Contains(newMap))
                                {
                                    mapsForSet.Add(newMap);
                                    if (justChanged)
                                    {
                                        mapsChangedToUnlocked.Add(newMap);
                                    }
                                }
                            }
                            else
                            {
                                UnityEngine.Debug.Log("map is NULL");
                            }
                        }
                    }
                }

                if (mapsForSet.Count > 0)
                {
                    SetMapsFromInfo(mapsForSet);
                }
            }

            loadString = string.Empty;
        }
    }

    public Chest[] GetAllChests()
    {
        // A new array of six chests, IDs 0 to 5, is built on every call, so callers can change the
        // entries without affecting later calls.
        Chest[] t = new Chest[]
        {
            new Chest(
                0,
                "SFChest1",
                "Chests/Chest and cards 1",
                "Assets/FBX/Chest/Textures/chest1.png"),
            new Chest(
                1,
                "SFChest2",
                "Chests/Chest and cards 2",
                "Assets/FBX/Chest/Textures/chest2.png"),
                new Chest(
                2,
                "SFChest3",
                "Chests/Chest and cards 3",
                "Assets/FBX/Chest/Textures/chest3.png"),
                new Chest(
                3,
                "MilitaryChest1",
                "Chests/Chest and cards 4",
                "Assets/FBX/Chest/Textures/chest4.png"),
                new Chest(
                4,
                "MilitaryChest2",
                "Chests/Chest and cards 5",
                "Assets/FBX/Chest/Textures/chest5.png"),
                new Chest(
                5,
                "MilitaryChest3",
                "Chests/Chest and cards 6",
                "Assets/FBX/Chest/Textures/chest6.png")
        };

        return t;
    }

    /// <summary>
    /// Finds the game map with the same ID as mapSearched and returns its index. IndexOf on the
    /// null from a failed search gives -1.
    /// </summary>
    public int GetMapPosFromAllMapsForGame(Map mapSearched)
    {
        int pos = -1;

        Map tempMapI = allMapsForGame.mapsForGame.FirstOrDefault(g => g.ID == mapSearched.ID);

        pos = allMapsForGame.mapsForGame.IndexOf(tempMapI);

        return pos;
    }

    /// <summary>
    /// Picks a random locked gun from allGunsAvailable, or returns null when every available gun is
    /// unlocked.
    /// </summary>
    public GunClass GetGunToBeUnlocked()
    {
        GunClass tempGun = null;
        List<GunClass> notUnlocked = new List<GunClass>();

        for (int i = 0; i < allGunsAvailable.Count; i++)
        {
            if (allGunsAvailable[i].Unlocked == false)
            {
                notUnlocked.Add(allGunsAvailable[i]);
            }
        }
        if (notUnlocked.Count == 0)
        {
            return null;
        }
        int max = notUnlocked.Count;
        // The integer Random.Range excludes its upper bound, so three candidates give an index of
        // 0, 1 or 2.
        int randomItem = UnityEngine.Random.Range(0, max);
        tempGun = notUnlocked[randomItem];

        return tempGun;
    }

    /// <summary>
    /// Picks a random locked map among the game maps, or returns null when all of them are
    /// unlocked. It uses the same exclusive-bound draw as the gun picker.
    /// </summary>
    public Map GetMapToBeUnlocked()
    {
        Map tempMap = null;
        List<Map> notUnlocked = new List<Map>();
        for (int i = 0; i < allMapsForGame.mapsForGame.Count; i++)
        {
            if (allMapsForGame.mapsForGame[i].Unlocked == false)
            {
                notUnlocked.Add(allMapsForGame.mapsForGame[i]);
            }
        }
        if (notUnlocked.Count == 0)
        {
            return null;
        }
        int max = notUnlocked.Count;
        int randomItem = UnityEngine.Random.Range(0, max);
        tempMap = notUnlocked[randomItem];

        return tempMap;
    }

    /// <summary>
    /// Candidates are guns that are both unlocked and without an active boost. Returns null when
    /// none qualify.
    /// </summary>
    public GunClass GetGunForBooster()
    {
        GunClass tempGun = null;
        List<GunClass> notUnlocked = new List<GunClass>();

        for (int i = 0; i < allGunsAvailable.Count; i++)
        {
            if (allGunsAvailable[i].Unlocked == true && allGunsAvailable[i].BoostActive == false)
            {
                notUnlocked.Add(allGunsAvailable[i]);
            }
        }
        if (notUnlocked.Count == 0)
        {
            return null;
        }

        int max = notUnlocked.Count;
        int randomItem = UnityEngine.Random.Range(0, max);
        tempGun = notUnlocked[randomItem];

        return tempGun;
    }

    /// <summary>
    /// Clears level, experience and boost state on the available guns only. Unlocked flags and guns
    /// outside allGunsAvailable are left as they are.
    /// </summary>
    public void ResetGunsToInitState()
    {
        for (int i = 0; i < allGunsAvailable.Count; i++)
        {
            allGunsAvailable[i].GunLevel = 0;
            allGunsAvailable[i].Experience = 0;
            allGunsAvailable[i].BoostActive = false;
            allGunsAvailable[i].boostEndTime = string.Empty;
        }
    }

    #region FindHiddenObjectsByTAG or NAME
    List<GameObject> FindHiddenObjectByTag(string tag, Transform parent)
    {
        // Passing true includes inactive children. The result also contains the parent's own
        // Transform, so the parent itself can match.
        Transform[] ts = parent.GetComponentsInChildren<Transform>(true);
        List<GameObject> objects = new List<GameObject>();

        for (int i = 0; i < ts.Length; i++)
        {
            if (ts[i].transform.tag == tag)
            {
                objects.Add(ts[i].gameObject);
            }
        }

        return objects;
    }

    /// <summary>
    /// Same search as the tag version, but on exact GameObject name. It includes inactive objects
    /// and the parent itself.
    /// </summary>
    List<GameObject> FindHiddenObjectByName(string m_name, Transform parent)
    {
        Transform[] ts = parent.GetComponentsInChildren<Transform>(true);
        List<GameObject> objects = new List<GameObject>();

        for (int i = 0; i < ts.Length; i++)
        {
            if (ts[i].gameObject.name == m_name)
            {
                objects.Add(ts[i].gameObject);
            }
        }

        return objects;
    }
    #endregion

    /// <summary>
    /// Returns active consumable SKUs first, then active non-consumable SKUs. Inactive items are
    /// left out of both groups.
    /// </summary>
    public string[] GetAllSKUs()
    {
        List<string> skus = new List<string>();

        for (int i = 0; i < inApps.Count; i++)
        {
            if (inApps[i].Active == true)
            {
                skus.Add(inApps[i].Sku_item);
            }
        }

        foreach (var item in inAppNonConsumables)
        {
            if (item.Active == true)
            {
                skus.Add(item.Sku_item);
            }
        }

        return skus.ToArray();
    }

    public bool IsInAppItemConsumable(string inappName)
    {
        // Matches any pack with this SKU, active or not. A true result only means the SKU belongs
        // to a coin pack.
        InAppItem t = inApps.FirstOrDefault(g => g.Sku_item == inappName);

        if (t != null)
        {
            return true;
        }
        return false;
    }

    public int GetInAppRewardForName(string name)
    {

        // Only active packs count. An unknown or inactive SKU returns 0 coins.
        for (int i = 0; i < inApps.Count; i++)
        {
            if (inApps[i].Active == true && inApps[i].Sku_item == name)
            {
                return inApps[i].Coins;
            }
        }

        return 0;
    }

    public int GetWeaponInAppReward(string name)
    {
        // Returns the Id of the first active non-consumable with this SKU. When there is none,
        // FirstOrDefault gives 0, which cannot be told apart from an item whose Id is 0.
        return (from InAppNonConsumable item
                in inAppNonConsumables
                where item.Active == true
                where item.Sku_item == name
                select item.Id).FirstOrDefault();
    }

    public GunClass GetGunDataForIDPlayerPrefs(int gID)
    {
        // Searches the full catalogue, not only allGunsAvailable. Returns null for an unknown ID.
        return allGuns.FirstOrDefault(g => g.ID == gID);
    }

    public GunClass GetGunFromName(string gName)
    {
        // Matches on NameStatic rather than Name.
        return allGuns.FirstOrDefault(g => g.NameStatic == gName);
    }

    /// <summary>
    /// Every company and sound-type branch assigns the same path, so the result does not depend on
    /// either argument.
    /// </summary>
    private string GetPathForType(OurGameCompany company, EnviromentSoundType eSound)
    {
        string temp = string.Empty;

        switch (company)
        {
            case OurGameCompany.QuadeRio:
                {

                    switch (eSound)
                    {
                        case EnviromentSoundType.Urban:
                            {
                                temp = "Audio/AudioMaps/Nature/active_Scene";
                                break;
                            }
                        case EnviromentSoundType.Nature:
                            {
                                temp = "Audio/AudioMaps/Nature/active_Scene";
                                break;
                            }
                        case EnviromentSoundType.Apocaliptic:
                            {
                                temp = "Audio/AudioMaps/Nature/active_Scene";
                                break;
                            }
                        default:
                            {
                                temp = "Audio/AudioMaps/Nature/active_Scene";
                                break;
                            }


                    }

                    break;
                }
            case OurGameCompany.BraraRel:
                {
                    switch (eSound)
                    {
                        case EnviromentSoundType.Urban:
                            {
                                temp = "Audio/AudioMaps/Nature/active_Scene";
                                break;
                            }
                        case EnviromentSoundType.Nature:
                            {
                                temp = "Audio/AudioMaps/Nature/active_Scene";
                                break;
                            }
                        case EnviromentSoundType.Apocaliptic:
                            {
                                temp = "Audio/AudioMaps/Nature/active_Scene";
                                break;
                            }
                        default:
                            {
                                temp = "Audio/AudioMaps/Nature/active_Scene";
                                break;
                            }
                    }
                    break;
                }
            default:
                {
                    temp = "Audio/AudioMaps/Nature/active_Scene";
                    break;
                }
        }

        return temp;
    }

    //this is used for assing achievements to the  achievements scriptable object
    public void ExportAchievementsData()
    {
        // Writes the serialized dictionary to a text file under the project's Resources folder.
        // WriteAllText replaces any existing file, and nothing is written while the dictionary is
        // null.
        if (availableGlobalAchivements != null)
        {
            string contentString = Helpers.SerializeBinaryDataToString<Dictionary<Achivements.AchievementType, Dictionary<int, Achievement>>>(availableGlobalAchivements);
            System.IO.File.WriteAllText(Application.dataPath + "/Resources/AchievementsSettings.txt", contentString);
        }
    }

    /// <summary>
    /// Builds copies of the catalogue guns whose IDs appear in gunsArray, in array order, each
    /// marked unlocked and available. A repeated ID produces a separate copy each time, and the
    /// catalogue guns themselves are not changed.
    /// </summary>
    public List<GunClass> GetGunsForArray(int[] gunsArray)
    {
        List<GunClass> returnForGuns = new List<GunClass>();

        for (int i = 0; i < gunsArray.Length; i++)
        {
            GunClass tempGun = new GunClass(allGuns.FirstOrDefault(g => g.ID == gunsArray[i]));
            tempGun.Unlocked = true;
            tempGun.isAvailableInThisGame = true;
            returnForGuns.Add(tempGun);
        }

        return returnForGuns;
    }

    public void GenerateCampaignData()
    {
        // Campaign data is generated only when Helpers.CharactersData is already set. Otherwise
        // allCampaigne keeps its previous contents and an error is logged.
        if (Helpers.CharactersData != null)
        {
        	if(Helpers.CharactersData == null) {
        		Helpers.CharactersData = (Characters)Resources.Load ("charactersData");
        	}

        	campaigneBackground = "Campaign/campaign-mapa-fog";

            DataCampaigns dataCamp = new DataCampaigns();
            // DataCampaigns supplies the whole node list, which replaces allCampaigne.
            allCampaigne = dataCamp.GetInitializedData();
        }
        else
        {
            Debug.LogError("NijeBugVec upozorenje: kampanja nije popunjena! popunite podatke za karaktere pa uradite update campaigns u GameEditor->VersionEditor...");
        }
    }

    /// <summary>
    /// Sets every quest and every gift item in all campaign nodes back to Await, then moves the
    /// current node back to index 0.
    /// </summary>
    public void ResetCampaignDataToAwait()
    {
        for (int i = 0; i < allCampaigne.Count; i++)
        {
            for (int j = 0; j < allCampaigne[i].AllQuests.Count; j++)
            {
                allCampaigne[i].AllQuests[j].State = StateOFCampain.Await;
                for (int k = 0; k < allCampaigne[i].AllQuests[j].AllGiftItems.Count; k++)
                {
                    allCampaigne[i].AllQuests[j].AllGiftItems[k].State = StateOFCampain.Await;
                }
            }
        }
        nodeIDCurrent = 0;
    }

    public int GetPosForMapID(int oneNodeMapID)
    {
        int pos = -1;

        // Same lookup as GetMapPosFromAllMapsForGame, but keyed by a bare map ID. Returns -1 when
        // no game map has it.
        pos = allMapsForGame.mapsForGame.IndexOf(allMapsForGame.mapsForGame.FirstOrDefault(g => g.ID == oneNodeMapID));

        return pos;
    }

    public void RegenerateMapsData()
    {
        // The old list object is cleared before a new one is assigned, so anything still holding
        // the old reference sees it empty. allMapsForGame keeps its own entries.
        allMapsEver.Clear();
        DataMaps dataMaps = new DataMaps();
        allMapsEver = dataMaps.GetInitializedData().ToList();
    }

    public void RegenerateGunsData()
    {
        // Clears the old list before assigning the new one. allGunsAvailable is emptied as well
        // and stays empty until SetAchivments or SetGunsFromInfo rebuilds it.
        allGuns.Clear();
        DataWeapons dGuns = new DataWeapons();
        allGuns = dGuns.GetInitializedData().ToList();

		allGunsAvailable.Clear ();
    }

    /// <summary>
    /// Replaces both purchase lists: seven coin packs and three non-consumables. Unlike
    /// SetInitialMaps, the lists are cleared first, so repeated calls do not add duplicates.
    /// </summary>
    public void UpdateInApps()
    {
        inApps.Clear();
        inAppNonConsumables.Clear();
        InAppItem tInAppItem = new InAppItem(50, "0.99$", "battleoverplanets_item1", "Inapp/Coins 1");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(150, "2.99$", "battleoverplanets_item2", "Inapp/Coins 2");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(300, "4.99$", "battleoverplanets_item3", "Inapp/Coins 3");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(700, "9.99$", "battleoverplanets_item4", "Inapp/Coins 4");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(1500, "19.99$", "battleoverplanets_itemz5", "Inapp/Coins 5");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(4000, "49.99$", "battleoverplanets_item6", "Inapp/Coins 6");
        inApps.Add(tInAppItem);

        tInAppItem = new InAppItem(10000, "99.99$", "battleoverplanets_item7", "Inapp/Coins 7");
        inApps.Add(tInAppItem);

        InAppNonConsumable tIAPNon = new InAppNonConsumable("0.99$", 69, InAppType.None, "battlecall_cars", "Inapp/carInAPP", new string[] { "battlecall_cars" });
        inAppNonConsumables.Add(tIAPNon);
        tIAPNon = new InAppNonConsumable("0.99$", 69, InAppType.None, "battlecall_hunter", "Inapp/hunter", new string[] { "battlecall_hunter" });
        inAppNonConsumables.Add(tIAPNon);
        // The third non-consumable is given both of the other two SKUs in its array, and
        // GetListNonConsumableForName returns that array for it.
        tIAPNon = new InAppNonConsumable("0.99$", 69, InAppType.None, "battlecall_carshunter", "Inapp/carHunterInApp", new string[] { "battlecall_cars", "battlecall_hunter" });
        inAppNonConsumables.Add(tIAPNon);

    }

    public bool IsItemNonConsumableForName(string marketItemName)
    {
        // Matches any non-consumable with this SKU, whether or not it is active.
        InAppNonConsumable tempItem = inAppNonConsumables.FirstOrDefault(g => g.Sku_item == marketItemName);

        if (tempItem != null)
        {
            return true;
        }

        return false;
    }

    public string[] GetListNonConsumableForName(string productID)
    {
        // Returns the SKU array of the first non-consumable with this product ID, or null when
        // there is none.
        InAppNonConsumable tempItem = inAppNonConsumables.FirstOrDefault(g => g.Sku_item == productID);

        if (tempItem != null)
        {
            return tempItem.ALLSku_item;
        }

        return null;
    }

    public int[] GetAnimationsForMyLevel(int level)
    {
        // A new DataWeapons is created on each call, and the lookup is fully delegated to it.
        DataWeapons dGuns = new DataWeapons();
        return dGuns.GetAnimationsForMyLevel(level);
    }

    /// <summary>
    /// Rebuilds the seven template tiers. They hold coins, price and picture path, with placeholder
    /// SKUs "1" to "7" that GenerateIAPs does not copy.
    /// </summary>
    private void SetIAPDatabase()
    {
        IAPDatabase = new List<InAppItem>();
        InAppItem tInAppItem = new InAppItem(50, "0.99$", "1", "IAP/Coins 1");
        IAPDatabase.Add(tInAppItem);

        tInAppItem = new InAppItem(150, "2.99$", "2", "IAP/Coins 2");
        IAPDatabase.Add(tInAppItem);

        tInAppItem = new InAppItem(300, "4.99$", "3", "IAP/Coins 3");
        IAPDatabase.Add(tInAppItem);

        tInAppItem = new InAppItem(700, "9.99$", "4", "IAP/Coins 4");
        IAPDatabase.Add(tInAppItem);

        tInAppItem = new InAppItem(1500, "19.99$", "5", "IAP/Coins 5");
        IAPDatabase.Add(tInAppItem);

        tInAppItem = new InAppItem(4000, "49.99$", "6", "IAP/Coins 6");
        IAPDatabase.Add(tInAppItem);

        tInAppItem = new InAppItem(10000, "99.99$", "7", "IAP/Coins 7");
        IAPDatabase.Add(tInAppItem);
    }

    /// <summary>
    /// Replaces inApps with range packs copied from the templates and named from keyword. It
    /// remembers the keyword and the count for GenerateIAPsInScene.
    /// </summary>
    private void GenerateIAPs(string keyword, int range = 7)
    {
        // With an empty keyword, the method returns before touching the templates or inApps.
        if (string.IsNullOrEmpty(keyword))
        {
            Debug.LogError("keyword cannot be empty");
            return;
        }

        SetIAPDatabase();

        iapKeyword = keyword;

        // Clamping keeps range inside the seven templates: 10 becomes 7 and -2 becomes 0, which
        // produces an empty list.
        if (range < 0)
            range = 0;
        if (range > 7)
            range = 7;

        numberOfIAPs = range;

        inApps = new List<InAppItem>();
        for (int i = 0; i < range; i++)
        {
            InAppItem tInAppItem = new InAppItem();
            tInAppItem.Coins = IAPDatabase[i].Coins;
            tInAppItem.Price = IAPDatabase[i].Price;
            // SKUs are numbered from 1, so keyword "pack" with range 3 gives "pack1", "pack2" and
            // "pack3".
            tInAppItem.Sku_item = keyword + (i + 1);
            tInAppItem.PathToPicture = IAPDatabase[i].PathToPicture;
            tInAppItem.Active = true;
            inApps.Add(tInAppItem);
        }
    }

    /// <summary>
    /// Clears the coin scroll panel of the menu or the in-game canvas, regenerates the packs from
    /// the stored keyword and count, and adds one placeholder per pack.
    /// </summary>
    public void GenerateIAPsInScene(bool mainMenu)
    {
        GameObject tInAppPlaceholder = Resources.Load<GameObject>("UGUIPrefabs/InAppPlaceholderUGUI");
        Transform scroller = null;

        if (mainMenu)
        {
            scroller = GameObject.Find("DF2Canvas").transform.Find("pnlCoins/ScrollContainerCoins/ScrollContainerCoins/Scroll Panel");
        }
        else
        {
            scroller = GameObject.Find("DF2Canvas_Game").transform.Find("pnlCoins/ScrollPanelContainerPadding/ScrollPanelContainer/Scroll Panel");
        }

        if (scroller != null)
        {
            // Existing rows are removed first, so calling this again does not duplicate the list.
            Helpers.DestroyAllChildrenFromTransform(scroller, mainMenu);
        }
        else
        {
            Debug.LogError("Failed to generate IAPs, the scroller is null");
            return;
        }

        // While iapKeyword is still empty, GenerateIAPs returns early and the rows below are built
        // from whatever inApps already holds.
        GenerateIAPs(iapKeyword, numberOfIAPs);

        for (int i = 0; i < inApps.Count; i++)
        {
            // Each row is cloned from the row made on the previous pass, not from the loaded
            // prefab, because the variable is reassigned.
            tInAppPlaceholder = UnityEngine.Object.Instantiate(tInAppPlaceholder);
            // Instantiate appends "(Clone)", which is seven characters long. Removing the last
            // seven characters keeps the name from growing with each chained clone.
            tInAppPlaceholder.name = tInAppPlaceholder.name.Remove(tInAppPlaceholder.name.Length - 7, 7);

            tInAppPlaceholder.transform.parent = scroller;
            // The scale is reset after reparenting because setting transform.parent keeps the
            // world scale, which can differ from 1 inside a scaled canvas.
            tInAppPlaceholder.transform.localScale = Vector3.one;
            tInAppPlaceholder.GetComponent<InAppItemPlaceholder>().SetInAppData(inApps[i]);
            tInAppPlaceholder.GetComponentInChildren<MarketItem>().isCoins = true;

        }
    }

    /// <summary>
    /// Seeds allGameModes with seven modes, all disabled, but only while the list is empty.
    /// Existing entries and their has_mode flags are never overwritten.
    /// </summary>
    public void SetGameMode()
    {
        if (allGameModes.Count == 0)
        {
            // mock up
            allGameModes = new List<GameMode>();

            GameMode first = new GameMode()
            {
                id = ModType.shooter,
                has_mode = false,
                display_Name = "Shooter",
                display_Path = "GameModes/Shooter"
            };

            allGameModes.Add(first);
            first = new GameMode()
            {
                id = ModType.HnS,
                has_mode = false,
                display_Name = "hideAndSeek",
                display_Path = "GameModes/HideAndSeek"
            };

            allGameModes.Add(first);

            first = new GameMode()
            {
                id = ModType.eggHunt,
                has_mode = false,
                display_Name = "Egg Hunt",
                display_Path = "GameModes/EggHunt"
            };

            allGameModes.Add(first);

            first = new GameMode()
            {
                id = ModType.hunter,
                has_mode = false,
                display_Name = "Hunter",
                display_Path = "GameModes/Hunter"
            };

            allGameModes.Add(first);

            first = new GameMode()
            {
                id = ModType.levelEditor,
                has_mode = false,
                display_Name = "LevelEditor",
                display_Path = "GameModes/LevelEditor"
            };

            allGameModes.Add(first);
            first = new GameMode()
            {
                id = ModType.carting,
                has_mode = false,
                display_Name = "Carting",
                display_Path = "GameModes/Carting"
            };

            allGameModes.Add(first);

            first = new GameMode()
            {
                id = ModType.campaign,
                has_mode = false,
                display_Name = "Campaign",
                display_Path = "GameModes/Campaign"
            };

            allGameModes.Add(first);
        }

    }

    /// <summary>
    /// Copies the enabled modes, in allGameModes order, into a cleared allGameModesForGame.
    /// </summary>
    public void SetGameModesForGame()
    {
        allGameModesForGame.Clear();

        for (int i = 0; i < allGameModes.Count; i++)
        {
            if (allGameModes[i].has_mode)
            {
                allGameModesForGame.Add(allGameModes[i]);
            }
        }
    }

    public bool HasSomeGameMode(ModType mType)
    {
        // Returns false both when the mode is disabled and when allGameModes has no entry for it.
        GameMode temp = allGameModes.FirstOrDefault(g => g.id == mType);

        if (temp != null && temp.has_mode)
        {
            return true;
        }
        else
        {
            return false;
        }


    }

    /// <summary>
    /// Sets the mode's flag when it exists, then always rebuilds allGameModesForGame, even for an
    /// unknown mode type.
    /// </summary>
    public void SetModTypeValue(ModType mType, bool activate)
    {
        GameMode temp = allGameModes.FirstOrDefault(g => g.id == mType);

        if (temp != null)
        {
            temp.has_mode = activate;
        }
        SetGameModesForGame();
    }

    // Types of the weapons
    public enum BotPreferedType
    {
        /// <summary>
        /// Values are set explicitly and are not in declaration order (knifes is 10), so stored
        /// values map to members by number, not by position.
        /// </summary>
        none = 0,
        knifes = 10,
        guns = 1,
        shotguns = 2,
        automaticRifles = 3,
        snipers = 4,
        shurikens = 6,
        machineGuns = 7,
        tesla = 15,
        forceLightning = 16
    }

    public enum ButtonAnimationType
    {
        Scaling, Rotating, Flipping
    }

    enum EnviromentSoundType
    {
        Urban,
        Nature,
        /// <summary>
        /// Apocaliptic is given 3, so no member has the value 2.
        /// </summary>
        Apocaliptic = 3,
    }

    public enum Gameplay
    {
        // this way we have a beginning
        Shooter = 0,
        /// <summary>
        /// CallGameplayInAllScenes and EraseFacebookCall store these member names in
        /// Constants.GAMEPLAY_NAME, so renaming a member changes that stored string.
        /// </summary>
        HideAndSeek, // = 1
        Tag, // = 2
    }

    public enum LoadingScreenType
    {
        OldLoadingScreen,
        RecommendedWeaponsLoadingScreen,

    }

    public enum OurGameCompany
    {
        None,
        QuadeRio,
        BraraRel
    }

    public enum RatingPlatform
    {
        Amazon,
        AppleStore,
        GooglePlay
    }

}
