// Stand-in for the Unity engine's player loop. One static entry that the start (examples/Host) and
// the tests call: Step() runs one frame, Run(seconds) runs simulated time at a fixed deltaTime.
// A frame: Start for new scripts, Update, coroutines, tweens and nav agents, LateUpdate, OnGUI,
// scene loads, then the destroy queue. Scenes are not files: the host registers a builder per
// scene name, and LoadSceneAsync runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine {
    public static class EngineLoop {
        /// <summary>The simulated length of one frame.</summary>
        public static float frameSeconds = 1f / 30f;

        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<Object> s_destroyQueue = new List<Object>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<Action> s_nextFrame = new List<Action>();
        private static readonly Dictionary<string, Action> s_sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<KeyValuePair<AsyncOperation, Action>> s_sceneLoads = new List<KeyValuePair<AsyncOperation, Action>>();
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        private static LoopContext s_context = new LoopContext();

        private sealed class LoopContext : SynchronizationContext {
            private readonly System.Collections.Concurrent.ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> m_posted =
                new System.Collections.Concurrent.ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();
            public override void Post(SendOrPostCallback d, object state) { m_posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state)); }
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            internal void RunPosted() {
                int n = m_posted.Count;
                while (n-- > 0 && m_posted.TryDequeue(out var item)) item.Key(item.Value);
            }
        }

        /// <summary>Runs once a frame after the scripts' Update (tweens, nav agents).</summary>
        internal static event Action onFrame;

        public static bool hasQuit { get; internal set; }

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static IEnumerable<GameObject> LiveObjects() {
            foreach (var go in s_objects.ToArray()) if (!go.m_destroyed) yield return go;
        }

        /// <summary>Destroys every object and clears the loop, the clock and the scene builders.</summary>
        public static void Reset() {
            foreach (var go in s_objects.ToArray()) {
                go.m_destroyed = true;
                foreach (var c in go.m_components) c.m_destroyed = true;
            }
            s_objects.Clear();
            s_destroyQueue.Clear();
            s_coroutines.Clear();
            s_nextFrame.Clear();
            s_sceneLoads.Clear();
            s_sceneBuilders.Clear();
            onFrame = null;
            Time.Reset();
            Input.Clear();
            hasQuit = false;
            DG.Tweening.TweenRunner.Clear();
            s_context = new LoopContext();
        }

        public static void RegisterScene(string name, Action build) { s_sceneBuilders[name] = build; }
        internal static void CallNextFrame(Action a) { s_nextFrame.Add(a); }

        /// <summary>Runs frames until the given simulated seconds have passed.</summary>
        public static void Run(float seconds) {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameSeconds));
            for (int i = 0; i < frames && !hasQuit; i++) Step();
        }

        /// <summary>Runs frames until the condition holds or the seconds run out; true if it held.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds) {
            float end = Time.time + maxSeconds;
            while (!done()) {
                if (Time.time >= end || hasQuit) return false;
                Step();
            }
            return true;
        }

        public static void Step() {
            // Like the engine, await continuations come back to the loop's thread, run at a frame.
            if (SynchronizationContext.Current != s_context) SynchronizationContext.SetSynchronizationContext(s_context);
            s_context.RunPosted();
            Time.Advance(frameSeconds);
            var next = s_nextFrame.ToArray();
            s_nextFrame.Clear();
            foreach (var a in next) a();

            var behaviours = RunningBehaviours();
            foreach (var mb in behaviours) {
                if (!mb.m_started && Running(mb)) { mb.m_started = true; Invoke(mb, "Start", null); }
            }
            // Unlike Unity, this loop never calls FixedUpdate, so a script's FixedUpdate method
            // never runs here.
            foreach (var mb in behaviours) if (mb.m_started && Running(mb)) Invoke(mb, "Update", null);
            RunCoroutines();
            onFrame?.Invoke();
            foreach (var mb in behaviours) if (mb.m_started && Running(mb)) Invoke(mb, "LateUpdate", null);
            // OnGUI is called once a frame here. Unity may call it several times a frame, once for
            // each GUI event such as layout and repaint.
            foreach (var mb in behaviours) if (mb.m_started && Running(mb)) Invoke(mb, "OnGUI", null);
            RunSceneLoads();
            FlushDestroyed();
            Input.EndFrame();
            Screen.EndFrame();
        }

        private static List<MonoBehaviour> RunningBehaviours() {
            var list = new List<MonoBehaviour>();
            foreach (var go in LiveObjects()) {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_components.ToArray()) if (c is MonoBehaviour mb && mb.enabled && !mb.m_destroyed) list.Add(mb);
            }
            return list;
        }
        private static bool Running(MonoBehaviour mb) {
            return !mb.m_destroyed && !mb.gameObject.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        /// <summary>Sends OnApplicationPause(paused) to every script, as the device does.</summary>
        public static void SendApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
        internal static void Broadcast(string method, object arg) {
            foreach (var go in LiveObjects())
                foreach (var c in go.m_components.ToArray()) if (c is MonoBehaviour mb) Invoke(mb, method, arg);
        }

        // ---- scripts' messages ----
        internal static Component CreateComponent(Type type, GameObject go) {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            return c;
        }
        internal static void AwakeComponent(Component c) {
            if (c.m_awoken || !(c is MonoBehaviour mb)) return;
            c.m_awoken = true;
            // Only Awake is sent here. Unity also sends OnEnable right after Awake, and this stub
            // does not.
            Invoke(mb, "Awake", null);
        }
        internal static void AwakeTree(GameObject root) {
            Walk(root, go => {
                if (!go.activeInHierarchy) return;
                foreach (var c in go.m_components.ToArray()) AwakeComponent(c);
            });
        }
        internal static void Walk(GameObject root, Action<GameObject> visit) {
            visit(root);
            foreach (var child in root.transform.m_children.ToArray()) Walk(child.gameObject, visit);
        }

        /// <summary>Calls a method by name, private ones too, with 0 or 1 argument; false if none.</summary>
        internal static bool Invoke(MonoBehaviour target, string method, object arg) {
            MethodInfo m = FindMethod(target.GetType(), method, arg != null);
            if (m == null) return false;
            var ps = m.GetParameters();
            try {
                m.Invoke(target, ps.Length == 0 ? null : new[] { arg });
            } catch (TargetInvocationException e) {
                // An exception from a script's message leaves Step and skips the rest of the
                // frame. Unity instead logs the exception and goes on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
        private static MethodInfo FindMethod(Type type, string name, bool withArg) {
            string key = type.FullName + ":" + name + ":" + withArg;
            if (s_methods.TryGetValue(key, out var found)) return found;
            MethodInfo result = null;
            for (int want = withArg ? 1 : 0; want >= 0 && result == null; want--) {
                for (Type t = type; t != null && result == null; t = t.BaseType) {
                    result = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == want);
                }
            }
            s_methods[key] = result;
            return result;
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object o) { if (!s_destroyQueue.Contains(o)) s_destroyQueue.Add(o); }
        private static void FlushDestroyed() {
            while (s_destroyQueue.Count > 0) {
                var items = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (var o in items) DestroyNow(o);
            }
        }
        internal static void DestroyNow(Object o) {
            if (o.m_destroyed) return;
            if (o is GameObject go) {
                Walk(go, g => {
                    foreach (var c in g.m_components.ToArray()) DestroyComponent(c);
                });
                Walk(go, g => { g.m_destroyed = true; });
                go.transform.m_parent?.m_children.Remove(go.transform);
                s_objects.RemoveAll(x => x.m_destroyed);
            } else if (o is Transform t) {
                DestroyNow(t.gameObject);
            } else if (o is Component c) {
                DestroyComponent(c);
                c.gameObject.m_components.Remove(c);
            } else {
                o.m_destroyed = true;
            }
        }
        private static void DestroyComponent(Component c) {
            if (c.m_destroyed) return;
            if (c is MonoBehaviour mb && c.m_awoken) Invoke(mb, "OnDestroy", null);
            c.m_destroyed = true;
            s_coroutines.RemoveAll(r => r.owner == c);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            var co = new Coroutine(owner, routine);
            s_coroutines.Add(co);
            co.Advance();
            return co;
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) {
            s_coroutines.RemoveAll(c => c.owner == owner && c.Runs(routine));
        }
        internal static void StopCoroutine(Coroutine co) { s_coroutines.Remove(co); }
        internal static void StopAllCoroutines(MonoBehaviour owner) { s_coroutines.RemoveAll(c => c.owner == owner); }
        private static void RunCoroutines() {
            foreach (var co in s_coroutines.ToArray()) {
                if (!s_coroutines.Contains(co)) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { s_coroutines.Remove(co); continue; }
                if (co.Waiting()) continue;
                co.Advance();
            }
            s_coroutines.RemoveAll(c => c.done);
        }

        // ---- scenes ----
        internal static AsyncOperation LoadScene(string name, bool single) {
            var op = new AsyncOperation();
            if (!s_sceneBuilders.TryGetValue(name, out var build)) {
                Debug.LogError("Scene '" + name + "' has no builder registered with EngineLoop.RegisterScene");
                build = () => { };
            }
            s_sceneLoads.Add(new KeyValuePair<AsyncOperation, Action>(op, () => {
                if (single) {
                    foreach (var go in LiveObjects().Where(g => g.transform.parent == null && !g.m_keepOnLoad).ToArray()) DestroyNow(go);
                }
                build();
            }));
            return op;
        }
        private static void RunSceneLoads() {
            // One load at a time, over three frames: 0.3, 0.6, then built and done.
            if (s_sceneLoads.Count == 0) return;
            var load = s_sceneLoads[0];
            // Every load takes exactly three frames here, whatever the scene holds. In Unity, the
            // time a load takes and its progress steps depend on the scene being loaded.
            load.Key.progress = Math.Min(0.9f, load.Key.progress + 0.3f);
            if (load.Key.progress < 0.9f) return;
            s_sceneLoads.RemoveAt(0);
            load.Value();
            load.Key.progress = 1f;
            load.Key.isDone = true;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent) {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) throw new ArgumentException("Instantiate takes a GameObject or a Component");
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(src, map, parent != null && parent.gameObject.m_isAsset);
            copy.name = src.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var pair in map) {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            if (!copy.m_isAsset && copy.activeInHierarchy) AwakeTree(copy);
            return original is GameObject ? copy : (Object)map[original];
        }
        private static GameObject CopyTree(GameObject src, Dictionary<object, object> map, bool asset) {
            var go = new GameObject(src.name, asset);
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            Transform st = src.transform, dt = go.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            ((RectTransform)dt).sizeDelta = ((RectTransform)st).sizeDelta;
            ((RectTransform)dt).pivot = ((RectTransform)st).pivot;
            map[st] = dt;
            foreach (var c in src.m_components) {
                if (c is Transform || c.m_destroyed) continue;
                map[c] = CreateComponent(c.GetType(), go);
            }
            foreach (var child in st.m_children) {
                if (child.m_destroyed) continue;
                var cc = CopyTree(child.gameObject, map, asset);
                cc.transform.m_parent = dt;
                dt.m_children.Add(cc.transform);
            }
            return go;
        }
        /// <summary>Copies the public and [SerializeField] fields, pointing references inside the
        /// copied hierarchy at the copies.</summary>
        private static void CopyFields(Component from, Component to, Dictionary<object, object> map) {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }
        private static object Remap(object value, Dictionary<object, object> map) {
            if (value == null) return null;
            if (value is Object) return map.TryGetValue(value, out var m) ? m : value;
            if (value is Array arr) {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType) {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a serializable class, ends up shared by
            // the original and the copy. Unity's Instantiate gives the copy its own instance of
            // such a field.
            return value;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_wait;
        private float m_waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            m_stack.Push(routine);
        }
        internal bool Runs(IEnumerator routine) { return m_stack.Contains(routine); }
        internal bool Waiting() {
            if (m_wait is AsyncOperation op) return !op.isDone;
            if (m_wait is WWW www) return !www.isDone;
            if (m_wait is WaitForSeconds) return Time.time < m_waitUntil;
            if (m_wait is Coroutine co) return !co.done;
            // A WaitForFixedUpdate, like any value not tested above, waits only until the next
            // frame here, since this loop has no fixed step as Unity has.
            return false;
        }
        internal void Advance() {
            m_wait = null;
            while (m_stack.Count > 0) {
                var top = m_stack.Peek();
                if (!top.MoveNext()) { m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { m_stack.Push(nested); continue; }
                m_wait = y;
                if (y is WaitForSeconds w) m_waitUntil = Time.time + w.seconds;
                return;
            }
            done = true;
        }
    }
}
