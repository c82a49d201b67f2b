// Stand-in for the Unity engine (UnityEngine.Transform: hierarchy, sibling order, local and world placement), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        Self
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        // made by a Find after the asset was loaded: it stands in for art that is reached by name, and a look-up does not change what is counted
        internal bool lookedUp;
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        internal Transform()
        {
        }

        internal virtual void CopyLocal(Transform from)
        {
            localPositionValue = from.localPositionValue;
            localRotationValue = from.localRotationValue;
            localScaleValue = from.localScaleValue;
            lookedUp = from.lookedUp;
        }

        internal List<Transform> Siblings
        {
            get
            {
                if (parentValue != null)
                {
                    return parentValue.children;
                }
                return go.template ? null : EngineLoop.roots;
            }
        }

        internal void Detach()
        {
            List<Transform> list = Siblings;
            if (list != null)
            {
                list.Remove(this);
            }
            parentValue = null;
        }

        internal void Attach(Transform parent)
        {
            Detach();
            parentValue = parent;
            if (parent == null && go.template)
            {
                return;
            }
            Siblings.Add(this);
        }

        internal void Replace(Transform replacement)
        {
            replacement.CopyLocal(this);
            replacement.parentValue = parentValue;
            List<Transform> list = Siblings;
            if (list != null)
            {
                int i = list.IndexOf(this);
                if (i >= 0)
                {
                    list[i] = replacement;
                }
            }
            foreach (Transform child in children)
            {
                child.parentValue = replacement;
                replacement.children.Add(child);
            }
            children.Clear();
            go.SetTransform(replacement);
            destroyed = true;
        }

        public Transform parent
        {
            get { return parentValue; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = go.activeInHierarchy;
            Attach(p);
            lookedUp = false;
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScaleValue = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive != go.activeInHierarchy)
            {
                go.RefreshTree();
            }
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        List<Transform> Counted
        {
            // Children made by such a Find are left out of childCount, GetChild and enumeration
            // here, while Unity counts every child.
            get { return children.FindAll(c => !c.lookedUp); }
        }

        public int childCount
        {
            get { return Counted.Count; }
        }

        public Transform GetChild(int index)
        {
            return Counted[index];
        }

        public IEnumerator GetEnumerator()
        {
            return Counted.ToArray().GetEnumerator();
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.go.name == part && !child.go.destroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    // When go.assetMade is set, a missing name makes and attaches a new child here
                    // instead of giving null, as Unity's Find does.
                    if (!go.assetMade)
                    {
                        return null;
                    }
                    GameObject made = new GameObject(part, t is RectTransform, t.go.template, true);
                    made.transformValue.Attach(t);
                    made.transformValue.lookedUp = !t.go.template;
                    next = made.transformValue;
                }
                t = next;
            }
            return t;
        }

        void SetSiblingIndex(int index)
        {
            List<Transform> list = Siblings;
            if (list == null)
            {
                return;
            }
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            set { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotationValue = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        internal Vector3 lossyScale
        {
            get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 v = localRotationValue * Vector3.Scale(localScaleValue, point) + localPositionValue;
            return parentValue == null ? v : parentValue.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            Vector3 v = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
            return new Vector3(Div(v.x, localScaleValue.x), Div(v.y, localScaleValue.y), Div(v.z, localScaleValue.z));
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation.x, translation.y, translation.z, Space.Self);
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            position += rotation * new Vector3(x, y, z);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotationValue = localRotationValue * Quaternion.Euler(eulers);
        }
    }
}
