/*
 * Shared base for the market's buy, sell and record screens. Awake caches the common widgets from
 * fixed view paths and asks the market data to check itself each time a screen opens. Subclasses
 * retitle the labels and fill the list, call AddEvent after base.Awake so the buttons exist, and
 * override M_Close and OnInfo.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class AutomarketUI_Base : UICtrl
	{
        protected Text titleText;
        protected Button closeBtn;
        protected Button infoBtn;

        protected Text numTitleText;
        protected Text moneyTitleText;

        protected Text numText;
        protected Text moneyText;

        protected Transform scrollContent;
        protected Image icon;

        protected GameObject noRecordGo;

        public override void Awake()
        {
            base.Awake();

            icon = view["Content/Top/Info"].GetComponent<Image>();
            titleText = view["Content/Top/Text"].GetComponent<Text>();
            closeBtn = view["Content/CloseButton"].GetComponent<Button>();
            infoBtn = view["Content/Top/Info/Button"].GetComponent<Button>();
            numText = view["Content/Top/Info/BuyNum/Text"].GetComponent<Text>();
            moneyText = view["Content/Top/Info/MoneyNum/Text"].GetComponent<Text>();

            // The title labels sit on the parent nodes of the value labels cached above.
            numTitleText = view["Content/Top/Info/BuyNum"].GetComponent<Text>();
            moneyTitleText = view["Content/Top/Info/MoneyNum"].GetComponent<Text>();

            // Subclasses instantiate their list items under this transform.
            scrollContent = view["Content/Scroll View/Viewport/Content"].transform;
            noRecordGo = view["Content/Scroll View/NoRecord"];

            GameDataMgr.Instance.automarketData.CheckDatas();
        }

        /// <summary>
        /// Wires close and info; subclasses override it to add their own event listeners after
        /// calling this.
        /// </summary>
        protected virtual void AddEvent()
        {
            closeBtn.onClick.AddListener(M_Close);
            infoBtn.onClick.AddListener(OnInfo);
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            // Clears every listener on both buttons, including any a subclass added.
            closeBtn.onClick.RemoveAllListeners();
            infoBtn.onClick.RemoveAllListeners();
        }

        protected virtual void M_Close()
        {
            Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        /// <summary>
        /// Empty hook; the info button does nothing unless a subclass overrides this.
        /// </summary>
        protected virtual void OnInfo()
        {

        }
    }
}
