// Stand-in for Unity (UnityEngine): the player loop, coroutines, time, and the host surface
// (UnityHost) that the Unity player would provide: scenes per build index, stepping, key presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped, done, endOfFrame;
        internal int yieldFrame;
        internal double wakeTime, wakeRealtime;
        internal Coroutine waitFor;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
    }

    /// <summary>The engine's state and loop; all static, as one player runs one game.</summary>
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time, realtime, fixedTime;
        internal static int frame, loadedLevel, pendingScene = -1;
        internal static bool loading, quit;

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static object[] Arguments(MethodInfo method, object value)
        {
            var ps = method.GetParameters();
            if (ps.Length == 0) return null;
            Type t = ps[0].ParameterType;
            // A value of another type, a float for an int among them, is refused as the player refuses it.
            if (value != null && !t.IsInstanceOfType(value))
                throw new ArgumentException("Failed to call function " + method.Name + " of class " + method.DeclaringType.Name + ": the wrong parameter type");
            return new[] { value ?? (t.IsValueType ? Activator.CreateInstance(t) : null) };
        }

        /// <summary>Calls a message method if the script has one; a thrown exception is logged, as Unity does.</summary>
        internal static bool Call(MonoBehaviour m, string name, object value = null)
        {
            var method = FindMethod(m.GetType(), name);
            if (method == null) return false;
            try
            {
                object result = method.Invoke(m, Arguments(method, value));
                if (result is IEnumerator routine && name == "Start") StartCoroutine(m, routine, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogError(e.Message);
            }
            return true;
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
        }

        /// <summary>Awake and OnEnable, or OnDisable and the end of coroutines, down the hierarchy.</summary>
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (loading) return;
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (nowActive) Wake(m);
                else
                {
                    if (m.enabled && m.awoken) Call(m, "OnDisable");
                    foreach (Coroutine c in coroutines.Where(c => c.owner == m)) c.stopped = true;
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.active) ActivationChanged(child.gameObject, nowActive);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, name = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        /// <summary>Runs the coroutine to its next yield and notes what it waits for.</summary>
        static void Advance(Coroutine c)
        {
            c.endOfFrame = false;
            c.waitFor = null;
            c.wakeTime = c.wakeRealtime = 0;
            c.yieldFrame = frame;
            while (true)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    case Coroutine other: c.waitFor = other; return;
                    case WaitForSeconds w: c.wakeTime = time + w.seconds; return;
                    case WaitForSecondsRealtime w: c.wakeRealtime = realtime + w.seconds; return;
                    case WaitForEndOfFrame _: c.endOfFrame = true; return;
                    default: return;
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.stopped || c.done || !c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    c.stopped = true;
                    coroutines.Remove(c);
                    continue;
                }
                bool ready = c.endOfFrame == endOfFrame && (endOfFrame || (c.yieldFrame < frame
                    && time >= c.wakeTime && realtime >= c.wakeRealtime && (c.waitFor == null || c.waitFor.done || c.waitFor.stopped)));
                if (ready) Advance(c);
                if (c.done) coroutines.Remove(c);
            }
        }

        static IEnumerable<MonoBehaviour> Scripts() =>
            objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

        static void StartPending()
        {
            foreach (MonoBehaviour m in Scripts())
                if (!m.started && m.awoken && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    Call(m, "Start");
                }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour m in Scripts())
                if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, message);
        }

        /// <summary>One frame: FixedUpdate and physics per 0.02 s of scaled time, Update, invokes, coroutines, LateUpdate, end of frame.</summary>
        internal static void Step(float frameTime)
        {
            frame++;
            Input.keysDown.UnionWith(Input.pending);
            Input.pending.Clear();
            realtime += frameTime;
            double scaled = (double)frameTime * Time.timeScale;
            time += scaled;
            StartPending();
            double frameTimeNow = time;
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-9)
            {
                fixedTime += Time.fixedDeltaTime;
                time = fixedTime;
                Time.deltaTime = Time.fixedDeltaTime;
                StartPending();
                Each("FixedUpdate");
                Physics.Simulate();
            }
            time = frameTimeNow;
            Time.deltaTime = (float)scaled;
            StartPending();
            Each("Update");
            foreach (UnityEngine.AI.NavMeshAgent agent in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<UnityEngine.AI.NavMeshAgent>().ToList())
                agent.Move(Time.deltaTime);
            foreach (var call in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Call(call.owner, call.method);
            }
            RunCoroutines(false);
            Each("LateUpdate");
            RunCoroutines(true);
            Input.keysDown.Clear();
            DestroyQueued();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        static void DestroyQueued()
        {
            var queue = destroyQueue.Where(d => d.due <= time).ToList();
            destroyQueue.RemoveAll(d => d.due <= time);
            foreach (Object o in queue.Select(d => d.obj))
            {
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c && !(c is Transform) && !c.destroyed)
                {
                    // A destroyed script gets OnDisable here but no OnDestroy, unlike Unity, which
                    // also sends OnDestroy to a script that has awoken.
                    if (c is MonoBehaviour m && m.enabled && m.awoken && c.gameObject.activeInHierarchy) Call(m, "OnDisable");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) ActivationChanged(go, false);
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            go.transform.SetParentRaw(null);
            // Objects destroyed this way, and their children, get no OnDestroy call in this stub,
            // unlike Unity, which sends it to each awoken script.
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Destroys all but DontDestroyOnLoad objects and builds the scene, waking its scripts before the first frame.</summary>
        internal static void LoadScene(int index)
        {
            // An index with no registered build still destroys the current scene's objects here
            // before the error is logged. Unity instead leaves the current scene loaded when the
            // index cannot be loaded.
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            if (!scenes.TryGetValue(index, out Action build))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded");
                return;
            }
            loadedLevel = index;
            int before = objects.Count;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.Skip(before).Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList()) Wake(m);
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
            if (copy.activeInHierarchy) ActivationChanged(copy, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isStatic = source.isStatic, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParentRaw(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
            }
            return copy;
        }

        /// <summary>Public arrays, lists and strings start empty, not null, as a scene's serialized scripts do.</summary>
        internal static void SerializedDefaults(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && !f.IsNotSerialized)
                {
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (typeof(IList).IsAssignableFrom(f.FieldType) && f.FieldType.IsGenericType) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        /// <summary>
        /// Copies what is serialized (public fields, [SerializeField]); private runtime state starts
        /// fresh. References into the copied hierarchy point to the copy.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out Object n) ? n : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Remap(item, map));
                    return copy;
                default: return value;
            }
        }
    }

    /// <summary>What the Unity player does around the scripts: scenes, the loop at a fixed frame time, keys.</summary>
    public static class UnityHost
    {
        public const float FrameTime = 0.02f;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();

        public static bool QuitRequested => Engine.quit;

        public static void RegisterScene(int buildIndex, Action build) => Engine.scenes[buildIndex] = build;

        /// <summary>Loads the scene now, as the player loads its first scene.</summary>
        public static void LoadScene(int buildIndex) => Engine.LoadScene(buildIndex);

        public static void Step() => Engine.Step(FrameTime);

        /// <summary>Runs the loop for a span of real time, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.quit; i++) Step();
        }

        /// <summary>The key is down in the next frame only.</summary>
        public static void PressKey(KeyCode key) => Input.pending.Add(key);

        /// <summary>Clears every object, scene, timer and log, for a fresh run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null).ToList()) Engine.DestroyNow(go);
            Engine.objects.Clear();
            Engine.destroyQueue.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.scenes.Clear();
            Engine.time = Engine.realtime = Engine.fixedTime = 0;
            Engine.frame = Engine.loadedLevel = 0;
            Engine.pendingScene = -1;
            Engine.quit = false;
            Time.timeScale = 1f;
            Input.pending.Clear();
            Physics.contacts.Clear();
            Random.InitState(0);
            RenderSettings.ambientLight = Color.grey;
            Log.Clear();
            Errors.Clear();
        }
    }
}
