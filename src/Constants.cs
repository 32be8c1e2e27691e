/// <summary>
/// Game-wide settings and the state the menu hands over to a match. TEAM_RED and TEAM_BLUE are
/// compile-time constants because they are used as case labels; everything else is a static field
/// that the menu or the match sets at run time, starting from the value given here.
/// </summary>
public static class Constants
{
    #region Teams
    /// <summary>Team numbers as HealthAndDamage.myTeam and TEAM_PLAYER hold them (0 = no team).</summary>
    public const int TEAM_RED = 1;
    public const int TEAM_BLUE = 2;

    /// <summary>The local player's team: 0 none/deathmatch, TEAM_RED or TEAM_BLUE.</summary>
    public static int TEAM_PLAYER = 0;
    #endregion

    #region Match set-up (written by the menu, read by the match)
    public static bool IS_SINGLE_PLAYER = false;
    public static ModType GAMEMODE = ModType.shooter;
    public static DataContainer.Gameplay GAMEPLAY = DataContainer.Gameplay.Shooter;
    /// <summary>Enum name of GAMEPLAY, cached by DataContainer.CallGameplayInAllScenes.</summary>
    public static string GAMEPLAY_NAME = "Shooter";
    /// <summary>Free-for-all when true, team match when false.</summary>
    public static bool DEATHMACH = false;
    public static bool IS_LOCAL_GAME = false;
    /// <summary>Enemies in a survival match, or the player limit of a room.</summary>
    public static int NUMBER_OF_ENEMIES = 6;
    /// <summary>AI difficulty; the AI scripts set their parameters for 1 and 2.</summary>
    public static int DIFICULTY = 1;
    /// <summary>Scene index of the map started from the splash screen.</summary>
    public static int LEVEL_NUMBER_FROM_SCENES = 0;
    /// <summary>Index of the chosen map in DataContainer.allMapsForGame (light-saber menu).</summary>
    public static int SELECTED_MAP_SCENE_INDEX = 0;
    /// <summary>Build index of the level editor scene.</summary>
    public static int EDITOR_LEVEL = 4;
    /// <summary>Load the player's saved world when the level editor opens.</summary>
    public static bool LOAD_GAME = false;
    public static bool AUTOMATIC_LOAD_SCENE = false;
    /// <summary>Several playable characters, each with its own gun save (GunDataID + AvatarSkin).</summary>
    public static bool MORE_CHARACTERS = false;
    public static bool IS_GAME_DEMO = false;
    public static bool IS_LOGGED_IN = false;
    /// <summary>State of the legacy GUIMain room screen.</summary>
    public static int GAMESTATE = 0;
    #endregion

    #region Match state
    public static bool CAN_SHOOT = true;
    public static bool PAUSED = false;
    public static bool TPS_CAMERA = false;
    public static bool TPS_CAMERA_CHANGEABLE = false;
    public static bool IS_AIMING = false;
    public static bool IN_RUN_TWO_HANDED = false;
    /// <summary>Seconds a dropped supplement stays before it is taken back to its pool.</summary>
    public static float SUPPLEMENT_DEACTIVATION_TIME = 30f;
    /// <summary>Seconds between day and night.</summary>
    public static float DAY_NIGHT_SPAN = 120f;
    /// <summary>Laps of a kart race; reaching this lap ends the race, so 4 means 3 laps.</summary>
    public static int LAPSCOUNT = 4;
    /// <summary>Countdown seconds before a kart race starts.</summary>
    public static int START_RACE_DELAY = 3;
    public static string RESTART_TEXT = "Tap to restart";
    #endregion

    #region Rewards (coins)
    public static int REWARD_FOR_KILLS = 5;
    public static int REWARD_VICTORIOUS = 10;
    public static int REWARD_VICTORIOUS_TEAM = 10;
    #endregion

    #region Boosts, chests and supply drops
    /// <summary>Days a bought weapon boost lasts.</summary>
    public static int BOOST_ACTIVE_DAYS = 3;
    /// <summary>Hours a weapon boost from a chest or the boost button lasts.</summary>
    public static int GUN_BOOST_DURATION = 24;
    /// <summary>Minutes until the next supply delivery (light-saber menu).</summary>
    public static int SUPPLY_PRIZE_WAIT_DURATION = 240;
    public static bool HAS_CHEST = true;
    /// <summary>Hours a chest stays locked after it is opened.</summary>
    public static float CHEST_SILVER_DELAY = 4f;
    public static float CHEST_GOLD_DELAY = 8f;
    /// <summary>Crystals charged for opening a chest before its time is up.</summary>
    public static int SILVER_CHEST_COST_BEFORE_TIME = 10;
    public static int GOLD_CHEST_COST_BEFORE_TIME = 20;
    #endregion

    #region Session
    public static int CURRENT_SESSION = 0;
    public static bool SPLASH_VIDEO_PLAYED = false;
    public static bool POPUPS_FOR_THIS_SESSION_SHOWN = false;
    public static bool RATE_US_SHOWN_FOR_THIS_SESSION = false;
    public static string RATE_US_TEXT = "Do you like this game? Please rate us!";
    public static bool INAPP_RESTORE_TRANSACTIONS = false;
    public static string HEYZAP_KEY = string.Empty;
    #endregion

    #region Ranks
    /// <summary>
    /// Achievement points needed for each rank. A rank is reached with more points than its
    /// threshold (General and Private 2 also at exactly the threshold). Ascending, as in
    /// RankManager.
    /// </summary>
    public static int TO_PRIVATE2 = 5;
    public static int TO_SPECIALIST = 15;
    public static int TO_CORPORAL = 35;
    public static int TO_SERGEANT = 65;
    public static int TO_OFFICER = 130;
    public static int TO_LIEUTENANT = 290;
    public static int TO_CAPTAIN = 550;
    public static int TO_MAJOR = 1000;
    public static int TO_COLONEL = 1350;
    public static int TO_GENERAL = 1800;

    /// <summary>
    /// Rank names shown on labels and nameplates. They are also the keys of CharConnector.rankList
    /// (rank name to sprite name under Resources/Rank), so they must differ from one another.
    /// </summary>
    public static string TO_PRIVATE_STRING = "Private";
    public static string TO_PRIVATE2_STRING = "Private 2";
    public static string TO_SPECIALIST_STRING = "Specialist";
    public static string TO_CORPORAL_STRING = "Corporal";
    public static string TO_SERGEANT_STRING = "Sergeant";
    public static string TO_OFFICER_STRING = "Officer";
    public static string TO_LIEUTENANT_STRING = "Lieutenant";
    public static string TO_CAPTAIN_STRING = "Captain";
    public static string TO_MAJOR_STRING = "Major";
    public static string TO_COLONEL_STRING = "Colonel";
    public static string TO_GENERAL_STRING = "General";
    /// <summary>Shown as the "next rank" once General is reached.</summary>
    public static string TO_OVERGENERAL_STRING = "Max rank";
    #endregion
}
