// Part of the stand-in for UnityEngine.Object.Instantiate (Unity engine, not available here):
// copies a GameObject hierarchy, its components and their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Copies objects as Unity's Instantiate does. The hierarchy, components and their
    /// serialized fields (public or [SerializeField]; every field of the stand-in's own
    /// components) are copied; references to objects inside the copied hierarchy point at their
    /// copies, references outside (assets, scene objects) are kept. Arrays, lists, [Serializable]
    /// classes and UnityEvents are copied by value; the game's non-serialized fields keep their
    /// initial values. A prefab here is an inactive root GameObject built in code: its copy is
    /// active (so it wakes inside Instantiate); any other copy keeps the original's active flag.
    /// </summary>
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        private static readonly Assembly StubAssembly = typeof(Object).Assembly;

        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject;
            if (source == null && original is Component component)
            {
                source = component.gameObject;
            }

            if (source == null)
            {
                Object asset = (Object)CreateInstance(original.GetType());
                CopyFields(original, asset, map, 0);
                asset.name = original.name + "(Clone)";
                return (T)asset;
            }

            GameObject copy = MakeShell(source, null, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyComponent(from, (Component)pair.Value, map);
                }
            }

            copy.name = source.name + "(Clone)";
            // An inactive root object is copied as active here, while Unity's copy keeps the
            // original's active flag, so in Unity an inactive prefab gives an inactive instance.
            if (!source.activeSelf && source.transform.parent == null)
            {
                copy.SetActiveSilently(true);
            }

            Transform copyTransform = copy.transform;
            if (parent == null)
            {
                copyTransform.localPosition = source.transform.position;
            }
            else
            {
                copyTransform.AttachSilently(parent);
                // When worldPositionStays is true, only the world position is restored here; Unity
                // also keeps the original's world rotation.
                if (worldPositionStays)
                {
                    copyTransform.position = source.transform.position;
                }
            }

            if (copy.activeInHierarchy)
            {
                Engine.ActivateHierarchy(copy);
            }

            return (T)map[original];
        }

        private static GameObject MakeShell(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActiveSilently(source.activeSelf);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (source.transform.GetType() != typeof(Transform))
            {
                copy.transform.ReplaceWith((Transform)CreateInstance(source.transform.GetType()));
            }

            map[source] = copy;
            map[source.transform] = copy.transform;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component from = source.components[i];
                Component to = (Component)CreateInstance(from.GetType());
                copy.AttachComponent(to);
                map[from] = to;
            }

            if (parent != null)
            {
                copy.transform.AttachSilently(parent);
            }

            foreach (Transform child in source.transform.children)
            {
                MakeShell(child.gameObject, copy.transform, map);
            }

            return copy;
        }

        private static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Transform fromTransform)
            {
                Transform toTransform = (Transform)to;
                toTransform.localPosition = fromTransform.localPosition;
                toTransform.localRotation = fromTransform.localRotation;
                toTransform.localScale = fromTransform.localScale;
            }

            if (from is Behaviour fromBehaviour)
            {
                ((Behaviour)to).SetEnabledSilently(fromBehaviour.enabled);
            }

            CopyFields(from, to, map, 0);
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ScriptableObject);
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                bool stub = t.Assembly == StubAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!stub && !IsSerialized(f)))
                    {
                        continue;
                    }

                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth + 1));
                }
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral)
            {
                return false;
            }

            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
            {
                return false;
            }

            return IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }

            // Element types are checked recursively, so arrays of arrays and lists of lists count
            // as serialized here; Unity's serializer skips such nested collections.
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(type.GetGenericArguments()[0]);
            }

            if (type.IsInterface || type.IsAbstract || typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }

            return type.Assembly == StubAssembly || type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            // A null value stays null here, even for a [Serializable] class field; Unity's
            // serializer gives such a field in the copy a new default instance.
            if (value == null)
            {
                return null;
            }

            if (value is Object obj)
            {
                return map.TryGetValue(obj, out object mapped) ? mapped : obj;
            }

            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal || depth > MaxDepth)
            {
                return value;
            }

            if (value is UnityEventBase unityEvent)
            {
                return unityEvent.CopyWith(target => CopyValue(target, map, MaxDepth + 1));
            }

            if (value is Delegate del)
            {
                return Remap(del, map);
            }

            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }

                return copy;
            }

            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }

                return copy;
            }

            // Dictionaries are copied entry by entry here; Unity does not serialize dictionaries,
            // so its copy would not carry their contents.
            if (value is IDictionary dictionary && type.IsGenericType)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in dictionary)
                {
                    copy[CopyValue(entry.Key, map, depth + 1)] = CopyValue(entry.Value, map, depth + 1);
                }

                return copy;
            }

            if (type.Assembly == StubAssembly ? type.IsValueType : !type.IsDefined(typeof(SerializableAttribute), false))
            {
                return value;
            }

            object result = type.IsValueType ? value : CreateInstance(type);
            CopyFields(value, result, map, depth);
            return result;
        }

        private static Delegate Remap(Delegate del, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate single in del.GetInvocationList())
            {
                Delegate part = single;
                if (single.Target != null && map.TryGetValue(single.Target, out object target))
                {
                    part = Delegate.CreateDelegate(single.GetType(), target, single.Method);
                }

                result = Delegate.Combine(result, part);
            }

            return result;
        }

        private static object CreateInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }
    }
}
