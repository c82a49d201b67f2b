/*
 * Keeps this object at a fixed offset from a followed transform. On each late update it copies its
 * own position and rotation onto the main camera.
 */
using UnityEngine;

namespace Cinemachine.Examples
{
    public class ChinemachineCameraMgr : MonoBehaviour
    {
        Transform followTarget;
        Vector3 offset;

        public void StartFollow(Transform target)
        {
            followTarget = target;
            // The offset is the gap at the moment following starts; the target must not be null.
            offset = transform.position - target.position;
        }

        public void stopFollow()
        {
            followTarget = null;
        }

        private void LateUpdate()
        {
            if (followTarget == null)
            {
                return;
            }
            transform.position = followTarget.position + offset;
            //虚拟相机驱动主相机
            if (Camera.main != null)
            {
                Camera.main.transform.position = transform.position;
                Camera.main.transform.rotation = transform.rotation;
            }
        }
    }
}
