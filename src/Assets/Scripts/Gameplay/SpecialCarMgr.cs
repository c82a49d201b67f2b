/*
 * Queues actions and runs at most one per second from Update, oldest first; AddCarAction appends
 * each new action to the end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class SpecialCarMgr : MonoBehaviour
    {
        List<System.Action> specialCarList;

        private float updateTime;

        private void Awake()
        {
            specialCarList = new List<System.Action>();
            updateTime = 1f;
        }

        private void Update()
        {
            updateTime -= Time.deltaTime;

            if (updateTime <= 0f)
            {
                // The timer resets even when the queue is empty, so a newly added action can wait
                // up to one second.
                updateTime = 1f;
                if (specialCarList.Count > 0)
                {
                    specialCarList[0]?.Invoke();
                    specialCarList.RemoveAt(0);
                }
            }
        }

        public void AddCarAction(System.Action action)
        {
            specialCarList.Add(action);
        }
    }
}
