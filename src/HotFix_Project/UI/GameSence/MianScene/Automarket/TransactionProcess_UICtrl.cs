/*
 * Runs the haggling conversation for selling one used car. Init copies the car's data onto the
 * header and starts a chain of coroutines. Each step waits a random moment, adds a player or NPC
 * chat bubble to the scroll content, and hands that bubble a callback that starts the next step.
 * Offers come from a market price of 1.6 times the purchase cost, scaled by a BuyerData built from
 * the item's progress values, and each rejected offer costs the buyer one point of power. Player
 * choices arrive as named events registered in AddEvent and branch the chain into a success path
 * ending in IESucc4 or a failure path ending in OnEndSell, after which Close reports the outcome.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace HotFix_Project
{
    public class TransactionProcess_UICtrl : UICtrl
    {

        Image iconImg;
        Button closeBtn;
        Text nameText;
        Text nweCarPriceText;
        Text yearText;
        Text faultText;
        Text buyPriceText;
        Text sellPriceText;
        /// <summary>
        /// Placeholder shown while the buyer's mood is hidden; ShowBuyerState and HideBuyerState
        /// toggle it against buyerStateImg and swap adToSeeStateBtn with unuseADBtn.
        /// </summary>
        GameObject unknownBuyerState;
        public Image buyerStateImg;
        public Button adToSeeStateBtn;
        GameObject unuseADBtn;
        ScrollRect scrollRect;
        Transform scrollContent;

        /// <summary>
        /// Prefab templates fetched once from the resource cache in Awake; every chat bubble,
        /// choice panel, confirmation and order summary is a fresh instance parented to
        /// scrollContent.
        /// </summary>
        GameObject dialogNpcPrefab;
        GameObject dialogPlayerPrefab;
        GameObject orderPrefab;
        GameObject selectTransactionPrefab;
        GameObject checkSellPrefab;

        long newCarPrice;
        /// <summary>
        /// Whenever an offer reaches sellPrice it is cut back to sellPrice, so a deal never settles
        /// above the asking price.
        /// </summary>
        long currPrice;//当前售价
        long buyPrice;
        long sellPrice;
        /// <summary>
        /// Profit of the current deal, currPrice minus buyPrice; set by OnPlayerSell or OnCheckOK
        /// and shown with its sign in the order summary.
        /// </summary>
        long getMoney;

        /// <summary>
        /// Base for every offer: buyMoney times 1.6, e.g. a car bought for 10000 gives 16000, which
        /// the BuyerData ratios then scale.
        /// </summary>
        long marketPrice;

        public List<float> yearRatio;
        public List<float> faultRatio;

        /// <summary>
        /// Latest NPC bubble; it is first added with a "......" placeholder and later filled by
        /// calling Init on it again with the real line.
        /// </summary>
        Dialog npcDialog;
        string autoName;
        int yearIndex;
        int faultIndex;
        int autoIndex;
        List<int> powerList;
        BuyerData buyerData;

        /// <summary>
        /// isComplete decides whether closing asks for confirmation; isSucc decides which result
        /// event Close dispatches.
        /// </summary>
        bool isComplete;
        bool isSucc;

        /// <summary>
        /// The item being sold; its itemData is read in Init, changed by the failure and success
        /// paths, and sent along with SUCC_SELL or FAIL_SELL.
        /// </summary>
        SellItem carItem;
        public SelectTransaction selectTransaction;

        /// <summary>
        /// Holds only the most recently started coroutine, whether it came from the dialog chain or
        /// from UpdateScroll, since each start overwrites it; Close stops just this one.
        /// </summary>
        Coroutine coroutine;


        /// <summary>
        /// Caches the view's child widgets by path and the prefabs, then registers listeners; it
        /// must run before Init, which writes into these Text and Image fields.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            iconImg = view["Content/Top/Car/Image"].GetComponent<Image>();
            closeBtn = view["Content/Top/CloseButton"].GetComponent<Button>();
            nameText = view["Content/Top/Car/Text"].GetComponent<Text>();
            nweCarPriceText = view["Content/Top/NewPrice/Text"].GetComponent<Text>();
            yearText = view["Content/Top/Year/Text"].GetComponent<Text>();
            faultText = view["Content/Top/Fault/Text"].GetComponent<Text>();
            buyPriceText = view["Content/Top/BuyPrice/Text"].GetComponent<Text>();
            sellPriceText = view["Content/Top/CurrentPrice/Text"].GetComponent<Text>();
            unknownBuyerState = view["Content/Top/BuyerState/StateText"];
            buyerStateImg = view["Content/Top/BuyerState/StateImage"].GetComponent<Image>();
            adToSeeStateBtn = view["Content/Top/BuyerState/ADButton"].GetComponent<Button>();
            unuseADBtn = view["Content/Top/BuyerState/UnuseButton"];
            scrollRect = view["Content/Scroll View"].GetComponent<ScrollRect>();
            scrollContent = view["Content/Scroll View/Viewport/Content"].transform;

            dialogNpcPrefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/AutomarketItem/Dialog_NPC.prefab");
            dialogPlayerPrefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/AutomarketItem/Dialog_Player.prefab");
            orderPrefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/AutomarketItem/OrderDetails.prefab");
            selectTransactionPrefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/AutomarketItem/SelectTransaction.prefab");
            checkSellPrefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/AutomarketItem/CheckSell.prefab");

            yearRatio = GameLaunch.Instance.yearRotio;
            faultRatio = GameLaunch.Instance.faultRatio;
            powerList = new List<int> { 2, 3, 4, 5 };

            AddEvent();
        }

        /// <summary>
        /// These event names must match those in RemoveEvent exactly, or the handlers stay
        /// registered on the global EventMgr after this window is gone.
        /// </summary>
        void AddEvent()
        {
            closeBtn.onClick.AddListener(OnClose);
            EventMgr.Instance.AddListener("CONTIUE_SELL", OnContiueSell);
            EventMgr.Instance.AddListener("REFUSE_SELL", OnEndSell);
            EventMgr.Instance.AddListener("CLOSE_SELL", OnCloseSell);
            EventMgr.Instance.AddListener("PLAYER_SELL", OnPlayerSell);
            EventMgr.Instance.AddListener("UPDATE_DIALOG_SCROLL", OnUpdateScroll);
            EventMgr.Instance.AddListener("CHECK_OK_SELL", OnCheckOK);
            EventMgr.Instance.AddListener("CHECK_NO_SELL", OnCheckNo);
            adToSeeStateBtn.onClick.AddListener(OnAdSeeState);
        }



        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            EventMgr.Instance.RemoveListener("CONTIUE_SELL", OnContiueSell);
            EventMgr.Instance.RemoveListener("REFUSE_SELL", OnEndSell);
            EventMgr.Instance.RemoveListener("CLOSE_SELL", OnCloseSell);
            EventMgr.Instance.RemoveListener("PLAYER_SELL", OnPlayerSell);
            EventMgr.Instance.RemoveListener("UPDATE_DIALOG_SCROLL", OnUpdateScroll);
            EventMgr.Instance.RemoveListener("CHECK_OK_SELL", OnCheckOK);
            EventMgr.Instance.RemoveListener("CHECK_NO_SELL", OnCheckNo);
            closeBtn.onClick.RemoveAllListeners();
            adToSeeStateBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Before the deal is settled, closing first shows a confirmation whose confirm callback
        /// calls Close, so leaving mid-chat goes through Close's failure branch.
        /// </summary>
        void OnClose()
        {
            if (!isComplete)
            {
                GameObject dialogObj = UIMgr.Instance.ShowUIViewNew("TipsChooseUI");
                TipsChose_UICtrl uiCtrl = dialogObj.AddComponent<TipsChose_UICtrl>();
                uiCtrl.Init(LanMgr.Instance.GetStr("如果现在退出对话，将放弃交易！"), () => { Close(); }, null, LanMgr.Instance.GetStr("确定"));
            }
            else
            {
                Close();
            }
        }

        void OnCloseSell(string evt, object obj)
        {
            Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        /// <summary>
        /// Reports the outcome after the base close. On failure, the isChat flag guards FailSell:
        /// OnEndSell clears it before penalising, so a conversation that already ended there is not
        /// penalised a second time.
        /// </summary>
        public override void Close()
        {
            base.Close();
            if (isSucc)
            {
                EventMgr.Instance.DispatchEvent("SUCC_SELL", carItem);
            }
            else
            {
                if (carItem.itemData.isChat)
                {
                    carItem.itemData.isChat = false;
                    FailSell();
                }
                EventMgr.Instance.DispatchEvent("FAIL_SELL", carItem);
            }

            if (coroutine != null) { UnitySingleton<ILRuntimeWrapper>.Instance.IStopCoroutine(coroutine); }
        }

        /// <summary>
        /// Entry point after Awake: looks up the car's config by carIndex, fills the header,
        /// derives marketPrice and the buyer ratio, then starts the conversation.
        /// </summary>
        public void Init(SellItem carItem)
        {
            this.carItem = carItem;

            autoIndex = carItem.itemData.carIndex;
            faultIndex = carItem.itemData.faultNum;
            yearIndex = carItem.itemData.yearNum;
            iconImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite(string.Format("Sprite/CarIcon/{0}.png", GameDataMgr.Instance.autoGuideConfigs[autoIndex].PicName));
            autoName = LanMgr.Instance.GetStr(GameDataMgr.Instance.autoGuideConfigs[autoIndex].Name);
            nameText.text = autoName;

            newCarPrice = carItem.itemData.newCarPrice;
            nweCarPriceText.text = GameUtils.NumToStr(newCarPrice);
            yearText.text = string.Format("{0}", yearIndex);
            faultText.text = string.Format("{0}", faultIndex);
            buyPrice = carItem.itemData.buyMoney;
            buyPriceText.text = GameUtils.NumToStr(buyPrice);
            sellPrice = carItem.itemData.currSellMoney;
            sellPriceText.text = GameUtils.NumToStr(sellPrice);

            marketPrice = (long)(carItem.itemData.buyMoney * 1.6f);

            // The buyer ratio stays 1 once pro reaches 100. Below that it is pro/100, plus 0.2 for
            // every walk-away beyond ten; e.g. pro 80 with highPriceCount 12 gives (12-10)*0.2 +
            // 0.8 = 1.2.
            float ratio = 1f;
            if(carItem.itemData.pro < 100)
            {
                if(carItem.itemData.highPriceCount > 10)
                {
                    ratio = (carItem.itemData.highPriceCount - 10) * 0.2f + carItem.itemData.pro / 100f;
                }
                else
                {
                    ratio = carItem.itemData.pro / 100f;
                }
            }

            buyerData = new BuyerData(ratio);


            // Passing true resets the mood display without taking a point of power from the new
            // buyer.
            SetNPCPower(true);


            coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEWelcome());
        }


        /// <summary>
        /// Opening of the chain: player greeting (dialog type 1), car picture bubble, NPC
        /// placeholder, NPC reply (type 2), player's asking price (type 3), another NPC
        /// placeholder, then the first offer in IEWelcome5.
        /// </summary>
        IEnumerator IEWelcome()
        {
            yield return new WaitForSeconds(0.5f);
            SetPlayerDialog(GetDialogString(1), () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEShowCarIcon()); });
        }
        IEnumerator IEShowCarIcon()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 1f));
            // The gameObject check stops the chain if the window was destroyed during the wait.
            if (gameObject != null)
            {
                GameObject icon = GameObject.Instantiate(dialogNpcPrefab, scrollContent);
                Dialog dialog = icon.AddComponent<Dialog>();
                Sprite sprite = GameMgr.Instance.gamePool.GetSprite(string.Format("Sprite/CarIcon/{0}.png", GameDataMgr.Instance.autoGuideConfigs[autoIndex].PicName));
                dialog.Init(sprite, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEWelcome1()); });
            }
        }
        IEnumerator IEWelcome1()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 1f));
            npcDialog = SetNPCDialog("......", () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEWelcome2()); });
        }
        IEnumerator IEWelcome2()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.8f, 1.2f));
            // Fills the placeholder bubble made by IEWelcome1 rather than adding a new one; if
            // that bubble was not created, the chain stops here.
            string str = string.Format(GetDialogString(2), autoName);
            if (npcDialog != null)
            {
                npcDialog.Init(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEWelcome3()); });
            }
        }
        IEnumerator IEWelcome3()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 1f));
            string str = string.Format(GetDialogString(3), GameUtils.NumToStr(sellPrice), autoName);
            SetPlayerDialog(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEWelcome4()); });
        }
        IEnumerator IEWelcome4()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 1f));
            npcDialog = SetNPCDialog("......", () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEWelcome5()); });
        }
        IEnumerator IEWelcome5()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.8f, 1.2f));

            // When currSellMoney still equals buyMoney, the buyer accepts the asking price
            // outright and the flow goes straight to the confirmation item.
            if (carItem.itemData.currSellMoney == carItem.itemData.buyMoney)    //首次
            {
                currPrice = sellPrice;

                string content = string.Format(GetDialogString(10), GameUtils.NumToStr(currPrice), autoName);
                if (npcDialog != null)
                {
                    npcDialog.Init(content, () => { CheckSell(); });
                }
                yield break;
            }

            // Otherwise the opening offer is marketPrice times the buyer's price ratio; e.g. 16000
            // times 0.9 gives 14400, which against an asking price of 15000 leads to the choice
            // panel, while any offer of 15000 or more is cut to 15000 and confirmed.
            currPrice = (long)(marketPrice * buyerData.priceRatio);

            string str = "";
            if (currPrice >= sellPrice) str = string.Format(GetDialogString(10), GameUtils.NumToStr(sellPrice), autoName);
            else str = string.Format(GetDialogString(4), GameUtils.NumToStr(currPrice), autoName);

            if (npcDialog != null)
            {
                if (currPrice >= sellPrice)
                {
                    currPrice = sellPrice;
                    npcDialog.Init(str, () => { CheckSell(); });
                }
                else
                {
                    npcDialog.Init(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEPlayerChoose()); });
                }
            }
        }

        /// <summary>
        /// Adds the panel built around the current offer; the flow then waits for one of the sell
        /// events registered in AddEvent.
        /// </summary>
        IEnumerator IEPlayerChoose()
        {
            yield return new WaitForSeconds(0.5f);
            if (gameObject != null)
            {
                GameObject go = GameObject.Instantiate(selectTransactionPrefab, scrollContent);
                selectTransaction = go.AddComponent<SelectTransaction>();
                selectTransaction.Init(currPrice);
                UpdateScroll();
            }
        }


        /// <summary>
        /// The player asks for more (type 5); the buyer's answer is decided in IEContiueSell1 after
        /// an NPC placeholder bubble.
        /// </summary>
        void OnContiueSell(string evt, object obj)
        {
            string str = string.Format(GetDialogString(5), GameUtils.NumToStr(currPrice), autoName);
            SetPlayerDialog(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEContiueSell()); });
        }
        IEnumerator IEContiueSell()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 1f));
            npcDialog = SetNPCDialog("......", () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEContiueSell1()); });
        }
        IEnumerator IEContiueSell1()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.8f, 1.2f));
            if (gameObject != null)
            {
                // With power left, BuyerData decides whether the buyer keeps haggling, and if he
                // stops he accepts the asking price. When IsAddPrice is false, currPrice keeps the
                // previous offer and the same amount is shown again.
                if (buyerData.power > 0)
                {
                    if (buyerData.IsContiue())
                    {
                        if (buyerData.IsAddPrice())
                        {
                            float ratio = buyerData.GetCurrRatio();
                            currPrice = (long)(marketPrice * ratio);
                        }
                        string str = "";
                        if (currPrice >= sellPrice) str = string.Format(GetDialogString(10), GameUtils.NumToStr(sellPrice), autoName);
                        else str = string.Format(GetDialogString(6), GameUtils.NumToStr(currPrice), autoName);

                        // An offer that reaches the asking price is capped to it and confirmed. A
                        // lower one reopens the choice panel and costs the buyer a power point,
                        // which also hides any mood the player revealed by ad.
                        if (currPrice >= sellPrice)
                        {
                            currPrice = sellPrice;
                            if (npcDialog != null)
                            {
                                npcDialog.Init(str, () => { CheckSell(); });
                            }
                        }
                        else
                        {
                            npcDialog.Init(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEPlayerChoose()); });
                            SetNPCPower(false);
                        }
                    }
                    else
                    {
                        currPrice = sellPrice;
                        string str = string.Format(GetDialogString(10), GameUtils.NumToStr(sellPrice), autoName);
                        npcDialog.Init(str, () => { CheckSell(); });
                    }
                }
                else
                {
                    // Power exhausted: the buyer leaves and the deal ends as a failure after a
                    // short pause. For items below 100 pro the walk-away count rises, and past ten
                    // it raises the ratio of later buyers in Init.
                    isComplete = true;
                    string str = string.Format(GetDialogString(12), GameUtils.NumToStr(currPrice), autoName);
                    npcDialog.Init(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEEndSellOnNPC()); });
                    if(carItem.itemData.pro < 100)
                    {
                        carItem.itemData.highPriceCount++;
                    }
                }
            }
        }


        /// <summary>
        /// Adds the confirmation item for a buyer who accepted the asking price; the listeners for
        /// CHECK_OK_SELL and CHECK_NO_SELL, OnCheckOK and OnCheckNo, carry the flow on from here.
        /// </summary>
        void CheckSell()
        {
            if (gameObject != null)
            {
                GameObject go = GameObject.Instantiate(checkSellPrefab, scrollContent);
                CheckSell cs = go.AddComponent<CheckSell>();

                UpdateScroll();
            }
        }
        IEnumerator IEEndSellOnNPC()
        {
            yield return new WaitForSeconds(0.5f);
            if (gameObject != null)
            {
                OnEndSell(null, null);
            }
        }


        /// <summary>
        /// Common end of the failed deals: posts an order summary carrying only the purchase price,
        /// marks the chat complete and unsuccessful, and applies the resale delay. Clearing isChat
        /// first keeps Close from calling FailSell again.
        /// </summary>
        void OnEndSell(string evt, object obj)
        {
            if (gameObject == null) return;

            GameObject go = GameObject.Instantiate(orderPrefab, scrollContent);
            OrderDetails od = go.AddComponent<OrderDetails>();
            OrderData orderData = new OrderData()
            {
                name = autoName,
                yearNun = yearIndex,
                faultNum = faultIndex,
                recoveryPrice = buyPrice,
                isSucc = false,
            };
            od.Init(orderData);

            isComplete = true;
            isSucc = false;

            UpdateScroll();

            carItem.itemData.isChat = false;
            FailSell();
        }

        /// <summary>
        /// Each failure adds one to failNum, capped at 6, and schedules the next sale attempt 30
        /// seconds per failure from now; e.g. the third failure sets sellTime to now plus 90
        /// seconds, and from the sixth on the delay stays at 180.
        /// </summary>
        void FailSell()
        {
            carItem.itemData.failNum = Mathf.Clamp(++carItem.itemData.failNum, 0, 6);
            carItem.itemData.sellTime = DateTime.Now.AddSeconds(carItem.itemData.failNum * 30);
        }


        /// <summary>
        /// Selling below the purchase price needs confirmation; e.g. bought for 10000 and offered
        /// 9000 gives getMoney -1000 and shows the prompt, whose confirm runs DeterminedSell.
        /// </summary>
        void OnPlayerSell(string evt, object obj)
        {
            getMoney = currPrice - buyPrice;
            if (getMoney < 0)
            {
                GameObject dialogObj = UIMgr.Instance.ShowUIViewNew("TipsChooseUI");
                TipsChose_UICtrl uiCtrl = dialogObj.AddComponent<TipsChose_UICtrl>();
                uiCtrl.Init(LanMgr.Instance.GetStr("4000000026"), () => { DeterminedSell(); }, null, LanMgr.Instance.GetStr("4000000027"));
            }
            else
            {
                DeterminedSell();
            }
        }
        /// <summary>
        /// Calls into selectTransaction, so it relies on IEPlayerChoose having created the choice
        /// panel earlier in this conversation.
        /// </summary>
        void DeterminedSell()
        {
            string str = string.Format(GetDialogString(7), GameUtils.NumToStr(currPrice), autoName);
            SetPlayerDialog(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IESucc1()); });
            selectTransaction.Sell();
        }

        /// <summary>
        /// Success chain: NPC placeholder, NPC agreement (type 8), player's closing line (type 9),
        /// then the settlement in IESucc4.
        /// </summary>
        IEnumerator IESucc1()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 1f));
            if (gameObject != null)
            {
                npcDialog = SetNPCDialog("......", () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IESucc2()); });
            }
        }
        IEnumerator IESucc2()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.8f, 1.2f));
            if (gameObject != null)
            {
                string str = GetDialogString(8);
                npcDialog.Init(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IESucc3()); });
            }
        }
        IEnumerator IESucc3()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 1f));
            if (gameObject != null)
            {
                string str = string.Format(GetDialogString(9), GameUtils.NumToStr(currPrice), autoName);
                SetPlayerDialog(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IESucc4()); });
            }
        }
        IEnumerator IESucc4()
        {
            yield return new WaitForSeconds(0.5f);
            if (gameObject != null)
            {
                GameObject go = GameObject.Instantiate(orderPrefab, scrollContent);
                OrderDetails od = go.AddComponent<OrderDetails>();

                // The bonus counts the entries of autoguideDatas flagged isShow, and each adds 2%
                // of the sale price; e.g. currPrice 20000 with 3 entries gives 20000*3*0.02 =
                // 1200.
                int num = 0;
                for (int i = 0; i < GameDataMgr.Instance.playerData.autoguideDatas.Count; i++)
                {
                    if (GameDataMgr.Instance.playerData.autoguideDatas[i].isShow) num++;
                }

                long addProfit = (long)(currPrice * num * 0.02f);

                OrderData orderData = new OrderData()
                {
                    name = autoName,
                    yearNun = yearIndex,
                    faultNum = faultIndex,
                    recoveryPrice = buyPrice,
                    isSucc = true,
                    sellPrice = currPrice,
                    addProfit = GameUtils.NumToStr(addProfit)
                };

                // A negative getMoney is formatted from its absolute value with a leading minus,
                // so a loss of 1000 reads as -1000 in the summary.
                if (getMoney < 0) orderData.getMoney = "-" + GameUtils.NumToStr(-getMoney);
                else orderData.getMoney = GameUtils.NumToStr(getMoney);
                od.Init(orderData);

                // Money totals are kept as digit lists, so the amount is converted with NumToList
                // and added with GameUtils.Add; the player receives the sale price plus the bonus.
                GameDataMgr.Instance.myMoney = GameUtils.Add(GameDataMgr.Instance.myMoney, GameUtils.NumToList(currPrice + addProfit));//记录资金
                carItem.itemData.currSellMoney = currPrice;
                // The record copies the item's values into a new locked entry; this has to happen
                // before ChangeEmptyData below, which is called only after every read of itemData
                // in this method.
                UsedCarItemData data = new UsedCarItemData(UsedCarItemData.STATE.LOCKED)
                {
                    carIndex = carItem.itemData.carIndex,
                    newCarPrice = carItem.itemData.newCarPrice,
                    buyMoney = carItem.itemData.buyMoney,
                    sellMoney = carItem.itemData.sellMoney,
                    currSellMoney = carItem.itemData.currSellMoney
                };
                GameDataMgr.Instance.automarketData.records.Add(data);
                GameDataMgr.Instance.automarketData.totalSellNum++;
                // Daily profit counts only the sale price minus the purchase cost; the bonus goes
                // into the player's money but not into this figure.
                GameDataMgr.Instance.automarketData.todayProfitMoney += carItem.itemData.currSellMoney - carItem.itemData.buyMoney;
                GameDataMgr.Instance.automarketData.todaySalesMoney = GameUtils.Add(GameDataMgr.Instance.automarketData.todaySalesMoney, GameUtils.NumToList(carItem.itemData.currSellMoney));
                EventMgr.Instance.DispatchEvent("ADD_SELLED_CAR", carItem.itemData.carIndex);        //添加一个已售车辆库存信息
                carItem.itemData.ChangeEmptyData();

                // Setting isSucc makes Close report SUCC_SELL instead of taking the failure
                // branch.
                isComplete = true;
                isSucc = true;

                UpdateScroll();

                GameDataMgr.Instance.AddDaily("2");
                GameDataMgr.Instance.AddMission("26", 1, true);
                GameDataMgr.Instance.AddMission("57", 1, true);

                GameDataMgr.Instance.AddAssistant("27", 1, true);
            }
        }


        /// <summary>
        /// Confirmation path: currPrice already equals sellPrice, and getMoney is set here because
        /// OnPlayerSell does not run on this path. It skips the loss prompt and the NPC reply and
        /// goes straight to settlement.
        /// </summary>
        void OnCheckOK(string evt, object obj)
        {
            getMoney = currPrice - buyPrice;
            string str = string.Format(GetDialogString(9), GameUtils.NumToStr(currPrice), autoName);
            SetPlayerDialog(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IESucc4()); });
        }

        /// <summary>
        /// Declining the confirmation plays the player's line (type 13), an NPC placeholder and the
        /// NPC's reply (type 14), then ends the deal as a failure through OnEndSell.
        /// </summary>
        void OnCheckNo(string evt, object obj)
        {
            string str = GetDialogString(13);
            SetPlayerDialog(str, () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IECheckNo1()); });
        }

        IEnumerator IECheckNo1()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 1f));
            npcDialog = SetNPCDialog("......", () => { coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IECheckNo2()); });
        }

        IEnumerator IECheckNo2()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.8f, 1.2f));
            if (gameObject != null)
            {
                string str = GetDialogString(14);
                npcDialog.Init(str, () => { OnEndSell(null, null); });
            }
        }



        /// <summary>
        /// The buyer's mood is revealed only from the callback passed to ShowAD.
        /// </summary>
        void OnAdSeeState()
        {
            ADMgr.Instance.ShowAD(OnSuccAdToSeeState);
        }

        void OnSuccAdToSeeState()
        {
            ShowBuyerState();
        }

        void ShowBuyerState()
        {
            // The expression sprite is chosen from the power still left: index is 6 minus power,
            // so a buyer with 4 points shows BuyerExpression2 and each lost point moves one sprite
            // up.
            int index = 6 - buyerData.power;
            buyerStateImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/NPCExpression/BuyerExpression" + index + ".png");
            buyerStateImg.gameObject.SetActive(true);

            unknownBuyerState.SetActive(false);

            unuseADBtn.SetActive(true);
            adToSeeStateBtn.gameObject.SetActive(false);
        }

        void HideBuyerState()
        {
            if (!unknownBuyerState.activeSelf) unknownBuyerState.SetActive(true);
            if (buyerStateImg.gameObject.activeSelf) buyerStateImg.gameObject.SetActive(false);

            unuseADBtn.SetActive(false);
            adToSeeStateBtn.gameObject.SetActive(true);
        }


        /// <summary>
        /// Outside Init, each call costs the buyer one point of power. In either case the revealed
        /// mood is hidden again, so seeing the new state needs another ad.
        /// </summary>
        void SetNPCPower(bool isInit = false)
        {
            if (!isInit)
            {
                buyerData.power--;
            }
            HideBuyerState();
        }


        /// <summary>
        /// Collects the localized text of every dialogue config of the given type and picks one at
        /// random; Random.Range with ints excludes the upper bound, so any entry can be chosen.
        /// With no entry of that type the list is empty and indexing it throws.
        /// </summary>
        string GetDialogString(int dialogType)
        {
            List<string> dialogStrs = new List<string>();
            for (int i = 0; i < GameDataMgr.Instance.dialogueConfigs.Count; i++)
            {
                if (GameDataMgr.Instance.dialogueConfigs[i].Type == dialogType)
                {
                    dialogStrs.Add(LanMgr.Instance.GetStr(GameDataMgr.Instance.dialogueConfigs[i].Dec));
                }
            }
            int index = UnityEngine.Random.Range(0, dialogStrs.Count);
            return dialogStrs[index];
        }

        void SetPlayerDialog(string str, Action call)
        {
            if (this != null && gameObject == null) return;

            GameObject icon = GameObject.Instantiate(dialogPlayerPrefab, scrollContent);
            Dialog dialog = icon.AddComponent<Dialog>();
            dialog.Init(str, call);
        }

        /// <summary>
        /// Returns the bubble so a later step can fill it with the real line; it returns null when
        /// the window is gone, and some steps test for that before using it.
        /// </summary>
        Dialog SetNPCDialog(string str, Action call)
        {
            if (this == null || gameObject == null) return null;

            GameObject icon = GameObject.Instantiate(dialogNpcPrefab, scrollContent);
            Dialog dialog = icon.AddComponent<Dialog>();
            dialog.Init(str, call);

            return dialog;
        }

        void OnUpdateScroll(string evt, object boj)
        {
            UpdateScroll();
        }

        void UpdateScroll()
        {
            coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IESetScroll());
        }

        /// <summary>
        /// Waits to the end of the frame so newly added items have been laid out. Only when the
        /// content is taller than the viewport does it rebuild the layout and set the vertical
        /// position to 0, the bottom, which brings the latest bubble into view.
        /// </summary>
        IEnumerator IESetScroll()
        {
            yield return new WaitForEndOfFrame();
            if (scrollContent != null)
            {
                if (scrollContent.GetComponent<RectTransform>().rect.height > scrollRect.viewport.rect.height)
                {
                    UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRect.content);
                    scrollRect.verticalNormalizedPosition = 0;
                }
            }
        }
    }
}
