// Stand-in for the Unity engine, which these machines lack: only the members that the scripts in
// src/ and the host in example/ call, written from those callers. No physics or rendering.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Takes the object out of the live level.
        public static void Destroy(Object obj) => GameObject.all.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        // The host's view: the live objects of the level, and each one's components.
        public static List<GameObject> all = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => all.Find(g => g.name == name);

        // Calls the method, public or private, on each script of the object, as the engine calls
        // Start, Update and OnTrigger*.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>())
            {
                var method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Camera : Behaviour { }

    public class Collider2D : Behaviour { }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float gravityScale = 1f;
        public bool freezeRotation;
        public float angularVelocity;

        public void AddTorque(float torque) => angularVelocity += torque * Time.deltaTime;
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0f, 1f, 0f);
        public static Color red => new Color(1f, 0f, 0f);

        public static bool operator ==(Color left, Color right) => (left.r, left.g, left.b, left.a) == (right.r, right.g, right.b, right.a);
        public static bool operator !=(Color left, Color right) => !(left == right);
        public override bool Equals(object other) => other is Color color && this == color;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();

        // The host says which keys are held this frame.
        public static void hold(IEnumerable<string> keys)
        {
            heldBefore = held;
            held = new HashSet<string>(keys);
        }

        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKeyDown(string name) => held.Contains(name) && !heldBefore.Contains(name);
    }

    public static class Time
    {
        public static float timeScale = 1f;

        // One frame of 0.02 s, scaled, so 0 while paused.
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Application
    {
        // A request that the host acts on after the frame.
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // A request that the host acts on after the frame: the build index to load.
        public static int? requested;

        public static Scene GetActiveScene() => new Scene();

        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
    }
}
