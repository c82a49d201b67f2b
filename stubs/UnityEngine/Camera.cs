// Stand-in for the Unity engine (UnityEngine.Camera: no rendering, only the screen maths of a perspective camera), written from this project's callers.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        static Camera mainCamera;

        public static Camera main
        {
            get
            {
                if (mainCamera != null && mainCamera.isActiveAndEnabled && mainCamera.CompareTag("MainCamera"))
                {
                    return mainCamera;
                }
                foreach (Transform root in EngineLoop.roots.ToArray())
                {
                    foreach (Component c in root.go.GetComponentsInChildren(typeof(Camera)))
                    {
                        if (((Camera)c).enabled && c.CompareTag("MainCamera"))
                        {
                            mainCamera = (Camera)c;
                            return mainCamera;
                        }
                    }
                }
                // The scenes are not written: the scene's main camera is a placeholder, as GameObject.Find gives for other scene objects.
                GameObject placeholder = GameObject.Find("Main Camera");
                placeholder.tag = "MainCamera";
                mainCamera = placeholder.GetComponent<Camera>();
                return mainCamera;
            }
        }

        float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// Fixed at Unity's default of 0.3; Unity's nearClipPlane can be changed per camera, but
        /// this one cannot.
        /// </summary>
        const float nearClipPlane = 0.3f;

        float HalfHeight(float depth)
        {
            return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = HalfHeight(local.z);
            float halfW = halfH * aspect;
            return new Vector3((local.x / halfW * 0.5f + 0.5f) * Screen.width, (local.y / halfH * 0.5f + 0.5f) * Screen.height, local.z);
        }

        Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfH = HalfHeight(position.z);
            float halfW = halfH * aspect;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfW, (position.y / Screen.height * 2f - 1f) * halfH, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }
}
