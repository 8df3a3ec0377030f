// Stand-in for the Unity engine, not the engine itself: the objects, components and physics that the
// scripts in src/ use, plus the little the host's part needs to lay out a scene (see README.md).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Puts a copy of the prefab, with copies of its components, into the running scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                if (component is not Transform) copy.Attach(component.Copy());
            }
            return copy;
        }

        /// <summary>Ends the object at the end of the frame in which t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t = 0) => PlayerLoop.destroying.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "") : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) PlayerLoop.objects.Add(this);
        }

        /// <summary>Host's part: an asset that Instantiate copies; it is in no scene and does not run.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.FindAll(obj => obj.activeSelf && obj.tag == tag).ToArray();

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        /// <summary>Ends the object with its components.</summary>
        internal void End()
        {
            destroyed = true;
            foreach (var component in components) component.destroyed = true;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method, private or not, on every script of the object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToArray()) component.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();

        internal void Call(string methodName, params object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 up => rotation * Vector3.up;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1);
        }

        /// <summary>One physics step: velocity moves the body; one flat ground at y = 0 stops a fall.</summary>
        internal void Simulate()
        {
            var next = transform.position + (Vector3)(velocity * Time.fixedDeltaTime);
            if (next.y < 0)
            {
                next.y = 0;
                velocity.y = 0;
            }
            transform.position = next;
        }
    }

    public class Collider2D : Component { }

    public class CircleCollider2D : Collider2D { }

    /// <summary>A contact, as the host reports it with SendMessage.</summary>
    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) => gameObject = other;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Animator : Component
    {
        public readonly List<string> played = new List<string>();
        public void Play(string stateName) => played.Add(stateName);
    }

    /// <summary>One screen unit is one world unit, centred on the camera.</summary>
    public class Camera : Component
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position;
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
}
