// Stand-in for the Unity engine: the driver that is the stand-in's own, not a Unity API.
// Tests and the host use it to run frames and game time, press the mouse or a key for one frame,
// send focus, click an OnGUI button, hold the prefabs the editor would,
// and read what Debug logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs Unity's frame on demand: each Step calls Start on newly awoken behaviours, then
    /// FixedUpdate, Update, due Invokes, coroutines, LateUpdate, OnGUI and end-of-frame coroutines,
    /// then timed destroys and a requested scene load. Messages are found by name through
    /// reflection, and Instantiate copies objects field by field, remapping references into the
    /// copy.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> allObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal static bool makingAsset;

        public static readonly List<string> Logs = new List<string>();
        public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
        public static string StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static float time, deltaTime, unscaledDeltaTime, realtime, timeScale = 1f, fixedAccumulator;
        internal static int frameCount;
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static AsyncOperation pendingSceneOp;
        static readonly HashSet<int> pendingMouse = new HashSet<int>(), mouseDown = new HashSet<int>();
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static string pendingGui;
        internal static string guiClick;

        /// <summary>Destroys every object and starts a new run at time 0, with no scene and no prefab.</summary>
        public static void Reset()
        {
            foreach (GameObject go in allObjects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            allObjects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); prefabs.Clear();
            Logs.Clear(); pendingMouse.Clear(); mouseDown.Clear(); pendingKeys.Clear(); keysUp.Clear();
            time = deltaTime = unscaledDeltaTime = realtime = fixedAccumulator = 0f; timeScale = 1f; frameCount = 0;
            activeScene = ""; pendingScene = null; pendingSceneOp = null; pendingGui = guiClick = null;
            PlayerPrefs.loadedFrom = null;
        }

        /// <summary>A GameObject held as a prefab under a Resources path: it takes no part in the scene; Resources.Load returns it.</summary>
        public static GameObject Prefab(string path)
        {
            makingAsset = true;
            try { var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)); prefabs[path] = go; return go; }
            finally { makingAsset = false; }
        }
        internal static GameObject FindPrefab(string path) { GameObject go; return prefabs.TryGetValue(path, out go) ? go : null; }

        public static void PressMouse(int button = 0) { pendingMouse.Add(button); }
        public static void PressKey(KeyCode key) { pendingKeys.Add(key); }
        public static void ClickGUI(string buttonText) { pendingGui = buttonText; }
        internal static bool MouseDown(int button) { return mouseDown.Contains(button); }
        internal static bool KeyUp(KeyCode key) { return keysUp.Contains(key); }

        public static void SendFocus(bool focus)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.IsActiveAndEnabled) Call(b, "OnApplicationFocus", focus);
        }

        /// <summary>Runs frames of dt seconds (scaled by Time.timeScale) until the given real seconds have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += dt) Step(dt);
        }

        public static void Step(float dt = 1f / 30f)
        {
            frameCount++;
            unscaledDeltaTime = dt; realtime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
            mouseDown.UnionWith(pendingMouse); pendingMouse.Clear();
            // A pressed key shows only as a KeyUp in the next frame, with no down frame before it
            // as Unity gives.
            keysUp.UnionWith(pendingKeys); pendingKeys.Clear();
            guiClick = pendingGui; pendingGui = null;

            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.awoken && !b.started && b.IsActiveAndEnabled)
                {
                    b.started = true;
                    object r = CallResult(b, "Start", null);
                    if (r is IEnumerator e) b.StartCoroutine(e);
                }
            fixedAccumulator += deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && timeScale > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Each("FixedUpdate");
            }
            Each("Update");
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || time < i.due || !i.owner || !i.owner.gameObject.activeInHierarchy) continue;
                if (i.repeat >= 0f) i.due += Math.Max(i.repeat, 1e-4f); else invokes.Remove(i);
                Call(i.owner, i.method, null);
            }
            foreach (Coroutine c in coroutines.ToArray()) if (Ready(c, false)) Advance(c);
            Each("LateUpdate");
            Each("OnGUI");
            guiClick = null;
            foreach (Coroutine c in coroutines.ToArray()) if (Ready(c, true)) Advance(c);
            coroutines.RemoveAll(c => c.done);

            foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
                if (d.Value <= time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
            if (pendingScene != null && (pendingSceneOp == null || pendingSceneOp.allowSceneActivation)) LoadPendingScene();
            mouseDown.Clear(); keysUp.Clear();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.IsActiveAndEnabled) Call(b, message, null);
        }

        internal static void RequestScene(string name, AsyncOperation op)
        {
            pendingScene = name; pendingSceneOp = op;
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            AsyncOperation op = pendingSceneOp;
            pendingScene = null; pendingSceneOp = null;
            // Loading only destroys the current root objects not kept on load and renames the
            // active scene; unlike Unity, no objects of the new scene are created.
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            activeScene = name;
            // Progress jumps from 0 to 1 on load; Unity's stops at 0.9 while allowSceneActivation
            // is false.
            if (op != null) { op.progress = 1f; op.isDone = true; }
            Debug.Log("Scene loaded: " + name);
        }

        internal static List<GameObject> SceneObjects() { return allObjects.Where(g => !g.destroyed && !g.IsAsset).ToList(); }

        // ---- lifecycle ----
        internal static void AddBehaviour(MonoBehaviour m)
        {
            behaviours.Add(m);
            if (m.gameObject.activeInHierarchy) Activate(m.gameObject);
        }

        internal static void Activate(GameObject go)
        {
            foreach (MonoBehaviour b in go.Behaviours().ToList())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                if (b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy) { b.onEnableCalled = true; Call(b, "OnEnable", null); }
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.gameObject.activeInHierarchy) StopCoroutines(b, c => true);
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Call(b, "OnDisable", null);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) DestroyNow(c);
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parentTransform?.children.Remove(go.transform);
                allObjects.Remove(go);
                foreach (KeyValuePair<string, GameObject> p in prefabs.Where(p => p.Value == go).ToList()) prefabs.Remove(p.Key);
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour b)
                {
                    if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable", null); }
                    if (b.awoken) Call(b, "OnDestroy", null);
                    behaviours.Remove(b);
                    StopCoroutines(b, c => true);
                    invokes.RemoveAll(i => i.owner == b);
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = (Object)memberwiseClone.Invoke(original, null);
                copy.destroyed = false;
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (Object o in map.Values) if (o is MonoBehaviour || (o is Component && !(o is Transform))) FixReferences(o, map);
            root.isAssetRoot = false;
            if (parent != null) root.transform.SetParent(parent, false);
            Activate(root);
            return map[original];
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            makingAsset = true;
            var go = new GameObject(src.name);
            makingAsset = false;
            if (!src.activeSelf) typeof(GameObject).GetField("active", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(go, false);
            go.tag = src.tag; go.layer = src.layer;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            map[src] = go; map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and non-serialized ones too, which
                // FixReferences then remaps; Unity's Instantiate copies only serialized fields and
                // leaves the others as a new instance has them.
                var copy = (Component)memberwiseClone.Invoke(c, null);
                copy.owner = go; copy.destroyed = false;
                if (copy is MonoBehaviour m) { m.awoken = m.started = m.onEnableCalled = false; behaviours.Add(m); }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.isAssetRoot = false;
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>Sets each field of a copy (a component's own, or a serializable object's) to its value in the clone.</summary>
        static void FixReferences(object copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, CopyValue(f.GetValue(copy), map));
        }

        /// <summary>
        /// A field's value in the clone: a reference into the original points into the clone; a list,
        /// an array and an object of a [Serializable] class of the game are copied, their references too.
        /// </summary>
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object n;
            if (v is Object o) return map.TryGetValue(o, out n) ? n : o;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map), i);
                return na;
            }
            Type t = v?.GetType();
            if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t, l);
                for (int i = 0; i < nl.Count; i++) nl[i] = CopyValue(nl[i], map);
                return nl;
            }
            if (t == null || !t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(t)
                || (t.Namespace != null && t.Namespace.StartsWith("System"))) return v;
            object copy = memberwiseClone.Invoke(v, null);
            FixReferences(copy, map);
            return copy;
        }

        // ---- messages by name ----
        internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            string key = type.FullName + "." + name + withArgument;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? ms.FirstOrDefault();
            }
            methodCache[key] = found;
            return found;
        }

        internal static bool Call(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = FindMethod(b.GetType(), name, arg != null);
            if (m == null) return false;
            CallResult(b, name, arg);
            return true;
        }

        static object CallResult(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = FindMethod(b.GetType(), name, arg != null);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // ---- Invoke ----
        internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float due, repeat; }
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = time + delay, repeat = repeat });
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            if (routine == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)owner && which(c)) c.done = true;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) return false;
            object w = c.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds ws) return time >= c.resumeAt;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction cy) return frameCount > c.waitFrame && !cy.keepWaiting;
            return frameCount > c.waitFrame;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.waitFrame = frameCount;
                if (y is WaitForSeconds ws) c.resumeAt = time + ws.seconds;
                return;
            }
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float resumeAt;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>A yield of it goes on from the next frame on which keepWaiting is false.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }
}
