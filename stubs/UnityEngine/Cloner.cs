// Stand-in for the Unity engine: Instantiate. It clones a GameObject with its children and each
// component's serialized fields (public ones and [SerializeField] ones, of types Unity can
// serialize); a reference into the cloned tree points at its clone. The clone is named
// "name(Clone)", enters the scene and gets Awake and OnEnable if active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Instantiate(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go)
                return CloneRoot(go, null);
            if (original is Component component)
            {
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                CloneRoot(component.gameObject, map);
                return map[component];
            }
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            Transform t = clone is GameObject go ? go.transform : (clone as Component)?.transform;
            if (t != null)
            {
                // Position and rotation are set only after Instantiate(original) has run Awake and
                // OnEnable, so those see the original's place in this stub; Unity places the clone
                // before they run.
                t.position = position;
                t.rotation = rotation;
            }
            return clone;
        }

        private static GameObject CloneRoot(GameObject original, Dictionary<Object, Object> map)
        {
            map = map ?? new Dictionary<Object, Object>();
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(original, null, map, sources);
            foreach (Component source in sources)
                CopyFields(source, map[source], map);
            root.name = original.name + "(Clone)";
            root.m_prefabPath = original.m_prefabPath;
            EngineLoop.RefreshHierarchy(root);
            return root;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.m_activeSelf = source.m_activeSelf;
            map[source] = clone;
            Transform t = clone.transform;
            map[source.transform] = t;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.Attach(copy);
                map[c] = copy;
                sources.Add(c);
            }
            foreach (Transform child in source.transform.m_children)
                CloneTree(child.gameObject, t, map, sources);
            return clone;
        }

        /// <summary>The fields that Unity serializes, from the type up to Component.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic ? !f.IsDefined(typeof(NonSerializedAttribute)) : f.IsDefined(typeof(SerializeField), true);
                    if (serialized && !f.IsInitOnly && IsSerializable(f.FieldType))
                        yield return f;
                }
            }
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                return true;
            // Arrays of arrays and arrays of any rank pass here, as do lists of lists, though
            // Unity serializes none of them.
            if (type.IsArray)
                return IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(type.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract)
                return false;
            // Any struct counts here, unlike Unity, which needs [Serializable] on a struct that is
            // not one of its own.
            return type.IsValueType || Attribute.IsDefined(type, typeof(SerializableAttribute));
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null value stays null in this stub, whereas Unity gives a null field of a
            // [Serializable] class a new instance.
            if (value == null)
                return null;
            if (value is Object obj)
                return map != null && map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            Type type = value.GetType();
            if (type.IsValueType || value is string)
                return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            object instance = Activator.CreateInstance(type, true);
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
