// The campaign: a level picked on the level screen is played on its map, its objectives run, and it ends
// unlocking the next level or failing; cinematics and camera paths; the mini-games opened from a quest item.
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
            GameObject.Find("DF2Canvas/pnlCampaign/ImageCampaign/pnlLevels/btnLVL" + button).GetComponent<BtnLevelCampaign>().ShowLevel();
            Find<LevelCampaignControlGUI>().StartLevel();
            Engine.Step();
            Engine.Step();
        }

        static void WalkTo(Vector3 position)
        {
            Helpers.GetShooter().transform.position = position;
            Engine.Run(0.5f);
        }

        static CampaignCollectable Item(string name) => Object.FindObjectsOfType<CampaignCollectable>().First(c => c.name == name);

        [Fact]
        public void FirstLevelIsPlayedToItsEndAndUnlocksTheSecond()
        {
            PlayLevelFromLevelScreen(1);
            Assert.Equal(1, Engine.LoadedScene);
            Engine.Run(1);
            GameObject jump = GameObject.Find("DF2Canvas_Game/pnlHud/btnJump");
            Assert.False(jump.activeSelf);                                   // a guiChange item turned the jump button off

            Item("telohranitelj").GetComponent<HealthAndDamage>().Health = 0;  // both bodyguards die
            Item("telohranitelj 2").GetComponent<HealthAndDamage>().Health = 0;
            WalkTo(new Vector3(12.28f, -39.01f, -24.44f));                 // the knife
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
            for (int kill = 0; kill < 10; kill++) Find<GameManager>().SomethingDied(kill);
            Engine.Run(35);                                                         // then a half-minute wait
            Assert.Equal(0, Engine.LoadedScene);
            Assert.True(Nodes[2].Unlocked);
            Assert.Equal(2, Helpers.DataCont.nodeIDCurrent);
        }

        [Fact]
        public void CinematicResumesTheGameAndCameraPathEndsItsItem()
        {
            var cinematic = new Collectable { ID = 0, ObjectiveID = 1, Name = "intro", TypeOfItem = CollectableItemType.cinematic, MyCondition = CollectableCondition.Finish, IdOrOtherValueData = "Campaign/Cinematics/intro" };
            var path = new Collectable { ID = 0, Name = "scout", TypeOfItem = CollectableItemType.path, MyCondition = CollectableCondition.Finish, IdOrOtherValueData = "Campaign/Paths/village|Campaign/Cameras/scout" };
            Nodes[0].AllQuests = new List<CampaignObjectives>
            {
                new CampaignObjectives { ID = 0, Mandatory = true, AllGiftItems = new List<Collectable> { path } },
                new CampaignObjectives { ID = 1, AllGiftItems = new List<Collectable> { cinematic } },
            };
            PlayLevelFromLevelScreen(1);
            Engine.Run(3);
            CinematicHelper helper = Object.FindObjectsOfType<CinematicHelper>().First(h => h.name.Contains("intro"));
            Assert.True(Constants.PAUSED);                                   // the screen went black and play stopped
            Assert.False(Helpers.GetShooter().activeSelf);
            Engine.Run(2);
            Assert.False(Constants.PAUSED);                                  // the cutscene ended and the game went on
            Assert.True(Helpers.GetShooter().activeSelf);
            Assert.True(helper == null);                                     // ResumeGame removed the cinematic
            Engine.Run(11);
            Assert.Equal(StateOFCampain.Finished, path.State);             // the scout camera reached the path's end
            Assert.True(Nodes[1].Unlocked);
        }
    }
}
