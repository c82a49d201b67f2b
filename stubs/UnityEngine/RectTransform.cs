// Stand-in for the Unity engine (UnityEngine.RectTransform, kept simple: anchors, pivot, size, anchored position), written from this project's callers.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        Vector2 sizeDeltaValue = new Vector2(100f, 100f);
        Vector2 pivotValue = new Vector2(0.5f, 0.5f);

        internal override void CopyLocal(Transform from)
        {
            base.CopyLocal(from);
            RectTransform r = from as RectTransform;
            if (r != null)
            {
                anchorMinValue = r.anchorMinValue;
                anchorMaxValue = r.anchorMaxValue;
                sizeDeltaValue = r.sizeDeltaValue;
                pivotValue = r.pivotValue;
            }
        }

        public Vector2 anchorMin
        {
            get { return anchorMinValue; }
            set { anchorMinValue = value; }
        }

        public Vector2 anchorMax
        {
            get { return anchorMaxValue; }
            set { anchorMaxValue = value; }
        }

        public Vector2 sizeDelta
        {
            get { return sizeDeltaValue; }
            set { sizeDeltaValue = value; }
        }

        public Vector2 pivot
        {
            get { return pivotValue; }
            set { pivotValue = value; }
        }

        Vector2 ParentSize
        {
            get
            {
                RectTransform p = parentValue as RectTransform;
                return p == null ? new Vector2(Screen.width, Screen.height) : p.rect.size;
            }
        }

        // The anchored position is the pivot's offset from the anchors' reference point; localPosition follows from it.
        public Vector2 anchoredPosition
        {
            get
            {
                Vector3 lp = localPosition;
                return new Vector2(lp.x, lp.y) - AnchorOffset();
            }
            set
            {
                Vector2 p = value + AnchorOffset();
                localPosition = new Vector3(p.x, p.y, localPosition.z);
            }
        }

        Vector2 AnchorOffset()
        {
            Vector2 size = ParentSize;
            RectTransform p = parentValue as RectTransform;
            Vector2 parentPivot = p == null ? new Vector2(0.5f, 0.5f) : p.pivotValue;
            Vector2 anchor = Vector2.Lerp(anchorMinValue, anchorMaxValue, pivotValue);
            return new Vector2((anchor.x - parentPivot.x) * size.x, (anchor.y - parentPivot.y) * size.y);
        }

        public Rect rect
        {
            get
            {
                Vector2 size = ParentSize;
                Vector2 s = new Vector2((anchorMaxValue.x - anchorMinValue.x) * size.x + sizeDeltaValue.x,
                    (anchorMaxValue.y - anchorMinValue.y) * size.y + sizeDeltaValue.y);
                return new Rect(-pivotValue.x * s.x, -pivotValue.y * s.y, s.x, s.y);
            }
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }

        public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float size)
        {
            Vector2 parent = ParentSize;
            Vector2 sd = sizeDeltaValue;
            if (axis == Axis.Horizontal)
            {
                sd.x = size - (anchorMaxValue.x - anchorMinValue.x) * parent.x;
            }
            else
            {
                sd.y = size - (anchorMaxValue.y - anchorMinValue.y) * parent.y;
            }
            sizeDeltaValue = sd;
        }

        public enum Axis
        {
            Horizontal,
            Vertical
        }
    }
}
