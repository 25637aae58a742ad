// Stand-in for the Unity engine (namespace UnityEngine), written for this project from the game's
// calls; it is not Unity. Objects and components, a plain player loop on a simulated clock (Awake,
// OnEnable, Start, Update, OnDisable, OnDestroy, coroutines), PlayerPrefs in a JSON file and
// Resources read from JSON files. Player is the engine's own part that a host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }
        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are taken here: a component fails the cast with
            // InvalidCastException, where Unity removes just that component. Destruction and
            // OnDestroy also happen at once, while Unity waits until after the current frame's
            // update loop.
            Player.Destroy((GameObject)obj);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be copied in this stub, since the original is cast to
            // GameObject. Unity also takes a component, copies its whole GameObject and returns
            // the matching component of the copy.
            return (T)(object)Player.Clone((GameObject)(object)original, parent);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Player.ActiveComponents().OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Player.roots.Add(transform);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed) return;
            activeSelf = value;
            Player.Refresh(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Player.Refresh(this);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                // A behaviour that lacks the method is skipped silently, unlike Unity's
                // SendMessage, whose default options log an error when nothing receives the
                // message. A parameterless method is also reached here only when value is null,
                // while Unity calls it whatever the value.
                Player.Call(behaviour, methodName, value == null ? new object[0] : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Player.Call(this, methodName, new object[0]));
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        private List<Transform> Siblings { get { return parentTransform is null ? Player.roots : parentTransform.children; } }

        public void SetParent(Transform newParent)
        {
            Siblings.Remove(this);
            parentTransform = newParent;
            Siblings.Add(this);
            Player.Refresh(gameObject);
        }

        public void SetAsLastSibling()
        {
            Siblings.Remove(this);
            Siblings.Add(this);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever machine runs it, where Unity reports the
        /// platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Starts at 60 here, where Unity's default is -1, meaning the platform's own rate. Here it
        /// is no hint: every simulated frame lasts exactly 1/targetFrameRate seconds.
        /// </summary>
        public static int targetFrameRate = 60;
        public static void Quit() { Player.Quit(); }
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920x1080 here, and SetResolution does not change it, unlike Unity, which
        /// reports the display's current mode.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        /// <summary>
        /// Only stores the size and logs it; the fullscreen flag is ignored, where Unity resizes
        /// the actual window or display.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Debug.Log("Screen.SetResolution " + width + "x" + height);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) { return random.Next(minInclusive, maxExclusive); }
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, Return }

    public static class Input
    {
        /// <summary>
        /// Reports at most one key, the one the host released for this frame, whereas Unity reads
        /// real input and can report several keys released in the same frame.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && Player.releasedKey == key; }
    }

    /// <summary>
    /// Kept in the JSON file that PLAYERPREFS_FILE names, else in the home folder; read at first use,
    /// written on Save and when the player quits.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        private static Store store;

        private static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fishgame-prefs.json");
            }
        }

        private static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        internal static void Unload() { store = null; }
        public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.ints[key] = value; }
        public static void SetFloat(string key, float value) { Data.floats[key] = value; }
        public static void SetString(string key, string value) { Data.strings[key] = value; }

        public static void Save()
        {
            if (store != null)
            {
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(store, Formatting.Indented));
            }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/path.json beside the game assembly; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(T).Assembly.Location), "Resources", path + ".json");
            return File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file)) : null;
        }
    }

    public class ScriptableObject : Object { }

    /// <summary>A blank placeholder: the stand-in draws nothing.</summary>
    public class Sprite : Object { }

    public class Camera : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    /// <summary>No physics: the host reports contacts through Player.Touch.</summary>
    public class Collider2D : Behaviour { }

    /// <summary>There for the compile: there is no Android here, so its calls throw.</summary>
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { }
        public void CallStatic(string methodName, params object[] args) { throw new NotSupportedException("no Android here"); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException("no Android here"); }
        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

    /// <summary>
    /// The engine's part: starts the game assembly, runs frames on a simulated clock at
    /// Application.targetFrameRate, takes key releases and contacts from the host, and quits.
    /// </summary>
    public static class Player
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static KeyCode pendingKey;
        internal static KeyCode releasedKey;
        private static int frameCount;
        public static bool running { get; private set; }
        public static IEnumerable<Transform> Roots { get { return roots.ToList(); } }

        /// <summary>
        /// Runs each [RuntimeInitializeOnLoadMethod] of the game assembly, then a first frame.
        /// </summary>
        public static void Start()
        {
            PlayerPrefs.Unload();
            Time.timeScale = 1f;
            running = true;
            Assembly game = Assembly.Load("Assembly-CSharp");
            foreach (MethodInfo method in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                {
                    method.Invoke(null, null);
                }
            }
            Frame();
        }

        /// <summary>Saves PlayerPrefs and destroys the scene.</summary>
        public static void Quit()
        {
            if (!running) return;
            running = false;
            PlayerPrefs.Save();
            foreach (Transform root in roots.ToList())
            {
                Destroy(root.gameObject);
            }
            coroutines.Clear();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * Application.targetFrameRate - 0.001);
            for (int i = 0; i < frames && running; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            float dt = 1f / Application.targetFrameRate;
            frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            Time.realtimeSinceStartup += dt;
            Time.time += Time.deltaTime;
            releasedKey = pendingKey;
            pendingKey = KeyCode.None;
            List<MonoBehaviour> behaviours = ActiveComponents().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.live && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", new object[0]);
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.live && b.started))
            {
                Call(behaviour, "Update", new object[0]);
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && frameCount >= coroutine.resumeFrame && Time.time >= coroutine.resumeAt)
                {
                    Step(coroutine);
                }
            }
            releasedKey = KeyCode.None;
        }

        /// <summary>The key counts as released in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { pendingKey = key; }

        /// <summary>Reports a contact to both objects, as physics would: each gets the other's collider.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
            b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
        }

        /// <summary>Every object of the scene, parents before their children.</summary>
        public static IEnumerable<GameObject> Objects() { return Objects(roots); }

        internal static IEnumerable<Component> ActiveComponents() { return Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components); }

        private static IEnumerable<GameObject> Objects(IEnumerable<Transform> tops)
        {
            Stack<Transform> stack = new Stack<Transform>(tops.Reverse().ToList());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        /// <summary>Calls a message method by name, private ones too, as Unity does.</summary>
        internal static object Call(MonoBehaviour behaviour, string name, object[] args)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name, args.Length), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[(type, name, args.Length)] = method;
            }
            return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Awake when first active, OnEnable and OnDisable when activity changes.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.activeInHierarchy && !behaviour.live)
                {
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Call(behaviour, "Awake", new object[0]);
                    }
                    if (go.activeInHierarchy)
                    {
                        behaviour.live = true;
                        Call(behaviour, "OnEnable", new object[0]);
                    }
                }
                else if (!go.activeInHierarchy && behaviour.live)
                {
                    behaviour.live = false;
                    coroutines.RemoveAll(c => c.owner == behaviour);
                    Call(behaviour, "OnDisable", new object[0]);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            go.activeSelf = false;
            Refresh(go);
            go.transform.SetParent(null);
            roots.Remove(go.transform);
            foreach (GameObject dead in Objects(new[] { go.transform }))
            {
                foreach (MonoBehaviour behaviour in dead.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                {
                    Call(behaviour, "OnDestroy", new object[0]);
                }
                dead.components.ForEach(c => c.destroyed = true);
                dead.destroyed = true;
            }
        }

        /// <summary>Copies the object with its children and components, inactive until it is placed.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = CloneTree(original);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            copy.SetActive(original.activeSelf);
            return copy;
        }

        private static GameObject CloneTree(GameObject original)
        {
            GameObject copy = new GameObject(original.name) { activeSelf = false };
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component c = (Component)component.Copy();
                c.gameObject = copy;
                if (c is MonoBehaviour b) b.awoken = b.live = b.started = false;
                copy.components.Add(c);
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject);
                childCopy.transform.SetParent(copy.transform);
                childCopy.activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>Runs to the next yield: WaitForSeconds waits in scaled time, anything else a frame.</summary>
        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.resumeFrame = frameCount + 1;
            coroutine.resumeAt = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }
    }
}
