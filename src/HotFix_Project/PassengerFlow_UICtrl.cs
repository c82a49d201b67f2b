/*
 * Passenger-flow upgrade panel built on Profit_Base. Awake tags the panel as PASSENGER, fills its
 * titles and icons, and calls SetProgress. SetProgress turns playerData.passengerFlowIndex into a
 * level from passengerLevelUpConfigs, and from it sets the progress text, the bar target, the wait
 * time and one of five detail texts. It also passes that level to AddAssistant for eight ids.
 * OnLevelUp, reached by tap or by hold through the base Update, charges the discounted cost,
 * advances the index, saves and refreshes. InitGuide and GuideLevelUp drive the same panel during
 * a guide.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotFix_Project
{
    public class PassengerFlow_UICtrl : Profit_Base
    {
        public override void Awake()
        {
            base.Awake();
            // Must be set before SetProgress, because SetLevelBtn chooses the cost table by _TYPE.
            _TYPE = PROFIT_TYPE.PASSENGER;
            titleText.text = LanMgr.Instance.GetStr("1090101003");
            explainText.text = LanMgr.Instance.GetStr("1030202006");
            totalAverageTitleText.text = LanMgr.Instance.GetStr("1090101003");
            stageText.gameObject.SetActive(false);
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/WorkshopIcon/PassengerFlow.png");
            itemIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/PassengerFlowItem.png");
            SetProgress();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }


        protected override void SetProgress()
        {
            // The last config index is the cap. Otherwise the pointer trigger is turned back on,
            // since SetMaxButton turns it off.
            if (GameDataMgr.Instance.playerData.passengerFlowIndex == GameDataMgr.Instance.passengerLevelUpConfigs.Count - 1)
            {
                SetMaxButton();
            }
            else
            {
                if (!pointerTigger.enabled)
                    pointerTigger.enabled = true;
                SetLevelBtn();
            }

            int currentValue = GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].Lv;
            int maxValue = GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.passengerLevelUpConfigs.Count - 1].Lv;
            progressText.text = string.Format("{0}/{1}", currentValue, maxValue);
            // Only the target is set here. The base Update eases the bar toward it. Example: Lv 10
            // with a top Lv of 50 gives 0.2.
            tarFillAmount = (float)currentValue / (float)maxValue;
            totalAverageText.text = string.Format(":  {0} {1}",GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].WaitTime,LanMgr.Instance.GetStr("4000000012"));
            // Groups levels in blocks of five and cycles the text through five entries. Lv 1–5
            // gives 1, Lv 6–10 gives 2, Lv 21–25 gives 5%5 = 0 (case 0), and Lv 26 gives ceil(5.2)
            // = 6, which wraps back to 1. Lv 0 also gives case 0.
            int detailIndex = Mathf.CeilToInt(currentValue / 5f) % 5;

            switch (detailIndex)
            {
                case 1:
                    itemTitleText.text = LanMgr.Instance.GetStr("1030201001");
                    itemExplainText.text = LanMgr.Instance.GetStr("1030202001");
                    break;
                case 2:
                    itemTitleText.text = LanMgr.Instance.GetStr("1030201002");
                    itemExplainText.text = LanMgr.Instance.GetStr("1030202002");
                    break;
                case 3:
                    itemTitleText.text = LanMgr.Instance.GetStr("1030201003");
                    itemExplainText.text = LanMgr.Instance.GetStr("1030202003");
                    break;
                case 4:
                    itemTitleText.text = LanMgr.Instance.GetStr("1030201004");
                    itemExplainText.text = LanMgr.Instance.GetStr("1030202004");
                    break;
                case 0:
                    itemTitleText.text = LanMgr.Instance.GetStr("1030201005");
                    itemExplainText.text = LanMgr.Instance.GetStr("1030202005");
                    break;
            }
            // Runs on every SetProgress with the current level for each id, including refreshes
            // where the level did not change.
            GameDataMgr.Instance.AddAssistant("5", currentValue,false);
            GameDataMgr.Instance.AddAssistant("12", currentValue, false);
            GameDataMgr.Instance.AddAssistant("21", currentValue, false);
            GameDataMgr.Instance.AddAssistant("26", currentValue, false);
            GameDataMgr.Instance.AddAssistant("40", currentValue, false);
            GameDataMgr.Instance.AddAssistant("57", currentValue, false);
            GameDataMgr.Instance.AddAssistant("65", currentValue, false);
            GameDataMgr.Instance.AddAssistant("123", currentValue, false);
        }

        public void InitGuide()
        {
            // NONE sends SetLevelBtn to its default case, so the button shows a cost list of {0}
            // instead of the real passenger cost.
            _TYPE = PROFIT_TYPE.NONE;
            SetLevelBtn();
        }

        public void GuideLevelUp()
        {
            // Unlike OnLevelUp, this step charges nothing, checks no cap and does not call
            // SavePlayerData. It then restores PASSENGER so later refreshes show real costs.
            GameDataMgr.Instance.playerData.passengerFlowIndex++;
            _TYPE = PROFIT_TYPE.PASSENGER;
            SetProgress();
            SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav");
        }

        protected override void OnLevelUp()
        {
            base.OnLevelUp();
            // At or past the last index, only a tip is shown and no money is taken.
            if (GameDataMgr.Instance.playerData.passengerFlowIndex >= GameDataMgr.Instance.passengerLevelUpConfigs.Count - 1)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000011"));
                return;
            }
            var m_need = GameUtils.StrToList(GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].NeedMoney);

            // Applies the diamond discount by scaling the cost by (1 - diamondPassengerLevelup).
            // Example: 0.2 leaves 80% of the listed cost.
            m_need = GameUtils.Mult(m_need, 1 - GameDataMgr.Instance.diamondPassengerLevelup);

            // Compare returning true means the balance covers the cost. The index is raised before
            // SetProgress so the refresh reads the new level.
            if (GameUtils.Compare(GameDataMgr.Instance.myMoney, m_need))
            {
                GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, m_need);
                GameDataMgr.Instance.playerData.passengerFlowIndex++;


                GameDataMgr.Instance.SavePlayerData();
                SetProgress();
                SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav");
            }
            else
            {
                // An unaffordable press only warns. The index and the balance are left unchanged.
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
            }
        }
    }
}
