/*
 * Keeps a pedestrian walking back and forth between two paths found by name. Walk heads in a
 * straight line to the last child of one path, then teleports to the first child of the other path
 * and walks that one at a new random speed, and this repeats without end. MoveTo only stores the
 * target; Update moves and turns the pedestrian each frame and runs the stored callback on
 * arrival.
 */
using UnityEngine;
using System;

namespace HotFix_Project
{
    public class PedestrianCtrl : RoleBase
    {
        GameObject wayTop, wayBottom;
        bool isMove;
        private Vector3 targetPos;
        Action moveCall;

        float moveSpeed;
        float rotatespeed;
        private Vector3 lookrotate;
        Quaternion rotate;

        protected override void Awake()
        {
            base.Awake();

            wayTop = GameMgr.Instance.FindPedestrianPath("top");
            wayBottom = GameMgr.Instance.FindPedestrianPath("bottom");

            animator.CrossFade("Walk", 0.1f);
        }
        public void Walk(ROAD_TYPE ROAD, float speed)
        {
            // Animation speed follows walking speed, so steps match movement.
            animator.speed = speed;

            if (ROAD == ROAD_TYPE.BOTTOM)
            {
                Vector3 bottomPos = wayBottom.transform.GetChild(wayBottom.transform.childCount - 1).position;
                MoveTo(bottomPos, () =>
                    {
                        Vector3 pos = wayTop.transform.GetChild(0).position;
                        transform.position = pos;
                        // Each leg draws a new speed between 0.8 and 1.2.
                        float tmpSpeed = UnityEngine.Random.Range(0.8f, 1.2f);
                        Walk(ROAD_TYPE.TOP, tmpSpeed);
                    }, speed);
            }

            if (ROAD == ROAD_TYPE.TOP)
            {
                Vector3 pre = wayTop.transform.GetChild(wayTop.transform.childCount - 1).position;

                MoveTo(pre, () =>
                {
                    Vector3 pos = wayBottom.transform.GetChild(0).position;
                    transform.position = pos;
                    float tmp = UnityEngine.Random.Range(0.8f, 1.2f);
                    Walk(ROAD_TYPE.BOTTOM, tmp);
                }, speed);
            }
        }

        public void MoveTo(Vector3 targetpos, Action call, float movespeed = 1)
        {
            isMove = true;
            targetPos = targetpos;

            moveCall = call;

            moveSpeed = movespeed;

            // The turning rate is 4 times the move speed: at speed 1.0 the rotation slerps by
            // deltaTime * 4 each frame.
            rotatespeed = 8f * movespeed / 2f;
        }

        void MoveTo()
        {
            if (isMove)
            {
                if ((this.transform.position - targetPos).magnitude > 0.01f)
                {
                    // MoveTowards never overshoots, so the pedestrian does come within 0.01 of the
                    // target.
                    transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * moveSpeed);

                    lookrotate = targetPos - transform.position;

                    if (lookrotate != Vector3.zero)
                    {
                        rotate = Quaternion.LookRotation(lookrotate);
                        transform.rotation = Quaternion.Slerp(transform.rotation, rotate, Time.deltaTime * rotatespeed);
                    }


                    if ((this.transform.position - targetPos).magnitude <= 0.01f)
                    {
                        moveSpeed = 0;
                        isMove = false;
                        // The callback runs after isMove is cleared, so it can call MoveTo to
                        // start the next leg without that leg being cancelled.
                        moveCall?.Invoke();
                    }
                }
                else
                {
                    // Reached when MoveTo was given the current position; the callback still fires
                    // once.
                    if (isMove)
                    {
                        isMove = false;
                        moveSpeed = 0;
                        moveCall?.Invoke();
                    }
                }
            }
        }

        private void Update()
        {
            MoveTo();
        }
    }

}
