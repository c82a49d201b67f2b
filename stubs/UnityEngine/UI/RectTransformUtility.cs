// Stand-in for the Unity engine's UI (UnityEngine.RectTransformUtility), written from this project's callers.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // Without a camera (an overlay canvas) world units are screen pixels.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            Vector3 screen = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(screen.x, screen.y);
        }

        // The point where the camera's ray through the screen point meets the rect's plane, in the rect's local space.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            if (cam != null)
            {
                Ray ray = cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f));
                Vector3 normal = rect.forward;
                float facing = Vector3.Dot(ray.direction, normal);
                if (Mathf.Abs(facing) < 1e-6f)
                {
                    return false;
                }
                // A negative distance, with the plane behind the camera, still counts as a hit
                // here; Unity returns false.
                float distance = Vector3.Dot(rect.position - ray.origin, normal) / facing;
                world = ray.origin + ray.direction * distance;
            }
            Vector3 local = rect.InverseTransformPoint(world);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }
}
