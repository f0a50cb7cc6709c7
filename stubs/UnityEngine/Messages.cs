// Part of the stand-in for the Unity engine's player loop (Unity engine, not available here):
// finds and calls script messages by name, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Calls a script's message (Awake, Update, OnMouseDown ...) by name, private or public,
    /// declared on the script's class or a base class; the most derived one is called. An
    /// exception thrown by a message is logged and the frame goes on, as in Unity.
    /// </summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> _cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argumentCount)
        {
            (Type, string, int) key = (type, name, argumentCount);
            if (_cache.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }

            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && m.GetParameters().Length == argumentCount)
                    {
                        found = m;
                        break;
                    }
                }

                if (found != null)
                {
                    break;
                }
            }

            _cache[key] = found;
            return found;
        }

        internal static bool Has(Component target, string name)
        {
            return Find(target.GetType(), name, 0) != null;
        }

        /// <summary>
        /// Calls the message if the script has it; returns what it returned (or null).
        /// </summary>
        internal static object Send(Component target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null)
            {
                return null;
            }

            try
            {
                return m.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
