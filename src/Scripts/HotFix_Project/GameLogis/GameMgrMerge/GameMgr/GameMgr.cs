/*
 * Boots the main game scene and acts as the shared access point for its managers through the
 * static Instance. Awake keeps only the first instance, then Init builds the object pool, camera
 * control, waypoint trees, main scene and worker space, and adds the car, worker, NPC and
 * pedestrian managers. Init then restores any ad boosts whose saved end time is still ahead. It
 * also queues the startup checks (offline reward, daily login, guide), which run one per DoEvent
 * call. The ad flag setters push their state into the scene manager's speed effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class GameMgr : MonoBehaviour
    {
        public static GameMgr Instance;

        public GameObject carWaypoint;
        private GameObject pedestrianWaypoint;

        public SceneMgr sceneMgr;
        public CarMgr carMgr;
        public WorkerMgr workerMgr;
        public GameObject workerWaypoint;
        public SpecialCarMgr specialCarMgr;
        public CameraCtrl cameraCtrl;
        public GamePool gamePool;

        public Offline_UICtrl offLineUI;
        public bool isRacing;
        private bool _isAdTestWork;
        /// <summary>
        /// Setting this also turns the scene's speed-stop effect on or off through
        /// Instance.sceneMgr, so it must not be assigned before the scene manager exists.
        /// </summary>
        public bool isAdTestWork
        {
            get
            {
                return _isAdTestWork;
            }
            set
            {
                _isAdTestWork = value;
                Instance.sceneMgr.ADSpeed_StopEff(value);
            }
        }

        private bool _isAdDoubleCheckout;
        /// <summary>
        /// Double checkout and team share one speed effect that stays on while either flag is true.
        /// For example, with team true, setting this to false still passes true to ADSpeedEff.
        /// </summary>
        public bool isAdDoubleCheckout
        {
            get
            {
                return _isAdDoubleCheckout;
            }
            set
            {
                _isAdDoubleCheckout = value;
                bool isAdSpeed = _isAdDoubleCheckout || _isAdTeam;
                Instance.sceneMgr.ADSpeedEff(isAdSpeed);
            }
        }

        /// <summary>
        /// Startup checks waiting to run, consumed from the front by DoEvent. It stays null when
        /// CheckEvent returns early.
        /// </summary>
        List<Action> eventAction;

        private bool _isAdTeam;
        public bool isAdTeam
        {
            get
            {
                return _isAdTeam;
            }
            set
            {
                _isAdTeam = value;
                bool isAdSpeed = _isAdDoubleCheckout || _isAdTeam;
                Instance.sceneMgr.ADSpeedEff(isAdSpeed);
            }
        }
        public bool isAdSelfDriving;

        public Camera uiCamera;

        private void Awake()
        {
            // Only the first instance survives. A later copy destroys its own GameObject and skips
            // Init, so managers are never built twice.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
                return;
            }
            Init();
        }

        /// <summary>
        /// Order matters here: the scene manager and all waypoint trees are created before the work
        /// space and the car and worker managers, so code that runs after them can already look
        /// them up through Instance.
        /// </summary>
        private void Init()
        {
            GameDataMgr.Instance.gameState = GameState.MAIN;

            GameObject go = GameObject.Find("GameObjPool");
            if (go == null)
                go = new GameObject("GameObjPool");
            gamePool = go.AddComponent<GamePool>();

            cameraCtrl = gameObject.AddComponent<CameraCtrl>();

            uiCamera = GameObject.Find("UI_Camera").GetComponent<Camera>();

            var resGo = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GamePrefabs/CarWaypoint.prefab");
            carWaypoint = Instantiate(resGo, transform);
            carWaypoint.name = "CarWaypoint";

            resGo = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GamePrefabs/WorkerWaypoint.prefab");
            workerWaypoint = Instantiate(resGo, transform);
            workerWaypoint.name = "WorkerWaypoint";

            resGo = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GamePrefabs/PedestrianWaypoint.prefab");
            pedestrianWaypoint = Instantiate(resGo, transform);
            pedestrianWaypoint.name = "PedestrianWaypoint";

            resGo = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GamePrefabs/Scenes_Main.prefab");
            var sceneMain = Instantiate(resGo, transform);
            sceneMain.name = "Scenes_Main";
            sceneMgr = sceneMain.AddComponent<SceneMgr>();

            specialCarMgr = gameObject.AddComponent<SpecialCarMgr>();

            resGo = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GamePrefabs/WorkSpace.prefab");
            var workSpace = Instantiate(resGo, transform);
            workSpace.AddComponent<WorkSpaceMgr>();
            workSpace.name = "WorkSpace";

            carMgr = gameObject.AddComponent<CarMgr>();
            workerMgr = gameObject.AddComponent<WorkerMgr>();

            gameObject.AddComponent<CarNPCMgr>();
            gameObject.AddComponent<PedestrianMgr>();

            // Ad states are restored before the event queue starts, so later checks see the boost
            // flags already set.
            CheckAdTime();

            CheckEvent();
        }

        /// <summary>
        /// Looks up a child by transform path under the instantiated car waypoint tree. The worker
        /// and pedestrian variants below do the same on their own trees.
        /// </summary>
        public GameObject FindCarPath(string pathStr)
        {
            return carWaypoint.transform.Find(pathStr).gameObject;
        }

        public GameObject FindWorkerPath(string pathStr)
        {
            return workerWaypoint.transform.Find(pathStr).gameObject;
        }

        public GameObject FindPedestrianPath(string pathStr)
        {
            return pedestrianWaypoint.transform.Find(pathStr).gameObject;
        }

        #region 事件轮询
        /// <summary>
        /// Builds the queue only when guideData.isStart is set. Otherwise eventAction stays null
        /// and DoEvent returns false.
        /// </summary>
        private void CheckEvent()
        {
            
            //是否在开头引导中
            if (!GameDataMgr.Instance.playerData.guideData.isStart)
            {
                return;
            }

            eventAction = new List<Action>
            {
                CheckOffLine,
                CheckLogin,
                CheckGuide,
            };

            // The first check is started through a zero-delay DelayCall instead of running inline.
            GameUtils.DelayCall(() => {
                DoEvent();
            }, 0);
        }

        //有事件进入返回true
        public bool DoEvent()
        {
            //事件为空
            if (eventAction == null || eventAction.Count == 0)
            {
                return false;
            }
            GameUtils.DelayCall(() => {
                //如果 事件里还有事件 为了打开ui不崩溃多这一步
                if (eventAction.Count == 0)
                {
                    return;
                }
                // The front entry is removed before it is invoked, so a handler that calls DoEvent
                // gets the next entry rather than itself.
                var action = eventAction[0];
                eventAction.RemoveAt(0);
                if (action == null)
                {
                    return;
                }
                action();
            }, 0);

            return true;
        }

        //checkout
        public void CheckOffLine()
        {
            //playerdata为空的判断
            if (GameDataMgr.Instance.playerData == null)
            {
                return;
            }
            // Offline time in minutes since lastOffTime, clamped to 240 below. For example, 600
            // minutes away is passed to the UI as 240.
            var day = DateTime.Now - GameDataMgr.Instance.playerData.lastOffTime;
            var timer = (float)day.TotalMinutes;
            //小于两分钟 || 测试模式 || 赛车中
            if (timer < 2 || !GameDataMgr.Instance.playerData.guideData.isStart || isRacing)
            {
                DoEvent();
                return;
            }
            if (timer > 240)
            {
                timer = 240;
            }

            // Any offline window that is still open is closed before a new one is created, so only
            // one Offline_UICtrl is referenced at a time.
            if (offLineUI != null)
            {
                if (!offLineUI.isClose)
                {
                    offLineUI.Close();
                    offLineUI = null;
                }
            }
            var offLine = UIMgr.Instance.ShowUIViewNew("OfflineUI", UIMgr.Instance.OffLineContent);
            offLineUI = offLine.AddComponent<Offline_UICtrl>();
            offLineUI.Init();
            offLineUI.RefreshUI(timer);

        }

        //check优化引导
        private void CheckGuide()
        {
            if (GuideMgr.Instance != null)
            {
                GuideMgr.Instance.DoGuide();

            }
        }
        #endregion
        //checklogin
        private void CheckLogin()
        {
            //是否在开头引导中
            if (!GameDataMgr.Instance.playerData.guideData.isStart)
            {
                DoEvent();
                return;
            }
            //login超过7天,今天已经check过,
            if (GameDataMgr.Instance.playerData.loginData.loginDay >= 7 || GameDataMgr.Instance.playerData.loginData.lastTime.Date >= GameLaunch.Instance.netTime.Date)
            {
                DoEvent();
            }
            else
            {
                // DoEvent is not called on this branch, so the remaining queued checks wait until
                // something else advances the queue.
                var login = UIMgr.Instance.ShowUIViewNew("LoginUI");
                login.AddComponent<Login_UICtrl>();
                //事件暂时被掐断了,永久登陆时再d
            }
        }

        /// <summary>
        /// Writes the backing field directly and bypasses the setter, so no scene effect is
        /// triggered here. The remaining seconds are dispatched in a deferred call and truncated by
        /// the int cast, so 90.7 seconds becomes 90. The next two methods follow the same pattern.
        /// </summary>
        private void CheckAdDouble()
        {
            var span = GameDataMgr.Instance.playerData.adDoubleTime - DateTime.Now;
            if (span.TotalSeconds > 0)
            {
                _isAdDoubleCheckout = true;
                GameUtils.DelayCall(() =>
                {
                    EventMgr.Instance.DispatchEvent("DOUBLECHECKOUT", (int)span.TotalSeconds);
                });
            }
            else
            {
                _isAdDoubleCheckout = false;
            }
        }

        private void CheckAdTestwork()
        {
            var span = GameDataMgr.Instance.playerData.adTestworkTime - DateTime.Now;
            if (span.TotalSeconds > 0)
            {
                _isAdTestWork = true;
                GameUtils.DelayCall(() =>
                {
                    EventMgr.Instance.DispatchEvent(EventKeyDefine.AD_CHECKOUTSPEED, (int)span.TotalSeconds);
                });
            }
            else
            {
                _isAdTestWork = false;
            }
        }

        private void CheckAdTeam()
        {
            var span = GameDataMgr.Instance.playerData.adTeamTime - DateTime.Now;
            if (span.TotalSeconds > 0)
            {
                _isAdTeam = true;
                GameUtils.DelayCall(() =>
                {
                    EventMgr.Instance.DispatchEvent(EventKeyDefine.AD_TEAM, (int)span.TotalSeconds);
                });
            }
            else
            {
                _isAdTeam = false;
            }
        }

        /// <summary>
        /// Unlike the other ad checks, this one hands the remaining seconds to the home UI's
        /// self-driving display instead of dispatching an event.
        /// </summary>
        private void CheckAdSelfDriving()
        {
            var span = GameDataMgr.Instance.playerData.adSelfdrivingTime - DateTime.Now;
            if (span.TotalSeconds > 0)
            {
                isAdSelfDriving = true;
                GameUtils.DelayCall(() =>
                {
                    UIMgr.Instance.homeUI.InitSelfDriving((int)span.TotalSeconds);
                });
            }
            else
            {
                isAdSelfDriving = false;
            }
        }

        private void CheckAdTime()
        {
            CheckAdDouble();
            CheckAdTeam();
            CheckAdTestwork();

            CheckAdSelfDriving();
        }
    }
}
