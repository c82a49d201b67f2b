/*
 * Turns mouse drags into touchMove deltas and two-finger pinches into scale deltas, and passes
 * them to the callbacks given to Init. When a drag is released, its last frame's delta becomes the
 * inertia Speed, which Update hands to move each frame while easing it toward zero. Setting
 * canMove false ends a drag without calling touchEnd.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class MainCameraController : MonoBehaviour
    {
        public Camera m_camera;
        public bool canMove = true;
        //松手后的惯性速度
        public Vector3 Speed;

        Action touchBegin;
        Action touchEnd;
        Action<Vector2> touchMove;
        Action<Vector3> move;
        Action<float> scale;

        bool isTouch;
        bool isDrag;
        Vector2 lastPos;
        Vector2 lastDir;
        float lastDistance;

        //屏幕像素换算成滑动距离
        const float moveRatio = 0.05f;
        const float scaleRatio = 0.02f;

        public void Init(Action touchBegin, Action touchEnd, Action<Vector2> touchMove, Action<Vector3> move, Action<float> scale)
        {
            m_camera = Camera.main;
            this.touchBegin = touchBegin;
            this.touchEnd = touchEnd;
            this.touchMove = touchMove;
            this.move = move;
            this.scale = scale;
            Speed = Vector3.zero;
        }

        private void Update()
        {
            if (canMove)
            {
                if (Input.touchCount >= 2)
                {
                    Pinch();
                }
                else
                {
                    // Resetting lastDistance means the first frame of a new pinch only records the
                    // distance, so the scale does not jump.
                    lastDistance = 0;
                    Drag();
                }
            }
            else
            {
                isTouch = false;
            }

            if (Speed != Vector3.zero)
            {
                move?.Invoke(Speed);
                // Lerp with deltaTime*5 removes about that fraction each frame. At 60 fps that is
                // 5/60, about 8%, so the speed decays roughly exponentially. Below 0.01 it snaps
                // to zero to stop endless tiny moves.
                Speed = Vector3.Lerp(Speed, Vector3.zero, Time.deltaTime * 5f);
                if (Speed.magnitude < 0.01f)
                {
                    Speed = Vector3.zero;
                }
            }
        }

        void Drag()
        {
            Vector2 pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            if (Input.GetMouseButtonDown(0))
            {
                isTouch = true;
                isDrag = false;
                lastPos = pos;
                lastDir = Vector2.zero;
                touchBegin?.Invoke();
                return;
            }

            if (!isTouch)
            {
                return;
            }

            if (Input.GetMouseButtonUp(0))
            {
                isTouch = false;
                if (isDrag && Time.deltaTime > 0)
                {
                    // Converts the last frame's delta into per-second speed on the XZ plane. For
                    // example, (1, 0.5) over 0.02 s gives (50, 0, 25), which move then receives
                    // every frame without deltaTime scaling.
                    Speed = new Vector3(lastDir.x, 0, lastDir.y) / Time.deltaTime;
                }
                touchEnd?.Invoke();
                return;
            }

            if (Input.GetMouseButton(0))
            {
                Vector2 dir = (pos - lastPos) * moveRatio;
                lastPos = pos;
                lastDir = dir;
                if (dir != Vector2.zero)
                {
                    isDrag = true;
                    touchMove?.Invoke(dir);
                }
            }
        }

        void Pinch()
        {
            // A pinch cancels any single-finger drag, so a later release gives neither inertia nor
            // touchEnd.
            isTouch = false;
            float distance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            if (lastDistance > 0 && distance != lastDistance)
            {
                scale?.Invoke((distance - lastDistance) * scaleRatio);
            }
            lastDistance = distance;
        }
    }
}
