/*
 * Rolls a random buyer profile from GameLaunch config tables and runs one used-car market buy
 * slot, plus two read-only result panels. BuyerData picks its band and indices once, in the
 * constructor. Its later calls roll against those stored picks: GetCurrRatio raises the stored
 * ratio each time it is called. BuyItem shows one of three panels (unlock, buy, countdown) based
 * on the state of its UsedCarItemData entry. It works out remaining time from that entry's
 * updateTime and the wall clock, and moves between panels with the fade helper from
 * AutomarketItem_Base. OrderDetails and RecordItem only copy values from an OrderData or a stored
 * record into their text fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 买家购车数据
    /// </summary>
    public class BuyerData
    {
        //购车金额倍数索引
        public int power;
        //继续购买概率索引
        private int isContiueIndex;
        //加价购买概率索引
        private int newpriceIndex;
        //购车金额倍数
        public float priceRatio;
        //价格概率
        private float pro;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="pro">降价购买概率</param>
        public BuyerData(float pro)
        {
            // Integer Random.Range excludes its upper bound, so power is 2 to 5; during the guide
            // it is forced to 3.
            power = UnityEngine.Random.Range(2, 6);
            // 引导时保证只出能买的批发车
            if (!GameDataMgr.Instance.playerData.guideData.isUsedCarMarket) power = 3;
            // Both indices fall in 0 to 5, one for each of the six switch cases in IsContiue and
            // IsAddPrice.
            isContiueIndex = UnityEngine.Random.Range(0, 6);
            newpriceIndex = UnityEngine.Random.Range(0, 6);
            this.pro = pro;
            // The float overload of Random.Range includes both ends, so a lies in [0, 1].
            float a = UnityEngine.Random.Range(0.0f, 1.0f);
            // The character entries work as rising cumulative thresholds: the first one that a
            // falls below picks the basePrice row. For example, with thresholds 0.1 and 0.3 and a
            // = 0.2, the first test fails and the second picks row 1.
            if (a < GameLaunch.Instance.character[0])
            {
                // Each basePrice row holds a [min, max] pair, and the ratio is drawn uniformly
                // within the chosen row.
                priceRatio = UnityEngine.Random.Range(GameLaunch.Instance.basePrice[0, 0], GameLaunch.Instance.basePrice[0, 1]);
                return;
            }
            if (a < GameLaunch.Instance.character[1])
            {
                priceRatio = UnityEngine.Random.Range(GameLaunch.Instance.basePrice[1, 0], GameLaunch.Instance.basePrice[1, 1]);
                return;
            }
            if (a < GameLaunch.Instance.character[2])
            {
                priceRatio = UnityEngine.Random.Range(GameLaunch.Instance.basePrice[2, 0], GameLaunch.Instance.basePrice[2, 1]);
                return;
            }
            if (a < GameLaunch.Instance.character[3])
            {
                priceRatio = UnityEngine.Random.Range(GameLaunch.Instance.basePrice[3, 0], GameLaunch.Instance.basePrice[3, 1]);
                return;
            }
            if (a < GameLaunch.Instance.character[4])
            {
                priceRatio = UnityEngine.Random.Range(GameLaunch.Instance.basePrice[4, 0], GameLaunch.Instance.basePrice[4, 1]);
                return;
            }
            // If a is not below any of the five thresholds, row 5 is used, so basePrice needs six
            // rows.
            priceRatio = UnityEngine.Random.Range(GameLaunch.Instance.basePrice[5, 0], GameLaunch.Instance.basePrice[5, 1]);
        }

        /// <summary>
        /// 获取当前购车金额
        /// </summary>
        /// <returns></returns>
        public float GetCurrRatio()
        {
            // This method changes priceRatio, so every call adds a further random increment on top
            // of the last one. Only the first band also checks a lower bound; the others test only
            // the upper bound of each basePrice row. As the ratio grows past a band, later calls
            // draw from a higher addPrice row.
            if (priceRatio >= GameLaunch.Instance.basePrice[0, 0] && priceRatio < GameLaunch.Instance.basePrice[0, 1])
            {
                priceRatio += UnityEngine.Random.Range(GameLaunch.Instance.addPrice[0, 0], GameLaunch.Instance.addPrice[0, 1]);
            }
            else if (priceRatio < GameLaunch.Instance.basePrice[1, 1])
            {
                priceRatio += UnityEngine.Random.Range(GameLaunch.Instance.addPrice[1, 0], GameLaunch.Instance.addPrice[1, 1]);
            }
            else if (priceRatio < GameLaunch.Instance.basePrice[2, 1])
            {
                priceRatio += UnityEngine.Random.Range(GameLaunch.Instance.addPrice[2, 0], GameLaunch.Instance.addPrice[2, 1]);
            }
            else if (priceRatio < GameLaunch.Instance.basePrice[3, 1])
            {
                priceRatio += UnityEngine.Random.Range(GameLaunch.Instance.addPrice[3, 0], GameLaunch.Instance.addPrice[3, 1]);
            }
            else if (priceRatio < GameLaunch.Instance.basePrice[4, 1])
            {
                priceRatio += UnityEngine.Random.Range(GameLaunch.Instance.addPrice[4, 0], GameLaunch.Instance.addPrice[4, 1]);
            }
            else if (priceRatio < GameLaunch.Instance.basePrice[5, 1])
            {
                priceRatio += UnityEngine.Random.Range(GameLaunch.Instance.addPrice[5, 0], GameLaunch.Instance.addPrice[5, 1]);
            }
            else
            {
                // Above basePrice[5,1] the seventh addPrice row is used, so addPrice needs one
                // more row than basePrice.
                priceRatio += UnityEngine.Random.Range(GameLaunch.Instance.addPrice[6, 0], GameLaunch.Instance.addPrice[6, 1]);
            }
            // The raised value is returned and also kept, so the next call starts from it.
            return priceRatio;
        }

        /// <summary>
        /// 继续购买
        /// </summary>
        /// <returns></returns>
        public bool IsContiue()
        {
            // 引导时，保证买家继续购买
            if (!GameDataMgr.Instance.playerData.guideData.isUsedCarMarket) return true;

            // The first roll decides whether a second roll is needed at all. Overall, the chance
            // of continuing is (1 - pro) + pro * isContinue[index]. For example, pro 0.3 and
            // isContinue 0.5 give 0.7 + 0.15 = 0.85.
            float a = UnityEngine.Random.Range(0.0f, 1.0f);
            if (a > pro) return true;
            a = UnityEngine.Random.Range(0.0f, 1.0f);
            // The index is fixed when the buyer is created, so the same buyer always uses the same
            // isContinue entry.
            switch (isContiueIndex)
            {
                case 0:
                    if (a < GameLaunch.Instance.isContinue[0]) return true;
                    break;
                case 1:
                    if (a < GameLaunch.Instance.isContinue[1]) return true;
                    break;
                case 2:
                    if (a < GameLaunch.Instance.isContinue[2]) return true;
                    break;
                case 3:
                    if (a < GameLaunch.Instance.isContinue[3]) return true;
                    break;
                case 4:
                    if (a < GameLaunch.Instance.isContinue[4]) return true;
                    break;
                case 5:
                    if (a < GameLaunch.Instance.isContinue[5]) return true;
                    break;
            }
            // Reached when the second roll is not below the chosen entry.
            return false;
        }

        /// <summary>
        /// 是否有加价购买
        /// </summary>
        /// <returns></returns>
        public bool IsAddPrice()
        {
            // This is a single roll against isAddPrice[newpriceIndex]. Unlike IsContiue, it has no
            // guide shortcut and no pro pre-roll.
            float a = UnityEngine.Random.Range(0.0f, 1.0f);
            switch (newpriceIndex)
            {
                case 0:
                    if (a < GameLaunch.Instance.isAddPrice[0]) return true;
                    break;
                case 1:
                    if (a < GameLaunch.Instance.isAddPrice[1]) return true;
                    break;
                case 2:
                    if (a < GameLaunch.Instance.isAddPrice[2]) return true;
                    break;
                case 3:
                    if (a < GameLaunch.Instance.isAddPrice[3]) return true;
                    break;
                case 4:
                    if (a < GameLaunch.Instance.isAddPrice[4]) return true;
                    break;
                case 5:
                    if (a < GameLaunch.Instance.isAddPrice[5]) return true;
                    break;
            }
            return false;
        }
    }

    /// <summary>
    /// 旧车市场购车项基类
    /// </summary>
    public class AutomarketItem_Base : UICtrl
    {
        /// <summary>
        /// 加载
        /// </summary>
        public override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// 显示/隐藏动画
        /// </summary>
        /// <param name="go">游戏物体</param>
        /// <param name="isShow">是否显示</param>
        /// <param name="callBack">回调函数</param>
        /// <param name="dt">渐变时间</param>
        protected void Tween(GameObject go, bool isShow, Action callBack = null, float dt = 0.2f)
        {
            // Only a show activates the object up front, so that the children collected next
            // include the now-visible ones. A hide deactivates only after every fade has finished.
            if (isShow && !go.activeSelf)
            {
                go.SetActive(true);
            }
            // With the default arguments, GetComponentsInChildren skips inactive objects, so
            // children that are inactive are not faded.
            UnityEngine.UI.Text[] texts = go.GetComponentsInChildren<UnityEngine.UI.Text>();
            UnityEngine.UI.Image[] imgs = go.GetComponentsInChildren<UnityEngine.UI.Image>();

            // count is captured by the closure and shared by all fade callbacks. When it reaches
            // the total number of Text and Image components, the hide and callBack run once. With
            // no Text or Image under go, no fade starts, so callBack is not invoked and a hide
            // leaves go active.
            int count = 0;
            Action action = () =>
            {
                ++count;
                if (count == texts.Length + imgs.Length)
                {
                    if (!isShow)
                    {
                        go.SetActive(false);
                    }
                    if (callBack != null)
                    {
                        callBack();
                    }
                }
            };
            // Fading toward 1 shows the panel and toward 0 hides it. The Init methods pass dt 0 to
            // switch panels without a visible fade.
            float alpha = isShow ? 1 : 0;
            for (int i = 0; i < texts.Length; i++)
            {
                DoTweenCtrl.Instance.TweenFade(texts[i], alpha, dt, action);
            }
            for (int i = 0; i < imgs.Length; i++)
            {
                DoTweenCtrl.Instance.TweenFade(imgs[i], alpha, dt, action);
            }
        }
    }

    /// <summary>
    /// One slot in the buy list. index selects both its entry in automarketData.buyItemDatas and
    /// its unlock cost in unlockBuyParkingDatas.
    /// </summary>
    public class BuyItem : AutomarketItem_Base
    {
        //3种状态
        private GameObject buyGo;
        private GameObject countdownGo;
        private GameObject unlockGo;

        //购买模式的UI
        private UnityEngine.UI.Text nameText;
        private UnityEngine.UI.Image carIcon;
        private UnityEngine.UI.Text moneyText;
        private UnityEngine.UI.Text yearText;
        private UnityEngine.UI.Text faultText;
        private UnityEngine.UI.Button buyBtn;
        private UnityEngine.UI.Text needMoneyText;
        private UnityEngine.UI.Text buyTimeText;
        private UnityEngine.UI.Image buyProgressBar;
        private UnityEngine.UI.Button adBtn;

        //倒计时模式的UI
        private UnityEngine.UI.Text countdownText;

        // 未解锁模式的UI
        private UnityEngine.UI.Text unlockNeedPopularityText;
        private UnityEngine.UI.Text unlockMoneyText;
        private UnityEngine.UI.Button unlockBtn;

        //是否可以买
        private bool canBuy;
        //是否够钱
        private bool canMoney;
        //是否够声望
        private bool canPopularity;
        //购买模式 UI
        private AutomarketBuy_UICtrl automarketBuy_UICtrl;

        //购买倒计时
        private float buyTime;
        //是否更新
        private bool isBuyUpdate;
        /// <summary>
        /// Collects frame time so that the mm:ss text is rebuilt about once a second, while the
        /// progress bar moves every frame.
        /// </summary>
        private float buyTimer;

        //空状态倒计时
        private float countdownTimer;
        //是否更新
        private bool isCountdownUpdate;

        /// <summary>
        /// Set in Init; the unlock text, the cost checks and OnUnlock all read
        /// unlockBuyParkingDatas at this index.
        /// </summary>
        public int index;
        /// <summary>
        /// Read from buyItemDatas in Init and used by every state check and handler afterwards.
        /// </summary>
        private UsedCarItemData itemData;


        //加载UI
        public override void Awake()
        {
            base.Awake();

            buyGo = view["Buy"];
            countdownGo = view["Countdown"];
            unlockGo = view["Unlock"];

            nameText = view["Buy/NameText"].GetComponent<UnityEngine.UI.Text>();
            carIcon = view["Buy/Icon/Image"].GetComponent<UnityEngine.UI.Image>();
            moneyText = view["Buy/Price/Text"].GetComponent<UnityEngine.UI.Text>();
            yearText = view["Buy/Year/Text"].GetComponent<UnityEngine.UI.Text>();
            faultText = view["Buy/Fault/Text"].GetComponent<UnityEngine.UI.Text>();
            needMoneyText = view["Buy/Button/NeedText"].GetComponent<UnityEngine.UI.Text>();
            buyTimeText = view["Buy/Time/Progress/Text"].GetComponent<UnityEngine.UI.Text>();
            buyProgressBar = view["Buy/Time/Progress/Bar"].GetComponent<UnityEngine.UI.Image>();
            buyBtn = view["Buy/Button"].GetComponent<UnityEngine.UI.Button>();
            adBtn = view["Countdown/Button"].GetComponent<UnityEngine.UI.Button>();

            countdownText = view["Countdown/Time/Text"].GetComponent<UnityEngine.UI.Text>();

            unlockNeedPopularityText = view["Unlock/Need/Text"].GetComponent<UnityEngine.UI.Text>();
            unlockMoneyText = view["Unlock/Button/NeedText"].GetComponent<UnityEngine.UI.Text>();
            unlockBtn = view["Unlock/Button"].GetComponent<UnityEngine.UI.Button>();

            // The unlock button is not wired here; InitUnlock adds its listener only when the slot
            // is locked.
            AddEvent();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            // RemoveEvent also clears the listeners of all three buttons and the two global events
            // added in AddEvent.
            RemoveEvent();
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        private void AddEvent()
        {
            buyBtn.onClick.AddListener(OnBuy);
            adBtn.onClick.AddListener(OnAD);
            EventMgr.Instance.AddListener("UPDATE_MONEY", OnUpdateMoney);
            EventMgr.Instance.AddListener("UPDATE_POPULARITY", OnUpdatePopularity);
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            EventMgr.Instance.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
            EventMgr.Instance.RemoveListener("UPDATE_POPULARITY", OnUpdatePopularity);
            // Clears the OnUnlock listener that InitUnlock may have added.
            unlockBtn.onClick.RemoveAllListeners();
            buyBtn.onClick.RemoveAllListeners();
            adBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="index"></param>
        /// <param name="automarketBuy_UICtrl"></param>
        public void Init(int index, AutomarketBuy_UICtrl automarketBuy_UICtrl)
        {
            // Must run before the event handlers or timers do anything useful, because they all
            // read itemData and index.
            this.automarketBuy_UICtrl = automarketBuy_UICtrl;
            this.index = index;
            itemData = GameDataMgr.Instance.automarketData.buyItemDatas[index];
            // 初始化界面
            if (itemData.state == UsedCarItemData.STATE.LOCKED)
            {
                InitUnlock();
            }
            else if (itemData.state == UsedCarItemData.STATE.EMPTY)
            {
                InitCountdown();
            }
            else
            {
                // Any state other than LOCKED or EMPTY, such as FULL, shows the buy panel.
                InitBuy();
            }
        }

        /// <summary>
        /// 初始化未解锁
        /// </summary>
        private void InitUnlock()
        {
            // Panels are switched instantly with dt 0; only the panel that should be shown is
            // faded in.
            if (buyGo.activeSelf) Tween(buyGo, false, null, 0);
            if (countdownGo.activeSelf) Tween(countdownGo, false, null, 0);
            if (!unlockGo.activeSelf) Tween(unlockGo, true, null, 0);

            unlockNeedPopularityText.text = GameUtils.NumToStr(GameDataMgr.Instance.unlockBuyParkingDatas[index].unlockNeed);
            unlockMoneyText.text = GameUtils.NumToStr(GameDataMgr.Instance.unlockBuyParkingDatas[index].needMoney);
            // The click listener exists only while the slot is locked, and OnUnlock removes it
            // again.
            unlockBtn.onClick.AddListener(OnUnlock);

            // The parameterless overloads fill canMoney and canPopularity before
            // UpdateUnlockButton reads them.
            OnUpdateMoney();
            OnUpdatePopularity();
            UpdateUnlockButton();
        }

        /// <summary>
        /// 更新钱
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="obj"></param>
        private void OnUpdateMoney(string evt, object obj)
        {
            // A money change means different things by state: when locked it affects the unlock
            // cost, and when full it affects the buy price. EMPTY slots ignore it.
            if (itemData.state == UsedCarItemData.STATE.LOCKED)
            {
                OnUpdateMoney();
                UpdateUnlockButton();
            }
            else if (itemData.state == UsedCarItemData.STATE.FULL)
            {
                UpdateBuyButton();
            }
        }
        /// <summary>
        /// 更新声望
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="obj"></param>
        private void OnUpdatePopularity(string evt, object obj)
        {
            // Popularity matters only for unlocking, so other states ignore it.
            if (itemData.state == UsedCarItemData.STATE.LOCKED)
            {
                OnUpdatePopularity();
                UpdateUnlockButton();
            }
        }
        private void OnUpdateMoney()
        {
            // canMoney holds the result of GameUtils.Compare for current money against the unlock
            // cost, after the cost is converted by NumToList.
            canMoney = GameUtils.Compare(GameDataMgr.Instance.myMoney, GameUtils.NumToList(GameDataMgr.Instance.unlockBuyParkingDatas[index].needMoney));
        }
        private void OnUpdatePopularity()
        {
            canPopularity = GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockBuyParkingDatas[index].unlockNeed;
            // The text turns white once popularity is enough; nothing here sets it back to another
            // colour.
            if (canPopularity) unlockNeedPopularityText.color = Color.white;
        }
        /// <summary>
        /// 更新解锁按钮
        /// </summary>
        private void UpdateUnlockButton()
        {
            // The button is green only when both money and popularity are enough.
            if (canMoney && canPopularity)
            {
                unlockBtn.GetComponent<UnityEngine.UI.Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGreen.png");
                unlockMoneyText.color = Color.white;
            }
            else
            {
                unlockBtn.GetComponent<UnityEngine.UI.Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
                Color color;
                // Parsed at each call to get the colour used for an unaffordable money cost.
                ColorUtility.TryParseHtmlString("#E84C3D", out color);
                // Unlike the popularity text, the money text is set both ways.
                unlockMoneyText.color = canMoney ? Color.white : color;
            }
        }
        /// <summary>
        /// 解锁
        /// </summary>
        private void OnUnlock()
        {
            // Popularity is checked first, so a player short of both sees only the popularity tip.
            if (!canPopularity)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000013"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                return;
            }
            if (!canMoney)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                return;
            }

            // Removing the click listener before paying stops a second click during the fade from
            // charging the cost again. UPDATE_MONEY stays registered because buy mode still needs
            // it.
            EventMgr.Instance.RemoveListener("UPDATE_POPULARITY", OnUpdatePopularity);
            unlockBtn.onClick.RemoveAllListeners();

            // The steps run in order: take the cost from money, switch the data to buy mode, then
            // save, all before the fade starts.
            GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, GameUtils.NumToList(GameDataMgr.Instance.unlockBuyParkingDatas[index].needMoney));
            itemData.UnlockBuyModel();
            GameDataMgr.Instance.SaveAutomarketData();
            // The buy panel is filled and faded in only after the unlock panel has finished fading
            // out.
            Tween(unlockGo, false, () =>
            {
                Tween(buyGo, true);
                SetBuy();
            });
            SoundMgr.Instance.PlaySound("Sounds/Unlock01.wav");
        }

        /// <summary>
        /// 初始化购买
        /// </summary>
        private void InitBuy()
        {
            if (!buyGo.activeSelf) Tween(buyGo, true, null, 0);
            if (countdownGo.activeSelf) Tween(countdownGo, false, null, 0);
            if (unlockGo.activeSelf) Tween(unlockGo, false, null, 0);

            SetBuy();
        }
        /// <summary>
        /// 设置购买模式
        /// </summary>
        private void SetBuy()
        {
            // UpdateBuy disables the button when the buy window ends; this turns it back on for
            // the next car.
            if (!buyBtn.enabled) buyBtn.enabled = true;

            nameText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.autoGuideConfigs[itemData.carIndex].Name);//名字
            carIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/CarIcon/" + GameDataMgr.Instance.autoGuideConfigs[itemData.carIndex].PicName + ".png");//icon
            moneyText.text = GameUtils.NumToStr(itemData.newCarPrice);//价格
            yearText.text = itemData.yearNum.ToString();//年份
            faultText.text = itemData.faultNum.ToString();//故障数
            needMoneyText.text = GameUtils.NumToStr(itemData.buyMoney);//购买需要的资金

            //进度条
            isBuyUpdate = true;
            buyTimer = 0;
            // The buy window is 180 seconds from itemData.updateTime, measured on the wall clock,
            // so time passed while closed counts too. For example, if updateTime was 60 s ago,
            // buyTime is 120, the bar fill is 120/180 ≈ 0.67 and the text reads 02:00.
            TimeSpan buyGap = itemData.updateTime.AddSeconds(180) - DateTime.Now;
            buyTime = (float)buyGap.TotalSeconds;//购买时间
            buyProgressBar.fillAmount = (buyTime) / 180;
            // If the window has already ended, buyTime is negative and the next UpdateBuy switches
            // to the countdown.
            buyTimeText.text = buyGap.ToString(@"mm\:ss");//界面时间

            UpdateBuyButton();
        }
        /// <summary>
        /// 更新购买按钮
        /// </summary>
        private void UpdateBuyButton()
        {
            //对比金钱数量
            canBuy = GameUtils.Compare(GameDataMgr.Instance.myMoney, itemData.buyMoney);
            // The colour names match sprite files under Sprite/New.
            string color = canBuy ? "ButtonGreen" : "ButtonGrey";

            Color c;
            ColorUtility.TryParseHtmlString("#E84C3D", out c);
            needMoneyText.color = canBuy ? Color.white : c;
            buyBtn.GetComponent<UnityEngine.UI.Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/" + color + ".png");
        }
        /// <summary>
        /// 购买更新
        /// </summary>
        private void UpdateBuy()
        {
            // The bar uses the per-frame buyTime, while the text is rebuilt from the wall clock
            // once a second, so any drift in buyTime is not shown in the text.
            if (!isBuyUpdate) return;
            buyTimer += Time.deltaTime;
            buyTime -= Time.deltaTime;
            buyProgressBar.fillAmount = (buyTime) / 180;
            if (buyTimer >= 1)
            {
                buyTimer = 0;
                TimeSpan buyGap = itemData.updateTime.AddSeconds(180) - DateTime.Now;
                buyTimeText.text = buyGap.ToString(@"mm\:ss");//界面时间
            }
            // When the window ends, the flag is cleared first so the switch happens once. The data
            // is emptied, and the button is disabled so nothing can be bought during the fade.
            if (buyTime < 0)
            {
                isBuyUpdate = false;
                itemData.ChangeEmptyData();
                buyBtn.enabled = false;
                // Closes the parent's buy tips so a confirmation for this slot cannot stay open
                // after the car is gone.
                automarketBuy_UICtrl.CloseBuyTips();
                Tween(buyGo, false, () =>
                {
                    SetCountdown();
                    Tween(countdownGo, true);
                });
            }
        }

        /// <summary>
        /// 初始化倒计时
        /// </summary>
        private void InitCountdown()
        {
            if (buyGo.activeSelf) Tween(buyGo, false, null, 0);
            if (!countdownGo.activeSelf) Tween(countdownGo, true, null, 0);
            if (unlockGo.activeSelf) Tween(unlockGo, false, null, 0);

            SetCountdown();
        }
        /// <summary>
        /// 设置倒计时
        /// </summary>
        private void SetCountdown()
        {
            // The empty period ends 540 s after itemData.updateTime. For example, an updateTime
            // 500 s ago shows 00:40.
            TimeSpan gap = itemData.updateTime.AddSeconds(540) - DateTime.Now;
            countdownText.text = gap.ToString(@"mm\:ss");//界面时间
            countdownTimer = 0;
            isCountdownUpdate = true;
        }
        /// <summary>
        /// 倒计时更新
        /// </summary>
        private void UpdateCountdown()
        {
            if (!isCountdownUpdate) return;
            countdownTimer += Time.deltaTime;
            // The check runs only once a second, so the refill can happen up to about a second
            // after the time runs out.
            if (countdownTimer >= 1)
            {
                countdownTimer = 0;
                TimeSpan emptyGap = itemData.updateTime.AddSeconds(540) - DateTime.Now;
                countdownText.text = emptyGap.ToString(@"mm\:ss");//界面时间
                if (emptyGap.TotalSeconds <= 0)
                {
                    // Cleared before the fade so that later frames do not start the refill again.
                    isCountdownUpdate = false;
                    Tween(countdownGo, false, () =>
                    {
                        // ResetData runs before SetBuy, so the buy panel shows the new car's data
                        // and a new 180 s window.
                        itemData.ResetData();
                        SetBuy();
                        Tween(buyGo, true);
                    });
                }
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // Each timer returns at once when its flag is off.
            UpdateBuy();
            UpdateCountdown();
        }

        /// <summary>
        /// 购买按钮按下
        /// </summary>
        private void OnBuy()
        {
            // canBuy is the value from the last UpdateBuyButton, which runs on SetBuy and on each
            // UPDATE_MONEY while the slot is full.
            if (!canBuy)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                return;
            }
            // A bought car needs at least one free sell parking slot, as counted by
            // SellParkingNum.
            if (GameDataMgr.Instance.automarketData.SellParkingNum() < 1)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000062"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                return;
            }
            // Nothing is charged here; the purchase happens in Buy.
            automarketBuy_UICtrl.ShowBuyTips(this);
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        /// <summary>
        /// 购买
        /// </summary>
        public void Buy()
        {
            // Buy does not recheck money or parking, so callers must have passed the checks in
            // OnBuy.
            GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, GameUtils.NumToList(itemData.buyMoney));
            // AddSellItem receives itemData before itemData.OnBuy runs on it.
            GameDataMgr.Instance.automarketData.AddSellItem(itemData);
            ++GameDataMgr.Instance.automarketData.todayBuyNum;
            // The day's running totals are updated along with the purchase.
            GameDataMgr.Instance.automarketData.todayUsedMoney = GameUtils.Add(GameDataMgr.Instance.automarketData.todayUsedMoney, GameUtils.NumToList(itemData.buyMoney));
            itemData.OnBuy();
            // Saved after every data change and before the panel fades out.
            GameDataMgr.Instance.SaveAutomarketData();
            Tween(buyGo, false, () =>
            {
                SetCountdown();
                Tween(countdownGo, true);
            });
            // 更新同场地数据
            EventMgr.Instance.DispatchEvent("SUCC_BUY", null);
            // 买车任务完成
            GameDataMgr.Instance.AddMission("25", 1, true);
            // 旧车市场里买了车
            GameDataMgr.Instance.AddMission("56", 1, true);
        }

        /// <summary>
        /// 广告按下
        /// </summary>
        private void OnAD()
        {
            // When the ad callback runs, the remaining countdown is skipped.
            ADMgr.Instance.ShowAD(ShowADCallBack);
        }

        /// <summary>
        /// 显示广告回调
        /// </summary>
        private void ShowADCallBack()
        {
            // Does the same refill as the end of UpdateCountdown: fade out, reset the data, fill
            // the buy panel, then fade in.
            Tween(countdownGo, false, () =>
            {
                itemData.ResetData();
                SetBuy();
                Tween(buyGo, true);
            });
        }
    }

    /// <summary>
    /// 订单详情
    /// </summary>
    public class OrderDetails : UICtrl
    {
        //车名
        private UnityEngine.UI.Text nameText;
        //年数
        private UnityEngine.UI.Text yearText;
        //故障数
        private UnityEngine.UI.Text faultNumText;
        //本次订单
        private UnityEngine.UI.Text recoveryPriceText;
        //状态
        private UnityEngine.UI.Text stateText;
        //售价
        private UnityEngine.UI.Text sellPriceText;
        //收入
        private UnityEngine.UI.Text getMoneyText;
        //农场增益
        private UnityEngine.UI.Text addProfitText;

        //关闭按钮
        public UnityEngine.UI.Button closeBtn;

        /// <summary>
        /// 加载
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            nameText = view["CarName/Text"].GetComponent<UnityEngine.UI.Text>();
            yearText = view["Year/Text"].GetComponent<UnityEngine.UI.Text>();
            faultNumText = view["Fault/Text"].GetComponent<UnityEngine.UI.Text>();
            recoveryPriceText = view["BuyPrice/Text"].GetComponent<UnityEngine.UI.Text>();
            stateText = view["State/Text"].GetComponent<UnityEngine.UI.Text>();
            sellPriceText = view["SalePrice/Text"].GetComponent<UnityEngine.UI.Text>();
            getMoneyText = view["Profit/Text"].GetComponent<UnityEngine.UI.Text>();
            addProfitText = view["AddProfit/Text"].GetComponent<UnityEngine.UI.Text>();


            closeBtn = view["CloseButton"].GetComponent<UnityEngine.UI.Button>();
            // The close button is wired once in Awake and is public, so other code can reach it.
            closeBtn.onClick.AddListener(OnClose);
        }

        /// <summary>
        /// 关闭按钮按下
        /// </summary>
        private void OnClose()
        {
            // Closing is done by dispatching CLOSE_SELL; this panel does not hide itself.
            EventMgr.Instance.DispatchEvent("CLOSE_SELL", null);
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="orderData">订单数据</param>
        public void Init(OrderData orderData)
        {
            // yearNun is the year count; the name is used as it stands.
            nameText.text = orderData.name;
            yearText.text = string.Format("{0}", orderData.yearNun);
            faultNumText.text = string.Format("{0}", orderData.faultNum);
            recoveryPriceText.text = string.Format("{0}", GameUtils.NumToStr(orderData.recoveryPrice));
            // On success all four result fields are shown. On failure they show "-" and the state
            // text is coloured red.
            if (orderData.isSucc)
            {
                stateText.text = LanMgr.Instance.GetStr("4000000052");
                sellPriceText.text = GameUtils.NumToStr(orderData.sellPrice);
                getMoneyText.text = orderData.getMoney;
                addProfitText.text = orderData.addProfit;
            }
            else
            {
                stateText.text = LanMgr.Instance.GetStr("2010202010");
                stateText.color = GameDataMgr.Instance.redColor;
                sellPriceText.text = "-";
                getMoneyText.text = "-";
                addProfitText.text = "-";
            }

            // 引导派发事件
            if (!GameDataMgr.Instance.playerData.guideData.isUsedCarMarket)
                EventMgr.Instance.DispatchEvent("GUIDE_USEDMARKET_ORDER", this);
        }
    }
    /// <summary>
    /// 一次订单
    /// </summary>
    public class OrderData
    {
        public string name;//车名
        public int yearNun;//年数
        public int faultNum;//故障数
        public long recoveryPrice;//本次订单
        public bool isSucc;//是否成功
        public long sellPrice;//售价
        /// <summary>
        /// getMoney and addProfit are shown exactly as given, while the price fields are longs
        /// formatted by NumToStr.
        /// </summary>
        public string getMoney;//收入
        public string addProfit;//农场增益
    }

    /// <summary>
    /// 二手车交易记录
    /// </summary>
    public class RecordItem : UICtrl
    {
        //名字
        private UnityEngine.UI.Text nameText;
        //新车价格
        private UnityEngine.UI.Text newPriceText;
        //回收价
        private UnityEngine.UI.Text buyPriceText;
        //市场价
        private UnityEngine.UI.Text marketPriceText;
        //您的出售价
        private UnityEngine.UI.Text salePriceText;
        //盈亏
        private UnityEngine.UI.Text profitText;
        //图标
        private UnityEngine.UI.Image carIcon;

        /// <summary>
        /// 加载
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            nameText = view["NameText"].GetComponent<UnityEngine.UI.Text>();
            newPriceText = view["NewPrice/Text"].GetComponent<UnityEngine.UI.Text>();
            buyPriceText = view["BuyPrice/Text"].GetComponent<UnityEngine.UI.Text>();
            marketPriceText = view["MarketPrice/Text"].GetComponent<UnityEngine.UI.Text>();
            salePriceText = view["SalePrice/Text"].GetComponent<UnityEngine.UI.Text>();
            profitText = view["Profit/MoneyText"].GetComponent<UnityEngine.UI.Text>();
            carIcon = view["Icon/Image"].GetComponent<UnityEngine.UI.Image>();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="index"></param>
        public void Init(int index)
        {
            // The record is read from automarketData.records by index, and carIndex picks the name
            // and icon from autoGuideConfigs.
            UsedCarItemData data = GameDataMgr.Instance.automarketData.records[index];
            List<AutoGuideConfig> configs = GameDataMgr.Instance.autoGuideConfigs;
            nameText.text = LanMgr.Instance.GetStr(configs[data.carIndex].Name);
            carIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/CarIcon/" + configs[data.carIndex].PicName + ".png");
            newPriceText.text = GameUtils.NumToStr(data.newCarPrice);
            buyPriceText.text = GameUtils.NumToStr(data.buyMoney);
            marketPriceText.text = GameUtils.NumToStr(data.sellMoney);
            salePriceText.text = GameUtils.NumToStr(data.currSellMoney);
            // Profit is the sale price minus the purchase cost. For example, 1500 − 2000 = −500 is
            // shown as "-" followed by NumToStr(500).
            long result = data.currSellMoney - data.buyMoney;
            // A result of zero gets a "+" sign.
            string profit = ((result) < 0 ? "-" : "+") + GameUtils.NumToStr(Math.Abs(result));
            profitText.text = profit;
        }
    }
}
