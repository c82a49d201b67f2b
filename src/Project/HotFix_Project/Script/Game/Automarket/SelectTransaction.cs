/*
 * Offers three choices at the end of a negotiation: continue, sell and stop. Continue and stop
 * each dispatch their event, then lock all three buttons; only the chosen button keeps its sprite
 * and shows its Check child. Both then remove their listeners. Sell only dispatches PLAYER_SELL;
 * the locking for a sale happens when Sell is called, which also plays the success sound.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class SelectTransaction : UICtrl {
        public Button continueBtn;//继续按钮
        public Button sellBtn;    //出售按钮
        public Button stopBtn;    //停止营业按钮
        private Text sellBtnText;

        public override void Awake()
        {
            base.Awake();
            continueBtn = view["ContinueButton"].GetComponent<Button>();
            sellBtn = view["SellButton"].GetComponent<Button>();
            stopBtn = view["StopButton"].GetComponent<Button>();

            sellBtnText = view["SellButton/LayoutContent/Text"].GetComponent<Text>();

            continueBtn.onClick.AddListener(OnContinue);
            sellBtn.onClick.AddListener(OnSell);
            stopBtn.onClick.AddListener(OnEnd);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            continueBtn.onClick.RemoveAllListeners();
            sellBtn.onClick.RemoveAllListeners();
            stopBtn.onClick.RemoveAllListeners();
        }

        public void Init(long moneyNum)
        {
            // The amount is wrapped in a color tag and fills {0}, placed before the localized
            // suffix.
            sellBtnText.text = string.Format("<color=#FFFA81>{0}</color>"+LanMgr.Instance.GetStr("4000000061"), GameUtils.NumToStr(moneyNum));

            // While the used-car market guide is unfinished, this controller is sent as the
            // payload of GUIDE_USEDMARKET_SELL.
            if (!GameDataMgr.Instance.playerData.guideData.isUsedCarMarket)
            {
                EventMgr.Instance.DispatchEvent("GUIDE_USEDMARKET_SELL", this);
            }
        }

        public void OnContinue() {
            EventMgr.Instance.DispatchEvent("CONTIUE_SELL", null);
            SetButtonEnablFalse(continueBtn, false);
            SetButtonEnablFalse(sellBtn);
            SetButtonEnablFalse(stopBtn);
            continueBtn.transform.Find("Check").gameObject.SetActive(true);
            RemoveEvent();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        /// <summary>
        /// Does not lock the buttons or remove listeners, so the dialog stays interactive until
        /// Sell is called.
        /// </summary>
        public void OnSell() {
            EventMgr.Instance.DispatchEvent("PLAYER_SELL", null);
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        private void OnEnd()
        {
            EventMgr.Instance.DispatchEvent("REFUSE_SELL", null);
            SetButtonEnablFalse(stopBtn, false);
            SetButtonEnablFalse(sellBtn);
            SetButtonEnablFalse(continueBtn);
            stopBtn.transform.Find("Check").gameObject.SetActive(true);
            RemoveEvent();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        public void Sell()
        {
            // The sell button keeps its sprite while the other two are greyed, which marks it as
            // the choice.
            sellBtn.enabled = false;
            SetButtonEnablFalse(stopBtn);
            SetButtonEnablFalse(sellBtn, false);
            SetButtonEnablFalse(continueBtn);
            sellBtn.transform.Find("Check").gameObject.SetActive(true);
            SoundMgr.Instance.PlaySound("Sounds/SellingSuccess.wav");
            RemoveEvent();
        }

        /// <summary>
        /// Disables the Button component and, when present, its ILRIPointerTigger. With
        /// isChangeSprite set, it also swaps in the grey sprite and recolors the label to the
        /// parsed hex color; the label is looked up first at Text and then at LayoutContent/Text.
        /// </summary>
        private void SetButtonEnablFalse(Button btn, bool isChangeSprite = true)
        {
            btn.enabled = false;
            ILRIPointerTigger tigger = btn.GetComponent<ILRIPointerTigger>();
            if(tigger != null)
            {
                tigger.enabled = false;
            }
            if (isChangeSprite)
            {
                btn.GetComponent<Image>().overrideSprite
                    = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
                Color col;
                ColorUtility.TryParseHtmlString("#9A9A9A", out col);
                Transform text = btn.transform.Find("Text");
                if(text == null) { text = btn.transform.Find("LayoutContent/Text"); }
                text.GetComponent<Text>().color = col;
            }
        }
    }

}
