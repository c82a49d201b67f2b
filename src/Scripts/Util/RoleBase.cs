/*
 * Base for characters that move along splines: Awake makes sure there is a MsplineMove,
 * initialises it, sets the base speed and caches the Animator, and the other methods forward to
 * the mover.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace HotFix_Project
{
    public class RoleBase : MonoBehaviour
    {
        protected MsplineMove spMove;
        public float baseSpeed;
        public float currSpeed;

        public Animator animator;



        protected virtual void Awake()
        {
            spMove = gameObject.GetComponent<MsplineMove>();
            if (spMove == null)
            {
                spMove = this.gameObject.AddComponent<MsplineMove>();
            }

            spMove.Init();

            // currSpeed starts equal to baseSpeed (2) and is passed to the mover at once.
            baseSpeed = 2;
            currSpeed = baseSpeed;
            ChangeSpeed(currSpeed);

            animator = this.gameObject.GetComponent<Animator>();
        }

        public void Pause()
        {
            spMove.Pause(0f);
        }

        public void Resume()
        {
            spMove.Resume();
        }

        public void ChangeSpeed(float speed)
        {
            spMove.ChangeSpeed(speed);
        }

        public virtual void StartMove(List<GameObject> pathGo, Action call = null, bool isReverse = false, float speed = -1)
        {
            // Unity's overloaded null check is true for a destroyed component, so a call after
            // destruction does nothing.
            if (this == null || this.gameObject == null)
            {
                return;
            }

            spMove.CreateRoadPath(pathGo, call, isReverse);
        }
    }

}
