// The engine's stand-in: a plain replacement for Unity's objects, written from what the game's
// scripts and the example call. Only those members are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene; compares equal to null once destroyed.
    /// </summary>
    public class Object
    {
        internal bool Destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Clones a GameObject, or a component's GameObject, with a copy of each component and its
        /// public fields. The clone is active, as a prefab's would be.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = new GameObject(source.name + "(Clone)");
            clone.transform.position = source.transform.position;

            foreach (Component component in source.Components.Skip(1))
            {
                Component copy = clone.Add(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(copy, field.GetValue(component));
                }
            }

            clone.Awaken();

            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.Components[source.Components.IndexOf((Component)(Object)original)];
        }

        /// <summary>
        /// The components of type T on the active objects of the scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.Destroyed;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool Active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }

        /// <summary>
        /// Adds the component, and first what its [RequireComponent] names; Awake follows once the
        /// scene is loaded.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Add(typeof(T));
            Awaken();
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            Active = value;
            Awaken();
        }

        internal Component Add(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!Components.Any(required.Type.IsInstanceOfType))
                    Add(required.Type);
            }

            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        /// <summary>
        /// Sends Awake to each component not yet awoken, once the scene is built and while active.
        /// </summary>
        internal void Awaken()
        {
            if (!Active || Engine.Building)
                return;

            foreach (Component component in Components.ToArray().Where(c => !c.Awoken))
            {
                component.Awoken = true;
                Engine.Send(component, "Awake");
            }
        }
    }

    public class Component : Object
    {
        internal bool Awoken;
        internal bool Started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine at once to its first yield; the engine's loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    /// <summary>
    /// Position only: the world position is the parent's plus localPosition.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return (parent == null ? Vector3.zero : parent.position) + localPosition; }
            set { localPosition = value - (parent == null ? Vector3.zero : parent.position); }
        }

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent = newParent;
            position = world;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type Type;

        public RequireComponent(Type type)
        {
            Type = type;
        }
    }
}
