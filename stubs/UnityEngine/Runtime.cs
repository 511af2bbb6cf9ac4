// Stand-in for the Unity engine (not rebuilt): time, keys and GUI events, saved preferences, the
// application, JSON, the log and the device type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame time times timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
        /// <summary>Scaled time since the start; WaitForSeconds, Invoke and timed Destroy run on it.</summary>
        public static float time;
    }

    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow, DownArrow, RightArrow, LeftArrow, Escape, Space, Return
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public class Event
    {
        public static Event current;
        public bool isKey;
        public KeyCode keyCode;
    }

    /// <summary>Kept in a file under persistentDataPath, written by Save and when the game quits.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store;
        static string Path => System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Prefs => store ??= File.Exists(Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Path)) : new Store();
        internal static void Unload() => store = null;

        public static string GetString(string key) => Prefs.strings.TryGetValue(key, out string value) ? value : "";
        public static int GetInt(string key) => Prefs.ints.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => Prefs.strings.ContainsKey(key) || Prefs.ints.ContainsKey(key);

        public static void SetString(string key, string value)
        {
            Prefs.ints.Remove(key);
            Prefs.strings[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            Prefs.strings.Remove(key);
            Prefs.ints[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path, JsonSerializer.Serialize(Prefs));
        }
    }

    public static class Application
    {
        /// <summary>
        /// This path is settable and relative to the working directory by default, whereas Unity's
        /// is read-only and set per platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = "save";

        /// <summary>Saves the preferences and asks the host to stop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// With IncludeFields, public properties are written and read too, and private fields
        /// marked SerializeField are not, whereas Unity's JsonUtility handles public fields and
        /// SerializeField fields only.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum DeviceType
    {
        Handheld,
        Desktop
    }

    public static class SystemInfo
    {
        public static DeviceType deviceType { get; set; } = DeviceType.Desktop;
    }
}
