/*
 * Drives one parking slot in the used-car selling screen, indexed into the automarket data's
 * sellItemDatas. Init picks one of three panels from the slot state. A FULL slot shows car details
 * and either the modify-price or the sale button, an EMPTY slot shows a placeholder, and any other
 * state shows the unlock panel. The unlock panel subscribes to UPDATE_MONEY and SUCC_SELL, and the
 * canMoney and canNeed flags those events refresh decide both the button look and whether OnUnlock
 * proceeds. ModifyPrice, ToChat, SuccessSell and FailSell update the filled panel from outside.
 */
namespace HotFix_Project
{
	using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class SellItem : AutomarketItem_Base
    {
        private GameObject sellGo;
        private GameObject emptyGo;
        private GameObject unlockGo;

        private Image carIcon;
        private Text nameText;
        private Text priceText;
        private Text sellpriceText;
        private Text yearText;
        private Text faultText;
        private Button modifyBtn;
        private Button saleBtn;

        private Text unlockNeedText;     //解锁需求
        private Text unlockNeedMoneyText;//解锁需求金额
        private Button unlockBtn;        //解锁按钮

        /// <summary>
        /// Slot position, used for both sellItemDatas and unlockSellParkingDatas, so both lists
        /// must cover it.
        /// </summary>
        public int index;
        public UsedCarItemData itemData;
        private Animator chatAnim;

        private bool canMoney;           //钱是否够
        private bool canNeed;            //解锁需求是否达成

        public override void Awake()
        {
            base.Awake();
            sellGo = view["Sell"];
            emptyGo = view["Empty"];
            unlockGo = view["Unlock"];
            carIcon = view["Sell/Icon/Image"].GetComponent<Image>();
            nameText = view["Sell/NameText"].GetComponent<Text>();
            priceText = view["Sell/Price/Text"].GetComponent<Text>();
            sellpriceText = view["Sell/SellPrice/Text"].GetComponent<Text>();
            yearText = view["Sell/Year/Text"].GetComponent<Text>();
            faultText = view["Sell/Fault/Text"].GetComponent<Text>();
            modifyBtn = view["Sell/ModifyButton"].GetComponent<Button>();
            saleBtn = view["Sell/SaleButton"].GetComponent<Button>();
            chatAnim = view["Sell/Chat"].GetComponent<Animator>();

            unlockNeedText = view["Unlock/Need/Text"].GetComponent<Text>();
            unlockNeedMoneyText = view["Unlock/Button/NeedText"].GetComponent<Text>();
            unlockBtn = view["Unlock/Button"].GetComponent<Button>();

            // Button listeners are bound once here. The event-manager listeners are bound only in
            // Init, and only for a locked slot.
            AddEven();
        }

        private void AddEven()
        {
            modifyBtn.onClick.AddListener(OnModify);
            saleBtn.onClick.AddListener(OnSale);
            unlockBtn.onClick.AddListener(OnUnlock);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            modifyBtn.onClick.RemoveAllListeners();
            saleBtn.onClick.RemoveAllListeners();
            unlockBtn.onClick.RemoveAllListeners();
            EventMgr.Instance.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
            EventMgr.Instance.RemoveListener("SUCC_SELL", UpdateUnlock);
        }

        public void Init(int index)
        {
            this.index = index;
            itemData = GameDataMgr.Instance.automarketData.sellItemDatas[index];
            // Each branch toggles a panel only when its active state differs from the target, so
            // repeated Init calls avoid needless SetActive calls.
            if (itemData.state == UsedCarItemData.STATE.FULL)
            {
				if(!sellGo.activeSelf){ sellGo.SetActive(true); }
	            if(emptyGo.activeSelf){ emptyGo.SetActive(false); }
	            if(unlockGo.activeSelf){ unlockGo.SetActive(false); }
	
	            List<AutoGuideConfig> confs = GameDataMgr.Instance.autoGuideConfigs;
	            // carIndex indexes autoGuideConfigs for both the localized name key and the icon
	            // file under Sprite/CarIcon.
	            nameText.text = LanMgr.Instance.GetStr(confs[itemData.carIndex].Name);
	            carIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/CarIcon/"+confs[itemData.carIndex].PicName+".png");
	            priceText.text = GameUtils.NumToStr(itemData.newCarPrice);
	            sellpriceText.text = GameUtils.NumToStr(itemData.currSellMoney);
	            yearText.text = itemData.yearNum.ToString();
	            faultText.text = itemData.faultNum.ToString();
                // The saved isChat flag picks one of two layouts. One matches what ToChat sets
                // (sale button, Chat animation) and the other what FailSell sets (modify button,
                // Chat_Hide).
                if (itemData.isChat)
                {
                    saleBtn.gameObject.SetActive(true);
                    modifyBtn.gameObject.SetActive(false);
                    chatAnim.Play("Chat");
                }
                else
                {
                    saleBtn.gameObject.SetActive(false);
                    modifyBtn.gameObject.SetActive(true);
                    chatAnim.Play("Chat_Hide");
                }
            }
            else if(itemData.state == UsedCarItemData.STATE.EMPTY)
            {
	            if(sellGo.activeSelf){ sellGo.SetActive(false); }
	            if(!emptyGo.activeSelf){ emptyGo.SetActive(true); }
	            if(unlockGo.activeSelf){ unlockGo.SetActive(false); }
	        }
	        else
	        {
		        // Any state other than FULL or EMPTY is treated as locked.
		        if(sellGo.activeSelf){ sellGo.SetActive(false); }
	            if(emptyGo.activeSelf){ emptyGo.SetActive(false); }

                if(!unlockGo.activeSelf){ unlockGo.SetActive(true); }

                int needNum = GameDataMgr.Instance.unlockSellParkingDatas[index].unlockNeed;
                // Clamping the sell count with itself as minimum and needNum as maximum caps the
                // shown progress. For example, 7 sold of 5 needed reads 5/5, and 3 of 5 reads 3/5.
                int num = (int)(Mathf.Clamp(GameDataMgr.Instance.automarketData.totalSellNum, GameDataMgr.Instance.automarketData.totalSellNum, needNum));
                unlockNeedText.text = string.Format("{0}/{1}", num, needNum);
                unlockNeedMoneyText.text = GameUtils.NumToStr(GameDataMgr.Instance.unlockSellParkingDatas[index].needMoney);

                // These listeners are added on every Init of a locked slot, and they are taken off
                // by RemoveEvent or by OnUnlock.
                EventMgr.Instance.AddListener("UPDATE_MONEY", OnUpdateMoney);
                EventMgr.Instance.AddListener("SUCC_SELL", UpdateUnlock);
                // Both flags are computed before UpdateUnlockButton, which reads them.
                OnUpdateMoney();
                UpdateNeed();
                UpdateUnlockButton();
            }
        }
		private void OnModify()
        {
            // Opens the price popup and hands this item to its Init.
            UIMgr.Instance.ShowUIViewNew("ModifyPriceUI").AddComponent<ModifyPrice_UICtrl>().Init(this);
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        private void OnSale()
        {
            // Opens the transaction popup and hands this item to its Init.
            UIMgr.Instance.ShowUIViewNew("TransactionProcessUI").AddComponent<TransactionProcess_UICtrl>().Init(this);
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        /// <summary>
        /// Sets the asking price and derives pro. At or below sellMoney, pro is 100. Above it, pro
        /// falls linearly by 98 points across the range up to newCarPrice, truncated. For example,
        /// with sellMoney 1000 and newCarPrice 2000, a price of 1500 gives 0.5 × 98 = 49, so pro is
        /// 51, and a price of 2000 gives 2.
        /// </summary>
        public void ModifyPrice(long price)
        {
            itemData.currSellMoney = price;
            if (price <= itemData.sellMoney)
            { itemData.pro = 100; }
            else
            {
                long diff = itemData.newCarPrice - itemData.sellMoney;
                itemData.pro = 100 - (int)(((float)(price-itemData.sellMoney)) / ((float)diff) * 98);
            }
            sellpriceText.text = GameUtils.NumToStr(itemData.currSellMoney);
        }
              
        /// <summary>
        /// Switches the filled panel to the sale layout; itemData.isChat is left unchanged.
        /// </summary>
        public void ToChat()
        {
            chatAnim.Play("Chat");
            modifyBtn.gameObject.SetActive(false);
            saleBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// 解锁按钮
        /// </summary>
        private void OnUnlock()
        {
            // The requirement is checked before money, so when both are unmet the player sees only
            // the requirement tip.
            if (!canNeed) {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000009"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                return;
            }
            if (!canMoney) {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                return;
            }

            // Listeners are dropped before the money is spent, so later money or sale events
            // cannot restyle a slot that is leaving the locked state.
            unlockBtn.onClick.RemoveAllListeners();
            EventMgr.Instance.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
            EventMgr.Instance.RemoveListener("SUCC_SELL", UpdateUnlock);

            // Money is subtracted in the list form built by NumToList, the same form Compare uses
            // in OnUpdateMoney. The new slot state is then saved.
            GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney,
                GameUtils.NumToList(GameDataMgr.Instance.unlockSellParkingDatas[index].needMoney));
            itemData.UnlockSellModel();
            GameDataMgr.Instance.SaveAutomarketData();

            // The unlock panel tweens out over 0.2 s, and only when that finishes does the empty
            // panel tween in.
            Tween(unlockGo, false, ()=>{
                Tween(emptyGo, true, null, 0.2f);
			}, 0.2f);

            SoundMgr.Instance.PlaySound("Sounds/Unlock01.wav");
        }
        

        /// <summary>
        /// 监听金钱改变
        /// </summary>
        private void OnUpdateMoney(string evt, object obj)
        {
            OnUpdateMoney();
            UpdateUnlockButton();
        }
        /// <summary>
        /// 监听金钱改变具体操作
        /// </summary>
        private void OnUpdateMoney()
        {
            // canMoney comes from GameUtils.Compare between current money and this slot's
            // needMoney in list form.
            canMoney = GameUtils.Compare(GameDataMgr.Instance.myMoney, GameUtils.NumToList(GameDataMgr.Instance.unlockSellParkingDatas[index].needMoney));
        }

        /// <summary>
        /// 监听二手交易出售数量改变
        /// </summary>
        private void UpdateUnlock(string evt, object obj)
        {
            UpdateNeed();
            UpdateUnlockButton();
        }
        /// <summary>
        /// 监听二手交易出售数量改变具体操作
        /// </summary>
        private void UpdateNeed()
        {
            // 二手数量达成
            int needNum = GameDataMgr.Instance.unlockSellParkingDatas[index].unlockNeed;
            // Shows the same capped progress as Init, while canNeed below compares the raw,
            // unclamped count.
            int num = (int)(Mathf.Clamp(GameDataMgr.Instance.automarketData.totalSellNum, GameDataMgr.Instance.automarketData.totalSellNum, needNum));
            unlockNeedText.text = string.Format("{0}/{1}", num, needNum);

            // 是否满足需求
            canNeed = GameDataMgr.Instance.automarketData.totalSellNum >= GameDataMgr.Instance.unlockSellParkingDatas[index].unlockNeed;
        }
        /// <summary>
        /// 更新解锁按钮
        /// </summary>
        private void UpdateUnlockButton()
        {
            // The green sprite and white texts appear only when both conditions hold. Otherwise
            // the button is grey, each unmet condition's text takes the color parsed from the hex
            // string, and any met condition stays white.
            if (canNeed && canMoney)
            {
                unlockBtn.GetComponent<Image>().overrideSprite
                    = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGreen.png");
                unlockNeedText.color = Color.white;
                unlockNeedMoneyText.color = Color.white;
            }
            else
            {
                unlockBtn.GetComponent<Image>().overrideSprite
                   = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
                Color col;
                ColorUtility.TryParseHtmlString("#E84C3D", out col);
                unlockNeedMoneyText.color = canMoney ? Color.white : col;
                unlockNeedText.color = canNeed ? Color.white : col;
            }
        }

        /// <summary>
        /// 成功售出车辆
        /// </summary>
        public void SuccessSell()
        {
            // Detaches listeners, then tweens the sale panel out and the empty panel in, 0.2 s
            // each in sequence.
            RemoveEvent();
			Tween(sellGo, false, ()=>{
                Tween(emptyGo, true, null, 0.2f);
			}, 0.2f);
        }

        /// <summary>
        /// Returns the filled panel to the modify-price layout without changing itemData.
        /// </summary>
        public void FailSell()
        {
            saleBtn.gameObject.SetActive(false);
            modifyBtn.gameObject.SetActive(true);
            chatAnim.Play("Chat_Hide");
        }

    }

}
