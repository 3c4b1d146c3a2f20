// Stand-in for the engine: objects, components and the statics that scripts inherit. It draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Equality stays by reference, so a destroyed object does not equal null here, unlike Unity,
    /// whose == reports destroyed objects as null.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject, or the GameObject that carries a component, with its components and their
        /// fields, into the scene. For a component it returns the clone's component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            // The clone always starts active and without the source's children, unlike Unity,
            // which copies the active state and the whole hierarchy.
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    clone.components.Add(c.CopyTo(clone));
                }
            }
            Engine.SyncAll();
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.GetComponent(original.GetType());
        }

        /// <summary>
        /// Destroys at the end of the frame in which t seconds of scaled time have passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null)
            {
                Engine.destroys.Add((obj, Time.time + t));
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!Engine.loading)
            {
                Engine.SyncAll();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        // live: OnEnable has run and OnDisable has not since.
        internal bool live;
        internal bool started;

        public Transform transform => gameObject.transform;

        internal Component CopyTo(GameObject owner)
        {
            // MemberwiseClone copies fields shallowly, so references to the source's own
            // components still point at the source, unlike Unity, which remaps them to the clone.
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.live = c.started = false;
            return c;
        }

        internal void Call(string method, params object[] args) => Engine.Method(GetType(), method)?.Invoke(this, args);
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    /// <summary>
    /// Positions are kept relative to the parent, without its rotation or scale.
    /// </summary>
    public class Transform : Component
    {
        private Vector3 local;
        private Transform parentTransform;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                parentTransform = value;
                position = p;
            }
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
    }
}
