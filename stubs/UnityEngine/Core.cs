// Stand-in for the Unity engine: time, input, log, application settings, PlayerPrefs, JSON, WWW,
// Resources (text assets from Resources/, blank placeholders for the art the repository lacks) and the plain parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// These classes only mirror Unity's surface: values are fixed or come from the static Engine
    /// driver, nothing is rendered, simulated or played, and several calls only record what they
    /// are given.
    /// </summary>
    public static class Time
    {
        public static float time { get { return Engine.time; } }
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
        public static float realtimeSinceStartup { get { return Engine.realtime; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public enum KeyCode { None, Escape, Space, Return }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) { return Engine.MouseDown(button); }
        public static bool GetKeyUp(KeyCode key) { return Engine.KeyUp(key); }
    }

    public static class Debug
    {
        static void Write(string level, object message)
        {
            string line = level + message;
            Engine.Logs.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception e) { Write("Exception: ", e); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsEditor, OSXEditor }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.PersistentDataPath); return Engine.PersistentDataPath; } }
        public static string streamingAssetsPath { get { return Engine.StreamingAssetsPath; } }
        /// <summary>
        /// Always LinuxPlayer, unlike Unity, which reports the platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string identifier = "com.standin.game";
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always NotReachable, where Unity reports the device's current connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    /// <summary>Kept in a file under persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        internal static string loadedFrom;
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // The whole table is written to disk on every set, where Unity writes PlayerPrefs on
            // Save or on quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue; }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in device"; } }
    }

    /// <summary>Fields, as Unity serializes them, through System.Text.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Public fields and public properties are read, but private fields are not, even with
        /// SerializeField; Unity's JsonUtility reads public and [SerializeField] fields and no
        /// properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    /// <summary>Reads a file path or a URL for real when made; a yield on it then goes on.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public readonly string url;
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
        /// <summary>
        /// The request completes, blocking, inside the constructor, so isDone is true at once;
        /// Unity's WWW downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                    using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    {
                        HttpResponseMessage r = client.GetAsync(url).GetAwaiter().GetResult();
                        bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                else bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
            }
            catch (Exception e) { error = e.Message; }
        }
        public void Dispose() { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }
    public class AudioClip : Object { }
    public class ScriptableObject : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            GameObject prefab = Engine.FindPrefab(path);
            if (prefab != null) return type == typeof(GameObject) || type == typeof(Object) ? prefab : prefab.GetComponent(type);
            string dir = Path.Combine(Engine.ResourcesPath, Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file != null && (type == typeof(TextAsset) || type == typeof(Object)))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            // A path with neither prefab nor file gives a blank placeholder, cached by type and
            // path and remade once destroyed, where Unity's Resources.Load returns null; only
            // TextAsset still gives null.
            if (type == typeof(TextAsset)) return null;
            Object blank;
            string key = type.Name + ":" + path;
            if (!placeholders.TryGetValue(key, out blank) || blank.destroyed)
            {
                if (type == typeof(Object) || type == typeof(GameObject)) blank = Engine.Prefab(path);
                else if (typeof(Component).IsAssignableFrom(type)) { GameObject go = Engine.Prefab(path); go.AddComponent(type); blank = go; }
                else { blank = (Object)Activator.CreateInstance(type, true); blank.name = Path.GetFileName(path); }
                placeholders[key] = blank;
            }
            return blank is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : blank;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false when a non-looping clip
        /// finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                GameObject go = Engine.SceneObjects().FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class CanvasGroup : Component { public float alpha = 1f; }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public readonly Type type; public RequireComponent(Type type) { this.type = type; } }

    /// <summary>OnGUI buttons: a button is clicked when the driver's ClickGUI named its text for this frame.</summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        /// <summary>
        /// The position is ignored: the button counts as clicked only when its text matches the
        /// driver's click, not by where the mouse is.
        /// </summary>
        public static bool Button(Rect position, string text) { return Engine.guiClick == text; }
    }
    public class GUISkin { public GUIStyle button = new GUIStyle(); }
    public class GUIStyle { public int fontSize; }

    /// <summary>There is no Java runtime here: a call is logged.</summary>
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string method, params object[] args) { Debug.Log("AndroidJavaClass " + className + "." + method); }
    }
}

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class BoxCollider : Behaviour
    {
        public Vector3 size = Vector3.one, center;
    }

    /// <summary>No animation plays: the state last asked for is remembered.</summary>
    public class Animator : Behaviour
    {
        string state = "";
        readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
        public void Play(string stateName) { state = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public float speed = 1f;
        /// <summary>
        /// Parameters are stored but drive no transition, so IsName only ever matches the last name
        /// passed to Play.
        /// </summary>
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }
    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }
}

namespace UnityEngine.Playables
{
    /// <summary>Its time runs on game time while it plays, and holds at duration, the end of its timeline; nothing is evaluated.</summary>
    public class PlayableDirector : MonoBehaviour
    {
        public double time;
        public double duration;
        bool playing;
        public void Play() { playing = true; time = 0; }
        void Update() { if (playing) time = System.Math.Min(time + Time.deltaTime, duration); }
    }
}

namespace UnityEngine.Timeline
{
    public class TimelinePlayable : UnityEngine.Playables.PlayableBehaviour { }
}

namespace UnityEngine
{
    /// <summary>No simulation: forces and gravity are only recorded; a collision reaches a script when a test or the host sends it.</summary>
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;
        public void AddForce(Vector2 force) { }
        public void Sleep() { }
    }
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2 }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public virtual Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public override Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + (Vector3)offset, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f)); } }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public static class LayerMask
    {
        /// <summary>The project's layers, by the numbers Unity gives them: 0 to 7 built in, then the game's own.</summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "RenChild" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics2D
    {
        /// <summary>The BoxCollider2Ds of active objects in the layers of layerMask whose bounds overlap the box.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            // The angle is ignored and only BoxCollider2D is tested, where Unity rotates the box
            // and checks every Collider2D shape.
            var box = new Bounds(point, size);
            return Engine.SceneObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(c => c.enabled && c.bounds.Intersects(box)).ToArray();
        }
    }
}

namespace UnityEngine
{
    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
