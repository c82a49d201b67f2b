/*
 * Rest-area profit dialog. Awake gives the backdrop a Button, and it and the OK button both close
 * the panel. Awake then moves the camera to the rest area, hides the home UI, and calls Init to
 * compute and show the profit. Close plays a sound and shows the home UI again.
 */
using UnityEngine.UI;
using UnityEngine;
namespace HotFix_Project
{
    public class RestProfitUI_UICtrl : UICtrl
    {
        private Button bgBtn;
        private Button okBtn;
        private Text profitText;


        public override void Awake()
        {
            base.Awake();
            bgBtn = view["BG"].AddComponent<Button>();
            okBtn = view["Content/Button"].GetComponent<Button>();
            profitText = view["Content/Image/Text"].GetComponent<Text>();
            bgBtn.onClick.AddListener(Close);
            okBtn.onClick.AddListener(Close);

            Vector3 vect3 = WorkSpaceMgr.Instance.restCtrl.trans.position;
            GameMgr.Instance.cameraCtrl.MoveTo(vect3);
            UIMgr.Instance.homeUI?.HideNomalUI();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            Init();

        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            bgBtn.onClick.RemoveAllListeners();
            okBtn.onClick.RemoveAllListeners();
        }

        public override void Close()
        {
            base.Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        private void Init()
        {
            // stage starts at -1 and rises once per shown autoguide entry, so it indexes
            // restConfigs at (shown count - 1). autoGuideConfigs is read at the same index i as
            // autoguideDatas. Example: two shown entries with AddProfit 10 and 20 give stage 1 and
            // profit 1.3.
            int stage = -1;
            float profit = 1f;
            for (int i = 0; i < GameDataMgr.Instance.playerData.autoguideDatas.Count; i++)
            {
                if (GameDataMgr.Instance.playerData.autoguideDatas[i].isShow)
                {
                    stage++;
                    profit += GameDataMgr.Instance.autoGuideConfigs[i].AddProfit / 100f;
                }
            }
            // Rounds up the configured money × profit × (1 + diamondRestRevenue). Example: 100 ×
            // 1.3 × 1.1 = 143.
            int value = Mathf.CeilToInt(int.Parse(GameDataMgr.Instance.restConfigs[stage].GetMoney) * profit*(1+GameDataMgr.Instance.diamondRestRevenue));
            profitText.text = string.Format(LanMgr.Instance.GetStr("3010501009") + ":" + LanMgr.Instance.GetStr("1090101007"), GameUtils.NumToStr(value));

        }
    }
}
