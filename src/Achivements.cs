/*
 * Keeps the player's achievement catalogue as a map from category (AchievementType) to id to
 * Achievement, and stores it in PlayerPrefs as one binary-serialized string under
 * "NewAchievements". On the first load, when that key is absent, the catalogue comes from the
 * bundled "AchievementsSettings" text resource and takes in progress from the older
 * "TreasureChest" key before it is saved. Later loads read the saved copy and reconcile it with
 * the bundled one. Callers report progress by category and id through the
 * UpdateAchievementProgress overloads. Each Achievement's grant event is re-raised through
 * onAchievementGranted. The first instance whose Awake runs becomes the static singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[System.Serializable]
public class Achivements {

    /// <summary>
    /// Filled from the old "TreasureChest" JSON and read only while MergeTreasureTypeAchievements
    /// imports it.
    /// </summary>
    [System.NonSerialized]
    public Dictionary<string, object> treasureChest;
    /// <summary>
    /// Set by the first Awake call; later instances leave it pointing at the first one.
    /// </summary>
    [System.NonSerialized]
    public static Achivements singleton;
    /// <summary>
    /// The live catalogue: it stays null until SetOrConvertAllAvailableAchivements runs, so every
    /// lookup method here needs Awake or CheckAchivements to have run first.
    /// </summary>
    public Dictionary<AchievementType, Dictionary<int, Achievement>> globalAchivements;

    /// <summary>
    /// A cache of the PlayerPrefs "AchivementPoints" value, refreshed on every read of
    /// AchivementPoints.
    /// </summary>
    private int achivementPoints;

    /// <summary>
    /// Tags each AddLog call made during the treasure chest import.
    /// </summary>
    enum LogType
    {
        Success,
        Failure
    }


    /// <summary>
    /// The fields from Name to PictureLocked describe a single entry of the static AllAchivements
    /// list, which FindByName searches by Name.
    /// </summary>
    [HideInInspector]
    public string Name;
    [HideInInspector]
    public int Category;
    [HideInInspector]
    public int Points;
    [HideInInspector]
    public bool Completed;
    [HideInInspector]
    public string Description;
    [HideInInspector]
    public string Picture;
    [HideInInspector]
    public string PictureLocked;
    public static List<Achivements> AllAchivements = new List<Achivements>();

    /// <summary>
    /// The field target keeps subscriber delegates out of this class's serialized data.
    /// </summary>
    [field: System.NonSerialized]
    public event AchievementGranted onAchievementGranted;
    /// <summary>
    /// Raised only by the int-tracker overload of UpdateAchievementProgress, and only after a known
    /// id was updated.
    /// </summary>
    public event UpdateAchivment onUpdateAchivment;

    /// <summary>
    /// OnAchievementGranted has this signature, so it can be added to each Achievement's
    /// onAchievementUpdate.
    /// </summary>
    public delegate void AchievementGranted(string name, string description, string imagePath, int points);
    public delegate void UpdateAchivment(AchievementType type, int id, int val);

    /// <summary>
    /// The outer key of globalAchivements, in both the bundled file and the saved copy.
    /// </summary>
    public enum AchievementType
    {
        MapPlay = 0,
        MapWin = 1,
        WeaponKill = 2,
        WeaponUpgrade = 3,
        Secret = 4,
        KillsPlayers = 5,
        KillsMonsters = 6,
        Supplements = 7,
        Others = 8,
    }

    /// <summary>
    /// Returns -1 after logging when the category or id is missing; the first else binds to the
    /// inner id check and the second to the outer type check.
    /// </summary>
    public int GetAchivementTracker(AchievementType type, int id)
    {
        if (this.globalAchivements.ContainsKey(type))
            if (this.globalAchivements[type].ContainsKey(id))
                return this.globalAchivements[type][id].GetTrackingValue();
            else
                Debug.LogError("id " + id + " doesn't exist");
        else
            Debug.LogError("Type " + type + " doesn't exist.");
        return -1;
    }

    /// <summary>
    /// Passes the raw trackerValue, not the achievement's resulting value, to onUpdateAchivment
    /// listeners; nothing here writes PlayerPrefs, so SaveAchievements must run for the change to
    /// persist.
    /// </summary>
    public void UpdateAchievementProgress(AchievementType type, int id, int trackerValue)
    {
        // The daily quests advance with the achievements of their kind (kills, maps played and won),
        // also where the catalogue holds no achievement for that id.
        if (DailyQuestsManager.singleton != null)
            DailyQuestsManager.singleton.UpdateActiveQuests(type, id, trackerValue);
        if (this.globalAchivements.ContainsKey(type))
            if (this.globalAchivements[type].ContainsKey(id))
            {
                this.globalAchivements[type][id].UpdateTrackingValue(trackerValue);
                if (this.onUpdateAchivment != null)
                    this.onUpdateAchivment(type, id, trackerValue);
            }
            else
                Debug.LogError("id " + id + " doesn't exist");
        else
            Debug.LogError("Type " + type + " doesn't exist.");
    }

    /// <summary>
    /// Marks the entry done via SetToCompleted; unlike the int overload it neither advances daily
    /// quests nor raises onUpdateAchivment.
    /// </summary>
    public void UpdateAchievementProgress(AchievementType type, int id, bool completed)
    {
        if (this.globalAchivements.ContainsKey(type))
            if (this.globalAchivements[type].ContainsKey(id))
                this.globalAchivements[type][id].SetToCompleted();
            else
                Debug.LogError("id " + id + " doesn't exist");
        else
            Debug.LogError("Type " + type + " doesn't exist.");

    }

    /// <summary>
    /// Hands idCollected to the Achievement so it can track which unique items were counted;
    /// CheckIfHasUnique queries the same record.
    /// </summary>
    public void UpdateAchievementProgress(AchievementType type, int id, int trackerValue, int idCollected)
    {
        if (this.globalAchivements.ContainsKey(type))
            if (this.globalAchivements[type].ContainsKey(id))
                this.globalAchivements[type][id].UpdateUniqueTrackingValue(trackerValue, idCollected);
            else
                Debug.LogError("id " + id + " doesn't exist");
        else
            Debug.LogError("Type " + type + " doesn't exist.");
    }

    /// <summary>
    /// Sums GetPoints over every entry of every category, giving 0 for an empty catalogue; it is
    /// computed separately from the stored AchivementPoints value.
    /// </summary>
    public int GetTotalAchivementPoints()
    {
        int val = 0;

        foreach (var a in this.globalAchivements)
        {
            foreach (var ach in a.Value.Values)
            {
                val += ach.GetPoints();
            }
        }
        return val;
    }

    /// <summary>
    /// Returns a null array as null rather than as an empty list; unknown categories are logged and
    /// skipped, and a repeated type repeats its entries, e.g. {MapPlay, MapPlay} lists each MapPlay
    /// achievement twice.
    /// </summary>
    public List<Achievement> GetAchievementCollection(AchievementType[] allTypes)
    {
        if (allTypes == null)
        {
            Debug.LogError("Type array is null, exiting!");
            return null;
        }
        var returnVal = new List<Achievement>();

        for (int i = 0; i < allTypes.Length; i++)
        {
            if (this.globalAchivements.ContainsKey(allTypes[i]))
            {
                foreach (var a in this.globalAchivements[allTypes[i]])
                    returnVal.Add(a.Value);
            }
            else
            {
                Debug.LogError("Key [" + allTypes[i] + "] doesn't exist!");
            }
        }
        return returnVal;
    }

    /// <summary>
    /// Returns false both when the unique id was not collected and when the category or id is
    /// missing; only the latter logs.
    /// </summary>
    public bool CheckIfHasUnique(AchievementType type, int id, int uniqueID)
    {
        if (this.globalAchivements.ContainsKey(type))
        {
            if (this.globalAchivements[type].ContainsKey(id))
                return this.globalAchivements[type][id].ContainsUniqueCollectedID(uniqueID);
            else
            {
                Debug.LogError("ID " + id + " doesn't exist.");
                return false;
            }
        }
        Debug.LogError("Type " + type + " doesn't exist.");
        return false;
    }

    /// <summary>
    /// The presence of "NewAchievements" picks the branch; the event loop at the end runs after
    /// either branch, so it subscribes to the final Achievement objects, including any that the
    /// reconcile step swapped in.
    /// </summary>
    private void SetOrConvertAllAvailableAchivements()
    {
        //Pretvori sve achivmente iz PlayerPrefsa u novi asset
        if (!PlayerPrefs.HasKey("NewAchievements"))
        {
            var txt = Resources.Load<TextAsset>("AchievementsSettings").text;

            globalAchivements = Helpers.DeserializeBinaryDataFromString<Dictionary<AchievementType, Dictionary<int, Achievement>>>(txt);
            // Must follow the assignment above, because the import writes into globalAchivements,
            // and must precede SaveAchievements so that the imported values are stored and the
            // next launch takes the else branch.
            CheckForMerge();
            SaveAchievements();
        }
        else
        {
            //Dohvati kompletan achievement saved file

            var a = PlayerPrefs.GetString("NewAchievements");


            globalAchivements = Helpers.DeserializeBinaryDataFromString<Dictionary<AchievementType, Dictionary<int, Achievement>>>(a);
            // Deserializes its own copies of the saved and bundled data, and replaces
            // globalAchivements only when they differ; otherwise the dictionary loaded just above
            // stays.
            CheckForAchievementDataChanges();
        }

        //setup achievement event called with name, logo, ac
        foreach (var a in globalAchivements)
        {
            foreach (var achiv in a.Value)
                achiv.Value.onAchievementUpdate += this.OnAchievementGranted;
        }
    }

    /// <summary>
    /// Every read goes back to PlayerPrefs (default 0), so the field never outlives a direct
    /// PlayerPrefs change; the setter writes through.
    /// </summary>
    public int AchivementPoints
    {
        get
        {
            this.achivementPoints = PlayerPrefs.GetInt("AchivementPoints", 0);
            return this.achivementPoints;
        }
        set
        {
            this.achivementPoints = value;
            PlayerPrefs.SetInt("AchivementPoints", value);
        }
    }
    /// <summary>
    /// Achivements is a plain class, not a MonoBehaviour, so this runs only when called; each call
    /// reloads the catalogue even if singleton was already set.
    /// </summary>
    public void Awake()
    {
        if (Achivements.singleton == null)
            Achivements.singleton = this;

        this.CheckAchivements();
    }

    /// <summary>
    /// Reloads from PlayerPrefs or the resource, so progress not yet passed to SaveAchievements is
    /// replaced by the stored state.
    /// </summary>
    public void CheckAchivements()
    {
        this.SetOrConvertAllAvailableAchivements();
    }
    /// <summary>
    /// Gives the first entry of AllAchivements whose Name matches, or null.
    /// </summary>
    public Achivements FindByName(string Name)
    {
        return AllAchivements.FirstOrDefault(a => a.Name == Name);
    }

    /// <summary>
    /// Old progress keys map onto catalogue entries: gun name + "Kills" goes to WeaponKill by gun
    /// ID, "played"/"win" + map name go to MapPlay/MapWin by map ID, and four fixed keys go to
    /// fixed ids. A stored value whose text is 12 becomes SetTrackingValue(12).
    /// </summary>
    private void MergeTreasureTypeAchievements()
    {
        this.treasureChest = new Dictionary<string, object>();
        // The as cast leaves treasureChest null when the stored JSON's top level is not an object.
        this.treasureChest = MiniJSON.Json.Deserialize(PlayerPrefs.GetString("TreasureChest")) as Dictionary<string, object>;
        //setup novog achievementa za treasure chest
        Helpers.DataCont.SetAchivments();

        //gunkills
        foreach (var g in Helpers.DataCont.allGunsAvailable)
        {
            if (this.treasureChest.ContainsKey(g.Name + "Kills"))
            {
                int id = g.ID;

                // A missing category skips the key without a log; only a missing id is logged as a
                // failure.
                if (this.globalAchivements.ContainsKey(AchievementType.WeaponKill))
                {
                    if (this.globalAchivements[AchievementType.WeaponKill].ContainsKey(id))
                    {
                        // ToString followed by int.Parse accepts whatever numeric type the JSON
                        // parser returned, as long as its text is a whole number.
                        this.globalAchivements[AchievementType.WeaponKill][id].SetTrackingValue(int.Parse(treasureChest[g.Name + "Kills"].ToString()));
                        this.AddLog(LogType.Success, g.Name + "Kills");
                    }
                    else
                        this.AddLog(LogType.Failure, g.Name + "Kills", "Weapon ID not found");
                }
            }
        }
        //maps
        foreach (var m in Helpers.DataCont.allMapsForGame.MapsForGame)
        {
            if (this.treasureChest.ContainsKey("played" + m.Name))
            {
                int id = m.ID;

                if (this.globalAchivements.ContainsKey(AchievementType.MapPlay))
                {
                    if (this.globalAchivements[AchievementType.MapPlay].ContainsKey(id))
                    {
                        this.globalAchivements[AchievementType.MapPlay][id].SetTrackingValue(int.Parse(this.treasureChest["played" + m.Name].ToString()));
                        this.AddLog(LogType.Success, "played" + m.Name);
                    }
                    else
                        this.AddLog(LogType.Failure, "played" + m.Name, "map ID not found");
                }
            }
            if (this.treasureChest.ContainsKey("win" + m.Name))
            {
                int id = m.ID;

                if (this.globalAchivements.ContainsKey(AchievementType.MapWin))
                {
                    if (this.globalAchivements[AchievementType.MapWin].ContainsKey(id))
                    {
                        this.globalAchivements[AchievementType.MapWin][id].SetTrackingValue(int.Parse(this.treasureChest["win" + m.Name].ToString()));
                        this.AddLog(LogType.Success, "win" + m.Name);
                    }
                    else
                        this.AddLog(LogType.Failure, "win" + m.Name, "map ID not found");
                }
            }
        }
        //zadnji achievementi
        if (this.treasureChest.ContainsKey("allMonsterKills"))
        {
            // This key is logged and not carried into any achievement.
            this.AddLog(LogType.Failure, "allMonsterKills", "Deprecated Achievement");
        }

        if (this.treasureChest.ContainsKey("allPlayerKills"))
        {
            if (this.globalAchivements.ContainsKey(AchievementType.KillsPlayers))
            {
                // The fixed ids used here and below: KillsPlayers 4, Others 1, Supplements 0,
                // Others 2.
                if (this.globalAchivements[AchievementType.KillsPlayers].ContainsKey(4))
                {
                    this.globalAchivements[AchievementType.KillsPlayers][4].SetTrackingValue(int.Parse(this.treasureChest["allPlayerKills"].ToString()));
                    this.AddLog(LogType.Success, "allPlayerKills");
                }
                else
                    this.AddLog(LogType.Failure, "allPlayerKills", "Player ID not found");
            }
        }

        if (this.treasureChest.ContainsKey("distanceKills"))
        {
            if (this.globalAchivements.ContainsKey(AchievementType.Others))
            {
                if (this.globalAchivements[AchievementType.Others].ContainsKey(1))
                {
                    this.globalAchivements[AchievementType.Others][1].SetTrackingValue(int.Parse(this.treasureChest["distanceKills"].ToString()));
                    this.AddLog(LogType.Success, "distanceKills");
                }
                else
                    this.AddLog(LogType.Failure, "distanceKills", "Others ID not found");
            }
        }

        if (this.treasureChest.ContainsKey("bulletsCollected"))
        {
            if (this.globalAchivements.ContainsKey(AchievementType.Supplements))
            {
                if (this.globalAchivements[AchievementType.Supplements].ContainsKey(0))
                {
                    this.globalAchivements[AchievementType.Supplements][0].SetTrackingValue(int.Parse(this.treasureChest["bulletsCollected"].ToString()));
                    this.AddLog(LogType.Success, "bulletsCollected");
                }
                else
                    this.AddLog(LogType.Failure, "bulletsCollected", "Supplement ID not found");
            }
        }

        if (this.treasureChest.ContainsKey("playerPlayTime"))
        {
            if (this.globalAchivements.ContainsKey(AchievementType.Others))
            {
                if (this.globalAchivements[AchievementType.Others].ContainsKey(2))
                {
                    this.globalAchivements[AchievementType.Others][2].SetTrackingValue(int.Parse(this.treasureChest["playerPlayTime"].ToString()));
                    this.AddLog(LogType.Success, "playerPlayTime");
                }
                else
                    this.AddLog(LogType.Failure, "playerPlayTime", "Others ID not found");
            }
        }
        //obrisi stari saved player prefs
        PlayerPrefs.DeleteKey("TreasureChest");
    }

    /// <summary>
    /// Only deletes the older "Achivements" key; none of its data is carried over.
    /// </summary>
    private void MergeAchTypeAchievements()
    {
        //obrisi stari achievement property 
        PlayerPrefs.DeleteKey("Achivements");
    }

    /// <summary>
    /// Its result is the string whose presence makes SetOrConvertAllAvailableAchivements load saved
    /// data instead of the bundled file.
    /// </summary>
    public void SaveAchievements()
    {
        var val = Helpers.SerializeBinaryDataToString(globalAchivements);
        PlayerPrefs.SetString("NewAchievements", val);
    }

    /// <summary>
    /// Bridges every Achievement's event to this class's event; with no subscribers the grant is
    /// dropped.
    /// </summary>
    private void OnAchievementGranted(string name, string description, string imagePath, int points)
    {
        if (this.onAchievementGranted != null)
            this.onAchievementGranted(name, description, imagePath, points);
    }

    /// <summary>
    /// Removes each subscriber of onAchievementGranted in turn, leaving it null; onUpdateAchivment
    /// keeps its listeners.
    /// </summary>
    public void ResetAllGUIEventListeners()
    {
        if (this.onAchievementGranted != null)
        {
            var getAllDel = this.onAchievementGranted.GetInvocationList();

            if (getAllDel != null)
            {
                for (int i = 0; i < getAllDel.Length; i++)
                {
                    this.onAchievementGranted -= getAllDel[i] as AchievementGranted;
                }
            }
        }
    }

    /// <summary>
    /// The two keys are checked independently, so either import can run without the other.
    /// </summary>
    private void CheckForMerge()
    {
        //First check if ach exists in playerprefs
        if (PlayerPrefs.HasKey("Achivements"))
        {
            this.MergeAchTypeAchievements();
        }
        if (PlayerPrefs.HasKey("TreasureChest"))
        {
            this.MergeTreasureTypeAchievements();

        }
    }
    //provjeravamo jesu li se skuzili postojeci ili dosli novi achievmenti i/ili se promjenio tip ikojeg drugog novog achievmenta
    //why? - this is a valid part of this flow, because we must to prevent errors in case of id duplicates, id's aren't present, and so on.
    private void CheckForAchievementDataChanges()
    {
        List<AchievementType> toRemove_OldAchievementTypes = new List<AchievementType>(), //this will hold all achievement types [category] which have been removed
        toAdd_NewAchievementTypes = new List<AchievementType>();                         //this will hold all new achievement categories that have been added

        Dictionary<AchievementType, List<int>> toRemove_Ids = new Dictionary<AchievementType, List<int>>();


        //these will hold all ids, which are supposed to be removed/added
        Dictionary<AchievementType, List<int>> toAdd_Ids = new Dictionary<AchievementType, List<int>>();

        var json = PlayerPrefs.GetString("NewAchievements");
        var savedAchievements = Helpers.DeserializeBinaryDataFromString<Dictionary<AchievementType, Dictionary<int, Achievement>>>(json);

        json = Resources.Load<TextAsset>("AchievementsSettings").text;
        var fileAchievements = Helpers.DeserializeBinaryDataFromString<Dictionary<AchievementType, Dictionary<int, Achievement>>>(json);

        //lets see if saved achievements have left some old achievements or maybe old categories
        foreach (var a in savedAchievements)
        {
            // Ids are compared only inside shared categories, so a dropped category never reaches
            // toRemove_Ids and the removal loop below can index savedAchievements[ru.Key] safely.
            if (fileAchievements.ContainsKey(a.Key))
            {
                foreach (var id in a.Value)
                {
                    //we need to remove the achievement if the id doesn't exist in file
                    if (!fileAchievements[a.Key].ContainsKey(id.Key))
                    {
                        if (toRemove_Ids.ContainsKey(a.Key))
                        {
                            if (!toRemove_Ids[a.Key].Contains(id.Key))
                                toRemove_Ids[a.Key].Add(id.Key);
                        }
                        else
                        {
                            toRemove_Ids[a.Key] = new List<int>();
                            toRemove_Ids[a.Key].Add(id.Key);
                        }
                    }
                }
            }
            else
                toRemove_OldAchievementTypes.Add(a.Key);
        }

        //next up, check for new achievements from file, which aren't present in our current data storage
        foreach (var a in fileAchievements)
        {
            if (savedAchievements.ContainsKey(a.Key))
            {
                foreach (var id in a.Value)
                {
                    //add new id to collection if it doesn't exist
                    if (!savedAchievements[a.Key].ContainsKey(id.Key))
                    {
                        if (toAdd_Ids.ContainsKey(a.Key))
                        {
                            if (!toAdd_Ids[a.Key].Contains(id.Key))
                                toAdd_Ids[a.Key].Add(id.Key);
                        }
                        else
                        {
                            toAdd_Ids[a.Key] = new List<int>();
                            toAdd_Ids[a.Key].Add(id.Key);
                        }
                    }
                }
            }
            else
            {
                toAdd_NewAchievementTypes.Add(a.Key);
                // The category is queued with all of its ids, so it is first created empty below
                // and then filled by the add loop.
                toAdd_Ids[a.Key] = new List<int>(a.Value.Keys);
            }
        }

        #region merging
        //let's check if we have any data to modify
        if (toAdd_Ids.Count > 0 || toRemove_Ids.Count > 0 || toRemove_OldAchievementTypes.Count > 0 || toAdd_NewAchievementTypes.Count > 0)
        {
            Debug.LogError("Starting Merge of new achievements");
            //first remove categories [AchievementTypes] that are no longer in use
            Debug.LogError("==============REMOVING CATEGORIES");
            for (int i = 0; i < toRemove_OldAchievementTypes.Count; i++)
            {
                savedAchievements.Remove(toRemove_OldAchievementTypes[i]);
                Debug.LogError("Removed Category: " + toRemove_OldAchievementTypes[i]);
            }
            toRemove_OldAchievementTypes = null; //trigered for garbage collection, since we don't need it anymore

            Debug.LogError("===========ADDING CATEGORIES");
            //now that we have removed old categories, lets add new categories with a blank parameter, since we don't know if they contain any ids we have/will be adding
            for (int i = 0; i < toAdd_NewAchievementTypes.Count; i++)
            {
                // Has to run before the add loop, which indexes savedAchievements[ru.Key] for
                // these new categories.
                savedAchievements[toAdd_NewAchievementTypes[i]] = new Dictionary<int, Achievement>();
                Debug.LogError("Added Category: " + toAdd_NewAchievementTypes[i]);
            }
            toAdd_NewAchievementTypes = null; //trigered for garbage collection, since we don't need it anymore

            //now all we need to do, is go trough each id which needs to be removed, if it's added back we don't want to remove it, since we might loose some saved data
            Debug.LogError("==========REMOVING MISSING ACHIEVEMENTS");
            foreach (var ru in toRemove_Ids)
            {
                foreach (var id in ru.Value)
                {
                    savedAchievements[ru.Key].Remove(id);
                    Debug.LogError("Removed Achievement: [" + ru.Key + "] ID: " + id);
                }
            }
            toRemove_Ids = null;

            Debug.LogError("=========ADDING NEW ACHIEVEMENTS");
            foreach (var ru in toAdd_Ids)
            {
                foreach (var id in ru.Value)
                {
                    // The added entry is the bundled object, carrying the file's default progress.
                    var newAc = fileAchievements[ru.Key][id]; //lets get new achievement
                    // Keyed by newAc.ID, not the loop's id, so both must match in the bundled file
                    // for later lookups by id to find it.
                    savedAchievements[ru.Key].Add(newAc.ID, newAc); //add the achievement to our output dictionary

                    Debug.LogError("Added Achievement: [" + ru.Key + "] ID: " + id);
                }
            }
            toRemove_Ids = null;

            //Okay we are set, now save all the changed achievements to PlayerPrefs
            //first update our hold list collection value
            globalAchivements = new Dictionary<AchievementType, Dictionary<int, Achievement>>(savedAchievements);
            //then trigger save method, we don't need to watch for any changes, since it's virtually impossible to have new versions of app without a new version of achievement config ^^
            this.SaveAchievements();
        }
        #endregion
    }

    private void AddLog(LogType log, string achivementName, string message = "")
    {
    }
}
