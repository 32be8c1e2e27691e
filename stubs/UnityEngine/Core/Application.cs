// Stand-in for UnityEngine.Application and UnityEngine.SceneManagement (Unity engine replacement): scene loading is
// done by the Engine at the end of a step; the host's scene table names the scenes.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage { English = 10, Unknown = 42 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            var handler = logMessageReceived;
            if (handler == null) return;
            try { handler(condition, stack, type); } catch (Exception e) { Console.Out.WriteLine("Exception in log handler: " + e.Message); }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string bundleIdentifier { get { return "com.game.standin"; } }
        public static string identifier { get { return bundleIdentifier; } }
        public static string version { get { return "1.0"; } }
        public static string productName { get { return "Game"; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string persistentDataPath { get { return System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(PlayerPrefs.FilePath)); } }
        public static string streamingAssetsPath { get { return System.IO.Path.Combine(dataPath, "StreamingAssets"); } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static int loadedLevel { get { return Engine.LoadedScene; } }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static int levelCount { get { return Engine.SceneNames.Length; } }
        public static void LoadLevel(int index) { Engine.LoadScene(index); }
        public static void LoadLevel(string name) { Engine.LoadScene(Engine.SceneIndex(name)); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadScene(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadScene(Engine.SceneIndex(name)); }

        /// <summary>Records the link; there is no browser here.</summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void CaptureScreenshot(string filename) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int index;
        public int buildIndex { get { return index; } }
        public string name { get { return index >= 0 && index < Engine.SceneNames.Length ? Engine.SceneNames[index] : ""; } }
        public bool isLoaded { get { return index == Engine.LoadedScene; } }
        public bool IsValid() { return index >= 0; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.SceneNames.Length; } }
        public static Scene GetActiveScene() { return new Scene { index = Engine.LoadedScene }; }
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.LoadScene(Engine.SceneIndex(sceneName)); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Engine.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.LoadScene(Engine.SceneIndex(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.LoadScene(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadScene(Engine.SceneIndex(sceneName)); }
    }
}
