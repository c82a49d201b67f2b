/*
 * Sell screen of the used-car market. On the shared layout it shows today's sold count and sales
 * money, builds one SellItem per entry in sellItemDatas and reacts to sale events. Success and
 * failure events carry the SellItem involved; both re-evaluate the chat state and broadcast it as
 * "CHANGE_CHAT", and success also refreshes the totals. When opened on its own it also collects
 * sold car ids and sends them as "SELLED_CARS" on close, a job the hub screen keeps for itself
 * when it opened this screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace HotFix_Project
{
	public class AutomarketSell_UICtrl : AutomarketUI_Base
	{
        /// <summary>
        /// Filled in creation order, so its indexes match those of sellItemDatas and of the
        /// "ADD_SELL_CHAT" payload.
        /// </summary>
        private List<SellItem> sellItems;
        public List<int> selledCars;
        /// <summary>
        /// Set by the opener after Awake has run; it is only read when a sold-car event arrives.
        /// </summary>
        public bool hasMainUI;

        public override void Awake()
        {
            base.Awake();
            // Created before Init starts the coroutine that fills it.
            sellItems = new List<SellItem>();
            AddEvent();
            Init();
        }

        protected override void AddEvent()
        {
            base.AddEvent();
            EventMgr.Instance.AddListener("SUCC_SELL", OnSuccessSell);
            EventMgr.Instance.AddListener("FAIL_SELL", OnFailSell);
            EventMgr.Instance.AddListener("ADD_SELLED_CAR", OnAddSelledCar);
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();

            // This listener is added at the end of IE_InitParking rather than in AddEvent, and it
            // is removed here with the others.
            EventMgr.Instance.RemoveListener("ADD_SELL_CHAT", OnAddSellChat);
            EventMgr.Instance.RemoveListener("SUCC_SELL", OnSuccessSell);
            EventMgr.Instance.RemoveListener("FAIL_SELL", OnFailSell);
            EventMgr.Instance.RemoveListener("ADD_SELLED_CAR", OnAddSelledCar);
        }

        protected override void M_Close()
        {
            // The collected ids are sent from the callback handed to Close; the list stays null
            // while hasMainUI is true, so nothing is sent in that case.
            Close(() =>
            {
                if (selledCars != null && selledCars.Count > 0)
                {
                    EventMgr.Instance.DispatchEvent("SELLED_CARS", selledCars);
                }
            });

            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        private void Init()
        {
            titleText.text = LanMgr.Instance.GetStr("3010201013");
            numTitleText.text = LanMgr.Instance.GetStr("3010303001");
            moneyTitleText.text = LanMgr.Instance.GetStr("3010303002");
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Automarket/Sell_Icon.png");
            numText.text = GameDataMgr.Instance.automarketData.records.Count.ToString();
            moneyText.text = GameUtils.ListToStr(GameDataMgr.Instance.automarketData.todaySalesMoney);

            ILRuntimeWrapper.Instance.DoCoroutine(IE_InitParking());
        }

        IEnumerator IE_InitParking()
        {
            var itemDatas = GameDataMgr.Instance.automarketData.sellItemDatas;
            // Waits briefly, then creates one item per frame.
            yield return new WaitForSeconds(0.3f);
            var prefab = ResMgr.Instance.GetAssetCache<GameObject>("GUINew/AutomarketItem/SellItem.prefab");
            for (int i = 0; i < itemDatas.Count; i++)
            {
                var item = GameObject.Instantiate(prefab, scrollContent).AddComponent<SellItem>();
                item.Init(i);
                sellItems.Add(item);
                yield return null;
            }
            // Registered only after the loop, so every index the chat event can carry refers to an
            // item that already exists.
            EventMgr.Instance.AddListener("ADD_SELL_CHAT", OnAddSellChat);
        }

        protected override void OnInfo()
        {
            base.OnInfo();
            var str1 = LanMgr.Instance.GetStr("3020102002");
            var str2 = LanMgr.Instance.GetStr("3020102003");
            var str3 = LanMgr.Instance.GetStr("3020102004");
            var str = $"{str1}\n{str2}\n{str3}";
            var ui = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
            ui.Init(str, null, LanMgr.Instance.GetStr("3010101003"));
            ui.SetTextLeft();
        }

        private void OnAddSellChat(string evt, object obj)
        {
            var index = (int)obj;
            // Negative indexes are ignored.
            if (index < 0) return;
            sellItems[index].ToChat();
        }

        private void OnSuccessSell(string evt, object obj)
        {
            var item = (SellItem)obj;
            item.SuccessSell();
            // Both totals are reread from the market data after the item has handled the sale.
            numText.text = GameDataMgr.Instance.automarketData.records.Count.ToString();
            moneyText.text = GameUtils.ListToStr(GameDataMgr.Instance.automarketData.todaySalesMoney);

            var isChat = GameDataMgr.Instance.automarketData.IsChat();
            EventMgr.Instance.DispatchEvent("CHANGE_CHAT", isChat);
            AdjustTrackEvent.Instance.UsedcarSaleNum();
        }
        private void OnAddSelledCar(string evt, object obj)
        {
            // When the hub screen opened this one, the hub keeps the list itself.
            if (!hasMainUI)
            {
                if (selledCars == null)
                {
                    selledCars = new List<int>();
                }
                selledCars.Add((int)obj);
            }
            
        }

        private void OnFailSell(string evt, object obj)
        {
            var item = (SellItem)obj;
            item.FailSell();
            var isChat = GameDataMgr.Instance.automarketData.IsChat();
            EventMgr.Instance.DispatchEvent("CHANGE_CHAT", isChat);
        }
    }
}
