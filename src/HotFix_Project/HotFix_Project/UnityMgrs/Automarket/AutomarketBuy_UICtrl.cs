/*
 * Fills the buying panel of the automarket UI. Awake hooks SUCC_BUY, then sets the titles and
 * icon, shows today's buy count and money spent, and spawns one BuyItem row per entry in
 * buyItemDatas across several frames. Each row is handed this panel, so rows can open the order
 * tips window through ShowBuyTips and close it through CloseBuyTips. A later SUCC_BUY refreshes
 * the two counters.
 */
using UnityEngine;
using System.Collections;

namespace HotFix_Project
{
    public class AutomarketBuy_UICtrl : AutomarketUI_Base
    {
        private BuyOrderTips_UICtrl buyTips;

        public override void Awake()
        {
            base.Awake();
            // The listener goes on before Init, so any purchase after opening updates the counters
            // that Init first fills.
            AddEvent();
            Init();
        }

        protected override void AddEvent()
        {
            base.AddEvent();
            EventMgr.Instance.AddListener("SUCC_BUY", OnSuccessBuy);
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            EventMgr.Instance.RemoveListener("SUCC_BUY", OnSuccessBuy);
        }

        private void Init()
        {
            titleText.text = LanMgr.Instance.GetStr("3010201012");
            numTitleText.text = LanMgr.Instance.GetStr("3010203001");
            moneyTitleText.text = LanMgr.Instance.GetStr("3010203002");
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Automarket/Buy_Icon.png");
            // Called with nulls to fill the counters once at open, since the handler ignores both
            // arguments.
            OnSuccessBuy(null, null);

            // Row creation runs as a coroutine started through ILRuntimeWrapper, so Awake returns
            // at once.
            ILRuntimeWrapper.Instance.DoCoroutine(IE_InitParking());
        }

        IEnumerator IE_InitParking()
        {
            // Count is read on each pass after the yields, so the rows follow the list's size at
            // that moment, not at the start.
            var itemDatas = GameDataMgr.Instance.automarketData.buyItemDatas;
            yield return new WaitForSeconds(0.3f);
            var prefab = ResMgr.Instance.GetAssetCache<GameObject>("GUINew/AutomarketItem/BuyItem.prefab");
            for (int i = 0; i < itemDatas.Count; i++)
            {
                // Each row gets its index into buyItemDatas and this panel as owner. The yield
                // creates one row per frame, spreading out the instantiation work.
                GameObject.Instantiate(prefab, scrollContent).AddComponent<BuyItem>().Init(i, this);
                yield return null;
            }
        }

        public void ShowBuyTips(BuyItem item)
        {
            buyTips = UIMgr.Instance.ShowUIViewNew("BuyOrderTipsUI").AddComponent<BuyOrderTips_UICtrl>();
            buyTips.Init(item);
        }

        public void CloseBuyTips()
        {
            // The null check lets CloseBuyTips run when nothing is open, and clearing the field
            // stops a second call from closing it again.
            if (buyTips != null)
            {
                buyTips.Close();
                buyTips = null;
            }
        }

        protected override void OnInfo()
        {
            base.OnInfo();
            var str1 = LanMgr.Instance.GetStr("3020101002");
            var str2 = LanMgr.Instance.GetStr("3020101003");
            var ui = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
            // The two help strings show as one text joined by a line break.
            ui.Init($"{str1}\n{str2}", null, LanMgr.Instance.GetStr("3010101002"));
            ui.SetTextLeft();
        }

        private void OnSuccessBuy(string evt, object obj)
        {
            numText.text = GameDataMgr.Instance.automarketData.todayBuyNum.ToString();
            // Today's spent money is formatted through GameUtils.ListToStr.
            moneyText.text = GameUtils.ListToStr(GameDataMgr.Instance.automarketData.todayUsedMoney);
        }
    }
}
