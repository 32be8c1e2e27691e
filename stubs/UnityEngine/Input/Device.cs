// Stand-in for UnityEngine's Screen, SystemInfo and Handheld (Unity engine replacement): a 1280x720 screen (the
// setting GAME_SCREEN, e.g. "1920x1080", may give another size), a fixed device id, and movies
// that are recorded in the log instead of played.
using System;

namespace UnityEngine
{
    public enum FullScreenMovieControlMode { Hidden = 3 }
    public enum FullScreenMovieScalingMode { Fill = 3 }

    public static class Screen
    {
        static int w, h;

        static void Init()
        {
            if (w > 0) return;
            w = 1280; h = 720;
            string s = Environment.GetEnvironmentVariable("GAME_SCREEN");
            string[] parts = s?.ToLowerInvariant().Split('x');
            if (parts != null && parts.Length == 2 && int.TryParse(parts[0], out int pw) && int.TryParse(parts[1], out int ph) && pw > 0 && ph > 0)
            {
                w = pw; h = ph;
            }
        }

        public static int width { get { Init(); return w; } }
        public static int height { get { Init(); return h; } }
        public static bool lockCursor { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>One fixed id: this stand-in is one device.</summary>
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef01234567"; } }
    }

    public static class Handheld
    {
        /// <summary>No movie is shown: the call is recorded in the log and reported as played.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }
    }
}
