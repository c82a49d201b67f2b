/*
 * A worker character that patrols back and forth when idle and, when given a car, walks to its
 * station and works through that car's queued services. Init reads the workspace name to pick the
 * station number and path objects, then starts a self-rescheduling patrol loop whose pending
 * coroutine is kept in coroutine so it can be cancelled. Repair, Wash, Paint and Performance
 * cancel that loop, walk to the station, count the matching services and hand off to DoWork.
 * DoWork consumes services from the front of the car's list one progress bar at a time, and
 * ServiceComplete dispatches the completion event stored in eventName before walking back to
 * patrol. Delayed callbacks are dropped if the game has left the MAIN state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;

using UnityEngine;
using Random = UnityEngine.Random;

namespace HotFix_Project
{
    public class WorkerCtrl : RoleBase
    {
        //===目标车辆====
        public CarCtrl targetCar;
        /// <summary>
        /// Index into workshopData.workerDatas; DoAnimation uses it to look up this worker's level
        /// and skill stages.
        /// </summary>
        public int workerIndex;
        public bool isUsed;
        /// <summary>
        /// Chooses the wash or generic work animation and which scene and car effects play or stop.
        /// </summary>
        public SERVICE_TYPE currentType;
        /// <summary>
        /// Handle of the pending delayed Patrol call, kept so StopPatrol and the service methods
        /// can cancel it before patrol restarts mid-job.
        /// </summary>
        private Coroutine coroutine;
        //====检测是否有工人正在维修===
        public bool isBusy;
        //===第几个工位===
        public GameObject workSpace;
        //===到达目的地以后的路径===
        public List<GameObject> workPath;
        //当前路径
        public List<GameObject> patrolPath;
        /// <summary>
        /// Set by DoTestWork and cleared whenever Patrol runs.
        /// </summary>
        private List<GameObject> stopPath;
        //当前车位数index
        private int placeIndex;
        private WorkerMoveAnimCtrl workerMove;
        /// <summary>
        /// Picks the patrol endpoint: true walks to child 0 of the patrol object, false to child 1;
        /// flipped on each arrival.
        /// </summary>
        private bool isPatrolBack;
        /// <summary>
        /// Count of this worker's service type found on the car on arrival; DoWork decrements it
        /// once per finished job.
        /// </summary>
        private int serviceCount;
        /// <summary>
        /// Completion event chosen by the service method and dispatched later by ServiceComplete.
        /// </summary>
        private string eventName;
        //===空间位置===
        private int spaceIndex;
        protected override void Awake()
        {
            base.Awake();
            // Cached mover used by every patrol, MoveTo and BezierMove call.
            workerMove = gameObject.GetComponent<WorkerMoveAnimCtrl>();
        }

        /// <summary>
        /// Splits the workspace name on underscores: for a name with parts wash and 2, placeIndex
        /// becomes 2, workPath is the worker_wash_2 path and patrolPath is worker_wash_patrol_2.
        /// The name needs at least two parts and a numeric last part, or int.Parse throws. Names
        /// whose first part is stop get no workPath. Ends by starting the patrol loop.
        /// </summary>
        public void Init(int index, GameObject workSpace)
        {
            workerIndex = index;
            this.workSpace = workSpace;
            string[] strs = workSpace.name.Split('_');
            placeIndex = int.Parse(strs[strs.Length - 1]);
            if(strs[0]!= "stop")
            {
                workPath = new List<GameObject> { GameMgr.Instance.FindWorkerPath(string.Format("worker_{0}", workSpace.name)) };
            }
            patrolPath = new List<GameObject> { GameMgr.Instance.FindWorkerPath(string.Format("worker_{0}_patrol_{1}", strs[0],strs[1])) };
            Patrol();
        }

        /// <summary>
        /// A speed of -1 means derive it: while busy it is baseSpeed * (1 + diamondMoveSpeed), for
        /// example 2 * 1.5 = 3, and while idle it is fixed at 1. The wrapped callback resets
        /// animator speed to 1 before calling the caller's callback and does nothing if the object
        /// has gone.
        /// </summary>
        public override void StartMove(List<GameObject> pathObj, Action call = null, bool isReverse = false, float speed = -1)
        {
            if (speed!=-1)
            {
                currSpeed = speed;
            }
            else
            {
                currSpeed = baseSpeed * (1 + GameDataMgr.Instance.diamondMoveSpeed);
                if (!isBusy)
                {
                    currSpeed = 1;
                }
            }
            ChangeSpeed(currSpeed);
            base.StartMove(pathObj, ()=> {
                if (this.gameObject==null)
                {
                    return;
                }
                this.animator.speed = 1;
                call?.Invoke();
            }, isReverse, speed);
            // Only speeds above 2 switch to the run clip; it is requested after base.StartMove, so
            // it is the last crossfade this method makes.
            if (currSpeed > 2)
            {
                animator.speed = 1;
                DoAnimation(WORKER_STATE.RUN);
            }
        }

        //===巡逻===
        public void Patrol()
        {
            // Patrol is re-entered from a delayed coroutine that can fire after this component is
            // destroyed; Unity's overloaded == makes a destroyed object compare equal to null.
            if (this == null || this.gameObject == null || patrolPath == null)
            {
                return;
            }
            // Marks the worker idle, so later StartMove calls without an explicit speed walk at
            // speed 1.
            isBusy = false;
            stopPath = null;
            Vector3 pos;
            if (isPatrolBack)
            {
                pos = patrolPath[0].transform.GetChild(0).position;
            }
            else
            {
                pos = patrolPath[0].transform.GetChild(1).position;
            }
            // Walks at speed 1; on arrival flips the endpoint, stands, and schedules the next leg
            // after a random 2 to 6 seconds. The loop runs until StopPatrol cancels the pending
            // call.
            workerMove.MoveTo(pos, () =>
            {
                isPatrolBack = !isPatrolBack;
                coroutine = DelayCall(Patrol, Random.Range(2f, 6f));
                DoAnimation(WORKER_STATE.STAND);
            }, 1);
        }

        //===停止巡逻===
        public void StopPatrol()
        {
            // Both steps are needed: stopping only the move would let a pending delayed Patrol
            // restart the loop later.
            if (coroutine != null)
            {
                ILRuntimeWrapper.Instance.IStopCoroutine(coroutine);
            }
            workerMove.StopMove();
        }

        //====移动到指定位置===
        public void MoveTo(Vector3 pos, Action call, float movespeed)
        {
            StopPatrol();
            workerMove.MoveTo(pos, call, movespeed);
        }

        /// <summary>
        /// Always uses the busy speed formula, whatever the value of isBusy.
        /// </summary>
        public void MoveTo(Vector3 tarPos, Action call)
        {
            StopPatrol();
            currSpeed = baseSpeed * (1 + GameDataMgr.Instance.diamondMoveSpeed);
            workerMove.MoveTo(tarPos, call, currSpeed);
        }

        /// <summary>
        /// Builds a curve from the current position through the path's children 0 and 1, then
        /// prepends the current position so the path starts where the worker stands.
        /// </summary>
        public void BezierMove(Transform path, Action call, bool revert = false, float delay = 0)
        {
            List<Vector3> pathList = BezierUtil.Bezier2Path(this.transform.position, path.GetChild(0).position, path.GetChild(1).position).ToList();
            pathList.Insert(0,this.transform.position);
            StopPatrol();
            currSpeed = baseSpeed * (1 + GameDataMgr.Instance.diamondMoveSpeed);
            workerMove.BezierMove(pathList, call, currSpeed, revert, delay);
        }


        //====开始做测试====
        public void DoTestWork(CarCtrl car)
        {
            string[] strs = car.currentPlace.name.Split('_');
            int index = int.Parse(strs[strs.Length - 1]);
            isBusy = true;
            Transform switchTs = GameMgr.Instance.FindWorkerPath("worker_stop_" + index).transform;
            stopPath = new List<GameObject> { GameMgr.Instance.FindWorkerPath("worker_stop_" + index) };
            BezierMove(switchTs, () =>
            {
                DoTweenCtrl.Instance.TweenRotate(this.transform, new Vector3(0, 180, 0), 0.15f, () =>
                {
                    DoAnimation(WORKER_STATE.WORK);
                    // Pooled UI items may lack the component, so it is added on first use.
                    GameObject go = GameMgr.Instance.gamePool.GetUIItem("WorkProgressUI");
                    WorkProgressUI workProgressUI = go.GetComponent<WorkProgressUI>();
                    if (workProgressUI == null)
                    {
                        workProgressUI = go.AddComponent<WorkProgressUI>();
                    }
                    ServiceData serviceData = new ServiceData();
                    serviceData.serviceType = SERVICE_TYPE.TEST;
                    workProgressUI.Init(this, this.transform, () =>
                    {
                        for (int i = 0; i < car.serviceDatas.Count; i++)
                        {
                            car.serviceDatas[i].state = SERVICE_STATE.NOMAL;
                        }
                        car.SetService();

                        Action call = () =>
                        {
                            DelayCall(() =>
                            {
                                EventMgr.Instance.DispatchEvent("TEST_COMPLETE", car);
                            }, 0.5f);
                            EventMgr.Instance.DispatchEvent("WORKER_TEST_COMPLETE", this);
                        };
                        DoAnimation(WORKER_STATE.STAND);
                        DelayCall(call, 0.5f);

                    }, serviceData);
                });
            });

        }

        /// <summary>
        /// Runs through ILRuntimeWrapper so the returned handle can later be passed to
        /// IStopCoroutine.
        /// </summary>
        private Coroutine DelayCall(Action call, float delay)
        {
            return ILRuntimeWrapper.Instance.DoCoroutine(IE_Do(call, delay));
        }

        IEnumerator IE_Do(Action call, float delay)
        {
            yield return new WaitForSeconds(delay);
            // The callback is skipped if the game left the MAIN state during the wait, so delayed
            // work never runs in another state.
            if (GameDataMgr.Instance.gameState == GameState.MAIN)
            {
                call?.Invoke();
            }
        }

        //====测试完成》回到门口====
        public void TestResult()
        {
            targetCar.SetService();
            List<GameObject> pathList = new List<GameObject>();
            string[] strs = targetCar.currentPlace.name.Split('_');
            int index = int.Parse(strs[strs.Length - 1]);
            pathList.Add(GameMgr.Instance.FindWorkerPath("worker_stop_cardoor_" + index));
            StartMove(pathList, () =>
            {
                this.gameObject.SetActive(false);
                EventMgr.Instance.DispatchEvent("TEST_COMPLETE", this.targetCar);
            });
        }

        //====开始维修===
        public void Repair(CarCtrl carCtrl)
        {

            if (coroutine != null)
            {
                ILRuntimeWrapper.Instance.IStopCoroutine(coroutine);
            } 
            isBusy = true;
            this.targetCar = carCtrl;
            eventName = "REPAIR_COMPLETE";
            Vector3 pos = patrolPath[0].transform.GetChild(0).position;
            MoveTo(pos, () =>
            {
                StartMove(workPath, () =>
                {
                    serviceCount = 0;
                    for (int i = 0; i < this.targetCar.serviceDatas.Count; i++)
                    {
                        if (this.targetCar.serviceDatas[i].serviceType == SERVICE_TYPE.REPAIR)
                        {
                            serviceCount++;
                        }
                    }
                    DoWork(this.placeIndex - 1);
                    this.transform.eulerAngles = new Vector3(0, 180, 0);
                });
            });
        }

        //====开始清洗===
        public void Wash(CarCtrl carCtrl)
        {
            if (coroutine != null)
            {
                ILRuntimeWrapper.Instance.IStopCoroutine(coroutine);
            }
            isBusy = true;
            this.targetCar = carCtrl;
            eventName = "WASH_COMPLETE";
            Vector3 pos = patrolPath[0].transform.GetChild(0).position;
            MoveTo(pos, () =>
            {
                StartMove(workPath, () =>
                {
                    serviceCount = 0;
                    for (int i = 0; i < this.targetCar.serviceDatas.Count; i++)
                    {
                        if (this.targetCar.serviceDatas[i].serviceType == SERVICE_TYPE.WASH)
                        {
                            serviceCount++;
                        }
                    }
                    DoWork(this.placeIndex - 1);
                    this.transform.eulerAngles = new Vector3(0, 90, 0);
                });
            });
        }

        //====开始喷漆===
        public void Paint(CarCtrl carCtrl)
        {
            if (coroutine != null)
            {
                ILRuntimeWrapper.Instance.IStopCoroutine(coroutine);
            }
            isBusy = true;
            this.targetCar = carCtrl;
            eventName = "PAINT_COMPLETE";
            Vector3 pos = patrolPath[0].transform.GetChild(0).position;
            workerMove.MoveTo(pos, () =>
            {
                StartMove(workPath, () =>
                {
                    serviceCount = 0;
                    for (int i = 0; i < this.targetCar.serviceDatas.Count; i++)
                    {
                        if (this.targetCar.serviceDatas[i].serviceType == SERVICE_TYPE.PAINT)
                        {
                            serviceCount++;
                        }
                    }
                    DoWork(this.placeIndex - 1);
                    this.transform.eulerAngles = new Vector3(0, 90, 0);
                }, false,-1);
            },2);
        }

        //====开始改装===
        public void Performance(CarCtrl carCtrl)
        {
            if (coroutine != null)
            {
                ILRuntimeWrapper.Instance.IStopCoroutine(coroutine);
            }
            isBusy = true;
            this.targetCar = carCtrl;
            eventName = "PERFORMANCE_COMPLETE";
            Vector3 pos = patrolPath[0].transform.GetChild(0).position;
            workerMove.MoveTo(pos, () =>
            {
                StartMove(workPath, () =>
                {
                    serviceCount = 0;
                    for (int i = 0; i < this.targetCar.serviceDatas.Count; i++)
                    {
                        if (this.targetCar.serviceDatas[i].serviceType == SERVICE_TYPE.PERFORMANCE)
                        {
                            serviceCount++;
                        }
                    }
                    DoWork(this.placeIndex - 1);
                    this.transform.eulerAngles = Vector3.zero;
                }, false,-1);
            },2);
        }


        /// <summary>
        /// Always shows progress for serviceDatas[0] and removes the head on completion, so the
        /// first serviceCount entries must be this worker's type. Example: with a count of 2, the
        /// first job finishes, the count drops to 1, the head is removed and DoWork recurses; the
        /// second job brings it to 0, effects stop and ServiceComplete runs. A count of zero
        /// returns at once with no event.
        /// </summary>
        private void DoWork(int index)
        {
            if (serviceCount <= 0)
            {
                return;
            }
            targetCar.HideServiceType();
            targetCar.isWaiting = false;
            spaceIndex = index;
            GameObject go = GameMgr.Instance.gamePool.GetUIItem("WorkProgressUI");
            // Resets the scale so a reused pooled item shows at full size.
            go.GetComponent<RectTransform>().localScale = Vector3.one;
            WorkProgressUI workProgressUI = go.GetComponent<WorkProgressUI>();
            if (workProgressUI==null)
            {
                workProgressUI = go.AddComponent<WorkProgressUI>();
            }
            Action call = () =>
            {
                // The progress callback can arrive after the worker is destroyed.
                if (this == null || this.gameObject == null)
                {
                    return;
                }
                serviceCount--;
                targetCar.serviceDatas.RemoveAt(0);
                if (serviceCount > 0)
                {
                    DoWork(index);
                }
                else
                {
                    StopSceneAnim(index);
                    StopCarAnim();
                    ServiceComplete();

                }
            };
            // Init's result decides the branch: true starts the work animations; false leaves the
            // worker standing with effects stopped and serviceCount unchanged.
            if (workProgressUI.Init(this, this.targetCar.transform, call, this.targetCar.serviceDatas[0]))
            {
                PlayWorkAnim(index);
            }
            else
            {
                DoAnimation(WORKER_STATE.STAND);
                StopSceneAnim(index);
                StopCarAnim();
            }
        }

        //===播放动画===
        public void DoAnimation(WORKER_STATE work_state)
        {
            switch (work_state)
            {
                //默认
                case WORKER_STATE.IDLE:
                    animator.CrossFade("Worker01_Idle", 0.1f);
                    break;
                //走动
                case WORKER_STATE.MOVE:
                    animator.CrossFade("Worker01_Move", 0.1f);
                    break;
                //小跑
                case WORKER_STATE.RUN:
                    animator.CrossFade("Worker01_Run", 0.1f);
                    break;
                //喷水
                case WORKER_STATE.WASH:
                    // totalStage is levelStage + skillStage - 2, so both stages at 1 give 0. For
                    // example 4 + 5 - 2 = 7 picks the full wash clip, and anything below 7 uses
                    // watering.
                    int levelStage = GameDataMgr.Instance.workerLevelUpConfigs[GameDataMgr.Instance.workshopData.workerDatas[this.workerIndex].levelIndex].Stage;
                    int skillStage = GameDataMgr.Instance.workersSkillLevelConfigs[GameDataMgr.Instance.workshopData.workerDatas[this.workerIndex].skillIndex].Stage;
                    int totalStage = levelStage + skillStage - 2;
                    if (totalStage>=7)
                    {
                        animator.CrossFade("Worker01_Wash", 0.1f);
                    }
                    else
                    {
                        animator.CrossFade("Worker01_Watering", 0.1f);
                    }
                    break;
                case WORKER_STATE.WATERING:
                    animator.CrossFade("Worker01_Watering", 0.1f);
                    break;
                //干活
                case WORKER_STATE.WORK:
                    animator.CrossFade("Worker01_Work", 0.1f);
                    break;
                //站立
                case WORKER_STATE.STAND:
                    animator.CrossFade("Worker01_Stand", 0.1f);
                    break;
            }
        }

        /// <summary> 播放场景动画 </summary>
        private void PlaySceneAnim(int index)
        {
            if (currentType == SERVICE_TYPE.WASH)
            {
                WorkSpaceMgr.Instance.washCtrl.PlayWaterAnim(index);
            }
        }
        /// <summary> 停止场景动画 </summary>
        private void StopSceneAnim(int index)
        {
            if (currentType == SERVICE_TYPE.WASH)
            {
                WorkSpaceMgr.Instance.washCtrl.StopWaterAnim(index);
            }
        }
        /// <summary> 播放工具动画 </summary>
        private void PlayCarAnim()
        {
            targetCar.PlayServiceEff(currentType);
        }

        private void StopCarAnim()
        {
            targetCar.StopServiceEff(currentType);
        }

        /// <summary>
        /// The car is told to wait for its next service and the worker goes idle. After 0.5 s, if
        /// still in MAIN, the completion event is scheduled 0.8 s later and the worker walks
        /// workPath in reverse at speed 1.5, restarting patrol 2 s after arriving.
        /// </summary>
        private void ServiceComplete()
        {
            if (this.gameObject == null)
            {
                return;
            }
            this.targetCar.WaitForService();
            DoAnimation(WORKER_STATE.STAND);
            isBusy = false;
            GameUtils.DelayCall(() =>
            {
                if (GameDataMgr.Instance.gameState != GameState.MAIN)
                {
                    return;
                }
                GameUtils.DelayCall(() =>
                {
                    if (GameDataMgr.Instance.gameState != GameState.MAIN)
                    {
                        return;
                    }
                    EventMgr.Instance.DispatchEvent(eventName, targetCar);
                }, 0.8f);
                if (this.workPath != null)
                {
                    StartMove(workPath, () =>
                    {
                        // False makes the first Patrol leg head to child 1.
                        isPatrolBack = false;
                        this.coroutine = DelayCall(Patrol, 2);
                    }, true, 1.5f);
                }
            }, 0.5f);
        }

        /// <summary> 播放复合动画 </summary>
        public void PlayWorkAnim(int index = -1)
        {
            if (currentType == SERVICE_TYPE.WASH)
            {
                DoAnimation(WORKER_STATE.WASH);
            }
            else
            {
                DoAnimation(WORKER_STATE.WORK);
            }
            PlaySceneAnim(index);
            PlayCarAnim();
        }

        /// <summary>
        /// An index of -1 reuses the station remembered by DoWork.
        /// </summary>
        public void StopWorkAnim(int index=-1)
        {
            DoAnimation(WORKER_STATE.IDLE);
            if (index != -1)
            {
                spaceIndex = index;
            }
            StopSceneAnim(spaceIndex);
            StopCarAnim();
        }

    }

}
