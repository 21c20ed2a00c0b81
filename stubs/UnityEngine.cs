// Stand-in for the Unity engine, not the engine: only the members that src/, example/ and the tests
// call, enough for the scripts to run as they do in Unity. Objects live in one list; Host.Frame runs a
// frame of the life cycle; SceneManager.LoadScene drops the scene that is left and raises sceneLoaded,
// where the host builds the next one. Nothing is drawn and no sound is heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class DisallowMultipleComponent : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public enum KeyCode { None, Escape }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>A rotation, held here as its Euler angles in degrees.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>The host sets the mouse, and the key pressed in the next frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static KeyCode keyDown;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    /// <summary>What the device would do is written to the console.</summary>
    public static class Application
    {
        public static string identifier { get; set; }
        public static void Quit() => Console.WriteLine("[Application] Quit: the app closes");
        public static void OpenURL(string url) => Console.WriteLine("[Application] OpenURL " + url);
    }

    /// <summary>Kept in a file beside the program, so a saved value is there at the next start.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>The host's entry: frames of a given length, and a clean slate for a new run.</summary>
    public static class Host
    {
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            var live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var m in live) if (!m.started && m.running) { m.started = true; m.Call("Start"); }
            foreach (var m in live) if (m.running) m.Call("Update");
            foreach (var m in live) if (m.running) m.Resume();
            Input.keyDown = KeyCode.None;
        }

        public static void Clear()
        {
            foreach (var g in GameObject.all.ToList()) g.Destroy();
        }
    }

    public class Object
    {
        public string name { get; set; }
        internal virtual bool alive => true;
        public static implicit operator bool(Object o) => o != null && o.alive;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

        /// <summary>A copy of the object with its components and their fields; Awake and OnEnable run on it.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
                if (k is Transform t) { copy.transform = t; t.parent = null; t.children = new List<Transform>(); }
                if (k is MonoBehaviour m) { m.awake = m.started = false; m.routines = new Dictionary<IEnumerator, float>(); }
            }
            copy.activeSelf = original.activeSelf;
            if (copy.activeSelf) copy.Changed(true);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal override bool alive => !destroyed;
        internal bool keptOnLoad => kept || transform.parent != null && transform.parent.gameObject.keptOnLoad;

        /// <summary>A new object in the scene; a RectTransform among the types takes the Transform's place.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            all.Add(this);
            transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in types.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) m.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Changed(!was);
        }

        /// <summary>Wakes and enables, or disables, the behaviours of an object that became active or inactive, and of its children.</summary>
        internal void Changed(bool on)
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
                if (on) m.Wake(); else { m.routines.Clear(); m.Call("OnDisable"); }
            foreach (Transform child in transform) if (child.gameObject.activeSelf) child.gameObject.Changed(on);
        }

        /// <summary>Calls the named method on each behaviour: how the host delivers mouse, collision and trigger messages.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToList()) m.Call(methodName, value);
        }

        internal void Destroy()
        {
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool alive => gameObject.alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        internal Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
        internal bool running => alive && enabled && gameObject.activeInHierarchy;

        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine) => Step(routine);

        internal void Wake()
        {
            if (!awake) { awake = true; Call("Awake"); }
            if (enabled) Call("OnEnable");
        }

        /// <summary>Calls a message method by name, public or private, with its one argument where it takes one.</summary>
        internal void Call(string name, object value = null)
        {
            var method = GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        /// <summary>Runs a coroutine to its next yield; a WaitForSeconds holds it until that time has passed.</summary>
        void Step(IEnumerator routine)
        {
            routines.Remove(routine);
            if (routine.MoveNext() && gameObject.activeInHierarchy)
                routines[routine] = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal void Resume()
        {
            foreach (var routine in routines.Where(r => r.Value <= Time.time).Select(r => r.Key).ToList()) Step(routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Position and angles add up through the parents; there is no scale.</summary>
    public class Transform : Component, IEnumerable
    {
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Vector3 localAngles;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? localAngles : parent.eulerAngles + localAngles;
            set => localAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Quaternion localRotation { get => new Quaternion { eulerAngles = localAngles }; set => localAngles = value.eulerAngles; }
        public void Rotate(float x, float y, float z) => localAngles += new Vector3(x, y, z);

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.GetEnumerator();

        /// <summary>Keeps the world position and angles, as Unity's SetParent does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position, e = eulerAngles;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = p;
            eulerAngles = e;
        }
    }

    /// <summary>Its rect is the parent's rect cut by the anchors and moved by the offsets; a root's comes from its offsets.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;

        public Rect rect
        {
            get
            {
                Rect p = parent is RectTransform r ? r.rect : default;
                float x = p.x + anchorMin.x * p.width + offsetMin.x, y = p.y + anchorMin.y * p.height + offsetMin.y;
                return new Rect(x, y, p.x + anchorMax.x * p.width + offsetMax.x - x, p.y + anchorMax.y * p.height + offsetMax.y - y);
            }
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; public int sortingOrder; }
    public class Collider : Component { }
    public class Collider2D : Behaviour { public bool isTrigger; }
    public class BoxCollider2D : Collider2D { }
    public class Collision2D { public Collider2D collider; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>One screen pixel is one world unit here.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectOfType<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}

namespace UnityEngine.UI
{
    /// <summary>A fade runs on the frame clock; alpha is what the screen would show now.</summary>
    public class Graphic : Behaviour
    {
        float from = 1, to = 1, start, duration;

        public float alpha => duration <= 0 ? to : from + (to - from) * Math.Clamp((Time.time - start) / duration, 0f, 1f);

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            from = this.alpha;
            to = alpha;
            start = Time.time;
            this.duration = duration;
        }
    }

    public class Image : Graphic { }
    public class Text : Graphic { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    /// <summary>There are no build settings here: a scene loaded by index has no name, one loaded by name has index -1.</summary>
    public struct Scene { public int buildIndex; public string name; }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => Load(new Scene { buildIndex = sceneBuildIndex });
        public static void LoadScene(string sceneName) => Load(new Scene { buildIndex = -1, name = sceneName });

        static void Load(Scene scene)
        {
            foreach (var g in GameObject.all.Where(g => !g.keptOnLoad).ToList()) g.Destroy();
            active = scene;
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }
    }
}
