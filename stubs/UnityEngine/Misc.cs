// Stands in for the Unity engine: Debug, PlayerPrefs, Resources, Screen, Input, Physics, SystemInfo, render settings and enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // one line each on the console's error stream
    public sealed class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    // Kept in persistentDataPath/playerprefs.json, read at first use, written on every Set and on Save.
    public sealed class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string file { get { return Path.Combine(EngineHost.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, object> load()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (File.Exists(file))
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
            return values;
        }

        internal static void clearCache() { values = null; }

        public static void SetString(string key, string value) { load()[key] = value; Save(); }
        public static void SetInt(string key, int value) { load()[key] = value; Save(); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return load().TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static int GetInt(string key, int defaultValue) { return load().TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(load()));
        }
    }

    // A text file under EngineHost.resourcesPath gives a TextAsset; "Audio/..." an AudioClip; ".../materials/..." a Material;
    // anything else a placeholder prefab (outside the scene) holding the project's component named like the path's last part.
    public sealed class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object cached) && Object.alive(cached)) return cached;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            Object asset = null;
            foreach (string ext in new[] { ".txt", ".json", ".bytes" })
            {
                string f = Path.Combine(EngineHost.resourcesPath, path + ext);
                if (asset == null && File.Exists(f)) asset = new TextAsset { text = File.ReadAllText(f) };
            }
            if (asset == null && path.StartsWith("Audio/")) asset = new AudioClip();
            if (asset == null && path.ToLowerInvariant().Contains("materials/")) asset = new Material();
            // Unity's Resources.Load gives null for a path with no asset, but here such a path
            // gives a new placeholder prefab, so this never returns null.
            if (asset == null)
            {
                GameObject prefab = new GameObject(last, false);
                Type t = EngineHost.findType(last, true);
                if (t != null && !t.IsAbstract) EngineHost.addComponent(prefab, t);
                asset = prefab;
            }
            asset.name = last;
            loaded[path] = asset;
            return asset;
        }

        /// <summary>
        /// This returns an operation that is already done and unloads nothing, unlike Unity, which
        /// frees assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        internal static void clearCache() { loaded.Clear(); }
    }

    public sealed class Screen
    {
        /// <summary>
        /// The size is fixed here, unlike Unity, which reports the real screen.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    // no touches; the keys released are the ones the host lists in EngineHost.keysUp
    public sealed class Input
    {
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool GetKeyUp(KeyCode key) { return EngineHost.keysUp.Contains(key); }
    }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
    }

    // No geometry: a ray hits only the collider under the finger of the tap being played (touched, which the host's
    // world tap sets), when it is on and its layer is in the mask.
    public static class Physics
    {
        public static Collider touched;

        /// <summary>
        /// The ray and the distance are ignored here, while Unity tests them against the colliders
        /// in the scene.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            if (!Object.alive(touched) || !touched.enabled || !touched.gameObject.activeInHierarchy || (layerMask & (1 << touched.gameObject.layer)) == 0) return false;
            hitInfo.hit = touched;
            return true;
        }
    }

    public struct RaycastHit
    {
        internal Collider hit;
        public Collider collider { get { return hit; } }
    }

    // set as the scene file held it (an int of layer bits)
    public struct LayerMask
    {
        int mask;
        public int value { get { return mask; } }
        public static implicit operator LayerMask(int pValue) { return new LayerMask { mask = pValue }; }
    }

    public sealed class SystemInfo
    {
        /// <summary>
        /// Eight of these members return fixed values, where Unity reports the running device.
        /// </summary>
        public static string deviceModel { get { return "StandIn"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static int graphicsMemorySize { get { return 256; } }
        public static int graphicsPixelFillrate { get { return 0; } }
        public static int graphicsShaderLevel { get { return 20; } }
        public static int systemMemorySize { get { return 1024; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string processorType { get { return "Generic"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public sealed class Handheld
    {
        /// <summary>
        /// The bodies are empty here, while on Unity's handheld platforms these show and hide the
        /// activity indicator.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public sealed class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static Color ambientLight { get; set; }
        public static float haloStrength { get; set; }
        public static float flareStrength { get; set; }
        public static Material skybox { get; set; }
    }

    public sealed class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum TextureFormat { RGB24 = 3 }
    public enum KeyCode { Escape = 27 }
    public enum TouchPhase { Began = 0 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
    public enum RuntimePlatform { Android = 11 }
    public enum DeviceType { Handheld = 1 }
    public enum AndroidActivityIndicatorStyle { Small = 1 }
}
