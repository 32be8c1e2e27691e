// The campaign: a level picked on the level screen is played on its map, its objectives run, and it ends
// unlocking the next level or failing; the mini-games opened from a quest item.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class CampaignTests : GameTest
    {
        const string QuestLog = "DF2Canvas_Game/pnlHud/pnlQuestLog";

        public CampaignTests()
        {
            // The data asset is shared for the whole run, as in the game: each test starts from the asset again.
            if (Helpers.DataCont != null) Object.DestroyImmediate(Helpers.DataCont);
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
            Constants.PAUSED = false;
            PlayerPrefs.SetString("playerName", "Tester");
        }

        static List<Node> Nodes => Helpers.DataCont.allCampaigne;

        /// <summary>The player opens the campaign, shows level button N and starts it; the map scene is loaded.</summary>
        static void PlayLevelFromLevelScreen(int button)
        {
            LoadScene(0);
            Find<DfManager>().OpenCampaignPanel();
            Engine.Step();
            Run("call BtnLevelCampaign.ShowLevel@DF2Canvas/pnlCampaign/ImageCampaign/pnlLevels/btnLVL" + button);
            Run("call LevelCampaignControlGUI.StartLevel");
            Engine.Step();
        }

        static void WalkTo(Vector3 position)
        {
            Helpers.GetShooter().transform.position = position;
            Engine.Run(0.5f);
        }

        /// <summary>The level's wave bot falls (a fight the player cannot have yet: the first level gives no gun).</summary>
        static void WaveBotDies()
        {
            HealthAndDamage bot = Object.FindObjectsOfType<CharConnector>().First(c => c.isAI && !c.name.StartsWith("telohranitelj")).hDamage;
            bot.myAttacker = Helpers.GetShooter().name;
            bot.JustHitedSinglePlayer(1000, 0);
        }

        static CampaignCollectable Item(string name) => Object.FindObjectsOfType<CampaignCollectable>().First(c => c.name == name);

        [Fact]
        public void FirstLevelIsPlayedToItsEndAndUnlocksTheSecond()
        {
            PlayLevelFromLevelScreen(1);
            Assert.Equal(1, Engine.LoadedScene);
            Assert.Single(Engine.Components(typeof(CampaignManager), true));
            Engine.Run(1);
            GameObject jump = GameObject.Find("DF2Canvas_Game/pnlHud/btnJump");
            Assert.False(jump.activeSelf);                                   // a guiChange item turned the jump button off

            WaveBotDies();
            Item("telohranitelj").GetComponent<HealthAndDamage>().Health = 0;  // both bodyguards die
            Item("telohranitelj 2").GetComponent<HealthAndDamage>().Health = 0;
            WalkTo(new Vector3(12.28f, 0.78f, -24.44f));                   // the knife
            Assert.Equal(StateOFCampain.Finished, Nodes[0].AllQuests[2].State);
            Engine.Run(12);
            WalkTo(new Vector3(-33, 0.78f, -40.5f));                        // the sandwich
            for (int page = 0; page < 3; page++) Host.Commands.Click(QuestLog + "/pnlReport/btnNextPage");
            Engine.Run(30);
            Assert.True(jump.activeSelf);
            Assert.True(Nodes[0].AllQuests.Where(q => q.ID != 0).All(q => q.State == StateOFCampain.Finished));

            Engine.Run(210);                                                  // the survive-time objective ends the level
            Assert.Equal(0, Engine.LoadedScene);
            Assert.True(Nodes[1].Unlocked);
            Assert.Equal(1, Helpers.DataCont.nodeIDCurrent);
        }

        [Fact]
        public void LevelFailsWhenTheBodyguardsAreNotKilledInTime()
        {
            PlayLevelFromLevelScreen(1);
            WaveBotDies();
            Engine.Run(59);
            Assert.Equal(1, Engine.LoadedScene);
            Engine.Run(5);
            Assert.Equal(0, Engine.LoadedScene);
            Assert.False(Nodes[1].Unlocked);
        }

        [Fact]
        public void SecondButtonPlaysTheSecondNodeOnItsMapAndUnlocksTheThird()
        {
            Nodes[1].Unlocked = true;
            PlayLevelFromLevelScreen(2);
            Assert.Equal(2, Engine.LoadedScene);
            Assert.Equal(1, Helpers.DataCont.nodeIDCurrent);
            Engine.Run(1);
            Assert.Equal(StateOFCampain.InProgress, Nodes[1].AllQuests[1].State);   // kill 10 in time
            for (int kill = 0; kill < 10; kill++) Find<GameManager>().SomethingDied(kill, true);
            Engine.Run(35);                                                         // then a half-minute wait
            Assert.Equal(0, Engine.LoadedScene);
            Assert.True(Nodes[2].Unlocked);
            Assert.Equal(2, Helpers.DataCont.nodeIDCurrent);
        }

        [Fact]
        public void ThirdLevelCountsOnlyThePlayersKillsWithTheRifleAndTheSniper()
        {
            Nodes[2].Unlocked = true;
            PlayLevelFromLevelScreen(3);
            Assert.Equal(3, Engine.LoadedScene);
            GameManager gm = Find<GameManager>();
            int botKills = 0;
            gm.OnSomethingDied += (id, byPlayer) => { if (!byPlayer) botKills++; };
            Run("call GameManager.WeaponsFromHud");
            Run("call GameManager.SelectUnlockWeapon 105");                  // the AK47, held while the bots fight
            Run("wait 30");
            Assert.True(botKills > 0);
            Assert.Equal(StateOFCampain.InProgress, Nodes[2].AllQuests[0].State);   // their kills are not the player's

            Run("call GameManager.SelectUnlockWeapon 105");
            for (int kill = 0; kill < 10; kill++) gm.SomethingDied(0, true);  // ten of the player's kills with it
            Run("wait 1");
            Assert.Equal(StateOFCampain.Finished, Nodes[2].AllQuests[0].State);
            Assert.Equal(StateOFCampain.InProgress, Nodes[2].AllQuests[1].State);
            Run("call GameManager.SelectUnlockWeapon 81");                   // the sniper
            for (int kill = 0; kill < 10; kill++) gm.SomethingDied(0, true);
            Run("wait 1");
            Assert.Equal(StateOFCampain.Finished, Nodes[2].AllQuests[1].State);
            Run("wait 4");
            Assert.Equal(0, Engine.LoadedScene);                             // won: back to the menu
        }

        /// <summary>The first level holds only one objective with this quest item, shown as soon as the level starts.</summary>
        static void PlayLevelWithQuestItem(Collectable item)
        {
            Nodes[0].AllQuests = new List<CampaignObjectives>
            {
                new CampaignObjectives { ID = 0, Mandatory = true, AllGiftItems = new List<Collectable> { item } },
            };
            PlayLevelFromLevelScreen(1);
            Engine.Run(1);
        }

        /// <summary>A finger's drag on a dial: pressed at the screen's middle, moved sideways until the dial stands at the
        /// angle (a pixel turns it half a degree; the player watches it turn), then lifted. `press` and `lift` are the
        /// dial's handlers, as the event system calls them.</summary>
        static void Drag(Transform dial, float toDegrees, string press, string lift)
        {
            float turn = ((dial.eulerAngles.z - toDegrees) % 360 + 540) % 360 - 180;
            float x = 640 + 2 * turn;
            string to = x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",360";
            Run("call " + press + " 640,360");
            Run("call UnityEngine.StandIn.Touchscreen.MoveTo " + to);
            Run("call " + lift + " " + to);
        }

        [Fact]
        public void SafeOpenedByAQuestItemIsSolvedDialByDial()
        {
            var safe = new Collectable { Name = "safe", MyCondition = CollectableCondition.Talk, QuestType = QuestLogType.safe, Info = "Open the safe;Campaign/Safe/base;Campaign/Safe/dial1|Campaign/Safe/dial2" };
            PlayLevelWithQuestItem(safe);
            SafeController controller = Find<SafeController>();
            GameObject close = GameObject.Find(QuestLog + "/btnClose");
            Transform dial0 = controller.transform.Find("0"), dial1 = controller.transform.Find("1");
            Assert.True(Constants.PAUSED);
            Assert.False(close.activeSelf);

            Drag(dial0, 90, "SafeController.OnBeginDrag", "SafeController.OnEndDrag");   // not yet at the base's angle
            Assert.False(dial1.GetComponent<CanvasGroup>().interactable);
            Drag(dial0, 0, "SafeController.OnBeginDrag", "SafeController.OnEndDrag");
            Assert.True(dial1.GetComponent<CanvasGroup>().interactable);    // the next dial unlocks
            Drag(dial1, 0, "SafeController.OnBeginDrag", "SafeController.OnEndDrag");

            Assert.True(close.activeSelf);
            Assert.Equal(StateOFCampain.Finished, safe.State);
            Assert.False(Constants.PAUSED);
            Assert.True(Nodes[1].Unlocked);
        }

        [Fact]
        public void MultiSafeOpensWhenEveryRingIsTurnedHome()
        {
            var multiSafe = new Collectable { Name = "pizza safe", MyCondition = CollectableCondition.Talk, QuestType = QuestLogType.multiSafe, Info = "Turn the rings" };
            PlayLevelWithQuestItem(multiSafe);
            const string rings = QuestLog + "/pnlMultiSafe/pnlRings/";
            Transform ring0 = GameObject.Find(rings + "ring0").transform, ring1 = GameObject.Find(rings + "ring1").transform;
            GameObject close = GameObject.Find(QuestLog + "/btnClose");
            Assert.False(close.activeSelf);

            Drag(ring0, 0, "SafePartHelper.OnDrag@" + rings + "ring0", "SafePartHelper.OnEndDrag@" + rings + "ring0");
            Drag(ring1, 30, "SafePartHelper.OnDrag@" + rings + "ring1", "SafePartHelper.OnEndDrag@" + rings + "ring1");
            Assert.False(close.activeSelf);
            Drag(ring1, 2, "SafePartHelper.OnDrag@" + rings + "ring1", "SafePartHelper.OnEndDrag@" + rings + "ring1"); // within the two-step window

            Assert.True(close.activeSelf);
            Assert.Equal(StateOFCampain.Finished, multiSafe.State);
            Assert.False(ring0.gameObject.activeSelf);
            Engine.Run(2.5f);
            Assert.True(GameObject.Find(QuestLog + "/pnlMultiSafe/ringCircleSlider").GetComponent<UnityEngine.UI.Slider>().value > 0.9f);
        }

        /// <summary>Waits until the dots game shows a dot (the error dot or another) and it can be tapped.</summary>
        static DotsHelper ShownDot(bool error)
        {
            for (int step = 0; step < 600; step++)
            {
                Engine.Step();
                DotsHelper dot = Object.FindObjectsOfType<DotsHelper>().FirstOrDefault(d => (d.name == "imgError") == error);
                if (dot != null) { Engine.Step(); return dot; }
            }
            throw new Xunit.Sdk.XunitException("no dot shown");
        }

        [Fact]
        public void DotsGameCountsHitsAndEndsAfterThreeMisses()
        {
            var dots = new Collectable { Name = "dots", MyCondition = CollectableCondition.Talk, QuestType = QuestLogType.handGame, Info = "Hit the dots" };
            PlayLevelWithQuestItem(dots);
            const string game = QuestLog + "/pnlHandGame/";
            var counter = GameObject.Find(game + "lblCounter").GetComponent<TMPro.TextMeshProUGUI>();
            var hp = GameObject.Find(game + "HPSlider").GetComponent<UnityEngine.UI.Slider>();
            var time = GameObject.Find(game + "TimeSlider").GetComponent<UnityEngine.UI.Slider>();
            Host.Commands.Click(game + "pnlDots/" + ShownDot(false).name);
            Assert.Equal("9", counter.text);
            Assert.True(Find<DotsController>().knifeGO.gameObject.activeSelf);
            ShownDot(true);
            for (int miss = 0; miss < 3; miss++) Host.Commands.Click(game + "pnlDots/imgError");
            Assert.Equal(0, hp.value);
            float left = time.value;
            Engine.Run(1);
            Assert.Equal(left, time.value);                                   // the game is over: the clock stopped
        }
    }
}
