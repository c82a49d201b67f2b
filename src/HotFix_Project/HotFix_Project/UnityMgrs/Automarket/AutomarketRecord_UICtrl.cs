/*
 * Record screen of the used-car market. It reuses the shared market layout, retitles its labels
 * and shows the number of records and today's profit. It then fills the scroll list with one item
 * per stored record, or shows the empty-list notice when there are none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class AutomarketRecord_UICtrl : AutomarketUI_Base
	{
        public override void Awake()
        {
            base.Awake();
            AddEvent();
            Init();
        }
        private void Init()
        {
            titleText.text = LanMgr.Instance.GetStr("3010501001");
            numTitleText.text = LanMgr.Instance.GetStr("3010501002");
            moneyTitleText.text = LanMgr.Instance.GetStr("3010501003");
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Automarket/Record_Icon.png");
            numText.text = GameDataMgr.Instance.automarketData.todayBuyNum.ToString();

            numText.text = GameDataMgr.Instance.automarketData.records.Count.ToString();
            // The sign is added by hand because only the absolute value is formatted: -1500
            // becomes "-" plus NumToStr(1500), 1500 gets "+", and zero gets no sign.
            string ext = "";
            if (GameDataMgr.Instance.automarketData.todayProfitMoney<0)
            {
                ext = "-";
            }
            else if (GameDataMgr.Instance.automarketData.todayProfitMoney>0)
            {
                ext = "+";
            }
            ext += GameUtils.NumToStr(Math.Abs(GameDataMgr.Instance.automarketData.todayProfitMoney));
            moneyText.text = ext;

            if (GameDataMgr.Instance.automarketData.records.Count == 0)
            {
                noRecordGo.SetActive(true);
                // Returns before the coroutine starts, so no item prefab is loaded for an empty
                // list.
                return;
            }
            ILRuntimeWrapper.Instance.DoCoroutine(IE_CreateItem());
        }

        IEnumerator IE_CreateItem()
        {
            GameObject prefab = ResMgr.Instance.GetAssetCache<GameObject>("GUINew/AutomarketItem/RecordItem.prefab");
            // Items are created after a short delay and then one per frame, each given its index
            // into the record list.
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < GameDataMgr.Instance.automarketData.records.Count; i++)
            {
                var item = GameObject.Instantiate(prefab, scrollContent).AddComponent<RecordItem>();
                item.Init(i);
                yield return null;
            }
        }

        protected override void OnInfo()
        {
            base.OnInfo();
            var str1 = LanMgr.Instance.GetStr("3010401002");
            var str2 = LanMgr.Instance.GetStr("3010401003");
            // Two localized lines are joined with a newline and shown left-aligned in a tips view.
            var str = $"{str1}\n{str2}";
            var ui = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
            ui.Init(str, null, LanMgr.Instance.GetStr("3010101004"));
            ui.SetTextLeft();
        }
    }
}
