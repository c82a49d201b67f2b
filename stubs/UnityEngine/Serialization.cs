// Stand-in for the Unity engine (the field copying of Instantiate: what Unity serializes is copied, references inside the copy re-pointed), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object Skip = new object();

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledValue = b.enabledValue;
            }
            CopyObject(from, to, map, 0);
        }

        static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static void CopyObject(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object))
                {
                    break;
                }
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeFieldAttribute), false))
                    {
                        continue;
                    }
                    object value = CopyValue(f.GetValue(from), f.FieldType, map, depth);
                    if (!ReferenceEquals(value, Skip))
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            // Delegates and any field from UnityEngine.Events are left as they already were on the
            // copy here, while Unity copies a serialized UnityEvent together with its persistent
            // listeners.
            if (typeof(Delegate).IsAssignableFrom(declared) || declared.Namespace == "UnityEngine.Events")
            {
                return Skip;
            }
            if (value == null)
            {
                // A null field stays null in this stub, whereas Unity gives a null field of a
                // serializable class a new instance.
                return declared.IsValueType ? Skip : null;
            }
            if (value is Object o)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (depth > 10)
            {
                return Skip;
            }
            if (type.IsArray)
            {
                Array source = (Array)value;
                Type element = type.GetElementType();
                Array copy = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item = CopyValue(source.GetValue(i), element, map, depth + 1);
                    if (ReferenceEquals(item, Skip))
                    {
                        return Skip;
                    }
                    copy.SetValue(item, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // Lists and arrays nested inside one another are copied here, though Unity does
                // not serialize them.
                Type element = type.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object c = CopyValue(item, element, map, depth + 1);
                    if (ReferenceEquals(c, Skip))
                    {
                        return Skip;
                    }
                    copy.Add(c);
                }
                return copy;
            }
            if (type.Namespace != null && type.Namespace.StartsWith("System"))
            {
                return Skip;
            }
            if (type.IsValueType)
            {
                if (IsEngineType(type))
                {
                    return value;
                }
                object boxed = Activator.CreateInstance(type);
                CopyObject(value, boxed, map, depth + 1);
                return boxed;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(type))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyObject(value, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}
