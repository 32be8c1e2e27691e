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
        const string GameOver = "DF2Canvas_Game/pnlGameOver";
        const string Weapons = "DF2Canvas_Game/pnlHud/pnlWeapons/spnlWeaponsContainer/spnlWeapons";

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

        /// <summary>The level's wave bot falls (a fight the player cannot have yet: the first level gives no gun).</summary>
        static void WaveBotDies()
        {
            HealthAndDamage bot = Object.FindObjectsOfType<CharConnector>().First(c => c.isAI && !c.name.StartsWith("telohranitelj")).hDamage;
            bot.myAttacker = Helpers.GetShooter().name;
            bot.JustHitedSinglePlayer(1000, 0);
        }

        static CampaignCollectable Item(string name) => Object.FindObjectsOfType<CampaignCollectable>().First(c => c.name == name);

        /// <summary>True when the object at the path is shown (walked from its root without making placeholders).</summary>
        static bool Shown(string path)
        {
            IEnumerable<Transform> level = Engine.Components(typeof(Transform), false).Cast<Transform>().Where(t => t.parent == null);
            Transform found = null;
            foreach (string part in path.Split('/'))
            {
                found = level.FirstOrDefault(t => t.name == part && t.gameObject.activeInHierarchy);
                if (found == null) return false;
                level = found.Cast<Transform>();
            }
            return true;
        }

        /// <summary>The level goes on and the player is in it (not back at the menu or dead).</summary>
        static bool Playing(int scene) => Engine.LoadedScene == scene && Shown("DF2Canvas_Game/pnlHud/pnlLook");

        /// <summary>Reads a shown quest dialog to its last page and closes it.</summary>
        static void ReadDialog()
        {
            if (!Shown(QuestLog)) return;
            for (int page = 0; page < 10 && Shown(QuestLog + "/pnlReport/btnNextPage"); page++) Host.Commands.Click(QuestLog + "/pnlReport/btnNextPage");
            if (Shown(QuestLog + "/btnClose")) Host.Commands.Click(QuestLog + "/btnClose");
        }

        /// <summary>Plays on for that long (or until the level ends), reading each dialog as it comes.</summary>
        static void Wait(float seconds)
        {
            int scene = Engine.LoadedScene;
            for (float end = Time.time + seconds; Time.time < end && Engine.LoadedScene == scene;)
            {
                Run("wait 0.5");
                if (Engine.LoadedScene == scene) ReadDialog();
            }
        }

        /// <summary>The player's fight on a campaign map: dialogs read, the gun taken from the HUD's weapon list when
        /// another is in hand, its ammo bought with a coin, a knife swung at the bot's side, a gun aimed at its body and
        /// led as it moves; until the bot dies, the time is up, the player dies or the level ends.</summary>
        static void Fight(CharConnector bot, int gunId, float reach, float seconds)
        {
            GameManager game = Find<GameManager>();
            int scene = Engine.LoadedScene;
            for (float end = Time.time + seconds; Time.time < end && bot.hDamage.Health > 0 && Playing(scene);)
            {
                ReadDialog();
                if (game.GunSelected == null || game.GunSelected.ID != gunId)
                {
                    Run("call GameManager.WeaponsFromHud");
                    Run("call GameManager.SelectUnlockWeapon " + gunId);
                }
                if (game.GunSelected.BulletsNow == 0 && game.GunSelected.BulletsMax == 0) Run("call Shop.FullAmmoForWeapon");
                if (Player.DistanceTo(bot.transform.position) > reach) Player.WalkTo(bot.transform, reach * 0.7f);
                Vector3 before = bot.transform.position;
                Engine.Step();
                if (!Playing(scene)) break;
                if (gunId == 1) Player.TurnTo(bot.transform.position);
                else Player.AimAt(bot.transform.position + (bot.transform.position - before) * 7 + Vector3.up);
                if (!Playing(scene)) break;
                Run("call GameManager.Shoot");
                Run("wait 0.8");
                if (Engine.LoadedScene == scene) Run("call GameManager.StopShoot");
            }
        }

        /// <summary>Fights the nearest living bot with the gun until done or the level ends; after a death, the game-over
        /// panel's restart.</summary>
        static void FightUntil(System.Func<bool> done, int gunId, float reach)
        {
            int scene = Engine.LoadedScene;
            while (Engine.LoadedScene == scene && !done())
            {
                if (Shown(GameOver)) Run("call GameManager.Restart");
                CharConnector bot = Object.FindObjectsOfType<CharConnector>().Where(c => c.isAI && c.hDamage.Health > 0)
                    .OrderBy(c => Player.DistanceTo(c.transform.position)).FirstOrDefault();
                if (bot == null || !Playing(scene)) Wait(1);
                else Fight(bot, gunId, reach, 8);
            }
        }

        [Fact]
        public void LevelsOneToThreeAreWonOneAfterAnotherByPlay()
        {
            Player.Menu();
            PlayLevelFromLevelScreen(1);
            GameManager game = Find<GameManager>();
            Wait(1);
            Player.WalkTo(new Vector3(12.28f, 0, -24.44f), 0.5f);            // the knife
            Wait(1);
            Assert.Equal(1, game.GunSelected.ID);
            foreach (string name in new[] { "telohranitelj", "telohranitelj 2" })
                Fight(Object.FindObjectsOfType<CharConnector>().First(c => c.name == name), 1, 5, 30);
            Wait(1);
            Assert.Equal(StateOFCampain.Finished, Nodes[0].AllQuests[1].State);
            Player.WalkTo(Item("weaponID:65").transform, 0.5f);               // the bodyguards' Glock, to the weapon list
            Assert.Contains(game.GetActiveGuns().glist, g => g.ID == 65);
            Run("call GameManager.WeaponsFromHud");                           // each gun once in the weapon list
            Assert.Equal(game.GetActiveGuns().glist.Count + 1, GameObject.Find(Weapons).transform.childCount); // and the template
            Run("call GameManager.SelectUnlockWeapon 1");
            Player.WalkTo(new Vector3(-33, 0, -40.5f), 1);                     // where the food will lie, when hunger comes
            int scene = Engine.LoadedScene;
            while (Engine.LoadedScene == scene)
            {
                if (Shown(GameOver)) Run("call GameManager.Restart");
                ReadDialog();
                CampaignCollectable food = Object.FindObjectsOfType<CampaignCollectable>().FirstOrDefault(c => c.name == "model path:Campaign/Models/sendvic");
                bool fed = Nodes[0].AllQuests[4].State == StateOFCampain.Finished;
                CharConnector bot = Object.FindObjectsOfType<CharConnector>().FirstOrDefault(c => c.isAI && c.hDamage.Health > 0);
                if (!Playing(scene)) Wait(0.5f);
                else if (food != null) Player.WalkTo(food.transform, 0.5f);
                else if (bot != null && (fed || Player.DistanceTo(bot.transform.position) < 3)) Fight(bot, 1, 5, fed ? 8 : 1);
                else Wait(0.5f);
            }
            Assert.Equal(0, Engine.LoadedScene);                              // survived to the level's end
            Assert.True(Nodes[1].Unlocked);

            PlayLevelFromLevelScreen(2);
            game = Find<GameManager>();
            Wait(1);
            Player.WalkTo(Item("weaponID:81").transform, 0.5f);               // the sniper, before any gun is held
            Assert.Equal(81, game.GunSelected.ID);
            Assert.Equal(StateOFCampain.Finished, Nodes[1].AllQuests[0].AllGiftItems[1].State);
            FightUntil(() => false, 81, 40);                                  // ten deaths in time, then half a minute
            Assert.True(Nodes[2].Unlocked);

            PlayLevelFromLevelScreen(3);
            game = Find<GameManager>();
            int sniperKills = 0, othersKills = 0, sniperKillsAtItsObjective = 0;
            game.OnSomethingDied += (id, byPlayer) =>
            {
                if (!byPlayer) othersKills++;
                else if (game.GunSelected.ID == 81) sniperKills++;
                if (sniperKillsAtItsObjective == 0 && Nodes[2].AllQuests[1].State == StateOFCampain.Finished) sniperKillsAtItsObjective = sniperKills;
            };
            FightUntil(() => Nodes[2].AllQuests[1].State == StateOFCampain.Finished, 81, 40);
            Assert.Equal(10, sniperKillsAtItsObjective);                      // the player's ten, not the bots' among themselves
            Assert.True(othersKills > 0);
            FightUntil(() => false, 105, 12);                                 // then ten with the AK47
            Assert.Equal(0, Engine.LoadedScene);                              // won: back to the menu
            Assert.All(Nodes[2].AllQuests, q => Assert.Equal(StateOFCampain.Finished, q.State));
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
        public void BodyguardsKilledByAFuelBarrelFinishTheirObjective()
        {
            PlayLevelFromLevelScreen(1);
            foreach (string name in new[] { "telohranitelj", "telohranitelj 2" })  // a barrel's blast, applied directly
                Object.FindObjectsOfType<CharConnector>().First(c => c.name == name).hDamage.GetDamagedEnviroment(1000, "Fuel Barrel", string.Empty);
            Engine.Step();
            Assert.Equal(StateOFCampain.Finished, Nodes[0].AllQuests[1].State);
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
