// Stands in for the Unity engine, which is not rebuilt: the object model (objects, components,
// transforms, the scene, prefabs, Instantiate, Destroy, SendMessage) and the one-frame call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool destroyed => false;

        public override string ToString() => name;

        /// <summary>
        /// As in Unity, a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b) =>
            a is null || b is null ? (a is null || a.destroyed) && (b is null || b.destroyed) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj != null;

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.live).SelectMany(g => g.components).OfType<T>().ToArray();

        public static GameObject Instantiate(GameObject original) => original.Clone(null);

        public static GameObject Instantiate(GameObject original, Transform parent) => original.Clone(parent);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, position, rotation, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copy = original.Clone(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// As in Unity, a GameObject goes at the end of the frame; null is accepted.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // This stub removes a component at once, unlike Unity, which also defers a component's
            // destruction to the end of the frame.
            if (obj is GameObject g)
                GameObject.doomed.Add(g);
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool _active = true;
        bool _destroyed;
        internal override bool destroyed => _destroyed;

        /// <summary>
        /// The host's own: a prefab stands outside the scene, so it is not updated, found by tag or
        /// removed by a scene load.
        /// </summary>
        public bool isPrefab;
        public string tag = "Untagged";
        public int layer;

        /// <summary>
        /// A RectTransform among the types replaces the Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
            all.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool live => !_destroyed && !transform.root.gameObject.isPrefab && activeInHierarchy;

        /// <summary>
        /// Only the flag changes in this stub, whereas Unity also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => _active = value;

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.live && g.tag == tag);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Unity calls Awake at once when the object is active; in this stub Awake waits for the
        /// next Loop.Frame.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>() =>
            GetComponent<T>() ?? (transform.parent == null ? default : transform.parent.gameObject.GetComponentInParent<T>());

        /// <summary>
        /// This stub searches inactive children too, while Unity's default skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Calls the most derived method of that name on each component, as Unity does.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no component handles passes silently here, whereas Unity's default
            // logs an error.
            foreach (var component in components.ToList())
                Loop.Call(component, methodName, value);
        }

        internal GameObject Clone(Transform parent)
        {
            // The copy keeps the original's name, where Unity's Instantiate appends "(Clone)".
            // Components are shallow copies, so lists and references still point at the
            // original's, which Unity would copy and remap within the hierarchy.
            var copy = new GameObject(name) { tag = tag, layer = layer, _active = _active };
            copy.components.Clear();
            foreach (var component in components)
            {
                var field = component.Copy();
                field.gameObject = copy;
                copy.components.Add(field);
            }
            copy.transform.SetParent(parent, false);
            foreach (var child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal void Remove()
        {
            foreach (var child in transform.children.ToList())
                child.gameObject.Remove();
            _destroyed = true;
            all.Remove(this);
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool destroyed => gameObject.destroyed || !gameObject.components.Contains(this);

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        internal virtual Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// A child's position follows its parent's; rotation and scale are its own.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        /// <summary>
        /// Only a direct child's name matches here, while Unity also accepts a path such as "a/b".
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal override Component Copy()
        {
            var copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy._parent = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            // Anchors and pivot are ignored, so anchoredPosition is simply localPosition, unlike
            // in Unity.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>
        /// Bottom-left, top-left, top-right, bottom-right, around the position.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            var p = position;
            var half = sizeDelta / 2;
            corners[0] = new Vector3(p.x - half.x, p.y - half.y, p.z);
            corners[1] = new Vector3(p.x - half.x, p.y + half.y, p.z);
            corners[2] = new Vector3(p.x + half.x, p.y + half.y, p.z);
            corners[3] = new Vector3(p.x + half.x, p.y - half.y, p.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>
    /// The host's own: Unity runs this itself. One frame: Awake then Start for new components
    /// (until none is left), Update, physics, OnRenderImage on each camera's object, then the
    /// destroyed objects go and the frame's presses are cleared.
    /// </summary>
    public static class Loop
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<Component> fresh;
            while ((fresh = Live().Where(c => !c.started).ToList()).Count > 0)
            {
                foreach (var c in fresh.Where(c => !c.awoken))
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
                foreach (var c in fresh)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            foreach (var c in Live().Where(c => c.started))
                Call(c, "Update");
            // In this stub Update runs before a single physics step per frame that uses the
            // frame's delta; Unity steps physics first, at a fixed timestep.
            foreach (var body in Live().OfType<Rigidbody2D>())
                body.Step(deltaTime);
            foreach (var camera in Live().OfType<Camera>())
                foreach (var c in camera.gameObject.components.ToList())
                    Call(c, "OnRenderImage", new RenderTexture(), new RenderTexture());
            foreach (var g in GameObject.doomed.ToList())
                g.Remove();
            GameObject.doomed.Clear();
            Input.Clear();
        }

        static List<Component> Live() => GameObject.all.Where(g => g.live).SelectMany(g => g.components).ToList();

        internal static void Call(Component component, string name, params object[] args)
        {
            var type = component.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(name, flags);
                methods[(type, name)] = method;
            }
            if (method != null && component.gameObject.live)
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args.Take(method.GetParameters().Length).ToArray(), null);
        }
    }
}
