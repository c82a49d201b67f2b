/*
 * An upgrade panel for up to two workers. Each row shows the worker's stage, level progress,
 * configured wait time, the change in wait time at the next entry, and a level-up button with its
 * cost. Each worker's levelIndex indexes testWorkLevelUpConfiges. A level-up checks myMoney
 * against the cached cost, increments the index, redraws the row, spends the money, saves, and
 * recomputes the average wait. The UPDATE_MONEY event re-checks affordability. Update repeats
 * level-ups while a button is held and eases each progress bar toward its target. Opening hides
 * the home UI's normal elements, and Close shows them again.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class Testingwork_UICtrl : UICtrl
    {
        private Button closeBtn;
        private Text workerNameText1;
        private Text stageText1;
        private Text progressText1;
        private Text getText1;
        private Text btnText1;
        private Text explainText1;
        private Text serviceTimeText1;

        private Text workerNameText2;
        private Text stageText2;
        private Text progressText2;
        private Text getText2;
        private Text btnText2;
        private Text explainText2;
        private Text serviceTimeText2;

        //平均时间
        private Text averageTimeText;

        private GameObject lockGo;
        private GameObject unlockGo;

        private GameObject maxBtn1;
        private GameObject maxBtn2;

        private Button levelUpBtn1;
        private Button levelUpBtn2;

        private Image progressImg1;
        private Image progressImg2;

        /// <summary>
        /// Pointer trackers on the level-up buttons. Their pointerDown flag drives hold-to-repeat
        /// in SetWorkerProgress1 and SetWorkerProgress2.
        /// </summary>
        private ILRIPointerTigger iPointer1;
        private ILRIPointerTigger iPointer2;

        /// <summary>
        /// Seconds left before the next repeated level-up while a button is held. The first repeat
        /// waits 1, later repeats wait 0.1, and the value resets to 1 on release.
        /// </summary>
        private float clickTime1;
        private float clickTime2;

        /// <summary>
        /// Number of worker rows shown, 1 or 2, set by Init. TimeAverage reads that many
        /// workerDatas entries and divides by it.
        /// </summary>
        private int workerCount;

        /// <summary>
        /// Next-level cost lists after the diamond discount, cached by SetWorkerBtn1/2.
        /// OnLevelUp1/2 reuse them for both the affordability check and the money subtraction.
        /// </summary>
        private List<int> needMoney1;
        private List<int> needMoney2;

        /// <summary>
        /// Whether each row's button is currently drawn as affordable. The sprite and text colour
        /// are swapped only when this flips. It also gates hold-to-repeat.
        /// </summary>
        private bool can1;
        private bool can2;

        /// <summary>
        /// Target fill for each progress bar, equal to level / (stage * 10), set by SetWorker1/2.
        /// timer1 and timer2 drive the easing toward it.
        /// </summary>
        private float tarFillamount1;
        private float tarFillamount2;
        private float timer1;
        private float timer2;

        public override void Awake()
        {
            base.Awake();

            view["BG"].AddComponent<Button>();
            AddButtonListener("BG", Close);//背景也可以用来关闭界面

            closeBtn = view["Content/CloseButton"].GetComponent<Button>();

            workerNameText1 = view["Content/Lvup/Item1/NameText"].GetComponent<Text>();
            stageText1 = view["Content/Lvup/Item1/Icon/Text"].GetComponent<Text>();
            progressText1 = view["Content/Lvup/Item1/Progress/Text"].GetComponent<Text>();
            btnText1 = view["Content/Lvup/Item1/LvButton/NeedText"].GetComponent<Text>();
            explainText1 = view["Content/Lvup/Item1/DescText"].GetComponent<Text>();
            progressImg1 = view["Content/Lvup/Item1/Progress/Bar"].GetComponent<Image>();
            serviceTimeText1 = view["Content/Lvup/Item1/CurrentTime/Text"].GetComponent<Text>();
            serviceTimeText2 = view["Content/Lvup/Item2/CurrentTime/Text"].GetComponent<Text>();
            getText1 = view["Content/Lvup/Item1/NextTime/Text"].GetComponent<Text>();
            getText2 = view["Content/Lvup/Item2/NextTime/Text"].GetComponent<Text>();
            averageTimeText = view["Content/Icon/CurrentProfit/Text"].GetComponent<Text>();
            levelUpBtn1 = view["Content/Lvup/Item1/LvButton"].GetComponent<Button>();
            maxBtn1 = view["Content/Lvup/Item1/Max"];
            maxBtn2 = view["Content/Lvup/Item2/Max"];

            lockGo = view["Content/Lvup/Item2_Locked"];
            unlockGo = view["Content/Lvup/Item2"];
            workerNameText2 = view["Content/Lvup/Item2/NameText"].GetComponent<Text>();
            stageText2 = view["Content/Lvup/Item2/Icon/Text"].GetComponent<Text>();
            progressText2 = view["Content/Lvup/Item2/Progress/Text"].GetComponent<Text>();
            btnText2 = view["Content/Lvup/Item2/LvButton/NeedText"].GetComponent<Text>();
            explainText2 = view["Content/Lvup/Item2/DescText"].GetComponent<Text>();
            progressImg2 = view["Content/Lvup/Item2/Progress/Bar"].GetComponent<Image>();
            levelUpBtn2 = view["Content/Lvup/Item2/LvButton"].GetComponent<Button>();
            iPointer1 = view["Content/Lvup/Item1/LvButton"].GetComponent<ILRIPointerTigger>();
            iPointer2 = view["Content/Lvup/Item2/LvButton"].GetComponent<ILRIPointerTigger>();
            // Start values, so that the first hold waits a full second before repeating.
            clickTime1 = 1;
            clickTime2 = 1;

            // Init reads the widget fields looked up above, so it must come after them. It runs
            // before the button listeners are attached.
            Init();

            levelUpBtn1.onClick.AddListener(OnLevelUp1);
            levelUpBtn2.onClick.AddListener(OnLevelUp2);

            EventMgr.Instance.AddListener("UPDATE_MONEY", OnUpdateMoney);
            closeBtn.onClick.AddListener(Close);

            UIMgr.Instance.homeUI?.HideNomalUI();
        }

        /// <summary>
        /// Undoes the listeners Awake added, including the global UPDATE_MONEY listener.
        /// </summary>
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            levelUpBtn1.onClick.RemoveAllListeners();
            levelUpBtn2.onClick.RemoveAllListeners();

            EventMgr.Instance.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
            closeBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Plays the click sound and restores the home UI elements that Awake hid. homeUI may be
        /// null, so it is accessed with ?..
        /// </summary>
        public override void Close()
        {
            base.Close();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        private void Init()
        {
            // Both flags start true, so the first SetWorkerBtn call changes the button only when
            // money is short. When the cost is affordable, the prefab's default look is kept.
            can1 = can2 = true;
            workerNameText1.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.workerConfigs[0].Name);
            workerCount = 1;
            SetWorker1();
            SetWorkerBtn1();

            // The second row unlocks only when unlockCarStopIndex is 5 or more. Otherwise
            // workerCount stays 1 and needMoney2 is never filled.
            if (GameDataMgr.Instance.workshopData.unlockCarStopIndex > 4)
            {
                unlockGo.SetActive(true);
                lockGo.SetActive(false);
                workerNameText2.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.workerConfigs[1].Name);
                SetWorker2();
                SetWorkerBtn2();
                workerCount = 2;
            }
            else
            {
                lockGo.SetActive(true);
                unlockGo.SetActive(false);
            }

            TimeAverage();
        }
        /// <summary>
        /// Averages the effective wait across the rows shown. Each config WaitTime is parsed with
        /// the invariant culture, so a decimal point reads the same on every locale, and then
        /// scaled by 1 - diamondTestworkEfficiency. Example: waits 4 and 2 with efficiency 0.25
        /// become 3 and 1.5, which average to 2.25 and are shown as "2.25" plus a localized suffix.
        /// </summary>
        private void TimeAverage()
        {
            float totalTime = 0;
            for (int i = 0; i < workerCount; i++)
            {
                int levelIndex = GameDataMgr.Instance.workshopData.workerDatas[i].levelIndex;
                //根据等级等配置文件
                float currentTime = float.Parse(GameDataMgr.Instance.testWorkLevelUpConfiges[levelIndex].WaitTime, CultureInfo.InvariantCulture);

                currentTime *= (1 - GameDataMgr.Instance.diamondTestworkEfficiency);

                totalTime += currentTime;
            }

            totalTime /= workerCount;

            averageTimeText.text = string.Format("{0}{1}", totalTime.ToString("0.00"), LanMgr.Instance.GetStr("4000000012"));
        }
        private void SetWorker1()
        {
            int index = GameDataMgr.Instance.workshopData.workerDatas[0].levelIndex;
            int currentLevel = GameDataMgr.Instance.testWorkLevelUpConfiges[index].Level;
            int currentStage = GameDataMgr.Instance.testWorkLevelUpConfiges[index].Stage;
            stageText1.text = currentStage.ToString();
            // Progress is measured against stage * 10. Level 7 at stage 2 reads "7/20" and gives a
            // fill target of 0.35; the 10f makes the division floating point.
            progressText1.text = string.Format("{0}/{1}", currentLevel, currentStage * 10);
            tarFillamount1 = currentLevel / (currentStage * 10f);

            string diamond = "";
            // The red tag appears only with a positive efficiency and shows that efficiency times
            // 100 as a minus percentage. The WaitTime beside it is the undiscounted config text.
            if(GameDataMgr.Instance.diamondTestworkEfficiency > 0)
            {
                diamond = string.Format("  <color=#FF0100>(-{0}%)</color>", GameDataMgr.Instance.diamondTestworkEfficiency * 100);
            }
            serviceTimeText1.text = string.Format("{0}s{1}", GameDataMgr.Instance.testWorkLevelUpConfiges[index].WaitTime, diamond);
            explainText1.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.testWorkLevelUpConfiges[index].Des);

            // A next config entry exists only while index is below Count - 1. The last entry is
            // the cap, where the button is swapped for the max marker and the next-time line is
            // hidden.
            if (index < GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1)//没有等级上限
            {
                levelUpBtn1.gameObject.SetActive(true);
                maxBtn1.SetActive(false);

                //下级提升的时间
                float diff = float.Parse(GameDataMgr.Instance.testWorkLevelUpConfiges[index + 1].WaitTime, CultureInfo.InvariantCulture) - float.Parse(GameDataMgr.Instance.testWorkLevelUpConfiges[index].WaitTime, CultureInfo.InvariantCulture);
                // The next-time value is the next entry's WaitTime minus this one's. For example,
                // 3.5 followed by 3.2 shows "-0.30s".
                string str1 = string.Format("{0}s", diff.ToString("0.00"));
                getText1.text = str1;
            }
            else
            {
                maxBtn1.SetActive(true);
                levelUpBtn1.gameObject.SetActive(false);
                getText1.transform.parent.gameObject.SetActive(false);
            }
            #region 更新新手引导数据
            // Reports this worker's level and stage to AddAssistant under fixed keys each time the
            // row is redrawn, which includes every level-up.
            GameDataMgr.Instance.AddAssistant("2", currentLevel, false);//副业行政助理时间缩减
            GameDataMgr.Instance.AddAssistant("16", currentStage, false);//行政助理-副业 阶位
            GameDataMgr.Instance.AddAssistant("34", currentStage, false);//副业研究所 阶位
            GameDataMgr.Instance.AddAssistant("121", currentStage, false);//文盘事件 阶位
            #endregion
        }
        private void SetWorker2()
        {
            int index = GameDataMgr.Instance.workshopData.workerDatas[1].levelIndex;
            int currentLevel = GameDataMgr.Instance.testWorkLevelUpConfiges[index].Level;
            int currentStage = GameDataMgr.Instance.testWorkLevelUpConfiges[index].Stage;
            stageText2.text = currentStage.ToString();
            progressText2.text = string.Format("{0}/{1}", currentLevel, currentStage * 10);
            tarFillamount2 = currentLevel / (currentStage * 10f);

            string diamond = "";
            if (GameDataMgr.Instance.diamondTestworkEfficiency > 0)
            {
                diamond = string.Format("  <color=#FF0100>(-{0}%)</color>", GameDataMgr.Instance.diamondTestworkEfficiency * 100);
            }
            serviceTimeText2.text = string.Format("{0}s{1}", GameDataMgr.Instance.testWorkLevelUpConfiges[index].WaitTime, diamond);
            explainText2.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.testWorkLevelUpConfiges[index].Des);

            if (index < GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1)//没有等级上限
            {
                levelUpBtn2.gameObject.SetActive(true);
                maxBtn2.SetActive(false);
                // The second row's button text is first set from the raw config cost.
                // SetWorkerBtn2 overwrites it with the discounted list whenever it runs.
                btnText2.text = GameUtils.StrToStr(GameDataMgr.Instance.testWorkLevelUpConfiges[index].NeedMoney);

                //下级提升的时间
                float diff = float.Parse(GameDataMgr.Instance.testWorkLevelUpConfiges[index + 1].WaitTime, CultureInfo.InvariantCulture) - float.Parse(GameDataMgr.Instance.testWorkLevelUpConfiges[index].WaitTime, CultureInfo.InvariantCulture);
                string str1 = string.Format("{0}s", diff.ToString("0.00"));
                getText2.text = str1;
            }
            else
            {
                maxBtn2.SetActive(true);
                levelUpBtn2.gameObject.SetActive(false);
                // At the cap, the hold tracker is cleared and disabled so that hold-to-repeat
                // stops for this row.
                iPointer2.pointerDown = false;
                iPointer2.enabled = false;
                getText2.transform.parent.gameObject.SetActive(false);
            }

            #region 更新新手引导数据
            GameDataMgr.Instance.AddAssistant("56", currentStage, false);//行政助理-副业  阶位
            GameDataMgr.Instance.AddAssistant("122", currentStage, false);//文盘事件 阶位
            #endregion
        }

        /// <summary>
        /// Rebuilds the next-level cost and recolours the button. At the cap it returns early,
        /// leaving needMoney1 and the button look unchanged. The cost is the config NeedMoney list
        /// scaled by 1 - diamondTestWorkerLevelup through GameUtils.Mult.
        /// </summary>
        private void SetWorkerBtn1()
        {
            int levelIndex = GameDataMgr.Instance.workshopData.workerDatas[0].levelIndex;

            if (levelIndex >= GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1)
            {
                return;
            }
            //配置的需求
            needMoney1 = GameUtils.StrToList(GameDataMgr.Instance.testWorkLevelUpConfiges[levelIndex].NeedMoney);
            //钻石修改后的需求
            needMoney1 = GameUtils.Mult(needMoney1, 1 - GameDataMgr.Instance.diamondTestWorkerLevelup);
            btnText1.text = GameUtils.ListToStr(needMoney1);

            // A true result from GameUtils.Compare is treated as affordable, giving a green sprite
            // and white text. False gives a grey sprite and redColor text. Both changes happen
            // only on a transition of can1, so repeated money events don't reload the sprite.
            if (GameUtils.Compare(GameDataMgr.Instance.myMoney, needMoney1))
            {
                if (!can1)
                {
                    can1 = true;
                    levelUpBtn1.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGreen.png");
                    btnText1.color = Color.white;
                }
            }
            else
            {
                if (can1)
                {
                    can1 = false;
                    levelUpBtn1.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
                    btnText1.color = GameDataMgr.Instance.redColor;
                }
            }
        }
        /// <summary>
        /// Same steps as SetWorkerBtn1, but for the second worker's entry and needMoney2.
        /// </summary>
        private void SetWorkerBtn2()
        {
            int levelIndex = GameDataMgr.Instance.workshopData.workerDatas[1].levelIndex;

            if (levelIndex >= GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1)
            {
                return;
            }
            //配置的需求
            needMoney2 = GameUtils.StrToList(GameDataMgr.Instance.testWorkLevelUpConfiges[levelIndex].NeedMoney);
            //钻石修改后的需求
            needMoney2 = GameUtils.Mult(needMoney2, 1 - GameDataMgr.Instance.diamondTestWorkerLevelup);
            btnText2.text = GameUtils.ListToStr(needMoney2);

            if (GameUtils.Compare(GameDataMgr.Instance.myMoney, needMoney2))
            {
                if (!can2)
                {
                    can2 = true;
                    levelUpBtn2.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGreen.png");
                    btnText2.color = Color.white;
                }
            }
            else
            {
                if (can2)
                {
                    can2 = false;
                    levelUpBtn2.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
                    btnText2.color = GameDataMgr.Instance.redColor;
                }
            }
        }

        #region event
        /// <summary>
        /// Handler for UPDATE_MONEY. The second row is refreshed only while its unlocked object is
        /// active.
        /// </summary>
        private void OnUpdateMoney(string evt, object obj)
        {
            SetWorkerBtn1();
            if (unlockGo.activeSelf)
            {
                SetWorkerBtn2();
            }
        }
        #endregion

        #region btn
        /// <summary>
        /// At the cap, this shows a tip, hides the button, clears the hold flag and returns without
        /// spending. Otherwise it re-checks the cached needMoney1 before levelling up.
        /// </summary>
        private void OnLevelUp1()
        {
            //到达等级上限
            if (GameDataMgr.Instance.workshopData.workerDatas[0].levelIndex >=
                GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000011"));
                levelUpBtn1.gameObject.SetActive(false);
                iPointer1.pointerDown = false;

                maxBtn1.SetActive(true);
                return;
            }

            if (GameUtils.Compare(GameDataMgr.Instance.myMoney, needMoney1))
            {
                // The index is raised, and clamped to Count - 1, before SetWorker1, so the row
                // shows the new level. The money spent afterwards is the cost cached for the old
                // level, because SetWorker1 does not touch needMoney1.
                GameDataMgr.Instance.workshopData.workerDatas[0].levelIndex++;

                if (GameDataMgr.Instance.workshopData.workerDatas[0].levelIndex >
                    GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1)
                {
                    GameDataMgr.Instance.workshopData.workerDatas[0].levelIndex =
                        GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1;
                }

                SetWorker1();
                // myMoney is replaced by GameUtils.Sub(myMoney, needMoney1), and the workshop data
                // is saved right after.
                GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, needMoney1);
                GameDataMgr.Instance.SaveWorkshopData();

                //下一级时间
                TimeAverage();

                int levelIndex = GameDataMgr.Instance.workshopData.workerDatas[0].levelIndex;
                int stage = GameDataMgr.Instance.testWorkLevelUpConfiges[levelIndex].Stage;

                #region 音效
                SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav", false);
                #endregion
            }
            else
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));

                #region 音效
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav", false);
                #endregion
            }
        }
        /// <summary>
        /// Mirror of OnLevelUp1 for the second worker, with workerDatas[1], needMoney2 and
        /// SetWorker2.
        /// </summary>
        private void OnLevelUp2()
        {
            //到达等级上限
            if (GameDataMgr.Instance.workshopData.workerDatas[1].levelIndex >=
                GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000011"));
                levelUpBtn2.gameObject.SetActive(false);
                iPointer2.pointerDown = false;

                maxBtn2.SetActive(true);
                return;
            }

            if (GameUtils.Compare(GameDataMgr.Instance.myMoney, needMoney2))
            {
                GameDataMgr.Instance.workshopData.workerDatas[1].levelIndex++;

                if (GameDataMgr.Instance.workshopData.workerDatas[1].levelIndex >
                    GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1)
                {
                    GameDataMgr.Instance.workshopData.workerDatas[1].levelIndex =
                        GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1;
                }

                SetWorker2();
                GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, needMoney2);
                GameDataMgr.Instance.SaveWorkshopData();

                int levelIndex = GameDataMgr.Instance.workshopData.workerDatas[1].levelIndex;
                int stage = GameDataMgr.Instance.testWorkLevelUpConfiges[levelIndex].Stage;

                //下一级时间
                TimeAverage();

                #region 音效
                SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav", false);
                #endregion
            }
            else
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));

                #region 音效
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav", false);
                #endregion
            }
        }
        #endregion
        /// <summary>
        /// Called every frame from Update. While the button is held and can1 is true, clickTime1
        /// counts down: the first level-up fires after 1 s, then one every 0.1 s. Releasing the
        /// button, or can1 becoming false, resets it to 1.
        /// </summary>
        private void SetWorkerProgress1()
        {
            if (iPointer1.pointerDown && can1)
            {
                clickTime1 -= Time.deltaTime;

                if (clickTime1 <= 0)
                {
                    clickTime1 = 0.1f;
                    OnLevelUp1();
                }
            }
            else
            {
                if (clickTime1 != 1)
                {
                    clickTime1 = 1;
                }
            }


            // timer1 grows by deltaTime / 0.2, so it reaches 1 within 0.2 s, and it serves as the
            // Lerp factor from the current fill. At 60 fps the first step covers about 8% of the
            // gap. Once the factor reaches 1, Lerp lands exactly on the target, which ends the
            // easing, and the timer resets.
            if (progressImg1.fillAmount != tarFillamount1)
            {
                timer1 += Time.deltaTime / 0.2f;
                progressImg1.fillAmount = Mathf.Lerp(progressImg1.fillAmount, tarFillamount1,
                    timer1);
                if (timer1 >= 1f)
                {
                    timer1 = 0;
                }
            }
        }

        private void SetWorkerProgress2()
        {
            if (iPointer2.pointerDown && can2)
            {
                clickTime2 -= Time.deltaTime;

                if (clickTime2 <= 0)
                {
                    clickTime2 = 0.1f;
                    OnLevelUp2();
                }
            }
            else
            {
                if (clickTime2 != 1)
                {
                    clickTime2 = 1;
                }
            }

            // Same easing as the first row, driven by timer2 toward tarFillamount2.
            if (progressImg2.fillAmount != tarFillamount2)
            {
                timer2 += Time.deltaTime / 0.2f;
                progressImg2.fillAmount = Mathf.Lerp(progressImg2.fillAmount, tarFillamount2,
                    timer2);
                if (timer2 >= 1f)
                {
                    timer2 = 0;
                }
            }
        }

        /// <summary>
        /// Runs both rows every frame; the hold-to-repeat and bar easing are handled in
        /// SetWorkerProgress1 and SetWorkerProgress2.
        /// </summary>
        private void Update()
        {
            SetWorkerProgress1();
            SetWorkerProgress2();
        }
    }
}
