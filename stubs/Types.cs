// Stand-in for the rest of the Unity engine that the game's scripts use: values, time, the
// device, the log, PlayerPrefs kept in a file, WWW for local files and Social sign-in. It is not
// Unity and has no renderer, network or device behind it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        /// <summary>
        /// t is clamped to 0..1; at 1 the result is exactly b.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x * (1 - t) + b.x * t, a.y * (1 - t) + b.y * t, a.z * (1 - t) + b.z * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color black { get { return new Color { a = 1 }; } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    /// <summary>
    /// There is no renderer: a material's values go nowhere.
    /// </summary>
    public class Material : Object
    {
        public void SetFloat(string name, float value)
        {
        }
    }

    /// <summary>
    /// isPlaying stays true for the clip's length of game time after Play.
    /// </summary>
    public class Animation : Behaviour
    {
        /// <summary>
        /// Stand-in for the clip's length, in seconds.
        /// </summary>
        public float length = 0.5f;
        private float end = -1;

        public bool isPlaying { get { return Time.time < end; } }

        public bool Play()
        {
            end = Time.time + length;
            return true;
        }
    }

    /// <summary>
    /// A frame is 1/60 s of real time; game time moves by that times timeScale.
    /// </summary>
    public static class Time
    {
        private const float frame = 1f / 60f;
        public static float timeScale = 1;

        public static float deltaTime { get; private set; }

        public static float time { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        public static int frameCount { get; private set; }

        internal static void Tick()
        {
            frameCount++;
            deltaTime = frame * timeScale;
            time += deltaTime;
            realtimeSinceStartup += frame;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// This is a player, not the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>
        /// Stand-in: tests may set it.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public class HideInInspector : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
        }
    }

    /// <summary>
    /// Kept in one JSON file, named by the environment variable PLAYERPREFS_FILE (playerprefs.json
    /// otherwise), written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs;
        private static string path;

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                    path = string.IsNullOrEmpty(path) ? "playerprefs.json" : path;
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(path))
                    {
                        foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                        {
                            prefs[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
                        }
                    }
                }
                return prefs;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    /// <summary>
    /// There is no network: a file:// URL or a local path is read, anything else fails and leaves
    /// texture null.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url)
        {
            string local = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            if (!local.Contains("://") && File.Exists(local))
            {
                texture = new Texture2D();
            }
        }

        public Texture2D texture { get; private set; }

        public override bool keepWaiting { get { return false; } }
    }

    /// <summary>
    /// Sign-in goes through the active platform, which PlayGamesPlatform.Activate() sets.
    /// </summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
