/*
 * Builds the operation status panel from GameDataMgr's workshop data: Awake finds its text and
 * scroll widgets, subscribes to the unlock and go-to-workshop events, then runs Init. Init shows
 * the passenger rate, computes a revenue average for each service and shows their sum, attaches an
 * OperationItem to each scroll child with its service's average, ranks those items HIGH, MIDDLE or
 * LOW, and shows the mean popularity of unlocked items. The averages list is the state shared
 * between steps, so AverageRevenue must run before the item setup and the ranking. Both event
 * handlers close the panel and pass their follow-up work, unlocking a workspace or panning the
 * camera, to the callback given to Close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;

namespace HotFix_Project
{
    public class OperationStatus_UICtrl : UICtrl
    {
        public Button closeBtn;
        private Text passengerText;
        private Text revenueText;
        private Text popularityText;
        private Transform scrollContent;
        /// <summary>
        /// Init fills this with one OperationItem per scroll child in child order, so index i here
        /// matches averages[i].
        /// </summary>
        public List<OperationItem> itemList;

        private long repairAverage;          // 修理平均
        private long paintAverage;           // 喷漆平均
        private long washAverage;            // 清洗平均
        private long performanceAverage;     // 性能平均
        /// <summary>
        /// Holds the service averages in the order repair, wash, paint, performance, which is not
        /// the order AverageRevenue computes them.
        /// </summary>
        private List<long> averages;

        public override void Awake()
        {
            base.Awake();
            closeBtn = view["Content/CloseButton"].GetComponent<Button>();
            passengerText = view["Content/TitleBG/PassengerFlow/NumText"].GetComponent<Text>();
            revenueText = view["Content/TitleBG/Revenue/NumText"].GetComponent<Text>();
            scrollContent = view["Content/WorkshopScroll/Viewport/Content"].transform;
            popularityText = view["Content/TitleBG/Popularity/NumText"].GetComponent<Text>();

            closeBtn.onClick.AddListener(Close);

            // RemoveEvent removes both listeners by the same method references, so the handlers
            // must stay these methods for removal to match.
            EventMgr.Instance.AddListener("UNLOCK_WORKSPACE", OnUnlockWorkSpace);
            EventMgr.Instance.AddListener("GOTO_WORKSHOP", OnGotoWorkshop);

            // Init reads the text and scroll references found above, so it must stay after them.
            Init();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        public override void Close()
        {
            base.Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            // The home UI goes back to its normal state only while the guide has started, and the
            // null-conditional skips this when homeUI is not set.
            if (GameDataMgr.Instance.playerData.guideData.isStart)
            {
                UIMgr.Instance.homeUI?.ShowNomalUI();
            }
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            closeBtn.onClick.RemoveAllListeners();

            EventMgr.Instance.RemoveListener("UNLOCK_WORKSPACE", OnUnlockWorkSpace);
            EventMgr.Instance.RemoveListener("GOTO_WORKSHOP", OnGotoWorkshop);
        }

        private void Init()
        {
            itemList = new List<OperationItem>();
            // Passengers per minute is 60 seconds divided by the current flow level's WaitTime,
            // rounded up. A WaitTime of "4" gives 15, and "7" gives about 8.57, shown as 9.
            // Parsing with the invariant culture makes the decimal point work the same on every
            // device locale.
            passengerText.text = string.Format(LanMgr.Instance.GetStr("1090101006"), Mathf.CeilToInt(60 / float.Parse(GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].WaitTime, CultureInfo.InvariantCulture)));
            // 收入
            AverageRevenue();
            // The headline revenue is the sum of the four averages. A locked service adds its
            // field value, which stays 0 unless an earlier call on this instance set it.
            revenueText.text = string.Format(LanMgr.Instance.GetStr("1090101007"), GameUtils.NumToStr(repairAverage + paintAverage + performanceAverage + washAverage));
            // 设置功能区
            for (int i = 0; i < scrollContent.childCount; i++)
            {
                // Each child gets a new OperationItem and the average at the same index. The
                // scroll must therefore list services as repair, wash, paint, performance and hold
                // no more than four children.
                OperationItem item = scrollContent.GetChild(i).gameObject.AddComponent<OperationItem>();
                item.Init(i, averages[i]);
                itemList.Add(item);
            }
            // The ranking walks itemList, so it must run after the loop has filled it.
            SetItemLevel();
            // 设置人气
            AveragePopularity();
        }

        // 计算收入平均值
        private void AverageRevenue()
        {
            // 修理
            if (GameDataMgr.Instance.workshopData.unlockCarRepairIndex > 0)
            {
                // 每个汽车必定一个、可能多个item
                int itemCount = GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Count;
                // In the first pass, the mean money of the unlocked repair items becomes the base
                // order value. For example, items paying 100 and 150 give 250 / 2 = 125, and the
                // cast to long drops any fraction.
                long orderMoney_1 = 0;
                for (int i = 0; i < itemCount; i++)
                {
                    var itemIndex = GameDataMgr.Instance.workshopData.repairItemUnlockIndex[i];
                    orderMoney_1 += GameDataMgr.Instance.ItemGetMoney(SERVICE_TYPE.REPAIR, itemIndex);
                }
                orderMoney_1 = (long)((float)orderMoney_1 / itemCount);
                float orderMoney_2 = 0;
                // In the second pass, each unlocked repair slot scales the base by its worker's
                // MoneyPromotionRatio. A base of 125 with ratios 0.2 and 0 sums to 150 + 125 =
                // 275.
                for (int i = 0; i < GameDataMgr.Instance.workshopData.unlockCarRepairIndex; i++)
                {
                    var skillIndex = GameDataMgr.Instance.workshopData.workerDatas[GameDataMgr.Instance.WorkerIndex(SERVICE_TYPE.REPAIR, i)].skillIndex;
                    var ratio = float.Parse(GameDataMgr.Instance.workersSkillLevelConfigs[skillIndex].MoneyPromotionRatio, CultureInfo.InvariantCulture);
                    orderMoney_2 += orderMoney_1 * (1 + ratio);
                }
                // Dividing by the slot count gives the mean boosted order value: 275 / 2 = 137.5,
                // truncated to 137.
                repairAverage = (long)(orderMoney_2 / GameDataMgr.Instance.workshopData.unlockCarRepairIndex);
            }

            // 喷漆
            if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex > 0)
            {
                // 每个汽车必定一个、可能多个item
                int itemCount = GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Count;
                // Paint uses the same two passes as repair, with the paint item list, paint slots
                // and paint workers.
                long orderMoney_1 = 0;
                for (int i = 0; i < itemCount; i++)
                {
                    var itemIndex = GameDataMgr.Instance.workshopData.paintItemUnlockIndex[i];
                    orderMoney_1 += GameDataMgr.Instance.ItemGetMoney(SERVICE_TYPE.PAINT, itemIndex);
                }
                orderMoney_1 = (long)((float)orderMoney_1 / itemCount);
                float orderMoney_2 = 0;
                for (int i = 0; i < GameDataMgr.Instance.workshopData.unlockCarPaintIndex; i++)
                {
                    var skillIndex = GameDataMgr.Instance.workshopData.workerDatas[GameDataMgr.Instance.WorkerIndex(SERVICE_TYPE.PAINT, i)].skillIndex;
                    var ratio = float.Parse(GameDataMgr.Instance.workersSkillLevelConfigs[skillIndex].MoneyPromotionRatio, CultureInfo.InvariantCulture);
                    orderMoney_2 += orderMoney_1 * (1 + ratio);
                }
                paintAverage = (long)(orderMoney_2 / GameDataMgr.Instance.workshopData.unlockCarPaintIndex);
            }

            // 性能
            if (GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex > 0)
            {
                // 每个汽车必定一个、可能多个item
                int itemCount = GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Count;
                // Performance uses the same two passes, with its own item list, slots and workers.
                long orderMoney_1 = 0;
                for (int i = 0; i < itemCount; i++)
                {
                    var itemIndex = GameDataMgr.Instance.workshopData.performanceItemUnlockIndex[i];
                    orderMoney_1 += GameDataMgr.Instance.ItemGetMoney(SERVICE_TYPE.PERFORMANCE, itemIndex);
                }
                orderMoney_1 = (long)((float)orderMoney_1 / itemCount);
                float orderMoney_2 = 0;
                for (int i = 0; i < GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex; i++)
                {
                    var skillIndex = GameDataMgr.Instance.workshopData.workerDatas[GameDataMgr.Instance.WorkerIndex(SERVICE_TYPE.PERFORMANCE, i)].skillIndex;
                    var ratio = float.Parse(GameDataMgr.Instance.workersSkillLevelConfigs[skillIndex].MoneyPromotionRatio, CultureInfo.InvariantCulture);
                    orderMoney_2 += orderMoney_1 * (1 + ratio);
                }
                performanceAverage = (long)(orderMoney_2 / GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex);
            }

            // 清洗
            if (GameDataMgr.Instance.workshopData.unlockCarWashIndex > 0)
            {
                // 每个汽车必定一个、可能多个item
                int itemCount = GameDataMgr.Instance.workshopData.washItemUnlockIndex.Count;
                // Wash uses the same two passes, with its own item list, slots and workers.
                long orderMoney_1 = 0;
                for (int i = 0; i < itemCount; i++)
                {
                    var itemIndex = GameDataMgr.Instance.workshopData.washItemUnlockIndex[i];
                    orderMoney_1 += GameDataMgr.Instance.ItemGetMoney(SERVICE_TYPE.WASH, itemIndex);
                }
                orderMoney_1 = (long)((float)orderMoney_1 / itemCount);
                float orderMoney_2 = 0;
                for (int i = 0; i < GameDataMgr.Instance.workshopData.unlockCarWashIndex; i++)
                {
                    var skillIndex = GameDataMgr.Instance.workshopData.workerDatas[GameDataMgr.Instance.WorkerIndex(SERVICE_TYPE.WASH, i)].skillIndex;
                    var ratio = float.Parse(GameDataMgr.Instance.workersSkillLevelConfigs[skillIndex].MoneyPromotionRatio, CultureInfo.InvariantCulture);
                    orderMoney_2 += orderMoney_1 * (1 + ratio);
                }
                washAverage = (long)(orderMoney_2 / GameDataMgr.Instance.workshopData.unlockCarWashIndex);
            }

            // Init and SetItemLevel read this list by index, so its order must match the order of
            // the scroll children.
            averages = new List<long>() { repairAverage, washAverage, paintAverage, performanceAverage };
        }

        /// <summary>
        /// The highest non-zero average is marked HIGH, the lowest LOW and the rest MIDDLE. Zero
        /// values, such as locked services, are skipped in the search but still get MIDDLE. Strict
        /// comparisons give ties to the first index. For example, {0, 50, 200, 50} makes item 1
        /// LOW, item 2 HIGH, and items 0 and 3 MIDDLE.
        /// </summary>
        private void SetItemLevel()
        {
            // 如果存在0的情况不包含在计算内
            int maxIndex = -1;
            int minIndex = -1;
            long max = long.MinValue;
            long min = long.MaxValue;
            for (int i = 0; i < averages.Count; i++)
            {
                if (averages[i] != 0)
                {
                    if (averages[i] > max)
                    {
                        maxIndex = i;
                        max = averages[i];
                    }
                    if (averages[i] < min)
                    {
                        min = averages[i];
                        minIndex = i;
                    }
                }
            }

            // The indices are equal in three cases: when no value is non-zero (both stay -1), when
            // only one value is non-zero, or when all non-zero values are equal. In each case
            // every item gets MIDDLE, so no single item is ranked both high and low.
            if (maxIndex != minIndex)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (i == maxIndex)
                    {
                        itemList[i].SetProfit(FUNCTION_ITEM_LEVEL.HIGH);
                    }
                    else if (i == minIndex)
                    {
                        itemList[i].SetProfit(FUNCTION_ITEM_LEVEL.LOW);
                    }
                    else
                    {
                        itemList[i].SetProfit(FUNCTION_ITEM_LEVEL.MIDDLE);
                    }
                }
            }
            else
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    itemList[i].SetProfit(FUNCTION_ITEM_LEVEL.MIDDLE);
                }
            }
        }

        // 设置人气平均值
        private void AveragePopularity()
        {
            // Popularity is summed over the unlocked items of each unlocked service, gated on the
            // service's slot count just as in AverageRevenue.
            int num = 0;
            if (GameDataMgr.Instance.workshopData.unlockCarRepairIndex > 0)
            {
                for (int i = 0; i < GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Count; i++)
                {
                    num += GameDataMgr.Instance.ItemGetPopularity(SERVICE_TYPE.REPAIR, GameDataMgr.Instance.workshopData.repairItemUnlockIndex[i]);
                }
            }
            if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex > 0)
            {
                for (int i = 0; i < GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Count; i++)
                {
                    num += GameDataMgr.Instance.ItemGetPopularity(SERVICE_TYPE.PAINT, GameDataMgr.Instance.workshopData.paintItemUnlockIndex[i]);
                }
            }
            if (GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex > 0)
            {
                for (int i = 0; i < GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Count; i++)
                {
                    num += GameDataMgr.Instance.ItemGetPopularity(SERVICE_TYPE.PERFORMANCE, GameDataMgr.Instance.workshopData.performanceItemUnlockIndex[i]);
                }
            }
            if (GameDataMgr.Instance.workshopData.unlockCarWashIndex > 0)
            {
                for (int i = 0; i < GameDataMgr.Instance.workshopData.washItemUnlockIndex.Count; i++)
                {
                    num += GameDataMgr.Instance.ItemGetPopularity(SERVICE_TYPE.WASH, GameDataMgr.Instance.workshopData.washItemUnlockIndex[i]);
                }
            }
            // The divisor counts items under the same gates as the sums above, so a locked
            // service's item list adds to neither.
            int itemNum = (GameDataMgr.Instance.workshopData.unlockCarRepairIndex > 0 ? GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Count : 0) +
                (GameDataMgr.Instance.workshopData.unlockCarPaintIndex > 0 ? GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Count : 0) +
                (GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex > 0 ? GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Count : 0) +
                (GameDataMgr.Instance.workshopData.unlockCarWashIndex > 0 ? GameDataMgr.Instance.workshopData.washItemUnlockIndex.Count : 0);

            if (itemNum > 0)
            {
                // The mean is rounded up: item values 10, 10 and 11 give 31 / 3 ≈ 10.33, shown as
                // 11.
                popularityText.text = string.Format("{0}", GameUtils.NumToStr(Mathf.CeilToInt(num / (float)itemNum)));
            }
            else
            {
                // When nothing is unlocked, the division is skipped and 0 is shown directly.
                popularityText.text = "0";
            }
        }

        /// <summary>
        /// 解锁店面
        /// </summary>
        private void OnUnlockWorkSpace(string evt, object obj)
        {
            // The event payload must be a boxed SERVICE_TYPE, because any other type throws at
            // this cast.
            SERVICE_TYPE TYPE = (SERVICE_TYPE)obj;
            // The unlock, money deduction, save and tip refresh all go in the callback passed to
            // Close rather than running here.
            Close(() =>
            {
                switch (TYPE)
                {
                    case SERVICE_TYPE.REPAIR:
                        WorkSpaceMgr.Instance.repairCtrl.UnlockSpace();
                        break;
                    case SERVICE_TYPE.WASH:
                        WorkSpaceMgr.Instance.washCtrl.UnlockSpace();
                        break;
                    case SERVICE_TYPE.PAINT:
                        WorkSpaceMgr.Instance.paintCtrl.UnlockSpace();
                        break;
                    case SERVICE_TYPE.PERFORMANCE:
                        WorkSpaceMgr.Instance.performanceCtrl.UnlockSpace();
                        break;
                }
                // The cost is looked up with the same TYPE that chose the controller above, so the
                // amount deducted matches the workspace just unlocked.
                GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, GameUtils.NumToList(GameDataMgr.Instance.unlockSpaceNeedMoney[TYPE]));
                GameDataMgr.Instance.SaveWorkshopData();
                UIMgr.Instance.homeUI.SetOperationTips();
            });
        }

        private void OnGotoWorkshop(string evt, object obj)
        {
            // Disabling each item's button component stops it from taking further clicks while the
            // panel closes.
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].unlock_goto_Btn.enabled = false;
            }
            SERVICE_TYPE type = (SERVICE_TYPE)obj;  
            // The camera pan waits for the Close callback instead of starting now.
            Close(() =>
            {
                GotoWorkshop(type);
            });
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        private void GotoWorkshop(SERVICE_TYPE type, System.Action call = null)
        {
            // Any type without a case below leaves the target at the world origin.
            Vector3 targetPos = Vector3.zero;
            switch (type)
            {
                case SERVICE_TYPE.REPAIR:
                    targetPos = WorkSpaceMgr.Instance.GetWorkSpace("Repair/ViewPos").transform.position;
                    break;
                case SERVICE_TYPE.WASH:
                    targetPos = WorkSpaceMgr.Instance.GetWorkSpace("Wash/ViewPos").transform.position;
                    break;
                case SERVICE_TYPE.PAINT:
                    targetPos = WorkSpaceMgr.Instance.GetWorkSpace("Paint/ViewPos").transform.position;
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    targetPos = WorkSpaceMgr.Instance.GetWorkSpace("Performance/ViewPos").transform.position;
                    break;
            }
            // Camera touch is off during the pan and is turned back on in the completion callback
            // before the optional call runs, so the player cannot drag the camera mid-move.
            GameMgr.Instance.cameraCtrl.SetCanTouch(false);
            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(targetPos, () =>
            {
                GameMgr.Instance.cameraCtrl.SetCanTouch(true);
                call?.Invoke();
            }, 0.15f);
        }
    }
}
