// Stand-in for the Unity engine's core (objects, components, scripts, coroutines, time, logging):
// not Unity's code, only the members the game's scripts call. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int _count;
        internal int id = ++_count;
        internal bool destroyed;

        /// <summary>Gives a copy an id of its own.</summary>
        internal void Renew() => id = ++_count;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Host.destroyQueue.Add(obj);
            }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Wake(copy, true);
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        public static T FindObjectOfType<T>() where T : Object => Host.Live<T>().FirstOrDefault();

        private static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isPrefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        /// <summary>In the scene: a prefab and what hangs under it never are.</summary>
        internal bool inScene => !destroyed && (transform.parent ? transform.parent.gameObject.inScene : !isPrefab);

        internal bool activeInHierarchy => activeSelf && inScene && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake(this, true);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Host.Wake(this, false);
            return component;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>A live copy: components with their fields copied, children copied under it.</summary>
        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(parent ? name : name + "(Clone)") { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
            {
                copy.Attach(c.Copy());
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.Renew();
            copy.awoken = false;
            if (copy is Behaviour b)
            {
                b.on = false;
                b.started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool on;
        internal bool started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                Host.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (Host.Resume(coroutine))
            {
                Host.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => Host.coroutines.Remove(routine);

        public void StopCoroutine(IEnumerator routine) => Host.coroutines.RemoveAll(c => c.routine == routine);

        /// <summary>
        /// Writes to the console, unlike Unity's print, which logs as Debug.Log does.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int frame;
        internal double wakeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored, unlike Unity, where the texture takes that size.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag, which Main checks before reading the next command, unlike Unity, which
        /// closes the player.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        /// <summary>
        /// Does nothing, unlike Unity, which draws the ray in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    /// <summary>Editor drawing only: does nothing here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// The old name is dropped, unlike Unity, which keeps it so that data saved under that name
        /// still loads into the field.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
