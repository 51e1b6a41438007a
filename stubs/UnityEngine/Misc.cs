// Stand-in of the Unity engine (not Unity's code): application, preferences, time, input, screen,
// log, math and the value types that the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        // Set by the host: recordings and PlayerPrefs go there.
        public static string persistentDataPath = dataPath;
        /// <summary>
        /// Stays LinuxPlayer unless the host assigns it, while Unity's platform is a read-only
        /// property reporting the real runtime.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        // There is no browser: the URL is logged.
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        // The stand-in loads no scene: the level is logged and the current one stays.
        public static void LoadLevel(int index) { Debug.Log("LoadLevel " + index); }
    }

    // Kept in a file under persistentDataPath, so a value survives a restart.
    public static class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Load()
        {
            return System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return Load().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        /// <summary>
        /// Writes the file at once on every call, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value.ToString();
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, D, E, F, G, H, I, J, K, L, O, P, Q, R, S, T, U, W, Y, Z
    }

    public class Gyroscope
    {
        public bool enabled;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static readonly Gyroscope gyro = new Gyroscope();

        // True for the one frame after the host pressed the key.
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields that the host can set, while Unity's Screen.width and height are read-only
        /// properties that follow the window.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Mathf
    {
        public static float Log(float f, float p) { return (float)Math.Log(f, p); }
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public override string ToString() { return "RGBA(" + r.ToString("0.00") + ", " + g.ToString("0.00") + ", " + b.ToString("0.00") + ", " + a.ToString("0.00") + ")"; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }
}
