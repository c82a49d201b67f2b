/*
 * Runs a six-slice prize wheel. Awake refreshes the lucky data, builds the award table and weights
 * for the player's progress, labels each slice, shows the remaining chances, and lets the wheel
 * creep slowly while idle. StartTurn checks for a chance and shows an ad. The ad callback picks
 * the prize by weight before the wheel moves, chooses a random stop angle inside that prize's
 * slice, and resets the spin state. Update then speeds the wheel up, slows it in stages and eases
 * it onto the angle, after which GetAward shows the reward, spends a chance and restores the
 * buttons.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

namespace HotFix_Project
{
    public class LuckyTurntable_UICtrl : UICtrl
    {
        Transform turnTable;
        List<Award> awards;
        Award award;

        /// <summary>
        /// Z angle in degrees where the wheel should stop, always inside the chosen award's
        /// 60-degree slice.
        /// </summary>
        float targetAngle;

        /// <summary>
        /// Current spin speed in degrees per second.
        /// </summary>
        float rotateSpeed;
        float maxSpeed;
        /// <summary>
        /// speedChangeTime is a third of the random spin time. speedDelTime is the acceleration
        /// that takes the speed from its start to maxSpeed in that time.
        /// </summary>
        float speedChangeTime;
        float speedDelTime;
        /// <summary>
        /// Current rate of speed change. It is positive while speeding up and negative once
        /// maxSpeed has been reached.
        /// </summary>
        float speedDelNow;
        /// <summary>
        /// firstSpeedDec is set once the speed falls into the 200 to 400 band. lastSpeedDec starts
        /// the final approach to the target angle.
        /// </summary>
        bool firstSpeedDec;
        bool lastSpeedDec;
        public Button startBtn;
        public Button closeBtn;
        GameObject unsedBtnGo;
        Text chanceText;
        RectTransform timesRect;

        /// <summary>
        /// isTurning is true while a spin runs. canTurning allows the idle creep and is cleared by
        /// the first spin, so the wheel stays still between later spins.
        /// </summary>
        bool isTurning;
        bool canTurning;

        /// <summary>
        /// rotNum is the degrees turned in this spin. rotCount is the next threshold for a tick
        /// sound, and countNum is the spacing between ticks.
        /// </summary>
        float rotNum;
        int rotCount;
        int countNum;
        /// <summary>
        /// Percentage weights that line up with awards by index and add up to 100.
        /// </summary>
        List<int> pro;
        public override void Awake()
        {
            base.Awake();

            turnTable = view["Content/Turntable"].transform;
            startBtn = view["Content/AD_Button"].GetComponent<Button>();
            unsedBtnGo = view["Content/Unused_Button"];
            closeBtn = view["Content/Title/CloseButton"].GetComponent<Button>();
            chanceText = view["Content/Times/Text"].GetComponent<Text>();
            timesRect = view["Content/Times"].GetComponent<RectTransform>();


            startBtn.onClick.AddListener(StartTurn);
            closeBtn.onClick.AddListener(Close);

            // Runs before SetChance so that the chance count shown is already up to date.
            GameDataMgr.Instance.UpdateLuckyData();

            SetAwards();
            SetChance();
            canTurning = true;
            countNum = 50;
            // The home screen's normal UI is hidden while the wheel is open, and Close shows it
            // again.
            UIMgr.Instance.homeUI?.HideNomalUI();
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            startBtn.onClick.RemoveAllListeners();
            closeBtn.onClick.RemoveAllListeners();
        }

        public override void Close()
        {
            base.Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        void SetAwards()
        {
            Sprite AwardIcon(AWARD_TYPE type)
            {
                switch(type)
                {
                    case AWARD_TYPE.DIAMOND:
                        return GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/Diamond.png");
                    case AWARD_TYPE.PART_1:
                        return GameMgr.Instance.gamePool.GetSprite("Sprite/Part1.png");
                    case AWARD_TYPE.PART_2:
                        return GameMgr.Instance.gamePool.GetSprite("Sprite/Part2.png");
                    case AWARD_TYPE.PART_3:
                        return GameMgr.Instance.gamePool.GetSprite("Sprite/Part3.png");
                    default:
                        return GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/GoldSmall.png");

                }
            }

            if (GameDataMgr.Instance.playerData.guideData.isRacing)
            {
                // Money scales with GameDataMgr.Average and the popularity multiplier. Part
                // amounts depend on how many racing cars are unlocked: up to 3 gives 100, 4 or 5
                // gives 200, and more gives 300.
                long money = (long)(GameDataMgr.Instance.Average() * 10 * GameDataMgr.Instance.GetMoneyByPopularty());
                int partNum;
                if (GameDataMgr.Instance.playerData.racingCarUnlockIndex.Count <= 3)
                {
                    partNum = 100;
                }
                else if (GameDataMgr.Instance.playerData.racingCarUnlockIndex.Count <= 5)
                {
                    partNum = 200;
                }
                else
                {
                    partNum = 300;
                }
                // Slice i covers angles i*60 to i*60+60, and its index is the turntable child that
                // is highlighted.
                awards = new List<Award>
                {
                    new Award( AWARD_TYPE.DIAMOND, 5, 0, 60, 0),
                    new Award( AWARD_TYPE.PART_1, partNum, 60, 120, 1),
                    new Award( AWARD_TYPE.DIAMOND, 10, 120, 180, 2),
                    new Award( AWARD_TYPE.PART_2, partNum, 180, 240, 3),
                    new Award( AWARD_TYPE.MONEY, money, 240, 300, 4),
                    new Award( AWARD_TYPE.PART_3, partNum, 300, 360, 5)
                };
                // Weights 20, 20, 10, 20, 10, 20: each part slice is twice as likely as either
                // diamond slice or the money slice.
                pro = new List<int>() { 20, 20, 10, 20, 10, 20 };
            }
            else
            {
                awards = new List<Award>
                {
                    new Award( AWARD_TYPE.DIAMOND, 5, 0, 60, 0),
                    new Award( AWARD_TYPE.MONEY, 1000, 60, 120, 1),
                    new Award( AWARD_TYPE.DIAMOND, 8, 120, 180, 2),
                    new Award( AWARD_TYPE.MONEY, 2000, 180, 240, 3),
                    new Award( AWARD_TYPE.DIAMOND, 10, 240, 300, 4),
                    new Award( AWARD_TYPE.MONEY, 3000, 300, 360, 5)
                };
                pro = new List<int>() { 30, 30, 15, 15, 5, 5};
            }
            
            // Children are matched to awards by position, so the turntable needs at most six
            // children, in slice order.
            for (int i = 0; i < turnTable.childCount; i++)
            {
                turnTable.GetChild(i).Find("Reward/Text").GetComponent<Text>().text = GameUtils.NumToStr(awards[i].num);
                turnTable.GetChild(i).Find("Reward").GetComponent<Image>().overrideSprite = AwardIcon(awards[i].TYPE);
            }
        }

        void SetChance()
        {
            chanceText.text = GameDataMgr.Instance.playerData.luckyData.chanceNum.ToString();
            LayoutRebuilder.ForceRebuildLayoutImmediate(timesRect);
            // No chances left hides the start button and shows the unused one. Debug mode forces
            // the start button back on.
            if(GameDataMgr.Instance.playerData.luckyData.chanceNum <= 0)
            {
                SetButtonEnable(false);
            }
            if (GameLaunch.Instance.isDebug)
            {
                SetButtonEnable(true);
            }
        }

        void SetButtonEnable(bool b)
        {
            startBtn.gameObject.SetActive(b);
            unsedBtnGo.SetActive(!b);
        }

        public void StartTurn()
        {
            // Debug mode spins without chances. GetAward still subtracts one, so the count can go
            // below zero there.
            if (GameDataMgr.Instance.playerData.luckyData.chanceNum < 1 && !GameLaunch.Instance.isDebug)
                return;

            // The spin only starts from the ad callback.
            ADMgr.Instance.ShowAD(ShowADCallBack);
        }

        /// <summary>
        /// Example trace: picking award index 3 makes targetAngle fall between 180 and 240, say
        /// 205. With maxSpeed 550 and a time of 3, speedChangeTime is 1 and speedDelTime is
        /// (550-50)/1 = 500 degrees per second squared.
        /// </summary>
        void ShowADCallBack()
        {
            SetButtonEnable(false);
            closeBtn.gameObject.SetActive(false);

            award = GetRandomAward();
            Debugger.Log("本次随机的奖品为:[" + award.TYPE.ToString()+ "],数量为[" + GameUtils.NumToStr(award.num) + "]");
            targetAngle = UnityEngine.Random.Range(award.minAngle, award.maxAngle);
            rotateSpeed = 50;
            maxSpeed = UnityEngine.Random.Range(450f, 650f);
            float time = UnityEngine.Random.Range(2.5f, 3f);
            speedChangeTime = time / 3;
            speedDelTime = (maxSpeed - rotateSpeed) / speedChangeTime;
            speedDelNow = speedDelTime;
            firstSpeedDec = false;
            lastSpeedDec = false;
            isTurning = true;
            canTurning = false;
            // Clears the highlight left by the previous spin.
            foreach(Transform tran in turnTable)
            {
                tran.Find("Select").gameObject.SetActive(false);
            }
            rotNum = 0;
            rotCount = countNum;

            // Each spin adds one point of progress to missions 52, 53 and 54.
            GameDataMgr.Instance.AddMission("52", 1, true);
            GameDataMgr.Instance.AddMission("53", 1, true);
            GameDataMgr.Instance.AddMission("54", 1, true);
        }

        /// <summary>
        /// The phases are: speed up at speedDelNow until maxSpeed, then slow at a fifth of that
        /// rate; that rate is divided by 1.5 once in the 200 to 400 band; the speed is held at 100
        /// at least; and the final approach begins once the target is ahead.
        /// </summary>
        void Update()
        {
            if(isTurning)
            {
                if (lastSpeedDec)//速度缓慢递减阶段
                {
                    // Final approach. Within 7.5 degrees of the target the speed drops every
                    // frame, divided by 1.25 above 20 and reduced by 0.75 below that, and never
                    // goes under 3.5 so the wheel still reaches the target. Further away it decays
                    // by half its value each second.
                    float diffAngle = Mathf.Abs(targetAngle - turnTable.localEulerAngles.z);
                    if (diffAngle <= 7.5f)
                    {
                        if (rotateSpeed > 20)
                        {
                            rotateSpeed /= 1.25f;
                        }
                        else
                        {
                            rotateSpeed -= 0.75f;
                        }

                        if (rotateSpeed <= 3.5f)
                        {
                            rotateSpeed = 3.5f;
                        }                      
                    }
                    else
                    {
                        speedDelNow = - (rotateSpeed / 2.0f);
                        rotateSpeed += speedDelNow * Time.deltaTime;
                    }                         
                }

                // The negative z axis makes localEulerAngles.z decrease as the wheel turns,
                // wrapping from 0 back to 360.
                turnTable.Rotate(new Vector3(0, 0, -1) * rotateSpeed * Time.deltaTime);

                rotNum += rotateSpeed * Time.deltaTime;
                // A tick plays each time rotNum passes the threshold, which then moves 50 degrees
                // on. For example, rotNum 50.3 against rotCount 50 plays a tick and sets rotCount
                // to 100.
                if (Mathf.FloorToInt(rotNum / rotCount) == 1)
                {
                    rotCount += countNum;
                    SoundMgr.Instance.PlaySound("Sounds/TurntableRing.wav", false);
                }
                    
                if(!lastSpeedDec)
                {
                    rotateSpeed += speedDelNow * Time.deltaTime;
                    if (firstSpeedDec)
                    {
                        // After the first slowdown step, the speed is held at 100 or more until
                        // the final approach.
                        if(!lastSpeedDec && rotateSpeed < 100)
                        {
                            rotateSpeed = 100;
                        }
                        else if(!lastSpeedDec && rotateSpeed < 25)
                        {
                            rotateSpeed = 25;
                        }
                    }
                }

                // Reaching maxSpeed switches to slowing down at a fifth of the rate, for example
                // -100 when speedDelTime is 500.
                if (rotateSpeed >= maxSpeed && speedDelNow > 0)
                {
                    speedDelNow = -speedDelTime / 5;
                }

                if (speedDelNow < 0)//速度递减阶段
                {
                    //当速度足够小时,最后一次减速
                    if (rotateSpeed > 200 && rotateSpeed <= 400)
                    {
                        if (!firstSpeedDec)
                        {
                            firstSpeedDec = true;
                            speedDelNow /= 1.5f;
                        }
                    }
                    else if (rotateSpeed <= 100)
                    {
                        // Because z decreases as the wheel turns, z above the target by less than
                        // 180 degrees means the target is less than half a turn ahead.
                        if (lastSpeedDec == false && turnTable.localEulerAngles.z > targetAngle && Mathf.Abs(targetAngle - turnTable.localEulerAngles.z) < 180)
                        {
                            lastSpeedDec = true;
                        }
                    }
                }

                if (lastSpeedDec)
                {
                    float diffAngle = Mathf.Abs(targetAngle - turnTable.localEulerAngles.z);

                    // Within 2.5 degrees the spin ends and the prize is given.
                    if (diffAngle < 2.5f)
                    {
                        isTurning = false;

                        GetAward();
                    }
                }
            }
            else
            {
                if(canTurning)
                {
                    // Idle creep at 20 degrees per second.
                    turnTable.Rotate(new Vector3(0, 0, -1) * 20 * Time.deltaTime);
                }              
            }
        }
        /// <summary>
        /// Highlights the chosen slice, plays the reward animation from that slice's icon, spends
        /// one chance, and refreshes the chance text and button state.
        /// </summary>
        void GetAward()
        {
            SetButtonEnable(true);
            closeBtn.gameObject.SetActive(true);
            turnTable.GetChild(award.index).Find("Select").gameObject.SetActive(true);

            Vector3 pos = turnTable.GetChild(award.index).Find("Reward").transform.position;
            UIMgr.Instance.AwardAnim(award.TYPE, award.num, pos, 15);

            GameDataMgr.Instance.playerData.luckyData.chanceNum -= 1;
            SetChance();
            SoundMgr.Instance.PlaySound("Sounds/SellingSuccess.wav", false);
        }

        private Award GetRandomAward()
        {
            // Rolls 0 to 100 and walks the running sum of weights. With 30, 30, 15, 15, 5, 5, a
            // roll of 72 is above 60 and at most 75, so it returns awards[2]. Both lists need six
            // entries.
            float ranAward = UnityEngine.Random.Range(0, 1.0f) * 100;
            if(ranAward <= pro[0])
            {
                return awards[0];
            }
            else if(ranAward <= pro[0] + pro[1])
            {
                return awards[1];
            }
            else if (ranAward <= pro[0] + pro[1] + pro[2])
            {
                return awards[2];
            }
            else if (ranAward <= pro[0] + pro[1] + pro[2] + pro[3])
            {
                return awards[3];
            }
            else if (ranAward <= pro[0] + pro[1] + pro[2] + pro[3] + pro[4])
            {
                return awards[4];
            }
            else
            {
                return awards[5];
            }
        }
    }

    /// <summary>
    /// One wheel slice: prize type and amount, the angle range it covers, and its child index on
    /// the turntable.
    /// </summary>
    public class Award
    {
        public AWARD_TYPE TYPE;
        public long num;
        public float minAngle;
        public float maxAngle;
        public int index;

        public Award(AWARD_TYPE type, long num, float minAng, float maxAng, int index)
        {
            this.TYPE = type;
            this.num = num;
            this.minAngle = minAng;
            this.maxAngle = maxAng;
            this.index = index;
        }
    }
}
