/*
 * A plain stand-in for the Unity engine's UnityEngine namespace, not Unity itself. It holds only
 * the members that the game's scripts call, and Engine, the host's clock. Every object lives in one
 * scene in memory; there is no renderer, no sound and no physics beyond 2D trigger boxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in the engine.
        private static bool Gone(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Gone(o); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction happens at once here, with no OnDestroy call, while Unity waits until after
        /// the current frame's updates; a destroyed GameObject also leaves its parent's child list
        /// immediately.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj is GameObject go) {
                go.Kill();
            } else if (obj is Component c && !c.destroyed) {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        public static GameObject Instantiate(GameObject original) {
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = original.transform.position;
            Engine.Activated(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent) {
            var copy = new GameObject(original.name);
            copy.active = original.active;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                // Every field is copied shallowly here, private ones included, and references into
                // the original's hierarchy still point at the original, unlike Unity, which copies
                // serialized fields and points such references at the clone.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour m) {
                    m.awoken = m.started = false;
                }
                copy.components.Add(k);
            }
            foreach (Transform child in original.transform.children) {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        public static void DontDestroyOnLoad(Object target) {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent != null) {
                t = t.parent;
            }
            t.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(transform);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only Awake is sent on activation here; OnEnable and OnDisable, which Unity calls as a
        /// script enters or leaves the active hierarchy, never run.
        /// </summary>
        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            active = value;
            Engine.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) {
                Engine.Wake(c);
            }
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        // A name, or a path whose last parts must match the object and its parents.
        public static GameObject Find(string name) {
            string[] parts = name.Trim('/').Split('/');
            return Engine.All().FirstOrDefault(g => {
                Transform t = g.transform;
                for (int i = parts.Length - 1; i >= 0; i--, t = t.parent) {
                    if (t == null || t.name != parts[i]) {
                        return false;
                    }
                }
                return g.activeInHierarchy;
            });
        }

        internal void Kill() {
            if (destroyed) {
                return;
            }
            transform.Siblings.Remove(transform);
            MarkDestroyed();
        }

        private void MarkDestroyed() {
            destroyed = true;
            foreach (Component c in components) {
                c.destroyed = true;
            }
            foreach (Transform child in transform.children) {
                child.gameObject.MarkDestroyed();
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
        // Raised each time the object leaves the hierarchy's active part, which stops its coroutines.
        internal int generation;

        public void StartCoroutine(string methodName, object value = null) {
            MethodInfo m = Engine.Method(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            var body = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            Engine.Step(new Engine.Pending { owner = this, generation = generation, body = body });
        }

        public void Invoke(string methodName, float time) {
            Engine.pending.Add(new Engine.Pending { owner = this, method = methodName, due = Engine.Now + time, frame = Engine.frame });
        }
    }

    public class Transform : Component {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);
        public int childCount { get { return children.Count; } }
        internal List<Transform> Siblings { get { return parentTransform == null ? Engine.roots : parentTransform.children; } }

        /// <summary>
        /// Only the parents' positions add up here; a parent's rotation and scale, which Unity
        /// applies to its children, are ignored.
        /// </summary>
        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent {
            get { return parentTransform; }
            set {
                bool was = gameObject.activeInHierarchy;
                Vector3 world = position;
                Siblings.Remove(this);
                parentTransform = value;
                Siblings.Add(this);
                position = world;
                Engine.Changed(gameObject, was);
            }
        }

        // A child's name or a path of them, inactive ones included; null when there is none.
        public Transform FindChild(string name) {
            Transform t = this;
            foreach (string part in name.Split('/')) {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) {
                    return null;
                }
            }
            return t;
        }

        public void Rotate(Vector3 eulers) {
            rotation = rotation * Quaternion.Euler(eulers);
        }

        public void SetAsLastSibling() {
            SetSiblingIndex(Siblings.Count - 1);
        }

        public void SetSiblingIndex(int index) {
            List<Transform> siblings = Siblings;
            siblings.Remove(this);
            siblings.Insert(index, this);
        }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        // The engine turns about z, then x, then y.
        internal static Quaternion Euler(Vector3 degrees) {
            Func<float, double> half = d => d * Math.PI / 360;
            var qx = new Quaternion((float)Math.Sin(half(degrees.x)), 0, 0, (float)Math.Cos(half(degrees.x)));
            var qy = new Quaternion(0, (float)Math.Sin(half(degrees.y)), 0, (float)Math.Cos(half(degrees.y)));
            var qz = new Quaternion(0, 0, (float)Math.Sin(half(degrees.z)), (float)Math.Cos(half(degrees.z)));
            return qy * qx * qz;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color cyan { get { return new Color(0, 1, 1, 1); } }
        /// <summary>
        /// This yellow is pure (1, 1, 0), while Unity's built-in yellow is a slightly different
        /// shade.
        /// </summary>
        public static Color yellow { get { return new Color(1, 1, 0, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
    }

    public class Sprite : Object {
    }

    public class AudioClip : Object {
    }

    // There is no sound device: PlayOneShot plays nothing.
    public class AudioSource : Behaviour {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) {
        }
    }

    public class Animator : Behaviour {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        /// <summary>
        /// A trigger stays set until SetBool clears it, as no state machine consumes it here the
        /// way Unity's transitions do.
        /// </summary>
        public void SetTrigger(string name) {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value) {
            parameters[name] = value;
        }

        public bool GetBool(string name) {
            return parameters.TryGetValue(name, out bool value) && value;
        }
    }

    public class Collider2D : Behaviour {
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    // Kept in memory; Save, and the process's end as the engine's quit, write them to a file in the
    // working directory, read back at first use.
    public static class PlayerPrefs {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values {
            get {
                if (values == null) {
                    values = File.Exists(FileName)
                        ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            Values[key] = value;
        }

        public static void Save() {
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() {
            Values.Clear();
        }
    }

    public enum SystemLanguage { Arabic, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

    public static class Application {
        private static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage> {
            { "ja", SystemLanguage.Japanese }, { "zh-Hans", SystemLanguage.ChineseSimplified }, { "zh-CN", SystemLanguage.ChineseSimplified },
            { "zh-Hant", SystemLanguage.ChineseTraditional }, { "zh-TW", SystemLanguage.ChineseTraditional }, { "es", SystemLanguage.Spanish },
            { "fr", SystemLanguage.French }, { "de", SystemLanguage.German }, { "ar", SystemLanguage.Arabic }, { "pt", SystemLanguage.Portuguese },
            { "ru", SystemLanguage.Russian }, { "ko", SystemLanguage.Korean }, { "en", SystemLanguage.English },
        };

        // The device language is the current UI culture's.
        public static SystemLanguage systemLanguage {
            get {
                CultureInfo c = CultureInfo.CurrentUICulture;
                return languages.TryGetValue(c.Name, out SystemLanguage l)
                    || languages.TryGetValue(c.TwoLetterISOLanguageName, out l) ? l : SystemLanguage.Unknown;
            }
        }

        // There is no browser: the address is printed.
        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL " + url);
        }
    }

    // The art is not here: every asset is a blank placeholder named after its path's last part.
    public static class Resources {
        public static T Load<T>(string path) where T : Object, new() {
            return new T { name = path.Substring(path.LastIndexOf('/') + 1) };
        }
    }

    // An orthographic camera centred on the origin, 10 units tall, over a 1080 x 1920 pixel screen.
    public class Camera : Behaviour {
        private const float PixelsPerUnit = 1920 / 10f;

        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 p) {
            return new Vector3((p.x - 540) / PixelsPerUnit, (p.y - 960) / PixelsPerUnit, p.z - 10);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p) {
            return ScreenToWorldPoint(new Vector3(p.x * 1080, p.y * 1920, p.z));
        }
    }

    // The pointer in screen pixels, set by the host.
    public static class Input {
        public static Vector3 mousePosition { get; set; }
    }

    public static class Random {
        private static readonly System.Random source = new System.Random();

        public static int Range(int min, int max) {
            return source.Next(min, max);
        }

        public static float Range(float min, float max) {
            // The result never reaches max here, while Unity's float Range can return max itself.
            return min + (float)source.NextDouble() * (max - min);
        }
    }

    public static class Time {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, so waits map straight to frame counts; in Unity
        /// deltaTime follows the real frame length.
        /// </summary>
        public static float deltaTime { get { return 1 / 60f; } }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The host's clock and scene. Run plays frames of 1/60 s; each frame runs the pending Starts,
    /// the 2D triggers, the Updates, then the coroutines and Invokes that are due.
    /// </summary>
    public static class Engine {
        internal class Pending {
            internal MonoBehaviour owner;
            internal int generation;
            internal IEnumerator body;
            internal string method;
            internal double due;
            internal long frame;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Pending> pending = new List<Pending>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static long frame;
        internal static double Now { get { return frame / 60.0; } }

        public static void Run(float seconds) {
            for (long n = (long)Math.Ceiling(seconds * 60.0 - 0.001); n > 0; n--) {
                Frame();
            }
        }

        // Destroys every object, kept ones too, and what was pending, for a fresh scene.
        public static void Reset() {
            foreach (Transform root in roots.ToArray()) {
                Object.Destroy(root.gameObject);
            }
            pending.Clear();
            touching.Clear();
        }

        /// <summary>
        /// Unity's FixedUpdate and LateUpdate are never called here.
        /// </summary>
        private static void Frame() {
            frame++;
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour m in scripts.Where(m => !m.started)) {
                if (m.enabled && Live(m)) {
                    m.started = true;
                    Call(m, "Start");
                }
            }
            Triggers();
            foreach (MonoBehaviour m in scripts.Where(m => m.started)) {
                if (m.enabled && Live(m)) {
                    Call(m, "Update");
                }
            }
            foreach (Pending p in pending.ToArray()) {
                if (p.owner.destroyed || p.body != null && p.generation != p.owner.generation) {
                    pending.Remove(p);
                } else if (p.frame < frame && Now >= p.due - 1e-6) {
                    pending.Remove(p);
                    if (p.body == null) {
                        Call(p.owner, p.method);
                    } else {
                        Step(p);
                    }
                }
            }
        }

        private static bool Live(Component c) {
            return !c.destroyed && c.gameObject.activeInHierarchy;
        }

        private static IEnumerable<GameObject> Active() {
            return All().Where(g => g.activeInHierarchy);
        }

        private static List<MonoBehaviour> Scripts() {
            return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        // Each enabled box whose scripts listen is tested against every other enabled box.
        private static void Triggers() {
            // Any two overlapping enabled boxes count, with no isTrigger flag or Rigidbody2D
            // needed as Unity requires, and no OnTriggerEnter2D is sent: a new contact gets
            // OnTriggerStay2D from its first frame.
            List<BoxCollider2D> boxes = Active()
                .SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D a in boxes.Where(Listens)) {
                foreach (BoxCollider2D b in boxes.Where(b => b != a && Overlap(a, b))) {
                    now.Add((a, b));
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Where(p => !now.Contains(p) && Live(p.Item1))) {
                Send(a, "OnTriggerExit2D", b);
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now) {
                Send(a, "OnTriggerStay2D", b);
            }
            touching = now;
        }

        private static bool Listens(BoxCollider2D box) {
            return box.gameObject.components.OfType<MonoBehaviour>()
                .Any(m => Method(m.GetType(), "OnTriggerStay2D") != null || Method(m.GetType(), "OnTriggerExit2D") != null);
        }

        /// <summary>
        /// The extent comes from size alone, with none of the object's scale or rotation applied as
        /// Unity would.
        /// </summary>
        private static bool Overlap(BoxCollider2D a, BoxCollider2D b) {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2;
        }

        private static void Send(BoxCollider2D box, string message, Collider2D other) {
            foreach (MonoBehaviour m in box.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
                Call(m, message, other);
            }
        }

        // Runs a coroutine up to its next yield and, unless it ended, waits for the time it asks.
        internal static void Step(Pending p) {
            if (p.body.MoveNext()) {
                p.due = Now + (p.body.Current is WaitForSeconds w ? w.seconds : 0);
                p.frame = frame;
                pending.Add(p);
            }
        }

        internal static IEnumerable<GameObject> All() {
            return roots.ToList().SelectMany(r => Below(r.gameObject)).ToList();
        }

        internal static void Changed(GameObject go, bool was) {
            if (was && !go.activeInHierarchy) {
                foreach (MonoBehaviour m in Below(go).SelectMany(g => g.components.OfType<MonoBehaviour>())) {
                    m.generation++;
                }
            } else if (!was) {
                Activated(go);
            }
        }

        // Awake, once, for every component that the activation brings into the active hierarchy.
        internal static void Activated(GameObject go) {
            if (go.activeInHierarchy) {
                go.components.ToList().ForEach(Wake);
                go.transform.children.ToList().ForEach(c => Activated(c.gameObject));
            }
        }

        internal static void Wake(Component c) {
            if (c is MonoBehaviour m && !m.awoken && !m.destroyed) {
                m.awoken = true;
                Call(m, "Awake");
            }
        }

        private static IEnumerable<GameObject> Below(GameObject go) {
            return new[] { go }.Concat(go.transform.children.SelectMany(c => Below(c.gameObject)));
        }

        internal static MethodInfo Method(Type type, string name) {
            if (!methods.TryGetValue((type, name), out MethodInfo found)) {
                const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; found == null && t != null; t = t.BaseType) {
                    found = t.GetMethod(name, Flags);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        private static void Call(object target, string name, params object[] args) {
            Method(target.GetType(), name)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
        }
    }
}
