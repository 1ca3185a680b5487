// Stand-in for the Unity engine: only the members that the game's scripts and the host call, with a
// plain frame loop (Application.Frame) in place of the engine's player. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objname;
        internal bool dead;

        public virtual string name { get { return objname; } set { objname = value; } }

        public static implicit operator bool(Object o) { return o != null && !o.dead; }

        public static void Destroy(Object obj, float t = 0)
        {
            Application.Later(t, null, null, obj.Kill);
        }

        internal virtual void Kill() { dead = true; }
    }

    public class GameObject : Object
    {
        /// <summary>Every object of the loaded scene, active or not, in the order built.</summary>
        public static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> comps = new List<Component>();
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Turning an object off calls no OnDisable here, unlike Unity, which calls OnDisable
            // on its active scripts.
            if (value && !Application.loading) Activate();
        }

        /// <summary>Awake (once) and OnEnable for the scripts of this object and its children now active.</summary>
        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour m) m.Wake();
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Activate();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            comps.Add(c);
            if (c is MonoBehaviour m && !Application.loading && activeInHierarchy) m.Wake();
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in comps)
                if (c is T t) return t;
            return null;
        }

        internal List<Component> components { get { return comps; } }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string method, object value = null)
        {
            bool received = false;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour m && !m.dead && m.Call(method, value)) received = true;
            if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
        }

        internal override void Kill()
        {
            if (dead) return;
            base.Kill();
            foreach (Component c in comps) c.dead = true;
            while (transform.childCount > 0) transform.GetChild(0).gameObject.Kill();
            transform.parent = null;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        /// <summary>This component's part of a frame.</summary>
        internal virtual void Tick() { }

        internal override void Kill()
        {
            base.Kill();
            gameObject.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        bool awake, started;

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal override void Tick()
        {
            if (!started)
            {
                started = true;
                Call("Start");
            }
            Call("Update");
        }

        /// <summary>Calls a method of the script by name, private ones too, as the engine does.</summary>
        internal bool Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
            return true;
        }

        public void Invoke(string method, float seconds)
        {
            Application.Later(seconds, this, method, () => Call(method));
        }

        public void CancelInvoke(string method)
        {
            Application.Cancel(this, method);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, unlike Unity, which returns a Coroutine handle; the first step runs
            // at once, and a yielded WaitForSeconds delays the next step by its seconds, any other
            // value by none.
            if (routine.MoveNext())
                Application.Later(routine.Current is WaitForSeconds w ? w.seconds : 0, this, null, () => StartCoroutine(routine));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform up;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return up; }
            set
            {
                if (up != null) up.children.Remove(this);
                up = value;
                if (up != null) up.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            // World position is the sum of the parents' positions, ignoring their rotation and
            // scale, unlike Unity, which transforms through both.
            get { return up == null ? localPosition : up.position + localPosition; }
            set { localPosition = up == null ? value : value - up.position; }
        }

        public Vector3 eulerAngles
        {
            // Angles are summed component by component and never wrapped, so -5 stays -5; Unity
            // composes rotations and reports angles between 0 and 360.
            get { return up == null ? localEulerAngles : up.eulerAngles + localEulerAngles; }
            set { localEulerAngles = up == null ? value : value - up.eulerAngles; }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool useGravity;
        public float mass = 1;
        float fallspeed;

        internal override void Tick()
        {
            if (!useGravity) return;
            // Falls by adding 9.81 per second squared each frame with no collisions, unlike
            // Unity's physics, which stops a body on colliders.
            fallspeed += 9.81f * Time.deltaTime;
            transform.localPosition.y -= fallspeed * Time.deltaTime;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            // Only logs the clip's name and plays no sound, unlike Unity; the tests count these
            // log lines.
            Debug.Log("AudioSource plays " + clip.name);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which writes them to disk.
        /// </summary>
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return saved.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { saved[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return saved.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { saved[key] = value; }
        public static bool HasKey(string key) { return saved.ContainsKey(key); }
        public static void DeleteAll() { saved.Clear(); }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds every frame, unlike Unity, where deltaTime follows the real frame
        /// time.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        class Job
        {
            public float at;
            public MonoBehaviour owner;
            public string method;
            public Action run;
        }

        static readonly List<Job> jobs = new List<Job>();
        static string pending;
        internal static bool loading;
        public static string loadedLevelName { get; private set; }

        /// <summary>The host's: builds the named scene's objects, as the engine reads a scene file.</summary>
        public static Action<string> sceneBuilder;

        public static void LoadLevel(string name) { pending = name; }

        internal static void Later(float seconds, MonoBehaviour owner, string method, Action run)
        {
            jobs.Add(new Job { at = Time.time + seconds, owner = owner, method = method, run = run });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            jobs.RemoveAll(j => j.owner == owner && j.method == method);
        }

        /// <summary>The host's: one frame of Start, Update, due invokes, coroutines and destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            List<Component> live = new List<Component>();
            foreach (GameObject g in all())
                if (g.activeInHierarchy) live.AddRange(g.components);
            foreach (Component c in live)
                if (!c.dead) c.Tick();
            jobs.RemoveAll(j => j.owner != null && j.owner.dead);
            List<Job> due = jobs.FindAll(j => j.at <= Time.time);
            jobs.RemoveAll(due.Contains);
            foreach (Job j in due)
                if (j.owner == null || !j.owner.dead) j.run();
            if (pending == null) return;
            loadedLevelName = pending;
            pending = null;
            foreach (GameObject g in all()) g.Kill();
            loading = true;
            sceneBuilder(loadedLevelName);
            loading = false;
            foreach (GameObject g in all())
                if (g.transform.parent == null) g.Activate();
        }

        /// <summary>The host's: frames for that many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); i > 0; i--) Frame();
        }

        static GameObject[] all() { return GameObject.all.ToArray(); }
    }
}
