// Stand-in for the Unity engine: the frame loop and the engine's static services (time, scenes,
// resources, settings, input, screen). The host (the example or a test) builds scenes, registers
// prefabs and scene builders, sets the input and steps time through Engine. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Unscaled seconds that one frame lasts.</summary>
        public static float frameTime = 1f / 60f;
        /// <summary>Exceptions thrown by the scripts during frames; the engine logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static int frameCount;

        private static readonly List<GameObject> live = new List<GameObject>();
        private static readonly HashSet<GameObject> toAwake = new HashSet<GameObject>();
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Object> frameDestroys = new List<Object>();
        private static readonly HashSet<long> touching = new HashSet<long>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        private static string pendingScene;
        private static float fixedTimeLeft;
        private static int nextId;
        private static readonly Dictionary<Collider2D, int> colliderIds = new Dictionary<Collider2D, int>();

        private class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float timeLeft;
            public float rate;
            public bool cancelled;
        }

        // ------------------------------------------------------------------ host calls

        public static void RegisterPrefab(string name, GameObject prefab)
        {
            MarkAsset(prefab);
            prefabs[name] = prefab;
        }

        /// <summary>Builds the scene's objects whenever the scene of that name is loaded.</summary>
        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

        /// <summary>Loads a scene now: every live object goes, the name changes and the scene's builder runs.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in live.ToArray()) DestroyNow(go);
            touching.Clear();
            Application.loadedLevelName = name;
            Action build;
            if (sceneBuilders.TryGetValue(name, out build)) build();
            AwakeQueued();
        }

        /// <summary>Runs one frame: Awake and Start of new behaviours, fixed steps with physics, Update,
        /// invokes, coroutines, OnGUI, then the destroys and the scene load asked for during the frame.</summary>
        public static void Frame()
        {
            frameCount++;
            AwakeQueued();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.awoken && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start", null, false);
                }

            float dt = frameTime * Time.timeScale;
            fixedTimeLeft += dt;
            while (fixedTimeLeft >= Time.fixedDeltaTime)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Behaviours())
                    if (b.started && Runs(b)) Call(b, "FixedUpdate", null, false);
                PhysicsStep();
            }

            Time.deltaTime = dt;
            Time.time += dt;
            // This stub never calls LateUpdate, OnEnable or OnDisable, while Unity calls them.
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b)) Call(b, "Update", null, false);
            RunInvokes(dt);
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner.destroyed || !Step(c)) coroutines.Remove(c);
            foreach (KeyValuePair<Object, float> d in delayedDestroys.ToArray())
            {
                delayedDestroys.Remove(d);
                if (d.Value - dt <= 0f) frameDestroys.Add(d.Key);
                else delayedDestroys.Add(new KeyValuePair<Object, float>(d.Key, d.Value - dt));
            }
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.components)
                    if (c is AudioSource source) source.Advance(frameTime);
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b)) Call(b, "OnGUI", null, false);

            Input.EndFrame();
            GUI.click = null;
            foreach (Object o in frameDestroys.ToArray()) DestroyNow(o);
            frameDestroys.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
                foreach (AsyncOperation op in pendingLoads) op.isDone = true;
                pendingLoads.Clear();
            }
        }

        /// <summary>Runs frames for the given unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds; t += frameTime) Frame();
        }

        /// <summary>Empties the engine: objects, prefabs, scenes, time, settings, input and screen.</summary>
        public static void Reset()
        {
            foreach (GameObject go in live.ToArray()) DestroyNow(go);
            live.Clear();
            toAwake.Clear();
            prefabs.Clear();
            sceneBuilders.Clear();
            invokes.Clear();
            coroutines.Clear();
            delayedDestroys.Clear();
            frameDestroys.Clear();
            touching.Clear();
            pendingLoads.Clear();
            pendingScene = null;
            errors.Clear();
            fixedTimeLeft = 0f;
            frameCount = 0;
            Time.timeScale = 1f;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Application.loadedLevelName = string.Empty;
            Application.hasQuit = false;
            PlayerPrefs.DeleteAll();
            Input.mousePosition = Vector3.zero;
            Input.mouseHeld = false;
            Input.EndFrame();
            GUI.click = null;
            Screen.width = 480;
            Screen.height = 800;
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Debug.messages.Clear();
        }

        // ------------------------------------------------------------------ objects

        internal static void Register(GameObject go)
        {
            go.createdFrame = frameCount;
            live.Add(go);
        }

        internal static List<GameObject> LiveObjects() { return new List<GameObject>(live); }

        internal static GameObject Prefab(string name)
        {
            GameObject prefab;
            return prefabs.TryGetValue(name, out prefab) ? prefab : null;
        }

        private static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            live.Remove(go);
            toAwake.Remove(go);
            foreach (Transform child in go.transform.children) MarkAsset(child.go);
        }

        internal static void QueueAwake(GameObject go) { toAwake.Add(go); }

        private static void AwakeQueued()
        {
            foreach (GameObject go in live.ToArray())
                if (toAwake.Remove(go)) AwakeObject(go);
        }

        private static void AwakeObject(GameObject go)
        {
            if (go.isAsset || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (!c.awoken)
                {
                    c.awoken = true;
                    if (c is MonoBehaviour b) Call(b, "Awake", null, false);
                }
            foreach (Transform child in go.transform.children.ToArray()) AwakeObject(child.go);
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in live)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        private static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

        /// <summary>Copies the object's whole hierarchy with its components' serialized fields; references inside
        /// the hierarchy point at the copies. Awake runs on the copy at once.</summary>
        internal static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject g ? g : ((Component)original).go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneHierarchy(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (GameObject go in live.ToArray())
                if (map.ContainsValue(go)) { toAwake.Remove(go); AwakeObject(go); }
            return map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(cc);
                    map[c] = cc;
                }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneHierarchy(child.go, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked SerializeField are not copied here, though Unity
                    // copies them. Non-array references such as a List are shared by the original
                    // and the copy, while Unity gives the copy its own list.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!f.IsPublic && t.Assembly != typeof(Object).Assembly)) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
        }

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
            Array array = value as Array;
            if (array == null) return value;
            Array copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
            return copy;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            if (t > 0f) delayedDestroys.Add(new KeyValuePair<Object, float>(obj, t));
            else frameDestroys.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                live.Remove(go);
                toAwake.Remove(go);
                return;
            }
            Component component = (Component)obj;
            if (component is MonoBehaviour b && b.awoken) Call(b, "OnDestroy", null, false);
            component.destroyed = true;
            if (!(component is Transform)) component.go.components.Remove(component);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, component));
        }

        // ------------------------------------------------------------------ messages, invokes, coroutines

        /// <summary>Calls a script's method by name, private ones too. Exceptions inside a frame are logged.</summary>
        internal static object Call(MonoBehaviour target, string name, object[] args, bool rethrow)
        {
            int count = args == null ? 0 : args.Length;
            (Type, string, int) key = (target.GetType(), name, count);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == count) { method = m; break; }
                methods[key] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                if (rethrow) throw e.InnerException;
                errors.Add(e.InnerException);
                Debug.Log(e.InnerException);
                return null;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, timeLeft = time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (Invocation i in invokes)
                if (ReferenceEquals(i.owner, owner) && (method == null || i.method == method)) i.cancelled = true;
            invokes.RemoveAll(i => i.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(i => !i.cancelled && ReferenceEquals(i.owner, owner) && i.method == method);
        }

        private static void RunInvokes(float dt)
        {
            foreach (Invocation i in invokes.ToArray())
            {
                i.timeLeft -= dt;
                for (int calls = 0; i.timeLeft <= 0f && !i.cancelled && !i.owner.destroyed && calls < 100; calls++)
                {
                    if (i.rate < 0f)
                    {
                        i.cancelled = true;
                        invokes.Remove(i);
                    }
                    else i.timeLeft += Math.Max(i.rate, 1E-4f);
                    Call(i.owner, i.method, null, false);
                }
            }
            invokes.RemoveAll(i => i.cancelled || i.owner.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        private static bool Step(Coroutine c)
        {
            try
            {
                return c.routine.MoveNext();
            }
            catch (Exception e)
            {
                errors.Add(e);
                return false;
            }
        }

        // ------------------------------------------------------------------ physics

        private static void PhysicsStep()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in live)
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null) go.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                if (go.createdFrame < frameCount)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.enabled) colliders.Add(col);
            }
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            // Every overlapping pair of enabled colliders counts here, with or without a
            // Rigidbody2D or a trigger flag. Unity sends OnTriggerEnter2D only when one collider
            // is a trigger and one object has a Rigidbody2D, and it also sends OnTriggerStay2D and
            // OnTriggerExit2D, which are never sent here.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.go == b.go || !a.WorldBounds().Intersects(b.WorldBounds())) continue;
                    long key = PairKey(a, b);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add(new[] { a, b });
                }
            touching.Clear();
            touching.UnionWith(now);
            foreach (Collider2D[] pair in entered)
            {
                SendTrigger(pair[0], pair[1]);
                SendTrigger(pair[1], pair[0]);
            }
        }

        private static long PairKey(Collider2D a, Collider2D b)
        {
            long ia = ColliderId(a), ib = ColliderId(b);
            return ia < ib ? (ia << 32) | ib : (ib << 32) | ia;
        }

        private static int ColliderId(Collider2D c)
        {
            int id;
            if (!colliderIds.TryGetValue(c, out id)) colliderIds[c] = id = ++nextId;
            return id;
        }

        private static void SendTrigger(Collider2D self, Collider2D other)
        {
            if (!Runs(self) || !Runs(other)) return;
            foreach (Component c in self.go.components.ToArray())
                if (c is MonoBehaviour b && b.started && Runs(b)) Call(b, "OnTriggerEnter2D", new object[] { other }, false);
        }

        // ------------------------------------------------------------------ scenes

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            pendingScene = name;
            if (op != null) pendingLoads.Add(op);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>Scaled seconds of this frame; the fixed step inside FixedUpdate.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static bool hasQuit { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }

        /// <summary>Takes effect at the end of the frame; the operation is done after that.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(name, op);
            return op;
        }

        /// <summary>
        /// This only sets hasQuit and nothing closes. In Unity, a player build exits.
        /// </summary>
        public static void Quit() { hasQuit = true; }
    }

    public static class Resources
    {
        /// <summary>The prefab the host registered under that name, or null.</summary>
        public static Object Load(string name) { return name == null ? null : Engine.Prefab(name); }

        /// <summary>
        /// This does nothing and returns nothing. Unity frees unreferenced assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Settings kept in memory.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        /// <summary>
        /// Nothing is written anywhere, so values are lost when the process ends. Unity writes them
        /// to storage.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>Input state that the host sets; a release counts during the next frame only.</summary>
    public static class Input
    {
        /// <summary>Pointer position in screen pixels, origin bottom left.</summary>
        public static Vector3 mousePosition;
        /// <summary>Whether the pointer (mouse button 0) is held.</summary>
        public static bool mouseHeld;
        private static readonly HashSet<string> buttonsUp = new HashSet<string>();
        private static bool mouseUp;

        public static void ReleaseButton(string buttonName) { buttonsUp.Add(buttonName); }

        public static void ReleaseMouse()
        {
            mouseHeld = false;
            mouseUp = true;
        }

        /// <summary>
        /// Any name is accepted. Unity throws an ArgumentException for a button not set up in the
        /// input manager.
        /// </summary>
        public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
        /// <summary>
        /// Only button 0 can report held here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void EndFrame()
        {
            buttonsUp.Clear();
            mouseUp = false;
        }
    }

    public static class GUI
    {
        /// <summary>The host's click of this frame in GUI pixels (origin top left), or null.</summary>
        public static Vector2? click;

        /// <summary>
        /// Nothing is drawn, and every button whose rectangle contains this frame's click returns
        /// true.
        /// </summary>
        public static bool Button(Rect position, string text) { return click.HasValue && position.Contains(click.Value); }
    }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 800;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static readonly List<string> messages = new List<string>();

        /// <summary>
        /// Messages are only collected in the list and nothing is printed. Unity writes them to the
        /// console and the log.
        /// </summary>
        public static void Log(object message) { messages.Add(message == null ? "Null" : message.ToString()); }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes load through Application.LoadLevel here; this type only gives the namespace its place.</summary>
    public static class SceneManager { }
}
