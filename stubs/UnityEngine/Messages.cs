// Stand-in for the Unity engine: calls a script's messages (Awake, Update, OnClick, ...) by name
// through reflection, private ones and those of base classes included, as Unity does. An
// exception in a script is logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

        private static MethodInfo[] Find(Type type, string name)
        {
            if (s_cache.TryGetValue((type, name), out MethodInfo[] found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        list.Add(m);
                }
                if (list.Count > 0)
                    break;
            }
            found = list.ToArray();
            s_cache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the method and returns what it returned (a coroutine is not started).</summary>
        private static object Call(MonoBehaviour target, string name, object value, out bool found)
        {
            found = false;
            foreach (MethodInfo m in Find(target.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args;
                if (ps.Length == 0)
                    args = null;
                else if (value != null && ps[0].ParameterType.IsInstanceOfType(value))
                    args = new[] { value };
                else
                    continue;
                found = true;
                try
                {
                    return m.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                    return null;
                }
            }
            return null;
        }

        /// <summary>Sends a message; a method that returns IEnumerator runs as a coroutine.</summary>
        public static bool Send(MonoBehaviour target, string name, object value)
        {
            object result = Call(target, name, value, out bool found);
            if (result is IEnumerator routine && target.gameObject.activeInHierarchy)
                target.StartCoroutine(routine);
            return found;
        }

        public static void Send(MonoBehaviour target, string name)
        {
            Send(target, name, null);
        }
    }
}
