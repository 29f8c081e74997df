// Stand-in of the Unity engine, not the engine: only the members the game's scripts call, plus the
// frame loop, scene loading and contacts that the console host (host/) needs. It behaves as the
// scene sheet's "What the scripts rely on" says; there is no rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Destruction is immediate here: the object, its components and its children leave the
        /// scene list at once. In Unity, Destroy waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = obj as GameObject;
            if (gameObject != null) gameObject.Kill(); else obj.destroyed = true;
        }

        // The first active script of that type.
        public static T FindObjectOfType<T>() where T : Object
        {
            // Only scripts on active objects are searched here, so a type that is not a
            // MonoBehaviour, such as Text or Transform, gives null. Unity's FindObjectOfType also
            // finds other active components of the type.
            return EngineLoop.Scripts().OfType<T>().FirstOrDefault();
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        static bool Dead(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            EngineLoop.Wake(this);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            EngineLoop.Wake(this);
            return component;
        }

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(t => t.gameObject.Kill());
            EngineLoop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Here position is a plain field that ignores the parent. In Unity, Transform.position is
        /// the world position, derived through the parent chain.
        /// </summary>
        public Vector3 position;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
        }

        public void SetParent(Transform newParent)
        {
            // Unity's SetParent accepts null to detach and takes the child out of its old parent.
            // Here null throws, and an old parent keeps the child in its children list.
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Component
    {
        public readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            bools.TryGetValue(name, out value);
            return value;
        }
    }

    public class MonoBehaviour : Component
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            coroutine.Step();
            EngineLoop.coroutines.Add(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var coroutine = StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null));
            coroutine.methodName = methodName;
            return coroutine;
        }

        // Stops this script's coroutines that were started by that name.
        public void StopCoroutine(string methodName)
        {
            EngineLoop.coroutines.ForEach(c => c.done |= c.owner == this && c.methodName == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Calls an engine message (Awake, Start, Update, OnTriggerEnter) if the script has it; an
        // exception is printed as one line, as the engine's console would, and the game goes on.
        internal void Call(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, Any);
            if (method == null) return;
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("exception in " + GetType().Name + "." + message + ": " + e.InnerException.Message);
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        double resumeAt;
        long frame;
        internal bool done;
        internal string methodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // null waits one frame; WaitForSeconds waits that much game time.
        internal bool Due
        {
            get { return !done && !owner.destroyed && EngineLoop.frameCount > frame && EngineLoop.time >= resumeAt; }
        }

        internal void Step()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log("exception in " + owner.GetType().Name + " coroutine: " + e.Message);
                done = true;
            }
            var wait = done ? null : routine.Current as WaitForSeconds;
            resumeAt = EngineLoop.time + (wait == null ? 0 : wait.seconds);
            frame = EngineLoop.frameCount;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The engine's part that the host drives: scenes, frames and contacts.
    public static class EngineLoop
    {
        public const double FrameLength = 1.0 / 32;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string sceneName;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pending;
        internal static double time;
        internal static long frameCount;
        static bool building;

        public static GameObject Find(string name)
        {
            return objects.Find(o => o.name == name);
        }

        // Destroys the old scene, builds the new one, then runs Awake and Start as loading does.
        public static void Load(string name)
        {
            objects.ToList().ForEach(o => o.Kill());
            coroutines.Clear();
            pending = null;
            sceneName = name;
            building = true;
            scenes[name]();
            building = false;
            objects.ToList().ForEach(Wake);
            StartAll();
        }

        // Applies a LoadScene call at the end of the current frame.
        public static void Settle()
        {
            if (pending != null) Load(pending);
        }

        public static void Frame()
        {
            frameCount++;
            time += FrameLength * Time.timeScale;
            StartAll();
            foreach (var script in Scripts()) if (!script.destroyed) script.Call("Update");
            foreach (var coroutine in coroutines.ToList()) if (coroutine.Due) coroutine.Step();
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            Settle();
        }

        // A contact goes to every script on both objects, only when both are active.
        public static bool Touch(GameObject a, GameObject b)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy) return false;
            var colliderA = a.GetComponent<Collider>() ?? a.AddComponent<Collider>();
            var colliderB = b.GetComponent<Collider>() ?? b.AddComponent<Collider>();
            foreach (var script in a.GetComponents<MonoBehaviour>()) script.Call("OnTriggerEnter", colliderB);
            foreach (var script in b.GetComponents<MonoBehaviour>()) script.Call("OnTriggerEnter", colliderA);
            return true;
        }

        internal static void Wake(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy) return;
            foreach (var script in gameObject.GetComponents<MonoBehaviour>())
            {
                if (script.awoken) continue;
                script.awoken = true;
                script.Call("Awake");
            }
            gameObject.transform.children.ToList().ForEach(t => Wake(t.gameObject));
        }

        public static MonoBehaviour[] Scripts()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
        }

        static void StartAll()
        {
            foreach (var script in Scripts())
            {
                if (script.started || script.destroyed) continue;
                script.started = true;
                script.Call("Start");
            }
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

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        // Angles in degrees, turned about z, then x, then y, as the engine does.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
        }

        static Quaternion Turn(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.####}, {1:0.####}, {2:0.####}, {3:0.####})", x, y, z, w);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this static dictionary while the process runs. Unity's PlayerPrefs
        /// are saved and survive between runs of the game.
        /// </summary>
        public static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class Application
    {
        public static string identifier;

        // There is no browser: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        /// <summary>
        /// Any float is kept and nothing is raised. Unity's Slider clamps value to its
        /// minValue..maxValue range, 0 to 1 by default, and fires onValueChanged.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the current frame, not inside the call.
        public static void LoadScene(string sceneName)
        {
            EngineLoop.pending = sceneName;
        }
    }
}
