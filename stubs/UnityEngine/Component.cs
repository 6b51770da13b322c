// Part of the plain stand-in for the Unity game engine (not the engine): Component, Behaviour,
// MonoBehaviour, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awakeCalled;
        internal bool startCalled;
        /// <summary>
        /// OnEnable was called and OnDisable not since.
        /// </summary>
        internal bool enabledCalled;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name
        {
            get { return go.name; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public Rigidbody2D rigidbody2D => go.GetComponent<Rigidbody2D>();

        public Animation animation => go.GetComponent<Animation>();

        public T GetComponent<T>() => go.GetComponent<T>();

        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        /// <summary>
        /// A change on a live, active object calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value)
                    return;
                enabledSelf = value;
                EngineHost.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutines(this, routine);

        /// <summary>
        /// Calls the named method of this behaviour after time seconds, on a later frame.
        /// </summary>
        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke() => EngineHost.CancelInvokes(this, null);
    }

    /// <summary>
    /// Position only as offsets: the world position is the parent's world position plus
    /// localPosition (parent rotation and scale are not applied); rotation is stored only.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// The product of the localScales up to the root.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform p = parentTransform; !(p is null); p = p.parentTransform)
                    s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
                return s;
            }
        }

        public Transform parent => parentTransform;

        internal Transform Root
        {
            get
            {
                Transform t = this;
                while (!(t.parentTransform is null))
                    t = t.parentTransform;
                return t;
            }
        }

        public int childCount => children.Count;

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>
        /// Appends this as the parent's last child. worldPositionStays keeps the world position
        /// (localScale is left as it is); a change of activeInHierarchy wakes or disables.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (!(parentTransform is null))
                parentTransform.children.Remove(this);
            parentTransform = parent;
            if (!(parent is null))
                parent.children.Add(this);
            if (worldPositionStays)
                position = world;
            EngineHost.ActiveChanged(gameObject, was);
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// The direct child with that name (a path "a/b" goes down level by level), else null.
        /// </summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.Find(child => child.name == part);
                if (t is null)
                    return null;
            }
            return t;
        }

        public Transform FindChild(string name) => Find(name);

        public void SetSiblingIndex(int index)
        {
            if (parentTransform is null)
                return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
        }
    }

    /// <summary>
    /// A Transform for UI objects; no layout.
    /// </summary>
    public class RectTransform : Transform
    {
        internal RectTransform() { }
    }
}
