/*
 * Fills a passenger-flow info panel with the average earnings and a passenger count, and shows a
 * tip when its jump button is pressed.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;


namespace HotFix_Project
{
    public class MultipleItem : UICtrl
    {
        public Button jumpBtn;
        Text txtName;
        Text txtDes;
        Text txtEarning;
        Text personNum;

        public override void Awake()
        {
            base.Awake();
            txtName = view["Icon/name"].GetComponent<Text>();
            txtDes = view["Icon/Text"].GetComponent<Text>();
            txtEarning = view["EarningsFlow/NumText"].GetComponent<Text>();
            personNum = view["EarningsFlow/personNum"].GetComponent<Text>();
            jumpBtn = view["btnJump"].GetComponent<Button>();

            jumpBtn.onClick.AddListener(OnJump);

            Init();
        }

        public void OnJump()
        {
            UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000007"));
        }
        private void Init()
        {
            txtEarning.text = $"{string.Format(LanMgr.Instance.GetStr("1090101007"), GameUtils.NumToStr(GameDataMgr.Instance.Average()))}";
            // The count is 60 divided by the WaitTime of the current passengerFlowIndex level,
            // rounded up; a WaitTime of "7" gives 60 / 7 = 8.57, shown as 9. Parsing with the
            // invariant culture keeps a dot decimal separator working in any locale.
            personNum.text = $"{string.Format(LanMgr.Instance.GetStr("1090101006"), Mathf.CeilToInt(60 / float.Parse(GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].WaitTime, CultureInfo.InvariantCulture)))}";
           
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
        }
    }
}
