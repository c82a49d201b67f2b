// Stand-in for the Unity engine (UnityEngine.Camera: no rendering, only the screen maths), written from this project's callers.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (Transform root in EngineLoop.roots.ToArray())
                {
                    foreach (Component c in root.go.GetComponentsInChildren(typeof(Camera), false))
                    {
                        if (((Camera)c).enabled && c.CompareTag("MainCamera"))
                        {
                            return (Camera)c;
                        }
                    }
                }
                // The scenes are not written: the scene's main camera is a placeholder, as GameObject.Find gives for other scene objects.
                GameObject placeholder = GameObject.Find("Main Camera");
                placeholder.tag = "MainCamera";
                return placeholder.GetComponent<Camera>();
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = HalfHeight(local.z);
            float halfW = halfH * aspect;
            return new Vector3((local.x / halfW * 0.5f + 0.5f) * Screen.width, (local.y / halfH * 0.5f + 0.5f) * Screen.height, local.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfH = HalfHeight(position.z);
            float halfW = halfH * aspect;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfW, (position.y / Screen.height * 2f - 1f) * halfH, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }
}
