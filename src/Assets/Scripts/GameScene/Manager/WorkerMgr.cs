/*
 * Holds a counter and three public lists, two of WorkerCtrl and one of CarCtrl. Awake sets the
 * counter to zero, creates all three lists empty, and then calls AddEvent. Other components can
 * fill and read the lists directly.
 */
namespace HotFix_Project
{
    using LitJson;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    public class WorkerMgr : MonoBehaviour
    {
        private int workerCount;
        public List<WorkerCtrl> freeWorkers;
        public List<CarCtrl> waitWorkerCars;
        public List<WorkerCtrl> totalWorkers;

        private void Awake()
        {
            workerCount = 0;
            freeWorkers = new List<WorkerCtrl>();
            waitWorkerCars = new List<CarCtrl>();
            totalWorkers = new List<WorkerCtrl>();
            AddEvent();
        }

        private void AddEvent()
        {

        }


        private void OnDestroy()
        {

        }





    }
}
