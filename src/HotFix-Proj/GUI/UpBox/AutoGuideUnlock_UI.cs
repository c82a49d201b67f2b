/*
 * Shows a popup describing one auto-guide entry. Awake resolves the image, text and button
 * components from the view, and Init(index) must run afterwards to fill them from
 * autoGuideConfigs[index] and report progress on two missions. Closing, by the button or through
 * OnGuideClickClose, hides the popup, plays the button sound and restores the home screen's normal
 * UI when homeUI is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class AutoGuideUnlock_UICtrl : UICtrl
    {
        private Image icon;
        private Text titleNameText;
        private Text infoNameText;
        private Text descText;
        private Text restProfitText;
        private Text usedcarProfitText;
        public Button closeBtn;
        public override void Awake()
        {
            base.Awake();
            icon = view["Content/Icon/Image"].GetComponent<Image>();
            titleNameText = view["Content/Title/Name"].GetComponent<Text>();
            infoNameText = view["Content/Info/Name"].GetComponent<Text>();
            closeBtn = view["Content/Info/Button"].GetComponent<Button>();
            descText = view["Content/Info/Desc"].GetComponent<Text>();
            restProfitText = view["Content/Info/RestProfitText"].GetComponent<Text>();
            usedcarProfitText = view["Content/Info/UsedcarProfitText"].GetComponent<Text>();
            closeBtn.onClick.AddListener(M_Close);
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            closeBtn.onClick.RemoveAllListeners();
        }
        /// <summary>
        /// Throws if index is outside autoGuideConfigs; the same localized name fills both the
        /// title and the info header.
        /// </summary>
        public void Init(int index)
        {
            string str = LanMgr.Instance.GetStr(GameDataMgr.Instance.autoGuideConfigs[index].Name);
            titleNameText.text = str;
            infoNameText.text = str;
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite(string.Format("Sprite/CarIcon/{0}.png", GameDataMgr.Instance.autoGuideConfigs[index].PicName));
            str = LanMgr.Instance.GetStr(GameDataMgr.Instance.autoGuideConfigs[index].Des);
            descText.text = str;
            // AddProfit is shown as a percentage, so 5 gives the showroom label followed by "+5%";
            // the used-car line is always a fixed "+2%".
            int num = GameDataMgr.Instance.autoGuideConfigs[index].AddProfit;
            restProfitText.text = string.Format(LanMgr.Instance.GetStr("展厅收益") + "+{0}%", num);
            usedcarProfitText.text = LanMgr.Instance.GetStr("二手车收益") + "+2%";
            // Each call to Init adds one to both missions, so showing the popup again counts
            // again.
            GameDataMgr.Instance.AddMission("7", 1, true);
            GameDataMgr.Instance.AddMission("16", 1, true);
        }
        private void M_Close()
        {
            Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        public void OnGuideClickClose()
        {
            M_Close();
        }
    }
}
