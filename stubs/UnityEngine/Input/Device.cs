// Stand-in for UnityEngine's Screen, SystemInfo and Handheld (Unity engine replacement): a 1280x720 screen (the
// setting GAME_SCREEN, e.g. "1920x1080", may give another size), a device id derived from this machine, and movies
// that are recorded in the log instead of played.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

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
        static string id;

        /// <summary>A stable id for this machine: the SHA-1 (hex) of its machine id, or of its host name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                string seed = null;
                try { if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim(); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                if (string.IsNullOrEmpty(seed)) seed = Environment.MachineName;
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
                var sb = new StringBuilder();
                foreach (byte b in hash) sb.Append(b.ToString("x2"));
                id = sb.ToString();
                return id;
            }
        }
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
