// Stand-in for the Unity engine, not the engine itself: the player loop (messages by reflection,
// frames, time, coroutines), scene loading through a build list, prefabs and Instantiate, and
// contacts. The host program drives it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Errors = new List<string>();
        public static bool QuitRequested;
        internal static int FrameCount;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> pendingAwake = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static double time;
        internal static int loadedLevel = -1;
        static int hold;

        /// <summary>Forgets every object, scene, setting and the game's static state.</summary>
        public static void Reset(params Assembly[] gameAssemblies)
        {
            objects.Clear(); pendingAwake.Clear(); toDestroy.Clear(); buildList.Clear(); loads.Clear();
            resources.Clear(); Errors.Clear(); UnityEngine.Cloud.Analytics.UnityAnalytics.Events.Clear();
            time = 0; FrameCount = 0; hold = 0; loadedLevel = -1; QuitRequested = false;
            Time.timeScale = 1; Time.deltaTime = 0;
            Input.Clear(); Screen.Reset(); QualitySettings.level = 5; Cursor.visible = true;
            AudioListener.pause = false; AudioListener.volume = 1;
            UnityEngine.EventSystems.EventSystem.current.Reset();
            GUI.clicked = null;
            Random.InitState(0);
            foreach (var type in gameAssemblies.SelectMany(a => a.GetTypes()))
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }

        // ---- scenes ----
        public static void AddScene(string name, Action builder) { buildList.Add(new KeyValuePair<string, Action>(name, builder)); }
        static int SceneIndex(string name) { return buildList.FindIndex(s => s.Key == name); }
        internal static string SceneName(int index) { return index >= 0 && index < buildList.Count ? buildList[index].Key : ""; }

        /// <summary>Loads the first scene as the player starts: no OnLevelWasLoaded for it.</summary>
        public static void Boot(string scene) { Load(SceneIndex(scene), false); }

        internal static AsyncOperation RequestLoad(int index)
        {
            if (index < 0 || index >= buildList.Count) throw new ArgumentException("Scene " + index + " is not in the build list");
            var op = new AsyncOperation { scene = index };
            loads.Add(op);
            return op;
        }
        internal static int Index(string name)
        {
            int index = SceneIndex(name);
            if (index < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it is not in the build list");
            return index;
        }

        static void Load(int index, bool notify)
        {
            foreach (var go in objects.ToList())
                if (!go.transform.root.gameObject.keep) Kill(go);
            loads.Clear();
            loadedLevel = index;
            Output("[scene] " + buildList[index].Key);
            Build(buildList[index].Value);
            if (notify)
                foreach (var b in Scripts().Where(b => b.running)) Send(b, "OnLevelWasLoaded", index);
        }

        /// <summary>Runs a builder; no script it makes gets Awake until the whole of it is made.</summary>
        internal static void Build(Action builder)
        {
            hold++;
            try { builder(); }
            finally
            {
                if (--hold == 0)
                {
                    var made = pendingAwake.ToList();
                    pendingAwake.Clear();
                    foreach (var go in made) go.held = false;
                    foreach (var go in made)
                        foreach (var b in go.components.OfType<Behaviour>().ToList()) Refresh(b);
                }
            }
        }

        /// <summary>Makes an object and its children an asset: outside every scene.</summary>
        public static GameObject Asset(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform) Asset(child.gameObject);
            return go;
        }

        public static void AddResource(string path, Object asset) { resources[path] = asset; }

        // ---- objects ----
        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (hold > 0) { go.held = true; pendingAwake.Add(go); }
        }
        /// <summary>Every object in the loaded scenes, kept ones included; assets are not.</summary>
        public static IEnumerable<GameObject> Objects() { return objects.Where(g => g.live).ToList(); }
        static IEnumerable<MonoBehaviour> Scripts()
        {
            return objects.ToList().Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object's and script's state asks.</summary>
        internal static void Refresh(Behaviour b)
        {
            if (!(b is MonoBehaviour m) || !b.gameObject.live && !b.destroyed) return;
            bool active = !b.destroyed && b.gameObject.activeInHierarchy;
            if (active && !m.awoken) { m.awoken = true; Send(m, "Awake"); }
            bool run = active && b.enabled;
            if (run && !m.running) { m.running = true; Send(m, "OnEnable"); }
            else if (!run && m.running) { m.running = false; Send(m, "OnDisable"); }
        }
        internal static void Refresh(GameObject go, bool deactivated)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (deactivated && b is MonoBehaviour m) m.coroutines.Clear();
                Refresh(b);
            }
            foreach (Transform child in go.transform) Refresh(child.gameObject, deactivated);
        }

        internal static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !toDestroy.Contains(o)) toDestroy.Add(o);
        }
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) Kill(child.gameObject);
                foreach (var c in go.components.ToList()) Kill(c);
                go.destroyed = true;
                objects.Remove(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                // Only OnDisable reaches a destroyed script here; Unity also sends OnDestroy to a
                // script that had been awoken.
                if (c is MonoBehaviour m) { m.coroutines.Clear(); Refresh(m); }
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // ---- Instantiate ----
        internal static T Copy<T>(T original, GameObject source, Vector3 position) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                copy.transform.position = position;
                foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Repoint(c, map);
            });
            return (T)map[original];
        }
        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                // Clone copies every field, private unserialized ones included; Unity's
                // Instantiate copies only serialized fields, so the others start from their
                // initializers.
                var k = c.Clone();
                k.gameObject = go;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform) CopyTree(child.gameObject, go.transform, map);
            return go;
        }
        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && !(v is byte[]))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
        }

        /// <summary>Null public and [SerializeField] fields get what the engine's serializer gives.</summary>
        internal static void SerializedDefaults(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (f.GetValue(c) != null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.IsClass && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        // ---- messages ----
        /// <summary>Calls the script's method of that name, private ones included, as the engine does.</summary>
        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = Method(b, message, args.Length);
            if (method == null) return null;
            try
            {
                object result = method.Invoke(b, args);
                if (result is IEnumerator routine) b.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return null;
        }

        /// <summary>The script's method of that name and number of parameters, or null.</summary>
        internal static MethodInfo Method(MonoBehaviour b, string name, int parameters)
        {
            string key = b.GetType().FullName + "." + name + "/" + parameters;
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == parameters);
                methods[key] = method;
            }
            return method;
        }

        /// <summary>Prints an exception as the engine's console does; the frame goes on.</summary>
        public static void Report(Exception e)
        {
            string frame = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
            string line = e.GetType().Name + ": " + e.Message + (string.IsNullOrEmpty(frame) ? "" : "\n  " + frame);
            Errors.Add(line);
            Output("[exception] " + line);
        }

        // ---- coroutines ----
        internal static void Step(Coroutine c)
        {
            if (c.done) return;
            c.steppedFrame = FrameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { c.done = true; c.owner.coroutines.Remove(c); return; }
            object current = c.routine.Current;
            c.waitFor = null;
            c.wakeAt = current is WaitForSeconds w ? time + w.seconds - 1e-6 : 0;
            if (!(current is WaitForSeconds)) c.waitFor = current;
        }
        static bool Ready(Coroutine c)
        {
            if (c.steppedFrame == FrameCount || c.done) return false;
            if (c.waitFor is AsyncOperation op) return op.isDone;
            if (c.waitFor is Coroutine inner) return inner.done;
            return time >= c.wakeAt;
        }

        // ---- frames ----
        /// <summary>One frame: Start, FixedUpdate (unless time is stopped), UI, Start for what the UI
        /// turned on, Update, coroutines, OnGUI, then the end of the frame: destroys and scene loads.
        /// A script gets no FixedUpdate, Update or OnGUI before its Start.</summary>
        public static void Frame()
        {
            // A contact that the host delivered between frames belongs to the frame before: what
            // it destroyed is gone before this one starts.
            DestroyPending();
            FrameCount++;
            // Every frame here lasts exactly FrameSeconds, so deltaTime is 0.02 times timeScale,
            // for example 0.01 at a timeScale of 0.5; in Unity it is the measured length of the
            // frame.
            Time.deltaTime = FrameSeconds * Time.timeScale;
            time += Time.deltaTime;
            var scripts = Scripts().ToList();
            void SendToStarted(string message)
            {
                foreach (var b in scripts) if (b.running && b.started) Send(b, message);
            }
            void StartNew()
            {
                foreach (var b in scripts)
                    if (b.running && !b.started) { b.started = true; Send(b, "Start"); }
            }
            StartNew();
            // FixedUpdate goes out once per frame here; Unity sends it as many times as whole
            // fixed steps fit into the elapsed time, which can be none or several in one frame.
            if (Time.timeScale > 0) SendToStarted("FixedUpdate");
            UnityEngine.EventSystems.EventSystem.current.Process();
            StartNew();
            SendToStarted("Update");
            foreach (var b in scripts)
                foreach (var c in b.coroutines.ToList())
                    if (!b.destroyed && b.gameObject.activeInHierarchy && Ready(c)) Step(c);
            GUI.drawn.Clear();
            SendToStarted("OnGUI");
            EndOfFrame();
        }

        static void DestroyPending()
        {
            foreach (var o in toDestroy.ToList()) Kill(o);
            toDestroy.Clear();
        }

        static void EndOfFrame()
        {
            DestroyPending();
            // A requested load finishes at the end of the frame that asked for it, and Load drops
            // every other pending request; Unity loads an async scene over later frames.
            var ready = loads.LastOrDefault(op => op.allowSceneActivation);
            if (ready != null)
            {
                Load(ready.scene, true);
                ready.isDone = true;
            }
            Input.EndFrame();
            GUI.EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        // ---- contacts ----
        /// <summary>A contact between two objects begins or ends; each side's scripts hear of the
        /// other while both sides' colliders (where they have one) are enabled.</summary>
        public static void Contact(GameObject a, GameObject b, bool begins)
        {
            // No Rigidbody2D is required here; Unity reports a 2D contact only when at least one
            // side has one.
            if (!Enabled(a) || !Enabled(b)) return;
            Tell(a, b, begins);
            Tell(b, a, begins);
        }
        static bool Enabled(GameObject go)
        {
            var c2 = go.GetComponent<Collider2D>();
            var c3 = go.GetComponent<Collider>();
            return go.live && go.activeInHierarchy && (c2 == null || c2.enabled) && (c3 == null || c3.enabled);
        }
        /// <summary>The nearest object from this one up that holds a Rigidbody2D, or null.</summary>
        static GameObject Body(Transform t)
        {
            while (t != null && t.gameObject.GetComponent<Rigidbody2D>() == null) t = t.parent;
            return t?.gameObject;
        }
        static void Tell(GameObject self, GameObject other, bool begins)
        {
            var collider2D = other.GetComponent<Collider2D>();
            var collider = other.GetComponent<Collider>();
            var scripts = self.components.OfType<MonoBehaviour>().ToList();
            // A collider on a child of an object with a Rigidbody2D reports to that object too.
            var body = self.GetComponent<Collider2D>() == null ? null : Body(self.transform);
            if (body != null && body != self) scripts.AddRange(body.components.OfType<MonoBehaviour>());
            foreach (var s in scripts)
            {
                // Each beginning sends both the collision and the trigger message, and an end
                // sends no OnCollisionExit2D; Unity sends collision messages only between
                // non-trigger colliders and trigger messages only where one collider is a trigger.
                if (begins)
                {
                    Send(s, "OnCollisionEnter2D", new Collision2D(other));
                    if (collider2D != null) Send(s, "OnTriggerEnter2D", collider2D);
                }
                else
                {
                    if (collider2D != null) Send(s, "OnTriggerExit2D", collider2D);
                    if (collider != null) Send(s, "OnTriggerExit", collider);
                }
            }
        }
    }
}
