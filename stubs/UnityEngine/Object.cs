// Stand-in for Unity's engine (UnityEngine): objects, game objects, components and behaviours, with the messages the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        static int nextId;
        readonly int id = ++nextId;

        public virtual string name { get => objectName; set => objectName = value; }
        public override string ToString() => name;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj) => Host.Destroy(obj);
        /// <summary>
        /// Does nothing in this stub, whereas Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static GameObject Instantiate(GameObject original, Transform parent) => Host.Clone(original, parent);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>(false).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            Host.Scene.Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Register(this);
            foreach (var t in components)
                AddComponent(t);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Host.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Only RequireComponent is honoured here. DisallowMultipleComponent is never checked, so a
        /// second component of such a type is added, where Unity refuses it.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Host.SyncOne(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Host.Tree(this).Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

        /// <summary>
        /// Walks the parent chain without regard to active state, whereas Unity's
        /// GetComponentInParent skips inactive objects by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            // The leading slash is trimmed, so "/Name" searches every object here rather than only
            // root objects as in Unity.
            var parts = name.Trim('/').Split('/');
            var found = Host.Scene.Where(go => go.transform.parent == null && go.name == parts[0]);
            foreach (var part in parts.Skip(1))
                found = found.SelectMany(go => go.transform.children).Where(t => t.name == part).Select(t => t.gameObject);
            if (parts.Length == 1)
                found = Host.Scene.Where(go => go.name == name);
            return found.FirstOrDefault(go => go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        /// <summary>
        /// An undefined tag just compares unequal here, whereas Unity reports an error for it.
        /// </summary>
        public bool CompareTag(string t) => gameObject.tag == t;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                Host.SyncOne(this);
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Host.StopCoroutines(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this, null);
        public void Invoke(string methodName, float time) => Host.After(time, () => Host.Send(this, methodName), this);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// Only runs the constructor, whereas Unity also calls Awake and OnEnable on a new
        /// ScriptableObject.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public int childCount => children.Count;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>
        /// worldPositionStays is ignored, and position is a stored world value with no local space.
        /// So reparenting never moves the child and a moving parent never carries it, unlike Unity.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            Host.Sync(gameObject);
        }

        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
        public void Translate(Vector3 v) => position += rotation * v;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }

}
