// Stand-in for the Unity engine, the host program that loads the game's scripts. It holds only the members that
// src/ calls, doing their work plainly, and the Engine class through which the host (example/) builds the scenes
// and drives the frame loop. Nothing is rendered and there is no physics but Rigidbody velocities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side of the engine: the objects of the loaded scene, the frame loop and the log.
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<string> Log = new List<string>();
        public static Action<string> Print = line => { };
        public static Action<int> BuildScene = scene => { };
        public static int Scene { get; private set; }
        internal static int? sceneToLoad;
        internal static readonly List<(Object target, float at)> timedDestroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        // A fresh start of the app: no objects, nothing saved, and the outside SDKs as they are at launch.
        public static void Reset()
        {
            foreach (var o in Objects.ToArray())
                Destroy(o);
            timedDestroys.Clear();
            coroutines.Clear();
            Log.Clear();
            PlayerPrefs.values.Clear();
            TapsellPlusSDK.TapsellPlus.Reset();
            Time.time = fixedTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Touch(false, default);
            sceneToLoad = null;
        }

        public static void Touch(bool held, Vector3 position)
        {
            Input.down = held && !Input.held;
            Input.held = held;
            Input.mousePosition = position;
        }

        public static Component Find(Type type) => Live().FirstOrDefault(type.IsInstanceOfType);

        // The components of the active objects, as they stand now.
        static List<Component> Live() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        // One frame of realSeconds: Start, fixed steps in scaled time, Update, coroutines, LateUpdate, timed
        // destroys, then the scene that was asked for is loaded.
        public static void Frame(float realSeconds)
        {
            Time.deltaTime = realSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live().OfType<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // Fixed steps here only call FixedUpdate and move each Rigidbody by its velocity: no
            // gravity, collisions or trigger messages, unlike Unity's physics.
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime * 0.999f; fixedTime -= Time.fixedDeltaTime)
            {
                foreach (var b in Live().OfType<MonoBehaviour>())
                    Call(b, "FixedUpdate");
                foreach (var body in Live().OfType<Rigidbody>())
                    body.Step();
            }
            foreach (var b in Live().OfType<MonoBehaviour>())
                Call(b, "Update");
            var due = coroutines.Where(c => Time.time >= c.until).ToList();
            coroutines.RemoveAll(due.Contains);
            foreach (var c in due.Where(c => c.owner != null))
                Step(c.owner, c.routine);
            foreach (var b in Live().OfType<MonoBehaviour>())
                Call(b, "LateUpdate");
            foreach (var t in timedDestroys.Where(t => Time.time >= t.at).ToList())
            {
                timedDestroys.Remove(t);
                Destroy(t.target);
            }
            Input.down = false;
            if (sceneToLoad is int scene)
            {
                sceneToLoad = null;
                foreach (var o in Objects.Where(o => !o.kept).ToArray())
                    Destroy(o);
                Scene = scene;
                BuildScene(scene);
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            // Any yield other than WaitForSeconds resumes on the next frame, so an AsyncOperation
            // or a nested IEnumerator is not waited for or run as Unity would.
            if (routine.MoveNext())
                coroutines.Add((owner, routine, routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0));
        }

        // Calls a message such as Start or OnTriggerEnter on a live, active component; like the engine, it logs
        // what the message throws and goes on.
        internal static void Call(Component target, string method, object argument = null)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, method), out var m))
                methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || target == null || !target.gameObject.activeInHierarchy && method != "OnDestroy")
                return;
            try
            {
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static void Destroy(Object target)
        {
            if (target == null)
                return;
            if (target is GameObject go)
            {
                Objects.Remove(go);
                foreach (var c in go.components.ToArray())
                    Destroy(c);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b && b.awoken)
                    Call(b, "OnDestroy");
            }
            target.destroyed = true;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and converts to false.
        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Without a delay the object is gone at once, where Unity waits until after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0)
                Engine.timedDestroys.Add((obj, Time.time + t));
            else
                Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>
        /// The clone copies only name, tag, position and active state, with no components or
        /// children, unlike Unity's full copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.transform.position = source.transform.position;
            clone.SetActive(source.activeSelf);
            return clone as T;
        }

        /// <summary>
        /// The rotation is ignored here, unlike Unity.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Instantiate(original);
            (clone as GameObject).transform.position = position;
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Find(typeof(T)) as T;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        // Awake comes when the object is first active, as the engine does it.
        public void SetActive(bool value)
        {
            // Only Awake is sent, and only to this object's own components: OnEnable and OnDisable
            // never come, and children becoming active are not woken, unlike Unity.
            activeSelf = value;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                b.Wake();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            var c = (Component)Activator.CreateInstance(type);
            c.name = name;
            c.gameObject = this;
            components.Add(c);
            (c as MonoBehaviour)?.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        // Calls the named method, private ones too, on every component of this object.
        public void SendMessage(string methodName, object value)
        {
            // A message with no receiver is silently ignored, where Unity's default logs an error.
            foreach (var c in components.ToArray())
                Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// Parent is a plain field: a child's position does not follow its parent's, unlike Unity's
        /// Transform.
        /// </summary>
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal void Wake()
        {
            if (awoken || !gameObject.activeInHierarchy)
                return;
            awoken = true;
            Engine.Call(this, "Awake");
        }

        // The first step runs at once, as in the engine.
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation { }

    public enum ForceMode { VelocityChange }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionY = 1, FreezeRotation = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

        internal void Step()
        {
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
                velocity.y = 0;
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) => gameObject = other;
    }

    public enum CameraClearFlags { SolidColor }

    public class Camera : Component
    {
        public CameraClearFlags clearFlags;
        public Color backgroundColor;
        /// <summary>
        /// The first active Camera, whatever its tag, where Unity needs the MainCamera tag.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class Material : Object
    {
        public Color color;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume, pitch;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("sound: " + clip);
        }

        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 ClampMagnitude(Vector3 v, float max) => v.magnitude > max ? v * (max / v.magnitude) : v;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public static class Mathf
    {
        public static float Clamp01(float t) => Math.Clamp(t, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1f, fixedDeltaTime = 0.02f, deltaTime;
        internal static float time;
    }

    // The mouse, or finger, as the host sets it.
    public static class Input
    {
        internal static bool held, down;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported held or pressed.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.Add(message.ToString());
            Engine.Print(message.ToString());
        }

        public static void LogWarning(object message) => Log(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the program ends, unlike Unity, which saves
        /// them.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) ? (string)v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
    }

    // The level prefabs are art: a load answers a blank placeholder named for the path, outside the scene.
    public static class Resources
    {
        public static Object Load(string path)
        {
            // Every path gives a new GameObject, even one with no asset, where Unity returns null.
            var placeholder = new GameObject(path);
            Engine.Objects.Remove(placeholder);
            return placeholder;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    // The Android classes as the game calls them: statics answer their own name (numbers from Fields, where the
    // device has set them), calls are recorded, and startActivity logs the intent that it is handed.
    public class AndroidJavaObject : IDisposable
    {
        public static readonly Dictionary<string, object> Fields = new Dictionary<string, object> { ["android.os.Build$VERSION.SDK_INT"] = 29 };
        readonly string description;

        public AndroidJavaObject(string className) => description = className;

        public T GetStatic<T>(string fieldName) =>
            Fields.TryGetValue(description + "." + fieldName, out var v) ? (T)v : (T)(object)(typeof(T) == typeof(string) ? fieldName : new AndroidJavaObject(description + "." + fieldName));

        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(description + "." + methodName + "(" + string.Join(", ", args) + ")");

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
                Debug.Log("startActivity: " + args[0]);
            else
                calls.Add(methodName + "(" + string.Join(", ", args) + ")");
        }

        readonly List<string> calls = new List<string>();
        public override string ToString() => description + (calls.Count > 0 ? " " + string.Join(" ", calls) : "");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    public class UnassignedReferenceException : Exception
    {
        public UnassignedReferenceException(string message) : base(message) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is loaded at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount;
    }
}

namespace UnityEngine.Audio
{
    // AudioManager's using names this namespace; nothing in it is called.
    internal class AudioMixer { }
}

namespace UnityEngine.Networking
{
    // Web requests are answered in process by the payment server's stand-in; no network is used.
    public class UnityWebRequest
    {
        readonly string url;
        public bool isNetworkError, isHttpError;
        public string error;
        public DownloadHandler downloadHandler;

        UnityWebRequest(string url) => this.url = url;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public AsyncOperation SendWebRequest()
        {
            // The answer arrives at once, inside SendWebRequest, rather than over a network.
            downloadHandler = new DownloadHandler { text = PaymentServer.Answer(url) };
            return new AsyncOperation();
        }
    }

    public class DownloadHandler
    {
        public string text;
    }
}
