// Starting each mode from the menu: the scene that loads and the state it reads (Constants, the table number).
// The scenes' own content is another job's; these tests stop at the load.
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class MenuModesTests : MenuTest
    {
        /// <summary>
        /// Choose takes a table's index in this container; in the local room test, table 1 ends
        /// with scene 2 loaded.
        /// </summary>
        const string Maps = "DF2Canvas/pnlMultiplayer/TablesContainer/TablesSmallContainer";
        const string SurvivalMaps = "DF2Canvas/pnlSurvival/TablesContainer/TablesSmallContainer";

        public MenuModesTests()
        {
            // Stored in PlayerPrefs before any test loads the menu, so each menu reads the same
            // player name.
            PlayerPrefs.SetString("playerName", "Bob");
        }

        [Fact]
        public void LocalTeamRoomStartsOnTheChosenMap()
        {
            LoadScene(0);
            Menu.GameModesFromMain();
            Menu.CheckedTeamfight();
            Menu.StartMapChoice();
            Choose(Maps, 1);
            Menu.LocalRoomsFromMultiplayer();
            At<TMP_InputField>("DF2Canvas/pnlLocalRooms/tbPassword").text = "secret";
            Menu.SearchForLocalRooms();
            Menu.TeamFromLocalRooms();
            Menu.AddPlayerToRedTeam();
            Menu.CreateRoomLocal();
            // These statics are set by CreateRoomLocal itself, so they are checked before any
            // engine time passes.
            Assert.True(Constants.IS_LOCAL_GAME);
            Assert.False(Constants.DEATHMACH);
            // After AddPlayerToRedTeam the player's team reads 1.
            Assert.Equal(1, Constants.TEAM_PLAYER);

            // Two seconds of engine time let the chosen map's scene load.
            Engine.Run(2);
            Assert.Equal(2, Engine.LoadedScene);

            LoadScene(0); // back in the menu, a second search lists the room again
            Menu.GameModesFromMain();
            Menu.CheckedTeamfight();
            Menu.LocalRoomsFromMultiplayer();
            At<TMP_InputField>("DF2Canvas/pnlLocalRooms/tbPassword").text = "secret";
            Transform rooms = Obj("DF2Canvas/pnlLocalRooms/PnlLocal/scrlPnlLocal").transform;
            Menu.SearchForLocalRooms();
            Engine.Run(1);
            // The count after the first search; the second search must leave the same count, so a
            // list that appended instead of clearing would hold 2 entries.
            int listed = rooms.childCount;
            Menu.SearchForLocalRooms(); // the old list is cleared first
            Engine.Run(1);
            Assert.Equal(1, listed);                                 // one entry for the one room, which joins it
            Assert.NotNull(rooms.GetChild(0).GetComponent<Room>().hostData);
            Assert.Equal(listed, rooms.childCount);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void LockedMapIsRefusedForAMatchAndForSurvivalAndTheMenuGoesOn()
        {
            LoadScene(0);
            Menu.GameModesFromMain();
            Menu.StartMapChoice();
            // Table 2 is not unlocked in a fresh profile: StartMultiplayer keeps scene 0 and shows
            // the notification.
            Choose(Maps, 2);
            Menu.StartMultiplayer();
            Engine.Run(2);
            Assert.Equal(0, Engine.LoadedScene);
            Assert.Equal("You need to unlock this map", Text("DF2Canvas/pnlGNotification/lblGNotificationText"));

            LoadScene(0);
            Run("call DfManager.SurvivalFromMainMenu");
            for (int i = 0; i < 3; i++) // the first press only enables sliding
            {
                // The 0.7 s wait after each press lets its slide run before the next press; with
                // the first press only enabling sliding, the map moves twice.
                Run("call DfManager.SlideMapSinglePlayerRight");
                Run("wait 0.7");
            }
            Run("call DfManager.StartSurvival");
            // After the refused start the menu must still answer: leaving survival and opening the
            // game modes panel both work, with no exception logged.
            Run("call DfManager.MainMenuFromSurvival");
            Run("call DfManager.GameModesFromMain");
            Engine.Run(2);
            Assert.Equal(0, Engine.LoadedScene);
            Assert.True(Obj("DF2Canvas/pnlGameModes").activeSelf);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void SurvivalStartsSinglePlayerOnTheChosenMap()
        {
            LoadScene(0);
            Menu.SurvivalFromMainMenu();
            Choose(SurvivalMaps, 1);
            // NUMBER_OF_ENEMIES is read from this field's text when survival starts: "4" gives 4.
            At<TMP_InputField>("DF2Canvas/pnlSurvival/pnlMaxEnemies/tbMaxEnemies").text = "4";
            Menu.StartSurvival();
            Assert.True(Constants.IS_SINGLE_PLAYER);
            Assert.Equal(4, Constants.NUMBER_OF_ENEMIES);

            Engine.Run(2);
            Assert.Equal(2, Engine.LoadedScene);
        }

        [Fact]
        public void KartRaceStartsFromItsPanelUntilItsFreePlaysAreUsed()
        {
            LoadScene(0);
            Run("click DF2Canvas/pnlMainMenu/btnCarsGame");
            Run("click DF2Canvas/pnlCarsGame/btnPlayCars");
            // The play button loads scene 5 at once, with no engine time run.
            Assert.Equal(5, Engine.LoadedScene);

            // With 3 plays recorded, the panel refuses the race: scene 0 stays loaded and the
            // locked notice shows.
            PlayerPrefs.SetInt("TimesPlayedCarsGame", 3); // counted by the race's restarts
            LoadScene(0);
            Run("click DF2Canvas/pnlMainMenu/btnCarsGame");
            Run("click DF2Canvas/pnlCarsGame/btnPlayCars");
            Run("wait 1");
            Assert.Equal(0, Engine.LoadedScene);
            Assert.Equal("The kart race is locked", Text("DF2Canvas/pnlGNotification/lblGNotificationText"));
        }
    }
}
