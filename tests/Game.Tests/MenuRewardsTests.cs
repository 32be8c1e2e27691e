// The menu's rewards: silver and gold chests, achievements and the rank, daily quests, the daily login reward and
// the leaderboard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test gets the setup of MenuTest: its own server for the server time and the top list, a
    /// fresh copy of the data container, and the Exceptions and Logs lists filled from the engine's
    /// log.
    /// </summary>
    public class MenuRewardsTests : MenuTest
    {
        /// <summary>
        /// Paths under this prefix go through Obj. Obj finds only the root with GameObject.Find and
        /// the rest with Transform.Find, so hidden children such as pnlChestPrize are found too.
        /// </summary>
        const string Chest = "DF2Canvas/pnlMainMenu/pnlChest/";
        /// <summary>
        /// This is a property, so each use looks the chest up again in the scene loaded at that
        /// moment, also after LoadScene or Restart.
        /// </summary>
        static ChestItem Silver { get { return At<ChestItem>(Chest + "btnLeftChest"); } }

        [Fact]
        public void SilverChestLocksOnServerTimeOpensEarlyForCoinsAndGivesItsPrizes()
        {
            LoadScene(0);
            Engine.Run(1);
            // The balance before paying, so the early-open price can be checked as a difference.
            int coins = Crystals;

            // The first tap starts the lock. Engine.Run lets the server-time request finish, and
            // the chest saves its unlock time under "SilverChestTime".
            Silver.btnClicked();
            Engine.Run(1);
            // The hours left must lie between the delay less 0.1 and the full delay. The margin
            // covers the time that passed between saving and reading: with a 4-hour delay, 3.99
            // passes and 4.2 fails.
            double hours = (DateTime.Parse(PlayerPrefs.GetString("SilverChestTime")) - DateTime.Now).TotalHours;
            Assert.InRange(hours, Constants.CHEST_SILVER_DELAY - 0.1, Constants.CHEST_SILVER_DELAY);

            // A tap on the locked chest offers early opening. Yes charges
            // SILVER_CHEST_COST_BEFORE_TIME and deletes the saved time, so the chest counts as
            // unlocked.
            Silver.btnClicked();
            At<Button>("DF2Canvas/pnlMainMenu/pnlOpenChestBeforeTimer/btnYesOpenBeforeTime").onClick.Invoke();
            Assert.Equal(coins - Constants.SILVER_CHEST_COST_BEFORE_TIME, Crystals);
            Assert.False(PlayerPrefs.HasKey("SilverChestTime"));

            // A tap on the unlocked chest shows the prize panel with a titled gun card. After two
            // NextPrize calls the panel is hidden.
            Silver.btnClicked();
            Assert.True(Obj(Chest + "pnlChestPrize").activeSelf);
            Assert.NotEqual("", Text(Chest + "pnlChestPrize/GunCard/lblTitle"));
            Menu.NextPrize();
            Menu.NextPrize();
            Assert.False(Obj(Chest + "pnlChestPrize").activeSelf);
            // Exceptions raised in coroutines or Invoke only reach the log, so they fail the test
            // here.
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ChestTappedTwiceBeforeTheServerTimeReadsItsSavedUnlockBack()
        {
            // The culture is pinned so that the dates saved and read back, and the seconds parsed
            // from the reminder below, share one format. Finally restores the culture for later
            // tests.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                LoadScene(0);
                Engine.Run(1);
                Run("click DF2Canvas/pnlMasterNotificationsPopup/btnClose"); // the start's promo popup covers the chests
                // Both taps come before Engine.Run, so the second reaches the chest before the
                // server time has arrived and has to use the unlock the first tap saved.
                Silver.btnClicked();
                Silver.btnClicked();
                Engine.Run(1);
                Assert.Empty(Exceptions);
                // The countdown is shown as hours, minutes and seconds. The hours 03 or 04 accept
                // a value just under or at a full delay.
                Assert.Matches(@"^0[34]h:\d\dm:\d\ds$", Text(Chest + "btnLeftChest/Text"));

                for (int start = 0; start < 2; start++)                  // the app paused, in this run and after a restart
                {
                    if (start == 1)
                    {
                        Restart();
                        // The handler is added again so that the log lines of the new run reach
                        // Logs. LoadScene then builds a menu that must take the unlock from the
                        // prefs.
                        Application.logMessageReceived += (text, stack, type) => Logs.Add(text);
                        LoadScene(0);
                        Engine.Run(1);
                        Run("click DF2Canvas/pnlMasterNotificationsPopup/btnClose");
                    }
                    // Cleared so that only the lines of the pause below are counted.
                    Logs.Clear();
                    foreach (ChestItem chest in UnityEngine.Object.FindObjectsOfType<ChestItem>()) chest.SendMessage("OnApplicationPause", null);
                    string reminder = Assert.Single(Logs, l => l.StartsWith("LocalNotification")); // for the locked chest only, when it unlocks
                    Assert.Contains("\"Silver Chest!\"", reminder);
                    // The first word after " in " is the delay in seconds. For example, "in 14390"
                    // gives 14390 / 3600 ≈ 3.997 hours, which must fall in the same range as the
                    // saved unlock.
                    Assert.InRange(double.Parse(reminder.Split(" in ")[1].Split(' ')[0]) / 3600, Constants.CHEST_SILVER_DELAY - 0.1, Constants.CHEST_SILVER_DELAY);
                }
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }
    
        [Fact]
        public void UpgradeAchievementShowsItsBannerAndItsRowAndRaisesTheRank()
        {
            LoadScene(0);
            // A fresh profile starts at the first rank.
            Assert.Equal(Constants.TO_PRIVATE_STRING, Text("DF2Canvas/pnlProfile/pnlRank/lblCurrentRank"));

            // Activating gun level 1 in the shop completes the achievement, and its name appears
            // on the banner slider.
            Find<Shop>().ActivatedGun(1);
            Assert.Equal("Knife master", Text("DF2Canvas/pnlDisplayAchievements/sldAchievement/Fill Area/Fill/pnlAchievementSldDisplay/txtName"));
            Menu.AchivementsFromMain();
            Assert.Contains(Obj("DF2Canvas/pnlAchievements/pnlAchievementsChild/scrlPnlAchievementsContainer/scrlPnlAchievements")
                .GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Knife master");

            Achivements.singleton = null; // a restart: the achievements are read back from what was saved
            LoadScene(0);
            // Once the saved achievement is read back, the rank label moves on to the second rank.
            Assert.Equal(Constants.TO_PRIVATE2_STRING, Text("DF2Canvas/pnlProfile/pnlRank/lblCurrentRank"));
            Assert.Empty(Exceptions);
        }

        /// <summary>A survival game on the first map, started from the menu, where a first tap on fire takes the first gun.</summary>
        static void StartSurvival()
        {
            LoadScene(0);
            // The survival panel opens from the main menu and the first map's game starts. The
            // wait lets the match scene load.
            Run("call DfManager.SurvivalFromMainMenu");
            Run("call DfManager.StartSurvival");
            Run("wait 3");
            // A press and release of fire.
            Run("call GameManager.Shoot");
            Run("call GameManager.StopShoot");
        }

        [Fact]
        public void DailyQuestsAdvanceInPlayPayTheirRewardAndThoseOfOneGameCountEachGameFromZero()
        {
            // With a name set, starting a mode does not stop at the name prompt.
            PlayerPrefs.SetString("playerName", "Ana");
            LoadScene(0);
            var all = DailyQuestsManager.singleton.allDailyQuests;
            var drawn = new Dictionary<DailyQuestsManager.DailyQuestType, Dictionary<int, DailyQuest>>();
            // Two quests are chosen: the first play-a-map quest, and the one-game kills quest of
            // the first gun in allGuns, looked up by that gun's ID. Each is stored under its type
            // as a one-entry dictionary keyed by quest ID, the layout kept under "DailyQuests".
            foreach (DailyQuest q in new[] { all[DailyQuestsManager.DailyQuestType.PlayXMapXTimes][0], all[DailyQuestsManager.DailyQuestType.xKillsWithWeaponInOneGame][Helpers.DataCont.allGuns[0].ID] })
                drawn[q.GetMyType()] = new Dictionary<int, DailyQuest> { { q.ID, q } };
            Helpers.SerializeBinaryDataToPrefs(drawn, "DailyQuests"); // the quests an earlier start drew and saved
            DailyQuestsManager.singleton = null; // a restart
            StartSurvival();
            // This is the live dictionary. A completed quest's type is removed from it, so later
            // checks see the completion.
            var active = DailyQuestsManager.singleton.activeDailyQuests;
            int coins = Crystals;

            // Five ends of map 1 finish the play quest, which pays 50.
            for (int i = 0; i < 5; i++) Run("call GameManager.MapAchivementsPlayed 1"); // the first map's round ends
            Assert.DoesNotContain(DailyQuestsManager.DailyQuestType.PlayXMapXTimes, active.Keys);
            Assert.Equal(coins + 50, Crystals);

            // Nineteen kills do not finish the kills quest. A new game then takes 19 more without
            // finishing it, so the count restarted at zero; carried over, the total would be 38.
            // The twentieth kill pays 100, for 150 in all.
            for (int i = 0; i < 19; i++) Run("call GameManager.IncreaseWeaponKills"); // a kill with the gun in hand
            Run("call GameManager.BackToMainMenu");
            StartSurvival();
            for (int i = 0; i < 19; i++) Run("call GameManager.IncreaseWeaponKills");
            Assert.Contains(DailyQuestsManager.DailyQuestType.xKillsWithWeaponInOneGame, active.Keys);
            Run("call GameManager.IncreaseWeaponKills");
            Assert.Equal(coins + 150, Crystals);
        }

        [Fact]
        public void QuestProgressIsReadBackOnTheNextStart()
        {
            LoadScene(0);
            DailyQuest quest = DailyQuestsManager.singleton.activeDailyQuests.Values.First().Values.Single();
            // Moves the first active quest on by one.
            quest.UpdateTrackingValue(1);

            // A second manager, set up from the same character data, acts as the next start. Both
            // sides are compared as sorted "type:id" strings, each type holding one quest, so
            // dictionary order does not matter.
            var next = new DailyQuestsManager();
            next.Initialize((Characters)Resources.Load("charactersData"));
            Assert.Equal(
                DailyQuestsManager.singleton.activeDailyQuests.Select(q => q.Key + ":" + q.Value.Keys.Single()).OrderBy(k => k),
                next.activeDailyQuests.Select(q => q.Key + ":" + q.Value.Keys.Single()).OrderBy(k => k));
        }

        [Fact]
        public void DailyRewardIsOfferedOnTheNextDayAndClaimed()
        {
            // The first play is yesterday and one day has been played, so this start falls on a
            // new day.
            PlayerPrefs.SetString("firstTimePlaying", DateTime.Now.AddDays(-1).ToString());
            PlayerPrefs.SetInt("daysPlayed", 1);
            LoadScene(0);
            Engine.Run(1);
            Assert.True(Obj("DF2Canvas/pnlMainMenu/pnlReward").activeSelf);
            // The streak counts only days of one year: on 1 January yesterday starts it again.
            bool sameYear = DateTime.Now.DayOfYear > 1;
            // Index 2 pays 20 coins and index 0 pays 12, as the claim below checks.
            Assert.Equal(sameYear ? 2 : 0, Menu.RewardsSelectedIndex);
            int coins = Crystals;

            Menu.ClaimYourPrize();
            Assert.Equal(coins + (sameYear ? 20 : 12), Crystals);
            Assert.False(Obj("DF2Canvas/pnlMainMenu/pnlReward").activeSelf);
        }

        [Fact]
        public void DailyRewardIsNotOfferedTwiceOnOneDay()
        {
            // The first play is today, so no reward panel appears.
            PlayerPrefs.SetString("firstTimePlaying", DateTime.Now.ToString());
            LoadScene(0);
            Engine.Run(1);
            Assert.False(Obj("DF2Canvas/pnlMainMenu/pnlReward").activeSelf);
        }

        [Fact]
        public void LeaderboardListsTheTopScoresAndMarksThePlayersOwn()
        {
            // Both scores reach the server before the menu loads. The prefs below make the player
            // the second one.
            PostScore("Ann", "ann@mail.com", 90);
            PostScore("Me", "me@mail.com", 40);
            PlayerPrefs.SetString("playerName", "Me");
            PlayerPrefs.SetString("PlayerEmail", "me@mail.com");
            LoadScene(0);

            Menu.LeaderboardFormMain();
            Engine.Run(1);
            // Rows are the labels that hold " - " (rank and name). Each has a child "score" label,
            // and only the player's own row is yellow.
            var rows = Obj("DF2Canvas/pnlLeaderboard/scrlPnlLeaderboardContainer/scrlPnlLeaderboardContainer/scrlPnlLeaderboard")
                .GetComponentsInChildren<TMPro.TextMeshProUGUI>().Where(t => t.text.Contains(" - ")).ToList();
            Assert.Equal(new[] { "1 - Ann", "2 - Me" }, rows.Select(r => r.text));
            Assert.Equal("90", rows[0].transform.Find("score").GetComponent<TMPro.TextMeshProUGUI>().text);
            Assert.Equal(Color.yellow, rows[1].color);
            Assert.NotEqual(Color.yellow, rows[0].color);
        }

        /// <summary>A score as a finished match sends it (GameManager.SendScore).</summary>
        void PostScore(string nick, string email, int score)
        {
            // The UDID is the nick, so the two posts count as different players. The JSON goes as
            // the escaped query value "ht", and Wait blocks until the server has answered.
            string json = "{\"nickname\":\"" + nick + "\",\"email\":\"" + email + "\",\"score\":" + score + ",\"appid\":0,\"UDID\":\"" + nick + "\"}";
            using (var http = new System.Net.Http.HttpClient())
                http.GetStringAsync(Server.BaseUrl + "/Service/UserService/SetScore?ht=" + Uri.EscapeDataString(json)).Wait();
        }
    }
}
