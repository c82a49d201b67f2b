/*
 * Moves one customer car through the workshop and keeps its service requests and damage visuals in
 * step. Cars travel by spline from the entry to a parking stop, through the repair, paint,
 * performance and wash bays, then to checkout and the exit. Each move claims and frees bay slots
 * on the WorkSpaceMgr controllers and announces the car through EventMgr. Awake wires triggers and
 * animators and, when the guide flag is set, rolls the service requests. Start then shows matching
 * damage effects, which RemoveCarEffect removes one at a time. The name of currentPlace,
 * "kind_number", supplies both the slot to free and the name of the next path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class CarCtrl: MonoBehaviour
    {
        /// <summary>
        /// The spline mover on the same GameObject. Awake creates it if the prefab lacks one, and
        /// all path following, speed changes, pausing and arrival callbacks go through it.
        /// </summary>
        private MsplineMove spMove;
        public WorkerCtrl worker;
        /// <summary>
        /// Set by ReadyLeave and counted down in Update. StartMove clears it, so starting any new
        /// trip cancels a pending departure. StopServiceAnim also reads it to choose the stain's
        /// end state.
        /// </summary>
        private bool isReadyLeave;
        /// <summary>
        /// The destination of the most recent StartMove, assigned when the trip starts rather than
        /// on arrival. Its name is split on '_': the first part is the bay kind and the last part
        /// is a 1-based slot number. For example, "repair_2" means kind "repair" and slot index 1.
        /// </summary>
        public GameObject currentPlace;
        /// <summary>
        /// The car's requested services. Awake creates the list and SetServiceType fills it;
        /// ResetService later replaces its contents, and SetCarEffect and SetService read it.
        /// </summary>
        public List <ServiceData> serviceDatas;
        /// <summary>
        /// Starts true in Awake. MoveToWorkerOut reads it to choose between the PERFECT and
        /// UNREPAIR expressions.
        /// </summary>
        public bool isPerfect;
        public ServiceTypeUI serviceTypeUI;
        public Transform effectTs;
        /// <summary>
        /// Particle objects spawned for each service type, kept in spawn order so that
        /// RemoveCarEffect recovers the oldest one first and RemoveAllEffect can recover all of
        /// them.
        /// </summary>
        private Dictionary <SERVICE_TYPE, List <GameObject>> effects;
        private int arrivedCount;
        /// <summary>
        /// The base travel speed, set to 5 in Awake and scaled by the diamond speed bonus in
        /// StartMove.
        /// </summary>
        private float speed;
        /// <summary>
        /// The fixed set of damage animators available to each service type. PAINT and PERFORMANCE
        /// have empty lists, so those services can only show particle effects.
        /// </summary>
        private Dictionary <SERVICE_TYPE, List <Animator>> serviceAnim;
        private Animator carShaking;
        private Animator carStain;
        private Animator carBonnet;
        private Animator carMirror01;
        private Animator carMirror02;
        /// <summary>
        /// The damage animators currently playing, by type. SetCarEffect uses it to avoid picking
        /// the same animator twice, and RemoveCarEffect stops them oldest first.
        /// </summary>
        private Dictionary <SERVICE_TYPE, List <Animator>> currAnim;
        /// <summary>
        /// True from WaitForService until the next StartMove, meaning the car is parked in a bay
        /// waiting to be served.
        /// </summary>
        public bool isWaiting = false;

        /// <summary>
        /// Replaces the car's service list and dispatches an event chosen from the place it is at
        /// and the work still open there. Precondition: the incoming list is not empty (entry 0 is
        /// read) and currentPlace is set. The event itself is sent 0.1 s later.
        /// </summary>
        public void ResetService(List <ServiceData> serviceDatas)
        {
            this.serviceDatas.Clear();
            // Only the first entry's state is checked. An UNCHECK first entry means the whole list
            // is copied as is; otherwise only entries still in the NOMAL state are kept.
            if(serviceDatas[0].state == SERVICE_STATE.UNCHECK)
            {
                for(int i = 0; i < serviceDatas.Count; i++) this.serviceDatas.Add(serviceDatas[i]);
            }else
            {
                for(int i = 0; i < serviceDatas.Count; i++)
                {
                    if(serviceDatas[i].state == SERVICE_STATE.NOMAL) this.serviceDatas.Add(serviceDatas[i]);
                }
                // The service icon UI is fetched from the UI pool. The existing ServiceTypeUI
                // component is reused, or one is added if the item has none.
                var typeUI = GameMgr.Instance.gamePool.GetUIItem("ServiceTypeUI",true);
                serviceTypeUI = typeUI.GetComponent <ServiceTypeUI>();
                if(serviceTypeUI == null) serviceTypeUI = typeUI.AddComponent <ServiceTypeUI>();
                // Init receives the incoming parameter list, including entries that are no longer
                // NOMAL, not the filtered field.
                serviceTypeUI.Init(transform, serviceDatas);
            }
            // Stays empty if the place kind is none of the five handled below.
            var eventName = "";
            var placeName = currentPlace.name;
            var sp = placeName.Split('_');
            switch(sp[0])
            {
            // At a parking stop, an unchecked list means the car has just arrived. Anything else
            // means its inspection is done.
            case "stop":
                if(serviceDatas[0].state == SERVICE_STATE.UNCHECK) eventName = "CAR_ARRIVED_STOP";
                else eventName = "TEST_COMPLETE";
                break;
            // Each bay case sends its "_COMPLETE" event when no entry of that bay's service type
            // is still NOMAL in the incoming list, and resends its arrival event otherwise. For
            // example, at "wash_1" with a WASH entry still NOMAL, CAR_ARRIVED_WASH is sent. Once
            // that entry has left NOMAL, WASH_COMPLETE is sent. The paint, wash and performance
            // cases below follow the same scan.
            case "repair":
                var isCheckIn = true;
                for(int i = 0; i < serviceDatas.Count; i++)
                {
                    if(serviceDatas[i].serviceType == SERVICE_TYPE.REPAIR && serviceDatas[i].state == SERVICE_STATE.NOMAL)
                    {
                        isCheckIn = false;
                        break;
                    }
                }
                if(isCheckIn) eventName = "REPAIR_COMPLETE";
                else eventName = "CAR_ARRIVED_REPAIR";
                break;
            case "paint":
                var isPaintIn = true;
                for(int i = 0; i < serviceDatas.Count; i++)
                {
                    if(serviceDatas[i].serviceType == SERVICE_TYPE.PAINT && serviceDatas[i].state == SERVICE_STATE.NOMAL)
                    {
                        isPaintIn = false;
                        break;
                    }
                }
                if(isPaintIn) eventName = "PAINT_COMPLETE";
                else eventName = "CAR_ARRIVED_PAINT";
                break;
            case "wash":
                var isWashIn = true;
                for(int i = 0; i < serviceDatas.Count; i++)
                {
                    if(serviceDatas[i].serviceType == SERVICE_TYPE.WASH && serviceDatas[i].state == SERVICE_STATE.NOMAL)
                    {
                        isWashIn = false;
                        break;
                    }
                }
                if(isWashIn) eventName = "WASH_COMPLETE";
                else eventName = "CAR_ARRIVED_WASH";
                break;
            case "performance":
                var isPerformanceIn = true;
                for(int i = 0; i < serviceDatas.Count; i++)
                {
                    if(serviceDatas[i].serviceType == SERVICE_TYPE.PERFORMANCE && serviceDatas[i].state == SERVICE_STATE.NOMAL)
                    {
                        isPerformanceIn = false;
                        break;
                    }
                }
                if(isPerformanceIn) eventName = "PERFORMANCE_COMPLETE";
                else eventName = "CAR_ARRIVED_PERFORMANCE";
                break;
            }
            // The dispatch runs 0.1 s later and is dropped if the game state has left MAIN by
            // then. Listeners receive this car as the payload.
            GameUtils.DelayCall(() =>
            {
                if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                EventMgr.Instance.DispatchEvent(eventName, this);
            }, 0.1f);
        }

        /// <summary>
        /// Builds everything the other methods rely on. serviceDatas must exist before
        /// SetServiceType fills it below. The animators and the effects and currAnim dictionaries
        /// must exist before Start calls SetCarEffect.
        /// </summary>
        private void Awake()
        {
            // The mover's Init runs whether it was found or newly added.
            spMove = gameObject.GetComponent <MsplineMove>();
            if(spMove == null) spMove = gameObject.AddComponent <MsplineMove>();
            spMove.Init();
            // HeadCollision is added only when the head trigger lacks it, so the child never
            // carries two.
            var headGo = transform.Find("headTrigger").gameObject;
            if(headGo != null && headGo.GetComponent <HeadCollision>() == null)
            {
                headGo.AddComponent <HeadCollision>();
            }

            // The body trigger's BodyCollision is taken from the child or added to it.
            var bodyGo = transform.Find("bodyTrigger").gameObject;
            BodyCollision bodyCollision = null;
            if(bodyGo != null) bodyCollision = bodyGo.GetComponent <BodyCollision>();
            if(bodyGo != null && bodyGo.GetComponent <BodyCollision>() == null)
            {
                bodyCollision = bodyGo.AddComponent <BodyCollision>();
            }
            // Routes the body trigger's enter and exit callbacks to TriggerEnter and TriggerExit
            // on this car.
            if(bodyCollision != null)
            {
                bodyCollision.Init(this.TriggerEnter, this.TriggerExit);
            }
            isReadyLeave = false;
            // Must be created before SetServiceType runs at the end of Awake, since that method
            // clears and fills it.
            serviceDatas = new List <ServiceData>();
            effectTs = transform.Find("Effect");
            effects = new Dictionary <SERVICE_TYPE, List <GameObject> >();

            // Each damage animator is forced to its "Empty" state, so the car starts with no
            // damage showing until SetCarEffect plays one.
            carShaking = transform.Find("CAR/Car").GetComponent <Animator>();
            carShaking.Play("Empty");

            carStain = transform.Find("CAR/Car/Car_Stain").GetComponent <Animator>();
            carStain.Play("Empty");
            carBonnet = transform.Find("CAR/Car/Car_Bonnet").GetComponent <Animator>();
            carBonnet.Play("Empty");

            carMirror01 = transform.Find("CAR/Car/Car_Mirror01").GetComponent <Animator>();
            carMirror01.Play("Empty");
            carMirror02 = transform.Find("CAR/Car/Car_Mirror02").GetComponent <Animator>();
            carMirror02.Play("Empty");
            // List order matters: when the guide flag is off, SetCarEffect takes WASH entry 0,
            // which is carStain.
            serviceAnim = new Dictionary <SERVICE_TYPE, List <Animator> >()
            {
                {
                    SERVICE_TYPE.WASH, new List <Animator>()
                    {
                        carStain
                    }
                },
                {
                    SERVICE_TYPE.REPAIR, new List <Animator>()
                    {
                        carShaking,
                        carBonnet,
                        carMirror01,
                        carMirror02
                    }
                },
                {
                    SERVICE_TYPE.PAINT, new List <Animator>()
                    {
                    }
                },
                {
                    SERVICE_TYPE.PERFORMANCE, new List <Animator>()
                    {
                    }
                }
            };
            // Starts with an empty list for each of the four types, so indexing currAnim by any of
            // these keys never misses.
            currAnim = new Dictionary <SERVICE_TYPE, List <Animator> >()
            {
                {
                    SERVICE_TYPE.WASH, new List <Animator>()
                    {
                    }
                },
                {
                    SERVICE_TYPE.REPAIR, new List <Animator>()
                    {
                    }
                },
                {
                    SERVICE_TYPE.PAINT, new List <Animator>()
                    {
                    }
                },
                {
                    SERVICE_TYPE.PERFORMANCE, new List <Animator>()
                    {
                    }
                }
            };
            isPerfect = true;
            // Service requests are rolled only once the guide flag isStart is true. Otherwise
            // serviceDatas stays empty and SetCarEffect shows a fixed stain and smoke instead.
            if(GameDataMgr.Instance.playerData.guideData.isStart)
            {
                SetServiceType();
            }
            
            // The base speed that StartMove multiplies by (1 + diamondMoveSpeed).
            speed = 5;
        }

        /// <summary>
        /// Runs after Awake, so the requests rolled there already decide which damage is shown.
        /// </summary>
        private void Start()
        {
            SetCarEffect();
        }

        /// <summary>
        /// Starts the first trip: the shared "start" path, then "stop_in_N", where N is the last
        /// '_' part of the stop's name. It also marks stop slot N-1 as used by this car.
        /// </summary>
        public void Init(GameObject stopGo)
        {
            List <GameObject> paths = new List <GameObject>();
            paths.Add(GameMgr.Instance.FindCarPath("start"));
            // For example, "stop_3" gives N = 3: the paths are "start" and "stop_in_3", and
            // carStopCtrl slot 2 is claimed.
            var newIndex = stopGo.name.Split('_');
            var index = int.Parse(newIndex[newIndex.Length - 1]);
            paths.Add(GameMgr.Instance.FindCarPath("stop_in_" + index));
            WorkSpaceMgr.Instance.carStopCtrl.SetUsed(index - 1, this);
            MoveToStop(paths, stopGo);
        }

        /// <summary>
        /// Drives to a parking stop. On arrival the car resets its rotation to zero, announces
        /// CAR_ARRIVED_STOP with itself, sets the mover's isIn flag, and dispatches ADD_REST_MONEY
        /// with no payload.
        /// </summary>
        public void MoveToStop(List <GameObject> pathGo, GameObject placeGo)
        {
            PathData pathData = new PathData()
            {
                pathGo = pathGo,
                placeGo = placeGo,
                callAction = () =>
                {
                    transform.eulerAngles = Vector3.zero;
                    EventMgr.Instance.DispatchEvent("CAR_ARRIVED_STOP", this);
                    spMove.isIn = true;
                    EventMgr.Instance.DispatchEvent("ADD_REST_MONEY", null);
                }
            };
            StartMove(pathData);
        }

        public void SetWorker(WorkerCtrl worker)
        {
            this.worker = worker;
        }

        /// <summary>
        /// Every trip in this class starts here. It cancels any pending departure, applies the
        /// scaled speed, records the destination, hands the path list and arrival callback to the
        /// mover, clears the waiting flag and hides the service icons.
        /// </summary>
        public void StartMove(PathData pathData)
        {
            if(isReadyLeave) isReadyLeave = false;
            // Example: diamondMoveSpeed 0.2 gives 5 × 1.2 = 6.
            float carSpeed = speed * (1 + GameDataMgr.Instance.diamondMoveSpeed);
            spMove.ChangeSpeed(carSpeed);
            // Assigned before the car moves, so each Move* method reads currentPlace for its
            // origin before calling StartMove.
            currentPlace = pathData.placeGo;
            // The two false flags are passed through to CreateRoadPath unchanged.
            spMove.CreateRoadPath(pathData.pathGo, pathData.callAction, false, false);
            isWaiting = false;
            if(serviceTypeUI != null) serviceTypeUI.HideType();
        }

        public void Pause()
        {
            spMove.Pause(0f);
        }

        public void Resume()
        {
            spMove.Resume();
        }
        /// <summary>
        /// Seconds remaining before Leave runs. It is only counted down while isReadyLeave is set.
        /// </summary>
        float readyLeaveTime;

        /// <summary>
        /// Counts down the departure delay once per frame. Leave clears isReadyLeave, so the car
        /// departs once per ReadyLeave call.
        /// </summary>
        private void Update()
        {
            if(isReadyLeave)
            {
                readyLeaveTime -= Time.deltaTime;
                if(readyLeaveTime <= 0)
                {
                    Leave();
                }
            }
        }

        /// <summary>
        /// Schedules a departure after a random 7 to 20 seconds. Calling it again restarts the
        /// countdown with a new delay.
        /// </summary>
        public void ReadyLeave()
        {
            readyLeaveTime = UnityEngine.Random.Range(7f, 20f);
            isReadyLeave = true;
        }

        /// <summary>
        /// Drives the car along the "end" path and returns it to the pool on arrival. CAR_LEAVE and
        /// the LEAVE expression happen immediately, not at the end of the path.
        /// </summary>
        private void Leave()
        {
            isReadyLeave = false;
            var paths = new PathData();
            // Leave sets no placeGo, so StartMove sets currentPlace from the PathData's own value.
            paths.pathGo.Add(GameMgr.Instance.FindCarPath("end"));
            paths.callAction = () =>
            {
                GameMgr.Instance.gamePool.RecoveryCar(gameObject);
            };
            StartMove(paths);
            // Sent right after the trip starts, with this car as the payload.
            EventMgr.Instance.DispatchEvent("CAR_LEAVE", this);
            var expression = GameMgr.Instance.gamePool.GetUIItem("CarExpression", true);
            CarExpression carExpression = expression.GetComponent <CarExpression>();
            if(carExpression == null) carExpression = expression.AddComponent <CarExpression>();
            carExpression.ShowCarExpression(gameObject, ExpressionType.LEAVE);
        }

        /// <summary>
        /// Attaches a pooled ServiceTypeUI built from the current serviceDatas field, reusing or
        /// adding the component.
        /// </summary>
        public void SetService()
        {
            var typeUI = GameMgr.Instance.gamePool.GetUIItem("ServiceTypeUI", true);
            serviceTypeUI = typeUI.GetComponent <ServiceTypeUI>();
            if(serviceTypeUI == null) serviceTypeUI = typeUI.AddComponent <ServiceTypeUI>();
            serviceTypeUI.Init(transform, serviceDatas);
        }

        /// <summary>
        /// Called from every bay's arrival callback. It marks the car as waiting and shows its
        /// service icons if a UI is attached.
        /// </summary>
        public void WaitForService()
        {
            isWaiting = true;
            if(serviceTypeUI != null) serviceTypeUI.ShowServiceType();
        }

        public void HideServiceType()
        {
            if(serviceTypeUI != null)
            {
                serviceTypeUI.HideType();
            }
        }

        /// <summary>
        /// Forwards a service outcome to the icon UI. Nothing happens when no UI is attached.
        /// </summary>
        public void ServiceResult(bool isDone)
        {
            if(serviceTypeUI != null)
            {
                serviceTypeUI.ServiceResult(isDone);
            }
        }

        /// <summary>
        /// Moves from a parking stop to repair slot index. Unlike the other bay moves, it frees the
        /// stop slot and fires NEW_CARSTOP immediately rather than after a delay. Example: from
        /// "stop_2" with index 0, stop slot 1 is freed, the path is "stop_repair_2_1", the place is
        /// "Repair/repair_1" and repairCtrl slot 0 is claimed.
        /// </summary>
        public void MoveToRepair(int index)
        {
            // The origin is always read as a stop here, so the path name assumes the car came from
            // a parking place.
            var nowPlaceNames = currentPlace.name.Split('_');
            var nowIndex = int.Parse(nowPlaceNames[nowPlaceNames.Length - 1]) - 1;
            WorkSpaceMgr.Instance.carStopCtrl.SetNotUsed(nowIndex);
            EventMgr.Instance.DispatchEvent("NEW_CARSTOP", nowIndex);
            WorkSpaceMgr.Instance.repairCtrl.SetUsed(index, this);
            // One path segment: "stop_repair_<stop number>_<bay number>". Both numbers are
            // 1-based.
            PathData pathData = new PathData()
            {
                pathGo = new List <GameObject>()
                {
                    GameMgr.Instance.FindCarPath("stop_repair_" + nowPlaceNames[nowPlaceNames.Length - 1] + "_" + (index + 1))
                },
                placeGo = WorkSpaceMgr.Instance.GetWorkSpace("Repair/repair_" + (index + 1)),
                callAction = () =>
                {
                    // The car faces zero yaw in a repair bay, announces CAR_ARRIVED_REPAIR, then
                    // shows its icons and waits.
                    transform.eulerAngles = Vector3.zero;
                    EventMgr.Instance.DispatchEvent("CAR_ARRIVED_REPAIR", this);
                    WaitForService();
                }
            };
            StartMove(pathData);
            // Adds 1 to mission counters "23" and "40"; the final true argument is passed through.
            GameDataMgr.Instance.AddMission("23", 1, true);
            GameDataMgr.Instance.AddMission("40", 1, true);
        }

        /// <summary>
        /// Moves to paint slot index from a stop or a repair bay. The path is named "&lt;origin
        /// kind&gt;_paint_&lt;origin number&gt;_&lt;bay number&gt;". The new slot is claimed right
        /// after the trip starts, while the old one is released 0.1 s later. The release is skipped
        /// if the game has left the MAIN state.
        /// </summary>
        public void MoveToPaint(int index)
        {
            var currentNames = currentPlace.name.Split('_');
            var nowIndex = int.Parse(currentNames[currentNames.Length - 1]) - 1;
            var path = new PathData();
            // Only "stop" and "repair" origins add a path segment here.
            switch(currentNames[0])
            {
            case "stop":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("stop_paint_" + currentNames[currentNames.Length - 1] + "_" + (index + 1)));
                // nowIndex is the origin's 0-based slot, captured before StartMove replaces
                // currentPlace.
                GameUtils.DelayCall(() =>
                {
                    if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                    WorkSpaceMgr.Instance.carStopCtrl.SetNotUsed(nowIndex);
                    EventMgr.Instance.DispatchEvent("NEW_CARSTOP", nowIndex);
                }, 0.1f);
                break;
            case "repair":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("repair_paint_" + currentNames[currentNames.Length - 1] + "_" + (index + 1)));
                GameUtils.DelayCall(() =>
                {
                    if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                    WorkSpaceMgr.Instance.repairCtrl.SetNotUsed(nowIndex);
                    EventMgr.Instance.DispatchEvent("NEW_REPAIR", nowIndex);
                }, 0.1f);
                break;
            }
            // The destination place name uses the 1-based bay number.
            path.placeGo = WorkSpaceMgr.Instance.GetWorkSpace("Paint/paint_" + (index + 1));
            path.callAction = () =>
            {
                // Paint bays face the car at -90 degrees yaw before the arrival event and
                // WaitForService.
                transform.eulerAngles = new Vector3(0, -90, 0);
                EventMgr.Instance.DispatchEvent("CAR_ARRIVED_PAINT", this);
                WaitForService();
            };
            StartMove(path);
            WorkSpaceMgr.Instance.paintCtrl.SetUsed(index, this);
            GameDataMgr.Instance.AddMission("37", 1, true);
        }

        /// <summary>
        /// Moves to performance slot index from a stop, a repair bay or a paint bay, following the
        /// same pattern as MoveToPaint. Example: from "paint_2" with index 2, the path is
        /// "paint_performance_2_3", paintCtrl slot 1 is freed after 0.1 s, and performanceCtrl slot
        /// 2 is claimed for "Performance/performance_3".
        /// </summary>
        public void MoveToPerformance(int index)
        {
            var currentNames = currentPlace.name.Split('_');
            var nowIndex = int.Parse(currentNames[currentNames.Length - 1]) - 1;
            var path = new PathData();
            switch(currentNames[0])
            {
            case "stop":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("stop_performance_" + currentNames[currentNames.Length - 1] + "_" + (index + 1)));
                GameUtils.DelayCall(() =>
                {
                    if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                    WorkSpaceMgr.Instance.carStopCtrl.SetNotUsed(nowIndex);
                    EventMgr.Instance.DispatchEvent("NEW_CARSTOP", nowIndex);
                }, 0.1f);
                break;
            case "repair":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("repair_performance_" + currentNames[currentNames.Length - 1] + "_" + (index + 1)));
                GameUtils.DelayCall(() =>
                {
                    if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                    WorkSpaceMgr.Instance.repairCtrl.SetNotUsed(nowIndex);
                    EventMgr.Instance.DispatchEvent("NEW_REPAIR", nowIndex);
                }, 0.1f);
                break;
            case "paint":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("paint_performance_" + currentNames[currentNames.Length - 1] + "_" + (index + 1)));
                GameUtils.DelayCall(() =>
                {
                    if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                    WorkSpaceMgr.Instance.paintCtrl.SetNotUsed(nowIndex);
                    EventMgr.Instance.DispatchEvent("NEW_PAINT", nowIndex);
                }, 0.1f);
                break;
            }
            path.placeGo = WorkSpaceMgr.Instance.GetWorkSpace("Performance/performance_" + (index + 1));
            path.callAction = () =>
            {
                // Performance bays face the car at 180 degrees yaw.
                transform.eulerAngles = new Vector3(0, 180, 0);
                EventMgr.Instance.DispatchEvent("CAR_ARRIVED_PERFORMANCE", this);
                WaitForService();
            };
            StartMove(path);
            // Adds 1 to mission counter "38".
            WorkSpaceMgr.Instance.performanceCtrl.SetUsed(index, this);
            GameDataMgr.Instance.AddMission("38", 1, true);
        }

        /// <summary>
        /// Moves to wash slot index from any earlier place: stop, repair, paint or performance.
        /// Together the Move* methods only build paths forward through the order stop, repair,
        /// paint, performance, wash. On arrival the car faces -90 yaw, announces CAR_ARRIVED_WASH
        /// and waits.
        /// </summary>
        public void MoveToWash(int index)
        {
            var currentNames = currentPlace.name.Split('_');
            var nowIndex = int.Parse(currentNames[currentNames.Length - 1]) - 1;
            var path = new PathData();
            // Each case frees its origin kind's slot after 0.1 s and dispatches the matching NEW_*
            // event with the freed 0-based index.
            switch(currentNames[0])
            {
            case "stop":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("stop_wash_" + currentNames[currentNames.Length - 1] + "_" + (index + 1)));
                GameUtils.DelayCall(() =>
                {
                    if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                    WorkSpaceMgr.Instance.carStopCtrl.SetNotUsed(nowIndex);
                    EventMgr.Instance.DispatchEvent("NEW_CARSTOP", nowIndex);
                }, 0.1f);
                break;
            case "repair":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("repair_wash_" + currentNames[currentNames.Length - 1] + "_" + (index + 1)));
                GameUtils.DelayCall(() =>
                {
                    if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                    WorkSpaceMgr.Instance.repairCtrl.SetNotUsed(nowIndex);
                    EventMgr.Instance.DispatchEvent("NEW_REPAIR", nowIndex);
                }, 0.1f);
                break;
            case "paint":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("paint_wash_" + currentNames[currentNames.Length - 1] + "_" + (index + 1)));
                GameUtils.DelayCall(() =>
                {
                    if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                    WorkSpaceMgr.Instance.paintCtrl.SetNotUsed(nowIndex);
                    EventMgr.Instance.DispatchEvent("NEW_PAINT", nowIndex);
                }, 0.1f);
                break;
            case "performance":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("performance_wash_" + currentNames[currentNames.Length - 1] + "_" + (index + 1)));
                GameUtils.DelayCall(() =>
                {
                    if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                    WorkSpaceMgr.Instance.performanceCtrl.SetNotUsed(nowIndex);
                    EventMgr.Instance.DispatchEvent("NEW_PERFORMANCE", nowIndex);
                }, 0.1f);
                break;
            }
            path.placeGo = WorkSpaceMgr.Instance.GetWorkSpace("Wash/wash_" + (index + 1));
            path.callAction = () =>
            {
                transform.eulerAngles = new Vector3(0, -90, 0);
                EventMgr.Instance.DispatchEvent("CAR_ARRIVED_WASH", this);
                WaitForService();
            };
            StartMove(path);
            // Claimed immediately, while the origin slot is released by the delayed call.
            WorkSpaceMgr.Instance.washCtrl.SetUsed(index, this);
            GameDataMgr.Instance.AddMission("24", 1, true);
            GameDataMgr.Instance.AddMission("41", 1, true);
        }

        /// <summary>
        /// Sends a serviced car from a bay toward checkout. The route is
        /// "&lt;kind&gt;_checkout_&lt;n&gt;", then the shared "checkout_worker". The bay slot is
        /// freed and NEW_&lt;kind&gt; fired immediately. On arrival the mover's isArriveWorkerOut
        /// flag is set and CAR_MOVE_OUT is sent with this car.
        /// </summary>
        public void MoveToWorkerOut()
        {
            var currentNames = currentPlace.name.Split('_');
            var currentIndex = int.Parse(currentNames[currentNames.Length - 1]) - 1;
            PathData path = new PathData();
            // A "stop" origin matches no case, so no path segments or slot release happen for it.
            switch(currentNames[0])
            {
            case "repair":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("repair_checkout_" + (currentIndex + 1)));
                path.pathGo.Add(GameMgr.Instance.FindCarPath("checkout_worker"));
                WorkSpaceMgr.Instance.repairCtrl.SetNotUsed(currentIndex);
                EventMgr.Instance.DispatchEvent("NEW_REPAIR", currentIndex);
                break;
            case "wash":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("wash_checkout_" + (currentIndex + 1)));
                path.pathGo.Add(GameMgr.Instance.FindCarPath("checkout_worker"));
                WorkSpaceMgr.Instance.washCtrl.SetNotUsed(currentIndex);
                EventMgr.Instance.DispatchEvent("NEW_WASH", currentIndex);
                break;
            case "paint":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("paint_checkout_" + (currentIndex + 1)));
                path.pathGo.Add(GameMgr.Instance.FindCarPath("checkout_worker"));
                WorkSpaceMgr.Instance.paintCtrl.SetNotUsed(currentIndex);
                EventMgr.Instance.DispatchEvent("NEW_PAINT", currentIndex);
                break;
            case "performance":
                path.pathGo.Add(GameMgr.Instance.FindCarPath("performance_checkout_" + (currentIndex + 1)));
                path.pathGo.Add(GameMgr.Instance.FindCarPath("checkout_worker"));
                WorkSpaceMgr.Instance.performanceCtrl.SetNotUsed(currentIndex);
                EventMgr.Instance.DispatchEvent("NEW_PERFORMANCE", currentIndex);
                break;
            }
            // No placeGo is assigned for this trip.
            path.callAction = () =>
            {
                spMove.isArriveWorkerOut = true;
                EventMgr.Instance.DispatchEvent("CAR_MOVE_OUT", this);
            };
            StartMove(path);
            // 0.2 s after departure, the car shows a PERFECT expression if isPerfect is still
            // true, else UNREPAIR. The delayed call is skipped if the game has left MAIN.
            GameUtils.DelayCall(() =>
            {
                if(GameDataMgr.Instance.gameState != GameState.MAIN) return;
                var expression = GameMgr.Instance.gamePool.GetUIItem("CarExpression", true);
                // A CarExpression component is added to the pooled item on every call, without
                // first looking for an existing one.
                CarExpression carExpression = expression.AddComponent <CarExpression>();
                carExpression.ShowCarExpression(gameObject, isPerfect ? ExpressionType.PERFECT : ExpressionType.UNREPAIR);
            }, 0.2f);
        }

        public void Arrived()
        {
            arrivedCount ++;
        }

        /// <summary>
        /// Drives into checkout lane index; the path and place names use index+1. The lane's
        /// checkoutDatas entry is marked used as soon as the trip starts. MOVE_TO_CHECKOUT is
        /// dispatched with no payload.
        /// </summary>
        public void MoveToCheckout(int index)
        {
            PathData pathData = new PathData();
            // Example: index 1 uses path "next_checkout_2" and place "Checkout/checkout_2".
            pathData.pathGo.Add(GameMgr.Instance.FindCarPath("next_checkout_" + (index + 1)));
            pathData.placeGo = WorkSpaceMgr.Instance.GetWorkSpace("Checkout/checkout_" + (index + 1));
            // On arrival the car turns to -180 yaw and immediately starts a second trip along
            // "checkout_end_<n>" and "end". That trip returns the car to the pool, and
            // NewCheckout(index) is then told about the lane.
            pathData.callAction = () =>
            {
                transform.eulerAngles = new Vector3(0, -180, 0);
                PathData pathdata = new PathData();
                pathdata.pathGo.Add(GameMgr.Instance.FindCarPath("checkout_end_" + (index + 1)));
                pathdata.pathGo.Add(GameMgr.Instance.FindCarPath("end"));
                pathdata.callAction = () =>
                {
                    GameMgr.Instance.gamePool.RecoveryCar(gameObject);
                };
                StartMove(pathdata);
                WorkSpaceMgr.Instance.checkoutCtrl.NewCheckout(index);
            };
            StartMove(pathData);
            // Indexes checkoutDatas directly, so index must be a valid lane.
            WorkSpaceMgr.Instance.checkoutCtrl.checkoutDatas[index].isUsed = true;
            EventMgr.Instance.DispatchEvent("MOVE_TO_CHECKOUT", null);
        }

        /// <summary>
        /// Shows the car's damage, either as a pooled particle effect or a damage animator. Effects
        /// are recorded in effects and animators in currAnim, so RemoveCarEffect and
        /// RemoveAllEffect can undo them later.
        /// </summary>
        public void SetCarEffect()
        {
            // With the guide flag off, the stain animator and a back smoke are always shown. The
            // smoke is filed under REPAIR, while the stain is recorded under WASH.
            if(!GameDataMgr.Instance.playerData.guideData.isStart)
            {
                var anim = serviceAnim[(SERVICE_TYPE.WASH)][0];
                currAnim[SERVICE_TYPE.WASH].Add(anim);
                PlayServiceAnim(anim);
                var smoke = GameMgr.Instance.gamePool.GetEffect("Smoke02");
                smoke.transform.SetParent(effectTs.Find("Back_Smoke"), false);
                smoke.transform.localPosition = Vector3.zero;
                smoke.transform.localRotation = Quaternion.Euler(Vector3.zero);
                var express = smoke.GetComponent <ParticleSystem>().emission;
                express.enabled = true;
                AddEffectsDictionary(SERVICE_TYPE.REPAIR, smoke);
            }else
            {
                // One visual is chosen for each service entry. Several entries of the same type
                // can stack different animators or effects.
                for(int i = 0; i < serviceDatas.Count; i++)
                {
                    var random = 0;
                    var effectpath = GameDataMgr.Instance.effectNames[serviceDatas[i].serviceType];
                    // random picks the kind of visual: 0 for particle, 1 for animator. With both
                    // kinds available, Range(0, 2) gives each a 50% chance; otherwise the only
                    // available kind is used. With neither, random stays 0 and the effect check
                    // below fails, so nothing is shown.
                    if(serviceAnim[serviceDatas[i].serviceType].Count > 0 && effectpath.Count > 0)
                    {
                        random = UnityEngine.Random.Range(0, 2);
                    }else if(effectpath.Count > 0)
                    {
                        random = 0;
                    }else if(serviceAnim[serviceDatas[i].serviceType].Count > 0)
                    {
                        random = 1;
                    }
                    // effectpath lists the effect names GameDataMgr holds for this service type,
                    // and one is drawn at random.
                    if(random == 0)
                    {
                        if(effectpath.Count > 0)
                        {
                            var index = UnityEngine.Random.Range(0, effectpath.Count);
                            var path = effectpath[index];
                            var parent = transform;
                            // Each known effect name has an anchor under the Effect child. Any
                            // other name is parented to the car root.
                            switch(path)
                            {
                            case "Smoke01":
                                parent = effectTs.Find("Front_Smoke");
                                break;
                            case "Smoke02":
                                parent = effectTs.Find("Back_Smoke");
                                break;
                            case "OilStains":
                                parent = effectTs.Find("Oil_Point");
                                break;
                            case "Spark":
                                parent = effectTs.Find("Sparks");
                                break;
                            }
                            var effect = GameMgr.Instance.gamePool.GetEffect(path);
                            // SetParent with false keeps the effect's local values, which are then
                            // zeroed so it sits exactly on its anchor.
                            effect.transform.SetParent(parent, false);
                            effect.transform.localPosition = Vector3.zero;
                            effect.transform.localRotation = Quaternion.Euler(Vector3.zero);
                            var particle = effect.GetComponent <ParticleSystem>();
                            if(particle != null)
                            {
                                var express = particle.emission;
                                express.enabled = true;
                            }
                            // The root's own ParticleSystem is enabled just above, because
                            // SetChildrenParticle only visits descendants.
                            SetChildrenParticle(effect, true);
                            AddEffectsDictionary(serviceDatas[i].serviceType, effect);
                        }
                    }else if(serviceAnim[serviceDatas[i].serviceType].Count > 0 && currAnim[serviceDatas[i].serviceType].Count < serviceAnim[serviceDatas[i].serviceType].Count)
                    {
                        // An animator is picked only while some animator of this type is still
                        // free. The retry loop below therefore ends. For example, with carBonnet
                        // already playing for REPAIR, draws repeat until one of the other three
                        // REPAIR animators comes up.
                        var index = UnityEngine.Random.Range(0, serviceAnim[serviceDatas[i].serviceType].Count);
                        var anim2 = serviceAnim[serviceDatas[i].serviceType][index];
                        // If every animator of the type is already playing, this entry shows
                        // nothing.
                        while(currAnim[serviceDatas[i].serviceType].Contains(anim2))
                        {
                            index = UnityEngine.Random.Range(0, serviceAnim[serviceDatas[i].serviceType].Count);
                            anim2 = serviceAnim[serviceDatas[i].serviceType][index];
                        }
                        currAnim[serviceDatas[i].serviceType].Add(anim2);
                        PlayServiceAnim(anim2);
                    }
                }
            }
        }

        /// <summary>
        /// Removes one visual for the given service type per call, animators before particles.
        /// Example: REPAIR with carBonnet playing and a Smoke01 effect: the first call stops the
        /// bonnet, and the second disables and recycles the smoke.
        /// </summary>
        public void RemoveCarEffect(SERVICE_TYPE _TYPE)
        {
            // Stops the oldest playing animator and returns, leaving any particle effects of this
            // type for later calls.
            if(currAnim.ContainsKey(_TYPE) && currAnim[_TYPE].Count > 0)
            {
                StopServiceAnim(currAnim[_TYPE][0], false);
                currAnim[_TYPE].RemoveAt(0);
                return;
            }
            // Only reached when no animator of this type is playing. The oldest effect is removed
            // from the list before its emission is turned off on the root and all descendants and
            // it is returned to the pool.
            if(effects.ContainsKey(_TYPE) && effects[_TYPE].Count > 0)
            {
                var eff = effects[_TYPE][0];
                effects[_TYPE].RemoveAt(0);
                if(eff.GetComponent <ParticleSystem>() != null)
                {
                    var express = eff.GetComponent <ParticleSystem>().emission;
                    express.enabled = false;
                }
                SetChildrenParticle(eff, false);
                GameMgr.Instance.gamePool.RecoveryEffect(eff);
                
            }
        }

        /// <summary>
        /// Clears every visual on the car: it disables and recycles all recorded effects, stops
        /// every playing animator, and returns the service icon UI to the pool. It returns at once
        /// if the pool or its GameObject no longer exists.
        /// </summary>
        public void RemoveAllEffect()
        {
            if(GameMgr.Instance.gamePool == null) return;
            if(GameMgr.Instance.gamePool.gameObject == null) return;
            // The effects and currAnim lists are walked but not emptied here.
            foreach(var items in effects.Values)
            {
                foreach(var item in items)
                {
                    if(item.gameObject != null)
                    {
                        if(item.GetComponent <ParticleSystem>() != null)
                        {
                            var express = item.GetComponent <ParticleSystem>().emission;
                            express.enabled = false;
                        }
                        SetChildrenParticle(item, false);
                        GameMgr.Instance.gamePool.RecoveryEffect(item);
                    }
                }
            }
            // Passes true for isRecovery. The stain ends on "Empty" or "Stain_Over" depending on
            // isReadyLeave.
            foreach(var items in currAnim.Values)
            {
                foreach(var item in items)
                {
                    StopServiceAnim(item, true);
                }
            }

            // The icon UI object goes back to the pool, while the serviceTypeUI field still holds
            // its component.
            if(serviceTypeUI != null)
            {
                GameMgr.Instance.gamePool.RecoveryServiceTypeUI(serviceTypeUI.gameObject);
            }
        }

        /// <summary>
        /// Walks every descendant of root depth first, not root itself, and sets emission on each
        /// ParticleSystem it finds to b.
        /// </summary>
        private void SetChildrenParticle(GameObject root, bool b, string path = "")
        {
            foreach(Transform obj in root.transform)
            {
                var par = obj.GetComponent <ParticleSystem>();
                if(par != null)
                {
                    var express = par.emission;
                    express.enabled = b;
                }

                // Recurses into each child's children. path grows by one "name/" segment per
                // level.
                SetChildrenParticle(obj.gameObject, b, path + obj.gameObject.name + "/");
            }
        }

        /// <summary>
        /// Matches the animator by reference against the five cached ones and plays that part's
        /// damage state. Any other animator is ignored.
        /// </summary>
        private void PlayServiceAnim(Animator anim)
        {
            if(anim == carStain)
            {
                carStain.Play("Stain");
            }else if(anim == carBonnet)
            {
                carBonnet.Play("Bonnet_Damage");
            }else if(anim == carMirror01)
            {
                carMirror01.Play("Mirror_Damage");
            }else if(anim == carMirror02)
            {
                carMirror02.Play("Mirror_Damage");
            }else if(anim == carShaking)
            {
                carShaking.Play("Car_Damage");
            }
        }

        /// <summary>
        /// Returns a damaged part to its idle state. The stain plays "Stain_Over" while the car is
        /// not about to leave, and jumps straight to "Empty" once it is.
        /// </summary>
        private void StopServiceAnim(Animator anim, bool isRecovery = false)
        {
            if(anim == carStain)
            {
                carStain.Play(isReadyLeave ? "Empty" : "Stain_Over");
            }else if(anim == carBonnet)
            {
                carBonnet.Play("Empty");
            }else if(anim == carMirror01)
            {
                carMirror01.Play("Empty");
            }else if(anim == carMirror02)
            {
                carMirror02.Play("Empty");
            }else if(anim == carShaking)
            {
                carShaking.Play("Empty");
            }
        }

        /// <summary>
        /// Appends to the per-type list, creating the list for the first effect of a type. The
        /// order is kept so that RemoveCarEffect recovers the oldest effect first.
        /// </summary>
        private void AddEffectsDictionary(SERVICE_TYPE _TYPE, GameObject go)
        {
            if(effects.ContainsKey(_TYPE))
            {
                effects[_TYPE].Add(go);
            } else
            {
                effects.Add(_TYPE, new List <GameObject>()
                {
                    go
                });
            }
        }

        /// <summary>
        /// Turns on the in-service particles for REPAIR or WASH; other types do nothing. An
        /// existing child of Effect is reused. Otherwise one is taken from the pool, parented there
        /// and recorded in effects, so the removal methods also recycle it.
        /// </summary>
        public void PlayServiceEff(SERVICE_TYPE TYPE)
        {
            switch(TYPE)
            {
            case (SERVICE_TYPE.REPAIR):
                // Reuse on a later call relies on the pooled object being named exactly "Repair",
                // since the same name is searched again below to reach its ParticleSystem.
                var repf = effectTs.Find("Repair");
                if(repf == null)
                {
                    repf = GameMgr.Instance.gamePool.GetEffect("Repair").transform;
                    repf.SetParent(effectTs, false);
                    AddEffectsDictionary((SERVICE_TYPE.REPAIR), repf.gameObject);
                }
                repf.localPosition = Vector3.zero;
                repf.localRotation = Quaternion.Euler(Vector3.zero);
                // Emission is switched on the root ParticleSystem of the "Repair" object.
                var repExp = effectTs.Find("Repair").GetComponent <ParticleSystem>().emission;
                repExp.enabled = true;
                break;
            case (SERVICE_TYPE.WASH):
                // Wash uses the "Bubbles" object but switches emission on its child
                // "Bubbles/Bubble".
                var bubf = effectTs.Find("Bubbles");
                if(bubf == null)
                {
                    bubf = GameMgr.Instance.gamePool.GetEffect("Bubbles").transform;
                    bubf.SetParent(effectTs, false);
                    AddEffectsDictionary(SERVICE_TYPE.WASH, bubf.gameObject);
                }
                bubf.localPosition = Vector3.zero;
                bubf.localRotation = Quaternion.Euler(Vector3.zero);
                var bubExp = effectTs.Find("Bubbles/Bubble").GetComponent <ParticleSystem>().emission;
                bubExp.enabled = true;
                break;
            }
        }

        /// <summary>
        /// Turns the REPAIR or WASH service particles off without recycling them, so PlayServiceEff
        /// can turn them on again. The this == null check uses Unity's overloaded equality, so a
        /// delayed call on a destroyed car returns early.
        /// </summary>
        public void StopServiceEff(SERVICE_TYPE TYPE)
        {
            // For REPAIR and WASH, emission is only touched when the effect object exists under
            // Effect.
            if(this == null || gameObject == null) return;
            switch(TYPE)
            {
            case (SERVICE_TYPE.REPAIR):
                var repf = effectTs.Find("Repair");
                if(repf != null)
                {
                    var repExp = effectTs.Find("Repair").GetComponent <ParticleSystem>().emission;
                    repExp.enabled = false;
                }
                break;
            case (SERVICE_TYPE.WASH):
                if(effectTs.Find("Bubbles") != null)
                {
                    var bubExp = effectTs.Find("Bubbles/Bubble").GetComponent <ParticleSystem>().emission;
                    bubExp.enabled = false;
                }
                break;
            }
        }

        /// <summary>
        /// Called by the body trigger. An "Out"-tagged collider stops the head collision's force,
        /// when the mover has a head collider, and adds 1 to missions "2", "5" and "14".
        /// Separately, the collider's name maps to a number sent with LIFTINGLERVERTIGGER_IN.
        /// </summary>
        public void TriggerEnter(Collider other)
        {
            if(other.CompareTag("Out"))
            {
                if(spMove != null && spMove.carHeadCollider != null)
                {
                    spMove.carHeadCollider.GetComponent <HeadCollision>().StopForce();
                }
                GameDataMgr.Instance.AddMission("2", 1, true);
                GameDataMgr.Instance.AddMission("5", 1, true);
                GameDataMgr.Instance.AddMission("14", 1, true);
            }
            // The names "liftinglever_checkout_1" to "_6" map to 1 to 6, and "liftinglever_in"
            // maps to 7. Any other name sends nothing.
            var go = other.transform;
            if(go.name == "liftinglever_checkout_1")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_IN", 1);
            }
            else if(go.name == "liftinglever_checkout_2")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_IN", 2);
            }
            else if(go.name == "liftinglever_checkout_3")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_IN", 3);
            }
            else if(go.name == "liftinglever_checkout_4")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_IN", 4);
            }
            else if(go.name == "liftinglever_checkout_5")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_IN", 5);
            }
            else if(go.name == "liftinglever_checkout_6")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_IN", 6);
            }else if(go.name == "liftinglever_in")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_IN", 7);
            }
        }

        /// <summary>
        /// Mirrors TriggerEnter's name-to-number mapping (checkout levers 1 to 6, entry lever 7)
        /// for LIFTINGLERVERTIGGER_OUT. It does no tag check.
        /// </summary>
        public void TriggerExit(Collider other)
        {
            var go = other.transform;
            if(go.name == "liftinglever_checkout_1")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_OUT", 1);
            }
            else if(go.name == "liftinglever_checkout_2")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_OUT", 2);
            }
            else if(go.name == "liftinglever_checkout_3")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_OUT", 3);
            }
            else if(go.name == "liftinglever_checkout_4")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_OUT", 4);
            }
            else if(go.name == "liftinglever_checkout_5")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_OUT", 5);
            }
            else if(go.name == "liftinglever_checkout_6")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_OUT", 6);
            }else if(go.name == "liftinglever_in")
            {
                EventMgr.Instance.DispatchEvent("LIFTINGLERVERTIGGER_OUT", 7);
            }
        }

        /// <summary>
        /// Rolls a random set of service requests into serviceDatas, recursing until at least one
        /// regular item is picked.
        /// </summary>
        private void ServiceTypeResult()
        {
            // The request count is 1 when rate < 0.1, 2 when rate < 0.2, and 3 otherwise: 10%, 10%
            // and 80%.
            float rate = UnityEngine.Random.Range(0, 1f);
            int num = 0;
            if(rate < 0.1f)
            {
                num = 1;
            }else if(rate < 0.2f)
            {
                num = 2;
            }else
            {
                num = 3;
            }

            var serviceTypes = new List <SERVICE_TYPE>();

            // Type bands are REPAIR [0, 0.4), WASH [0.4, 0.6), PAINT [0.6, 0.8), then PERFORMANCE.
            // A locked band falls through to the next test. For example, rate 0.3 with
            // unlockCarStopIndex 0 and wash unlocked gives WASH.
            for(int i = 0; i < num; i++)
            {
                rate = UnityEngine.Random.Range(0, 1f);
                // REPAIR is gated on unlockCarStopIndex. The other types are gated on their own
                // unlock index.
                if(rate < 0.4f && GameDataMgr.Instance.workshopData.unlockCarStopIndex > 0)
                {
                    serviceTypes.Add(SERVICE_TYPE.REPAIR);
                }else if(rate < 0.6f && GameDataMgr.Instance.workshopData.unlockCarWashIndex > 0)
                {
                    serviceTypes.Add(SERVICE_TYPE.WASH);
                }else if(rate < 0.8f && GameDataMgr.Instance.workshopData.unlockCarPaintIndex > 0)
                {
                    serviceTypes.Add(SERVICE_TYPE.PAINT);
                }else if(GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex > 0)
                {
                    serviceTypes.Add(SERVICE_TYPE.PERFORMANCE);
                }
            }
            // If every roll landed on locked types, the whole roll is repeated.
            if(serviceTypes.Count == 0)
            {
                ServiceTypeResult();
                return;
            }

            // Sorts by the enum's order so requests of one type sit together.
            serviceTypes.Sort();
            var servicesData = new List <ServiceData>();
            var repairIndexs = new List <int>();
            var washIndexs = new List <int>();
            var paintIndexs = new List <int>();
            var performanceIndexs = new List <int>();
            var repairBosses = new List <int>();
            var washBosses = new List <int>();
            var paintBosses = new List <int>();
            var performanceBosses = new List <int>();
            int countNum = 0;
            // Each request has a 90% chance of a regular item: an unlocked item not yet used in
            // this roll. The other 10% gives a "boss" item just past the highest unlocked one. A
            // request whose item stays -1 is dropped. WASH, PAINT and PERFORMANCE below repeat the
            // REPAIR logic with their own lists and configs.
            for(int i = 0; i < serviceTypes.Count; i++)
            {
                var data = new ServiceData();
                rate = UnityEngine.Random.Range(0, 1f);
                var itemIndex = -1;

                switch(serviceTypes[i])
                {
                case SERVICE_TYPE.REPAIR:
                    if(rate < 0.9f)
                    {
                        // The retry loop ends as long as the unlock list holds distinct indexes,
                        // because fewer have been used than exist.
                        if(repairIndexs.Count < GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Count)
                        {
                            itemIndex = GameDataMgr.Instance.workshopData.repairItemUnlockIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Count)];
                            while(repairIndexs.Contains(itemIndex))
                            {
                                itemIndex = GameDataMgr.Instance.workshopData.repairItemUnlockIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Count)];
                            }
                            countNum ++;
                            repairIndexs.Add(itemIndex);
                        }
                    }else
                    {
                        // maxIndex is the highest unlocked repair item, or -1 when none is
                        // unlocked.
                        var maxIndex = -1;
                        for(int j = 0; j < GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Count; j++)
                        {
                            if(GameDataMgr.Instance.workshopData.repairItemUnlockIndex[j] > maxIndex) maxIndex = GameDataMgr.Instance.workshopData.repairItemUnlockIndex[j];
                        }
                        // Boss items need a config after maxIndex. At Count - 2 the pick is
                        // maxIndex itself, at most once per roll. Lower, a random one of the next
                        // two indexes is picked, at most twice with no repeat. Example: 6 configs
                        // and max 2 gives 3 or 4; max 4 gives 4; max 5 gives nothing.
                        if(maxIndex > -1 && maxIndex < GameDataMgr.Instance.repairConfigs.Count - 1)
                        {
                            if(maxIndex == GameDataMgr.Instance.repairConfigs.Count - 2 && repairBosses.Count < 1)
                            {
                                itemIndex = maxIndex;
                                repairBosses.Add(itemIndex);
                            }else if(maxIndex < GameDataMgr.Instance.repairConfigs.Count - 2 && repairBosses.Count < 2)
                            {
                                itemIndex = UnityEngine.Random.Range(maxIndex + 1, maxIndex + 3);
                                while(repairBosses.Contains(itemIndex))
                                {
                                    itemIndex = UnityEngine.Random.Range(maxIndex + 1, maxIndex + 3);
                                }
                                repairBosses.Add(itemIndex);
                            }
                        }
                    }
                    data.typeItemIndex = itemIndex;
                    data.serviceType = SERVICE_TYPE.REPAIR;
                    break;
                case SERVICE_TYPE.WASH:
                    if(rate < 0.9f)
                    {
                        if(washIndexs.Count < GameDataMgr.Instance.workshopData.washItemUnlockIndex.Count)
                        {
                            itemIndex = GameDataMgr.Instance.workshopData.washItemUnlockIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.workshopData.washItemUnlockIndex.Count)];
                            while(washIndexs.Contains(itemIndex))
                            {
                                itemIndex = GameDataMgr.Instance.workshopData.washItemUnlockIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.workshopData.washItemUnlockIndex.Count)];
                            }
                            countNum ++;
                            washIndexs.Add(itemIndex);
                        }
                    }else
                    {
                        var maxIndex = -1;
                        for(int j = 0; j < GameDataMgr.Instance.workshopData.washItemUnlockIndex.Count; j++)
                        {
                            if(GameDataMgr.Instance.workshopData.washItemUnlockIndex[j] > maxIndex) maxIndex = GameDataMgr.Instance.workshopData.washItemUnlockIndex[j];
                        }
                        if(maxIndex > -1 && maxIndex < GameDataMgr.Instance.washConfigs.Count - 1)
                        {
                            if(maxIndex == GameDataMgr.Instance.washConfigs.Count - 2 && washBosses.Count < 1)
                            {
                                itemIndex = maxIndex;
                                washBosses.Add(itemIndex);
                            }else if(maxIndex < GameDataMgr.Instance.washConfigs.Count - 2 && washBosses.Count < 2)
                            {
                                itemIndex = UnityEngine.Random.Range(maxIndex + 1, maxIndex + 3);
                                while(washBosses.Contains(itemIndex))
                                {
                                    itemIndex = UnityEngine.Random.Range(maxIndex + 1, maxIndex + 3);
                                }
                                washBosses.Add(itemIndex);
                            }
                        }
                    }
                    data.typeItemIndex = itemIndex;
                    data.serviceType = SERVICE_TYPE.WASH;
                    break;
                case SERVICE_TYPE.PAINT:
                    if(rate < 0.9f)
                    {
                        if(paintIndexs.Count < GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Count)
                        {
                            itemIndex = GameDataMgr.Instance.workshopData.paintItemUnlockIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Count)];
                            while(paintIndexs.Contains(itemIndex))
                            {
                                itemIndex = GameDataMgr.Instance.workshopData.paintItemUnlockIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Count)];
                            }
                            countNum ++;
                            paintIndexs.Add(itemIndex);
                        }
                    }else
                    {
                        var maxIndex = -1;
                        for(int j = 0; j < GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Count; j++)
                        {
                            if(GameDataMgr.Instance.workshopData.paintItemUnlockIndex[j] > maxIndex) maxIndex = GameDataMgr.Instance.workshopData.paintItemUnlockIndex[j];
                        }
                        if(maxIndex > -1 && maxIndex < GameDataMgr.Instance.paintConfigs.Count - 1)
                        {
                            if(maxIndex == GameDataMgr.Instance.paintConfigs.Count - 2 && paintBosses.Count < 1)
                            {
                                itemIndex = maxIndex;
                                paintBosses.Add(itemIndex);
                            }else if(maxIndex < GameDataMgr.Instance.paintConfigs.Count - 2 && paintBosses.Count < 2)
                            {
                                itemIndex = UnityEngine.Random.Range(maxIndex + 1, maxIndex + 3);
                                while(paintBosses.Contains(itemIndex))
                                {
                                    itemIndex = UnityEngine.Random.Range(maxIndex + 1, maxIndex + 3);
                                }
                                paintBosses.Add(itemIndex);
                            }
                        }
                    }
                    data.typeItemIndex = itemIndex;
                    data.serviceType = SERVICE_TYPE.PAINT;
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    if(rate < 0.9f)
                    {
                        if(performanceIndexs.Count < GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Count)
                        {
                            itemIndex = GameDataMgr.Instance.workshopData.performanceItemUnlockIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Count)];
                            while(performanceIndexs.Contains(itemIndex))
                            {
                                itemIndex = GameDataMgr.Instance.workshopData.performanceItemUnlockIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Count)];
                            }
                            countNum ++;
                            performanceIndexs.Add(itemIndex);
                        }
                    }else
                    {
                        var maxIndex = -1;
                        for(int j = 0; j < GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Count; j++)
                        {
                            if(GameDataMgr.Instance.workshopData.performanceItemUnlockIndex[j] > maxIndex) maxIndex = GameDataMgr.Instance.workshopData.performanceItemUnlockIndex[j];
                        }
                        if(maxIndex > -1 && maxIndex < GameDataMgr.Instance.performanceConfigs.Count - 1)
                        {
                            if(maxIndex == GameDataMgr.Instance.performanceConfigs.Count - 2 && performanceBosses.Count < 1)
                            {
                                itemIndex = maxIndex;
                                performanceBosses.Add(itemIndex);
                            }else if(maxIndex < GameDataMgr.Instance.performanceConfigs.Count - 2 && performanceBosses.Count < 2)
                            {
                                itemIndex = UnityEngine.Random.Range(maxIndex + 1, maxIndex + 3);
                                while(performanceBosses.Contains(itemIndex))
                                {
                                    itemIndex = UnityEngine.Random.Range(maxIndex + 1, maxIndex + 3);
                                }
                                performanceBosses.Add(itemIndex);
                            }
                        }
                    }
                    data.typeItemIndex = itemIndex;
                    data.serviceType = SERVICE_TYPE.PERFORMANCE;
                    break;
                }
                // Entries left at -1 are dropped rather than stored.
                if(itemIndex != -1)
                {
                    data.state = SERVICE_STATE.UNCHECK;
                    servicesData.Add(data);
                }
            }

            // Boss picks do not increment countNum, so a roll of only boss items is repeated.
            if(servicesData.Count == 0 || countNum == 0)
            {
                ServiceTypeResult();
                return;
            }

            // The field is replaced by the new list rather than refilled.
            serviceDatas = servicesData;
            // Builds a numbered text of the picked configs' Name values for REPAIR, WASH and PAINT
            // entries.
            var debugStr = "本次检测出来的服务：";
            for(int i = 0; i < servicesData.Count; i++)
            {
                switch(servicesData[i].serviceType)
                {
                case SERVICE_TYPE.REPAIR:
                    debugStr += "  " + (i + 1) + "--" + GameDataMgr.Instance.repairConfigs[servicesData[i].typeItemIndex].Name;
                    break;
                case SERVICE_TYPE.WASH:
                    debugStr += "  " + (i + 1) + "--" + GameDataMgr.Instance.washConfigs[servicesData[i].typeItemIndex].Name;
                    break;
                case SERVICE_TYPE.PAINT:
                    debugStr += "  " + (i + 1) + "--" + GameDataMgr.Instance.paintConfigs[servicesData[i].typeItemIndex].Name;
                    break;
                }
            }
        }

        /// <summary>
        /// Fills serviceDatas with three requests. The first is always REPAIR; the second and third
        /// get types from weighted rolls. An item is picked with CanIndex when every config of the
        /// type is unlocked, otherwise with CanOrNotIndex, which can go past the unlocked items.
        /// Per-type lists stop an item repeating. The result is sorted by type.
        /// </summary>
        private void SetServiceType()
        {
            serviceDatas.Clear();
            var repairIndexs = new List <IndexMoney>();
            var washIndexs = new List <IndexMoney>();
            var paintIndexs = new List <IndexMoney>();
            var performanceIndexs = new List <IndexMoney>();
            IndexMoney indexM;
            indexM = new IndexMoney();
            // Each unlocked item's index is paired with its config's GetMoeny value, so the
            // pickers can sort by price.
            for(int i = 0; i < GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Count; i++)
            {
                indexM.index = GameDataMgr.Instance.workshopData.repairItemUnlockIndex[i];
                indexM.money = GameDataMgr.Instance.repairConfigs[GameDataMgr.Instance.workshopData.repairItemUnlockIndex[i]].GetMoeny;
                repairIndexs.Add(indexM);
            }
            for(int i = 0; i < GameDataMgr.Instance.workshopData.washItemUnlockIndex.Count; i++)
            {
                indexM.index = GameDataMgr.Instance.workshopData.washItemUnlockIndex[i];
                indexM.money = GameDataMgr.Instance.washConfigs[GameDataMgr.Instance.workshopData.washItemUnlockIndex[i]].GetMoeny;
                washIndexs.Add(indexM);
            }
            for(int i = 0; i < GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Count; i++)
            {
                indexM.index = GameDataMgr.Instance.workshopData.paintItemUnlockIndex[i];
                indexM.money = GameDataMgr.Instance.paintConfigs[GameDataMgr.Instance.workshopData.paintItemUnlockIndex[i]].GetMoeny;
                paintIndexs.Add(indexM);
            }
            for(int i = 0; i < GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Count; i++)
            {
                indexM.index = GameDataMgr.Instance.workshopData.performanceItemUnlockIndex[i];
                indexM.money = GameDataMgr.Instance.performanceConfigs[GameDataMgr.Instance.workshopData.performanceItemUnlockIndex[i]].GetMoeny;
                performanceIndexs.Add(indexM);
            }
            // The first request is always REPAIR chosen from unlocked items. This needs at least
            // one unlocked repair item.
            ServiceData service = new ServiceData();
            service.serviceType = SERVICE_TYPE.REPAIR;
            service.typeItemIndex = CanIndex(repairIndexs);
            service.state = SERVICE_STATE.UNCHECK;
            serviceDatas.Add(service);
            // Seeds the repair no-repeat list with the first item, so later REPAIR requests pick a
            // different one.
            List <int> repairNoRepeatIndex = new List <int>()
            {
                service.typeItemIndex
            };
            List <int> washNoRepeatIndex = new List <int>();
            List <int> paintNoRepeatIndex = new List <int>();
            List <int> performanceNoRepeatIndex = new List <int>();
            float repairRate;
            float washRate;
            float paintRate;
            float performanceRate;
            // Type weights for the second request depend on which of paint and performance are
            // unlocked. Each set sums to 1. Example: paint unlocked, performance locked, rate 0.5
            // lies between 0.31 and 0.705, so the type is WASH.
            if(GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 0 && GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex == 0)
            {
                repairRate = 0.46f;
                washRate = 0.54f;
                paintRate = 0;
                performanceRate = 0;
            }else if(GameDataMgr.Instance.workshopData.unlockCarPaintIndex > 0 && GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex == 0)
            {
                repairRate = 0.31f;
                washRate = 0.395f;
                paintRate = 0.295f;
                performanceRate = 0;
            }else if(GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex > 0 && GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 0)
            {
                repairRate = 0.31f;
                washRate = 0.395f;
                paintRate = 0;
                performanceRate = 0.295f;
            }else
            {
                repairRate = 0.2f;
                washRate = 0.28f;
                paintRate = 0.26f;
                performanceRate = 0.26f;
            }

            var serviceS = new ServiceData();
            float rate = UnityEngine.Random.Range(0f, 1f);
            // Cumulative bands. A locked type gets weight 0 and is skipped by its > 0 test.
            if(rate < repairRate)
            {
                serviceS.serviceType = SERVICE_TYPE.REPAIR;
            }else if(rate < repairRate + washRate)
            {
                serviceS.serviceType = SERVICE_TYPE.WASH;
            }else if(paintRate > 0 && rate < repairRate + washRate + paintRate)
            {
                serviceS.serviceType = SERVICE_TYPE.PAINT;
            }else if(performanceRate > 0 && rate < repairRate + washRate + paintRate + performanceRate)
            {
                serviceS.serviceType = SERVICE_TYPE.PERFORMANCE;
            }
            // Each case rerolls until the item is not in that type's no-repeat list, then records
            // it.
            switch(serviceS.serviceType)
            {
            case SERVICE_TYPE.REPAIR:
                // When all configs are unlocked, CanIndex picks only unlocked items. Otherwise
                // CanOrNotIndex has a 20% chance to reach beyond them.
                if(repairIndexs.Count == GameDataMgr.Instance.repairConfigs.Count)
                {
                    serviceS.typeItemIndex = CanIndex(repairIndexs);
                    while(repairNoRepeatIndex.Contains(serviceS.typeItemIndex))
                    {
                        serviceS.typeItemIndex = CanIndex(repairIndexs);
                    }
                }else
                {
                    serviceS.typeItemIndex = CanOrNotIndex(repairIndexs, SERVICE_TYPE.REPAIR);
                    while(repairNoRepeatIndex.Contains(serviceS.typeItemIndex))
                    {
                        serviceS.typeItemIndex = CanOrNotIndex(repairIndexs, SERVICE_TYPE.REPAIR);
                    }
                }

                repairNoRepeatIndex.Add(serviceS.typeItemIndex);

                break;
            case SERVICE_TYPE.WASH:
                if(washIndexs.Count == GameDataMgr.Instance.washConfigs.Count)
                {
                    serviceS.typeItemIndex = CanIndex(washIndexs);
                    while(washNoRepeatIndex.Contains(serviceS.typeItemIndex))
                    {
                        serviceS.typeItemIndex = CanIndex(washIndexs);
                    }
                }else
                {
                    serviceS.typeItemIndex = CanOrNotIndex(washIndexs, SERVICE_TYPE.WASH);
                    while(washNoRepeatIndex.Contains(serviceS.typeItemIndex))
                    {
                        serviceS.typeItemIndex = CanOrNotIndex(washIndexs, SERVICE_TYPE.WASH);
                    }
                }

                washNoRepeatIndex.Add(serviceS.typeItemIndex);

                break;
            case SERVICE_TYPE.PERFORMANCE:
                if(performanceIndexs.Count == GameDataMgr.Instance.performanceConfigs.Count)
                {
                    serviceS.typeItemIndex = CanIndex(performanceIndexs);
                    while(performanceNoRepeatIndex.Contains(serviceS.typeItemIndex))
                    {
                        serviceS.typeItemIndex = CanIndex(performanceIndexs);
                    }
                }else
                {
                    serviceS.typeItemIndex = CanOrNotIndex(performanceIndexs, SERVICE_TYPE.PERFORMANCE);
                    while(performanceNoRepeatIndex.Contains(serviceS.typeItemIndex))
                    {
                        serviceS.typeItemIndex = CanOrNotIndex(performanceIndexs, SERVICE_TYPE.PERFORMANCE);
                    }
                }

                performanceNoRepeatIndex.Add(serviceS.typeItemIndex);

                break;
            case SERVICE_TYPE.PAINT:
                if(paintIndexs.Count == GameDataMgr.Instance.paintConfigs.Count)
                {
                    serviceS.typeItemIndex = CanIndex(paintIndexs);
                    while(paintNoRepeatIndex.Contains(serviceS.typeItemIndex))
                    {
                        serviceS.typeItemIndex = CanIndex(paintIndexs);
                    }
                }else
                {
                    serviceS.typeItemIndex = CanOrNotIndex(paintIndexs, SERVICE_TYPE.PAINT);
                    while(paintNoRepeatIndex.Contains(serviceS.typeItemIndex))
                    {
                        serviceS.typeItemIndex = CanOrNotIndex(paintIndexs, SERVICE_TYPE.PAINT);
                    }
                }

                paintNoRepeatIndex.Add(serviceS.typeItemIndex);

                break;
            }
            serviceS.state = SERVICE_STATE.UNCHECK;
            serviceDatas.Add(serviceS);
            // Weights for the third request are recomputed. They differ from the second request's
            // only when both paint and performance are unlocked (0.26, 0.23, 0.23, 0.28).
            if(GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 0 && GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex == 0)
            {
                repairRate = 0.46f;
                washRate = 0.54f;
                paintRate = 0;
                performanceRate = 0;
            }else if(GameDataMgr.Instance.workshopData.unlockCarPaintIndex > 0 && GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex == 0)
            {
                repairRate = 0.31f;
                washRate = 0.395f;
                paintRate = 0.295f;
                performanceRate = 0;
            }else if(GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex > 0 && GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 0)
            {
                repairRate = 0.31f;
                washRate = 0.395f;
                paintRate = 0;
                performanceRate = 0.295f;
            }else
            {
                repairRate = 0.26f;
                washRate = 0.23f;
                paintRate = 0.23f;
                performanceRate = 0.28f;
            }

            // Same cumulative band roll as for the second request.
            var serviceS2 = new ServiceData();
            rate = UnityEngine.Random.Range(0f, 1f);
            if(rate < repairRate)
            {
                serviceS2.serviceType = SERVICE_TYPE.REPAIR;
            }else if(rate < repairRate + washRate)
            {
                serviceS2.serviceType = SERVICE_TYPE.WASH;
            }else if(paintRate > 0 && rate < repairRate + washRate + paintRate)
            {
                serviceS2.serviceType = SERVICE_TYPE.PAINT;
            }else if(performanceRate > 0 && rate < repairRate + washRate + paintRate + performanceRate)
            {
                serviceS2.serviceType = SERVICE_TYPE.PERFORMANCE;
            }

            // For REPAIR, WASH and PERFORMANCE there is a middle case. When the second request
            // (serviceDatas[1]) had this type and few items are unlocked, NotIndex picks an item
            // outside the unlocked set. For PAINT that branch's result is replaced by the
            // CanOrNotIndex pick that follows it.
            switch(serviceS2.serviceType)
            {
            case SERVICE_TYPE.REPAIR:
                if(repairIndexs.Count == GameDataMgr.Instance.repairConfigs.Count)
                {
                    serviceS2.typeItemIndex = CanIndex(repairIndexs);
                    while(repairNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = CanIndex(repairIndexs);
                    }
                }
                else if(serviceDatas[1].serviceType == SERVICE_TYPE.REPAIR && repairIndexs.Count == 2 && repairNoRepeatIndex.Contains(serviceDatas[1].typeItemIndex))
                {
                    // Example: unlocked repair [0, 3], with 0 and 3 already used by the first two
                    // requests. NotIndex sorts [0, 3], finds the gap after 0 and returns 1.
                    serviceS2.typeItemIndex = NotIndex(repairIndexs, SERVICE_TYPE.REPAIR);
                    while(repairNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = NotIndex(repairIndexs, SERVICE_TYPE.REPAIR);
                    }
                }
                else
                {
                    serviceS2.typeItemIndex = CanOrNotIndex(repairIndexs, SERVICE_TYPE.REPAIR);
                    while(repairNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = CanOrNotIndex(repairIndexs, SERVICE_TYPE.REPAIR);
                    }
                }
                repairNoRepeatIndex.Add(serviceS2.typeItemIndex);

                break;
            case SERVICE_TYPE.WASH:
                if(washIndexs.Count == GameDataMgr.Instance.washConfigs.Count)
                {
                    serviceS2.typeItemIndex = CanIndex(washIndexs);
                    while(washNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = CanIndex(washIndexs);
                    }
                }
                else if(serviceDatas[1].serviceType == SERVICE_TYPE.WASH && washIndexs.Count == 1 && washNoRepeatIndex.Contains(serviceDatas[1].typeItemIndex))
                {
                    serviceS2.typeItemIndex = NotIndex(washIndexs, SERVICE_TYPE.WASH);
                    while(washNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = NotIndex(washIndexs, SERVICE_TYPE.WASH);
                    }
                }
                else
                {
                    serviceS2.typeItemIndex = CanOrNotIndex(washIndexs, SERVICE_TYPE.WASH);
                    while(washNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = CanOrNotIndex(washIndexs, SERVICE_TYPE.WASH);
                    }
                }
                washNoRepeatIndex.Add(serviceS2.typeItemIndex);

                break;
            case SERVICE_TYPE.PERFORMANCE:
                if(performanceIndexs.Count == GameDataMgr.Instance.performanceConfigs.Count)
                {
                    serviceS2.typeItemIndex = CanIndex(performanceIndexs);
                    while(performanceNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = CanIndex(performanceIndexs);
                    }
                }
                else if(serviceDatas[1].serviceType == SERVICE_TYPE.PERFORMANCE && performanceIndexs.Count == 1 && performanceNoRepeatIndex.Contains(serviceDatas[1].typeItemIndex))
                {
                    serviceS2.typeItemIndex = NotIndex(performanceIndexs, SERVICE_TYPE.PERFORMANCE);
                    while(performanceNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = NotIndex(performanceIndexs, SERVICE_TYPE.PERFORMANCE);
                    }
                }
                else
                {
                    serviceS2.typeItemIndex = CanOrNotIndex(performanceIndexs, SERVICE_TYPE.PERFORMANCE);
                    while(performanceNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = CanOrNotIndex(performanceIndexs, SERVICE_TYPE.PERFORMANCE);
                    }
                }

                performanceNoRepeatIndex.Add(serviceS2.typeItemIndex);

                break;
            case SERVICE_TYPE.PAINT:
                if(paintIndexs.Count == GameDataMgr.Instance.paintConfigs.Count)
                {
                    serviceS2.typeItemIndex = CanIndex(paintIndexs);
                    while(paintNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = CanIndex(paintIndexs);
                    }
                }
                else
                {
                    if(serviceDatas[1].serviceType == SERVICE_TYPE.PAINT && paintIndexs.Count == 1 && performanceNoRepeatIndex.Contains(serviceDatas[1].typeItemIndex))
                    {
                        serviceS2.typeItemIndex = NotIndex(paintIndexs, SERVICE_TYPE.PAINT);
                        while(paintNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                        {
                            serviceS2.typeItemIndex = NotIndex(paintIndexs, SERVICE_TYPE.PAINT);
                        }
                    }
                    serviceS2.typeItemIndex = CanOrNotIndex(paintIndexs, SERVICE_TYPE.PAINT);
                    while(paintNoRepeatIndex.Contains(serviceS2.typeItemIndex))
                    {
                        serviceS2.typeItemIndex = CanOrNotIndex(paintIndexs, SERVICE_TYPE.PAINT);
                    }
                }
                paintNoRepeatIndex.Add(serviceS2.typeItemIndex);

                break;
            }
            serviceS2.state = SERVICE_STATE.UNCHECK;
            serviceDatas.Add(serviceS2);
            // The final order follows SERVICE_TYPE, so the first entry ResetService checks is the
            // lowest type.
            serviceDatas.Sort((lhs, rhs) =>
            {
                return lhs.serviceType.CompareTo(rhs.serviceType);
            });

        }

        /// <summary>
        /// Returns the item index of an unlocked entry, biased to the cheap or the expensive end.
        /// It sorts the caller's list in place by money ascending, which changes its order for
        /// later calls. The list must not be empty.
        /// </summary>
        private int CanIndex(List <IndexMoney> index_money)
        {
            index_money.Sort((lhs, rhs) =>
            {
                return lhs.money.CompareTo(rhs.money);
            });

            int index = 0;
            // 50%: with 3 or fewer items any of them, otherwise one of the first Count - 3.
            // Example with 8 items: positions 0 to 4.
            if(UnityEngine.Random.Range(0, 1f) < 0.5f)
            {
                if(index_money.Count <= 3)
                {
                    index = UnityEngine.Random.Range(0, index_money.Count);
                }else
                {
                    index = UnityEngine.Random.Range(0, index_money.Count - 3);
                }
            }else
            {
                // The other 50%: with 5 or fewer items always the most expensive, otherwise one of
                // the top five. Example with 8 items: positions 3 to 7.
                if(index_money.Count <= 5)
                {
                    index = index_money.Count - 1;
                }else
                {
                    index = UnityEngine.Random.Range(index_money.Count - 5, index_money.Count);
                }
            }
            // Returns the stored item index, not the list position.
            return index_money[index].index;
        }

        /// <summary>
        /// Picks an item index for a type that is not fully unlocked. 40% of the time it uses
        /// CanIndex's cheap rule and 40% its expensive rule. In the last 20% it looks past the
        /// unlocked items, using the same gap search as NotIndex. The list is sorted in place and
        /// must not be empty.
        /// </summary>
        private int CanOrNotIndex(List <IndexMoney> index_money, SERVICE_TYPE type)
        {
            float rate = UnityEngine.Random.Range(0f, 1f);
            int index = 0;
            // The cheap and expensive rules mirror CanIndex exactly.
            if(rate < 0.4f)
            {
                index_money.Sort((lhs, rhs) =>
                {
                    return lhs.money.CompareTo(rhs.money);
                });
                if(index_money.Count <= 3)
                {
                    index = UnityEngine.Random.Range(0, index_money.Count);
                }else
                {
                    index = UnityEngine.Random.Range(0, index_money.Count - 3);
                }
            }else if(rate < 0.8f)
            {
                index_money.Sort((lhs, rhs) =>
                {
                    return lhs.money.CompareTo(rhs.money);
                });
                if(index_money.Count <= 5)
                {
                    index = index_money.Count - 1;
                }else
                {
                    index = UnityEngine.Random.Range(index_money.Count - 5, index_money.Count);
                }
            }else
            {
                // maxIndex is the config count for the type, so the highest valid index is
                // maxIndex - 1.
                var maxIndex = 0;
                switch(type)
                {
                case SERVICE_TYPE.REPAIR:
                    maxIndex = GameDataMgr.Instance.repairConfigs.Count;
                    break;
                case SERVICE_TYPE.WASH:
                    maxIndex = GameDataMgr.Instance.washConfigs.Count;
                    break;
                case SERVICE_TYPE.PAINT:
                    maxIndex = GameDataMgr.Instance.paintConfigs.Count;
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    maxIndex = GameDataMgr.Instance.performanceConfigs.Count;
                    break;
                }
                // Sorting by index lets the loop find the first hole in the unlocked indexes.
                index_money.Sort((lhs, rhs) =>
                {
                    return lhs.index.CompareTo(rhs.index);
                });
                // If index[i + 2] is more than 2 above index[i], the result is one of the next two
                // indexes. Otherwise, if index[i + 1] is more than 1 above, it is the next index.
                // Example: [0, 1, 4] returns 1 or 2, so the result can already be unlocked and the
                // caller's no-repeat loop rerolls.
                for(int i = 0; i < index_money.Count; i++)
                {
                    if(i < index_money.Count - 2 && index_money[i].index + 2 < index_money[i + 2].index)
                    {
                        return UnityEngine.Random.Range(index_money[i].index + 1, index_money[i].index + 3);
                    }else if(i < index_money.Count - 1 && index_money[i].index + 1 < index_money[i + 1].index)
                    {
                        return index_money[i].index + 1;
                    }
                }
                // With no hole, it steps past the last unlocked item. Example: [0, 1, 2] with 5
                // configs gives 3 or 4; with 4 configs it gives 3.
                if(index_money[index_money.Count - 1].index < maxIndex - 2)
                {
                    return UnityEngine.Random.Range(index_money[index_money.Count - 1].index + 1, index_money[index_money.Count - 1].index + 3);
                }else if(index_money[index_money.Count - 1].index < maxIndex - 1)
                {
                    return index_money[index_money.Count - 1].index + 1;
                }
            }
            // Reached by the first two bands, or when the last unlocked item is already the last
            // config. In that case index is still 0, giving the lowest unlocked index.
            return index_money[index].index;
        }

        /// <summary>
        /// Always runs the gap search from CanOrNotIndex's last band, with no random choice of
        /// band. It sorts the list in place by index and needs it non-empty.
        /// </summary>
        private int NotIndex(List <IndexMoney> index_money, SERVICE_TYPE type)
        {
            var maxIndex = 0;
            switch(type)
            {
            case SERVICE_TYPE.REPAIR:
                maxIndex = GameDataMgr.Instance.repairConfigs.Count;
                break;
            case SERVICE_TYPE.WASH:
                maxIndex = GameDataMgr.Instance.washConfigs.Count;
                break;
            case SERVICE_TYPE.PAINT:
                maxIndex = GameDataMgr.Instance.paintConfigs.Count;
                break;
            case SERVICE_TYPE.PERFORMANCE:
                maxIndex = GameDataMgr.Instance.performanceConfigs.Count;
                break;
            }
            index_money.Sort((lhs, rhs) =>
            {
                return lhs.index.CompareTo(rhs.index);
            });
            // Same first-hole search: one of the two indexes after index[i] for a gap wider than
            // two, otherwise index[i] + 1 for a single gap.
            for(int i = 0; i < index_money.Count; i++)
            {
                if(i < index_money.Count - 2 && index_money[i].index + 2 < index_money[i + 2].index)
                {
                    return UnityEngine.Random.Range(index_money[i].index + 1, index_money[i].index + 3);
                }else if(i < index_money.Count - 1 && index_money[i].index + 1 < index_money[i + 1].index)
                {
                    return index_money[i].index + 1;
                }
            }
            // Past the last unlocked item: one of the next two if both exist, else the next one if
            // it exists.
            if(index_money[index_money.Count - 1].index < maxIndex - 2)
            {
                return UnityEngine.Random.Range(index_money[index_money.Count - 1].index + 1, index_money[index_money.Count - 1].index + 3);
            }else if(index_money[index_money.Count - 1].index < maxIndex - 1)
            {
                return index_money[index_money.Count - 1].index + 1;
            }
            // Returned when the unlocked items run without holes up to the last config.
            return 0;
        }
    }
}
