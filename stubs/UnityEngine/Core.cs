// Stand-in for UnityEngine's services: Time, Debug, Input, Application, PlayerPrefs, JsonUtility,
// SystemInfo, Resources, Physics, RenderSettings and the coroutine yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1;

        internal static void Advance()
        {
            frameCount++;
            deltaTime = StandIn.FrameTime * timeScale;
            time += deltaTime;
            // realtimeSinceStartup grows by the fixed frame time each frame here, not by
            // wall-clock time as in Unity, so it stays in step with frameCount.
            realtimeSinceStartup += StandIn.FrameTime;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public enum KeyCode { None, A, D, S, W, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    /// <summary>Keys and touches are set by the start or a test (SetKey, SetTouch) for the frames to come.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Holds or lets go of a key; a key held down counts as pressed for the next frame only.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) pressed.Add(key);
            if (!down) held.Remove(key);
        }

        /// <summary>A touch for the next frame, then it ends.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 deltaPosition) =>
            touches.Add(new Touch { phase = phase, deltaPosition = deltaPosition });

        internal static void EndFrame()
        {
            pressed.Clear();
            touches.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>Under the user's home; the UNITY_STANDIN_DATA environment variable moves it.</summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin");
    }

    /// <summary>Kept in memory and written to a file in Application.persistentDataPath by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values =>
            values ??= File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();

        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>
        /// Only Save writes the file in this stub. Unity also writes preferences on application
        /// quit, so here anything set after the last Save is lost once Unload drops the cache.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        internal static void Unload() => values = null;
    }

    /// <summary>Public and [SerializeField] fields through System.Text.Json; FromJson calls no constructor.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))) yield return f;
        }

        public static string ToJson(object obj)
        {
            var json = new JsonObject();
            // Each field's value goes through System.Text.Json, so a nested object writes its
            // public fields and properties and drops its private [SerializeField] fields. Unity's
            // JsonUtility keeps those fields and ignores properties.
            foreach (var f in Fields(obj.GetType())) json[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, options);
            return json.ToJsonString();
        }

        public static T FromJson<T>(string json)
        {
            var obj = RuntimeHelpers.GetUninitializedObject(typeof(T));
            using var doc = JsonDocument.Parse(json);
            foreach (var f in Fields(typeof(T)))
                if (doc.RootElement.TryGetProperty(f.Name, out var v)) f.SetValue(obj, v.Deserialize(f.FieldType, options));
            return (T)obj;
        }
    }

    public static class SystemInfo
    {
        /// <summary>Stable on one machine: a hash of the machine and user name.</summary>
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
    }

    /// <summary>There are no assets: LoadAll finds nothing.</summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) => new T[0];
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class RenderSettings
    {
        public static Color fogColor;
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal object waitFor;
        internal int frame;
        internal float until;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
