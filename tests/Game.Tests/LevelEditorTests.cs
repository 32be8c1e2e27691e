// The level editor: a map is sized, built, edited, saved to PlayerPrefs and shared with the server stand-in, loaded
// again, found, downloaded and voted for by another player, and test-played.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Because the class lists IDisposable again, its explicit Dispose replaces the base's mapping
    /// for calls made through the interface, which is how xUnit disposes each test; the base's
    /// public Dispose still runs from inside it.
    /// </summary>
    public class LevelEditorTests : GameTest, IDisposable
    {
        const string Hud = "LevelEditorCanvas_game/";
        readonly GameServer.Server server = GameServer.Server.StartOnFreePort();

        public LevelEditorTests()
        {
            WWW.ServerBase = server.BaseUrl;
            // The author name the search test looks for: maps saved in these tests are shared
            // under Builder.
            PlayerPrefs.SetString("playerName", "Builder");
        }

        void IDisposable.Dispose()
        {
            // Stops this class's server first, then the base's Dispose resets the engine, stops
            // the base's server and deletes the test's PlayerPrefs file.
            server.Stop();
            Dispose();
        }

        /// <summary>
        /// Every map saved on this device, read back from the MyCustomLevels key; each entry is one
        /// map's dictionary, with keys such as mapName, mapSize, WorldID and allObjects.
        /// </summary>
        static List<Dictionary<string, object>> SavedMaps =>
            Helpers.DeserializeBinaryDataFromString<List<Dictionary<string, object>>>(PlayerPrefs.GetString("MyCustomLevels"));

        /// <summary>From the main menu into the editor, a small map chosen, the camera raised and turned down onto the
        /// first sector by a drag.</summary>
        static GameLevelEditor OpenEditorOnSmallMap()
        {
            GameLevelEditor editor = OpenEditor();
            editor.OpenMapSelectorPanel();
            // The map-size entry this clicks is the small size: the saved map's mapSize is then S.
            Host.Commands.Click(Hud + "pnlMapSizeSelection/pnlMapSize/mapSizeContainer/mapSizePrefab(Clone)");
            // The camera climbs for 0.7 seconds, is stopped, and the downward drag below points it
            // at the first sector, where the building is later placed.
            editor.GoUpMobile();
            Engine.Run(0.7f);
            editor.StopGoingUp();
            Drag(112, -150);
            return editor;
        }

        static GameLevelEditor OpenEditor()
        {
            LoadScene(0);
            Find<DfManager>().LevelEditorFromMainMenu();
            // Two steps let the editor scene load and start; FindObjectOfType returns null when no
            // editor exists yet.
            Engine.Step();
            Engine.Step();
            return Find<GameLevelEditor>();
        }

        static void Drag(float x, float y)
        {
            var look = Find<CameraControlLEvelEditor>();
            // Drags start at the screen's middle, 640,360, and move by the given offset; on the
            // look pad 112 pixels sideways turns about 45 degrees (112 × 0.4 = 44.8).
            look.OnBeginDrag(new PointerEventData(null) { position = new Vector2(640, 360) });
            look.OnDrag(new PointerEventData(null) { position = new Vector2(640 + x, 360 + y) });
            look.OnEndDrag(null);
            // One step applies the drag before the caller reads the camera or the player.
            Engine.Step();
        }

        static void PickBuilding()
        {
            Find<GameLevelEditor>().SetLevelGrid();
            // The grid's Button(Clone) entry is the building placed in every test; the
            // triangle-budget test counts it as 12 triangles.
            Host.Commands.Click(Hud + "pnlHud/pnlLevelGrid/AchievementsGrid/AchievementsGrid/AchievementsParent/Button(Clone)");
            Engine.Step();
        }

        static void Press(string button, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Host.Commands.Click(Hud + button);
                // A step after each click lets that press take effect before the next one, so
                // repeated presses count one by one.
                Engine.Step();
            }
        }

        static void SaveAs(string name)
        {
            // Saving first opens the screenshot panel; the capture leads to the preview, where the
            // name is typed.
            Press("pnlHud/btnSaveMap");
            Press("pnlTakeMapScreenshot/pnlScreenshot/btnCapture");
            NameAndSave(name);
        }

        /// <summary>On the screenshot's preview: the map's name typed and saved.</summary>
        static void NameAndSave(string name)
        {
            Host.Commands.Type(Hud + "pnlTakeMapScreenshot/pnlPreview/pnlScreenshotPreview/tbxMapname", name);
            Press("pnlTakeMapScreenshot/pnlPreview/btnSaveMap");
            // Half a second covers the save, the upload and the return to the menu that the first
            // test checks with scene 0.
            Engine.Run(0.5f);
        }

        /// <summary>
        /// Only top-level objects with the PlacedObject tag, so tagged children of a placed object
        /// are not counted again.
        /// </summary>
        static GameObject[] Placed => GameObject.FindGameObjectsWithTag("PlacedObject").Where(g => g.transform.parent == null).ToArray();

        [Fact]
        public void MapIsBuiltSavedSharedAndLoadedAgain()
        {
            OpenEditorOnSmallMap();
            PickBuilding();
            // Attack places the picked object where the camera looks; Jump ends placing, so later
            // Attack presses select instead.
            Press("pnlHud/btnAttack");                                   // place it where the camera looks
            Press("pnlHud/btnJump");                                     // stop placing
            Vector3 where = Placed.Single().transform.position;
            SaveAs("Village");

            Assert.Equal(0, Engine.LoadedScene);                         // shared, back to the menu
            Dictionary<string, object> map = SavedMaps.Single();
            Assert.Equal("Village", map["mapName"]);
            Assert.Equal("S", map["mapSize"]);
            // The first map the fresh server stores gets id 1, and the saved map keeps it.
            Assert.Equal(1, Convert.ToInt32(map["WorldID"]));            // the id the server gave it

            OpenEditor().GetTopWorlds();                                 // the maps panel
            Press("pnlLevels/myMaps/Panel/MyMapsGrid/btnMyCustomMaps(Clone)");
            // Loading the saved map rebuilds the building at the exact spot it was placed.
            Assert.Equal(where, Placed.Single().transform.position);
            Assert.Equal(1, PlayerPrefs.GetInt("LoadedWorldID"));
        }

        /// <summary>
        /// allObjects groups the placed objects by category; this flattens all groups into one
        /// array.
        /// </summary>
        static PlaceableObjectHelper[] SavedObjects(Dictionary<string, object> map) =>
            ((Dictionary<GameLevelEditor.ObjectCategory, List<PlaceableObjectHelper>>)map["allObjects"]).Values.SelectMany(l => l).ToArray();

        [Fact]
        public void SelectedObjectIsMovedIntoTheNextSectorRotatedAndScaled()
        {
            OpenEditorOnSmallMap();
            PickBuilding();
            Press("pnlHud/btnAttack");
            Press("pnlHud/btnJump");                                     // stop placing
            Vector3 start = Placed.Single().transform.position;
            Press("pnlHud/btnAttack");                                   // select what the camera looks at
            const string edit = "pnlHud/pnlEditControls/";
            // 99 presses push the step to its largest value, 10, so three presses of more move the
            // object 3 × 10 = 30 along X.
            Press(edit + "pnlSteps/increaseStep", 99);                   // steps of 10
            Press(edit + "pnlEditMode/btnPosition");
            Press(edit + "pnlSelectAxis/axisX");
            Press(edit + "pnlChangeValues/more", 3);
            Press(edit + "pnlEditMode/btnRotation");
            Press(edit + "pnlSelectAxis/axisY");
            Press(edit + "pnlChangeValues/less");
            Press(edit + "pnlEditMode/btnScale");
            Press(edit + "pnlChangeValues/more");
            Press("pnlHud/btnJump");                                     // done editing
            // The rotation after one press of less is read from the object itself, so the saved
            // rotY is compared with it rather than with a fixed number.
            float turned = Placed.Single().transform.localEulerAngles.y;
            SaveAs("Moved");

            PlaceableObjectHelper saved = SavedObjects(SavedMaps.Single()).Single();
            Assert.Equal(start.x + 30, saved.posX, 3);
            // Sectors are 30 units wide and counted from 0, so a 30-unit move from the first
            // sector lands in sector 1.
            Assert.Equal(1, saved.segX);                                 // 30-unit sectors: it crossed into the next one
            Assert.Equal(turned, saved.rotY, 3);
            // One press of more at step 10 takes the scale from 1 to 11.
            Assert.Equal(11, saved.scale, 3);
        }

        [Fact]
        public void ObjectPickedAfterASnappedPlacingWasCancelledIsShownAndPlaced()
        {
            OpenEditorOnSmallMap();
            PickBuilding();
            // The snap is switched on while the building is picked, then Jump cancels placing; the
            // next pick must still show and place exactly one object.
            Run("call GameLevelEditor.TryToSnapObject");                 // snap on, then placing cancelled
            Press("pnlHud/btnJump");
            PickBuilding();
            Press("pnlHud/btnAttack");
            Assert.Single(Placed);
        }

        [Fact]
        public void GroundReachesTheFarCornerSector()
        {
            OpenEditorOnSmallMap();
            Drag(0, 136);                                                // look far ahead, toward the map's far corner
            PickBuilding();
            Press("pnlHud/btnAttack");
            Press("pnlHud/btnJump");
            SaveAs("Corner");

            PlaceableObjectHelper saved = SavedObjects(SavedMaps.Single()).Single();
            // Sector indices start at 0, so the far corner of the small map is sector (2, 2).
            Assert.Equal((2, 2), (saved.segX, saved.segY));
        }

        [Fact]
        public void SectorTakesObjectsUpToItsTriangleBudgetAndDeletingFreesIt()
        {
            OpenEditorOnSmallMap();
            PickBuilding();
            // 583 boxes use 583 × 12 = 6996 triangles; the 584th would need 7008, over the 7000
            // budget, so that press places nothing.
            Press("pnlHud/btnAttack", 584);                              // boxes of 12 triangles in a 7000 sector
            Assert.Equal(583, Placed.Length);
            Press("pnlHud/btnJump");
            Press("pnlHud/btnAttack");                                   // select the top one
            Press("pnlHud/pnlEditControls/btnDeleteObject");
            Engine.Step();
            Assert.Equal(582, Placed.Length);
            PickBuilding();
            // After the deletion frees 12 triangles, only one of the two presses fits: 582 + 1 =
            // 583 again.
            Press("pnlHud/btnAttack", 2);
            Assert.Equal(583, Placed.Length);
        }

        [Fact]
        public void SaveNeedsANewNameAndRoomAmongThirtyFiveMaps()
        {
            OpenEditorOnSmallMap();
            // A blank name saves nothing and leaves the preview open, so NameAndSave can type a
            // name there directly.
            SaveAs("");
            Assert.False(PlayerPrefs.HasKey("MyCustomLevels"));
            NameAndSave("Village");
            OpenEditorOnSmallMap();
            SaveAs("Village");                                           // the name is taken: nothing saved or sent
            // A refused save leaves the editor's scene 4 loaded instead of returning to the menu.
            Assert.Equal(4, Engine.LoadedScene);
            Assert.Single(SavedMaps);

            // Thirty-five stored maps fill the device's list; only mapName is needed for the limit
            // and the name check.
            var full = Enumerable.Range(0, 35).Select(i => new Dictionary<string, object> { { "mapName", "map" + i } }).ToList();
            PlayerPrefs.SetString("MyCustomLevels", Helpers.SerializeBinaryDataToString(full));
            NameAndSave("Town");
            Assert.Equal(35, SavedMaps.Count);
            Assert.Equal(4, Engine.LoadedScene);
        }

        [Fact]
        public void AnotherPlayerFindsDownloadsAndVotesForASharedMap()
        {
            OpenEditorOnSmallMap();
            PickBuilding();
            Press("pnlHud/btnAttack");
            Press("pnlHud/btnJump");
            SaveAs("Village");
            // Clearing PlayerPrefs drops the map list and the author name, as a different device
            // would have, while the server keeps the shared map.
            PlayerPrefs.DeleteAll();                                     // someone else, on another device
            PlayerPrefs.SetString("playerName", "Visitor");
            GameLevelEditor editor = OpenEditor();
            const string row = "pnlLevels/Panel/Panel/Panel/LevelEditorLeaderboard(Clone)";
            editor.GetTopWorlds();
            Engine.Run(0.2f);
            editor.OpenSearchPanel();
            Host.Commands.Type(Hud + "pnlLevels/pnlSearch/Panel/InputField", "Nobody");
            Press("pnlLevels/pnlSearch/Panel/btnAuthor");
            Engine.Run(0.2f);
            // A search by an author with no maps lists no rows.
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<LevelEditorLeaderboardHelper>());
            Host.Commands.Type(Hud + "pnlLevels/pnlSearch/Panel/InputField", "Builder");
            Press("pnlLevels/pnlSearch/Panel/btnAuthor");
            Engine.Run(0.2f);
            LevelEditorLeaderboardHelper found = Find<LevelEditorLeaderboardHelper>();
            // Votes come from the server as text; downloaded is false because this device holds no
            // copy yet.
            Assert.Equal(("Village", "Builder", "0", false), (found.mapName, found.authorName, found.votes, found.downloaded));

            Press(row + "/btnLoadWorld");
            Press("pnlLevels/pnlDownload/btnYes");
            Engine.Run(0.2f);
            // The download stores the map locally under the server's id and loads its single
            // building.
            Assert.Equal(1, Convert.ToInt32(SavedMaps.Single()["WorldID"]));
            Assert.Single(Placed);

            Press("pnlHud/btnVotes");                                    // right after the download
            Engine.Run(0.2f);
            // The vote is also remembered on the device by map id, in MyVotedMaps.
            Assert.Equal(new List<int> { 1 }, Helpers.DeserializeBinaryDataFromString<List<int>>(PlayerPrefs.GetString("MyVotedMaps")));
            editor.GetTopWorlds();
            Engine.Run(0.2f);
            LevelEditorLeaderboardHelper listed = Find<LevelEditorLeaderboardHelper>();
            Assert.Equal(("1", true), (listed.votes, listed.downloaded));
            Press(row + "/btnLoadWorld");
            // Opening a map already voted for hides the vote button, so a second vote cannot be
            // sent.
            Assert.False(GameObject.Find(Hud + "pnlHud").transform.Find("btnVotes").gameObject.activeSelf); // voted once: no second vote
        }

        /// <summary>The stick held forward for a second, then let go, as the host's commands touch it.</summary>
        static void Walk()
        {
            // 75,133 is the joystick's top, pressed forward; it is held for one second, then
            // released, and half a second lets movement settle.
            Host.Commands.Run("call JoystickUGUI.OnPointerDown 75,133");
            Engine.Run(1);
            Host.Commands.Run("call JoystickUGUI.OnPointerUp 75,133");
            Engine.Run(0.5f);
        }

        [Fact]
        public void StickMovesTheCameraUntilItIsLetGo()
        {
            OpenEditorOnSmallMap();
            Transform camera = Find<GameLevelEditor>().GetLevelEditorCamera();
            Vector3 start = camera.position;
            Walk();
            Vector3 moved = camera.position;
            Engine.Run(1);
            Assert.True(Vector3.Distance(start, moved) > 5);
            // After release the camera stays put: its position a second later equals the one right
            // after the walk.
            Assert.Equal(moved, camera.position);
        }

        [Fact]
        public void TestPlayPutsAPlayerWhereTheCameraIsAndTakesItAway()
        {
            OpenEditorOnSmallMap();
            Transform camera = Find<GameLevelEditor>().GetLevelEditorCamera();
            GameObject save = GameObject.Find(Hud + "pnlHud/btnSaveMap");
            Press("pnlHud/btnTestPlayMode");
            GameObject player = Helpers.GetShooter();
            // The player appears at the camera's position and starts falling from there, so the
            // check is taken at once.
            Assert.True(Vector3.Distance(camera.position, player.transform.position) < 0.1f); // falling from there
            Assert.False(camera.gameObject.activeSelf);
            Assert.False(save.activeSelf);
            float facing = player.transform.eulerAngles.y;
            Drag(112, 0);                                                // looking around turns the player now
            // The same 112-pixel drag that turns the editor camera now turns the player about 45
            // degrees; the comparison is rounded to whole degrees.
            Assert.Equal(facing + 45, player.transform.eulerAngles.y, 0);
            Vector3 before = player.transform.position;
            Walk();                                                      // the stick walks the player
            Assert.True(Vector3.Distance(before, player.transform.position) > 3);

            Press("pnlHud/btnTestPlayMode");
            // Leaving test play destroys the player; Unity's equality treats a destroyed object as
            // null.
            Assert.True(player == null);
            Assert.True(camera.gameObject.activeSelf);
            Assert.True(save.activeSelf);
        }
    }
}
