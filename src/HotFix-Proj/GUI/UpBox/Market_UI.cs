/*
 * Specializes the shared profit panel for the auto-parts market in the same way as the gas station
 * panel. Awake sets the type, localized texts, icon and starting stage. SetProgress then redraws
 * the progress bar, stage, income rate and level button from the autoPartsMarketConfigs row at the
 * player's levelIndex. OnLevelUp pays the discounted cost from myMoney, moves to the next row,
 * clamps at the last one, saves the market data and redraws. Unlike the gas station, SetProgress
 * also writes the discounted upgrade cost onto the button text.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class Market_UICtrl : Profit_Base
    {
        public override void Awake()
        {
            base.Awake();
            _TYPE = PROFIT_TYPE.MARKET;
            titleText.text = LanMgr.Instance.GetStr("1030302001");
            itemTitleText.text = LanMgr.Instance.GetStr("1030302001");
            explainText.text = LanMgr.Instance.GetStr("1030302002");
            itemExplainText.text = LanMgr.Instance.GetStr("1030302003");
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/WorkshopIcon/Automarket.png");
            lastStage = GameDataMgr.Instance.autoPartsMarketConfigs[GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex].Stage;
            SetProgress();
        }

        protected override void SetProgress()
        {
            base.SetProgress();
            if (GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex >= GameDataMgr.Instance.autoPartsMarketConfigs.Count - 1)
            {
                SetMaxButton();
            }
            else
            {
                if (!pointerTigger.enabled)
                {
                    pointerTigger.enabled = true;
                }
                // The button shows the same discounted cost that OnLevelUp charges, so both places
                // must apply diamondMarketLevelup in the same way.
                List<int> need = GameUtils.StrToList(GameDataMgr.Instance.autoPartsMarketConfigs[GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex].NeedMoney);
                need = GameUtils.Mult(need, (1 - GameDataMgr.Instance.diamondMarketLevelup));
                btnText.text = GameUtils.ListToStr(need);
                SetLevelBtn();
            }
            AutoPartsMarketConfig autoPartsMarketConfig = GameDataMgr.Instance.autoPartsMarketConfigs[GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex];
            // Progress is Level over Stage * 10, so Level 3 in Stage 1 fills 3/10 = 0.3 and reads
            // "3/10".
            tarFillAmount = autoPartsMarketConfig.Level / (autoPartsMarketConfig.Stage * 10.0f);
            progressText.text = $"{autoPartsMarketConfig.Level}/{autoPartsMarketConfig.Stage * 10}";
            stageText.text = autoPartsMarketConfig.Stage.ToString();
            // The rate is computed in long as GetMoney times 6 times one plus the revenue bonus,
            // so 5000 with a 0.5 bonus gives 45000 per minute; a non-numeric GetMoney throws.
            long averagep = (long)(long.Parse(GameDataMgr.Instance.autoPartsMarketConfigs[GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex].GetMoney) * 6 * (1 + GameDataMgr.Instance.diamondMarketRevenue));
            string transtr = string.Format(":{0}/min", GameUtils.NumToStr(averagep));
            totalAverageText.text = transtr;
            if (lastStage < autoPartsMarketConfig.Stage)
            {
                lastStage = autoPartsMarketConfig.Stage;
            }
            // The current Level is reported to assistant "24" only during stage 1, while the stage
            // itself goes to "41" and "60" on every redraw.
            if (autoPartsMarketConfig.Stage == 1)
            {
                GameDataMgr.Instance.AddAssistant("24", autoPartsMarketConfig.Level);
            } 
            GameDataMgr.Instance.AddAssistant("41", autoPartsMarketConfig.Stage);
            GameDataMgr.Instance.AddAssistant("60", autoPartsMarketConfig.Stage);
        }

        protected override void OnLevelUp()
        {
            base.OnLevelUp();
            // At the last row no payment is attempted and only the max-level tip is shown.
            if (GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex >= GameDataMgr.Instance.autoPartsMarketConfigs.Count - 1)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000011"));
            }
            else
            {
                List<int> need = GameUtils.StrToList(GameDataMgr.Instance.autoPartsMarketConfigs[GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex].NeedMoney);
                need = GameUtils.Mult(need, (1 - GameDataMgr.Instance.diamondMarketLevelup));
                // If money falls short, nothing changes except the tip and the locked sound.
                if (GameUtils.Compare(GameDataMgr.Instance.myMoney, need))
                {
                    GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, need);
                    GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex += 1;
                    if (GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex > GameDataMgr.Instance.autoPartsMarketConfigs.Count - 1)
                        GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex = GameDataMgr.Instance.autoPartsMarketConfigs.Count - 1;
                    // The new level is saved before the panel redraws from it.
                    GameDataMgr.Instance.SaveAutomarketData();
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
