// Stand-in for the Unity engine: objects, game objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Takes effect after the current frame's updates (see Engine); Destroy(null) does nothing.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is not null)
                Engine.pendingDestroy.Add(obj);
        }

        /// <summary>
        /// A plain copy of the object (name, layer and local placement) under parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { layer = original.layer };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            return copy;
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        // A destroyed object compares equal to null and converts to false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj is not null && !obj.destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other is null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public int layer;

        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Adds the component; a script's Awake runs at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            component.Added();
            return component;
        }

        /// <summary>
        /// The first component of type T, or of a type derived from it; null when there is none.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return null;
        }

        // A destroyed GameObject goes with its components and children.
        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            base.DestroyNow();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            foreach (Component component in components)
                component.destroyed = true;
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // Called once the component is on its GameObject.
        internal virtual void Added()
        {
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override void Added()
        {
            Engine.behaviours.Add(this);
            SendMessage("Awake");
        }

        // Calls the script's own Awake, Start or Update, public or not, if it has one; a Start that
        // returns IEnumerator runs as a coroutine.
        internal void SendMessage(string message)
        {
            Type type = GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                messages[(type, message)] = method;
            }
            if (method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
                StartCoroutine(routine);
        }
    }
}
