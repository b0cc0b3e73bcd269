// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour. Objects live in EngineLoop's list; a destroyed object compares equal
// to null, as in the engine. Written from the game's calls, not from the engine's source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool m_destroyed;
        private string m_name = "";

        public virtual string name {
            get { return m_name; }
            set { m_name = value; }
        }

        public static bool operator ==(Object a, Object b) {
            bool aDead = IsDead(a), bDead = IsDead(b);
            if (aDead || bDead) return aDead && bDead;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsDead(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsDead(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }
        private static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        /// <summary>Destroys at the end of the frame, after OnDestroy.</summary>
        public static void Destroy(Object o) {
            if (IsDead(o)) return;
            EngineLoop.QueueDestroy(o);
        }
        public static void DontDestroyOnLoad(Object o) {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // Unity honours DontDestroyOnLoad only for a root object and warns otherwise. Here a
            // call on a child marks the child's whole root hierarchy to be kept.
            if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
        }
        public static T FindObjectOfType<T>() where T : Object {
            foreach (var go in EngineLoop.LiveObjects()) {
                if (!go.activeInHierarchy) continue;
                if (typeof(GameObject) == typeof(T)) return go as T;
                foreach (var c in go.m_components) if (c is T t && !c.m_destroyed) return t;
            }
            return null;
        }
        /// <summary>
        /// Only components are gathered, so asking for GameObject returns an empty array here,
        /// while Unity returns every active GameObject.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object {
            var list = new List<T>();
            foreach (var go in EngineLoop.LiveObjects()) {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_components) if (c is T t && !c.m_destroyed) list.Add(t);
            }
            return list.ToArray();
        }
        public static T Instantiate<T>(T original) where T : Object {
            return (T)EngineLoop.Clone(original, null);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            return (T)EngineLoop.Clone(original, parent);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            var o = (T)EngineLoop.Clone(original, null);
            Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public override string ToString() { return name; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_keepOnLoad;
        /// <summary>True for a loaded view (prefab) that is only copied, never run.</summary>
        internal bool m_isAsset;
        private readonly Transform m_transform;

        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset) {
            this.name = name;
            m_isAsset = asset;
            // Every GameObject gets a RectTransform here, while in Unity only UI objects do.
            // EngineLoop's Clone casts both transforms to RectTransform and depends on this.
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!asset) EngineLoop.Register(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy {
            get {
                for (Transform t = m_transform; t != null; t = t.parent) if (!t.gameObject.m_activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value) {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            // Activation here only awakes components that were never awoken. Unity would also send
            // OnEnable on activation and OnDisable on deactivation.
            if (value && activeInHierarchy && !m_isAsset) EngineLoop.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            var c = EngineLoop.CreateComponent(type, this);
            if (!m_isAsset && activeInHierarchy) EngineLoop.AwakeComponent(c);
            return c;
        }
        public T GetComponent<T>() {
            foreach (var c in m_components) if (c is T t && !c.m_destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type) {
            foreach (var c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() {
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in m_transform) {
                if (!child.gameObject.m_activeSelf) continue;
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            var list = new List<T>();
            EngineLoop.Walk(this, go => { if (includeInactive || go.activeInHierarchy) list.AddRange(go.GetComponents<T>()); });
            return list.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            SendMessage(methodName, null, options);
        }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            bool found = false;
            foreach (var c in m_components.ToArray()) {
                if (c is MonoBehaviour mb && EngineLoop.Invoke(mb, methodName, value)) found = true;
            }
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver");
        }

        /// <summary>Finds an active object by its path of names, as the engine does.</summary>
        public static GameObject Find(string path) {
            string[] parts = path.Trim('/').Split('/');
            foreach (var go in EngineLoop.LiveObjects()) {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!path.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
    }

    public class Component : Object {
        internal GameObject m_gameObject;
        internal bool m_awoken, m_started;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            m_gameObject.SendMessage(methodName, options);
        }
    }

    public class Behaviour : Component {
        /// <summary>
        /// This is a plain property: turning it on or off sends no OnEnable or OnDisable, as Unity
        /// does.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    /// <summary>The base of game scripts; EngineLoop calls their Awake, Start, Update, LateUpdate,
    /// OnGUI, OnDestroy and OnApplication* methods by name.</summary>
    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutine(routine); }
        public void StopAllCoroutines() { EngineLoop.StopAllCoroutines(this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent {
            get { return m_parent; }
            set { SetParent(value, true); }
        }
        public Transform root {
            get {
                Transform t = this;
                while (t.m_parent != null) t = t.m_parent;
                return t;
            }
        }

        public Vector3 lossyScale {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }
        public Vector3 position {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return InverseTransformVector(p - position); }
        public Vector3 InverseTransformVector(Vector3 v) {
            Vector3 s = lossyScale;
            Vector3 r = Quaternion.Inverse(rotation) * v;
            return new Vector3(s.x == 0 ? 0 : r.x / s.x, s.y == 0 ? 0 : r.y / s.y, s.z == 0 ? 0 : r.z / s.z);
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays) {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (!wasActive && gameObject.activeInHierarchy && !gameObject.m_isAsset) EngineLoop.AwakeTree(gameObject);
        }
        public void SetAsLastSibling() {
            if (m_parent == null) return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Add(this);
        }
        public void SetSiblingIndex(int index) {
            if (m_parent == null) return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Insert(Mathf.Clamp(index, 0, m_parent.m_children.Count), this);
        }
        public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.m_children.IndexOf(this); }

        /// <summary>Finds a child, active or not, by a path of names ("a/b/c").</summary>
        public Transform Find(string path) {
            Transform t = this;
            foreach (var part in path.Split('/')) {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.m_children) if (c.name == part && !c.m_destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public IEnumerator GetEnumerator() { return m_children.ToList().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
