// Stands in for the Unity engine: scene objects, components, transforms and the frame that calls the scripts.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World }

    public class Object
    {
        public string name;
        bool destroyed;

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        // Clones the object, tag, layer and components with their fields, into the running scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The clone comes out active even when the original is inactive; Unity gives the clone
            // the original's active state.
            var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            original.components.Skip(1).ToList().ForEach(component => clone.Add(component.Clone()));
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Takes effect at once, so the object tests false for the rest of the frame; Unity
            // delays destruction until after the current Update loop.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Engine.objects.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.CompareTag(tag)).ToArray();

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Parents here never turn, so a child's world position is its parent's plus its own.
        public Vector3 position
        {
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        public void Translate(Vector3 translation) => localPosition += translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            localRotation = Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle)) * localRotation;
        }

        public void SetParent(Transform parent)
        {
            var world = position;
            this.parent = parent;
            position = world;
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Debug.Log(message);

        // Calls the script's own Start, Update, FixedUpdate or OnTrigger*, found by name, where it has one.
        internal void Call(string method, params object[] args)
        {
            if (Engine.started.Contains(this) && gameObject && gameObject.activeSelf)
            {
                GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
        }
    }

    // What the engine does each frame, called by the host.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static List<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                var scripts = Live<MonoBehaviour>();
                foreach (var script in scripts.Where(started.Add))
                {
                    script.Call("Start");
                }
                if (Time.timeScale > 0)
                {
                    // Once per frame while timeScale is above 0; Unity runs FixedUpdate on a fixed
                    // clock, which may call it zero or several times in a frame.
                    scripts.ForEach(s => s.Call("FixedUpdate"));
                }
                var boxes = Live<BoxCollider2D>();
                // Any two overlapping boxes of different objects trigger, though Unity needs a
                // Rigidbody2D on one of them.
                var now = boxes.SelectMany(a => boxes.Where(b => a.gameObject != b.gameObject && a.Overlaps(b)).Select(b => (a, b))).ToHashSet();
                foreach (var (a, b) in now.Except(touching))
                {
                    Send(a, "OnTriggerEnter2D", b);
                }
                foreach (var (a, b) in touching.Except(now))
                {
                    Send(a, "OnTriggerExit2D", b);
                }
                touching = now;
                scripts.ForEach(s => s.Call("Update"));
                Time.time += Time.deltaTime;
                Input.EndFrame();
            }
        }

        static void Send(Collider2D to, string method, Collider2D other) => to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call(method, other));
    }
}
