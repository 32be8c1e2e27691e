// The game's server stand-in as the game's own code uses it: a match's score in the menu's top list, a level-editor
// world saved, listed, downloaded and voted for, and the menu's server time.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GameServerTests : GameTest
    {
        const string Hud = "LevelEditorCanvas_game/";

        /// <summary>The level editor, opened from the menu.</summary>
        static GameLevelEditor LevelEditor()
        {
            LoadScene(0);
            Run("call DfManager.LevelEditorFromMainMenu");
            Engine.Step();
            return Find<GameLevelEditor>();
        }

        static LevelEditorLeaderboardHelper ListedWorld(GameLevelEditor editor, string name)
        {
            editor.GetTopWorlds();
            Engine.Run(0.5f);
            return Engine.Components(typeof(LevelEditorLeaderboardHelper), true).Cast<LevelEditorLeaderboardHelper>().Single(w => w.mapName == name);
        }

        [Fact]
        public void ScoreSentAtTheEndOfAMatchIsInTheMenuTopList()
        {
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
            PlayerPrefs.SetString("playerName", "Ana");
            PlayerPrefs.SetString("PlayerEmail", "ana@mail.example");
            PlayerPrefs.SetInt("AchivementPoints", 12);
            Achivements.singleton = new Achivements();
            Achivements.singleton.Awake();
            new GameObject("GameManager").AddComponent<GameManager>().StartCoroutine("SendScore");
            Engine.Run(0.5f);

            LoadScene(0);
            Run("call DfManager.LeaderboardFormMain");
            Run("wait 0.5");
            Transform row = Find<DfManager>().spnlLeaderboard.Cast<Transform>().Single(t => t.gameObject.activeSelf);
            Assert.Equal("1 - Ana", row.GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("12", row.Find("score").GetComponent<TextMeshProUGUI>().text);
        }

        [Fact]
        public void LevelEditorWorldIsListedDownloadedAndVotedForOnce()
        {
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
            PlayerPrefs.SetString("playerName", "Ana");
            LevelEditor().OpenMapSelectorPanel();
            Run("click " + Hud + "pnlMapSizeSelection/pnlMapSize/mapSizeContainer/mapSizePrefab(Clone)");
            Run("click " + Hud + "pnlHud/btnSaveMap");
            Run("click " + Hud + "pnlTakeMapScreenshot/pnlScreenshot/btnCapture");
            Run("type " + Hud + "pnlTakeMapScreenshot/pnlPreview/pnlScreenshotPreview/tbxMapname Castle");
            Run("click " + Hud + "pnlTakeMapScreenshot/pnlPreview/btnSaveMap");
            Run("wait 0.5");
            Assert.Equal(0, Application.loadedLevel); // saved: back to the menu

            PlayerPrefs.DeleteKey("MyCustomLevels"); // another player's device
            GameLevelEditor editor = LevelEditor();
            LevelEditorLeaderboardHelper world = ListedWorld(editor, "Castle");
            Assert.Equal("Ana", world.authorName);
            Assert.False(world.downloaded);
            world.transform.Find("btnLoadWorld").GetComponent<Button>().onClick.Invoke();
            Run("click " + Hud + "pnlLevels/pnlDownload/btnYes");
            Run("wait 0.5");

            Assert.Equal(world.id, PlayerPrefs.GetInt("LoadedWorldID"));
            Run("click " + Hud + "pnlHud/btnVotes");
            Run("wait 0.5");
            world = ListedWorld(editor, "Castle");
            Assert.Equal(("1", true), (world.votes, world.downloaded));

            world.transform.Find("btnLoadWorld").GetComponent<Button>().onClick.Invoke();
            Assert.False(GameObject.Find(Hud + "pnlHud").transform.Find("btnVotes").gameObject.activeSelf); // voted once: no second vote
        }

        [Fact]
        public void MenuServerTimeArrivesInOnTimeReceived()
        {
            LoadScene(0);
            DfManager menu = Find<DfManager>();
            string received = null;
            menu.onTimeReceived += time => received = time;
            menu.CallGetTimeDate();
            Assert.Null(received);
            Run("wait 0.5");
            Assert.Equal(PlayerPrefs.GetString("timeAndDateNow"), received);
            Assert.InRange(Helpers.GetTimeFromString(received), DateTime.Now.AddSeconds(-5), DateTime.Now.AddSeconds(1));
        }
    }
}
