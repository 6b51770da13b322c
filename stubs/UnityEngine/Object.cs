// Part of the plain stand-in for the Unity game engine (not the engine): UnityEngine.Object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of objects and components. A destroyed object compares equal to null and is false as a
    /// bool, as in the engine.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        // Reference equality, so collections keep telling destroyed objects apart.
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// A copy of the object (or of the component's object) with its components and children,
        /// named "(Clone)", at the original's world position, awake at once when active.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Transform t = (original as GameObject ?? ((Component)original).gameObject).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        /// <summary>
        /// Components are new instances of the same types with their fields copied as the engine
        /// serializes them (public or [SerializeField] fields of scripts, every field of engine
        /// components); references into the copied hierarchy point to the copies.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> originals = new List<Component>();
            GameObject copy = CopyTree(source, null, map, originals);
            foreach (Component c in originals)
                CopyFields(c, map[c], map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy)
                EngineHost.SetTree(copy, true);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> originals)
        {
            GameObject g = new GameObject(source.name);
            g.tag = source.tag;
            g.active = source.active;
            if (source.transform is RectTransform)
                g.SetTransform(new RectTransform());
            Transform t = g.transform;
            Transform st = source.transform;
            t.localPosition = st.localPosition;
            t.localScale = st.localScale;
            t.rotation = st.rotation;
            if (!(parent is null))
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            map[source] = g;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(cc);
                if (c is Behaviour)
                    ((Behaviour)cc).enabledSelf = ((Behaviour)c).enabledSelf;
                map[c] = cc;
                originals.Add(c);
            }
            foreach (Transform child in st.children)
                CopyTree(child.gameObject, t, map, originals);
            return g;
        }

        private static bool IsEngineBase(Type t) => t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        /// <summary>
        /// Objects are remapped into the copy, arrays and lists copied element by element,
        /// serializable and engine data classes copied field by field; anything else is shared.
        /// </summary>
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object)
            {
                Object copy;
                return map.TryGetValue((Object)value, out copy) ? copy : value;
            }
            Type type = value.GetType();
            if (value is Array)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    array.SetValue(CopyValue(source.GetValue(i), map), i);
                return array;
            }
            if (value is IList && type.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly)
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Immediate: OnDisable for enabled ones, then OnDestroy for awoken ones, children too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj)
                return;
            GameObject g = obj as GameObject;
            if (g is null)
            {
                Component c = (Component)obj;
                EngineHost.Disable(c);
                if (c.awakeCalled)
                    EngineHost.Call(c, "OnDestroy");
                c.destroyed = true;
                EngineHost.Forget(c);
                c.gameObject.components.Remove(c);
                return;
            }
            DestroyTree(g);
        }

        private static void DestroyTree(GameObject g)
        {
            if (g.dying)
                return;
            g.dying = true;
            foreach (Component c in g.components.ToArray())
                EngineHost.Disable(c);
            foreach (Component c in g.components.ToArray())
                if (c.awakeCalled && !c.destroyed)
                    EngineHost.Call(c, "OnDestroy");
            foreach (Transform child in g.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                EngineHost.Forget(c);
            }
            g.destroyed = true;
            EngineHost.objects.Remove(g);
            Transform parent = g.transform.parent;
            if (!(parent is null))
                parent.children.Remove(g.transform);
        }

        /// <summary>
        /// Keeps the object's root through level loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.transform.Root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        /// <summary>
        /// The first such component on a live, active object; disabled ones count.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in EngineHost.Running())
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }
    }
}
