/*
 * Specializes the shared profit panel for the gas station. Awake sets the type, localized texts,
 * icon and starting stage, then SetProgress redraws every display from the config row at the
 * player's current levelIndex. OnLevelUp charges the discounted cost from myMoney, advances and
 * clamps levelIndex, saves the player data and redraws. The last config row counts as the maximum
 * level, and both methods check for it before touching the next row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class GasStation_UICtrl : Profit_Base
    {
        public override void Awake()
        {
            base.Awake();
            _TYPE = PROFIT_TYPE.GASSTATION;
            titleText.text = LanMgr.Instance.GetStr("1030303001");
            itemTitleText.text = LanMgr.Instance.GetStr("1030303001");
            explainText.text = LanMgr.Instance.GetStr("1030303002");
            itemExplainText.text = LanMgr.Instance.GetStr("1030303003");
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/WorkshopIcon/GasStation.png");
            // lastStage must be set before SetProgress runs, because SetProgress only ever raises
            // it.
            lastStage = GameDataMgr.Instance.gasStationConfigs[GameDataMgr.Instance.playerData.gasStationData.levelIndex].Stage;
            SetProgress();
        }

        protected override void SetProgress()
        {
            base.SetProgress();
            // At the last row the level button switches to its max state; otherwise the pointer
            // trigger is re-enabled if it was off and the normal level button is set.
            if (GameDataMgr.Instance.playerData.gasStationData.levelIndex >= GameDataMgr.Instance.gasStationConfigs.Count - 1)
            {
                SetMaxButton();
            }
            else
            {
                if (!pointerTigger.enabled)
                {
                    pointerTigger.enabled = true;
                }
                SetLevelBtn();
            }
            GasStationConfig gasStationConfig = GameDataMgr.Instance.gasStationConfigs[GameDataMgr.Instance.playerData.gasStationData.levelIndex];
            // The fill is Level out of Stage * 10, so Level 7 in Stage 2 gives 7/20 = 0.35 and the
            // text "7/20".
            tarFillAmount = gasStationConfig.Level / (gasStationConfig.Stage * 10.0f);
            progressText.text = $"{gasStationConfig.Level}/{gasStationConfig.Stage * 10}";
            stageText.text = gasStationConfig.Stage.ToString();
            if (lastStage < gasStationConfig.Stage)
            {
                lastStage = gasStationConfig.Stage;
            }
            // GetMoney is parsed as an int, so non-numeric config text throws. It is multiplied by
            // 6 and by one plus the diamond revenue bonus, so 100 with a 0.2 bonus gives 720 per
            // minute.
            int averagep = (int)(int.Parse(GameDataMgr.Instance.gasStationConfigs[GameDataMgr.Instance.playerData.gasStationData.levelIndex].GetMoney) * 6 * (1 + GameDataMgr.Instance.diamondGasRevenue));
            string transtr = string.Format(":{0}/min", GameUtils.NumToStr(averagep));
            totalAverageText.text = transtr;
            GameDataMgr.Instance.AddAssistant("42", gasStationConfig.Stage);
            GameDataMgr.Instance.AddAssistant("59", gasStationConfig.Stage);
        }

        protected override void OnLevelUp()
        {
            base.OnLevelUp();
            if (GameDataMgr.Instance.playerData.gasStationData.levelIndex >= GameDataMgr.Instance.gasStationConfigs.Count - 1)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000011"));
            }
            else
            {
                List<int> need = GameUtils.StrToList(GameDataMgr.Instance.gasStationConfigs[GameDataMgr.Instance.playerData.gasStationData.levelIndex].NeedMoney);
                // The cost list is scaled by one minus the diamond level-up discount before it is
                // compared with myMoney and subtracted from it.
                need = GameUtils.Mult(need, (1 - GameDataMgr.Instance.diamondGasLevelup));
                if (GameUtils.Compare(GameDataMgr.Instance.myMoney, need))
                {
                    GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, need);
                    GameDataMgr.Instance.playerData.gasStationData.levelIndex += 1;
                    // The clamp keeps levelIndex inside the config list.
                    if (GameDataMgr.Instance.playerData.gasStationData.levelIndex > GameDataMgr.Instance.gasStationConfigs.Count - 1)
                        GameDataMgr.Instance.playerData.gasStationData.levelIndex = GameDataMgr.Instance.gasStationConfigs.Count - 1;
                    GameDataMgr.Instance.SavePlayerData();
                    SetProgress();
                    SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav");
                }
                else
                {
                    UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));
                    SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                }
            }

        }
    }
}
