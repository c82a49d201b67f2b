// Stand-in for the Unity engine (UnityEngine.Object: names, Unity's null rules, Instantiate, Destroy, DontDestroyOnLoad, FindObjectsOfType), written from this project's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal bool destroyed;
        readonly int instanceId = ++nextId;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // Unity's null rules: a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // Destroyed at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            EngineLoop.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component c)
            {
                go = c.gameObject;
            }
            if (go != null)
            {
                // A child object marks its topmost ancestor here, whereas Unity's
                // DontDestroyOnLoad works only on root objects and warns for a child.
                Transform root = go.transform;
                while (root.parentValue != null)
                {
                    root = root.parentValue;
                }
                root.go.dontDestroyOnLoad = true;
            }
        }

        // The scene's live components of type T, the hidden ones too when includeInactive.
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            // Only components are gathered, so asking for GameObject gives an empty array here,
            // whereas Unity's FindObjectsOfType also finds GameObjects.
            List<T> found = new List<T>();
            foreach (Transform root in EngineLoop.roots.ToArray())
            {
                root.go.CollectAll(found, includeInactive);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent);
        }

        // Copies the whole hierarchy with its components: what Unity serializes is copied, references inside the copy point to the copies; then Awake/OnEnable as the copy goes live.
        static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null)
            {
                source = ((Component)original).gameObject;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = source.CopyTree(map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    Serialization.CopyFields(from, (Component)pair.Value, map);
                }
            }
            clone.transform.Attach(parent);
            clone.GoLive();
            return map[original];
        }
    }
}
