// Stand-in for the Unity engine (UnityEngine.Component), written from this project's callers.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return go.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            // Destroying a Transform here destroys its whole GameObject, while Unity refuses to
            // destroy a Transform and logs an error.
            if (this is Transform)
            {
                go.DestroyNow();
                return;
            }
            if (this is MonoBehaviour mb)
            {
                mb.Shutdown();
            }
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue != value)
                {
                    enabledValue = value;
                    Refresh();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !destroyed && enabledValue && go.activeInHierarchy; }
        }

        internal virtual void Refresh()
        {
        }
    }
}
