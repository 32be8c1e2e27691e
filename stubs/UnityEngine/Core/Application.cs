// Stand-in for UnityEngine.Application and UnityEngine.SceneManagement (Unity engine replacement): scene loading is
// done by the Engine at the end of a step; the host's scene table names the scenes.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>A fresh engine (a new process) has no log listeners.</summary>
        internal static void ResetLog() { logMessageReceived = null; }

        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            var handler = logMessageReceived;
            if (handler == null) return;
            try { handler(condition, stack, type); } catch (Exception e) { Console.Out.WriteLine("Exception in log handler: " + e.Message); }
        }

        /// <summary>
        /// These are fixed values, unlike Unity, which reports the running platform, the actual
        /// network state and the player's own bundle identifier.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string bundleIdentifier { get { return "com.game.standin"; } }
        /// <summary>
        /// This gives the program's base directory without a trailing slash, unlike Unity, where
        /// dataPath is the player's data folder.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static int loadedLevel { get { return Engine.LoadedScene; } }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static void LoadLevel(int index) { Engine.LoadScene(index); }

        /// <summary>Records the link; there is no browser here.</summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int index;
        public int buildIndex { get { return index; } }
        public string name { get { return index >= 0 && index < Engine.SceneNames.Length ? Engine.SceneNames[index] : ""; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { index = Engine.LoadedScene }; }
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.LoadScene(Engine.SceneIndex(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.LoadScene(sceneBuildIndex); }
    }
}
