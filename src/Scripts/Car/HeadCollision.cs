/*
 * Pauses the parent car's MsplineMove while other cars' bodyTrigger colliders sit in this head
 * trigger, and resumes it once the last one leaves. StopForce drops all blockers at once. A car
 * with isIn set and isArriveWorkerOut clear is not treated as a blocker.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class HeadCollision : MonoBehaviour
    {
        MsplineMove spMove;
        //挡在前面的车
        List<MsplineMove> frontCars = new List<MsplineMove>();

        private void Awake()
        {
            if (transform.parent != null)
            {
                spMove = transform.parent.GetComponent<MsplineMove>();
            }
            if (spMove != null)
            {
                spMove.carHeadCollider = gameObject;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (spMove == null || other.transform.name != "bodyTrigger" || other.transform.parent == null)
            {
                return;
            }
            MsplineMove front = other.transform.parent.GetComponent<MsplineMove>();
            if (front == null || front == spMove || frontCars.Contains(front))
            {
                return;
            }
            if (front.isIn && !front.isArriveWorkerOut)
            {
                return;
            }
            frontCars.Add(front);
            // Pause(0) waits with no time limit, so only OnTriggerExit or StopForce restarts the
            // car.
            spMove.Pause(0f);
        }

        private void OnTriggerExit(Collider other)
        {
            if (spMove == null || other.transform.parent == null)
            {
                return;
            }
            MsplineMove front = other.transform.parent.GetComponent<MsplineMove>();
            // Remove fails for cars that were never counted, such as skipped ones, so their exit
            // cannot resume a car that another car still blocks.
            if (front == null || !frontCars.Remove(front))
            {
                return;
            }
            if (frontCars.Count == 0)
            {
                spMove.Resume();
            }
        }

        //强制放行
        public void StopForce()
        {
            if (frontCars.Count == 0)
            {
                return;
            }
            frontCars.Clear();
            if (spMove != null)
            {
                spMove.Resume();
            }
        }
    }
}
