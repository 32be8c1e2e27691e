/*
 * Builds a catalogue of every possible daily quest from the guns, maps, monsters and characters
 * data, keeps up to three active quests with one per type, and persists them in PlayerPrefs as a
 * binary-serialized string. Initialize must run first: it stores the characters data, builds the
 * catalogue, then loads or draws the active set and subscribes to each active quest's events. Game
 * code reports progress through UpdateActiveQuests and ResetOneGameQuests. Each count change saves
 * the state and is passed on through onQuestTrackingUpdated, and a completion drops that quest's
 * type from the active set, saves, and raises onQuestCompleted.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;


[System.Serializable]
public class DailyQuestsManager
{
    /// <summary>
    /// Set by the first instance constructed; later instances leave it pointing at the first.
    /// </summary>
    public static DailyQuestsManager singleton;
    private Characters cData;

    /// <summary>
    /// Keyed by quest type, then by quest ID (the per-map weapon quests by their position, as
    /// their ID is the gun's); a type's inner dictionary throws on a duplicate key.
    /// </summary>
    public Dictionary<DailyQuestType, Dictionary<int, DailyQuest>> allDailyQuests;
    /// <summary>
    /// Holds at most one quest per type, keyed by the quest's own ID; this is the dictionary that
    /// is saved and loaded.
    /// </summary>
    public Dictionary<DailyQuestType, Dictionary<int, DailyQuest>> activeDailyQuests;

    private int questsCompletedYesterday;
    private int freeSlots;
    private DateTime lastTimePlayed;

    /// <summary>
    /// Like the quest events, this is excluded from serialization so listeners are not written out
    /// with the manager.
    /// </summary>
    [field: NonSerialized]
    public event QuestTrackingUpdated onQuestTrackingUpdated;
    public delegate void QuestTrackingUpdated(int questID, int value);

    [field: NonSerialized]
    public event QuestCompleted onQuestCompleted;
    public delegate void QuestCompleted(DailyQuest quest);



    public enum DailyQuestType
    {
        xKillsWithWeapon,
        xKillsWithWeaponOnXMap,
        xKillsWithWeaponInOneGame,
        xKillsWithWeaponOnXMapInOneGame,
        killXMonsters,
        killXPlayers,
        PlayXMapXTimes,
        WinXMapXTimes
    }

    public DailyQuestsManager()
    {
        if (singleton == null)
        {
            singleton = this;
        }
    }

    public void Initialize(Characters charData)
    {
        cData = charData;
        // Order matters: SetupQuests draws from allDailyQuests, so the catalogue must be built
        // first.
        CreateAllQuests();
        SetupQuests();
    }

    private void CreateAllQuests()
    {
        this.allDailyQuests = new Dictionary<DailyQuestType, Dictionary<int, DailyQuest>>();

        // Every type gets an inner dictionary here except killXMonsters when the data has no
        // monsters. A type with no entry is never offered by GetRandomDailyQuests.
        foreach (DailyQuestType type in (DailyQuestType[])Enum.GetValues(typeof(DailyQuestType)))
        {
            switch (type)
            {
                case DailyQuestType.xKillsWithWeapon:
                    int weapKillNumber = 30;
                    int weapKillReward = 100;

                    if (!this.allDailyQuests.ContainsKey(DailyQuestType.xKillsWithWeapon))
                    {
                        this.allDailyQuests[DailyQuestType.xKillsWithWeapon] = (new Dictionary<int, DailyQuest>());
                    }

                    for (int i = 0; i < Helpers.DataCont.allGunsAvailable.Count; i++)
                    {
                        var d = new DailyQuest(Helpers.DataCont.allGunsAvailable[i].ID, "Get " + weapKillNumber + " kills with " + Helpers.DataCont.allGunsAvailable[i].Name, weapKillNumber, weapKillReward, DailyQuestType.xKillsWithWeapon, false);
                        this.allDailyQuests[DailyQuestType.xKillsWithWeapon].Add(d.ID, d);
                    }
                    break;
                case DailyQuestType.xKillsWithWeaponOnXMap:
                    int weaponOnMapKillNumber = 10;
                    int weaponOnMapKillReward = 200;
                    if (!this.allDailyQuests.ContainsKey(DailyQuestType.xKillsWithWeaponOnXMap))
                    {
                        this.allDailyQuests[DailyQuestType.xKillsWithWeaponOnXMap] = (new Dictionary<int, DailyQuest>());
                    }

                    // One quest per gun and map pair: with 4 guns and 3 maps this type gets 12
                    // quests, keyed 0 to 11.
                    for (int i = 0; i < Helpers.DataCont.allGunsAvailable.Count; i++)
                    {


                        for (int j = 0; j < Helpers.DataCont.allMapsForGame.MapsForGame.Count; j++)
                        {

                            // The quest ID is the gun ID, so the catalogue keys these quests by their
                            // position in it: one quest per gun and map.
                            var d = new DailyQuest(Helpers.DataCont.allGunsAvailable[i].ID, "Get " + weaponOnMapKillNumber + " kills with " + Helpers.DataCont.allGunsAvailable[i].Name + " on " + Helpers.DataCont.allMapsForGame.MapsForGame[j].Name + " map.", weaponOnMapKillNumber, weaponOnMapKillReward, DailyQuestType.xKillsWithWeaponOnXMap, true, Helpers.DataCont.allMapsForGame.MapsForGame[j].ID);
                            this.allDailyQuests[DailyQuestType.xKillsWithWeaponOnXMap].Add(this.allDailyQuests[DailyQuestType.xKillsWithWeaponOnXMap].Count, d);
                        }
                    }
                    break;
                case DailyQuestType.xKillsWithWeaponInOneGame:
                    int weapKillNumberInOneGame = 20;
                    int weapKillRewardInOnegame = 100;

                    if (!this.allDailyQuests.ContainsKey(DailyQuestType.xKillsWithWeaponInOneGame))
                    {
                        this.allDailyQuests[DailyQuestType.xKillsWithWeaponInOneGame] = new Dictionary<int, DailyQuest>();
                    }

                    for (int i = 0; i < Helpers.DataCont.allGunsAvailable.Count; i++)
                    {
                        var d = new DailyQuest(Helpers.DataCont.allGunsAvailable[i].ID, "Get " + weapKillNumberInOneGame + " kills with " + Helpers.DataCont.allGunsAvailable[i].Name + " in a single game.", weapKillNumberInOneGame, weapKillRewardInOnegame, DailyQuestType.xKillsWithWeaponInOneGame, false);
                        this.allDailyQuests[DailyQuestType.xKillsWithWeaponInOneGame].Add(d.ID, d);
                    }
                    break;
                case DailyQuestType.xKillsWithWeaponOnXMapInOneGame:
                    int weaponOnMapKillNumberInOneGame = 10;
                    int weaponOnMapKillRewardInOneGame = 200;
                    if (!this.allDailyQuests.ContainsKey(DailyQuestType.xKillsWithWeaponOnXMapInOneGame))
                    {
                        this.allDailyQuests[DailyQuestType.xKillsWithWeaponOnXMapInOneGame] = new Dictionary<int, DailyQuest>();
                    }

                    for (int i = 0; i < Helpers.DataCont.allGunsAvailable.Count; i++)
                    {


                        for (int j = 0; j < Helpers.DataCont.allMapsForGame.MapsForGame.Count; j++)
                        {

                            // As above, keyed by position; the map ID goes into uniqueID.
                            var d = new DailyQuest(Helpers.DataCont.allGunsAvailable[i].ID, "Get " + weaponOnMapKillNumberInOneGame + " kills with " + Helpers.DataCont.allGunsAvailable[i].Name + " on " + Helpers.DataCont.allMapsForGame.MapsForGame[j].Name + " map in a single game.", weaponOnMapKillNumberInOneGame, weaponOnMapKillRewardInOneGame, DailyQuestType.xKillsWithWeaponOnXMapInOneGame, true, Helpers.DataCont.allMapsForGame.MapsForGame[j].ID);
                            this.allDailyQuests[DailyQuestType.xKillsWithWeaponOnXMapInOneGame].Add(this.allDailyQuests[DailyQuestType.xKillsWithWeaponOnXMapInOneGame].Count, d);
                        }
                    }
                    break;
                case DailyQuestType.killXMonsters:
                    if(Helpers.DataCont.hasMonsters)
                    {
                        if (!this.allDailyQuests.ContainsKey(DailyQuestType.killXMonsters))
                        {
                            this.allDailyQuests[DailyQuestType.killXMonsters] = new Dictionary<int, DailyQuest>();
                        }

                        int monstKillValue = 10;
                        int monstKillReward = 20;
                        // Monster and player quests use cData, the characters asset Initialize
                        // was given.
                        for (int i = 0; i < cData.allMonstersAvailable.Count; i++)
                        {

                            var d = new DailyQuest(cData.allMonstersAvailable[i].ID, "Kill " + cData.allMonstersAvailable[i].Name + " " + monstKillValue + " times.", monstKillValue, monstKillReward, DailyQuestType.killXMonsters, false);
                            this.allDailyQuests[DailyQuestType.killXMonsters].Add(d.ID, d);
                        }
                    }
                    break;
                case DailyQuestType.killXPlayers:
                    int plKillValue = 10;
                    int plKillReward = 20;
                    if (!this.allDailyQuests.ContainsKey(DailyQuestType.killXPlayers))
                    {
                        this.allDailyQuests[DailyQuestType.killXPlayers] = new Dictionary<int, DailyQuest>();
                    }
                    for (int i = 0; i < cData.allCharactersAvailable.Count; i++)
                    {

                        var d = new DailyQuest(cData.allCharactersAvailable[i].ID, "Kill " + cData.allCharactersAvailable[i].Name + " " + plKillValue + " times.", plKillValue, plKillReward, DailyQuestType.killXPlayers, false);
                        this.allDailyQuests[DailyQuestType.killXPlayers].Add(d.ID, d);
                    }

                    break;
                case DailyQuestType.PlayXMapXTimes:
                    int mapPlayValue = 5;
                    int mapPlayReward = 50;
                    if (!this.allDailyQuests.ContainsKey(DailyQuestType.PlayXMapXTimes))
                    {
                        this.allDailyQuests[DailyQuestType.PlayXMapXTimes] = new Dictionary<int, DailyQuest>();
                    }

                    for (int i = 0; i < Helpers.DataCont.allMapsForGame.MapsForGame.Count; i++)
                    {

                        var d = new DailyQuest(Helpers.DataCont.allMapsForGame.MapsForGame[i].ID, "Play " + Helpers.DataCont.allMapsForGame.MapsForGame[i].Name + " " + mapPlayValue + " times.", mapPlayValue, mapPlayReward, DailyQuestType.PlayXMapXTimes, false);
                        this.allDailyQuests[DailyQuestType.PlayXMapXTimes].Add(d.ID, d);
                    }
                    break;
                case DailyQuestType.WinXMapXTimes:
                    int mapWinValue = 3;
                    int mapWinReward = 50;

                    if (!this.allDailyQuests.ContainsKey(DailyQuestType.WinXMapXTimes))
                    {
                        this.allDailyQuests[DailyQuestType.WinXMapXTimes] = new Dictionary<int, DailyQuest>();
                    }

                    for (int i = 0; i < Helpers.DataCont.allMapsForGame.MapsForGame.Count; i++)
                    {

                        var d = new DailyQuest(Helpers.DataCont.allMapsForGame.MapsForGame[i].ID, "Win " + Helpers.DataCont.allMapsForGame.MapsForGame[i].Name + " " + mapWinValue + " times.", mapWinValue, mapWinReward, DailyQuestType.WinXMapXTimes, false);
                        this.allDailyQuests[DailyQuestType.WinXMapXTimes].Add(d.ID, d);
                    }
                    break;
            }
        }
        
    }

    /// <summary>
    /// Only the active set is serialized; the catalogue is rebuilt from data on every Initialize.
    /// </summary>
    public void SaveQuestsState()
    {
        ////save active quests
        string tempQuestStringValue = Helpers.SerializeBinaryDataToString<Dictionary<DailyQuestType, Dictionary<int, DailyQuest>>>(activeDailyQuests);
        PlayerPrefs.SetString("DailyQuests", tempQuestStringValue);
    }

    private void SetupQuests()
    {
        // With no saved key the active set starts empty, so all three quests are drawn below.
        if (PlayerPrefs.HasKey("DailyQuests"))
        {
            string tempStringValue = PlayerPrefs.GetString("DailyQuests");

            this.activeDailyQuests = Helpers.DeserializeBinaryDataFromString<Dictionary<DailyQuestType, Dictionary<int, DailyQuest>>>(tempStringValue);
        }
        else
        {
            activeDailyQuests = new Dictionary<DailyQuestType, Dictionary<int, DailyQuest>>();
        }

        // Each active type holds one quest, so the number of types is the number of quests; a save
        // with one remaining type draws two more. A completed quest's type is removed, and its
        // slot is only refilled here on the next Initialize. With three or more saved types the
        // loop does not run.
        int needQuests = 3 - activeDailyQuests.Count;
        for (int i = 0; i < needQuests; i++)
        {
            var tempDailyQuest = GetRandomDailyQuests();
            if (tempDailyQuest != null)
            {
                // A new inner dictionary is safe here because GetRandomDailyQuests only returns
                // types that are not yet active, so no existing quest is replaced.
                this.activeDailyQuests[tempDailyQuest.GetMyType()] = new Dictionary<int, DailyQuest>();
                this.activeDailyQuests[tempDailyQuest.GetMyType()].Add(tempDailyQuest.ID, tempDailyQuest);
            }
            else
            {
                Debug.LogError("You cant add null quest to active quests");
            }
        }

        // Loaded quests come back without subscribers because their event fields are not
        // serialized, so every active quest, saved or new, is subscribed here.
        foreach (Dictionary<int, DailyQuest> d in this.activeDailyQuests.Values)
        {
            foreach(DailyQuest quest in d.Values)
            {
                quest.onTrackingValueChanged += OnQuestTrackingUpdated;
                quest.onQuestCompleted += QuestIsCompleted;
            }
        }
    }

    private DailyQuest GetRandomDailyQuests()
    {
        if (this.activeDailyQuests != null)
        {
            // Draws in two steps: first a uniform pick among types that have a catalogue entry but
            // no active quest, then a uniform quest within that type. A type with few quests is
            // therefore as likely to be drawn as one with many.
            List<DailyQuestType> closedQuestsType = new List<DailyQuestType>();

            List<DailyQuestType> openQuestsType = new List<DailyQuestType>();

            foreach (KeyValuePair<DailyQuestType, Dictionary<int, DailyQuest>> kvp in this.activeDailyQuests)
            {
                closedQuestsType.Add(kvp.Key);
            }

            foreach (KeyValuePair<DailyQuestType, Dictionary<int, DailyQuest>> kvp in this.allDailyQuests)
            {
                if (!closedQuestsType.Contains(kvp.Key))
                {
                    openQuestsType.Add(kvp.Key);
                }
            }

            // The int overload of Range excludes its upper bound, so Range(0, 5) yields 0 to 4.
            int randTypeIndex = UnityEngine.Random.Range(0, openQuestsType.Count);
            List<DailyQuest> quests = new List<DailyQuest>();

            // The returned quest is the catalogue's own object, so until state is reloaded from
            // PlayerPrefs the catalogue entry shares its count and completed flag.
            foreach(KeyValuePair<int, DailyQuest> kvp in this.allDailyQuests[openQuestsType[randTypeIndex]])
            {
                quests.Add(kvp.Value);
            }

            int randedQuest = UnityEngine.Random.Range(0, quests.Count);
            return quests[randedQuest];
        }
        else
        {
            Debug.LogError("Tracked daily quests cant be null, but can be count = 0");
            return null;
        }
    }

    /// <summary>
    /// Advances the active quests that an achievement's progress matches: a kill with a gun (the
    /// per-map kinds on the map being played), a player or a monster killed by its character ID, a
    /// map played or won. Completing a quest removes its type, so the quests are walked on copies.
    /// </summary>
    public void UpdateActiveQuests(Achivements.AchievementType type, int id, int value)
    {
        foreach (Dictionary<int, DailyQuest> d in new List<Dictionary<int, DailyQuest>>(this.activeDailyQuests.Values))
        {
            foreach (DailyQuest quest in new List<DailyQuest>(d.Values))
            {
                // id is matched against quest.ID, which is a gun ID for weapon quests, a map ID
                // for map quests and a character or monster ID for kill quests. IsAdvancedBy
                // decides which of these the achievement type refers to.
                if (quest.ID == id && IsAdvancedBy(quest, type))
                    quest.UpdateTrackingValue(value);
            }
        }
    }

    /// <summary>
    /// Decides whether an achievement type counts toward a quest's type; any type not listed falls
    /// through to false.
    /// </summary>
    private bool IsAdvancedBy(DailyQuest quest, Achivements.AchievementType type)
    {
        switch (quest.GetMyType())
        {
            case DailyQuestType.xKillsWithWeapon:
            case DailyQuestType.xKillsWithWeaponInOneGame:
                return type == Achivements.AchievementType.WeaponKill;
            case DailyQuestType.xKillsWithWeaponOnXMap:
            // With build index 2 loaded, only quests whose uniqueID is the second map's ID
            // advance.
            case DailyQuestType.xKillsWithWeaponOnXMapInOneGame:
                // Map scenes follow the maps' order from build index 1, as GameManager's map achievements read them.
                return type == Achivements.AchievementType.WeaponKill
                    && quest.uniqueID == Helpers.DataCont.allMapsForGame.MapsForGame[Application.loadedLevel - 1].ID;
            case DailyQuestType.killXMonsters:
                return type == Achivements.AchievementType.KillsMonsters;
            case DailyQuestType.killXPlayers:
                return type == Achivements.AchievementType.KillsPlayers;
            case DailyQuestType.PlayXMapXTimes:
                return type == Achivements.AchievementType.MapPlay;
            case DailyQuestType.WinXMapXTimes:
                return type == Achivements.AchievementType.MapWin;
        }
        return false;
    }

    /// <summary>
    /// Called where a game's play ends: the quests of one game count the next game from zero.
    /// </summary>
    public void ResetOneGameQuests()
    {
        // Only the two single-game types are reset. Completed flags are left as they are, and the
        // cleared counts are saved at once.
        foreach (DailyQuestType type in new[] { DailyQuestType.xKillsWithWeaponInOneGame, DailyQuestType.xKillsWithWeaponOnXMapInOneGame })
        {
            if (this.activeDailyQuests.ContainsKey(type))
            {
                foreach (DailyQuest quest in this.activeDailyQuests[type].Values)
                    quest.ResetTrackingValue();
            }
        }
        SaveQuestsState();
    }

    /// <summary>
    /// Every count change reaches here, so the whole active set is written to PlayerPrefs after
    /// each increment, not only at the end of a game.
    /// </summary>
    private void OnQuestTrackingUpdated(int questID, int questValue)
    {
        if(onQuestTrackingUpdated != null)
        {
            onQuestTrackingUpdated.Invoke(questID, questValue);
        }

        SaveQuestsState();
    }

    private void OnQuestCompleted(DailyQuest quest)
    {
        if(onQuestCompleted != null)
        {
            onQuestCompleted.Invoke(quest);
        }
    }

    private void QuestIsCompleted(DailyQuestType type, int questID)
    {
        // The completed quest is the active one of its type (the catalogue keys per-map quests
        // by position, not by ID).
        DailyQuest quest = activeDailyQuests[type][questID];

        // The quest is fetched before its type is removed so it can still be handed to listeners
        // afterwards. This removal runs inside UpdateActiveQuests' loop, which is why that loop
        // walks copies.
        if (this.activeDailyQuests != null)
        {
            if (this.activeDailyQuests.ContainsKey(type))
            {
                this.activeDailyQuests.Remove(type);
            }
        }

        // Saved before listeners run, so the stored state already lacks the completed quest when
        // onQuestCompleted fires.
        SaveQuestsState();
        OnQuestCompleted(quest);
    }
}
