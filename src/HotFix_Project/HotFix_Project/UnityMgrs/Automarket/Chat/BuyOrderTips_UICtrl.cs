/*
 * Confirmation dialog for a buy order. Init binds it to a BuyItem and fills name, description,
 * icon and price from the car config reached through the item's buy data. The buy button calls the
 * item's Buy and closes, and the give-up button only closes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class BuyOrderTips_UICtrl : UICtrl
	{
        private Text nameText;
        private Text descText;
        private Image carIcon;
        private Text moneyText;
        private Button giveupBtn;
        private Button buyBtn;
        /// <summary>
        /// Null until Init runs and again after Close, so Init must be called before the buy button
        /// is used.
        /// </summary>
        private BuyItem item;

        public override void Awake()
        {
            base.Awake();
            nameText = view["Content/NameText"].GetComponent<Text>();
            descText = view["Content/DescText"].GetComponent<Text>();
            carIcon = view["Content/Icon/Image"].GetComponent<Image>();
            moneyText = view["Content/Confirm/Money/Text"].GetComponent<Text>();
            giveupBtn = view["Content/GiveupButton"].GetComponent<Button>();
            buyBtn = view["Content/BuyButton"].GetComponent<Button>();
            giveupBtn.onClick.AddListener(OnGiveup);
            buyBtn.onClick.AddListener(OnBuy);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            giveupBtn.onClick.RemoveAllListeners();
            buyBtn.onClick.RemoveAllListeners();
        }

        public void Init(BuyItem item)
        {
            this.item = item;
            // The item's index selects its entry in buyItemDatas, whose carIndex in turn selects
            // the car's guide config.
            var data = GameDataMgr.Instance.automarketData.buyItemDatas[item.index];
            nameText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.autoGuideConfigs[data.carIndex].Name);
            descText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.autoGuideConfigs[data.carIndex].Des);
            carIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/CarIcon/" + GameDataMgr.Instance.autoGuideConfigs[data.carIndex].PicName + ".png");
            moneyText.text = GameUtils.NumToStr(data.buyMoney);
        }

        private void OnGiveup()
        {
            Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        private void OnBuy()
        {
            // Buy runs before Close because Close clears item.
            item.Buy();
            Close();
            SoundMgr.Instance.PlaySound("Sounds/Cash.wav");
        }
        public override void Close()
        {
            base.Close();
            item = null;
        }
    }
}
