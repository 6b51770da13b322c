// Part of the plain stand-in for the Unity game engine (not the engine): GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private Transform ownTransform;
        internal bool active = true;
        /// <summary>
        /// Set on the root made by EngineHost.NewPrefab.
        /// </summary>
        internal bool prefab;
        /// <summary>
        /// Set by DontDestroyOnLoad on a root.
        /// </summary>
        internal bool keep;
        internal bool dying;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            EngineHost.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        public Transform transform => ownTransform;

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (ownTransform.parent is null || ownTransform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Not destroyed and not part of a prefab.
        /// </summary>
        internal bool IsLive => !destroyed && !ownTransform.Root.gameObject.prefab;

        /// <summary>
        /// Activation wakes the object and its active children (Awake, OnEnable); deactivation
        /// calls OnDisable and stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            EngineHost.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// RectTransform replaces the Transform, keeping its place, position and children.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (!(ownTransform is RectTransform))
                    SetTransform(new RectTransform());
                return ownTransform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineHost.Wake(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Transform)
                ownTransform = (Transform)c;
        }

        internal void SetTransform(Transform replacement)
        {
            Transform old = ownTransform;
            replacement.localPosition = old.localPosition;
            replacement.localScale = old.localScale;
            replacement.rotation = old.rotation;
            replacement.parentTransform = old.parentTransform;
            if (!(old.parentTransform is null))
                old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = replacement;
            replacement.children.AddRange(old.children);
            foreach (Transform child in replacement.children)
                child.parentTransform = replacement;
            replacement.go = this;
            components[components.IndexOf(old)] = replacement;
            ownTransform = replacement;
            old.destroyed = true;
        }

        /// <summary>
        /// The first component that is a T (by its type or a base type or interface), else null.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        /// <summary>
        /// Searches this object first, then its active children depth-first; only active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            return FindInChildren<T>(this);
        }

        private static T FindInChildren<T>(GameObject g)
        {
            T found = g.GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in g.ownTransform.children)
            {
                if (child.gameObject.active)
                {
                    found = FindInChildren<T>(child.gameObject);
                    if (found != null)
                        return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// The first live, active object with that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in EngineHost.objects)
                if (g.IsLive && g.activeInHierarchy && g.name == name)
                    return g;
            return null;
        }

        /// <summary>
        /// Calls the named method (any visibility, walking base types) on every component; a method
        /// with no parameters is called without the value.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (!c.destroyed)
                    EngineHost.Call(c, methodName, value);
        }
    }
}
