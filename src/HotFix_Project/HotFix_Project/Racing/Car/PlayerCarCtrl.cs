/*
 * Drives the player's race car. On wake it sets up path movement, body trigger callbacks and
 * engine sound, then places the car at the first point of the "race_start_1" path. MoveToRace
 * rolls the car along that path with the wheel animation playing. After that, StartRace lets
 * Update push the car forward each frame at the speed shown by the racing UI. Engine sound follows
 * the player's sound setting and the UI's RPM needle every frame, even before the race starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix_Project
{
    public class PlayerCarCtrl : RacingCarBase
    {
        private MsplineMove spMove;
        private float speed;
        private BodyCollision bodyCollision;
        private GameObject path;
        public RealisticEngineSound_mobile soundEngin = null;
        /// <summary>
        /// Scale taken from the racing controller's proportion. Update divides each frame's
        /// movement by it.
        /// </summary>
        private float q;
        private bool isFinish = false;
        private Animator wheelAnim;
        private bool isRun;
        /// <summary>
        /// While true, Update returns before reading speed, so the car neither moves nor changes
        /// its wheel animation speed.
        /// </summary>
        public bool isGuide;

        protected override void Awake()
        {
            base.Awake();
            spMove = gameObject.GetComponent<MsplineMove>();
            wheelAnim = transform.Find("CAR/Wheel").GetComponent<Animator>();

            if (spMove == null)
            {
                spMove = gameObject.AddComponent<MsplineMove>();
            }
            // Init runs once the component is found or added, so spMove is ready before MoveToRace
            // calls CreateRoadPath.
            spMove.Init();
            var body = transform.Find("bodyTrigger").gameObject;
            if (body != null)
            {
                bodyCollision = body.GetComponent<BodyCollision>();
                if (bodyCollision == null)
                {
                    bodyCollision = body.AddComponent<BodyCollision>();
                }
            }

            if (bodyCollision != null)
                bodyCollision.Init(TriggerEnter, TriggerExit);

            q = RacingMgr.Instance.racingCtrl.proportion;


            //根据赛车不同的位置信息设置移动的路线   
            path = RacingMgr.Instance.FindPath("race_start_1");
            // Placing the car on the path's first child means the MoveToRace path starts where the
            // car already stands.
            transform.position = path.transform.GetChild(0).position;

            soundEngin = gameObject.GetComponent<RealisticEngineSound_mobile>();
            bool isSoundOpen = GameDataMgr.Instance.playerData.isSound;

            if (soundEngin != null)
                soundEngin.enabled = isSoundOpen;
        }

        /// <summary>
        /// 出发
        /// </summary>
        public void StartMove(PathData pathData)
        {
            spMove.CreateRoadPath(pathData.pathGo, pathData.callAction, false, false);
        }

        /// <summary>
        /// 移动到起点
        /// </summary>
        public void MoveToRace(Action call = null)
        {
            var pathData = new PathData();
            pathData.pathGo.Add(path);
            // Runs when the car reaches the end of the path. It resets rotation, runs the caller's
            // callback before broadcasting PLAYER_CAR_ARRIVED, and freezes the wheel animation.
            pathData.callAction = () => {
                transform.eulerAngles = Vector3.zero;
                call?.Invoke();
                EventMgr.Instance.DispatchEvent("PLAYER_CAR_ARRIVED", null);
                wheelAnim.speed = 0;
            };
            wheelAnim.Play("Wheel_Rotation");
            StartMove(pathData);
        }

        /// <summary>
        /// 比赛出发
        /// </summary>
        public void StartRace()
        {
            speed = 0;
            // Setting isRun lets Update start moving the car from a standstill.
            isRun = true;
            PlaySmoke();
        }

        private void Update()
        {
            if (RacingMgr.Instance.racingCtrl != null && RacingMgr.Instance.racingCtrl.gameObject != null && RacingMgr.Instance.racingCtrl.racingActionUI != null && RacingMgr.Instance.racingCtrl.racingActionUI.gameObject != null)
            {
                if (soundEngin != null)
                {
                    bool isSoundOpen = GameDataMgr.Instance.playerData.isSound;

                    if (isSoundOpen)
                    {
                        if (soundEngin.enabled == false)
                            soundEngin.enabled = true;
                    }
                    else
                    {
                        if (soundEngin.enabled == true)
                            soundEngin.enabled = false;
                    }

                    if (soundEngin.enabled && RacingMgr.Instance.racingCtrl.racingActionUI.CurrentRPM != null)
                    {
                        // Interpolates between the two RPM entries by the pointer position. For
                        // example, entries 1000 and 7000 with PointerP 0.5 give 6000 × 0.5 + 1000
                        // = 4000.
                        float currentRpm = (RacingMgr.Instance.racingCtrl.racingActionUI.CurrentRPM[1] - RacingMgr.Instance.racingCtrl.racingActionUI.CurrentRPM[0]);
                        soundEngin.engineCurrentRPM = currentRpm * RacingMgr.Instance.racingCtrl.racingActionUI.PointerP + RacingMgr.Instance.racingCtrl.racingActionUI.CurrentRPM[0];
                    }
                }
            }

            if (gameObject == null)
                return;

            // The sound handling above runs every frame. The movement below runs only after
            // StartRace and outside guide mode.
            if (!isRun || isGuide)
                return;

            speed = RacingMgr.Instance.racingCtrl.racingActionUI.changeNumber.currTime;

            // Clamping keeps the car from moving backwards and the wheel animator from running in
            // reverse.
            if (speed < 0)
            {
                speed = 0;
            }

            wheelAnim.speed = speed;

            if (speed >= 250)
            {
                // Called on every frame that speed is 250 or more.
                GameDataMgr.Instance.AddAchievement("17", 1, true);
            }

            // Moves along the car's local forward axis. For example, speed 100 and q 2 give 100 ×
            // 0.2777778 ÷ 2 ≈ 13.9 units per second.
            transform.Translate(Vector3.forward * speed * 0.2777778f * Time.deltaTime * (1 / q));
        }

        public void TriggerEnter(Collider other)
        {
            if (other.CompareTag("FinishTrigger"))
            {
                isFinish = true;
                RacingMgr.Instance.racingCtrl.PlayerCarFinished();
            }
        }

        public void TriggerExit(Collider other)
        {

        }
    }
}
