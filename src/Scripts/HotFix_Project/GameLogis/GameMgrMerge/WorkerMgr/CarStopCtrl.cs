/*
 * Runs the inspection parking stops. There are seven slots whose unlock progress comes from
 * workshopData.unlockCarStopIndex, served by one test worker, or two once enough slots are
 * unlocked. When a car arrives at a stop, the first idle worker takes it. Otherwise the car waits
 * in a first-in, first-out list that a worker drains whenever it finishes a test. On load, saved
 * cars are placed back into their slots. Unlocking grants an assistant, raises the index, reveals
 * the next slot and clears the scene lock markers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class CarStopCtrl : WorkSpaceBase
    {
        /// <summary>
        /// Cars that arrived while every worker was busy, served oldest first.
        /// </summary>
        private List<CarCtrl> carCtrls;
        protected override void Awake()
        {
            base.Awake();
            spaceDatas = new List<WorkSpaceData>()
            {
                new WorkSpaceData(1,false),
                new WorkSpaceData(2,false),
                new WorkSpaceData(3,false),
                new WorkSpaceData(4,false),
                new WorkSpaceData(5,false),
                new WorkSpaceData(6,false),
                new WorkSpaceData(7,false),
            };
            // Child order must match slot order: spaceGo[i] is the marker for slot i, and the loop
            // below indexes it up to seven times.
            foreach (Transform t in transform)
            {
                spaceGo.Add(t.gameObject);
            }

            // With unlockCarStopIndex 3, slots 0 to 2 are marked unlocked and every child except
            // index 3, the next slot to unlock, is hidden.
            for (int i = 0; i < spaceDatas.Count; i++)
            {
                if (i < GameDataMgr.Instance.workshopData.unlockCarStopIndex)
                {
                    spaceDatas[i].isUnlock = true;
                }
                if(i != GameDataMgr.Instance.workshopData.unlockCarStopIndex)
                {
                    spaceGo[i].SetActive(false);
                }
            }

            SetWorker(0);
            // A second worker exists once the index is above 4. DoUnlockAnim creates the same
            // worker at the moment index 4 unlocks.
            if(GameDataMgr.Instance.workshopData.unlockCarStopIndex > 4)
            {
                SetWorker(1);
            }


            sceneTs = GameMgr.Instance.sceneMgr.GetScene("Scenes/Parking_Group/Parking_InitialInspection").transform;
            SetScene();

            carCtrls = new List<CarCtrl>();
            EventMgr.Instance.AddListener(EventKeyDefine.CAR_ARRIVED_STOP, OnCarArrived);

            EventMgr.Instance.AddListener(EventKeyDefine.WORKER_TEST_COMPLETE, OnWorkerTestComplete);

            SetLastCar();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventMgr.Instance.RemoveListener(EventKeyDefine.CAR_ARRIVED_STOP, OnCarArrived);
            EventMgr.Instance.RemoveListener(EventKeyDefine.WORKER_TEST_COMPLETE, OnWorkerTestComplete);
        }

        /// <summary>
        /// Takes a pooled "Worker", places it at the first child of patrol waypoint
        /// worker_stop_patrol_(index+1), and binds it to Stop/stop_(index+1). Callers add index 0
        /// before 1, so workerCtrls[1] is the second worker.
        /// </summary>
        private void SetWorker(int index)
        {
            GameObject go = GameMgr.Instance.gamePool.GetRole("Worker");
            WorkerCtrl workerCtrl = go.AddComponent<WorkerCtrl>();
            var pos = GameMgr.Instance.FindWorkerPath("worker_stop_patrol_" + (index + 1)).transform.GetChild(0).position;
            workerCtrl.transform.position = pos;
            workerCtrl.Init(index, WorkSpaceMgr.Instance.GetWorkSpace("Stop/stop_" + (index + 1)));
            workerCtrl.currentType = SERVICE_TYPE.TEST;
            workerCtrls.Add(workerCtrl);
        }

        private void SetLastCar()
        {
            // Only saved slots that are both used and still have pending services get a car back.
            // The car is placed at the OffLinePos point for that slot, while its currentPlace is
            // set to the Stop work space.
            for (int i = 0; i < GameDataMgr.Instance.playerData.spaceParking.stop.Count; i++)
            {
                var data = GameDataMgr.Instance.playerData.spaceParking.stop[i];
                if (data.isUsed && data.serviceDatas.Count > 0)
                {
                    GameObject go = GameMgr.Instance.gamePool.GetCar(data.carName);
                    CarCtrl carCtrl = go.AddComponent<CarCtrl>();
                    carCtrl.currentPlace = WorkSpaceMgr.Instance.GetWorkSpace("Stop/stop_" + (i + 1));
                    carCtrl.transform.position = WorkSpaceMgr.Instance.GetWorkSpace("OffLinePos/stop_" + (i + 1)).transform.position;
                    carCtrl.transform.eulerAngles = Vector3.zero;
                    carCtrl.ResetService(data.serviceDatas);
                    SetUsed(i, carCtrl);
                }
            }
        }


        private void OnCarArrived(string evt, object obj)
        {
            CarCtrl carCtrl = (CarCtrl)obj;
            string[] parts = carCtrl.currentPlace.name.Split('_');
            int index = int.Parse(parts[parts.Length - 1]);
            // Idle workers are tried in list order, so worker 0 takes priority.
            for (int i = 0; i < workerCtrls.Count; i++)
            {
                if (!workerCtrls[i].isBusy)
                {
                    workerCtrls[i].DoTestWork(carCtrl);
                    return;
                }
            }
            carCtrls.Add(carCtrl);
        }

        private void OnWorkerTestComplete(string evt, object obj)
        {
            var curWorker = (WorkerCtrl)obj;
            // A finished worker takes the oldest waiting car, or goes back to patrolling when none
            // are waiting.
            if (carCtrls.Count > 0)
            {
                CarCtrl carCtrl = carCtrls[0];
                carCtrls.RemoveAt(0);
                curWorker.DoTestWork(carCtrl);
            }
            else
            {
                curWorker.Patrol();
            }
        }

        public override void OnUnlock()
        {
            base.OnUnlock();
            // The assistant is chosen by the index before it is raised. For example, at index 2
            // assistant "23" is granted and the index then becomes 3.
            if (GameDataMgr.Instance.workshopData.unlockCarStopIndex == 2)
            {
                GameDataMgr.Instance.AddAssistant("23", 1);
            }
            else if (GameDataMgr.Instance.workshopData.unlockCarStopIndex == 3)
            {
                GameDataMgr.Instance.AddAssistant("48", 1);
            }
            else if (GameDataMgr.Instance.workshopData.unlockCarStopIndex == 4)//两个检车位
            {
                GameDataMgr.Instance.AddAssistant("49", 1);
            }
            else if (GameDataMgr.Instance.workshopData.unlockCarStopIndex == 5)
            {
                GameDataMgr.Instance.AddAssistant("61", 1);
            }
            else if(GameDataMgr.Instance.workshopData.unlockCarStopIndex == 6)//四个检查位
            {
                GameDataMgr.Instance.AddAssistant("91", 1);
            }

            //操作增加吧
            GameDataMgr.Instance.workshopData.unlockCarStopIndex++;
        }

        protected override void DoUnlockAnim()
        {
            base.DoUnlockAnim();
            // The index minus one is the slot just unlocked, which relies on OnUnlock having
            // already raised the index.
            int index = GameDataMgr.Instance.workshopData.unlockCarStopIndex - 1;
            spaceGo[index].SetActive(false);
            spaceDatas[index].isUnlock = true;
            EventMgr.Instance.DispatchEvent(EventKeyDefine.NEW_CARSTOP, index);//一个检车位不用动
            
            PlayUnlockAnim(index);
            // Unlocking slot 4 adds the second worker and hands it the oldest waiting car straight
            // away, since no completion event would otherwise reach it.
            if(index == 4)//创建另一个机器人
            {
                SetWorker(1);
                var curWorker = workerCtrls[1];
                if (carCtrls.Count > 0)
                {
                    CarCtrl carCtrl = carCtrls[0];
                    carCtrls.RemoveAt(0);
                    curWorker.DoTestWork(carCtrl);
                }
            }
            SetScene();
            // With seven markers, once the index reaches 7 there is no next slot to show.
            if (GameDataMgr.Instance.workshopData.unlockCarStopIndex > spaceGo.Count - 1)
            {
                return;
            }
            spaceGo[GameDataMgr.Instance.workshopData.unlockCarStopIndex].SetActive(true);
          
        }
        /// <summary>
        /// Hides the Lock object of Parking01 up to the scene entry at index + 1. For example,
        /// index 3 clears Parking01 through Parking04. Lock objects are only ever hidden here,
        /// never shown again.
        /// </summary>
        private void SetScene()
        {
            for (int i = 0; i < spaceDatas.Count; i++)
            {
                if (i <= GameDataMgr.Instance.workshopData.unlockCarStopIndex)
                {
                    sceneTs.Find("Parking0" + (i + 1) + "/Lock").gameObject.SetActive(false);
                }
            }
        }
    }
}
