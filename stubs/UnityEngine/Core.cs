// Stand-in for the rest of the Unity engine that the scripts call: math, input, saved keys,
// resources, audio, physics bodies and the Android bridge. The engine and the device are not rebuilt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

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

        public static Vector3 zero => new Vector3(0, 0, 0);

        internal N.Vector3 N => new N.Vector3(x, y, z);

        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    // Euler angles in degrees, applied about z, then x, then y, as in Unity.
    public struct Quaternion
    {
        const float Degrees = MathF.PI / 180;
        N.Quaternion q;

        Quaternion(N.Quaternion q) => this.q = q;

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        public static Quaternion Euler(Vector3 euler) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * Degrees, euler.x * Degrees, euler.z * Degrees));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(N.Vector3.Transform(point.N, rotation.q));

        public Vector3 eulerAngles
        {
            get
            {
                float x = MathF.Asin(Mathf.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
                float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Wrap(x), Wrap(y), Wrap(z));
            }
        }

        static float Wrap(float radians) => (radians / Degrees % 360 + 360) % 360;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is excluded.
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Saved keys, kept in memory for the program's life.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity saves PlayerPrefs to disk between runs. Here the keys are gone when the program
        /// ends, and Engine.Reset clears them too.
        /// </summary>
        static readonly Dictionary<string, int> keys = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => keys.TryGetValue(key, out int value) ? value : defaultValue;

        public static int GetInt(string key) => GetInt(key, 0);

        public static void SetInt(string key, int value) => keys[key] = value;

        public static bool HasKey(string key) => keys.ContainsKey(key);

        public static void DeleteAll() => keys.Clear();
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();

        /// <summary>
        /// An axis name that was never set reads as 0 here. Unity throws an ArgumentException for
        /// an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);

        // For the host: what the player does with the device.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetButton(string buttonName, bool down)
        {
            if (down)
            {
                buttons.Add(buttonName);
            }
            else
            {
                buttons.Remove(buttonName);
            }
        }
    }

    public static class Resources
    {
        // One asset for each file under Resources/<path> beside the running program, named after
        // the file, in name order.
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public static class Application
    {
        // Raised by Quit; the host ends on it.
        public static event Action quitting;

        /// <summary>
        /// This is the entry assembly's name, whereas Unity returns the app's bundle identifier.
        /// </summary>
        public static string identifier => Assembly.GetEntryAssembly()?.GetName().Name;

        public static void Quit() => quitting?.Invoke();

        // Nothing here can open an address: it is printed.
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("Sound " + clip.name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class CanvasRenderer
    {
        float alpha = 1;

        public void SetAlpha(float alpha) => this.alpha = alpha;

        public float GetAlpha() => alpha;
    }

    public class Collider : Component
    {
    }

    // Stands on the ground plane y = 0.
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            isGrounded = position.y <= 0;
            if (isGrounded)
            {
                position.y = 0;
            }
            transform.position = position;
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    // The Android activity is a host too: each call on it is printed.
    public class AndroidJavaObject
    {
        protected readonly string name;

        public AndroidJavaObject(string name) => this.name = name;

        public void Call(string methodName, params object[] args) => Debug.Log("Android " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>
        /// Any field name gives a new object named after the class and field, whereas Unity reads
        /// the actual Java static field.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(name + "." + fieldName);
    }
}
