// Stand-in for the Unity engine's services: Time, Input, Screen, Camera, Application, Handheld,
// Debug, PlayerPrefs (kept in a file under the folder named by GAME_DATA_DIR) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime => Engine.FrameTime;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>One finger (mouse button 0) and keys held for a frame, set by the host.</summary>
    public static class Input
    {
        static bool held, down;
        static readonly HashSet<string> keys = new HashSet<string>();
        public static Vector3 mousePosition { get; private set; }

        public static void Touch(float x, float y) { held = true; down = true; mousePosition = new Vector3(x, y, 0); }
        public static void Move(float x, float y) => mousePosition = new Vector3(x, y, 0);
        public static void Release() { held = false; down = false; }
        public static void PressKey(string name) => keys.Add(name);

        /// <summary>
        /// Only button 0 is tracked, so any other button reads false, unlike Unity, which reports
        /// the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKey(string name) => keys.Contains(name);

        internal static void EndFrame() { down = false; keys.Clear(); }
        internal static void Reset() { held = down = false; keys.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                var g = GameObject.FindGameObjectWithTag("MainCamera");
                return g ? g.GetComponent<Camera>() : null;
            }
        }

        /// <summary>Orthographic view centred on the camera: the screen's height spans 2 × size units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, p.z);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string temporaryCachePath
        {
            get { string p = Path.Combine(PlayerPrefs.Folder, "cache"); Directory.CreateDirectory(p); return p; }
        }
        /// <summary>
        /// The URL is only printed and nothing is opened, unlike Unity, which hands it to the
        /// system.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
        public static void Quit() { Console.WriteLine("application quit"); Engine.QuitRequested = true; }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("vibrate");
    }

    /// <summary>Prints log lines; a line repeated on end is printed once with a count.</summary>
    public static class Debug
    {
        static string last;
        static int repeats;
        public static void Log(object message) => Write("log: " + message);
        public static void LogWarning(object message) => Write("warning: " + message);
        public static void LogError(object message) => Write("error: " + message);
        static void Write(string line)
        {
            if (line == last) { repeats++; return; }
            if (repeats > 0) Console.WriteLine($"  (repeated {repeats} more times)");
            last = line; repeats = 0;
            Console.WriteLine(line);
        }
    }

    /// <summary>Values kept in prefs.json under the folder that GAME_DATA_DIR names (default ./data).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        public static string Folder => Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string d && d != "" ? d : "data";
        static string FilePath => Path.Combine(Folder, "prefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        internal static void Reload() => values = null;

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, JsonSerializer.SerializeToElement(value));
        public static void SetString(string key, string value) => Set(key, JsonSerializer.SerializeToElement(value));
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }

        /// <summary>
        /// Every change writes prefs.json at once, unlike Unity, which keeps changes in memory
        /// until Save or a normal quit.
        /// </summary>
        static void Set(string key, JsonElement value) { Values[key] = value; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// IncludeFields lets public properties be written and read as well as fields, unlike
        /// Unity's JsonUtility, which handles only serializable fields.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }
}
