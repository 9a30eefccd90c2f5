// A stand-in for the Unity engine, not Unity's code: no registry serves Unity. It holds only
// the members that the game's scripts and the example's scenes use, and a player loop that
// sends the scripts their messages one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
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

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// The rotation is ignored here, while Unity applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.started = false;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0f)
        {
            PlayerLoop.destroys.Add((obj, PlayerLoop.time + t));
        }
    }

    public class Sprite : Object
    {
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        // A new object joins the running scene; a prefab is one that the scene removes again.
        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag with no active object gives null here, whether or not it is defined; Unity throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.objects.Find(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add((this, methodName, PlayerLoop.time + time));
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }

    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x / mass, velocity.y + force.y / mass);
        }
    }

    // A box of the given size around the object's position.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Touches(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed 0.02 s here, while Unity's deltaTime varies from frame to
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        // What the host holds down, by axis.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis never set reads 0 here, while Unity throws for an axis that is not set up in its
        /// input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    public static class Application
    {
        public static bool hasQuit { get; private set; }

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    // The player loop: each Step is one frame of Time.deltaTime.
    public static class PlayerLoop
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static double time;

        public static void Step()
        {
            foreach (Component component in Active().Where(c => !c.started))
            {
                component.started = true;
                Send(component, "Start");
            }
            foreach (Component component in Active())
            {
                // FixedUpdate runs exactly once per Step here, while Unity runs it on its own
                // fixed timestep, zero or more times per frame.
                Send(component, "FixedUpdate");
            }
            foreach (Rigidbody2D body in Active().OfType<Rigidbody2D>())
            {
                body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * body.gravityScale * Time.deltaTime);
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
            }
            Collider2D[] colliders = Active().OfType<Collider2D>().ToArray();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any two overlapping colliders get OnTriggerEnter2D here, with no Rigidbody2D
                    // or isTrigger needed, unlike Unity.
                    if (a.Touches(b) && touching.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        a.gameObject.components.ForEach(c => Send(c, "OnTriggerEnter2D", b));
                        b.gameObject.components.ForEach(c => Send(c, "OnTriggerEnter2D", a));
                    }
                }
            }
            contacts = touching;
            foreach (Component component in Active())
            {
                Send(component, "Update");
            }
            time += Time.deltaTime;
            foreach (var call in invokes.Where(call => call.due <= time + 1e-4).ToList())
            {
                invokes.Remove(call);
                Send(call.target, call.method);
            }
            foreach (var destroy in destroys.Where(destroy => destroy.due <= time + 1e-4).ToList())
            {
                destroys.Remove(destroy);
                objects.Remove(destroy.target);
            }
            SceneManagement.SceneManager.LoadPending();
        }

        static Component[] Active() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToArray();

        // Messages are private methods of the scripts, called by name.
        static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scenes that the host builds, by name.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string next;

        public static string sceneName { get; private set; }

        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }

        // At the end of a frame: the scene asked for replaces the running one.
        internal static void LoadPending()
        {
            string name = next;
            next = null;
            if (name == null)
            {
                return;
            }
            if (!scenes.ContainsKey(name))
            {
                Console.Error.WriteLine("Scene '" + name + "' is not registered: the scene stays as it is.");
                return;
            }
            PlayerLoop.objects.Clear();
            PlayerLoop.invokes.Clear();
            PlayerLoop.destroys.Clear();
            PlayerLoop.contacts.Clear();
            sceneName = name;
            scenes[name]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        public double length; // the clip's length in seconds
        public double time;

        void Update()
        {
            if (time < length && (time += Time.deltaTime) >= length)
            {
                loopPointReached?.Invoke(this);
            }
        }
    }
}
