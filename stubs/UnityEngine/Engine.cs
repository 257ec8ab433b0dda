// Stand-in for Unity's Time, Input, KeyCode, Debug, Application, Cursor and AudioListener.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        // One frame is one physics step.
        public static float deltaTime
        {
            get { return Host.Step; }
        }
    }

    /// <summary>
    /// Only ten keys, numbered from 0, unlike Unity's KeyCode with many more keys and other values.
    /// </summary>
    public enum KeyCode
    {
        Return,
        Space,
        LeftShift,
        UpArrow,
        DownArrow,
        A,
        D,
        E,
        S,
        W
    }

    // The host says which keys are held; Down and Up compare this frame with the one before.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> now = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();

        internal static void NextFrame()
        {
            before = now;
            now = new HashSet<KeyCode>(held);
        }

        public static bool anyKey
        {
            get { return now.Count > 0; }
        }

        public static bool GetKey(KeyCode key)
        {
            return now.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return now.Contains(key) && !before.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !now.Contains(key) && before.Contains(key);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws here, where Unity logs "Null".
        /// </summary>
        public static void Log(object message)
        {
            Host.Report(message.ToString());
        }
    }

    public static class Application
    {
        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
