/*
 * Drives one AI-controlled racing car. On Awake it picks a difficulty from saved player progress,
 * places the car at the start path and wires its body trigger, and SetCarInfo then loads the car's
 * stats and the gear configs for the teamer's car. StartRace starts a loop: a shift pointer sweeps
 * down from 71 toward -120 while a ChangeNumber tween raises the speed, and each gear draws a
 * random QTE grade whose target pointer value triggers the next shift. ChangeGear returns the
 * pointer, adds the grade's time bonus and re-enters SpeedUp, so gearNum, aIQTE and the pointer
 * tween fields are state shared across Update frames. Update reads the speed tween to move the
 * car, and touching a FinishTrigger winds everything down.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix_Project
{
    /// <summary>
    /// Pointer values fall as a gear progresses: each sweep runs from minPointer down to
    /// maxPointer, and the QTE band thresholds set in Awake lie between them in decreasing order
    /// (badOne &gt; nice &gt; perfect &gt; just &gt; bad).
    /// </summary>
    public class AICarCtrl: RacingCarBase
    {
        /// <summary>
        /// 难度 0正常（AI正常，玩家正常） -1困难模式（AI正常，玩家困难） -2超级困难模式（AI正常，玩家困难）-3AI困难 -4极难模式(AI困难，玩家困难)
        /// </summary>

        private float            currTime;                  //当前读秒
        /// <summary>
        /// Value the pointer tween ends at; PointerChangeTo sets it together with startNum,
        /// duration and callBack.
        /// </summary>
        private float            targetNum;                 //目标值
        private float            startNum;                  //开始值
        /// <summary>
        /// Seconds elapsed in the current pointer tween; reset to 0 when a tween starts or ends.
        /// </summary>
        private float            time;                      //已经经历的时间
        private float            duration;
        private float            minPointer;
        private float            maxPointer;
        private float            zeroPointer;
        private float            QTE_Start;
        private float            perfectPointer;
        public  float            speed;
        private Action           callBack;                  //缓动改变完后的回调函数
        private mChangeTypeBase  changeText;                //缓动实例
        private ChangeNumber     changeNumber;               //速度缓动
        /// <summary>
        /// Index into raceCarConfigs of the next gear to load; StartRace and each ChangeGear that
        /// gets past its guard increment it, so it runs one ahead of the gear being driven.
        /// </summary>
        private int              gearNum;                    //当前档位序号
        /// <summary>
        /// Proportion read from the racing controller; forward movement is divided by it each
        /// frame.
        /// </summary>
        private float            q;

        public int       difficulty;            //难度等级
        private bool     isStartChange;         //开始变化
        private bool     isRacing;
        private MsplineMove spMove;
        private BodyCollision bodyCollision;
        /// <summary>
        /// Seconds counted while isRacing is true; not advanced in guide mode.
        /// </summary>
        private float        racingTime;

        /// <summary>
        /// Pointer thresholds that split the sweep into QTE bands; GetAIQTEData picks a random
        /// shift point inside the band of the drawn grade.
        /// </summary>
        private float         badOne;
        private float         nice;
        private float         perfect;
        private float         just;
        private float         bad;

        /// <summary>
        /// Gear configs for this car only, kept in the order of the global list; entry i is the
        /// gear used when gearNum equals i.
        /// </summary>
        private List<RaceCarConfig> raceCarConfigs;
        private Teamer            teamer;
        /// <summary>
        /// Grade and shift point for the gear currently sweeping; redrawn at race start and on
        /// every ChangeGear that runs.
        /// </summary>
        AIQTEData  aIQTE;
        RacingCarData  carData;
        GameObject path;

        /// <summary>
        /// Enables movement in UpdateSpeed; set by StartRace and cleared only when the finish speed
        /// tween completes.
        /// </summary>
        private bool isRun;
        private Animator wheelAnim;
        public bool isGuide;
        /// <summary>
        /// 当前档位是否需要切换
        /// </summary>
        private bool isChangeGear;
        /// <summary>
        /// Sets the fixed pointer layout, chooses difficulty, attaches movement and collision
        /// components and moves the car to the start path; it runs before SetCarInfo, so no car
        /// data is read here.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            changeNumber = gameObject.AddComponent<ChangeNumber>();
            wheelAnim = transform.Find("CAR/Wheel").GetComponent<Animator>();
            currTime = 119.5f;
            startNum = 119.5f;
            minPointer = 71f;
            maxPointer = -120f;
            QTE_Start = -27.7f;
            zeroPointer = 119.5f;
            perfectPointer = -55f;
            badOne = -45.8f;
            nice = -63.6f;
            perfect = -67.2f;
            just = -91.2f;
            bad = -119.2f;
            q = RacingMgr.Instance.racingCtrl.proportion;

            // Challenge races pick difficulty from win count: fewer than 3 wins gives -4, 3 to 9
            // gives -3, and 10 or more gives 0.
            if (GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                if (GameDataMgr.Instance.challengeRacingData.winCount < 3)
                {
                    difficulty = -4;
                }
                else if (GameDataMgr.Instance.challengeRacingData.winCount >= 3 && GameDataMgr.Instance.challengeRacingData.winCount < 10)
                {
                    difficulty = -3;
                }
                else
                {
                    difficulty = 0;
                }
            }
            else
            {
                // Group racing with newPlerCount below 3 gives -4; otherwise racingFailNum
                // decides: 0 or 1 gives 0, 2 gives -1, and any other value, 3 and above included,
                // gives -2.
                if (GameDataMgr.Instance.playerData.currentRacing == RacingType.GROUP_RACING && GameDataMgr.Instance.groupMatchData.newPlerCount < 3)
                {
                    difficulty = -4;
                }
                else
                {
                    switch (GameDataMgr.Instance.playerData.racingFailNum)
                    {
                        case 0:
                        case 1:
                            difficulty = 0;
                            break;
                        case 2:
                            difficulty = -1;
                            break;
                        case 3:
                            difficulty = -2;
                            break;
                        default:
                            difficulty = -2;
                            break;
                    }
                }
            }            
            gearNum = 0;       

            // Reuses an MsplineMove already on the object or adds one; Init runs in both cases.
            spMove = gameObject.GetComponent<MsplineMove>();
            if (spMove == null)
            {
                spMove = gameObject.AddComponent<MsplineMove>();
            }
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
            // The trigger callbacks route body collisions to TriggerEnter, which is how the finish
            // line is detected.
            if (bodyCollision != null)
                bodyCollision.Init(TriggerEnter, TriggerExit);

            //根据赛车不同的位置信息设置移动的路线   
            path = RacingMgr.Instance.FindPath("race_start_2");
            // Puts the car on the start path's first point so the later path move begins there.
            transform.position = path.transform.GetChild(0).position;
        }

        /// <summary>
        /// 设置赛车数据
        /// </summary>
        public void SetCarInfo(Teamer _teamer)
        {
            teamer = _teamer;
            carData = new RacingCarData();
            raceCarConfigs = new List<RaceCarConfig>();
            // With a null teamer the config list stays empty, while StartRace reads
            // raceCarConfigs[0], so it needs a teamer whose car has at least one config.
            if (teamer != null)
            {
                // Each stat arrives as a string; upTopspeed is later added to every gear's top
                // speed and decTime subtracted from every gear's speed-up time.
                carData.qte = float.Parse(teamer.carData.qte);
                carData.acceTime = float.Parse(teamer.carData.acceTime);
                carData.decAcceTime = float.Parse(teamer.carData.decAcceTime);
                carData.decTime = float.Parse(teamer.carData.decTime);
                carData.maxAcceTime = float.Parse(teamer.carData.maxAcceTime);
                carData.maxQte = float.Parse(teamer.carData.maxQte);
                carData.maxTopspeed = float.Parse(teamer.carData.maxTopspeed);
                carData.speedRatio = float.Parse(teamer.carData.speedRatio);
                carData.topSpeed = float.Parse(teamer.carData.topSpeed);
                carData.upTopspeed = float.Parse(teamer.carData.upTopspeed);
                for (int i = 0; i < GameDataMgr.Instance.raceCarConfigs.Count; i++)
                {
                    // CarId is matched against carIndex + 1, so car index 0 selects configs with
                    // CarId 1.
                    if (GameDataMgr.Instance.raceCarConfigs[i].CarId == teamer.carIndex + 1)
                    {
                        raceCarConfigs.Add(GameDataMgr.Instance.raceCarConfigs[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 移动到起点
        /// </summary>
        public void MoveToRace()
        {
            wheelAnim.Play("Wheel_Rotation");
            var pathData = new PathData();
            pathData.pathGo.Add(path);
            // Runs when the path move ends: straightens the car, announces arrival through the
            // event system and freezes the wheel animation until the race starts.
            pathData.callAction = () => {
                transform.eulerAngles = Vector3.zero;
                EventMgr.Instance.DispatchEvent("PLAYER_CAR_ARRIVED", null);
                wheelAnim.speed = 0;
            };
            StartMove(pathData);
        }

        /// <summary>
        /// 出发
        /// </summary>
        public void StartMove(PathData pathData)
        {
            spMove.CreateRoadPath(pathData.pathGo, pathData.callAction, false, false);
        }

        /// <summary>
        /// 比赛出发
        /// </summary>
        public void StartRace()
        {
            isRun = true;
            isRacing = true;
            // The pointer starts from the top of its range, so the first sweep covers the full
            // span down to maxPointer.
            currTime = minPointer;

            //方案1：总的速度
            float toTopSpeed = (float.Parse(raceCarConfigs[gearNum].TopSpeed, CultureInfo.InvariantCulture)+ carData.upTopspeed);
            // Gear 0's speed-up time minus decTime, for example SpeedUpTime 3 and decTime 0.5 give
            // 2.5 s; the same value drives the speed tween and the pointer sweep, so both end
            // together.
            float toTopTime = float.Parse(raceCarConfigs[gearNum].SpeedUpTime, CultureInfo.InvariantCulture);
            toTopTime -= carData.decTime;
            // The first grade is drawn before the sweep starts so UpdateText has a shift point to
            // compare against.
            aIQTE = GetAIQTEData();
            //根据当前档位基础数值激情缓动效果
            changeNumber.ChangeTo(null, 0, (int)toTopSpeed, toTopTime);
            // SpeedUp reads gearNum before the increment below, so its isChangeGear check is made
            // against gear 0.
            SpeedUp(toTopTime);
            
            //动画
            wheelAnim.Play("Wheel_Rotation");
            gearNum++;
            PlaySmoke();
        }

        /// <summary>
        /// 升档
        /// </summary>
        private void SpeedUp(float duration, float targetNum = -1)
        {
            // -1 marks no explicit target; no call in this class passes one, so each sweep ends at
            // maxPointer.
            if(targetNum == -1)
            {
                targetNum = maxPointer;
            }

            // Early shifting is armed only while a config after the next one exists. With four
            // configs, shifts into gears 1 and 2 happen at the drawn point, and the shift into
            // gear 3 waits for the sweep's end callback.
            if(gearNum < raceCarConfigs.Count-1)
            {
                isChangeGear = true;
            }

            //读秒指针移动
            PointerChangeTo(targetNum, duration, () => {
                ChangeGear();
                isChangeGear = false;
            }, ChangeType.Linear);
        }

        /// <summary>
        /// Pointer update first, then movement, every frame.
        /// </summary>
        private void Update()
        {
            UpdateText();
            UpdateSpeed();
        }

        /// <summary>
        /// 更新所在位置
        /// </summary>
        private void UpdateSpeed()
        {           
            if (!isRun || isGuide)
                return;

            // The animator gets the speed from the previous frame, since speed is refreshed only
            // after this.
            if (wheelAnim != null)
            {
                wheelAnim.speed = speed;
            }
            // speed follows the ChangeNumber tween value, which StartRace, ChangeGear and Finished
            // drive, floored at 0.
            speed = changeNumber.currTime;

            if (speed < 0)
            {
                speed = 0;
            }
            
            // Distance per frame is speed × 0.2777778 × deltaTime ÷ q along the car's own forward
            // axis; speed 100, q 1 and a 0.02 s frame move it about 0.56 units.
            transform.Translate(Vector3.forward * speed * 0.2777778f * Time.deltaTime * (1/q));
        }

        /// <summary>
        /// 更新文本
        /// </summary>
        private void UpdateText()
        {
            if (isGuide)
                return;

            if (isRacing)
            {
                racingTime += Time.deltaTime;
            }
            //指针运动开始了
            if (isStartChange)
            {
                time += Time.deltaTime;
                // On completion the pointer snaps to the exact target, and isStartChange is
                // cleared before the callback so a new tween started inside it, as ChangeGear and
                // SpeedUp do, stays active.
                if (time >= duration)
                {
                    //动画时间已经完成
                    currTime = targetNum;
                    startNum = targetNum;
                    time = 0;
                    isStartChange = false;
                    callBack?.Invoke();
                }
                else
                {
                    //当前所在的数值
                    float curr = startNum + changeText.ChangeText(time);
                    // An unchanged value returns early and skips the shift check for this frame.
                    if (curr == currTime)
                        return;
                    currTime = curr;

                    //判断是否切档
                    if (isChangeGear)
                    {
                       // Because the pointer falls, the shift fires on the first frame it crosses
                       // below the drawn point; ChangeGear then starts the return tween from the
                       // current position, replacing this sweep and its end callback.
                       if (currTime <= aIQTE.nextTarget && gearNum < raceCarConfigs.Count)
                        {
                            ChangeGear();
                            isChangeGear = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 切档
        /// </summary>
        private void ChangeGear()
        {
            // Guards the end-of-sweep callback once the last gear has been loaded.
            if (gearNum >= raceCarConfigs.Count)
                return;

            float upTime = 0;
            // gearNum already points past the gear just finished, so these values belong to the
            // gear being entered.
            float toTopSpeed = (float.Parse(raceCarConfigs[gearNum].TopSpeed, CultureInfo.InvariantCulture) + carData.upTopspeed);
            float QTE = 0;           

            upTime = float.Parse(raceCarConfigs[gearNum].SpeedUpTime, CultureInfo.InvariantCulture);
            upTime -= carData.decTime;

            // The grade's bonus from that gear's config is added to the speed-up time; BadOne has
            // no case and adds 0.
            switch (aIQTE.QTEType)
            {
                case QTEType.Bad:  
                    QTE = float.Parse(raceCarConfigs[gearNum].Bad, CultureInfo.InvariantCulture);
                    break;
                case QTEType.Perfect:
                    QTE = float.Parse(raceCarConfigs[gearNum].Perfect, CultureInfo.InvariantCulture);
                    break;
                case QTEType.Nice:
                    QTE = float.Parse(raceCarConfigs[gearNum].Nice, CultureInfo.InvariantCulture);
                    break;
                case QTEType.Just:
                    QTE = float.Parse(raceCarConfigs[gearNum].Just, CultureInfo.InvariantCulture);
                    break;
            }

            //选取基础加速时间
            upTime += QTE;

            //播放速度指示器上升动画
            changeNumber.ChangeTo(changeNumber.currTime + UnityEngine.Random.Range(3, 5), 0.5f);

            //指针回零
            PointerChangeTo(minPointer, RacingMgr.Instance.racingCtrl.pointerBackTime, () =>
            {                
                // Before this, a 0.5 s bump of 3 or 4 is played, since int Random.Range excludes
                // its upper bound. Once the pointer is back at minPointer, the new sweep and the
                // climb to the gear's top speed share upTime, so they end together.
                SpeedUp(upTime);
                changeNumber.ChangeTo((int)toTopSpeed, upTime);
            }, ChangeType.Linear);
            // The next grade is drawn now for the sweep that follows the return, and gearNum moves
            // on to the following config.
            aIQTE = GetAIQTEData();
            gearNum++;
        }

        /// <summary>
        /// Starts from currTime rather than the previous target, so an interrupted tween continues
        /// from where the pointer is; it replaces any running tween and its callback. A changeType
        /// with no case keeps the previous changeText.
        /// </summary>
        private void PointerChangeTo(float targetNum, float duration, Action callBack = null, ChangeType changeType = ChangeType.Linear)
        {
            //赋值
            this.targetNum = targetNum;
            startNum = currTime;
            this.duration = duration;
            this.callBack = callBack;
            time = 0;
            isStartChange = true;
            switch (changeType)
            {
                case ChangeType.Linear:
                    changeText = new mLinearType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easein:
                    changeText = new mEaseinType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easeout:
                    changeText = new mEaseoutType(startNum, targetNum, duration);
                    break;
            }
        }

        /// <summary>
        /// 获取QTE结果
        /// 难度 0正常（AI正常，玩家正常） -1困难模式（AI正常，玩家困难） -2超级困难模式（AI正常，玩家困难）-3AI困难 -4极难模式(AI困难，玩家困难)
        /// </summary>

        private QTEType GetQTEResult()
        {
            // Draws one uniform value in [0,1] and walks cumulative bands Perfect, Nice, Just,
            // Bad; anything above their sum is BadOne. A difficulty outside the five listed values
            // returns Bad.
            QTEType QTE = QTEType.Bad;

            float Perfectp;
            float Nicep;
            float Justp;
            float Badp;

            float currP = UnityEngine.Random.Range(0f, 1f);

            if (difficulty == 0)
            {
                // Cumulative bounds 0.67, 0.85, 0.90, 0.90: Bad never occurs and BadOne takes the
                // top 10%.
                Perfectp = 0.67f;
                Nicep    = 0.18f;
                Justp    = 0.05f;
                Badp     = 0f;

                if (currP < Perfectp)
                {
                    QTE = QTEType.Perfect;
                }
                else if (currP < Perfectp + Nicep)
                {
                    QTE = QTEType.Nice;
                }
                else if (currP < Perfectp + Nicep + Justp)
                {
                    QTE = QTEType.Just;
                }
                else if (currP < Perfectp + Nicep + Justp + Badp)
                {
                    QTE = QTEType.Bad;
                }
                else
                {
                    QTE = QTEType.BadOne;
                }
            }
            else if (difficulty == -1)
            {
                // Cumulative bounds 0.53, 0.68, 0.76, 0.81, leaving 19% BadOne.
                Perfectp = 0.53f;
                Nicep = 0.15f;
                Justp = 0.08f;
                Badp = 0.05f;
                if (currP < Perfectp)
                {
                    QTE = QTEType.Perfect;
                }
                else if (currP < Perfectp + Nicep)
                {
                    QTE = QTEType.Nice;
                }
                else if (currP < Perfectp + Nicep + Justp)
                {
                    QTE = QTEType.Just;
                }
                else if (currP < Perfectp + Nicep + Justp + Badp)
                {
                    QTE = QTEType.Bad;
                }
                else
                {
                    QTE = QTEType.BadOne;
                }
            }
            else if (difficulty == -2)
            {
                // Cumulative bounds 0.15, 0.25, 0.53, 0.63, leaving 37% BadOne.
                Perfectp = 0.15f;
                Nicep = 0.10f;
                Justp = 0.28f;
                Badp = 0.1f;
                if (currP < Perfectp)
                {
                    QTE = QTEType.Perfect;
                }
                else if (currP < Perfectp + Nicep)
                {
                    QTE = QTEType.Nice;
                }
                else if (currP < Perfectp + Nicep + Justp)
                {
                    QTE = QTEType.Just;
                }
                else if (currP < Perfectp + Nicep + Justp + Badp)
                {
                    QTE = QTEType.Bad;
                }
                else
                {
                    QTE = QTEType.BadOne;
                }
            }
            else if (difficulty == -3)
            {
                // Cumulative bounds 0.08, 0.20, 0.55, 0.70, leaving 30% BadOne.
                Perfectp = 0.08f;
                Nicep    = 0.12f;
                Justp    = 0.35f;
                Badp     = 0.15f;
                if (currP < Perfectp)
                {
                    QTE = QTEType.Perfect;
                }
                else if (currP < Perfectp + Nicep)
                {
                    QTE = QTEType.Nice;
                }
                else if (currP < Perfectp + Nicep + Justp)
                {
                    QTE = QTEType.Just;
                }
                else if (currP < Perfectp + Nicep + Justp + Badp)
                {
                    QTE = QTEType.Bad;
                }
                else
                {
                    QTE = QTEType.BadOne;
                }
            }
            else if (difficulty == -4)
            {
                // Perfect and Nice cannot occur; Just below 0.3, Bad below 0.65, and BadOne takes
                // the remaining 35%.
                Perfectp = 0f;
                Nicep    = 0f;
                Justp    = 0.3f;
                Badp     = 0.35f;
                if (currP < Perfectp)
                {
                    QTE = QTEType.Perfect;
                }
                else if (currP < Perfectp + Nicep)
                {
                    QTE = QTEType.Nice;
                }
                else if (currP < Perfectp + Nicep + Justp)
                {
                    QTE = QTEType.Just;
                }
                else if (currP < Perfectp + Nicep + Justp + Badp)
                {
                    QTE = QTEType.Bad;
                }
                else
                {
                    QTE = QTEType.BadOne;
                }
            }
            return QTE;
        }

        /// <summary>
        /// Pairs the drawn grade with a random pointer value inside its band; lower values are
        /// reached later in the sweep, so Bad shifts latest and BadOne earliest. A Perfect draw,
        /// for example, picks a point between -67.2 and -63.6.
        /// </summary>
        private AIQTEData GetAIQTEData()
        {
            AIQTEData data = new AIQTEData();
            data.QTEType = GetQTEResult();
            
            switch(data.QTEType)
            {
                case QTEType.BadOne:
                    // BadOne can shift anywhere from 0 down to -45.8, before any other band is
                    // reached.
                    data.nextTarget = UnityEngine.Random.Range(badOne, 0);
                    break;
                case QTEType.Nice:
                    data.nextTarget = UnityEngine.Random.Range(nice, badOne);
                    break;
                case QTEType.Perfect:
                    data.nextTarget = UnityEngine.Random.Range(perfect, nice);
                    break;
                case QTEType.Just:
                    data.nextTarget = UnityEngine.Random.Range(just, perfect);
                    break;
                case QTEType.Bad:
                    data.nextTarget = UnityEngine.Random.Range(bad, just);
                    break;
            }
            
            return data;
        }
        
        /// <summary>
        /// Only objects tagged FinishTrigger react; entering one ends this car's race.
        /// </summary>
        public void TriggerEnter(Collider other)
        {
            if (other.CompareTag("FinishTrigger"))
            {
                Finished();
            }
        }

        /// <summary>
        /// Registered as the exit callback but has no effect.
        /// </summary>
        public void TriggerExit(Collider other)
        {

        }

        #region RacingEvent

        /// <summary>
        /// Stops the race timer, sends the pointer up to zeroPointer over 1 s and eases speed to 0
        /// over 2 s; movement stops only when that speed tween completes, so the car coasts past
        /// the line while the controller is notified at once.
        /// </summary>
        private void Finished()
        {
            isRacing = false;
            PointerChangeTo(zeroPointer, 1f, null, ChangeType.Linear);
            changeNumber.ChangeTo(0, 2, () => { isRun = false; });

            RacingMgr.Instance.racingCtrl.AICarFinished();
        }

        #endregion
    }

    /// <summary>
    /// Holds one gear's drawn QTE grade and the pointer value at which the car will shift.
    /// </summary>
    public class AIQTEData
    {
        public QTEType QTEType;
        public float nextTarget;
    }
}
