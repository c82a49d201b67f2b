/*
 * Represents one upgradeable service facility in the workshop list. Init loads the facility's
 * data, icon and name from GameDataMgr for a SERVICE_TYPE and index. NeedMoneyPopularity then
 * caches display strings for the current level and, below level 4, for the next level together
 * with the upgrade costs. UpdateTips uses the level to show a locked, upgradeable or maxed state,
 * while OnUnlock and LevelUp change the level and record progress in GameDataMgr. Clicks are
 * forwarded to the owning WorkShop_UICtrl, and ShowClamp with OnScrollChanged hides the item while
 * its row is outside the scroll window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace HotFix_Project
{
    public class SkillItem : UICtrl
    {
        Text titleText;
        Button selfButton;
        public SERVICE_TYPE TYPE;
        public int index;
        Image icon;

        GameObject locked;
        GameObject unlockTips;
        GameObject levelUpTips;
        Text unlockNeedText;

        /// <summary>
        /// Every display method reads its level field, and LevelUp and OnUnlock write that field
        /// directly.
        /// </summary>
        public ServiceItemData itemData;

        public int col;

        public string itemName;
        public string currGetMoney;     //设施的基础收益
        public string currGetPopularity;//设施的基础人气
        public string nextGetMoney;     //升级后设施的基础收益
        public string nextGetPopularity;//升级后设施的基础人气
        public long needPopularity;     //解锁设施需要的人气
        public List<int> needMoney;     //升级设施需要的材料
        public string serviceTime; //设施的当前时间
        public string nextTime;    //设施的下一级时间
        public Sprite iconSprite;

        Text levelText;

        /// <summary>
        /// The owner that receives clicks; it stays null until Init runs.
        /// </summary>
        WorkShop_UICtrl workShop_UI;

        public override void Awake()
        {
            base.Awake();
            titleText = view["NameText"].GetComponent<Text>();
            selfButton = gameObject.GetComponent<Button>();
            icon = view["Icon"].GetComponent<Image>();
            locked = view["Lock"];
            unlockNeedText = view["Lock/Text"].GetComponent<Text>();
            unlockTips = view["Lock/UnlockTips"];
            levelUpTips = view["LvUpTips"];
            levelText = view["LvText"].GetComponent<Text>();
            selfButton.onClick.AddListener(OnSelfButton);
        }

        public void Init(SERVICE_TYPE tYPE, int index, WorkShop_UICtrl workShop_UI)
        {
            this.workShop_UI = workShop_UI;
            // itemData must be loaded first, because NeedMoneyPopularity and UpdateTips read its
            // level.
            itemData = GameDataMgr.Instance.GetItemData(tYPE, index);

            iconSprite = GameMgr.Instance.gamePool.GetSprite(GameDataMgr.Instance.ItemIconStr(tYPE, index));
            icon.overrideSprite = iconSprite;

            // NeedMoneyPopularity replaces this list only below level 4, so a maxed item keeps it
            // empty.
            needMoney = new List<int>();
            TYPE = tYPE;
            this.index = index;
            itemName = LanMgr.Instance.GetStr(GameDataMgr.Instance.ItemName(tYPE, index));
            titleText.text = itemName;
            // Order matters here: UpdateTips compares popularity with needPopularity, which
            // NeedMoneyPopularity sets.
            NeedMoneyPopularity();
            UpdateTips();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            selfButton.onClick.RemoveAllListeners();
        }

        void NeedMoneyPopularity()
        {
            currGetMoney = string.Format(LanMgr.Instance.GetStr("1090101007"), GameUtils.NumToStr(GameDataMgr.Instance.ItemGetMoney(TYPE, index)));
            currGetPopularity = GameUtils.NumToStr(GameDataMgr.Instance.ItemGetPopularity(TYPE, index));
            serviceTime = string.Format("{0}s", GameDataMgr.Instance.ItemTime(TYPE, itemData));
            // Level 4 is the maximum, so next-level values and costs are computed only below it.
            // At level 4 those fields keep whatever values they held before.
            if (itemData.level < 4)
            {
                needMoney = GameUtils.StrToList(GameDataMgr.Instance.ItemUpNeedMoney(TYPE, itemData));
                needPopularity = GameDataMgr.Instance.ItemUpNeedPopularity(TYPE, itemData);
                // A temporary data object at level + 1 lets the same GameDataMgr queries report
                // next-level money, popularity and time without changing the real item.
                ServiceItemData itemData1 = new ServiceItemData(itemData.index);
                itemData1.level = itemData.level + 1;
                nextGetMoney = string.Format(LanMgr.Instance.GetStr("1090101007"), GameUtils.NumToStr(GameDataMgr.Instance.ItemGetMoney(TYPE, itemData1)));
                nextGetPopularity = GameUtils.NumToStr(GameDataMgr.Instance.ItemGetPopularity(TYPE, itemData1));
                nextTime = string.Format("{0}s", GameDataMgr.Instance.ItemTime(TYPE, itemData1));
            }
        }

        public void LevelUp()
        {
            // No cost or level-limit check is made here: the level is raised and the cached
            // strings are rebuilt for it.
            itemData.level++;
            NeedMoneyPopularity();

            // The localized text is appended after "{0}:", so the item name fills {0} and the new
            // level is passed as {1}.
            UIMgr.Instance.ShowTips(string.Format("{0}:" + LanMgr.Instance.GetStr("4000000065"), titleText.text, itemData.level));
            EventMgr.Instance.DispatchEvent("ITEM_LEVELUP", null);
        }

        public void OnUnlock()
        {
            locked.SetActive(false);
            unlockTips.SetActive(false);
            string tips = LanMgr.Instance.GetStr("4000000066") + ":" + itemName;
            switch (TYPE)
            {
                case SERVICE_TYPE.REPAIR:
                    // Each type checks its unlock list first, so a repeated unlock returns before
                    // any progress is counted. By that point the lock overlay has already been
                    // hidden.
                    if (GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Contains(index))
                        return;
                    GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Add(index);
                    GameDataMgr.Instance.AddMission("28", 1, true);
                    // Assistant "1" receives the new count of unlocked repair items with false,
                    // while the calls around it pass 1 with true.
                    GameDataMgr.Instance.AddAssistant("1", GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Count, false);
                    GameDataMgr.Instance.AddAssistant("9", 1, true);
                    GameDataMgr.Instance.AddAssistant("17", 1, true);
                    break;
                case SERVICE_TYPE.WASH:
                    if (GameDataMgr.Instance.workshopData.washItemUnlockIndex.Contains(index))
                        return;
                    GameDataMgr.Instance.workshopData.washItemUnlockIndex.Add(index);
                    // Wash and paint report the new length of their unlock list rather than 1.
                    GameDataMgr.Instance.AddMission("20", GameDataMgr.Instance.workshopData.washItemUnlockIndex.Count, false);
                    break;
                case SERVICE_TYPE.PAINT:
                    if (GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Contains(index))
                        return;
                    GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Add(index);
                    GameDataMgr.Instance.AddMission("43", GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Count, false);
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    if (GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Contains(index))
                        return;
                    GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Add(index);
                    break;
            }
            // Unlocking sets the item to level 1 and recomputes its costs before the unlock is
            // announced.
            itemData.level = 1;
            NeedMoneyPopularity();

            // The event payload is a one-entry dictionary mapping this item's type to its index.
            Dictionary<SERVICE_TYPE, int> dic = new Dictionary<SERVICE_TYPE, int>()
            {
                { TYPE, index },
            };
            EventMgr.Instance.DispatchEvent("UNLOCK_NEW_SERVICE", dic);
            UIMgr.Instance.ShowTips(tips);
            GameDataMgr.Instance.AddMission("1", 1, true);
        }

        public void SetUnlocked()
        {
            locked.SetActive(false);
            unlockTips.SetActive(false);
        }

        public void OnSelfButton()
        {
            // Clicks are ignored until Init has supplied the owning workshop UI.
            if (workShop_UI == null)
            {
                return;
            }
            workShop_UI.OnSkillItem(this);
        }

        public void UpdateTips()
        {
            levelText.text = itemData.level.ToString();
            if (itemData.level == 0)//锁定状态
            {
                if (!locked.activeSelf)
                    locked.SetActive(true);
                if (levelUpTips.activeSelf)
                    levelUpTips.SetActive(false);

                // needPopularity serves as the unlock cost at level 0 and the upgrade cost at
                // levels 1 to 3; the tip appears once popularity reaches it.
                unlockNeedText.text = GameUtils.NumToStr(needPopularity);
                bool unlockEnable = GameDataMgr.Instance.popularity >= needPopularity;

                unlockTips.SetActive(unlockEnable);

                if (levelText.gameObject.activeSelf)
                    levelText.gameObject.SetActive(false);
            }
            else if (itemData.level == 4)//最大满级
            {
                if (locked.activeSelf)
                    locked.SetActive(false);

                if (levelUpTips.activeSelf)
                    levelUpTips.SetActive(false);
                if (unlockTips.activeSelf)
                    unlockTips.SetActive(false);
                if (!levelText.gameObject.activeSelf)
                    levelText.gameObject.SetActive(true);
            }
            else
            {
                if (locked.activeSelf)
                    locked.SetActive(false);

                bool levelUpEnable = GameDataMgr.Instance.popularity >= needPopularity;

                levelUpTips.SetActive(levelUpEnable);

                if (unlockTips.activeSelf)
                    unlockTips.SetActive(false);

                if (!levelText.gameObject.activeSelf)
                    levelText.gameObject.SetActive(true);
            }
        }

        public void ShowClamp(int col, float viewH, float spacingY)
        {
            this.col = col;
            // Uses this item's own height for every row position.
            float h = gameObject.GetComponent<RectTransform>().rect.height;
            int line = col + 1;

            // bottom is the lower edge of row col, measured down from the content top, and top is
            // that row's upper edge minus the view height. Example: h 100, spacingY 10, col 2 and
            // viewH 500 give bottom 330 and top -280, so the row counts as visible for content y
            // strictly between -280 and 330.
            bottom = (h + spacingY) * line;
            top = col * (h + spacingY) - viewH;
        }
        /// <summary>
        /// Window limits set by ShowClamp. Both start at 0, so no y counts as visible before it
        /// runs.
        /// </summary>
        float top;
        float bottom;
        public bool IsShow(float y)
        {
            return bottom > y && top < y;
        }

        public void OnScrollChanged(float y)
        {
            //y是ContentTransform的y值
            bool isShow = bottom > y && top < y;
            // The GameObject is toggled only when visibility changes, so scrolling within the
            // window makes no SetActive calls.
            if (!gameObject.activeSelf && isShow)
            {
                gameObject.SetActive(true);
            }
            else if (gameObject.activeSelf && !isShow)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
