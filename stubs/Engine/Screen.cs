// Stand-in for UnityEngine.Screen: a fixed 1280x720 landscape screen keeping the flags the game sets.
namespace UnityEngine
{
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        /// <summary>
        /// Setting a portrait orientation leaves width and height unchanged, unlike Unity on a
        /// device.
        /// </summary>
        public static ScreenOrientation orientation = ScreenOrientation.Landscape;
        public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true, autorotateToPortrait, autorotateToPortraitUpsideDown;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
