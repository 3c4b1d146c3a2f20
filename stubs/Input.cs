// Stand-in for the engine: keys, time, cursor and the application, as records that a host sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, R, S, W, Alpha1, Alpha2, Alpha3, Escape, Mouse0, Mouse1
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> last = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && last.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// Scales deltaTime from the next frame on.
        /// </summary>
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host ends when it sees it.
        /// </summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }
}
