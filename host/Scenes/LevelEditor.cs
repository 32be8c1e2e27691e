// Scene 4, the level editor: the scripts src/ finds there.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly Root[] LevelEditor =
        {
            new Root("Main Camera", "MainCamera", typeof(Camera), typeof(AudioListener), typeof(CameraAudioMainMenuLE)),
            // The editor camera the player flies (found by name) and the drag-look surface that turns it.
            new Root("Navigator", null, typeof(Camera)),
            new Root("LevelEditorCanvas_game/pnlHud/TouchPanel", null, typeof(ControlY), typeof(CameraControlLEvelEditor)),
            // The HUD's stick (its background Image and the knob, its first child): it moves the editor camera, and the player in
            // test play (GameLevelEditor and MobileFPSInputController read JoystickUGUI's input).
            new Root("LevelEditorCanvas_game/pnlHud/Left Thumbstick/Knob", null, typeof(Image)),
            new Root("LevelEditorCanvas_game/pnlHud/Left Thumbstick", null, typeof(Image), typeof(JoystickUGUI)),
            // The ground the map is built on: scaled to the map size about its corner pivot, it covers the sectors from the
            // origin on (placing rays stop on its "Teren" tag).
            new Root("pivotplane", null),
            new Root("pivotplane/plane", "Teren", typeof(BoxCollider)) { Position = new Vector3(0.5f, 0, 0.5f) },
            // Panels the editor opens by toggling them, hidden until then.
            new Root("LevelEditorCanvas_game/pnlHud/pnlLevelGrid", null) { Active = false },
            new Root("LevelEditorCanvas_game/pnlLevels/pnlSearch", null) { Active = false },
            new Root("GameLevelEditor", null, typeof(GameLevelEditor)),
        };
    }
}
