/*
 * Moves a car along waypoints read from the children of path objects, and calls a callback once
 * when it arrives. CreateRoadPath starts a run, Pause and Resume hold it, and Update advances it
 * each frame through the static MoveAlong at speed units per second. Init clears all run state,
 * including isIn and isArriveWorkerOut, so the object can be reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class MsplineMove : MonoBehaviour
    {
        //在停车位或店内，车头不为它停下
        public bool isIn;
        //到达收银出口
        public bool isArriveWorkerOut;
        //车头触发器，由HeadCollision设置
        public GameObject carHeadCollider;

        List<Vector3> wayPoints = new List<Vector3>();
        int currIndex;
        float speed = 5f;
        bool isMove;
        bool isPause;
        float pauseTime;
        Action callAction;

        public void Init()
        {
            wayPoints.Clear();
            currIndex = 0;
            isMove = false;
            isPause = false;
            pauseTime = 0;
            callAction = null;
            isIn = false;
            isArriveWorkerOut = false;
        }

        public void ChangeSpeed(float speed)
        {
            this.speed = speed;
        }

        /// <summary>
        /// 按路径物体的子节点顺序移动
        /// </summary>
        /// <param name="pathGo">路径物体</param>
        /// <param name="call">到达终点回调</param>
        /// <param name="isReverse">反向</param>
        /// <param name="moveToPath">从当前位置移动到起点，否则直接放到起点</param>
        public void CreateRoadPath(List<GameObject> pathGo, Action call, bool isReverse = false, bool moveToPath = true)
        {
            wayPoints.Clear();
            if (pathGo != null)
            {
                for (int i = 0; i < pathGo.Count; i++)
                {
                    if (pathGo[i] == null)
                    {
                        continue;
                    }
                    Transform ts = pathGo[i].transform;
                    for (int j = 0; j < ts.childCount; j++)
                    {
                        // World positions are copied now, so moving the path objects later does
                        // not change this run.
                        wayPoints.Add(ts.GetChild(j).position);
                    }
                }
            }

            if (isReverse)
            {
                wayPoints.Reverse();
            }

            // With moveToPath, the car keeps its current position and first travels straight to
            // the first point.
            if (!moveToPath && wayPoints.Count > 0)
            {
                transform.position = wayPoints[0];
            }

            currIndex = 0;
            callAction = call;
            isPause = false;
            pauseTime = 0;
            isMove = true;
        }

        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="time">暂停时长，0为一直暂停到Resume</param>
        public void Pause(float time)
        {
            isPause = true;
            pauseTime = time;
        }

        public void Resume()
        {
            isPause = false;
            pauseTime = 0;
        }

        private void Update()
        {
            if (!isMove)
            {
                return;
            }

            if (isPause)
            {
                // A pause with no positive time waits until Resume. A timed pause counts down, and
                // once it runs out, movement continues in the same frame.
                if (pauseTime <= 0)
                {
                    return;
                }
                pauseTime -= Time.deltaTime;
                if (pauseTime > 0)
                {
                    return;
                }
                isPause = false;
                pauseTime = 0;
            }

            if (!MoveAlong(transform, wayPoints, ref currIndex, speed * Time.deltaTime))
            {
                return;
            }

            isMove = false;
            // isMove and the callback are cleared before the call, so a callback that starts a new
            // path with CreateRoadPath is not undone.
            Action call = callAction;
            callAction = null;
            call?.Invoke();
        }

        // moves ts by dis along the points from index on, facing the way it goes; true once the last point is reached
        public static bool MoveAlong(Transform ts, List<Vector3> points, ref int index, float dis)
        {
            // Uses up the step point by point. With dis 3 and points 1 and 4 units ahead on a
            // line, the first point is reached with 2 left, and the car stops 1 unit short of the
            // second, returning false. An empty list returns true at once.
            while (index < points.Count)
            {
                Vector3 target = points[index];
                Vector3 dir = target - ts.position;
                // Facing ignores height, so the car turns only around the vertical axis, while the
                // move itself still follows y.
                dir.y = 0;
                if (dir != Vector3.zero)
                {
                    ts.rotation = Quaternion.LookRotation(dir);
                }

                float len = (target - ts.position).magnitude;
                if (len > dis)
                {
                    ts.position = Vector3.MoveTowards(ts.position, target, dis);
                    return false;
                }

                ts.position = target;
                dis -= len;
                index++;
            }
            return true;
        }
    }
}
