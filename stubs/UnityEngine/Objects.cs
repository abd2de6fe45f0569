// A stand-in for the Unity engine, written from the scripts' calls: objects, components, messages
// and the frame loop that a host steps.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : System.Attribute { }
    public class HideInInspector : System.Attribute { }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Copies each component; fields that pointed at the original's own object or components
        // point at the copy's.
        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name here; Unity appends "(Clone)" to an instantiated
            // object's name.
            var copy = new GameObject(original.name) { tag = original.tag };
            var map = new Dictionary<object, object> { [original] = copy };
            copy.components = original.components.Select(c => map[c] = c.Clone()).Cast<Component>().ToList();
            foreach (var c in copy.components)
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (f.GetValue(c) is object v && map.TryGetValue(v, out var mine))
                            f.SetValue(c, mine);
            copy.transform = copy.GetComponent<Transform>();
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0f) => Engine.dying[obj] = Time.frame + Engine.Frames(t);

        public static void DontDestroyOnLoad(GameObject target) => target.keep = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true, keep;
        public Transform transform;
        public List<Component> components = new List<Component>();

        // A prefab is not in the scene: it never wakes, updates or collides; Instantiate copies it.
        public GameObject(string name = "GameObject", bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab) Engine.objects.Add(this);
        }

        /// <summary>
        /// This only sets the flag; Unity also sends OnDisable or OnEnable to the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.CompareTag(tag));

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has does nothing here; Unity's default option logs an error
            // when nothing receives the message.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 right => new Vector3(System.MathF.Cos(yaw), 0f, -System.MathF.Sin(yaw));
        float yaw => rotation.eulerAngles.y * System.MathF.PI / 180;
        /// <summary>
        /// Angles are added without wrapping, so a y of 360 stays 360; Unity reports eulerAngles
        /// within 0 to 360.
        /// </summary>
        public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// The routine keeps running after SetActive(false); Unity stops a script's coroutines when
        /// its object is deactivated.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        // Keeps running while the object is inactive; dropped once it is destroyed.
        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName, null);
        }
    }

    // The host's side: the running scene's objects and one call that steps a frame.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static System.Action<string> build;
        internal static Dictionary<GameObject, int> dying = new Dictionary<GameObject, int>();
        static List<(MonoBehaviour b, int at, IEnumerator routine)> timers = new List<(MonoBehaviour, int, IEnumerator)>();

        public static int Frames(float seconds) => (int)System.MathF.Round(seconds / Time.deltaTime);

        internal static void Call(MonoBehaviour b, string methodName, object value)
        {
            var m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal static void Resume(MonoBehaviour b, IEnumerator routine)
        {
            if (routine.MoveNext())
                timers.Add((b, Time.frame + Frames((routine.Current as WaitForSeconds)?.seconds ?? 0f), routine));
        }

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Awake for every new behaviour of an active object, as a scene load and each frame do.
        internal static void Wake()
        {
            foreach (var b in Live().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake", null); }
        }

        public static void Step()
        {
            Time.frame++;
            Wake();
            var live = Live();
            foreach (var b in live.Where(b => !b.started && b.gameObject.activeSelf)) { b.started = true; Call(b, "Start", null); }
            foreach (var b in live.Where(b => b.gameObject.activeSelf)) Call(b, "FixedUpdate", null);
            Physics2D.Step();
            foreach (var b in live.Where(b => b.gameObject.activeSelf)) Call(b, "Update", null);
            foreach (var t in timers.Where(t => t.at <= Time.frame).ToList())
            {
                timers.Remove(t);
                if (objects.Contains(t.b.gameObject)) Resume(t.b, t.routine);
            }
            foreach (var o in dying.Where(d => d.Value <= Time.frame).Select(d => d.Key).ToList())
            {
                dying.Remove(o);
                objects.Remove(o);
            }
            Input.last = new HashSet<KeyCode>(Input.held);
        }
    }
}
