/*
 * Turns mouse and touch input into the callbacks given to Init: a press, drag deltas in screen
 * pixels, a per-frame hold tick, a release, and a pinch delta when two or more touches are down.
 * Any callback left null is skipped.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class MouseController : MonoBehaviour
    {
        Action touchBegin;
        Action<Vector2> touchMove;
        Action<float> touchScale;
        Action touchUpdate;
        Action touchEnd;

        bool isTouch;
        Vector2 lastPos;
        float lastDistance;

        public void Init(Action touchBegin, Action<Vector2> touchMove, Action<float> touchScale, Action touchUpdate, Action touchEnd)
        {
            this.touchBegin = touchBegin;
            this.touchMove = touchMove;
            this.touchScale = touchScale;
            this.touchUpdate = touchUpdate;
            this.touchEnd = touchEnd;
        }

        public Vector2 GetMousePos()
        {
            return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        private void Update()
        {
            // Two or more touches count only as a pinch and skip drag handling. The first pinch
            // frame just stores the distance, since lastDistance is 0, and later frames report the
            // change: 200 to 230 pixels reports 30.
            if (Input.touchCount >= 2)
            {
                float distance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                if (lastDistance > 0 && distance != lastDistance)
                {
                    touchScale?.Invoke(distance - lastDistance);
                }
                lastDistance = distance;
                return;
            }
            // Clearing lastDistance makes the next pinch start fresh.
            lastDistance = 0;

            Vector2 pos = GetMousePos();
            if (Input.GetMouseButtonDown(0))
            {
                isTouch = true;
                lastPos = pos;
                touchBegin?.Invoke();
                return;
            }

            // A release or hold is handled only after a press seen here.
            if (!isTouch)
            {
                return;
            }

            if (Input.GetMouseButtonUp(0))
            {
                isTouch = false;
                touchEnd?.Invoke();
                return;
            }

            if (Input.GetMouseButton(0))
            {
                if (pos != lastPos)
                {
                    touchMove?.Invoke(pos - lastPos);
                    lastPos = pos;
                }
                // Runs on each held frame, even when the pointer did not move.
                touchUpdate?.Invoke();
            }
        }
    }
}
