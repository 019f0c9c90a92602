// Stand-in for the rest of the Unity engine that the scripts call: values, assets, settings, the
// device (an Android phone, 1334 x 750, Chinese), PlayerPrefs in a file, sound, and the Java bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color black => new Color { a = 1 };
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger unityLogger = new Logger();

        public static void LogError(object message)
        {
            if (unityLogger.logEnabled) Console.WriteLine("error: " + message);
        }
    }

    /// <summary>Kept in a file (PLAYERPREFS, else PlayerPrefs.txt), read at first use, written on every Set.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, string> prefs => data ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }
    public enum SystemLanguage { Chinese, ChineseSimplified, English }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
    }

    public static class Screen
    {
        public static int width => 1334;
        public static int height => 750;
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class GL
    {
        /// <summary>
        /// The body is empty, so nothing is cleared, whereas Unity's GL.Clear clears the current
        /// render target.
        /// </summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : MonoBehaviour
    {
        /// <summary>
        /// Prints the clip's name and plays no audio; a null clip throws here on clip.name, whereas
        /// Unity does not throw for it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspectorAttribute : Attribute { }

    /// <summary>Hands each call to the Java side's stand-in of the class it names (in stubs/Java).</summary>
    public class AndroidJavaClass
    {
        readonly Type type;
        /// <summary>
        /// Type.GetType looks the name up as a .NET type in the calling assembly or the core
        /// library and throws if none is found, whereas Unity resolves a Java class through JNI.
        /// </summary>
        public AndroidJavaClass(string className) { type = Type.GetType(className, true); }
        public void CallStatic(string methodName, params object[] args) => type.GetMethod(methodName).Invoke(null, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)type.GetMethod(methodName).Invoke(null, args);
    }
}
