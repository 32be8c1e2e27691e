// Base of the menu tests (jobs outside a match): its own game server stand-in for the server time and the top
// list, a fresh copy of the game's data, and the logged exceptions of the engine step (coroutines, Invoke).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public abstract class MenuTest : GameTest, IDisposable
    {
        protected readonly GameServer.Server Server = GameServer.Server.StartOnFreePort();
        protected readonly List<string> Exceptions = new List<string>();
        protected readonly List<string> Logs = new List<string>();

        protected MenuTest()
        {
            WWW.ServerBase = Server.BaseUrl;
            Application.logMessageReceived += Logged;
            // A player who removed ads: the click-count interstitials (another job) stay out of these paths.
            PlayerPrefs.SetInt("RemoveAds", 1);
            // A copy, so the flags a test sets stay out of the loaded asset that later tests share.
            Helpers.DataCont = Object.Instantiate((DataContainer)Resources.Load("dataContainer"));
            Achivements.singleton = null;
            DailyQuestsManager.singleton = null;
            Constants.IS_SINGLE_PLAYER = false;
            Constants.IS_LOCAL_GAME = false;
            Constants.DEATHMACH = false;
            Constants.TEAM_PLAYER = 0;
            Constants.GAMEMODE = ModType.shooter;
            Constants.NUMBER_OF_ENEMIES = 6;
        }

        void Logged(string condition, string stackTrace, LogType type)
        {
            Logs.Add(condition);
            if (type == LogType.Exception) Exceptions.Add(condition);
        }

        protected static DfManager Menu { get { return Find<DfManager>(); } }

        protected static int Crystals { get { return PlayerPrefs.GetInt("crystals"); } }

        /// <summary>The scene object at a path under an active root, found also while it is hidden.</summary>
        protected static GameObject Obj(string path)
        {
            int slash = path.IndexOf('/');
            return slash < 0 ? GameObject.Find(path) : GameObject.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1)).gameObject;
        }

        protected static T At<T>(string path) where T : Component { return Obj(path).GetComponent<T>(); }

        protected static string Text(string path) { return At<TMPro.TextMeshProUGUI>(path).text; }

        /// <summary>Selects an item of a menu carousel (the ScrollRectSnap above its items), as a swipe would.</summary>
        protected static void Choose(string carousel, int index) { At<ScrollRectSnap>(carousel).currentSelectedIndex = index; }

        void IDisposable.Dispose()
        {
            Application.logMessageReceived -= Logged;
            Dispose();
            Server.Dispose();
            Helpers.DataCont = null;
            Achivements.singleton = null;
            DailyQuestsManager.singleton = null;
        }
    }
}
