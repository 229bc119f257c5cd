// Stand-in for the Unity engine (headless): Debug (to the console), Application (data folder beside
// the program, GAMECLIENT_DATA moves it), Input (mouse and keys set by the player or tests).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void Break() { Console.Error.WriteLine("Debug.Break"); }    // no editor to pause
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAMECLIENT_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppContext.BaseDirectory, "Data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL: " + url); }     // no browser
        public static void Quit() { EngineLoop.QuitRequested = true; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static Vector3 s_v3Mouse, s_v3NextMouse;
        static bool s_bHeld, s_bNextHeld, s_bDown, s_bUp;
        static readonly HashSet<KeyCode> s_setKeys = new HashSet<KeyCode>(), s_setKeysHeld = new HashSet<KeyCode>(), s_setKeysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return s_v3Mouse; } }
        public static bool GetMouseButton(int button) { return button == 0 && s_bHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_bDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_bUp; }
        public static bool GetKey(KeyCode key) { return s_setKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_setKeysDown.Contains(key); }

        // The left button and pointer as they are from the next frame on (one change per frame).
        public static void SetMouse(Vector3 position, bool pressed)
        {
            s_v3NextMouse = position;
            s_bNextHeld = pressed;
        }
        public static void SetKey(KeyCode key, bool held)
        {
            if (held) s_setKeys.Add(key); else s_setKeys.Remove(key);
        }

        internal static void NextFrame()
        {
            s_v3Mouse = s_v3NextMouse;
            s_bDown = s_bNextHeld && !s_bHeld;
            s_bUp = !s_bNextHeld && s_bHeld;
            s_bHeld = s_bNextHeld;
            // A key is down on the first frame it is seen held.
            s_setKeysDown.Clear(); s_setKeysDown.UnionWith(s_setKeys); s_setKeysDown.ExceptWith(s_setKeysHeld);
            s_setKeysHeld.Clear(); s_setKeysHeld.UnionWith(s_setKeys);
        }
        internal static void Clear()
        {
            s_v3Mouse = s_v3NextMouse = Vector3.zero;
            s_bHeld = s_bNextHeld = s_bDown = s_bUp = false;
            s_setKeys.Clear(); s_setKeysHeld.Clear(); s_setKeysDown.Clear();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.UI { }      // imported by one file; nothing is used from it
