// Stand-in for UnityEngine.Time: advanced only by Player.RunFrame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        // The sum of the frames' unscaled delta times (the stand-in's clock).
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // Not capped by a maximum delta time, unlike Unity's deltaTime.
            deltaTime = dt * timeScale;
            now += (double)dt * timeScale;
            realtimeSinceStartup += dt;
        }

        internal static void Clear()
        {
            now = 0;
            deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
