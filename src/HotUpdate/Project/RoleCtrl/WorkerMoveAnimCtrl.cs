/*
 * Moves a worker through a list of points while playing a walk or run animation. MoveTo and
 * BezierMove both go through StartPath. Update waits out any delay, then steps along the path with
 * MsplineMove.MoveAlong by speed times frame time. When MoveAlong returns true, the move stops and
 * the callback runs once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class WorkerMoveAnimCtrl : MonoBehaviour
    {
        Animator animator;
        List<Vector3> pathList = new List<Vector3>();
        int currIndex;
        float moveSpeed;
        float delayTime;
        bool isMove;
        Action moveCall;

        private void Awake()
        {
            animator = gameObject.GetComponent<Animator>();
        }

        //===直线移动到目标点===
        public void MoveTo(Vector3 pos, Action call, float speed)
        {
            StartPath(new List<Vector3>() { pos }, call, speed, 0);
        }

        //===沿贝塞尔曲线移动===
        public void BezierMove(List<Vector3> path, Action call, float speed, bool revert = false, float delay = 0)
        {
            // Copied so that reversing leaves the caller's list unchanged.
            List<Vector3> points = new List<Vector3>(path);
            if (revert)
            {
                points.Reverse();
            }
            StartPath(points, call, speed, delay);
        }

        public void StopMove()
        {
            // With moveCall cleared, a stopped move never calls back.
            isMove = false;
            moveCall = null;
            pathList.Clear();
        }

        void StartPath(List<Vector3> points, Action call, float speed, float delay)
        {
            // Replaces any move in progress, and the old callback is dropped without running.
            pathList = points;
            currIndex = 0;
            moveSpeed = speed;
            delayTime = delay;
            moveCall = call;
            isMove = true;
            // With a delay, Update starts the animation once the delay runs out.
            if (delay <= 0)
            {
                PlayMove();
            }
        }

        void PlayMove()
        {
            // Only the animation is skipped here; the move itself still goes ahead.
            if (animator == null || !gameObject.activeInHierarchy)
            {
                return;
            }
            animator.speed = 1;
            // A speed above 2 picks the run clip, so 3 runs and 2 walks.
            animator.CrossFade(moveSpeed > 2 ? "Worker01_Run" : "Worker01_Move", 0.1f);
        }

        private void Update()
        {
            if (!isMove)
            {
                return;
            }

            if (delayTime > 0)
            {
                // For example, a delay of 0.5 at 0.016 s per frame waits about 32 frames, then
                // plays the animation and moves in that same frame.
                delayTime -= Time.deltaTime;
                if (delayTime > 0)
                {
                    return;
                }
                PlayMove();
            }

            // currIndex is passed by ref so MoveAlong can advance through the points. A false
            // result means the move goes on next frame.
            if (!MsplineMove.MoveAlong(transform, pathList, ref currIndex, moveSpeed * Time.deltaTime))
            {
                return;
            }

            isMove = false;
            // The callback is copied and cleared before it is invoked, so a callback that starts a
            // new move keeps that move's own callback.
            Action call = moveCall;
            moveCall = null;
            call?.Invoke();
        }
    }
}
