// For the tests of the parts that run inside a match: the map scene as the host's scene table builds it, and the
// player at the host, who starts matches from the menu and plays them with the HUD's look pad and joystick.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace Game.Tests
{
    static class MatchParts
    {
        /// <summary>From the host's start (the menu) into the first map scene; single player from then on.</summary>
        public static GameManager StartMap()
        {
            Constants.IS_SINGLE_PLAYER = false;
            Engine.LoadSceneNow(0);
            Engine.Step();
            SceneManager.LoadScene(1);
            Engine.Step();
            GameManager game = Object.FindObjectOfType<GameManager>();
            Constants.IS_SINGLE_PLAYER = true;
            return game;
        }
    }

    /// <summary>The player at the host: the menu's buttons, the look pad (a drag of one pixel turns him 0.4 degrees at
    /// the default sensitivity) and the joystick (its top, forward, at 75,133: the HUD holds it at the bottom left).</summary>
    static class Player
    {
        static void Run(string command) { Host.Commands.Run(command); }

        static string Number(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

        /// <summary>The menu after the profile screen: a player name typed and saved.</summary>
        public static void Menu()
        {
            Engine.LoadSceneNow(0);
            Engine.Step();
            Run("call DfManager.AvatarFromMain");
            Run("type DF2Canvas/pnlProfile/txtbPlayerName Tester");
            Run("call DfManager.SetPlayerName");
        }

        /// <summary>A deathmatch hosted from the menu, in a mode chosen beforehand (Constants.GAMEMODE).</summary>
        public static GameManager Deathmatch()
        {
            Menu();
            Run("call DfManager.CheckedDeathmatch");
            Run("call DfManager.StartMultiplayer");
            Run("wait 3");
            return Object.FindObjectOfType<GameManager>();
        }

        /// <summary>A team match hosted from the menu, the player in the blue team (a team match plays in the third person).</summary>
        public static GameManager TeamMatch()
        {
            Menu();
            Run("call DfManager.CheckedTeamfight");
            Run("call DfManager.StartMultiplayer");
            Run("wait 1");
            Run("call DfManager.AddPlayerToBlueTeam");
            Run("call DfManager.CreateRoomGlobal");
            Run("wait 3");
            return Object.FindObjectOfType<GameManager>();
        }

        /// <summary>A hide-and-seek round hosted from the menu: the game mode chosen in its carousel (a swipe).</summary>
        public static GameManager HideAndSeek()
        {
            Menu();
            Run("call DfManager.GameModesFromMain");
            Run("call ScrollRectSnap.set_currentSelectedIndex@DF2Canvas/pnlGameModes/TablesContainer/TablesSmallContainer 1");
            Run("call DfManager.StartMapChoice");
            Run("call DfManager.CheckedDeathmatch");
            Run("call DfManager.StartMultiplayer");
            Run("wait 3");
            return Object.FindObjectOfType<GameManager>();
        }

        /// <summary>Survival from the menu against that many bots.</summary>
        public static GameManager Survival(int enemies)
        {
            Menu();
            Run("call DfManager.SurvivalFromMainMenu");
            Run("type DF2Canvas/pnlSurvival/pnlMaxEnemies/tbMaxEnemies " + enemies);
            Run("call DfManager.StartSurvival");
            Run("wait 3");
            return Object.FindObjectOfType<GameManager>();
        }

        public static Transform Me { get { return Helpers.GetShooter().transform; } }

        /// <summary>The way from the player to the point, on the ground.</summary>
        public static Vector3 Way(Vector3 point)
        {
            Vector3 d = point - Me.position;
            return new Vector3(d.x, 0, d.z);
        }

        public static float DistanceTo(Vector3 point) { return Way(point).magnitude; }

        /// <summary>Turns the player toward the point with a drag on the look pad.</summary>
        public static void TurnTo(Vector3 point)
        {
            Vector3 d = Way(point);
            float turn = (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI) - Me.eulerAngles.y;
            float drag = ((turn % 360 + 540) % 360 - 180) / 0.4f;
            Drag(Number(640 + drag) + ",360");
        }

        /// <summary>A drag on the look pad from the screen's middle to the point, while the HUD shows it (not once he died).</summary>
        static void Drag(string to)
        {
            foreach (string part in new[] { "OnBeginDrag 640,360", "OnDrag " + to, "OnEndDrag " + to })
                if (Object.FindObjectOfType<CameraControl>() != null) Run("call CameraControl." + part);
        }

        /// <summary>Turns toward the point and tilts the camera onto it (an up or down drag on the look pad).</summary>
        public static void AimAt(Vector3 point)
        {
            TurnTo(point);
            Transform eye = Helpers.GetMainCamera().transform;
            float pitch = (float)(System.Math.Atan2(point.y - eye.position.y, DistanceTo(point)) * 180 / System.Math.PI);
            float drag = (pitch + ((eye.localEulerAngles.x + 180) % 360 - 180)) / 0.4f;
            Drag("640," + Number(360 + drag));
        }

        /// <summary>Turns toward the target and holds the joystick forward until the player is that near it, or something
        /// moved him away at once (a teleport), or 10 s passed, or the HUD went down (he died).</summary>
        public static void WalkTo(Transform target, float near) { Walk(() => target.position, near); }

        public static void WalkTo(Vector3 point, float near) { Walk(() => point, near); }

        static void Walk(System.Func<Vector3> target, float near)
        {
            TurnTo(target());
            Run("call JoystickUGUI.OnPointerDown 75,133");
            for (float end = Time.time + 10; Time.time < end && DistanceTo(target()) > near;)
            {
                Vector3 before = Me.position;
                Engine.Step();
                if (Vector3.Distance(before, Me.position) > 3 || Object.FindObjectOfType<JoystickUGUI>() == null) break;
                if (Vector3.Angle(Me.forward, Way(target())) > 20) TurnTo(target());
            }
            if (Object.FindObjectOfType<JoystickUGUI>() != null) Run("call JoystickUGUI.OnPointerUp 75,133");
        }

        /// <summary>Faces the target and holds the joystick back until the player is that far from it (a second at most).</summary>
        static void BackAway(Transform target, float far)
        {
            TurnTo(target.position);
            Run("call JoystickUGUI.OnPointerDown 75,33");
            for (float end = Time.time + 1; Time.time < end && DistanceTo(target.position) < far;) Engine.Step();
            if (Object.FindObjectOfType<JoystickUGUI>() != null) Run("call JoystickUGUI.OnPointerUp 75,33");
        }

        /// <summary>Aims at the bot (walking up to it when farther than reach) and uses the gun until the bot is dead or the
        /// time is up; true when it died.</summary>
        public static bool Fight(CharConnector bot, int gunId, float reach, float seconds)
        {
            GameManager game = Object.FindObjectOfType<GameManager>();
            for (float end = Time.time + seconds; Time.time < end && bot.hDamage.Health > 0;)
            {
                if (game.GunSelected == null || game.GunSelected.ID != gunId) // at the start, and after a respawn
                {
                    Run("call GameManager.SelectUnlockWeapon " + gunId);
                    Run("wait 1");
                }
                if (DistanceTo(bot.transform.position) > reach) WalkTo(bot.transform, reach * 0.7f);
                else if (DistanceTo(bot.transform.position) < 1) BackAway(bot.transform, 1);
                TurnTo(bot.transform.position);
                Run("call GameManager.Shoot");
                Run("wait 0.8");
                Run("call GameManager.StopShoot");
            }
            return bot.hDamage.Health <= 0;
        }

        /// <summary>A living bot, waiting up to a minute for one (to join, or to come back).</summary>
        public static CharConnector ABot()
        {
            for (float end = Time.time + 60; Time.time < end && !Object.FindObjectsOfType<CharConnector>().Any(Alive);) Engine.Step();
            return Object.FindObjectsOfType<CharConnector>().First(Alive);
        }

        static bool Alive(CharConnector c) { return c.isAI && c.hDamage.Health > 0; }

        /// <summary>From the middle of the map (where the player goes before the bots join at the spawns), takes the gun,
        /// walks up to a bot and faces it.</summary>
        public static CharConnector FaceABotWith(int gunId, float near)
        {
            WalkTo(Vector3.zero, 1);
            CharConnector bot = ABot();
            Run("call GameManager.SelectUnlockWeapon " + gunId);
            Run("wait 1");
            WalkTo(bot.transform, near);
            TurnTo(bot.transform.position);
            return bot;
        }
    }
}
