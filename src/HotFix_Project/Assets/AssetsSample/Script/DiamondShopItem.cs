/*
 * Drives one row of the diamond upgrade shop. Init picks localized name and value templates for a
 * row index. It then reads the player's current config index from
 * GameDataMgr.Instance.playerData.diamondLevelIndex to fill in the level, cost, current value,
 * next value and progress bar. Pressing the level-up button checks the diamond balance, advances
 * that config index, writes the new bonus into a matching GameDataMgr field, refreshes the texts
 * and starts a half-second bar animation that Update advances. The UPDATE_DIAMOND event re-checks
 * whether the button can be pressed. A config index whose remainder modulo 6 is 5 counts as the
 * last level: no next value is shown and the button gives way to the Max marker.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class DiamondShopItem : UICtrl
    {
        Text levelText;
        Text currentValueText;
        Image progressBar;
        Text nameText;
        Text targetValueText;
        private Button levelUpBtn;
        Text needDiamondText;
        Image icon;
        /// <summary>
        /// Format templates set by Init. SetProgress fills {0} with the UpValue string of the next
        /// config for the target text and of the current config for the current text; maxStr
        /// replaces the target text at the last level.
        /// </summary>
        string targetValueStr;
        string curretnValueStr;
        string maxStr;
        private GameObject maxBtnGo;
        /// <summary>
        /// Row index from 0 to 26. It selects the templates in Init, the slot in
        /// playerData.diamondLevelIndex that every method reads, and the GameDataMgr bonus field
        /// that UpdateData writes.
        /// </summary>
        private int index;
        /// <summary>
        /// Bar animation state, set by DoFill and consumed by Update until fillTimer reaches 1.
        /// </summary>
        private float targetfill;
        private float filltime;
        private float fillTimer;
        private bool isFill;

        public override void Awake()
        {
            base.Awake();
            levelText = view["IconBG/Lv/LvText"].GetComponent<Text>();
            currentValueText = view["Progress/Text"].GetComponent<Text>();
            progressBar = view["Progress/ProgressBar"].GetComponent<Image>();
            nameText = view["NameText"].GetComponent<Text>();
            targetValueText = view["DesText"].GetComponent<Text>();
            levelUpBtn = view["LvUpButton"].GetComponent<Button>();
            needDiamondText = view["LvUpButton/NeedText"].GetComponent<Text>();
            icon = view["IconBG/Icon"].GetComponent<Image>();
            maxBtnGo = view["Max"];
            levelUpBtn.onClick.AddListener(OnLevelUp);
            // This subscription is paired with the removal in OnDestroy, so the event manager
            // keeps no callback into a destroyed row.
            EventMgr.Instance.AddListener("UPDATE_DIAMOND", OnUpdateDiamond);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            levelUpBtn.onClick.RemoveAllListeners();
            EventMgr.Instance.RemoveListener("UPDATE_DIAMOND", OnUpdateDiamond);
        }

        public void Init(int index)
        {
            // Must be stored before the lookups below, because SetProgress, SetButton, OnLevelUp
            // and UpdateData all index diamondLevelIndex with it.
            this.index = index;
            // Each case sets the localized name and both templates. The color tag is rich-text
            // markup around the number, and cases 5 to 7 show seconds instead of percentages. Only
            // indices 0 to 26 assign the templates.
            switch (index)
            {
                case 0://司机移动速度增加
                    
                    nameText.text = LanMgr.Instance.GetStr("1120102001");
                    targetValueStr = LanMgr.Instance.GetStr("1120103001") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "+{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104001");
                    break;
                case 1://司机休息收益增加
                    
                    nameText.text = LanMgr.Instance.GetStr("1120102002");
                    targetValueStr = LanMgr.Instance.GetStr("1120103002") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "+{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104002");
                    break;
                case 2://市场接客收益增加
                    nameText.text = LanMgr.Instance.GetStr("1120102003");
                    targetValueStr = LanMgr.Instance.GetStr("1120103003") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "+{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104003");
                    break;
                case 3://加油站收益增加
                    
                    nameText.text = LanMgr.Instance.GetStr("1120102004");
                    targetValueStr = LanMgr.Instance.GetStr("1120103004") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "+{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104004");
                    break;
                case 4://观看视频赚钱增加
                    
                    nameText.text = LanMgr.Instance.GetStr("1120102005");
                    targetValueStr = LanMgr.Instance.GetStr("1120103005") + "<color=#37B406>+{0}%</color>";
                    maxStr = LanMgr.Instance.GetStr("1120104005");
                    curretnValueStr = "+{0}%";
                    break;
                case 5://看视频加速赠队员时间减少
                    
                    nameText.text = LanMgr.Instance.GetStr("1120102006");
                    targetValueStr = LanMgr.Instance.GetStr("1120103006") + "<color=#37B406>+{0}</color>s";
                    curretnValueStr = "{0}s";
                    maxStr = LanMgr.Instance.GetStr("1120104006");
                    break;
                case 6://看视频加速赠检测员时间减少
                    
                    nameText.text = LanMgr.Instance.GetStr("1040101001");
                    targetValueStr = LanMgr.Instance.GetStr("1120103007") + "<color=#37B406>+{0}</color>s";
                    curretnValueStr = "{0}s";
                    maxStr = LanMgr.Instance.GetStr("1120104007");
                    break;
                case 7://看视频加速赠芝麻减少时间减少
                    nameText.text = LanMgr.Instance.GetStr("1120102008");
                    targetValueStr = LanMgr.Instance.GetStr("1120103008") + "<color=#37B406>+{0}</color>s";
                    curretnValueStr = "{0}s";
                    maxStr = LanMgr.Instance.GetStr("1120104006");
                    break;
                case 8://限时检测员效率增加
                    nameText.text = LanMgr.Instance.GetStr("1120102009");
                    targetValueStr = LanMgr.Instance.GetStr("1120103009") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "+{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104009");
                    break;
                case 9://限时维修员效率增加
                    
                    nameText.text = LanMgr.Instance.GetStr("1120102010");
                    targetValueStr = LanMgr.Instance.GetStr("1120103010") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "+{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104010");
                    break;
                case 10://限时清洗员效率增加
                    
                    nameText.text = LanMgr.Instance.GetStr("1120102011");
                    targetValueStr = LanMgr.Instance.GetStr("1120103011") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "+{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104011");
                    break;
                case 11://限时喷漆员效率增加
                    
                    nameText.text = LanMgr.Instance.GetStr("1120102012");
                    targetValueStr = LanMgr.Instance.GetStr("1120103012") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "+{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104012");
                    break;
                case 12://限时性能车间效率增加
                    nameText.text = LanMgr.Instance.GetStr("1120102013");
                    targetValueStr = LanMgr.Instance.GetStr("1120103013") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104013");
                    break;
                case 13://检测员加试客减少
                    nameText.text = LanMgr.Instance.GetStr("1120102014");
                    targetValueStr = LanMgr.Instance.GetStr("1120103014") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104014");
                    break;
                case 14://维修员加检测减少
                    nameText.text = LanMgr.Instance.GetStr("1120102015");
                    targetValueStr = LanMgr.Instance.GetStr("1120103015") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104014");
                    break;
                case 15://清洗员加修理减少
                    nameText.text = LanMgr.Instance.GetStr("1120102016");
                    
                    targetValueStr = LanMgr.Instance.GetStr("1120103016") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104014");
                    break;
                case 16://喷漆员加清洗减少
                    nameText.text = LanMgr.Instance.GetStr("1120102017");
                    targetValueStr = LanMgr.Instance.GetStr("1120103017") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104014");
                    break;
                case 17://性能检测等待时间减少
                    nameText.text = LanMgr.Instance.GetStr("1120102018");
                    targetValueStr = LanMgr.Instance.GetStr("1120103018") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104014");
                    break;
                case 18://检测员加实际减少
                    nameText.text = LanMgr.Instance.GetStr("1120102019");
                    targetValueStr = LanMgr.Instance.GetStr("1120103019") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104019");
                    break;
                case 19://清洗加实际假减少
                    nameText.text = LanMgr.Instance.GetStr("1120102020");
                    targetValueStr = LanMgr.Instance.GetStr("1120103020") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104019");
                    break;
                case 20://性能检测装等待时间减少
                    nameText.text = LanMgr.Instance.GetStr("1120102021");
                    targetValueStr = LanMgr.Instance.GetStr("1120103021") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104019");
                    break;
                case 21://喷漆加实际减少
                    nameText.text = LanMgr.Instance.GetStr("1120102022");
                    targetValueStr = LanMgr.Instance.GetStr("1120103022") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104019");
                    break;
                case 22://飚车技能等待时间减少
                    nameText.text = LanMgr.Instance.GetStr("1120102023");
                    targetValueStr = LanMgr.Instance.GetStr("1120103023") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104023");
                    break;
                case 23://推进剂比例减少
                    nameText.text = LanMgr.Instance.GetStr("1120102024");
                    targetValueStr = LanMgr.Instance.GetStr("1120103024") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104024");
                    break;
                case 24://狂欢技能等待时间减少
                    nameText.text = LanMgr.Instance.GetStr("1120102025");
                    targetValueStr = LanMgr.Instance.GetStr("1120103025") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104025");
                    break;
                case 25://他赢得满贯技能减少
                    nameText.text = LanMgr.Instance.GetStr("1120102026");
                    targetValueStr = LanMgr.Instance.GetStr("1120103026") + "<color=#37B406>-{0}%</color>";
                    curretnValueStr = "-{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104026");
                    break;
                case 26://总收入增加
                    nameText.text = LanMgr.Instance.GetStr("1120102027");
                    targetValueStr = LanMgr.Instance.GetStr("1120103027") + "<color=#37B406>+{0}%</color>";
                    curretnValueStr = "+{0}%";
                    maxStr = LanMgr.Instance.GetStr("1120104027");
                    break;

            }

            // Sets the bar directly, without animation, from the current config's Level divided by
            // 5: Level 5 fills it completely and Level 2 gives 0.4.
            progressBar.fillAmount = GameDataMgr.Instance.diamondConfigs[GameDataMgr.Instance.playerData.diamondLevelIndex[this.index]].Level / 5f;
            // SetProgress needs the templates assigned above, so Init must run before it.
            SetProgress();

            // Decides between the level-up button and the Max marker for the current config index.
            SetButton();
        }

        private void OnLevelUp()
        {
            // The cost is read at the current config index, which is the level being bought. A
            // short balance shows a tip and plays a sound and leaves all state unchanged.
            if (GameDataMgr.Instance.diamond < GameDataMgr.Instance.diamondConfigs[GameDataMgr.Instance.playerData.diamondLevelIndex[index]].NeedDiamond)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000063"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                return;
            }
            // The cost is captured before the increment, because afterwards the same lookup would
            // return the next level's cost.
            int totalCost = GameDataMgr.Instance.diamondConfigs[GameDataMgr.Instance.playerData.diamondLevelIndex[index]].NeedDiamond;
            // Advancing the stored config index is the level-up itself; every call after this
            // reads the new level.
            GameDataMgr.Instance.playerData.diamondLevelIndex[index]++;
            // UpdateData, SetProgress and DoFill all read the index just advanced, so they must
            // follow the increment.
            UpdateData();
            SetProgress();
            DoFill();
            // Deducts the captured cost, which stays correct even though the index has already
            // moved on.
            GameDataMgr.Instance.diamond -= totalCost;
            GameDataMgr.Instance.AddMission("51", 1, true);
            SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav");
        }

        void SetProgress()
        {
            // levelIndex points into diamondConfigs rather than being a level number; the
            // displayed number comes from the config's Level field.
            int levelIndex = GameDataMgr.Instance.playerData.diamondLevelIndex[index];

            levelText.text = GameDataMgr.Instance.diamondConfigs[levelIndex].Level.ToString();
            needDiamondText.text = GameUtils.NumToStr(GameDataMgr.Instance.diamondConfigs[levelIndex].NeedDiamond);
            // UpValue is inserted as its stored string, so the shown number keeps the config's own
            // formatting.
            currentValueText.text = string.Format(curretnValueStr, GameDataMgr.Instance.diamondConfigs[levelIndex].UpValue);
            // Remainder 5 modulo 6 marks the last level, so levelIndex + 1 is read only when
            // another config follows. For example, index 4 shows config 5's value, while index 5
            // or 11 shows maxStr.
            if(levelIndex%6<5)
                targetValueText.text = string.Format(targetValueStr, GameDataMgr.Instance.diamondConfigs[levelIndex+1].UpValue);
            else
            {
                targetValueText.text = maxStr;
            }
        }

        void DoFill()
        {
            // The target is the new Level divided by 5, the same scale Init uses for the static
            // fill.
            targetfill = GameDataMgr.Instance.diamondConfigs[GameDataMgr.Instance.playerData.diamondLevelIndex[index]].Level / 5f;
            fillTimer = 0;
            // Update divides elapsed frame time by filltime, so 0.5 makes the animation finish
            // after about half a second.
            filltime = 0.5f;
            isFill = true;
        }
        /// <summary>
        /// While isFill is set, each call moves the bar from its current fill toward targetfill
        /// with a growing Lerp factor, which eases the motion. Once the factor reaches 1, Lerp
        /// returns the target exactly and the flag clears.
        /// </summary>
        void Update()
        {
            if (isFill)
            {
                fillTimer += Time.deltaTime / filltime;
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, targetfill, fillTimer);

                if (fillTimer >= 1)
                {
                    isFill = false;
                }
            }
        }

        void SetButton()
        {
            int levelIndex = GameDataMgr.Instance.playerData.diamondLevelIndex[index];
            // Below the last level, the button is toggled only when its enabled state disagrees
            // with the balance, so repeated calls with an unchanged outcome do nothing. The
            // compared cost is the current config index's NeedDiamond.
            if (levelIndex%6<5)
            {
                if (!levelUpBtn.enabled && GameDataMgr.Instance.diamond >= GameDataMgr.Instance.diamondConfigs[levelIndex].NeedDiamond)
                {
                    GameUtils.SetButtonEnable(levelUpBtn, true);
                    needDiamondText.color = Color.white;
                }
                else if (levelUpBtn.enabled && GameDataMgr.Instance.diamond < GameDataMgr.Instance.diamondConfigs[levelIndex].NeedDiamond)
                {
                    GameUtils.SetButtonEnable(levelUpBtn, false);
                    needDiamondText.color = GameDataMgr.Instance.redColor;
                }
            }
            else
            {
                // At the last level, the button is hidden and the Max object is shown in its
                // place.
                levelUpBtn.gameObject.SetActive(false);
                maxBtnGo.SetActive(true);
            }

        }

        /// <summary>
        /// The event arguments are ignored; any diamond change just re-checks affordability.
        /// </summary>
        private void OnUpdateDiamond(string evt, object obj)
        {
            SetButton();
        }

        void UpdateData()
        {
            // UpValue is a string parsed with the invariant culture, so a decimal point reads the
            // same under any device locale. A value that does not parse makes float.Parse throw.
            float upValue = float.Parse(GameDataMgr.Instance.diamondConfigs[GameDataMgr.Instance.playerData.diamondLevelIndex[index]].UpValue, CultureInfo.InvariantCulture);
            // Cases 5, 6 and 7 store the raw value, matching their seconds templates. Every other
            // case stores a fraction, so an UpValue of "15" becomes 0.15.
            switch (index)
            {
                case 0: GameDataMgr.Instance.diamondMoveSpeed = upValue / 100f; break;
                case 1: GameDataMgr.Instance.diamondRestRevenue = upValue / 100f; break;
                case 2: GameDataMgr.Instance.diamondMarketRevenue = upValue / 100f; break;
                case 3: GameDataMgr.Instance.diamondGasRevenue = upValue / 100f; break;
                case 4: GameDataMgr.Instance.diamondADMoney = upValue / 100f; break;
                case 5: GameDataMgr.Instance.diamondADTeam = upValue; break;
                case 6: GameDataMgr.Instance.diamondADTestWork = upValue; break;
                case 7: GameDataMgr.Instance.diamondDiamond = upValue; break;
                case 8: GameDataMgr.Instance.diamondTestworkEfficiency = upValue / 100f; break;
                case 9: GameDataMgr.Instance.diamondRepairEfficiency = upValue / 100f; break;
                case 10: GameDataMgr.Instance.diamondWashEfficiency = upValue / 100f; break;
                case 11: GameDataMgr.Instance.diamondPaintEfficiency = upValue / 100f; break;
                case 12: GameDataMgr.Instance.diamondPerformanceEfficiency = upValue / 100f; break;
                case 13: GameDataMgr.Instance.diamondTestWorkerLevelup = upValue / 100f; break;
                case 14: GameDataMgr.Instance.diamondRepairWorkerLevelup = upValue / 100f; break;
                case 15: GameDataMgr.Instance.diamondWashWorkerLevelup = upValue / 100f; break;
                case 16: GameDataMgr.Instance.diamondPaintWorkerLevelup = upValue / 100f; break;
                case 17: GameDataMgr.Instance.diamondPerformanceWorkerLevelup = upValue / 100f; break;
                case 18: GameDataMgr.Instance.diamondRepairSkill = upValue / 100f; break;
                case 19: GameDataMgr.Instance.diamondWashSkill = upValue / 100f; break;
                case 20: GameDataMgr.Instance.diamondPerformanceSkill = upValue / 100f; break;
                case 21: GameDataMgr.Instance.diamondPaintSkill = upValue / 100f; break;
                case 22: GameDataMgr.Instance.diamondRestLevelup = upValue / 100f; break;
                case 23: GameDataMgr.Instance.diamondGasLevelup = upValue / 100f; break;
                case 24: GameDataMgr.Instance.diamondMarketLevelup = upValue / 100f; break;
                case 25: GameDataMgr.Instance.diamondPassengerLevelup = upValue / 100f; break;
                case 26: GameDataMgr.Instance.diamondAllRevenue = upValue / 100f; break;
            }
        }

    }
}
