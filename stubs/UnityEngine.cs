// Stand-in for the Unity engine, which hosts these scripts and is not rebuilt here: only the
// UnityEngine members that src/, the example and the tests call, written from those callers.
// The host (example/Program.cs) sets the input, the network and the scene list, and runs
// Start and FixedUpdate through SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object o) => o is Vector2 v && v == this;
        public override int GetHashCode() => (x, y).GetHashCode();
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name;
        public int layer;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake runs at once even on an inactive object, and Start never runs, unlike Unity,
            // which delays Awake until the object is active and calls Start itself.
            var c = new T { gameObject = this };
            components.Add(c);
            Call(c, "Awake", new object[0]);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Only a method that takes exactly the value's type gets the value; unlike Unity, a
        /// parameterless method of that name is not called when a value is given.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            var args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (var c in components.ToArray())
                received |= Call(c, methodName, args);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        static bool Call(Component c, string method, object[] args)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, args.Select(a => a.GetType()).ToArray());
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            return m != null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field that does not move with the parent, unlike Unity's world position.
        /// </summary>
        public Vector3 position;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Debug.Log(message);
    }

    public class TextMesh : Component { public string text = ""; }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Component
    {
        public float orthographicSize = 3;
        public int pixelWidth = 800, pixelHeight = 600;
        /// <summary>
        /// The first active Camera, not the one tagged MainCamera as in Unity.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Ignores p.z and rotation and keeps the camera's z, unlike Unity, where p.z is the
            // distance from the camera.
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unitsPerPixel, c.y + (p.y - pixelHeight / 2f) * unitsPerPixel, c.z);
        }
    }

    public abstract class Collider2D : Component
    {
        // Where along the segment from a to b it first touches this collider, from 0 to 1, or null.
        internal abstract float? Enter(Vector2 a, Vector2 b);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        internal override float? Enter(Vector2 a, Vector2 b)
        {
            float enter = 0, exit = 1;
            Vector2 c = transform.position;
            foreach (var (from, delta, min, max) in new[] { (a.x, b.x - a.x, c.x - size.x / 2, c.x + size.x / 2), (a.y, b.y - a.y, c.y - size.y / 2, c.y + size.y / 2) })
            {
                if (delta == 0)
                {
                    if (from < min || from > max) return null;
                    continue;
                }
                float t0 = (min - from) / delta, t1 = (max - from) / delta;
                enter = Math.Max(enter, Math.Min(t0, t1));
                exit = Math.Min(exit, Math.Max(t0, t1));
            }
            return enter <= exit ? enter : null;
        }
    }

    public static class Physics2D
    {
        public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask)
        {
            var hits = GameObject.all.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<Collider2D>())
                .Select(c => (collider: c, t: c.Enter(start, end))).Where(h => h.t != null)
                .OrderBy(h => h.t).Take(results.Length).ToArray();
            for (int i = 0; i < hits.Length; i++)
            {
                float t = hits[i].t.Value;
                results[i] = new RaycastHit2D { collider = hits[i].collider, point = new Vector2(start.x + (end.x - start.x) * t, start.y + (end.y - start.y) * t) };
            }
            return hits.Length;
        }
    }

    public static class Input
    {
        public static bool touchSupported;
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 mousePosition;
        public static bool[] mouseButtons = new bool[3];
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => mouseButtons[button];
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Held in memory only, unlike Unity, which keeps PlayerPrefs between runs.
        /// </summary>
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name => SceneManager.scenes[buildIndex];
    }

    public static class SceneManager
    {
        internal static string[] scenes = new string[0];
        static int active;
        public static int sceneCountInBuildSettings => scenes.Length;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        /// <summary>
        /// Only changes the index; no objects are destroyed or loaded, unlike Unity.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { active = sceneBuildIndex; }

        public static void LoadScene(string sceneName)
        {
            int index = Array.IndexOf(scenes, sceneName);
            if (index < 0)
                Debug.Log("Scene '" + sceneName + "' is not in the build settings");
            else
                active = index;
        }

        // Starts the player anew: no objects yet, the scenes in build order, the first one active.
        public static void SetScenes(params string[] names)
        {
            GameObject.all.Clear();
            scenes = names;
            active = 0;
        }
    }
}
