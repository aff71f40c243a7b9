// Stand-in for the Unity engine (not the engine): objects, the hierarchy and components,
// with only what the game's scripts call and what the example needs to build its scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // A destroyed object equals null and is false, as in the engine.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static void Destroy(Object o, float t = 0) { if (o) EngineHost.doomed.Add((o, Time.time + t)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => EngineHost.Instantiate(original, position, rotation);
        /// <summary>
        /// Does nothing here, unlike Unity, where it keeps the object alive through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }
        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (EngineHost.started && activeInHierarchy && c is Behaviour b) EngineHost.Wake(b);
            return c;
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        public void SetActive(bool value)
        {
            var before = Tree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            var after = Tree().Where(g => g.activeInHierarchy).ToList();
            if (!EngineHost.started || !EngineHost.objects.Contains(this)) return;
            foreach (var g in value ? after.Except(before) : before.Except(after))
                foreach (var b in g.components.OfType<Behaviour>().ToArray())
                    if (value) EngineHost.Wake(b); else if (b.enabled) EngineHost.Call(b, "OnDisable");
        }

        /// <summary>
        /// The options argument is ignored here, unlike Unity, where RequireReceiver reports an
        /// error when no component has the method.
        /// </summary>
        public void SendMessage(string method, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Send(method);
        internal void Send(string method, params object[] args)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) EngineHost.Call(b, method, args);
        }

        /// <summary>
        /// Only whole names match here, unlike Unity, which also accepts a path through the
        /// hierarchy, such as a/b.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string method, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.Send(method);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<IEnumerator> routines = new List<IEnumerator>();

        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
        }

        internal void RunCoroutines()
        {
            foreach (var r in routines.ToArray())
                if (!(r.Current is WaitForSeconds w) || Time.time >= w.until)
                    if (!r.MoveNext()) routines.Remove(r);
        }
    }

    public class WaitForSeconds
    {
        internal float until;
        /// <summary>
        /// The end time is fixed when the object is made, unlike Unity, where the wait counts from
        /// the moment it is yielded, so a reused instance waits again there.
        /// </summary>
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        // Only the position follows the parent; rotations are kept in world space.
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum ForceMode { Impulse, VelocityChange }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum KeyCode { Escape }
}
