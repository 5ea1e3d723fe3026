// Stand-in for the Unity engine's static services (UnityEngine): input, time, settings, physics
// queries, scene loading and downloads, with the members that the scripts call. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public enum KeyCode { Alpha1, Alpha2, E, Escape }

    // Set by the host: down and up hold for the frame in which the button changed.
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; } = new Vector3(400, 300, 0);
        internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static KeyCode? key;

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode k) => key == k;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    // Kept for the run.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loaded;
        public static void LoadLevel(string name) => Engine.pending = name;
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void Quit() { Engine.quit = true; Debug.Log("Application quit"); }
    }

    public static class QualitySettings
    {
        internal static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; Debug.Log("Quality level: " + index); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 direction) => Debug.Log("Gizmo ray " + color + " from " + from + " along " + direction);
    }

    // The legacy multiplayer server is not rebuilt: the object is made here.
    public static class Network
    {
        public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation, int group) => Object.Instantiate(prefab, position, rotation);
    }

    public class WaitForSeconds
    {
        internal double until;
        public WaitForSeconds(float seconds) { until = Engine.time + seconds; }
    }

    // Downloads at once (http(s) or file://); a coroutine that yields it goes on the next frame.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text = string.Empty;

        public WWW(string url)
        {
            try { text = url.StartsWith("file:") ? File.ReadAllText(new Uri(url).LocalPath) : http.GetStringAsync(url).Result; }
            catch (Exception) { }
        }
    }

    public static class Physics
    {
        // The nearest box of an active collider off layer 2 (Ignore Raycast) that the ray enters.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            foreach (var c in Engine.Active<Collider>())
            {
                if (c.gameObject.layer == 2)
                    continue;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float lo = c.transform.position[i] - c.transform.localScale[i] / 2, hi = lo + c.transform.localScale[i];
                    float t1 = (lo - ray.origin[i]) / ray.direction[i], t2 = (hi - ray.origin[i]) / ray.direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near >= 0 && near <= maxDistance)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * near };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
