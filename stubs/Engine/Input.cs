// Stand-in for UnityEngine.Input: keys and taps given by Player.PressKey / Player.Tap, for one frame.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, Menu = 319, Mouse0 = 323
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Player.keysNow.Contains(key) || (key == KeyCode.Mouse0 && Player.tapNow); }
        public static int touchCount { get { return Player.tapNow ? 1 : 0; } }
        // A tap presses and releases the left button within its frame.
        public static bool GetMouseButtonDown(int button) { return button == 0 && Player.tapNow; }
    }
}
