// Stand-in for the Unity engine (UnityEngine.GameObject), written from this project's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformValue;
        internal bool activeSelfValue = true;
        internal bool template;
        internal bool assetMade;
        internal bool dontDestroyOnLoad;
        string tagValue = "Untagged";

        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            SetTransform(new Transform());
            transformValue.Attach(null);
        }

        internal GameObject(string name, bool rect, bool template, bool assetMade)
        {
            this.name = name;
            this.template = template;
            this.assetMade = assetMade;
            SetTransform(rect ? new RectTransform() : new Transform());
        }

        internal void SetTransform(Transform t)
        {
            t.go = this;
            transformValue = t;
            if (components.Count == 0)
            {
                components.Add(t);
            }
            else
            {
                components[0] = t;
            }
        }

        public Transform transform
        {
            get { return transformValue; }
        }

        public string tag
        {
            // Any string is accepted here and the tag cannot be read back, whereas Unity throws
            // for a tag that is not defined in the project and also has a getter.
            set { tagValue = value; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool CompareTag(string tag)
        {
            return tagValue == tag;
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (template || destroyed || !activeSelfValue)
                {
                    return false;
                }
                Transform p = transformValue.parentValue;
                return p == null || p.go.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            RefreshTree();
        }

        internal void RefreshTree()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b)
                {
                    b.Refresh();
                }
            }
            foreach (Transform child in transformValue.children.ToArray())
            {
                if (child.go.activeSelfValue)
                {
                    child.go.RefreshTree();
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            // Asking for a plain Transform returns the existing one, while Unity logs an error and
            // returns null because the object already has one.
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transformValue is RectTransform))
                {
                    transformValue.Replace(new RectTransform());
                }
                return transformValue;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                EngineLoop.behaviours.Add(mb);
                mb.Refresh();
            }
            return c;
        }

        internal static bool Matches(Component c, Type type)
        {
            return !c.destroyed && type.IsInstanceOfType(c);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (Matches(c, type))
                {
                    return c;
                }
            }
            // On an asset-made object, a missing concrete component is created and added instead
            // of giving null, unlike Unity, whose GetComponent returns null.
            if (assetMade && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                return AddComponent(type);
            }
            return null;
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (Matches(c, typeof(T)))
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            foreach (Component c in GetComponentsInChildren(typeof(T)))
            {
                return (T)(object)c;
            }
            // an asset-made object holds what the missing art would: a missing T is added to the object itself, as GetComponent does
            return GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in GetComponentsInChildren(typeof(T)))
            {
                found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        // The active ones only (a prefab asset's own active flags count there).
        internal List<Component> GetComponentsInChildren(Type type)
        {
            List<Component> found = new List<Component>();
            Collect(type, found);
            return found;
        }

        void Collect(Type type, List<Component> found)
        {
            if (!activeSelfValue || (!template && !activeInHierarchy))
            {
                return;
            }
            foreach (Component c in components)
            {
                if (Matches(c, type))
                {
                    found.Add(c);
                }
            }
            foreach (Transform child in transformValue.children)
            {
                child.go.Collect(type, found);
            }
        }

        internal void CollectAll<T>(List<T> found, bool includeInactive) where T : Object
        {
            if (destroyed || (!includeInactive && !activeInHierarchy))
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in transformValue.children)
            {
                child.go.CollectAll(found, includeInactive);
            }
        }

        static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();

        public static GameObject Find(string name)
        {
            foreach (Transform root in EngineLoop.roots.ToArray())
            {
                GameObject found = FindActive(root, name);
                if (found != null)
                {
                    return found;
                }
            }
            // When no active object has the name, a placeholder made for that name is returned and
            // kept for later calls while it lives, unlike Unity, whose Find returns null.
            GameObject placeholder;
            if (placeholders.TryGetValue(name, out placeholder) && placeholder)
            {
                return placeholder;
            }
            placeholder = new GameObject(name);
            placeholder.assetMade = true;
            placeholders[name] = placeholder;
            return placeholder;
        }

        // A name with '/' is a path: its first part at any depth, then child by child, all active.
        static GameObject FindActive(Transform t, string name)
        {
            if (!t.go.activeSelfValue || t.go.destroyed)
            {
                return null;
            }
            string[] parts = name.Split('/');
            if (t.go.name == parts[0])
            {
                Transform found = t;
                for (int i = 1; i < parts.Length && found != null; i++)
                {
                    Transform next = null;
                    foreach (Transform child in found.children)
                    {
                        if (child.go.name == parts[i] && child.go.activeSelfValue && !child.go.destroyed)
                        {
                            next = child;
                            break;
                        }
                    }
                    found = next;
                }
                if (found != null)
                {
                    return found.go;
                }
            }
            foreach (Transform child in t.children)
            {
                GameObject found = FindActive(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal static void ClearPlaceholders()
        {
            placeholders.Clear();
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name, transformValue is RectTransform, false, assetMade);
            copy.tagValue = tagValue;
            copy.layer = layer;
            copy.activeSelfValue = activeSelfValue;
            map[this] = copy;
            map[transformValue] = copy.transformValue;
            copy.transformValue.CopyLocal(transformValue);
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transformValue.children)
            {
                if (!child.go.destroyed)
                {
                    child.go.CopyTree(map).transformValue.Attach(copy.transformValue);
                }
            }
            return copy;
        }

        internal void GoLive()
        {
            Register();
            RefreshTree();
        }

        void Register()
        {
            foreach (Component c in components)
            {
                if (c is MonoBehaviour mb)
                {
                    EngineLoop.behaviours.Add(mb);
                }
            }
            foreach (Transform child in transformValue.children)
            {
                child.go.Register();
            }
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            transformValue.Detach();
            Teardown();
        }

        void Teardown()
        {
            foreach (Transform child in transformValue.children.ToArray())
            {
                child.go.Teardown();
            }
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Shutdown();
                }
                c.destroyed = true;
            }
            destroyed = true;
        }
    }
}
