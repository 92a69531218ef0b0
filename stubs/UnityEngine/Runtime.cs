// Stand-in for Unity's runtime services: time, input, logging, player prefs, application, screen, quality.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float frameTime = 1 / 60f;
        public static float timeScale = 1, deltaTime, fixedDeltaTime = 0.02f, time, unscaledTime;
    }

    // Fed from outside between frames; a Down or Up holds for the one frame after the change.
    public static class Input
    {
        /// <summary>
        /// Unity throws for a button or axis that is not set up in the input settings; here any
        /// unknown name simply reads as not held, or as 0.
        /// </summary>
        static HashSet<string> held = new HashSet<string>(), was = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static void SetButton(string name, bool pressed)
        {
            if (pressed) held.Add(name);
            else held.Remove(name);
        }

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void PressKey(KeyCode key) => keys.Add(key);

        public static void ResetInputAxes()
        {
            held.Clear();
            was.Clear();
            axes.Clear();
            keys.Clear();
        }

        internal static void BeginFrame()
        {
            down = new HashSet<string>(held.Except(was));
            up = new HashSet<string>(was.Except(held));
            was = new HashSet<string>(held);
            keysDown = keys;
            keys = new HashSet<KeyCode>();
        }

        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButtonUp(string name) => up.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        /// <summary>
        /// In Unity the raw axis skips smoothing, so it can differ from GetAxis; here both return
        /// the same value.
        /// </summary>
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // Kept in a file, so that values last from one run to the next. The path is a setting:
    // the PLAYERPREFS environment variable, else PlayerPrefs.txt in the working folder.
    public static class PlayerPrefs
    {
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;

        public static string path
        {
            get => file;
            set { file = value; prefs = null; }
        }

        static Dictionary<string, object> Prefs => prefs ??= !File.Exists(file) ? new Dictionary<string, object>() :
            File.ReadAllLines(file).Select(l => l.Split('\t', 3)).ToDictionary(p => p[0], p => p[1] == "int" ? int.Parse(p[2]) :
                p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2]);

        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetFloat(string key, float value) => Prefs[key] = value;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteAll() => Prefs.Clear();

        public static void Save() => File.WriteAllLines(file, Prefs.Select(p =>
            $"{p.Key}\t{(p.Value is int ? "int" : p.Value is float ? "float" : "string")}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));
    }

    public static class Application
    {
        public static bool isPlaying = true;

        /// <summary>
        /// A Unity player closes after Quit; here it only sends OnApplicationQuit, saves prefs and
        /// clears isPlaying, and the caller keeps running.
        /// </summary>
        public static void Quit()
        {
            foreach (var b in Engine.behaviours.ToList()) Engine.Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            isPlaying = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity lists the monitor's real modes; this stub always returns these five sizes.
        /// </summary>
        public static Resolution[] resolutions => new[] { (1280, 720), (1366, 768), (1600, 900), (1920, 1080), (2560, 1440) }
            .Select(r => new Resolution { width = r.Item1, height = r.Item2 }).ToArray();
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
        public static bool fullScreen = true;
        public static int width => currentResolution.width;
        public static int height => currentResolution.height;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }
}
