/*
 * Stand-in for the Unity engine's built-in components and services that the scripts call: time,
 * input, the screen, the application, PlayerPrefs (kept in one file), JsonUtility (by
 * Newtonsoft.Json), Resources (files beside the game's assembly), the log, the camera, 2D physics
 * bodies and colliders (contacts come from the host; nothing is simulated), renderers, the
 * animator (its clip events come from the host's scene data) and the audio source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
    }

    public enum KeyCode { Escape = 27, Space = 32 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    /// <summary>Input for one frame, set by the host from the typed line.</summary>
    public static class Input
    {
        internal static bool fire1;
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static readonly List<Touch> touches = new List<Touch>();

        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fire1;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key.ToString().ToLowerInvariant());
        public static bool GetKeyDown(string name) => keys.Contains(name);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        internal static void Clear()
        {
            fire1 = false;
            keys.Clear();
            touches.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, which reports the real display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum NetworkReachability { NotReachable }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static bool isEditor => false;
        public static string persistentDataPath => Engine.dataPath;
        /// <summary>
        /// Always NotReachable in this stub; Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;

        public static void Quit()
        {
            Engine.SendAll("OnApplicationQuit");
            Engine.quit = true;
        }

        /// <summary>
        /// Prints the address instead of opening it, as Unity would.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[opens " + url + "]");
    }

    /// <summary>Kept in one file, prefs.json, under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string File => Path.Combine(Engine.dataPath, "prefs.json");

        internal static void Load() => values = System.IO.File.Exists(File)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(System.IO.File.ReadAllText(File))
            : new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.TryGetValue(key, out object v) ? v.ToString() : string.Empty;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) ? Convert.ToInt32(v) : 0;
        public static void SetInt(string key, int value) => values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Engine.dataPath);
            System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            JsonConvert.PopulateObject(json, objectToOverwrite, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.* beside the game's assembly.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            // Only TextAsset is produced, so any other T gives null, unlike Unity, which also
            // loads sprites, clips and other assets.
            return file == null ? null : new TextAsset { name = path, bytes = System.IO.File.ReadAllBytes(file) } as T;
        }
    }

    public class Sprite : Object
    {
        internal Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object { }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    /// <summary>The log goes to Player.log in the data folder, as a phone's log does, not to the screen.</summary>
    public static class Debug
    {
        public static void Log(object message) => Engine.log.WriteLine(message);
        public static void LogError(object message)
        {
            Engine.log.WriteLine(message);
            Console.Error.WriteLine(message);
        }
        public static void LogException(Exception exception) => LogError(exception);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main => Engine.live.Where(go => go && go.tag == "MainCamera" && go.activeInHierarchy)
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// Always assumes an orthographic camera, unlike Unity, which also handles perspective
        /// projection.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position) => new Vector3(
            transform.position.x + (position.x - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height,
            transform.position.y + (position.y - 0.5f) * 2 * orthographicSize,
            transform.position.z + position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;

        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Read-only in this stub; Unity lets scripts set Physics2D.gravity.
        /// </summary>
        public static Vector2 gravity => new Vector2(0, -9.81f);

        /// <summary>Answers from the boxes of the enabled colliders on active objects.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) =>
            Engine.live.Where(go => go && go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider2D>())
                .Where(box => box.enabled && Math.Abs(box.transform.position.x + box.offset.x - point.x) * 2 <= box.size.x + size.x
                    && Math.Abs(box.transform.position.y + box.offset.y - point.y) * 2 <= box.size.y + size.y)
                .ToArray<Collider2D>();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Plays states by name. A clip that the scene gives events sends them to its object once the
    /// clip has played (half a second at speed 1), as the engine does for animation events.
    /// </summary>
    public class Animator : Behaviour
    {
        internal const float ClipLength = 0.5f;
        internal Dictionary<string, string[]> events = new Dictionary<string, string[]>();
        public float speed = 1f;
        internal string state;
        float played;

        public void Play(string stateName)
        {
            state = stateName;
            played = 0;
        }

        public void SetTrigger(string name) => Play(name);

        void Update()
        {
            if (state == null || !events.TryGetValue(state, out string[] names)) return;
            played += Time.deltaTime * speed;
            if (played < ClipLength) return;
            state = null;
            foreach (string name in names) gameObject.SendMessage(name, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets the flag, so isPlaying stays true until Stop, unlike Unity, where it turns
        /// false when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
