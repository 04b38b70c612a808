// Stands in for the Unity engine's value types, clock, prefs, audio, animation, physics,
// coroutine waits, downloads, gizmos and the Android bridge: each does the plain thing its
// callers in src/ rely on; nothing is drawn, played or shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color red = new Color { r = 1, a = 1 };

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        /// <summary>The frame's step times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        /// <summary>Scaled time since the scene started.</summary>
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>In memory; MusicOn and SoundOn come from a main menu that is not here, so the host sets them.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void Save() { }
    }

    /// <summary>The editor's scene view is not here: it prints what it is asked to draw.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine("Gizmos.DrawSphere " + center + " radius " + radius + " " + color);
        }
    }

    /// <summary>The phone's browser is not here: it prints the link it is asked to open.</summary>
    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    /// <summary>Plays nothing; whether it would play is readable.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { isPlaying = true; }
    }

    /// <summary>Draws nothing; the clip last asked for is readable.</summary>
    public class Animation : Behaviour
    {
        public string clipName;
        public bool isPlaying { get; private set; }

        public void CrossFade(string animation, float fadeLength) { clipName = animation; isPlaying = true; }
        public void Play() { isPlaying = true; }
    }

    /// <summary>No physics runs: the force added is kept where a run can read it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 force;
        public bool isKinematic;

        public void AddForce(Vector3 added) { force = force + added; }
    }

    public class Collision
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>A real HTTP GET; it takes the machine's usual proxy setting.</summary>
    public class WWW
    {
        readonly Task<string> request;

        public WWW(string url)
        {
            request = new HttpClient().GetStringAsync(url);
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
        public string error { get { return !isDone || request.IsCompletedSuccessfully ? null : request.Exception.InnerException.Message; } }
    }

    /// <summary>Stands in for the Android activity that hosts the ad SDKs: it prints each call with its arguments; no ad is shown.</summary>
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName);
        }
    }
}
