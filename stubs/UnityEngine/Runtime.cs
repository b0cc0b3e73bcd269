// Stand-in for the Unity engine's runtime services the game calls: Time, Debug, Application,
// Screen, Input, GUI, PlayerPrefs, WWW, scene loading, Android bridge classes, and the plain
// components (Camera, Canvas, Animator, ...). The simulated clock and the input come from
// EngineLoop and the host. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
    public static class Time {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }
        internal static void Advance(float dt) {
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
        internal static void Reset() { time = 0; deltaTime = 0; realtimeSinceStartup = 0; timeScale = 1f; }
    }

    public static class Debug {
        /// <summary>False keeps the console quiet (tests); logs still go to the last-lines buffer.</summary>
        public static bool echo = true;
        public static readonly List<string> lines = new List<string>();
        private static void Write(string kind, object message) {
            string s = kind + (message == null ? "Null" : message.ToString());
            lines.Add(s);
            if (lines.Count > 500) lines.RemoveAt(0);
            if (echo) Console.WriteLine(s);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
    }

    public static class Gizmos {
        public static void DrawIcon(Vector3 center, string name) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application {
        /// <summary>The checkout folder that holds Assets/ (from GAME_ROOT, else found upwards).</summary>
        public static string projectRoot {
            get {
                string env = Environment.GetEnvironmentVariable("GAME_ROOT");
                if (!string.IsNullOrEmpty(env)) return env;
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }) {
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent) {
                        if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return d.FullName;
                    }
                }
                return Directory.GetCurrentDirectory();
            }
        }
        /// <summary>Saves live here: GAME_DATA_PATH, else a folder under the temp dir.</summary>
        public static string persistentDataPath {
            get {
                string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                string path = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "idle-town-saves") : env;
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string streamingAssetsPath { get { return Path.Combine(projectRoot, "Assets", "StreamingAssets"); } }
        public static string dataPath { get { return Path.Combine(projectRoot, "Assets"); } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string version { get; set; } = "1.0.0";
        public static string identifier { get; set; } = "com.example.idletown";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        public static readonly List<string> openedUrls = new List<string>();
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL " + url); }
        /// <summary>Sends OnApplicationQuit and stops the loop.</summary>
        public static void Quit() {
            if (EngineLoop.hasQuit) return;
            EngineLoop.Broadcast("OnApplicationQuit", null);
            EngineLoop.hasQuit = true;
        }
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) { EngineLoop.LoadScene(name, true); }
    }

    public static class Screen {
        private static readonly List<Action> s_asked = new List<Action>();
        private static bool s_fullScreen;
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static float dpi { get; set; } = 420;
        /// <summary>As in the engine, a mode or resolution change is applied at the end of the frame.</summary>
        public static bool fullScreen { get { return s_fullScreen; } set { s_asked.Add(() => s_fullScreen = value); } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        public static void SetResolution(int w, int h, bool full) { s_asked.Add(() => { width = w; height = h; s_fullScreen = full; }); }
        internal static void EndFrame() { s_asked.ForEach(a => a()); s_asked.Clear(); }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    /// <summary>Answers what the host or a test feeds it: a key or button pressed now is "down"
    /// for the next frame only.</summary>
    public static class Input {
        private static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<int> s_buttonsDown = new HashSet<int>();
        private static readonly HashSet<int> s_buttonsHeld = new HashSet<int>();
        public static Vector3 mousePosition { get; set; }
        public static void PressKey(KeyCode key) { s_keysDown.Add(key); }
        public static void PressMouseButton(int button) { s_buttonsDown.Add(button); s_buttonsHeld.Add(button); }
        public static void ReleaseMouseButton(int button) { s_buttonsHeld.Remove(button); }
        public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return s_buttonsDown.Contains(button); }
        public static bool GetMouseButton(int button) { return s_buttonsHeld.Contains(button); }
        internal static void EndFrame() { s_keysDown.Clear(); s_buttonsDown.Clear(); }
        internal static void Clear() { EndFrame(); s_buttonsHeld.Clear(); }
    }

    /// <summary>Immediate-mode buttons: a button answers true in the frame after the host clicks
    /// its label.</summary>
    public static class GUI {
        private static readonly HashSet<string> s_clicked = new HashSet<string>();
        public static readonly List<string> shown = new List<string>();
        public static void Click(string label) { s_clicked.Add(label); }
        public static bool Button(Rect rect, string text) {
            if (!shown.Contains(text)) shown.Add(text);
            return s_clicked.Remove(text);
        }
    }

    /// <summary>Kept in PlayerPrefs.txt under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs {
        private static Dictionary<string, string> s_values;
        private static string s_file;
        private static Dictionary<string, string> Values {
            get {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (s_values == null || s_file != file) {
                    s_file = file;
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(file)) {
                        foreach (var line in File.ReadAllLines(file)) {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                    }
                }
                return s_values;
            }
        }
        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        private static string Unescape(string s) {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++) {
                if (s[i] == '\\' && i + 1 < s.Length) {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                } else sb.Append(s[i]);
            }
            return sb.ToString();
        }
        public static void Save() {
            var sb = new StringBuilder();
            foreach (var kv in Values) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            File.WriteAllText(s_file, sb.ToString());
        }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static string GetString(string key, string def = "") { return Values.TryGetValue(key, out var v) ? v : def; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static int GetInt(string key, int def = 0) { return int.TryParse(GetString(key, null), out var v) ? v : def; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    /// <summary>Reads a local file at once; as in the engine, it takes a URL (file://), not a path.</summary>
    public class WWW : IDisposable {
        public WWW(string url) {
            string path = url.StartsWith("file://") ? url.Substring(7) : null;
            if (path == null) error = "Not a URL: " + url;
            else if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "File not found: " + path;
            progress = 1f;
            isDone = true;
        }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public string error { get; private set; }
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public void Dispose() { }
    }

    // ---- assets: blank placeholders but for text ----
    public class TextAsset : Object {
        public TextAsset(string text) { this.text = text; bytes = Encoding.UTF8.GetBytes(text); }
        public TextAsset(byte[] data) { bytes = data; text = Encoding.UTF8.GetString(data); }
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
    }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Font : Object { }
    public class Shader : Object { }
    public class Material : Object {
        private readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value; }
        public void SetInt(string name, int v) { m_props[name] = v; }
        public int GetInt(string name) { return m_props.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public void SetVector(string name, Vector4 v) { m_props[name] = v; }
    }
    public class AssetBundle : Object {
        private readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();
        public Object LoadAsset(string name) { return m_assets.TryGetValue(name, out var o) ? o : null; }
        public string[] GetAllAssetNames() { return new List<string>(m_assets.Keys).ToArray(); }
    }

    // ---- plain components ----
    /// <summary>A box around its object (size 1 by default, scaled with it).</summary>
    public class Collider : Component {
        public bool enabled { get; set; } = true;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public class BoxCollider : Collider { }

    public struct Ray {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
    public struct RaycastHit {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>Rays against the colliders' boxes (axis-aligned, in world space).</summary>
    public static class Physics {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = -1) {
            hit = default(RaycastHit);
            float best = maxDistance;
            foreach (var c in Object.FindObjectsOfType<Collider>()) {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 half = Vector3.Scale(c.size, c.transform.lossyScale) * 0.5f;
                Vector3 mid = c.transform.position + c.center;
                if (HitBox(ray, mid - half, mid + half, out float d) && d < best) {
                    best = d;
                    hit = new RaycastHit { point = ray.origin + ray.direction * d, distance = d, collider = c };
                }
            }
            return hit.collider != null;
        }
        private static bool HitBox(Ray r, Vector3 min, Vector3 max, out float dist) {
            float tmin = 0, tmax = float.PositiveInfinity;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++) {
                if (Math.Abs(d[i]) < 1e-8f) {
                    if (o[i] < lo[i] || o[i] > hi[i]) { dist = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            dist = tmin;
            return tmin <= tmax;
        }
    }
    public class Renderer : Component {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }
    public class Animator : Behaviour {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
        public void Play(string state) { }
    }
    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() { isPlaying = false; }
    }
    public class Canvas : Behaviour {
        public int sortingOrder { get; set; }
    }
    public class CanvasGroup : Behaviour {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    /// <summary>A camera with a plain projection: 100 screen pixels a world unit around the screen's
    /// centre, looking along its forward.</summary>
    public class Camera : Behaviour {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public static Camera main {
            get {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 local = transform.InverseTransformPoint(p);
            return new Vector3(Screen.width / 2f + local.x * 100f, Screen.height / 2f + local.y * 100f, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) {
            return transform.TransformPoint(new Vector3((s.x - Screen.width / 2f) / 100f, (s.y - Screen.height / 2f) / 100f, s.z));
        }
        /// <summary>The ray along the camera's forward through that screen point.</summary>
        public Ray ScreenPointToRay(Vector3 s) {
            return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, -1000f)), transform.forward);
        }
    }
    public static class RectTransformUtility {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 p) {
            return cam == null ? new Vector2(p.x, p.y) : (Vector2)cam.WorldToScreenPoint(p);
        }
    }

    // ---- Android bridge: calls are recorded ----
    public class AndroidJavaObject : IDisposable {
        public static readonly List<string> calls = new List<string>();
        public readonly string className;
        public AndroidJavaObject(string className, params object[] args) {
            this.className = className;
            calls.Add("new " + className);
        }
        public void Call(string method, params object[] args) {
            calls.Add(className + "." + method + "(" + string.Join(",", args) + ")");
        }
        public T GetStatic<T>(string field) {
            calls.Add(className + "." + field);
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(className + "." + field);
            return default(T);
        }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single, Additive }
    public static class SceneManager {
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) {
            return EngineLoop.LoadScene(name, mode == LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.EventSystems {
    /// <summary>The base of the UI components.</summary>
    public class UIBehaviour : MonoBehaviour { }

    public class PointerEventData {
        public Vector2 position;
    }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    /// <summary>Delivers a finger's tap on a UI object, as the engine's event system does: pointer
    /// down, up and click to the object's handlers, and a click to an interactable Button.</summary>
    public static class EventSystem {
        /// <summary>False when the object is hidden or its button is not interactable.</summary>
        public static bool Tap(GameObject go) {
            if (go == null || !go.activeInHierarchy) return false;
            var data = new PointerEventData { position = Input.mousePosition };
            foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
            var button = go.GetComponent<UnityEngine.UI.Button>();
            if (button == null) return go.GetComponents<IPointerClickHandler>().Length > 0;
            if (!button.interactable || !button.enabled) return false;
            button.onClick.Invoke();
            return true;
        }
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public class UnityEvent {
        private readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
        public void Invoke() { foreach (var c in m_calls.ToArray()) c(); }
    }
}

namespace UnityEngine.AI {
    /// <summary>Moves its transform straight toward the destination at speed, turning to face it.</summary>
    public class NavMeshAgent : Behaviour {
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }
        private bool m_hooked;
        public bool SetDestination(Vector3 target) {
            destination = target;
            hasPath = true;
            if (!m_hooked) { m_hooked = true; EngineLoop.onFrame += Move; }
            return true;
        }
        private void Move() {
            if (m_destroyed || gameObject.m_destroyed) { EngineLoop.onFrame -= Move; return; }
            if (!hasPath || isStopped || !enabled || !gameObject.activeInHierarchy) return;
            Vector3 pos = transform.position;
            Vector3 to = destination - pos;
            if (to.magnitude > 1e-3f) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
            transform.position = Vector3.MoveTowards(pos, destination, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, destination) <= Math.Max(stoppingDistance, 0.01f)) hasPath = false;
        }
    }
}
