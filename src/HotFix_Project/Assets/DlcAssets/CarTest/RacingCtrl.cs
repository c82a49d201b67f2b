/*
 * Runs one head-to-head race from setup to result. ReadyRace, or the RETRY_RACE event, spawns the
 * player's car and an AI opponent under this object. The RACE_START event then starts both cars
 * and switches on the virtual camera to follow the player. PlayerCarFinished scores the result,
 * and OnRacingEnd tears the race down and reopens the menu for the current mode. AICarFinished and
 * PlayerCarFinished share ranckingNum, so whichever car crosses first decides win or loss. For
 * knockout and city racing, SetRacingData writes each result into a shared bracket, and AiTeamer
 * reads the same bracket to pick the next opponent, so both must agree on how rounds and player
 * states advance.
 */
using Cinemachine.Examples;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace HotFix_Project
{
    public class RacingCtrl : MonoBehaviour
    {
        /// <summary>
        /// World position of the main camera, captured by ReadyRace. OnRacingEnd tweens the camera
        /// back here before the race menu reopens.
        /// </summary>
        Vector3 lastPos;
        /// <summary>
        /// Rotation used with both firstTargetPos and lastPos. ReadyRace sets it to a fixed value
        /// instead of reading the camera, so the camera returns to that angle rather than to the
        /// angle it had before the race.
        /// </summary>
        Vector3 lastRotat;
        Vector3 targetPos;
        /// <summary>
        /// Set in Awake. ResetCamera, StartRacing and Retry move the main camera, the virtual
        /// camera or both here, so every start, a retry included, begins from the same framing.
        /// </summary>
        Vector3 firstTargetPos; // 推杆前摄像机位置
        Vector3 targetRotat;
        /// <summary>
        /// Cleared by StartRacing at the start of each race and read only on a win in
        /// PlayerCarFinished. Nothing in this class sets it to true; it is public, so it can be set
        /// from outside during the race.
        /// </summary>
        public bool isAchievementID25;
        public PlayerCarCtrl playerCar;
        public AICarCtrl AICar;
        /// <summary>
        /// Set true by OnRaceStart and false by OnRacingEnd. It covers only the driving phase,
        /// unlike isPlaying, which spans the whole race from ReadyRace to the end of the camera
        /// return.
        /// </summary>
        public bool isRacing = false;
        public RacingActionUI_UICtrl racingActionUI;

        /// <summary>
        /// Guard for ReadyRace. It is set there and cleared only inside the callback that
        /// OnRacingEnd passes to its camera move, so a ReadyRace call made while the camera is
        /// still returning does nothing.
        /// </summary>
        public bool isPlaying;

        /// <summary>
        /// Follow controller taken from the VirtualCamera object in Awake. StartFollow is called on
        /// it at RACE_START and stopFollow when the player finishes.
        /// </summary>
        ChinemachineCameraMgr CmCameraMgr;

        /// <summary>
        /// Looked up by name in Awake and kept inactive outside the driving phase. OnRaceStart
        /// activates it and PlayerCarFinished deactivates it again.
        /// </summary>
        private GameObject virtualCamera;

        //QTE小游戏摄像机运镜
        Coroutine cameraMovingCoroutine;

        //玩家赛车车辆信息
        public List<RaceCarConfig> m_raceCarConfig;

        //0胜利  1失败
        public int ranckingNum;

        /// <summary>
        /// Car state value recorded by CarStateChange just before it deducts the race cost. Retry
        /// writes it back so that a retried race does not charge the car twice.
        /// </summary>
        int lastCarStateValue;
        /// <summary>
        /// Zero-based car index into playerData.carLevelUpDatas and carHandbookConfigs.
        /// SetCarConfig fills it from the data of the current mode, and raceCarConfigs entries are
        /// matched against this value plus one.
        /// </summary>
        int playerCarIndex;

        public float pointerBackTime;

        private void Awake()
        {
            targetPos = new Vector3(-48.9f, 1f, 12.65f);
            firstTargetPos = new Vector3(-48.79f, 0.63f, 9.64f);
            targetRotat = new Vector3(7.8f, 136.74f, 0);
            // These three registrations are mirrored in OnDestroy. The event names must stay
            // identical in both places, or the removal will not match the registration.
            EventMgr.Instance.AddListener("RACE_START", OnRaceStart);
            EventMgr.Instance.AddListener("PLAYER_CAR_ARRIVED", OnRacingCarArrived);
            EventMgr.Instance.AddListener("RETRY_RACE", Retry);
            proportion = 1.28f;
            m_raceCarConfig = new List<RaceCarConfig>();
            // GameObject.Find returns only active objects, so an active object named VirtualCamera
            // must exist when Awake runs or the next lines fail on null. It is deactivated right
            // after and stays off until OnRaceStart.
            virtualCamera = GameObject.Find("VirtualCamera");
            virtualCamera.SetActive(false);
            // The follow controller is fetched while the object is inactive. GetComponent still
            // finds components on inactive objects.
            CmCameraMgr = virtualCamera.GetComponent<ChinemachineCameraMgr>();
            pointerBackTime = 0.2f;
        }

        /// <summary>
        /// Removes the same handlers Awake added, so events raised after this component is
        /// destroyed are not routed to it.
        /// </summary>
        private void OnDestroy()
        {
            EventMgr.Instance.RemoveListener("RACE_START", OnRaceStart);
            EventMgr.Instance.RemoveListener("PLAYER_CAR_ARRIVED", OnRacingCarArrived);
            EventMgr.Instance.RemoveListener("RETRY_RACE", Retry);
        }
        void SetCarConfig()
        {
            // Takes the car index from the challenge data first. Only when no challenge is active
            // does currentRacing choose among group, knockout and city data. For any other
            // currentRacing value, playerCarIndex keeps its value from the previous race.
            if (GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                playerCarIndex = GameDataMgr.Instance.challengeRacingData.carIndex;
            }
            else
            {
                if (GameDataMgr.Instance.playerData.currentRacing == RacingType.GROUP_RACING)
                {
                    playerCarIndex = GameDataMgr.Instance.groupMatchData.player.carIndex;
                }
                else if (GameDataMgr.Instance.playerData.currentRacing == RacingType.KNOCKOUT)
                {
                    playerCarIndex = GameDataMgr.Instance.knockoutData.player.carIndex;
                }
                else if (GameDataMgr.Instance.playerData.currentRacing == RacingType.SUPER_CITY_RACING)
                {
                    playerCarIndex = GameDataMgr.Instance.superCityRacingData.player.carIndex;
                }
            }
            // m_raceCarConfig acts as a cache for one car. It is kept when its first entry already
            // belongs to the chosen car and rebuilt otherwise. Config CarId is one-based while
            // playerCarIndex is zero-based, so index 2 matches entries with CarId 3.
            if (m_raceCarConfig.Count > 0)
            {
                if (m_raceCarConfig[0].CarId != playerCarIndex + 1)
                {
                    // The list is cleared before refilling so configs of two cars never mix. Every
                    // raceCarConfigs entry with the matching CarId is added, in source order.
                    m_raceCarConfig.Clear();
                    for (int i = 0; i < GameDataMgr.Instance.raceCarConfigs.Count; i++)
                    {
                        if (GameDataMgr.Instance.raceCarConfigs[i].CarId == playerCarIndex + 1)
                        {
                            m_raceCarConfig.Add(GameDataMgr.Instance.raceCarConfigs[i]);
                        }
                    }
                }
            }
            else
            {
                // Reached on first use, or when a previous scan found nothing for its car. The
                // same scan fills the empty list.
                for (int i = 0; i < GameDataMgr.Instance.raceCarConfigs.Count; i++)
                {
                    if (GameDataMgr.Instance.raceCarConfigs[i].CarId == playerCarIndex + 1)
                    {
                        m_raceCarConfig.Add(GameDataMgr.Instance.raceCarConfigs[i]);
                    }
                }
            }
        }

        public void ReadyRace()
        {
            // Ignored while a race is running or its camera is still returning; see isPlaying.
            if (isPlaying) { return; };
            // A fresh start is never a retry. This matters to AiTeamer and to group-match scoring
            // in PlayerCarFinished.
            isRetry = false;
            ranckingNum = 0;
            isPlaying = true;
            GameMgr.Instance.isRacing = true;
            // Remembers where the camera was so that OnRacingEnd can bring it back.
            lastPos = Camera.main.transform.position;
            lastRotat = new Vector3(1.663f, 139.463f, 0);

            // Must run before StartRacing, which uses playerCarIndex to pick the car prefab.
            SetCarConfig();

            // FOV 45 is set with a time argument of 0.5. StartRacing later sets it to 35 once the
            // player car has reached the start.
            ChangeFOVTo(45, 0.5f);

            Transform tanPath = RacingMgr.Instance.FindPath("race_start_1").transform;
            StartRacing();
        }

        /// <summary>
        /// True from a RETRY_RACE event until the next ReadyRace. While it is set, AiTeamer returns
        /// the group match's lastOpponent, and PlayerCarFinished changes group scores only on a
        /// win.
        /// </summary>
        bool isRetry;

        /// <summary>
        /// Handles RETRY_RACE. It discards both cars, undoes the state-value deduction of the
        /// finished race and replays from the start framing. It dereferences playerCar and AICar,
        /// so both must still exist; lastCarStateValue is meaningful only after CarStateChange has
        /// run in PlayerCarFinished.
        /// </summary>
        void Retry(string evt, object obj)
        {
            ranckingNum = 0;

            Destroy(playerCar.gameObject);
            Destroy(AICar.gameObject);
            playerCar = null;
            AICar = null;

            isRetry = true;


            // Restores the value captured in CarStateChange. Example: a state of 5 before the race
            // becomes 3 after a deduction of 2; this line puts 5 back, and the next finish deducts
            // again from 5.
            GameDataMgr.Instance.playerData.carLevelUpDatas[playerCarIndex].stateValue = lastCarStateValue;
            // Stops any main-camera tween still running from the finished race before a new camera
            // move is started.
            ResetCamera();

            // FOV goes back to 45 with a zero time argument, not the 0.5 used by ReadyRace.
            ChangeFOVTo(45, 0f);
            // StartRacing is passed as the callback of this camera move instead of being called
            // directly. New cars are therefore spawned through the move's callback.
            DoTweenCtrl.Instance.MoveToPos(Camera.main.transform, firstTargetPos, lastRotat, () =>
            {
                StartRacing();
            });
        }

        /// <summary>
        /// Kills tweens on the main camera and places the virtual camera at the start framing with
        /// a final argument of 0. Retry and StartRacing both call it, so the virtual camera never
        /// starts a race from where the previous race left it.
        /// </summary>
        private void ResetCamera()
        {
            DoTweenCtrl.Instance.KillTween(Camera.main.transform);
            DoTweenCtrl.Instance.MoveToPos(virtualCamera.transform, firstTargetPos, lastRotat, null, 0);
        }

        void StartRacing()
        {
            // Runs for both a fresh start and a retry. It resets both cameras itself, so neither
            // caller has to leave the camera in a particular place.
            ResetCamera();
            DoTweenCtrl.Instance.MoveToPos(Camera.main.transform, firstTargetPos, lastRotat, null, 0);
            // UIMgr is told the race started before the racing home UI is hidden.
            UIMgr.Instance.OnRaceStart();
            // 隐藏Racing主界面
            UIMgr.Instance.HideRacingHomeUI();

            // The prefab path is built from the model name of the player's car in
            // carHandbookConfigs. For example, ModelName Car01 gives
            // GamePrefabs/CarPrefabs/Car01.prefab.
            var carObj = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>(string.Format("GamePrefabs/CarPrefabs/{0}.prefab", GameDataMgr.Instance.carHandbookConfigs[playerCarIndex].ModelName));
            // Both cars are parented to this object, and their controllers are added here rather
            // than read from the prefab.
            playerCar = Instantiate(carObj, transform).AddComponent<PlayerCarCtrl>();
            // The opponent depends on the mode, the bracket state and isRetry; see AiTeamer. Its
            // carIndex picks the AI car's model the same way playerCarIndex picks the player's.
            var AITeamer = this.AiTeamer();
            carObj = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>(string.Format("GamePrefabs/CarPrefabs/{0}.prefab", GameDataMgr.Instance.carHandbookConfigs[AITeamer.carIndex].ModelName));
            AICar = Instantiate(carObj, transform).AddComponent<AICarCtrl>();
            AICar.SetCarInfo(AITeamer);
            // The AI car is sent to the start without a callback. Only the player car's arrival
            // drives the next step.
            AICar.MoveToRace();
            playerCar.MoveToRace(() =>
            {
                // racingActionUI exists only from this callback on. PlayerCarFinished and
                // AICarFinished dereference it, so neither may run before the player car has
                // reached the start.
                racingActionUI = UIMgr.Instance.ShowUIView("RacingActionUI").AddComponent<RacingActionUI_UICtrl>();

                // FOV narrows from 45 to 35 with a time argument of 3 once the player car is in
                // place.
                ChangeFOVTo(35, 3f);
            });
            // Reset for each race, so a flag set during an earlier race cannot grant achievement
            // 25 on a later win.
            isAchievementID25 = false;

            //Adjust
            AdjustTrackEvent.Instance.PlayRacingNum();
        }

        /// <summary>
        /// Every FOV change in this class goes through here to DoTweenCtrl on Camera.main.
        /// targetNum is the camera's vertical field of view in degrees.
        /// </summary>
        private void ChangeFOVTo(float targetNum, float dt)
        {
            DoTweenCtrl.Instance.TweenCameraFOV(Camera.main, targetNum, dt);
        }

        private void Update()
        {
            if (isRacing)
            {
                if (ShakeDetal <= shakeTime && ShakeDetal > 0)
                {
                }
                else
                {
                    if (ShakeDetal < 0)
                    {
                        ShakeDetal = UnityEngine.Random.Range(0f, 0.8f);
                        shakeTime = UnityEngine.Random.Range(0f, 0.15f);

                    }
                }
                ShakeDetal -= Time.deltaTime;
            }
        }

        float ShakeDetal = 0;   //用于控制计时器减为0的一个变量
        float shakeTime = 0f;    //震动时间
        Vector3 cameraOriginPos;


        //震动
        private void OnShakeAniSec(float percent)
        {
            var angle = 2 * 2 * Math.PI * percent;
            var value_X = 0.05 * Math.Sin(angle);
            var value_Y = 0.05 * Math.Sin(angle);
            var value_Z = 0.05 * Math.Sin(angle);
            var AddValue = new Vector3((float)value_X, (float)value_Y, (float)value_Z);
            DoTweenCtrl.Instance.TweenshakeRot(Camera.main, AddValue, 1f, null, 0);
        }

        IEnumerator IECameraAni()
        {
            yield return new WaitForSeconds(3.1f);
        }

        private void CameraMoving(string evt, object obj)
        {
            int num = (int)obj;
            if (cameraMovingCoroutine != null)
            {
                ILRuntimeWrapper.Instance.IStopCoroutine(cameraMovingCoroutine);
            }
            DoTweenCtrl.Instance.TweenRacingKill();
            switch ((QTEType)num)
            {
                case QTEType.BadOne:
                    cameraMovingCoroutine = ILRuntimeWrapper.Instance.DoCoroutine(IECameraMovingLast());
                    break;
                case QTEType.Bad:
                    cameraMovingCoroutine = ILRuntimeWrapper.Instance.DoCoroutine(IECameraMovingLast());
                    break;
                case QTEType.Perfect:
                    cameraMovingCoroutine = ILRuntimeWrapper.Instance.DoCoroutine(IECameraMovingForward());
                    break;
                case QTEType.Nice:
                    cameraMovingCoroutine = ILRuntimeWrapper.Instance.DoCoroutine(IECameraMovingForward());
                    break;
                case QTEType.Just:
                    cameraMovingCoroutine = ILRuntimeWrapper.Instance.DoCoroutine(IECameraMovingBack());
                    break;
            }
        }

        IEnumerator IECameraMovingBack()
        {
            yield return new WaitForSeconds(0.1f);

            Vector3 tempPos = new Vector3(-5f, 2.6f, 5.6f);

            float forwardTime = 0.4f;
            float total_2 = Vector3.Distance(Camera.main.transform.localPosition, tempPos) / forwardTime;
            DoTweenCtrl.Instance.TweenLocalMoveLine(Camera.main.transform, tempPos, total_2, null);

            ChangeFOVTo(45, 1f);
        }

        //摄像机运镜
        IEnumerator IECameraMovingForward()
        {
            yield return new WaitForSeconds(0.1f);

            Vector3 tempPos = new Vector3(-5f, 2.6f, 5.6f);

            float srcZ = tempPos.z;
            Vector3 tempPos1 = new Vector3(tempPos.x, tempPos.y, srcZ - 1.5f);

            float forwardTime = 0.2f;
            float total_1 = Vector3.Distance(Camera.main.transform.localPosition, tempPos1) / forwardTime;
            total_1 = total_1 > 1 ? total_1 : 1;
            DoTweenCtrl.Instance.TweenLocalMoveOutCubic(Camera.main.transform, tempPos1, total_1, null);

            yield return new WaitForSeconds(total_1 + 0.5f);

            float backTime = 0.4f;
            float total_2 = Vector3.Distance(Camera.main.transform.localPosition, tempPos) / backTime;
            DoTweenCtrl.Instance.TweenLocalMoveLine(Camera.main.transform, tempPos, total_2, null);
        }

        IEnumerator IECameraMovingLast()
        {
            yield return new WaitForSeconds(0.1f);

            Vector3 tempPos = new Vector3(-5f, 2.6f, 5.6f);

            float srcZ = tempPos.z;
            Vector3 tempPos1 = new Vector3(tempPos.x, tempPos.y, srcZ + 1.5f);

            float forwardTime = 0.2f;
            float total_1 = Vector3.Distance(Camera.main.transform.localPosition, tempPos1) / forwardTime;
            total_1 = total_1 > 1 ? total_1 : 1;
            DoTweenCtrl.Instance.TweenLocalMoveOutCubic(Camera.main.transform, tempPos1, total_1, null);

            yield return new WaitForSeconds(total_1 + 0.5f);

            float backTime = 0.4f;
            float total_2 = Vector3.Distance(Camera.main.transform.localPosition, tempPos) / backTime;
            DoTweenCtrl.Instance.TweenLocalMoveLine(Camera.main.transform, tempPos, total_2, null);
        }

        void CarStateChange()
        {
            // Captured before the early return and before any deduction, so Retry can restore it
            // in every mode, challenge races included.
            lastCarStateValue = GameDataMgr.Instance.playerData.carLevelUpDatas[playerCarIndex].stateValue;
            // Challenge races do not wear the car; the state value is left as it was.
            if (GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                return;
            }
            //状态值
            if (GameDataMgr.Instance.playerData.carLevelUpDatas[playerCarIndex].stateValue > 0)
            {
                // Deducts the per-race cost from the car's handbook entry. Example: a state of 5
                // with a cost of 3 gives 2. A state already at 0 skips this step.
                GameDataMgr.Instance.playerData.carLevelUpDatas[playerCarIndex].stateValue -= GameDataMgr.Instance.carHandbookConfigs[playerCarIndex].StateValue;
            }
            // Clamps at zero. A state of 2 with a cost of 3 gives -1, which becomes 0.
            if (GameDataMgr.Instance.playerData.carLevelUpDatas[playerCarIndex].stateValue < 0)
            {
                GameDataMgr.Instance.playerData.carLevelUpDatas[playerCarIndex].stateValue = 0;
            }
        }

        //赛车准备阶段（2s后开跑）
        private void OnRaceStart(string evt, object obj)
        {
            // Handles RACE_START. Each car is started only if it exists; then the driving phase
            // begins, with the virtual camera active and following the player car.
            if (playerCar != null) playerCar.StartRace();
            if (AICar != null) AICar.StartRace();

            isRacing = true;
            virtualCamera.SetActive(true);
            CmCameraMgr.StartFollow(playerCar.transform);
        }

        //赛车到达终点线
        private void OnRacingCarArrived(string evt, object obj)
        {

        }

        public void TestWinOrLose(bool isWin)
        {
            // Forces the outcome. PlayerCarFinished reads 0 as a win and 1 as a loss, then runs
            // the full scoring path as it does after a real finish.
            ranckingNum = isWin ? 0 : 1;
            PlayerCarFinished();
        }

        public float proportion = 1.28f;

        //玩家赛车到达终点线
        public void PlayerCarFinished()
        {
            // The follow camera is switched off and racingActionUI is marked as ended before any
            // scoring. racingActionUI must exist here; see StartRacing.
            virtualCamera.SetActive(false);
            CmCameraMgr.stopFollow();
            racingActionUI.isEnd = true;
            //摄像机放置原点
            Camera.main.transform.SetParent(null);
            // The target is the camera's current world position plus one on z. For example, (0, 2,
            // 10) becomes (0, 2, 11). Because the camera is unparented first, this is a
            // world-space position.
            Vector3 tempCameraPos = Camera.main.transform.position;
            tempCameraPos.z += 1;
            // The move uses a time argument of 2, and scoring continues at once without waiting
            // for it.
            DoTweenCtrl.Instance.TweenMove(Camera.main.transform, tempCameraPos, 2f);

            //玩家车辆状态
            CarStateChange();

            // A win needs ranckingNum still at 0, meaning AICarFinished has not run first, or
            // GameLaunch.Instance.isWin being true. Example: the AI finishes first, so ranckingNum
            // becomes 1; the player's finish is then a loss, and ranckingNum later becomes 2.
            var iswin = GameLaunch.Instance.isWin || ranckingNum == 0 ? true : false;
            // The UI gets the result before any data changes, so whatever it shows does not depend
            // on the saves below.
            racingActionUI.OnFinished(iswin);

            //数据存储
            if (iswin == false)
            {
                // Losses accumulate in racingFailNum, and any win resets it to 0.
                GameDataMgr.Instance.playerData.racingFailNum++;
            }
            else
            {
                GameDataMgr.Instance.playerData.racingFailNum = 0;
                // Achievement 25 is granted only on a win, and only if isAchievementID25 was set
                // during this race.
                if (isAchievementID25)
                {
                    GameDataMgr.Instance.AddAchievement("25", add: true);
                }

                // Challenge wins count up to 15 and stop there; a win at 15 leaves the count at
                // 15.
                if (GameDataMgr.Instance.playerData.isChallengeRacing && GameDataMgr.Instance.challengeRacingData.winCount < 15)
                {
                    GameDataMgr.Instance.challengeRacingData.winCount++;
                }
            }
            //名次
            ranckingNum = ranckingNum + 1;

            // By this point ranckingNum has been made one-based: 1 after a win through
            // ranckingNum, 2 after a loss. Challenge races skip all mode-specific bookkeeping
            // below and only save challenge data.
            if (GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                if (iswin)
                {
                    // On a challenge win these assistant and mission IDs are added here. The list
                    // includes missions 34, 63, 64 and 39, which the final block adds for other
                    // wins, because that block excludes challenge races.
                    GameDataMgr.Instance.AddAssistant("140", add: true);
                    GameDataMgr.Instance.AddAssistant("141", add: true);
                    GameDataMgr.Instance.AddAssistant("142", add: true);

                    GameDataMgr.Instance.AddMission("65", add: true);
                    GameDataMgr.Instance.AddMission("66", add: true);
                    GameDataMgr.Instance.AddMission("34", add: true);
                    GameDataMgr.Instance.AddMission("63", add: true);
                    GameDataMgr.Instance.AddMission("64", add: true);
                    GameDataMgr.Instance.AddMission("39", add: true);
                }
                GameDataMgr.Instance.SaveChallengeRacingData();
            }
            else
            {
                // Group races keep score in groupMatchData, while knockout and city races advance
                // a bracket through SetRacingData.
                if (GameDataMgr.Instance.playerData.currentRacing == RacingType.GROUP_RACING)
                {
                    // On a first attempt, the group score records the result. On a retry only a
                    // win changes the score, through ResetPlayerScore; a lost retry leaves the
                    // score as it was.
                    if (isRetry == false)
                        GameDataMgr.Instance.groupMatchData.SetTeamerScore(iswin);
                    else if (iswin)
                    {
                        GameDataMgr.Instance.groupMatchData.ResetPlayerScore();
                    }
                    // Saved in every group case, whether or not the score changed.
                    GameDataMgr.Instance.SaveGroupMatchData();
                }
                else
                {
                    //竞速实时数据
                    SetRacingData(iswin);
                    // SetRacingData has already advanced the bracket. Any currentRacing other than
                    // KNOCKOUT that reaches here is saved as city data.
                    if (GameDataMgr.Instance.playerData.currentRacing == RacingType.KNOCKOUT)
                    {
                        GameDataMgr.Instance.SaveKnockoutData();
                    }
                    else
                    {
                        GameDataMgr.Instance.SaveCityRacingData();
                        // City wins grant one achievement for each cityIndex from 0 to 4. Any
                        // other index grants none.
                        if (iswin == true)
                        {
                            if (GameDataMgr.Instance.superCityRacingData.cityIndex == 0)
                            {
                                GameDataMgr.Instance.AddAchievement("2", add: true);
                            }
                            else if (GameDataMgr.Instance.superCityRacingData.cityIndex == 1)
                            {
                                GameDataMgr.Instance.AddAchievement("3", add: true);
                            }
                            else if (GameDataMgr.Instance.superCityRacingData.cityIndex == 2)
                            {
                                GameDataMgr.Instance.AddAchievement("4", add: true);
                            }
                            else if (GameDataMgr.Instance.superCityRacingData.cityIndex == 3)
                            {
                                GameDataMgr.Instance.AddAchievement("5", add: true);
                            }
                            else if (GameDataMgr.Instance.superCityRacingData.cityIndex == 4)
                            {
                                GameDataMgr.Instance.AddAchievement("6", add: true);
                            }
                        }
                    }
                }
                // These assistants are added after group and knockout races, win or lose; city
                // races are excluded.
                if (GameDataMgr.Instance.playerData.currentRacing == RacingType.GROUP_RACING || GameDataMgr.Instance.playerData.currentRacing == RacingType.KNOCKOUT)
                {
                    GameDataMgr.Instance.AddAssistant("22", add: true);
                    GameDataMgr.Instance.AddAssistant("129", add: true);
                    GameDataMgr.Instance.AddAssistant("138", add: true);
                    GameDataMgr.Instance.AddAssistant("139", add: true);
                }
            }
            // Counted once per finished race in every mode, win or lose.
            GameDataMgr.Instance.AddDaily("1");

            // Non-challenge wins add these four missions; challenge wins already added them in the
            // challenge branch.
            if (iswin && !GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                GameDataMgr.Instance.AddMission("34", add: true);
                GameDataMgr.Instance.AddMission("63", add: true);
                GameDataMgr.Instance.AddMission("64", add: true);
                GameDataMgr.Instance.AddMission("39", add: true);
            }
        }

        public void OnRacingEnd()
        {
            // Stops a stored QTE camera coroutine, if there is one, and all racing tweens before
            // the camera is detached and sent back.
            if (cameraMovingCoroutine != null)
            {
                ILRuntimeWrapper.Instance.IStopCoroutine(cameraMovingCoroutine);
            }
            DoTweenCtrl.Instance.TweenRacingKill();
            isRacing = false;
            // Detaching makes the camera move independently of any former parent, so the return
            // tween below works in world space.
            Camera.main.transform.SetParent(null);

            // Passed to the camera move below. isPlaying is cleared only inside it, so ReadyRace
            // stays blocked until it runs.
            Action callBack = delegate ()
            {
                racingActionUI = null;
                isPlaying = false;
                GameMgr.Instance.isRacing = false;

                UIMgr.Instance.OnRaceEnd();

                // A finished challenge is left completely: the entry flag is cleared, carIndex is
                // set to -1 and isChallengeRacing is turned off before the selection UI opens.
                if (GameDataMgr.Instance.playerData.isChallengeRacing)
                {
                    GameDataMgr.Instance.challengeRacingData.isEntry = false;
                    GameDataMgr.Instance.challengeRacingData.carIndex = -1;
                    GameDataMgr.Instance.playerData.isChallengeRacing = false;
                    UIMgr.Instance.ShowUIViewNew("SelectRacingUI").AddComponent<SelectRacing_UICtrl>();
                }
                else
                {

                    // Each mode returns to its own menu. Knockout and city share the RacingMatchUI
                    // view with different controllers, and any other currentRacing value opens
                    // nothing.
                    switch (GameDataMgr.Instance.playerData.currentRacing)
                    {
                        case RacingType.GROUP_RACING:
                            //返回小组赛
                            UIMgr.Instance.ShowUIViewNew("GroupMatchUI").AddComponent<GroupMatch_UICtrl>();
                            break;
                        case RacingType.KNOCKOUT:
                            UIMgr.Instance.ShowUIViewNew("RacingMatchUI").AddComponent<KnockoutRacing_UICtrl>();
                            break;
                        case RacingType.SUPER_CITY_RACING:
                            UIMgr.Instance.ShowUIViewNew("RacingMatchUI").AddComponent<SuperCityRacing_UICtrl>();
                            break;
                    }
                }


            };

            // Both cars are destroyed right away without waiting for the camera. Both must exist,
            // so OnRacingEnd must not run twice for one race.
            DoTweenCtrl.Instance.MoveToPos(Camera.main.transform, lastPos, lastRotat, callBack);
            Destroy(playerCar.gameObject);
            Destroy(AICar.gameObject);
            playerCar = null;
            AICar = null;
        }

        //AI赛车到达终点线
        public void AICarFinished()
        {
            // If the AI crosses first, ranckingNum goes from 0 to 1, which turns the player's
            // later finish into a loss. racingActionUI must exist at this point.
            ranckingNum = ranckingNum + 1;
            racingActionUI.isEnd = true;
        }

        //战绩I
        private void SetRacingData(bool iswin)
        {
            //挑战赛不判定以下逻辑
            if (GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                // Challenge races have no bracket, so nothing is written.
                return;
            }
            // Knockout and city racing share one bracket layout, so one RacingData reference
            // serves both. The rounds are racing8, read here as eight matches, then racing4,
            // racing2 and racing1, plus the placement lists racing_5_6_1, racing_5_6_2 and
            // racing_3_4_1. In each match, isPlayer is -1 when the player is absent and otherwise
            // the player's slot in teamers; winIndex is the slot that advanced.
            RacingData data = GameDataMgr.Instance.playerData.currentRacing == RacingType.SUPER_CITY_RACING ? GameDataMgr.Instance.superCityRacingData : GameDataMgr.Instance.knockoutData;
            data.isWin = iswin;
            // Branches on the player's stored state first. Replay and fail states overwrite the
            // result of a round that was already built, while the final else builds the next round
            // from scratch. The order of these checks matters, because a replay must not add a
            // second copy of the next round.
            if (data.playerRacingState == PlayerRacingState.REPLAY_16_8 || data.playerRacingState == PlayerRacingState.FAIL_16_8)
            {
                // Scans racing8 in pairs. Pair i and i+1 feeds racing4[i / 2], with the winner of
                // racing8[i] in slot 0 and the winner of racing8[i+1] in slot 1. Example: a player
                // in racing8[5] writes racing4[2].teamers[1].
                for (int i = 0; i < 8; i = i + 2)
                {
                    int temp;
                    if (data.racing8[i].isPlayer > -1)
                    {
                        // Winner-slot rule used throughout: with the player in slot 0, a win gives
                        // 0 and a loss 1; with the player in slot 1, a win gives 1 and a loss 0.
                        // So a loss advances the opponent.
                        if (data.racing8[i].isPlayer == 0)
                        {
                            temp = iswin ? 0 : 1;
                        }
                        else
                        {
                            temp = iswin ? 1 : 0;
                        }
                        data.racing8[i].winIndex = temp;
                        // Replaces the existing next-round entry instead of adding one, so a
                        // replayed result overwrites the earlier one.
                        data.racing4[Mathf.FloorToInt(i / 2)].teamers[0] = data.racing8[i].teamers[temp];

                        // After a loss the state stays FAIL_16_8, so a further retry comes back to
                        // this same branch.
                        data.playerRacingState = iswin ? PlayerRacingState.RACING_8_4 : PlayerRacingState.FAIL_16_8;
                        if (iswin)
                            data.racing4[Mathf.FloorToInt(i / 2)].isPlayer = 0;
                        break;
                    }
                    else if (data.racing8[i + 1].isPlayer > -1)
                    {
                        if (data.racing8[i + 1].isPlayer == 0)
                        {
                            temp = iswin ? 0 : 1;
                        }
                        else
                        {
                            temp = iswin ? 1 : 0;
                        }
                        data.racing8[i + 1].winIndex = temp;
                        // Same as above for a player in the second match of the pair, writing slot
                        // 1 of the next match.
                        data.racing4[Mathf.FloorToInt(i / 2)].teamers[1] = data.racing8[i + 1].teamers[temp];
                        data.playerRacingState = iswin ? PlayerRacingState.RACING_8_4 : PlayerRacingState.FAIL_16_8;
                        if (iswin)
                            data.racing4[Mathf.FloorToInt(i / 2)].isPlayer = 1;
                        break;
                    }
                }
            }
            else if (data.playerRacingState == PlayerRacingState.REPLAY_8_4 || data.playerRacingState == PlayerRacingState.FAIL_8_4)
            {
                // Quarter-final level: racing4 pairs feed racing2[i / 2] in the same way, with the
                // loop covering i = 0 and i = 2.
                for (int i = 0; i < 4; i = i + 2)
                {
                    if (data.racing4[i].isPlayer > -1)
                    {
                        int temp;
                        if (data.racing4[i].isPlayer == 0)
                        {
                            temp = iswin ? 0 : 1;
                        }
                        else
                        {
                            temp = iswin ? 1 : 0;
                        }
                        data.racing4[i].winIndex = temp;
                        data.racing2[Mathf.FloorToInt(i / 2)].teamers[0] = data.racing4[i].teamers[temp];
                        data.playerRacingState = iswin ? PlayerRacingState.RACING_8_4 : PlayerRacingState.FAIL_8_4;

                        if (iswin)
                        {
                            data.racing2[Mathf.FloorToInt(i / 2)].isPlayer = 0;
                            //填充5-6名数结果
                            int temp_2 = temp == 0 ? 1 : 0;
                            // After the earlier loss, the player was placed in the 5th-6th
                            // bracket. On a replay win, the entry whose headIndex equals the
                            // player's is replaced by the opponent from this match, in slot
                            // temp_2.
                            for (int m = 0; m < data.racing_5_6_1.Count; m++)
                            {
                                for (int k = 0; k < 2; k++)
                                {
                                    if (data.racing_5_6_1[m].teamers[k].headIndex == data.racing4[i].teamers[temp].headIndex)
                                    {
                                        data.racing_5_6_1[m].teamers[k] = data.racing4[i].teamers[temp_2];
                                    }
                                }
                            }
                        }
                        break;
                    }
                    else if (data.racing4[i + 1].isPlayer > -1)
                    {
                        int temp;
                        if (data.racing4[i + 1].isPlayer == 0)
                        {
                            temp = iswin ? 0 : 1;
                        }
                        else
                        {
                            temp = iswin ? 1 : 0;
                        }
                        data.racing4[i + 1].winIndex = temp;
                        data.racing2[Mathf.FloorToInt(i / 2)].teamers[1] = data.racing4[i + 1].teamers[temp];
                        data.playerRacingState = iswin ? PlayerRacingState.RACING_8_4 : PlayerRacingState.FAIL_8_4;
                        if (iswin)
                        {
                            data.racing2[Mathf.FloorToInt(i / 2)].isPlayer = 1;
                            //填充5-6名数结果
                            int temp_2 = temp == 0 ? 1 : 0;
                            for (int m = 0; m < data.racing_5_6_1.Count; m++)
                            {
                                for (int k = 0; k < 2; k++)
                                {
                                    if (data.racing_5_6_1[m].teamers[k].headIndex == data.racing4[i + 1].teamers[temp].headIndex)
                                    {
                                        data.racing_5_6_1[m].teamers[k] = data.racing4[i + 1].teamers[temp_2];
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }
            else if (data.playerRacingState == PlayerRacingState.REPLAY_4_2 || data.playerRacingState == PlayerRacingState.FAIL_4_2)
            {
                // Semi-final level: racing2[0] feeds slot 0 of racing1[0] and racing2[1] feeds
                // slot 1. A replay win also swaps the player out of racing_3_4_1 for the opponent,
                // as above.
                if (data.racing2[0].isPlayer > -1)
                {
                    int temp;
                    if (data.racing2[0].isPlayer == 0)
                    {
                        temp = iswin ? 0 : 1;
                    }
                    else
                    {
                        temp = iswin ? 1 : 0;
                    }
                    data.racing2[0].winIndex = temp;
                    data.racing1[0].teamers[0] = data.racing2[0].teamers[temp];

                    data.playerRacingState = iswin ? PlayerRacingState.RACING_8_4  : PlayerRacingState.FAIL_4_2;
                    if (iswin)
                    {
                        data.racing1[0].isPlayer = 0;
                        //填充3-4名数结果
                        int temp_2 = temp == 0 ? 1 : 0;
                        // Same headIndex search as in the quarter-final replay, over the 3rd-4th
                        // list. Every matching slot in every entry is replaced.
                        for (int m = 0; m < data.racing_3_4_1.Count; m++)
                        {
                            for (int k = 0; k < 2; k++)
                            {
                                if (data.racing_3_4_1[m].teamers[k].headIndex == data.racing2[0].teamers[temp].headIndex)
                                {
                                    data.racing_3_4_1[m].teamers[k] = data.racing2[0].teamers[temp_2];
                                }
                            }
                        }
                    }
                }
                else if (data.racing2[1].isPlayer > -1)
                {
                    int temp;
                    if (data.racing2[1].isPlayer == 0)
                    {
                        temp = iswin ? 0 : 1;
                    }
                    else
                    {
                        temp = iswin ? 1 : 0;
                    }
                    data.racing2[1].winIndex = temp;
                    data.racing1[0].teamers[1] = data.racing2[1].teamers[temp];
                    data.playerRacingState = iswin ? PlayerRacingState.RACING_8_4 : PlayerRacingState.FAIL_4_2;
                    if (iswin)
                    {
                        data.racing1[0].isPlayer = 1;
                        //填充3-4名数结果
                        int temp_2 = temp == 0 ? 1 : 0;
                        for (int m = 0; m < data.racing_3_4_1.Count; m++)
                        {
                            for (int k = 0; k < 2; k++)
                            {
                                if (data.racing_3_4_1[m].teamers[k].headIndex == data.racing2[1].teamers[temp].headIndex)
                                {
                                    data.racing_3_4_1[m].teamers[k] = data.racing2[1].teamers[temp_2];
                                }
                            }
                        }
                    }
                }
            }
            else if (data.playerRacingState == PlayerRacingState.RACING_5_6_1)
            {
                // The loop runs once, with i = 0, pairing racing_5_6_1[0] and racing_5_6_1[1] into
                // a single racing_5_6_2 match.
                for (int i = 0; i < 2; i = i + 2)
                {
                    RacingTeamData temp = new RacingTeamData(-1);
                    // temp.isPlayer is set to the player's slot only on a win; after a loss it is
                    // -1.
                    if (data.racing_5_6_1[i].isPlayer > -1 || data.racing_5_6_1[i + 1].isPlayer > -1)
                    {
                        // A win moves on to the second placement round, and a loss to
                        // RACING_5_6_REPLAY_1.
                        data.playerRacingState = iswin ? PlayerRacingState.RACING_5_6_2 : PlayerRacingState.RACING_5_6_REPLAY_1;
                        if (data.racing_5_6_1[i].isPlayer > -1)
                        {
                            temp.isPlayer = iswin ? 0 : -1;
                            int result;
                            if (data.racing_5_6_1[i].isPlayer == 0)
                            {
                                result = iswin ? 0 : 1;
                            }
                            else
                            {
                                result = iswin ? 1 : 0;
                            }
                            data.racing_5_6_1[i].winIndex = result;
                            temp.teamers.Add(data.racing_5_6_1[i].teamers[result]);
                            // The match without the player is decided at random. Random.Range with
                            // int bounds excludes the upper bound, so it returns 0 or 1.
                            result = UnityEngine.Random.Range(0, 2);
                            data.racing_5_6_1[i + 1].winIndex = result;
                            temp.teamers.Add(data.racing_5_6_1[i + 1].teamers[result]);
                        }
                        else if (data.racing_5_6_1[i + 1].isPlayer > -1)
                        {
                            int result = UnityEngine.Random.Range(0, 2);
                            data.racing_5_6_1[i].winIndex = result;
                            temp.teamers.Add(data.racing_5_6_1[i].teamers[result]);
                            temp.isPlayer = iswin ? 1 : -1;
                            if (data.racing_5_6_1[i + 1].isPlayer == 0)
                            {
                                result = iswin ? 0 : 1;
                            }
                            else
                            {
                                result = iswin ? 1 : 0;
                            }
                            data.racing_5_6_1[i + 1].winIndex = result;
                            temp.teamers.Add(data.racing_5_6_1[i + 1].teamers[result]);
                        }
                    }
                    else
                    {
                        // Neither match has the player, so both results are random.
                        int result = UnityEngine.Random.Range(0, 2);
                        data.racing_5_6_1[i].winIndex = result;
                        temp.teamers.Add(data.racing_5_6_1[i].teamers[result]);
                        result = UnityEngine.Random.Range(0, 2);
                        data.racing_5_6_1[i + 1].winIndex = result;
                        temp.teamers.Add(data.racing_5_6_1[i + 1].teamers[result]);
                    }
                    // Appended, so racing_5_6_2 gains one entry each time this branch runs.
                    data.racing_5_6_2.Add(temp);
                }
            }
            else if (data.playerRacingState == PlayerRacingState.RACING_5_6_REPLAY_1 || data.playerRacingState == PlayerRacingState.RACING_5_6_FAIL_1)
            {
                // Replay of the first placement round. It overwrites only the slot of
                // racing_5_6_2[0] that the player's match feeds; the other slot and the other
                // match are left unchanged.
                data.playerRacingState = iswin ? PlayerRacingState.RACING_5_6_2 : PlayerRacingState.RACING_5_6_REPLAY_1;
                if (data.racing_5_6_1[0].isPlayer > -1)
                {
                    int temp;
                    if (data.racing_5_6_1[0].isPlayer == 0)
                    {
                        temp = iswin ? 0 : 1;
                    }
                    else
                    {
                        temp = iswin ? 1 : 0;
                    }
                    data.racing_5_6_1[0].winIndex = temp;
                    data.racing_5_6_2[0].teamers[0] = data.racing_5_6_1[0].teamers[temp];
                    if (iswin)
                    {
                        data.racing_5_6_2[0].isPlayer = 0;
                    }
                }
                else if (data.racing_5_6_1[1].isPlayer > -1)
                {
                    int temp;
                    if (data.racing_5_6_1[1].isPlayer == 0)
                    {
                        temp = iswin ? 0 : 1;
                    }
                    else
                    {
                        temp = iswin ? 1 : 0;
                    }
                    data.racing_5_6_1[1].winIndex = temp;
                    data.racing_5_6_2[0].teamers[1] = data.racing_5_6_1[1].teamers[temp];
                    if (iswin)
                    {
                        data.racing_5_6_2[0].isPlayer = 1;
                    }
                }
            }
            else if (data.playerRacingState == PlayerRacingState.RACING_5_6_2 || data.playerRacingState == PlayerRacingState.RACING_5_6_REPLAY_2 || data.playerRacingState == PlayerRacingState.RACING_5_6_FAIL_2)
            {
                int temp;
                // 5th-6th placement final. Any isPlayer other than 0 is handled as the player
                // being in slot 1, and the winner is stored in winer5_6.
                if (data.racing_5_6_2[0].isPlayer == 0)
                {
                    temp = iswin ? 0 : 1;
                }
                else
                {
                    temp = iswin ? 1 : 0;
                }
                data.racing_5_6_2[0].winIndex = temp;
                data.winer5_6 = data.racing_5_6_2[0].teamers[temp];
                // A win ends at RACING_5_6_WIN. A loss sets RACING_5_6_FAIL_2, which enters this
                // branch again on a retry.
                data.playerRacingState = iswin ? PlayerRacingState.RACING_5_6_WIN : PlayerRacingState.RACING_5_6_FAIL_2;
            }
            else if (data.playerRacingState == PlayerRacingState.RACING_3_4 || data.playerRacingState == PlayerRacingState.RACING_3_4_FAIL || data.playerRacingState == PlayerRacingState.RACING_3_4_REPLAY)
            {
                int temp;
                // Same rule for the 3rd-4th match, whose winner goes to winer3_4. A loss sets
                // RACING_3_4_FAIL, which this branch accepts again.
                if (data.racing_3_4_1[0].isPlayer == 0)
                {
                    temp = iswin ? 0 : 1;
                }
                else
                {
                    temp = iswin ? 1 : 0;
                }
                data.racing_3_4_1[0].winIndex = temp;
                data.winer3_4 = data.racing_3_4_1[0].teamers[temp];
                data.playerRacingState = iswin ? PlayerRacingState.RACING_3_4_WIN : PlayerRacingState.RACING_3_4_FAIL;
            }
            else
            {
                // Fresh round. The first empty list among racing4, racing2 and racing1 shows which
                // round was just raced, and that list is filled from the round before it.
                if (data.racing4.Count == 0)
                {
                    // Builds racing4 from racing8. Four iterations, i = 0, 2, 4 and 6, each add
                    // one match of two winners. Example: the winners of racing8[2] and racing8[3]
                    // form racing4[1].
                    for (int i = 0; i < 8; i = i + 2)
                    {
                        RacingTeamData temp = new RacingTeamData(-1);
                        //自己派系判定
                        if (data.racing8[i].isPlayer > -1 || data.racing8[i + 1].isPlayer > -1)
                        {
                            // Only the pair that holds the player sets the state: RACING_8_4 on a
                            // win, FAIL_16_8 on a loss.
                            data.playerRacingState = iswin ? PlayerRacingState.RACING_8_4 : PlayerRacingState.FAIL_16_8;
                            if (data.racing8[i].isPlayer > -1)
                            {
                                // The player's slot in the new match is 0 because the winner of
                                // racing8[i] goes first. A loss leaves it at -1.
                                temp.isPlayer = iswin ? 0 : -1;
                                int result;
                                if (data.racing8[i].isPlayer == 0)
                                {
                                    result = iswin ? 0 : 1;
                                }
                                else
                                {
                                    result = iswin ? 1 : 0;
                                }
                                data.racing8[i].winIndex = result;
                                temp.teamers.Add(data.racing8[i].teamers[result]);
                                // The other match of the pair is decided at random, giving 0 or 1.
                                result = UnityEngine.Random.Range(0, 2);
                                data.racing8[i + 1].winIndex = result;
                                temp.teamers.Add(data.racing8[i + 1].teamers[result]);
                            }
                            else if (data.racing8[i + 1].isPlayer > -1)
                            {
                                int result = UnityEngine.Random.Range(0, 2);
                                data.racing8[i].winIndex = result;
                                temp.teamers.Add(data.racing8[i].teamers[result]);
                                // Here the player comes from racing8[i+1], so a win places the
                                // player in slot 1.
                                temp.isPlayer = iswin ? 1 : -1;
                                if (data.racing8[i + 1].isPlayer == 0)
                                {
                                    result = iswin ? 0 : 1;
                                }
                                else
                                {
                                    result = iswin ? 1 : 0;
                                }
                                data.racing8[i + 1].winIndex = result;
                                temp.teamers.Add(data.racing8[i + 1].teamers[result]);
                            }
                        }
                        else
                        {
                            int result = UnityEngine.Random.Range(0, 2);
                            data.racing8[i].winIndex = result;
                            temp.teamers.Add(data.racing8[i].teamers[result]);
                            result = UnityEngine.Random.Range(0, 2);
                            data.racing8[i + 1].winIndex = result;
                            temp.teamers.Add(data.racing8[i + 1].teamers[result]);
                        }
                        // One racing4 entry is added per pair, so racing4 ends with four entries
                        // in bracket order.
                        data.racing4.Add(temp);
                    }
                }
                else if (data.racing2.Count == 0)
                {
                    // Losers of the four racing4 matches, collected in match order, form the
                    // 5th-6th bracket.
                    List<Teamer> tempTeamers = new List<Teamer>();
                    for (int i = 0; i < 4; i = i + 2)
                    {
                        RacingTeamData temp = new RacingTeamData(-1);

                        if (data.racing4[i].isPlayer > -1 || data.racing4[i + 1].isPlayer > -1)
                        {
                            data.playerRacingState = iswin ? PlayerRacingState.RACING_8_4 : PlayerRacingState.FAIL_8_4;
                            if (data.racing4[i].isPlayer > -1)
                            {
                                temp.isPlayer = iswin ? 0 : -1;
                                int result;
                                if (data.racing4[i].isPlayer == 0)
                                {
                                    result = iswin ? 0 : 1;
                                }
                                else
                                {
                                    result = iswin ? 1 : 0;
                                }
                                data.racing4[i].winIndex = result;
                                temp.teamers.Add(data.racing4[i].teamers[result]);
                                // result_2 is the losing slot: 0 becomes 1 and 1 becomes 0.
                                int result_2 = result == 0 ? 1 : 0;
                                tempTeamers.Add(data.racing4[i].teamers[result_2]);

                                result = UnityEngine.Random.Range(0, 2);
                                data.racing4[i + 1].winIndex = result;
                                temp.teamers.Add(data.racing4[i + 1].teamers[result]);
                                result_2 = result == 0 ? 1 : 0;
                                tempTeamers.Add(data.racing4[i + 1].teamers[result_2]);
                            }
                            else if (data.racing4[i + 1].isPlayer > -1)
                            {
                                int result = UnityEngine.Random.Range(0, 2);
                                data.racing4[i].winIndex = result;
                                temp.teamers.Add(data.racing4[i].teamers[result]);
                                temp.isPlayer = iswin ? 1 : -1;
                                int result_2 = result == 0 ? 1 : 0;
                                tempTeamers.Add(data.racing4[i].teamers[result_2]);
                                if (data.racing4[i + 1].isPlayer == 0)
                                {
                                    result = iswin ? 0 : 1;
                                }
                                else
                                {
                                    result = iswin ? 1 : 0;
                                }
                                data.racing4[i + 1].winIndex = result;
                                temp.teamers.Add(data.racing4[i + 1].teamers[result]);
                                result_2 = result == 0 ? 1 : 0;
                                tempTeamers.Add(data.racing4[i + 1].teamers[result_2]);
                            }
                        }
                        else
                        {
                            int result = UnityEngine.Random.Range(0, 2);
                            int result_2 = result == 0 ? 1 : 0;
                            data.racing4[i].winIndex = result;
                            tempTeamers.Add(data.racing4[i].teamers[result_2]);
                            temp.teamers.Add(data.racing4[i].teamers[result]);
                            result = UnityEngine.Random.Range(0, 2);
                            result_2 = result == 0 ? 1 : 0;
                            data.racing4[i + 1].winIndex = result;
                            temp.teamers.Add(data.racing4[i + 1].teamers[result]);
                            tempTeamers.Add(data.racing4[i + 1].teamers[result_2]);
                        }
                        data.racing2.Add(temp);
                    }
                    // Pairs the losers. The losers of racing4[0] and racing4[1] meet in
                    // racing_5_6_1[0], and those of racing4[2] and racing4[3] meet in
                    // racing_5_6_1[1].
                    List<RacingTeamData> all_2 = new List<RacingTeamData>();
                    for (int i = 0; i < 2; i++)
                    {
                        RacingTeamData two = new RacingTeamData(-1);
                        two.teamers.Add(tempTeamers[i * 2]);
                        two.teamers.Add(tempTeamers[i * 2 + 1]);
                        // Among the losers, the player is recognised by headIndex 0 rather than by
                        // an isPlayer flag. A match with no such teamer keeps isPlayer at whatever
                        // the constructor set.
                        if (tempTeamers[i * 2].headIndex == 0)
                        {
                            two.isPlayer = 0;
                        }
                        else if (tempTeamers[i * 2 + 1].headIndex == 0)
                        {
                            two.isPlayer = 1;
                        }
                        all_2.Add(two);
                    }
                    // Replaces any previous placement list instead of appending to it.
                    data.racing_5_6_1 = all_2;
                }
                else if (data.racing1.Count == 0)
                {
                    // Builds the final, racing1[0], from the two racing2 winners; the two losers
                    // go to racing_3_4_1.
                    List<Teamer> tempTeamers = new List<Teamer>();
                    RacingTeamData temp = new RacingTeamData(-1);
                    if (data.racing2[0].isPlayer > -1 || data.racing2[1].isPlayer > -1)
                    {
                        data.playerRacingState = iswin ? PlayerRacingState.RACING_8_4 : PlayerRacingState.FAIL_4_2;
                        if (data.racing2[0].isPlayer > -1)
                        {
                            int result;
                            if (data.racing2[0].isPlayer == 0)
                            {
                                result = iswin ? 0 : 1;
                            }
                            else
                            {
                                result = iswin ? 1 : 0;
                            }
                            data.racing2[0].winIndex = result;
                            temp.teamers.Add(data.racing2[0].teamers[result]);
                            temp.isPlayer = iswin ? 0 : -1;
                            int result_2 = result == 0 ? 1 : 0;
                            // The semi-final loser is kept for the 3rd-4th match in the same order
                            // as the matches, racing2[0] first.
                            tempTeamers.Add(data.racing2[0].teamers[result_2]);

                            result = UnityEngine.Random.Range(0, 2);
                            data.racing2[1].winIndex = result;
                            temp.teamers.Add(data.racing2[1].teamers[result]);
                            result_2 = result == 0 ? 1 : 0;
                            tempTeamers.Add(data.racing2[1].teamers[result_2]);
                        }
                        else if (data.racing2[1].isPlayer > -1)
                        {
                            int result = UnityEngine.Random.Range(0, 2);
                            data.racing2[0].winIndex = result;
                            temp.teamers.Add(data.racing2[0].teamers[result]);
                            temp.isPlayer = iswin ? 1 : -1;
                            int result_2 = result == 0 ? 1 : 0;
                            tempTeamers.Add(data.racing2[0].teamers[result_2]);

                            if (data.racing2[1].isPlayer == 0)
                            {
                                result = iswin ? 0 : 1;
                            }
                            else
                            {
                                result = iswin ? 1 : 0;
                            }
                            data.racing2[1].winIndex = result;
                            temp.teamers.Add(data.racing2[1].teamers[result]);
                            result_2 = result == 0 ? 1 : 0;
                            tempTeamers.Add(data.racing2[1].teamers[result_2]);
                        }
                    }
                    else
                    {
                        int result = UnityEngine.Random.Range(0, 2);
                        data.racing2[0].winIndex = result;
                        temp.teamers.Add(data.racing2[0].teamers[result]);
                        int result_2 = result == 0 ? 1 : 0;
                        tempTeamers.Add(data.racing2[0].teamers[result_2]);
                        result = UnityEngine.Random.Range(0, 2);
                        data.racing2[1].winIndex = result;
                        temp.teamers.Add(data.racing2[1].teamers[result]);
                        result_2 = result == 0 ? 1 : 0;
                        tempTeamers.Add(data.racing2[1].teamers[result_2]);
                    }
                    // racing1 gets its only entry here, so the next fresh call moves on to
                    // deciding the champion.
                    data.racing1.Add(temp);
                    //决出3-4名数
                    List<RacingTeamData> all_2 = new List<RacingTeamData>();
                    RacingTeamData two = new RacingTeamData(-1);
                    two.teamers.Add(tempTeamers[0]);
                    two.teamers.Add(tempTeamers[1]);
                    // As in the 5th-6th bracket, headIndex 0 marks the player's slot in the
                    // 3rd-4th match.
                    if (tempTeamers[0].headIndex == 0)
                    {
                        two.isPlayer = 0;
                    }
                    else if (tempTeamers[1].headIndex == 0)
                    {
                        two.isPlayer = 1;
                    }
                    all_2.Add(two);
                    data.racing_3_4_1 = all_2;
                }
                else if (data.winer == null || data.playerRacingState == PlayerRacingState.FAIL_2_1 || data.playerRacingState == PlayerRacingState.REPLAY_2_1)
                {
                    //第一轮
                    if (data.racing1[0].isPlayer > -1)
                    {
                        // Player in the final: a win sets RACING_3_4 and a loss FAIL_2_1, which
                        // this same branch accepts on a retry.
                        data.playerRacingState = iswin ? PlayerRacingState.RACING_3_4 : PlayerRacingState.FAIL_2_1;
                        int result;
                        if (data.racing1[0].isPlayer == 0)
                        {
                            result = iswin ? 0 : 1;
                        }
                        else
                        {
                            result = iswin ? 1 : 0;
                        }
                        data.racing1[0].winIndex = result;
                        // winer holds the champion. Once it is set and the state is neither
                        // FAIL_2_1 nor REPLAY_2_1, no branch of the fresh path writes to it again.
                        data.winer = data.racing1[0].teamers[result];
                    }
                    else// 他人决出第一轮
                    {
                        // The player is not in the final, so the champion is picked at random.
                        int result = UnityEngine.Random.Range(0, 2);
                        data.racing1[0].winIndex = result;
                        data.winer = data.racing1[0].teamers[result];
                    }
                }
            }
        }
        //AI选手返回
        private Teamer AiTeamer()
        {
            // temp stays null when no match with the player is found, which triggers the random
            // fallback at the end.
            Teamer temp = null;
            RacingData data;

            // Challenge and group opponents come straight from their mode data, and group retries
            // reuse lastOpponent.
            if (GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                return GameDataMgr.Instance.challengeRacingData.challengeCarTeamer;
            }
            else
            {
                if (GameDataMgr.Instance.playerData.currentRacing == RacingType.GROUP_RACING)
                {
                    if (isRetry == false)
                        return GameDataMgr.Instance.groupMatchData.opponent;
                    else
                        return GameDataMgr.Instance.groupMatchData.lastOpponent;
                }
                // Knockout and city use the same bracket as SetRacingData, and the checks below
                // follow its order. An empty racing4 means the 16-to-8 round is next, an empty
                // racing2 means the 8-to-4 round, and so on. Replay and fail states keep the
                // player in the round they lost.
                data = GameDataMgr.Instance.playerData.currentRacing == RacingType.SUPER_CITY_RACING ? GameDataMgr.Instance.superCityRacingData : GameDataMgr.Instance.knockoutData;
                if (data.playerRacingState == PlayerRacingState.REPLAY_16_8 || data.playerRacingState == PlayerRacingState.FAIL_16_8 || data.racing4.Count == 0)
                {
                    for (int i = 0; i < data.racing8.Count; i++)
                    {
                        if (data.racing8[i].isPlayer != -1)
                        {
                            // In the player's match the opponent is the other slot: isPlayer 0
                            // gives teamers[1], and any other value gives teamers[0].
                            temp = data.racing8[i].isPlayer == 0 ? data.racing8[i].teamers[1] : data.racing8[i].teamers[0];
                            break;
                        }
                    }
                }
                else if ((data.playerRacingState == PlayerRacingState.REPLAY_8_4 ||
                         data.playerRacingState == PlayerRacingState.FAIL_8_4 ||
                         data.racing2.Count == 0) &&
                    //自己没进入3-4、5-6比赛
                        data.playerRacingState != PlayerRacingState.RACING_3_4 && data.playerRacingState != PlayerRacingState.RACING_3_4_FAIL && data.playerRacingState != PlayerRacingState.RACING_3_4_REPLAY &&
                        data.playerRacingState != PlayerRacingState.RACING_5_6_1 && data.playerRacingState != PlayerRacingState.RACING_5_6_REPLAY_1 && data.playerRacingState != PlayerRacingState.RACING_5_6_FAIL_1 &&
                        data.playerRacingState != PlayerRacingState.RACING_5_6_2 && data.playerRacingState != PlayerRacingState.RACING_5_6_REPLAY_2 && data.playerRacingState != PlayerRacingState.RACING_5_6_FAIL_2)
                {
                    // Later rounds also exclude the placement states. A player who dropped into
                    // the 5th-6th or 3rd-4th matches is therefore routed to the placement branches
                    // further down instead of here.
                    for (int i = 0; i < data.racing4.Count; i++)
                    {
                        if (data.racing4[i].isPlayer != -1)
                        {
                            temp = data.racing4[i].isPlayer == 0 ? data.racing4[i].teamers[1] : data.racing4[i].teamers[0];
                            break;
                        }
                    }
                }
                else if ((data.playerRacingState == PlayerRacingState.REPLAY_4_2 ||
                         data.playerRacingState == PlayerRacingState.FAIL_4_2 ||
                         data.racing1.Count == 0) &&
                    //自己没进入3-4、5-6比赛
                        data.playerRacingState != PlayerRacingState.RACING_3_4 && data.playerRacingState != PlayerRacingState.RACING_3_4_FAIL && data.playerRacingState != PlayerRacingState.RACING_3_4_REPLAY &&
                        data.playerRacingState != PlayerRacingState.RACING_5_6_1 && data.playerRacingState != PlayerRacingState.RACING_5_6_REPLAY_1 && data.playerRacingState != PlayerRacingState.RACING_5_6_FAIL_1 &&
                        data.playerRacingState != PlayerRacingState.RACING_5_6_2 && data.playerRacingState != PlayerRacingState.RACING_5_6_REPLAY_2 && data.playerRacingState != PlayerRacingState.RACING_5_6_FAIL_2)
                {
                    // Semi-final opponent, picked from the racing2 match that holds the player.
                    for (int i = 0; i < data.racing2.Count; i++)
                    {
                        if (data.racing2[i].isPlayer != -1)
                        {
                            temp = data.racing2[i].isPlayer == 0 ? data.racing2[i].teamers[1] : data.racing2[i].teamers[0];
                            break;
                        }
                    }
                }
                else if ((data.winer == null || data.playerRacingState == PlayerRacingState.FAIL_2_1 || data.playerRacingState == PlayerRacingState.REPLAY_2_1) &&
                    //自己决出冠军
                        data.playerRacingState != PlayerRacingState.RACING_3_4 && data.playerRacingState != PlayerRacingState.RACING_3_4_FAIL && data.playerRacingState != PlayerRacingState.RACING_3_4_REPLAY &&
                        data.playerRacingState != PlayerRacingState.RACING_5_6_1 && data.playerRacingState != PlayerRacingState.RACING_5_6_REPLAY_1 && data.playerRacingState != PlayerRacingState.RACING_5_6_FAIL_1 &&
                        data.playerRacingState != PlayerRacingState.RACING_5_6_2 && data.playerRacingState != PlayerRacingState.RACING_5_6_REPLAY_2 && data.playerRacingState != PlayerRacingState.RACING_5_6_FAIL_2)
                {
                    // Final opponent, reached while no champion is recorded or after a lost or
                    // replayed final.
                    for (int i = 0; i < data.racing1.Count; i++)
                    {
                        if (data.racing1[i].isPlayer != -1)
                        {
                            temp = data.racing1[i].isPlayer == 0 ? data.racing1[i].teamers[1] : data.racing1[i].teamers[0];
                            break;
                        }
                    }
                }
                else if (data.playerRacingState == PlayerRacingState.RACING_5_6_1 || data.playerRacingState == PlayerRacingState.RACING_5_6_REPLAY_1 || data.playerRacingState == PlayerRacingState.RACING_5_6_FAIL_1)
                {
                    //第一轮
                    for (int i = 0; i < data.racing_5_6_1.Count; i++)
                    {
                        // 5th-6th first round, chosen by state alone, because racing_5_6_1 is
                        // built together with racing2.
                        if (data.racing_5_6_1[i].isPlayer != -1)
                        {
                            temp = data.racing_5_6_1[i].isPlayer == 0 ? data.racing_5_6_1[i].teamers[1] : data.racing_5_6_1[i].teamers[0];
                            break;
                        }
                    }
                }
                else if (data.playerRacingState == PlayerRacingState.RACING_5_6_2 || data.playerRacingState == PlayerRacingState.RACING_5_6_REPLAY_2 || data.playerRacingState == PlayerRacingState.RACING_5_6_FAIL_2)
                {
                    // Second 5th-6th round, read from the racing_5_6_2 entry that holds the
                    // player.
                    for (int i = 0; i < data.racing_5_6_2.Count; i++)
                    {
                        if (data.racing_5_6_2[i].isPlayer != -1)
                        {
                            temp = data.racing_5_6_2[i].isPlayer == 0 ? data.racing_5_6_2[i].teamers[1] : data.racing_5_6_2[i].teamers[0];
                            break;
                        }
                    }
                }
                else if (data.playerRacingState == PlayerRacingState.RACING_3_4 || data.playerRacingState == PlayerRacingState.RACING_3_4_FAIL || data.playerRacingState == PlayerRacingState.RACING_3_4_REPLAY)
                {
                    // 3rd-4th match, read from racing_3_4_1, which is built together with racing1.
                    for (int i = 0; i < data.racing_3_4_1.Count; i++)
                    {
                        if (data.racing_3_4_1[i].isPlayer != -1)
                        {
                            temp = data.racing_3_4_1[i].isPlayer == 0 ? data.racing_3_4_1[i].teamers[1] : data.racing_3_4_1[i].teamers[0];
                            break;
                        }
                    }
                }
            }
            // Fallback when no match holds the player: a random racing8 match and a random slot,
            // each drawn with an exclusive upper bound. Example: with eight matches, the index is
            // 0 to 7 and the slot is 0 or 1.
            if (temp == null)
            {
                int result = UnityEngine.Random.Range(0, data.racing8.Count);
                temp = data.racing8[result].teamers[UnityEngine.Random.Range(0, 2)];
            }
            return temp;
        }
    }
}
