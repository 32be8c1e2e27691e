// Stand-in for UnityEngine.Time (Unity engine replacement): game time advanced by the engine step.
namespace UnityEngine
{
    public static class Time
    {
        static float levelLoadTime;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Here this is the sum of the steps passed to Advance, so it stands still when steps stop
        /// and Restart sets it back to 0, while Unity's realtimeSinceStartup follows the real
        /// clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledTime += seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void LevelLoaded() { levelLoadTime = time; }

        internal static void Restart()
        {
            time = deltaTime = unscaledTime = levelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
