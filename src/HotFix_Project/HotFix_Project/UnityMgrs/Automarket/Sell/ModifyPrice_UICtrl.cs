/*
 * Price dialog for a car on sale. Init loads the car's buy price, current asking price, new-car
 * price and suggested price, and a slider maps linearly from the buy price at 0 to the new-car
 * price at 1. Moving the slider recomputes the asking price and its label; reset returns to the
 * suggested price, and OK closes the dialog and passes the chosen price to the SellItem. A marker
 * is placed along the slider at the suggested price's fraction.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotFix_Project
{
	public class ModifyPrice_UICtrl : UICtrl
	{
        private Text nameText;
        private Image carIcon;

        private Text yearText;
        private Text faultText;

        private Text currentText;

        private Text buypriceText;
        private Text startpriceText;
        private Text suggestText;

        private Button resetButton;
        private Button okBtn;
        private Slider modifySlider;
        private Text modifyText;
        private RectTransform suggestContent;
        private Transform suggestTs;

        private SellItem sellItem;
        /// <summary>
        /// Slider position of the suggested price, kept for OnReset.
        /// </summary>
        private float sliderP;

        private long sellMoney;
        private long newCarPrice;
        private long buyMoney;
        /// <summary>
        /// The price being chosen; OnModify and OnReset update it and OnOk passes it on.
        /// </summary>
        private long currPrice;

        public override void Awake()
        {
            base.Awake();
            nameText = view["Content/NameText"].GetComponent<Text>();
            carIcon = view["Content/Icon/Image"].GetComponent<Image>();
            yearText = view["Content/Year/Text"].GetComponent<Text>();
            faultText = view["Content/Fault/Text"].GetComponent<Text>();
            currentText = view["Content/CurrentMoney/Text"].GetComponent<Text>();
            buypriceText = view["Content/Modify/BuyPrice/Text"].GetComponent<Text>();
            startpriceText = view["Content/Modify/StartPrice/Text"].GetComponent<Text>();
            suggestText = view["Content/Modify/SuggestContent/Suggest/Text"].GetComponent<Text>();
            resetButton = view["Content/ResetButton"].GetComponent<Button>();
            okBtn = view["Content/OkButton"].GetComponent<Button>();
            modifySlider = view["Content/Modify/Slider"].GetComponent<Slider>();
            modifyText = view["Content/Modify/Slider/Handle Slide Area/Handle/Text"].GetComponent<Text>();
            suggestContent = view["Content/Modify/SuggestContent"].GetComponent<RectTransform>();
            suggestTs = view["Content/Modify/SuggestContent/Suggest"].transform;
            AddEvent();
        }

        private void AddEvent()
        {
            resetButton.onClick.AddListener(OnReset);
            okBtn.onClick.AddListener(OnOk);
            modifySlider.onValueChanged.AddListener(OnModify);
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            resetButton.onClick.RemoveAllListeners();
            okBtn.onClick.RemoveAllListeners();
            modifySlider.onValueChanged.RemoveAllListeners();
        }

        public void Init(SellItem sellItem)
        {
            this.sellItem = sellItem;
            var guideConfigs = GameDataMgr.Instance.autoGuideConfigs;
            var data = GameDataMgr.Instance.automarketData.sellItemDatas[sellItem.index];
            buyMoney = data.buyMoney;
            currPrice = data.currSellMoney;
            newCarPrice = data.newCarPrice;
            sellMoney = data.sellMoney;
            nameText.text = LanMgr.Instance.GetStr(guideConfigs[data.carIndex].Name);

            carIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/CarIcon/" + guideConfigs[data.carIndex].PicName + ".png");
            yearText.text = data.yearNum.ToString();
            faultText.text = data.faultNum.ToString();


            currentText.text = GameUtils.NumToStr(currPrice);

            buypriceText.text = GameUtils.NumToStr(buyMoney);
            startpriceText.text = GameUtils.NumToStr(newCarPrice);
            suggestText.text = GameUtils.NumToStr(sellMoney);

            // The label is set from the stored price before the slider is moved.
            SetModifyText(currPrice);
            // Inverse of the mapping in OnModify: with buy 1000, new 5000 and current 3000, p =
            // 2000 / 4000 = 0.5.
            var p = (currPrice - buyMoney) / (float)(newCarPrice - buyMoney);
            modifySlider.value = p;

            p = (sellMoney - buyMoney) / (float)(newCarPrice - buyMoney);
            sliderP = p;
            // The marker's x offset is that fraction of the content width: a suggested price of
            // 4000 gives p = 0.75, so a 400-wide content puts it at x = 300.
            var offset = suggestContent.rect.width * p;
            Vector2 pos = suggestTs.localPosition;
            pos.x = offset;
            suggestTs.localPosition = pos;
        }

        private void OnReset()
        {
            // Setting the slider value raises onValueChanged when the value changes, so OnModify
            // runs first. currPrice is then set directly so it equals the suggested price exactly
            // rather than a value rebuilt from the float.
            modifySlider.value = sliderP;
            currPrice = sellMoney;
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        private void OnOk()
        {
            Close();
            sellItem.ModifyPrice(currPrice);
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        private void OnModify(float p)
        {
            // Linear from buyMoney to newCarPrice, truncated to whole units: buy 1000, new 5000
            // and p 0.25 give 2000.
            currPrice = (long)(buyMoney + (newCarPrice - buyMoney) * p);
            currentText.text = GameUtils.NumToStr(currPrice);
            SetModifyText(currPrice);
        }

        /// <summary>
        /// The parameter hides the field, so the passed value is compared. Checks run in order, so
        /// the buy price wins over "below suggested": with buy 1000, suggested 4000 and new 5000, a
        /// price of 1000 uses the first text, 2500 the second, 4000 the third, 4500 the fourth, and
        /// 5000 or more the last.
        /// </summary>
        private void SetModifyText(long currPrice)
        {
            if (currPrice == buyMoney)
            {
                modifyText.text = LanMgr.Instance.GetStr("3010202014");               
            }
            else if (currPrice < sellMoney)
            {
                modifyText.text = LanMgr.Instance.GetStr("3010202013");
            }
            else if (currPrice == sellMoney)
            {
                modifyText.text = LanMgr.Instance.GetStr("3010202012");
            }
            else if (currPrice < newCarPrice)
            {
                modifyText.text = LanMgr.Instance.GetStr("3010202015");
            }
            else
            {
                modifyText.text = LanMgr.Instance.GetStr("3010202016");
            }
        }
    }
}
