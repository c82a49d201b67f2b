/*
 * InitSelectCar reads the selected car's handbook entry by carIndex. It fills the name, icon and
 * three ten-step stat bars, then shows either the owned car's status and buttons or its unlock
 * costs. OnUnlock checks money, trophies and honor against that entry, then pays the money,
 * records the car in playerData.racingCarUnlockIndex, saves, and asks the SelectCarItem to redraw
 * as unlocked. InitSelectCar must run before the unlock button is pressed, because OnUnlock relies
 * on the carIndex and selectCar it sets.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 车库界面，选中车辆的信息与解锁
    /// </summary>
    public class SetCarInfoComponent : CarInfoComponentBase
    {
        public float infoH;
        public RectTransform rawImageTs;
        //解锁
        public GameObject racingCarUnlock;
        public GameObject nomalCarUnlock;
        public Button unlockBtn;
        public Text unlockMoneyText;
        public Text unlockTrophyText;
        public Text unlockHonorText;
        public Text unlockBtnText;
        public Text nomalUnlockMoneyText;
        public Text nomalUnlockStateText;

        /// <summary>
        /// Set from racingCarUnlockIndex on each InitSelectCar; OnUnlock itself does not change it.
        /// </summary>
        public bool isCarUnlock;
        private SelectCarItem selectCar;

        public override void AddEvent()
        {
            base.AddEvent();
            unlockBtn.onClick.AddListener(OnUnlock);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            // Removes every listener on the button, not only OnUnlock.
            unlockBtn.onClick.RemoveAllListeners();
        }

        public void InitSelectCar(SelectCarItem selectCar)
        {
            this.selectCar = selectCar;
            carIndex = selectCar.carIndex;
            // carIndex indexes carHandbookConfigs directly, so it must lie inside that list.
            CarHandbookConfig config = GameDataMgr.Instance.carHandbookConfigs[carIndex];
            isCarUnlock = GameDataMgr.Instance.playerData.racingCarUnlockIndex.Contains(carIndex);
            nameText.text = LanMgr.Instance.GetStr(config.CarName);
            carIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/CarIcon/" + config.PicName + ".png");

            int _acceleration = SetInfoProgress(0);
            int _topSpeed = SetInfoProgress(1);
            int _control = SetInfoProgress(2);
            // Every bar needs at least ten children. A value of 4 colors children 0 to 3 yellow
            // and children 4 to 9 black.
            for (int i = 0; i < 10; i++)
            {
                acceSpeedTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", i < _acceleration ? "Yellow" : "Black"));
                topSpeedTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", i < _topSpeed ? "Yellow" : "Black"));
                ctrlTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", i < _control ? "Yellow" : "Black"));
            }

            unlockBtn.gameObject.SetActive(!isCarUnlock);
            statusGo.SetActive(isCarUnlock);
            if (isCarUnlock)
            {
                // stateValue is read out of 100. For example, 75 shows "75/100" and fills the bar
                // to 0.75.
                statusProgressText.text = string.Format("{0}/100", GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue);
                statusBar.fillAmount = GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue / 100f;
                statusAmount = statusBar.fillAmount;
                SetStatusBtn();
                for (int i = 0; i < 3; i++)
                {
                    SetBtnProgress(i, true);
                    SetBtn(i);
                }
            }
            else
            {
                // Type 1 shows the racing panel with money, trophy and honor, and Type 0 shows the
                // normal panel with money and state. Any other Type shows neither panel.
                racingCarUnlock.SetActive(config.Type == 1);
                nomalCarUnlock.SetActive(config.Type == 0);
                // The key is the literal text, so GetStr returns it unchanged unless a row carries
                // that id.
                unlockBtnText.text = LanMgr.Instance.GetStr("解锁");
                unlockMoneyText.text = GameUtils.StrToStr(config.NeedMoney);
                // Trophy and honor costs show as raw config text, while money goes through
                // StrToStr.
                unlockTrophyText.text = config.NeedTrophy;
                unlockHonorText.text = config.NeedHonor;
                nomalUnlockMoneyText.text = GameUtils.StrToStr(config.NeedMoney);
                nomalUnlockStateText.text = string.Format("{0}/100", config.StateValue);
            }
        }

        private void OnUnlock()
        {
            CarHandbookConfig config = GameDataMgr.Instance.carHandbookConfigs[carIndex];
            // All three checks must pass for both Types. Money is compared as lists through
            // GameUtils.Compare. NeedTrophy and NeedHonor go through long.Parse, which throws
            // FormatException on text that is not a number.
            if (GameUtils.Compare(GameDataMgr.Instance.myMoney, GameUtils.StrToList(config.NeedMoney))
                && GameDataMgr.Instance.trophy >= long.Parse(config.NeedTrophy)
                && GameDataMgr.Instance.honor >= long.Parse(config.NeedHonor))
            {
                // Only money is deducted; trophies and honor are checked but not spent.
                GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, GameUtils.StrToList(config.NeedMoney));
                GameDataMgr.Instance.playerData.racingCarUnlockIndex.Add(carIndex);
                // Saved before the sound and the redraw.
                GameDataMgr.Instance.SavePlayerData();
                SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav");
                // Redraws the list item as unlocked. This panel's isCarUnlock and unlock button
                // keep their current state here.
                selectCar.Init(carIndex, true);
            }
            else
            {
                // The same money text shows whichever of the three resources is short.
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
            }
        }
    }
}
