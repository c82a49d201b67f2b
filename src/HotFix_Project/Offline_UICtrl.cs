/*
 * Shows an offline-earnings reward panel and pays out one, two or three times a computed amount
 * depending on which button is pressed. Awake looks up the widgets and hides the home UI's normal
 * UI. Init wires the three buttons, so no button works until it has been called. RefreshUI sets
 * moneyNum, which every payout reads; before it runs moneyNum is still 0. Close restores the home
 * UI only when no other panel remains in UIContent.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotFix_Project
{
    public class Offline_UICtrl : UICtrl
    {
        Text moneyText;
        Text TimeText;
        Button getBtn;
        Button adBtn;
        Button diamondBtn;
        long moneyNum;
        Transform iconTs;
        /// <summary>
        /// Set by OnGet so that it calls Close at most once. The ad and diamond paths close without
        /// touching it.
        /// </summary>
        public bool isClose;
        Text descText;
        public override void Awake()
        {
            base.Awake();
            moneyText = view["Content/Reward/Text"].GetComponent<Text>();
            TimeText = view["Content/bg/Text"].GetComponent<Text>();
            getBtn = view["Content/GetButton"].GetComponent<Button>();

            adBtn = view["Content/AdButton"].GetComponent<Button>();
            diamondBtn = view["Content/DaimondButton"].GetComponent<Button>();
            iconTs = view["Content/Reward/Image"].transform;
            descText = view["Content/bg/DescText"].GetComponent<Text>();

            UIMgr.Instance.homeUI?.HideNomalUI();
        }

        public override void Close()
        {
            base.Close();
            // With more than one child still under UIContent, another panel is taken to be open,
            // so the home UI stays hidden for it.
            if (UIMgr.Instance.UIContent.transform.childCount > 1)
                return;
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        public void Init()
        {
            // Arabic text gets its description box realigned before any content is shown.
            if (GameLaunch.Instance.lanType == LanType.Arabic)
                GameUtility.SetTextUpperLeft(descText);

            getBtn.onClick.AddListener(OnGet);
            adBtn.onClick.AddListener(AdGet);
            diamondBtn.onClick.AddListener(DiamondGet);
        }

        public void RefreshUI(float time)
        {
            moneyNum = GameDataMgr.Instance.Average();
            // Base amount is Average scaled by time, a fixed 0.25 and the popularity multiplier,
            // then truncated by the cast. Example: Average 1000, time 60, multiplier 1 gives
            // 1000*60*0.25 = 15000.
            moneyNum = (long)(moneyNum * time * 0.25 * GameDataMgr.Instance.GetMoneyByPopularty());
            moneyText.text = GameUtils.NumToStr(moneyNum);
            // The time is truncated to a whole number for display only; the reward above uses the
            // unrounded float.
            TimeText.text = string.Format(LanMgr.Instance.GetStr("4000000068"), (uint)time);

        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            // Clears the listeners added in Init, so Init has to run again before the buttons
            // respond.
            getBtn.onClick.RemoveAllListeners();
            adBtn.onClick.RemoveAllListeners();
            diamondBtn.onClick.RemoveAllListeners();
        }

        private void OnGet()
        {
            GetReward(moneyNum);
            if (!isClose)
            {
                isClose = true;
                this.Close();
            }
        }

        private void AdGet()
        {
            // Nothing is paid here. The doubled reward comes only when the ad manager invokes the
            // callback.
            ADMgr.Instance.ShowAD(ShowADCallback);
        }

        private void ShowADCallback()
        {
            GetReward(moneyNum * 2);
            this.Close();
        }

        private void DiamondGet()
        {
            // Costs 100 diamonds for a triple payout. With fewer diamonds the panel stays open and
            // only a tip and a sound play.
            if (GameDataMgr.Instance.diamond >= 100)
            {
                GetReward(moneyNum * 3);
                GameDataMgr.Instance.diamond -= 100;
                this.Close();
            }
            else
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000063"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
            }
        }

        private void GetReward(long num)
        {
            // Hands the amount to UIMgr.AwardAnim as MONEY, starting from this panel's position.
            // This class never changes myMoney itself.
            UIMgr.Instance.AwardAnim(AWARD_TYPE.MONEY, num, gameObject.transform.position, 15);
        }
    }
}
