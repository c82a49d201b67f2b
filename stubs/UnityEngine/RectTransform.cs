// Stand-in for the Unity engine (UnityEngine.RectTransform, kept simple: a size around a centred pivot), written from this project's callers.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        Vector2 sizeDeltaValue = new Vector2(100f, 100f);

        internal override void CopyLocal(Transform from)
        {
            base.CopyLocal(from);
            RectTransform r = from as RectTransform;
            if (r != null)
            {
                sizeDeltaValue = r.sizeDeltaValue;
            }
        }

        public Vector2 sizeDelta
        {
            get { return sizeDeltaValue; }
            set { sizeDeltaValue = value; }
        }

        public Rect rect
        {
            // This rect is always centred on the pivot and sized by sizeDelta, while Unity's
            // depends on pivot and anchors.
            get { return new Rect(-sizeDeltaValue.x / 2f, -sizeDeltaValue.y / 2f, sizeDeltaValue.x, sizeDeltaValue.y); }
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
        }
    }
}
