// Stand-in for the Unity engine (plain): time, application, logging to the console, PlayerPrefs
// kept for the process, random numbers, input, math and value types, assets as blank
// placeholders, audio clips that hold their samples, and the microphone as a device stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public static class Application
    {
        internal static bool quitting;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static bool isPlaying { get { return !quitting; } }
        /// <summary>
        /// Only sets the flag that isPlaying and PlayerLoop.Run read, so Run stops after its
        /// current frame and the process goes on; in a Unity player, Quit closes the application.
        /// </summary>
        public static void Quit() { quitting = true; }
        internal static void Log(string message, LogType type)
        {
            Console.WriteLine(message);
            logMessageReceived?.Invoke(message, "", type);
        }
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message?.ToString(), LogType.Log); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Application.Log(message?.ToString(), LogType.Warning); }
        public static void LogError(object message) { Application.Log(message?.ToString(), LogType.Error); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception e) { Application.Log(e.ToString(), LogType.Exception); }
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T def) { return values.TryGetValue(key, out var v) && v is T t ? t : def; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Does nothing, as the values live only in the dictionary above; Unity's Save writes the
        /// modified preferences to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        /// <summary>max is excluded, as in Unity.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>The device's input: the host presses keys for one frame and sets the accelerometer.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static void PressKey(KeyCode key) { down.Add(key); }
        internal static void EndFrame() { down.Clear(); }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(); } }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size { get { return new Vector2(width, height); } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size held in plain fields that any code can change; Unity's
        /// Screen.width and height are read-only and report the current screen or window.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always 0 here, while Unity reports the identifier of the actual graphics device.
        /// </summary>
        public static int graphicsDeviceID { get { return 0; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class AnimationState { }

    /// <summary>Blank placeholder art.</summary>
    public class Texture : Object
    {
        public int width = 1;
        public int height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// rect and pivot are ignored and the sprite keeps only its texture; Unity's sprite takes
        /// its area of the texture and its pivot from them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    /// <summary>
    /// Load never gives null here, even for a path with nothing behind it, whereas Unity's
    /// Resources.Load returns null when no asset is found.
    /// </summary>
    public static class Resources
    {
        /// <summary>Every asset is a blank placeholder image, as Unity loads an imported picture, named by its path.</summary>
        public static Object Load(string path) { return new Texture2D(1, 1) { name = path }; }
    }

    public enum SystemLanguage { Chinese = 6, English = 10 }

    public static class WWW
    {
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
    }

    /// <summary>Holds its samples; nothing is played.</summary>
    public class AudioClip : Object
    {
        float[] data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0 : (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] buffer, int offsetSamples)
        {
            Array.Copy(data, offsetSamples * channels, buffer, 0, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
            return true;
        }

        public bool SetData(float[] buffer, int offsetSamples)
        {
            Array.Copy(buffer, 0, data, offsetSamples * channels, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only logs the clip's name and length in seconds; Unity creates a temporary audio source
        /// at the position, plays the clip and removes the source afterwards.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.LogFormat("Play clip {0} ({1} s)", clip.name, clip.length); }
    }

    /// <summary>
    /// The device's microphone: a recording holds the samples the host has put in <see cref="input"/>,
    /// as many as the recording time has let through.
    /// </summary>
    public static class Microphone
    {
        public static float[] input = new float[0];
        static AudioClip clip;
        static float startTime;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            clip.SetData(input, 0);
            startTime = Time.unscaledTime;
            return clip;
        }

        public static bool IsRecording(string deviceName) { return clip != null; }

        public static int GetPosition(string deviceName)
        {
            if (clip == null) return 0;
            return Math.Min(Math.Min(input.Length, clip.samples), (int)((Time.unscaledTime - startTime) * clip.frequency));
        }

        public static void End(string deviceName) { clip = null; }
    }
}
