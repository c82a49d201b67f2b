/*
 * Runs the home screen. Awake looks up the view's buttons and tip markers, instantiates the top
 * bar prefab, and attaches HomeADButton and ChangeNumber components. It then wires click handlers
 * and EventMgr events, and Init sets the starting visibility from GameDataMgr data. Update drives
 * per-frame timers: the self-driving offer cycle, the treasure-hunt cooldown text, a 30-second
 * used-car chat refresh, and a play-time counter in debug builds. The ad-boost handlers start
 * countdowns on the ChangeNumber texts, set GameMgr flags and clear them again from the countdown
 * callbacks. Popularity changes re-check which features and tip markers are shown. OnRacing calls
 * RemoveEvent before it switches scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class HomeUI_UICtrl : HomeUIBase
    {
        /// <summary>
        /// Countdown text under the hunt button. It is visible only while playerData.huntTime lies
        /// in the future (see CheckHuntTime and UpdateHuntTime).
        /// </summary>
        private Text diamondTimeText;

        public Button missionBtn;

        public Button luckyBtn;
        public Button racingBtn;
        
        protected Button diamondHuntBtn;
        
        protected Button settingBtn;

        /// <summary>
        /// Top bar created in Awake under UIMgr's TopContent. The money, popularity, diamond and
        /// game-time texts are read from it, so it must exist before those lookups.
        /// </summary>
        public GameObject topGo;

        private Button adSelfDrivingBtn;
        public Button operationStatusBtn;

        private Button diamondStoreBtn;
        protected GameObject missionTips;

        protected Animator homeAnim;
        protected Animator topAnim;

        protected Button assistantBtn;
        protected GameObject assistantCompleteTips;
        protected GameObject assistantUnTips;

        /// <summary>
        /// Ad slot indices (0 to 3) that are currently reserved. GetADIndex(-1) draws a free one,
        /// and OnSelfDriving resets the list to {1, 2}.
        /// </summary>
        private List<int> adIndexs;
        /// <summary>
        /// Countdown drivers for the four boost boxes: team (1), checkout speed (2), double
        /// checkout (3) and self-driving (4). Each handler shows or hides the parent object of its
        /// text, not the text itself.
        /// </summary>
        private ChangeNumber adTimeChange1;
        private ChangeNumber adTimeChange2;
        private ChangeNumber adTimeChange3;
        private ChangeNumber adTimeChange4;
        private Text gameTimeText;
        /// <summary>
        /// Collects deltaTime for the debug play-time counter and goes back to zero at each whole
        /// second.
        /// </summary>
        float timeCount;
        
        private Button vehicleBtn;
        
        private Button multipleShopBtn;
        private Button chatBtn;
        private GameObject chatObj;
        private Animator chatAnim;
        private GameObject vehicleTips;
        
        private GameObject operationStatusTips;

        /// <summary>
        /// Seconds since the last UpdateSaleChat call. It only advances once the used-car market
        /// guide flag is set.
        /// </summary>
        private float usedCarSellTimer;

        private Animator adSelfDrivingAnim;
        private Image selfDrivingBtnBar;


        
        /// <summary>
        /// NONE when no self-driving boost runs, RUNING after OnSelfDriving(true), and AD_CLICK
        /// after OnSelfdrivingCheckADClick or InitSelfDriving. The countdown callbacks set it back
        /// to NONE.
        /// </summary>
        public SelfDrivingState selfDrivingState;
        public HomeADButton homeADButton1;
        public HomeADButton homeADButton2;
        
        /// <summary>
        /// These two flags are OR-ed by UpdateHandbookBtnTips to decide whether vehicleTips shows.
        /// </summary>
        private bool isCarguideTips;
        private bool isAchieveTips;
        /// <summary>
        /// True while the self-driving offer button is shown, which stops the wait timer from
        /// running again.
        /// </summary>
        private bool isSelfDrivingAD;
        /// <summary>
        /// True while the offer button counts down toward hiding itself.
        /// </summary>
        private bool isCheckHideDrivingBtn;
        private bool isCheckSelfDriveingNomarlAD;

        /// <summary>
        /// Set when the offer is clicked. It pauses CheckSelfDrivingAD completely until
        /// OnSelfDriving clears it.
        /// </summary>
        private bool isSelDrivingfBtn;

        /// <summary>
        /// Seconds waited, and the random wait before the offer appears. Init picks an integer from
        /// 7 to 14, and later rounds pick a float from 15 to 20.
        /// </summary>
        private float drivingADTimer;
        private float drivingADTime;

        /// <summary>
        /// One-second tick accumulator, and the whole seconds left (starting at 15) before the
        /// shown offer hides.
        /// </summary>
        private float drivingHideTimer;
        private float drivingHideTime;

        /// <summary>
        /// Normalized 0 to 1 progress of the bar draining over fillAmountTime seconds. Init sets it
        /// to 1 so the bar stays idle until the first offer.
        /// </summary>
        private float fillAmountTimer;
        private float fillAmountTime;

        public enum SelfDrivingState
        {
            NONE,
            RUNING,
            AD_CLICK
        }

        /// <summary>
        /// Every lookup must run before AddEvent and Init, because both use these fields. The
        /// settings button exists only in debug builds.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            settingBtn = view["Right/Setting"].GetComponent<Button>();
            settingBtn.gameObject.SetActive(GameLaunch.Instance.isDebug);
            luckyBtn = view["Left/RainbowVeiw"].GetComponent<Button>();
            diamondStoreBtn = view["Right/Store"].GetComponent<Button>();
            diamondHuntBtn = view["Left/Store_Flop"].GetComponent<Button>();
            diamondTimeText = view["Left/Store_Flop/Text"].GetComponent<Text>();
            // moneyText, popularityText and diamondText are assigned here from the top bar prefab,
            // so ShowPopularity works only after this block.
            topGo = GameObject.Instantiate(UnitySingleton<ResMgr>.Instance
                .GetAssetCache<GameObject>("GUI/UIItem/UITop.prefab"), UIMgr.Instance.TopContent.transform);
            moneyText = topGo.transform.Find("Content/TopFrame01/Text").gameObject.GetComponent<Text>();
            popularityText = topGo.transform.Find("Content/TopFrame02/Text").gameObject.GetComponent<Text>();
            diamondText = topGo.transform.Find("Content/TopFrame03/Text").GetComponent<Text>();
            topAnim = topGo.GetComponent<Animator>();

            homeADButton1 = view["Right/GamesAD01"].AddComponent<HomeADButton>();
            homeADButton2 = view["Right/GamesAD02"].AddComponent<HomeADButton>();
            operationStatusBtn = view["Right/OperationStatus"].GetComponent<Button>();
            operationStatusTips = view["Right/OperationStatus/TipsImage"];
            adSelfDrivingBtn = view["Right/Motorcade/Group/BG"].GetComponent<Button>();
            adSelfDrivingAnim = view["Right/Motorcade"].GetComponent<Animator>();
            selfDrivingBtnBar = view["Right/Motorcade/Group/Loading/Bar"].GetComponent<Image>();
            
            // Each countdown text is prepared with InitToTime before any boost handler calls
            // ChangeToTime on it.
            adTimeChange1 = view["Top/AD_TimeContent/AD_Time01/Text"].AddComponent<ChangeNumber>();
            adTimeChange2 = view["Top/AD_TimeContent/AD_Time02/Text"].AddComponent<ChangeNumber>();
            adTimeChange3 = view["Top/AD_TimeContent/AD_Time03/Text"].AddComponent<ChangeNumber>();
            adTimeChange4 = view["Top/AD_TimeContent/AD_Time04/Text"].AddComponent<ChangeNumber>();
            adTimeChange1.InitToTime();
            adTimeChange2.InitToTime();
            adTimeChange3.InitToTime();
            adTimeChange4.InitToTime();
            missionBtn = view["Left/Mission"].GetComponent<Button>();
            gameTimeText = topGo.transform.Find("Content/GameTime/Text").GetComponent<Text>();
            // gameTimeNum holds seconds, and TimeSpan normalizes overflow into larger units. For
            // example, 90061 seconds becomes 1 day 1:01:01 and shows as "01:01:01:01". The box
            // stays hidden until ShowGameTime(true).
            TimeSpan ts = new TimeSpan(0, 0, 0, GameDataMgr.Instance.playerData.gameTimeNum);
            gameTimeText.text = ts.ToString(@"dd\:hh\:mm\:ss");
            gameTimeText.transform.parent.gameObject.SetActive(false);
            vehicleBtn = view["Right/BooksList"].GetComponent<Button>();
            vehicleTips = view["Right/BooksList/TipsImage"];
            missionTips = view["Left/Mission/TipsImage"];
            racingBtn = view["Left/RacingButton"].GetComponent<Button>();
            homeAnim = this.gameObject.GetComponent<Animator>();
            multipleShopBtn = view["Right/MultipleShop"].GetComponent<Button>();
            chatBtn = view["Right/Chat/GamesAD"].GetComponent<Button>();
            chatObj = view["Right/Chat"].gameObject;
            chatAnim = chatObj.transform.GetComponent<Animator>();
            // This must come after homeADButton1 and homeADButton2 are added at the lines above,
            // because it writes to both.
            SetIsCheckAD(GameDataMgr.Instance.playerData.guideData.isAD);
            
            assistantBtn = view["Left/Assistant"].GetComponent<Button>();
            assistantCompleteTips = view["Left/Assistant/TipsImage"];
            assistantUnTips = view["Left/Assistant/TipsImage02"];
            // AddEvent runs before Init, so Init's refresh calls happen with listeners already
            // attached.
            AddEvent();
            Init();
        }

        /// <summary>
        /// The base registration runs first. Then the button clicks are wired, then the EventMgr
        /// events.
        /// </summary>
        protected override void AddEvent()
        {
            base.AddEvent();
            settingBtn.onClick.AddListener(this.OnSetting);
            diamondStoreBtn.onClick.AddListener(this.OnDiamondStore);
            vehicleBtn.onClick.AddListener(this.ShowAutoGuideUI);
            multipleShopBtn.onClick.AddListener(this.ShowMultipleShop);
            chatBtn.onClick.AddListener(this.ShowSecCardShop);
            operationStatusBtn.onClick.AddListener(this.OperationStatus);
            adSelfDrivingBtn.onClick.AddListener(this.OnSelfDrivingBtn);

            racingBtn.onClick.AddListener(this.OnRacing);
            
            missionBtn.onClick.AddListener(this.OnMission);
            luckyBtn.onClick.AddListener(this.OnLuckyTurntable);
            assistantBtn.onClick.AddListener(this.OnAssistant);
            
            
            EventMgr.Instance.AddListener(EventKey.GET_MISSION_REWARD, OnUpdateMission);
            EventMgr.Instance.AddListener(EventKey.CHANGE_CHAT, OnChangeChat);
            EventMgr.Instance.AddListener(EventKey.UPDATE_MISSION_DATA, OnUpdateMissionData);
            EventMgr.Instance.AddListener(EventKey.AD_TEAM, OnAdTeam);
            EventMgr.Instance.AddListener(EventKey.AD_CHECKOUTSPEED, OnAdTestWorkSpeed);
            EventMgr.Instance.AddListener(EventKey.DOUBLECHECKOUT, OnAdDoubleCheckout);
            EventMgr.Instance.AddListener(EventKey.VEHICLE_UNLOCK, OnCarGuideUnlock);
            EventMgr.Instance.AddListener(EventKey.AD_INVEST, OnAdMoney);
            EventMgr.Instance.AddListener(EventKey.UPDATE_ASSISTANT, OnUpdateAssistant);
            EventMgr.Instance.AddListener(EventKey.UPDATE_HOME_HONOR_TIPS, OnUpdateAchieveTips);
            
            diamondHuntBtn.onClick.AddListener(this.OnDiamondHunt);
            EventMgr.Instance.AddListener(EventKey.GET_DIAMONDFLIP_REWARDS, this.OnHuntRewards);
        }

        /// <summary>
        /// adIndexs is replaced with an empty list, so every ad slot is free again. The diamond
        /// store mirrors the hunt button, and both depend on the same popularity threshold.
        /// Random.Range with int arguments excludes the upper bound, so the first offer wait is 7
        /// to 14 seconds.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            adIndexs = new List<int>();

            racingBtn.gameObject.SetActive(GameDataMgr.Instance.playerData.guideData.isRacing);
            diamondHuntBtn.gameObject.SetActive(GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockDiamodNeedPopularty);
            diamondStoreBtn.gameObject.SetActive(diamondHuntBtn.gameObject.activeSelf);
            UpdateHandbookBtn();
            
            UpdateAchieveTips();
            ShowPopularity();
            drivingADTime = UnityEngine.Random.Range(7, 15);
            fillAmountTimer = 1;
            missionTips.SetActive(GameDataMgr.Instance.IsDailyTips() || GameDataMgr.Instance.IsMissionTips());
            SetOperationTips();
            selfDrivingState = SelfDrivingState.NONE;

            // The chat bubble animation starts open or closed depending on whether the used-car
            // market has chat to show.
            if (GameDataMgr.Instance.automarketData.IsChat())
            {
                chatAnim.Play("GamesAD_Open");
            }
            else
            {
                chatAnim.Play("GamesAD_Close");
            }
        }

        /// <summary>
        /// Detaches listeners so this instance stops reacting after OnRacing switches scene. The
        /// base class detaches its own listeners first.
        /// </summary>
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            operationStatusBtn.onClick.RemoveAllListeners();
            diamondStoreBtn.onClick.RemoveAllListeners();
            vehicleBtn.onClick.RemoveAllListeners();
            racingBtn.onClick.RemoveAllListeners();
            racingBtn.onClick.RemoveAllListeners();
            missionBtn.onClick.RemoveAllListeners();
            luckyBtn.onClick.RemoveAllListeners();
            
            EventMgr.Instance.RemoveListener(EventKey.GET_DIAMONDFLIP_REWARDS, this.OnHuntRewards);
            diamondHuntBtn.onClick.RemoveAllListeners();
            assistantBtn.onClick.RemoveAllListeners();

            settingBtn.onClick.RemoveAllListeners();
            EventMgr.Instance.RemoveListener(EventKey.GET_MISSION_REWARD, OnUpdateMission);
            EventMgr.Instance.RemoveListener(EventKey.UPDATE_MISSION_DATA, OnUpdateMissionData);
            EventMgr.Instance.RemoveListener(EventKey.AD_TEAM, OnAdTeam);
            EventMgr.Instance.RemoveListener(EventKey.AD_CHECKOUTSPEED, OnAdTestWorkSpeed);
            EventMgr.Instance.RemoveListener(EventKey.DOUBLECHECKOUT, OnAdDoubleCheckout);
            EventMgr.Instance.RemoveListener(EventKey.AD_INVEST, OnAdMoney);
            EventMgr.Instance.RemoveListener(EventKey.UPDATE_ASSISTANT, OnUpdateAssistant);

            EventMgr.Instance.RemoveListener(EventKey.CHANGE_CHAT, OnChangeChat);
            EventMgr.Instance.RemoveListener(EventKey.VEHICLE_UNLOCK, OnCarGuideUnlock);
            EventMgr.Instance.RemoveListener(EventKey.UPDATE_HOME_HONOR_TIPS, OnUpdateAchieveTips);
        }

        /// <summary>
        /// Start runs after Awake in Unity. The hunt countdown and the assistant button are set
        /// from saved data here, not in Init.
        /// </summary>
        void Start()
        {
            CheckHuntTime();
            CheckAssistant();
        }

       
        /// <summary>
        /// Both the home panel and the top bar are re-activated if something hid them before the
        /// open animations play. The guide step runs last, only when a GuideMgr instance exists.
        /// </summary>
        public override void ShowUI()
        {
            base.ShowUI();
            if(!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
            if(!topGo.activeSelf)
            {
                topGo.SetActive(true);
            }

            homeAnim.Play("Home_UI_Open");
            topAnim.Play("Top_Open");
            
            if (GuideMgr.Instance != null)
            {
                GuideMgr.Instance.DoGuide();
            }
        }

        /// <summary>
        /// When the top bar is inactive it is only activated. The Top_Open clip is replayed only
        /// when the bar was already active.
        /// </summary>
        public void ShowTop()
        {
            if(topAnim.gameObject.activeSelf == false)
            {
                topAnim.gameObject.SetActive(true);
            }
            else
            {
                topAnim.Play("Top_Open");
            }
        }

        public override void HideUI()
        {
            base.HideUI();
            homeAnim.Play("Home_UI_Close");
            topAnim.Play("Top_Close");
        }

        /// <summary>
        /// Closes only the home panel and leaves the top bar alone. The Unity null checks cover a
        /// destroyed component or GameObject.
        /// </summary>
        public void HideNomalUI()
        {
            if(this != null && this.gameObject != null && this.gameObject.activeSelf == true)
            {
                homeAnim.Play("Home_UI_Close");
            }
            
        }

        /// <summary>
        /// Returns early if this component or its GameObject has been destroyed. An inactive panel
        /// is only activated, and an active one replays Home_UI_Open.
        /// </summary>
        public void ShowNomalUI()
        {
            if(this == null || this.gameObject == null)
                return;
            
            if(!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
            else
            {
                homeAnim.Play("Home_UI_Open");
            }
        }

        /// <summary>
        /// The offer cycle, hunt countdown and used-car refresh run every frame. The code after the
        /// debug check runs only in debug builds. In that case gameTimeNum increases once per
        /// second even when the time box is hidden, and the text is rewritten only while isShowTime
        /// is set.
        /// </summary>
        protected void Update()
        {
            CheckSelfDrivingAD();
            if(isDiamondTime)
            {
                UpdateHuntTime();
            }
            
            UpdateUsedCarSell();
            if (!GameLaunch.Instance.isDebug)
            {
                return;
            }
            timeCount += Time.deltaTime;
            if (timeCount >= 1)
            {
                timeCount = 0;
                GameDataMgr.Instance.playerData.gameTimeNum++;
                if (!isShowTime)
                {
                    return;
                }
                TimeSpan ts = new TimeSpan(0, 0, 0, GameDataMgr.Instance.playerData.gameTimeNum);
                gameTimeText.text = ts.ToString(@"dd\:hh\:mm\:ss");
            }
        }

        private void OnSetting()
        {
            if (GameLaunch.Instance.isDebug)
            {
                UIMgr.Instance.ShowUIView("InputUI").AddComponent<InputUI_UICtrl>();
            }
        }
        
        /// <summary>
        /// An explicit index is recorded without checking whether it is already taken. With -1, an
        /// integer from 0 to 3 is drawn until one is not in the list. For example, if the list
        /// holds {1, 2}, the result is 0 or 3. Callers passing -1 need at least one of the four
        /// indices free for the loop to exit.
        /// </summary>
        public int GetADIndex(int _index = -1)
        {
            int index = _index;
            
            if (_index == -1)
            {
                index = UnityEngine.Random.Range(0, 4);
                while (adIndexs.Contains(index))
                {
                    index = UnityEngine.Random.Range(0, 4);
                }
            }

            adIndexs.Add(index);
            return index;
        }

        /// <summary>
        /// List.Remove drops only the first matching entry, so an index added twice needs two
        /// removals.
        /// </summary>
        public void RemoveADIndex(int index)
        {
            if (adIndexs.Contains(index))
            {
                adIndexs.Remove(index);
            }
        }

        /// <summary>
        /// Both ad buttons always receive the same check flag. Awake passes the saved guide isAD
        /// value.
        /// </summary>
        public void SetIsCheckAD(bool b)
        {
            homeADButton1.IsCheck = b;
            homeADButton2.IsCheck = b;
        }

        public void OnSelfdrivingCheckADClick()
        {
            selfDrivingState = SelfDrivingState.AD_CLICK;
        }

        private void OnPassengerFlowButton()
        {
            UIMgr.Instance.ShowUIViewNew("ProfitUI").AddComponent<PassengerFlow_UICtrl>();
        }
        
        public void ShowPopularity()
        {
            // Formats the current popularity with GameUtils.NumToStr into the top bar text.
            popularityText.text = GameUtils.NumToStr(GameDataMgr.Instance.popularity);
        }

        /// <summary>
        /// This only turns the hunt and store buttons on. It acts once the threshold is reached
        /// while they are still hidden.
        /// </summary>
        private void CheckDiamond()
        {
            if (!diamondHuntBtn.gameObject.activeSelf &&
                GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockDiamodNeedPopularty)
            {
                diamondHuntBtn.gameObject.SetActive(true);
                diamondStoreBtn.gameObject.SetActive(true);
            }
        }

        protected override void OnUpdateMoney()
        {
            base.OnUpdateMoney();
        }

        /// <summary>
        /// A popularity change can unlock the handbook tips, the diamond features and the
        /// service-space tip, so all three are re-checked after the counter is refreshed.
        /// </summary>
        protected override void OnUpdatePopularity(string eve, object obj)
        {
            base.OnUpdatePopularity(eve,obj);
            ShowPopularity();
            UpdateHandbookBtn();
            CheckDiamond();
            SetOperationTips();
        }
        
        private void OnUpdateMission(string evt, object obj)
        {
            // The payload is cast straight to DailyMissionItem. Null passes the cast, but any
            // other type throws InvalidCastException.
            DailyMissionItem item = (DailyMissionItem)obj;
            // The coroutine is started through ILRuntimeWrapper, which hosts coroutines for this
            // hotfix class.
            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEUpdateMission(item));
        }
        
        /// <summary>
        /// Waits one frame before reading the tip state. A null item forces the tip on, and any
        /// other item recomputes it from the daily and mission checks.
        /// </summary>
        private IEnumerator IEUpdateMission(DailyMissionItem item)
        {
            yield return null;
            if (item != null)
            {
                bool b = GameDataMgr.Instance.IsDailyTips() || GameDataMgr.Instance.IsMissionTips();
                missionTips.SetActive(b);
            }
            else
            {
                missionTips.SetActive(true);
            }
        }

        private void OnUpdateMissionData(string evt, object obj)
        {
            // Any mission data update hides the mission tip. It is recomputed on the next reward
            // event or on Init.
            missionTips.SetActive(false);
        }
        
        private void OnAssistant()
        {
            UIMgr.Instance.ShowUIViewNew("AssistantUI").AddComponent<Assistan_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        /// <summary>
        /// Once currIndex reaches the number of assistant configs, the button is hidden. For
        /// example, with 5 configs and currIndex 5 it is hidden. Otherwise exactly one of the two
        /// tip images shows, depending on IsTips. This handler never shows the button again.
        /// </summary>
        private void OnUpdateAssistant(string evt, object obj)
        {
            if (assistantBtn == null || assistantCompleteTips == null || assistantUnTips == null)
                return;
            if (GameDataMgr.Instance.playerData.assistantData.currIndex >= GameDataMgr.Instance.taskAssistantConfigs.Count)
            {
                assistantBtn.gameObject.SetActive(false);
            }
            else
            {
                bool b = GameDataMgr.Instance.playerData.assistantData.IsTips();
                assistantCompleteTips.SetActive(b);
                assistantUnTips.SetActive(!b);
            }
        }

        /// <summary>
        /// Unlike OnUpdateAssistant, this one can show the button again while currIndex is below
        /// the config count. The tips are updated only while the button is active.
        /// </summary>
        private void CheckAssistant()
        {
            
            if (assistantBtn == null || assistantCompleteTips == null || assistantUnTips == null)
                return;
            if (GameDataMgr.Instance.playerData.assistantData.currIndex < GameDataMgr.Instance.taskAssistantConfigs.Count)
            {
                if (!assistantBtn.gameObject.activeSelf)
                {
                    assistantBtn.gameObject.SetActive(true);
                }
                
            }
            else
            {
                if (assistantBtn.gameObject.activeSelf)
                {
                    assistantBtn.gameObject.SetActive(false);
                }
            }

            bool b = GameDataMgr.Instance.playerData.assistantData.IsTips();

            if (assistantBtn.gameObject.activeSelf)
            {
                assistantCompleteTips.SetActive(b);
                assistantUnTips.SetActive(!b);
            }
            
        }

        /// <summary>
        /// The local function returns true when at least one of repair, paint or performance still
        /// has unlock index 0 and popularity meets that service's requirement. Indexing the
        /// dictionary throws KeyNotFoundException if a service type has no entry. The tip is
        /// toggled only when its state differs.
        /// </summary>
        public void SetOperationTips()
        {
            bool CheckOperationStatusPopularity()
            {
                if (GameDataMgr.Instance.workshopData.unlockCarRepairIndex == 0 && GameDataMgr.Instance.popularity >=
                    GameDataMgr.Instance.unlockSpaceNeedPopularity[SERVICE_TYPE.REPAIR])
                    return true;

                if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 0 && GameDataMgr.Instance.popularity >=
                    GameDataMgr.Instance.unlockSpaceNeedPopularity[SERVICE_TYPE.PAINT])
                    return true;

                if (GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex == 0 && GameDataMgr.Instance.popularity >=
                    GameDataMgr.Instance.unlockSpaceNeedPopularity[SERVICE_TYPE.PERFORMANCE])
                    return true;

                return false;

            }
            
            bool isUnlock = CheckOperationStatusPopularity();
            if (!isUnlock && operationStatusTips.activeSelf)
            {
                operationStatusTips.SetActive(false);
            }
            else if (isUnlock && !operationStatusTips.activeSelf)
            {
                operationStatusTips.SetActive(true);
            }
        }

        private void OnAdTeam(string evt, object obj)
        {
            // The flag is set before the countdown starts and cleared by the lambda given to
            // ChangeToTime.
            GameMgr.Instance.isAdTeam = true;
            if (!adTimeChange1.transform.parent.gameObject.activeSelf)
            {
                adTimeChange1.transform.parent.gameObject.SetActive(true);
            }

            // A non-null payload is unboxed as an int and used as-is, without saving a new expiry.
            // Null extends the current remaining time by the base duration plus the diamond bonus,
            // then saves the expiry. For example, currTime 120, AdTeamTimeNum 600 and
            // diamondADTeam 60 give 780 seconds, with the expiry set to now + 780.
            int seconds;
            if (obj != null)
            {
                seconds = (int)obj;
            }
            else
            {
                seconds = adTimeChange1.currTime + GameDataMgr.Instance.AdTeamTimeNum+(int)GameDataMgr.Instance.diamondADTeam;
                GameDataMgr.Instance.playerData.adTeamTime = DateTime.Now.AddSeconds(seconds);
            }
            adTimeChange1.ChangeToTime(seconds, 0, seconds, () =>
            {
                adTimeChange1.transform.parent.gameObject.SetActive(false);
                GameMgr.Instance.isAdTeam = false;
            });
        }

        /// <summary>
        /// Same pattern as OnAdTeam. It uses countdown 2, the checkout-speed duration with the
        /// diamondADTestWork bonus, and the adTestworkTime expiry.
        /// </summary>
        private void OnAdTestWorkSpeed(string evt, object obj)
        {
            GameMgr.Instance.isAdTestWork = true;
            if (!adTimeChange2.transform.parent.gameObject.activeSelf)
            {
                adTimeChange2.transform.parent.gameObject.SetActive(true);
            }

            int seconds;
            if (obj != null)
            {
                seconds = (int)obj;
            }
            else
            {
                seconds = adTimeChange2.currTime + GameDataMgr.Instance.AdCheckoutSpeedTimeNum+(int)GameDataMgr.Instance.diamondADTestWork;
                GameDataMgr.Instance.playerData.adTestworkTime = DateTime.Now.AddSeconds(seconds);
            }
            adTimeChange2.ChangeToTime(seconds, 0, seconds, () =>
            {
                adTimeChange2.transform.parent.gameObject.SetActive(false);
                GameMgr.Instance.isAdTestWork = false;
            });
        }

        /// <summary>
        /// Same pattern as OnAdTeam. It uses countdown 3, the double-checkout duration with the
        /// diamondDiamond bonus, and the adDoubleTime expiry.
        /// </summary>
        private void OnAdDoubleCheckout(string evt, object obj)
        {
            GameMgr.Instance.isAdDoubleCheckout = true;
            if (!adTimeChange3.transform.parent.gameObject.activeSelf)
            {
                adTimeChange3.transform.parent.gameObject.SetActive(true);
            }
            
            int seconds;
            if (obj != null)
            {
                seconds = (int)obj;
            }
            else
            {
                seconds = adTimeChange3.currTime + GameDataMgr.Instance.AdDoubleCheckoutTimeNum+(int)GameDataMgr.Instance.diamondDiamond;
                GameDataMgr.Instance.playerData.adDoubleTime = DateTime.Now.AddSeconds(seconds);
            }
            adTimeChange3.ChangeToTime(seconds, 0, seconds, () =>
            {
                adTimeChange3.transform.parent.gameObject.SetActive(false);
                GameMgr.Instance.isAdDoubleCheckout = false;
            });
        }
	
        private void OnAdMoney(string evt, object obj)
        {
        }
        

        private void OperationStatus()
        {
            UIMgr.Instance.ShowUIViewNew("OperationStatusUI").AddComponent<OperationStatus_UICtrl>();
        }

        private void Test()
        {
        }

        private void OnDiamondStore()
        {
            UIMgr.Instance.ShowUIViewNew("DiamondShopUI").AddComponent<DiamondShop_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        private void OnMission()
        {
            UIMgr.Instance.ShowUIViewNew("MissionUI").AddComponent<Mission_UICtrl>();
        }

        private void OnLuckyTurntable()
        {
            UIMgr.Instance.ShowUIViewNew("LuckyTurntableUI").AddComponent<LuckyTurntable_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }
        

        /// <summary>
        /// Opens the handbook view and calls MoveToThis on the workspace's restCtrl.
        /// </summary>
        private void ShowAutoGuideUI()
        {
            UIMgr.Instance.ShowUIViewNew("HandbookUI").AddComponent<Handbook_UICtrl>();
            WorkSpaceMgr.Instance.restCtrl.MoveToThis();
        }

        private void ShowMultipleShop()
        {
            UIMgr.Instance.ShowUIViewNew("MultipleShop").AddComponent<MultipleShop_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        /// <summary>
        /// Opens the used-car sell view and smooth-damps the camera to the UsedCarMarket/Pos
        /// workspace position, passing 0.15.
        /// </summary>
        private void ShowSecCardShop()
        {
            UIMgr.Instance.ShowUIViewNew("AutomarketUI").AddComponent<AutomarketSell_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
            
            Vector3 pos = WorkSpaceMgr.Instance.GetWorkSpace("UsedCarMarket/Pos").transform.position;
            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(pos, null, 0.15f);
        }

        private void OnChangeChat(string evt, object obj)
        {
            // The payload must be a boxed bool, or the unboxing throws. True plays the open clip
            // and false plays the close clip.
            bool b = (bool)obj;
            if (!b)
            {
                chatAnim.Play("GamesAD_Close");
            }
            else
                chatAnim.Play("GamesAD_Open");
        }

        #region 指南

        private void UpdateHandbookBtn()
        {
            // Refreshes the car-guide flag, then recomputes the shared vehicleTips marker together
            // with the achievement flag.
            isCarguideTips = GameDataMgr.Instance.HasCarhandbookTips();
            UpdateHandbookBtnTips();
        }

        private void OnCarGuideUnlock(string evt, object obj)
        {
            UpdateHandbookBtn();
        }

        #endregion

        private void UpdateAchieveTips()
        {
            // Refreshes the achievement flag. It shares vehicleTips with the car-guide flag, so
            // either one alone keeps the marker shown.
            isAchieveTips = GameDataMgr.Instance.playerData.HasAchieveTips();
            UpdateHandbookBtnTips();
        }

        /// <summary>
        /// The marker is hidden only when both flags are false. SetActive is called only when the
        /// state actually changes.
        /// </summary>
        private void UpdateHandbookBtnTips()
        {
            if (!isCarguideTips && !isAchieveTips)
            {
                if (vehicleTips.activeSelf)
                {
                    vehicleTips.SetActive(false);
                }
            }
            else
            {
                if (!vehicleTips.activeSelf)
                {
                    vehicleTips.SetActive(true);
                }
            }
        }

        private void OnUpdateAchieveTips(string evt, object obj)
        {
            UpdateAchieveTips();
        }
        /// <summary>
        /// Does nothing until the used-car market guide flag is set. After that, UpdateSaleChat
        /// runs once per 30 seconds of accumulated frame time, and the timer resets to 0 rather
        /// than keeping any overshoot.
        /// </summary>
        private void UpdateUsedCarSell()
        {
            if (!GameDataMgr.Instance.playerData.guideData.isUsedCarMarket)
            {
                return;
            }
            usedCarSellTimer += Time.deltaTime;
            if (usedCarSellTimer >= 30)
            {
                usedCarSellTimer = 0;
                GameDataMgr.Instance.automarketData.UpdateSaleChat();
            }
        }
        
        #region 自动运营

        private void OnSelfDrivingBtn()
        {
            // Opens the ad popup with index 4 and hides the offer. isSelDrivingfBtn then freezes
            // the offer cycle until OnSelfDriving runs.
            UIMgr.Instance.ShowUIViewNew("AD_PopupUI").AddComponent<AD_Popup_UICtrl>().Init(index:4);
            adSelfDrivingAnim.Play("Motorcade_OFF");
            isSelDrivingfBtn = true;
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        private void CheckSelfDrivingAD()
        {
            // The cycle is frozen after a click, while a self-driving boost is active, or while
            // popularity is below 55.
            if (isSelDrivingfBtn || GameMgr.Instance.isAdSelfDriving || GameDataMgr.Instance.popularity < 55)
            {
                return;
            }

            // After drivingADTime seconds the offer appears. Its 15-second hide countdown starts
            // and the bar fills and turns green, with a color tween toward yellow. The bar then
            // drains over the same 15 seconds.
            if (!isSelfDrivingAD)
            {
                drivingADTimer += Time.deltaTime;
                if (drivingADTimer >= drivingADTime)
                {
                    isSelfDrivingAD = true;
                    adSelfDrivingAnim.Play("Motorcade_ON");
                    isCheckHideDrivingBtn = true;
                    drivingHideTimer = 0;
                    drivingHideTime = 15;
                    selfDrivingBtnBar.fillAmount = 1;
                    fillAmountTimer = 0;
                    fillAmountTime = 15;
                    selfDrivingBtnBar.color = Color.green;
                    DoTweenCtrl.Instance.DoImageColoe(selfDrivingBtnBar,Color.yellow,5);

                }
            }

            if (isCheckHideDrivingBtn)
            {
                drivingHideTimer += Time.deltaTime;
                if (drivingHideTimer >= 1)
                {
                    drivingHideTimer = 0;

                    // drivingHideTime drops by exactly 1 from 15, so the equality check with 10
                    // works. That happens at the fifth tick, when the warning clip and a red tween
                    // start.
                    drivingHideTime -= 1;
                    if (drivingHideTime == 10)
                    {
                        adSelfDrivingAnim.Play("Motorcade_Warning");
                        DoTweenCtrl.Instance.DoImageColoe(selfDrivingBtnBar, Color.red, 10);
                    }
                    // At zero the offer hides and the next wait is drawn from 15 to 20 seconds.
                    if (drivingHideTime <= 0)
                    {
                        adSelfDrivingAnim.Play("Motorcade_OFF");
                        isCheckHideDrivingBtn = false;
                        isSelfDrivingAD = false;
                        drivingADTimer = 0;
                        drivingADTime = UnityEngine.Random.Range(15f, 20f);
                    }
                }
            }

            // fillAmountTimer moves from 0 to 1 over fillAmountTime seconds, and Lerp maps it to a
            // fill of 1 down to 0. For example, after 7.5 of 15 seconds the fill is 0.5.
            if (fillAmountTimer < 1)
            {
                fillAmountTimer += Time.deltaTime / fillAmountTime;
                selfDrivingBtnBar.fillAmount = Mathf.Lerp(1, 0, fillAmountTimer);
            }
        }

        /// <summary>
        /// True starts the boost: the countdown is extended by AdSelfDrivingTimeNum, the expiry is
        /// saved, the ad buttons are told which slot they hold, and adIndexs is reset to {1, 2} so
        /// random picks can only return 0 or 3. True or false, the offer cycle restarts with a 15
        /// to 20 second wait and the click freeze is lifted.
        /// </summary>
        public void OnSelfDriving(bool b)
        {
            if (b)
            {
                GameMgr.Instance.isAdSelfDriving = true;
                if (!adTimeChange4.transform.parent.gameObject.activeSelf)
                {
                    adTimeChange4.transform.parent.gameObject.SetActive(true);
                }

                int seconds;
                seconds = adTimeChange4.currTime + GameDataMgr.Instance.AdSelfDrivingTimeNum;
                GameDataMgr.Instance.playerData.adSelfdrivingTime = DateTime.Now.AddSeconds(seconds);
                
                adTimeChange4.ChangeToTime(seconds, 0, seconds, () =>
                {
                    adTimeChange4.transform.parent.gameObject.SetActive(false);
                    GameMgr.Instance.isAdSelfDriving = false;
                    isCheckSelfDriveingNomarlAD = false;
                    selfDrivingState = SelfDrivingState.NONE;
                });
                homeADButton1.SelfDrivingTime(1);
                homeADButton2.SelfDrivingTime(2);

                isCheckSelfDriveingNomarlAD = true;
                selfDrivingState = SelfDrivingState.RUNING;
                adIndexs.Clear();
                adIndexs.Add(1);
                adIndexs.Add(2);
            }

            isCheckHideDrivingBtn = false;
            isSelfDrivingAD = false;
            drivingADTimer = 0;
            drivingADTime = UnityEngine.Random.Range(15f, 20f);
            isSelDrivingfBtn = false;
        }
	 
        /// <summary>
        /// Resumes a boost with num seconds remaining. It saves no new expiry and sets the state to
        /// AD_CLICK instead of RUNING.
        /// </summary>
        public void InitSelfDriving(int num)
        {
            GameMgr.Instance.isAdSelfDriving = true;
            selfDrivingState = SelfDrivingState.AD_CLICK;
            if (!adTimeChange4.transform.parent.gameObject.activeSelf)
            {
                adTimeChange4.transform.parent.gameObject.SetActive(true);
            }

            adTimeChange4.ChangeToTime(num, 0, num, () =>
            {
                adTimeChange4.transform.parent.gameObject.SetActive(false);
                GameMgr.Instance.isAdSelfDriving = false;
                selfDrivingState = SelfDrivingState.NONE;
            });
        }
        
        #endregion

        #region 钻石翻牌

        private void OnDiamondHunt()
        {
            // While the hunt cooldown has time left, a tips popup is shown instead of the hunt
            // view.
            if ((GameDataMgr.Instance.playerData.huntTime - DateTime.Now).TotalSeconds > 0)
            {
                UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>().InitHunt(true);
                return;
            }
            UIMgr.Instance.ShowUIViewNew("TreasureHuntUI").AddComponent<TreasureHunt_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        private void OnHuntRewards(string evt, object obj)
        {
            CheckHuntTime();
        }

        private bool isDiamondTime;
        private float diamondTime;

        /// <summary>
        /// Updates once per second of accumulated frame time. The cast to int truncates toward
        /// zero, so the text hides only once at least one full second has passed beyond huntTime.
        /// The mm:ss format shows only the minutes and seconds components, so 3725 seconds shows as
        /// 02:05.
        /// </summary>
        private void UpdateHuntTime()
        {
            diamondTime += Time.deltaTime;
            if (diamondTime >= 1)
            {
                diamondTime = 0;
                TimeSpan timeSpan = GameDataMgr.Instance.playerData.huntTime - DateTime.Now;
                timeSpan = new TimeSpan(0, 0, (int)timeSpan.TotalSeconds);
                diamondTimeText.text = timeSpan.ToString(@"mm\:ss");
                if (timeSpan.TotalSeconds < 0)
                {
                    diamondTimeText.gameObject.SetActive(false);
                    isDiamondTime = false;
                }
            }
        }
        

        /// <summary>
        /// Runs at Start and after hunt rewards. A future huntTime shows the countdown and enables
        /// UpdateHuntTime through isDiamondTime.
        /// </summary>
        private void CheckHuntTime()
        {
            TimeSpan timeSpan = GameDataMgr.Instance.playerData.huntTime - DateTime.Now;
            if (timeSpan.TotalSeconds > 0)
            {
                isDiamondTime = true;
                diamondTimeText.gameObject.SetActive(true);
                diamondTimeText.text = timeSpan.ToString(@"mm\:ss");
                return;
            }

            isDiamondTime = false;
            diamondTimeText.gameObject.SetActive(false);
        }

        #endregion

        #region 赛车
        
        /// <summary>
        /// Below the racing popularity threshold, a tips popup naming the required value is shown
        /// and nothing else happens. Otherwise listeners are removed before GameApp switches scene.
        /// </summary>
        public void OnRacing()
        {
            if (GameDataMgr.Instance.popularity < GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.RACING])
            {
                UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>().Init($"赛车功能将在声望达到{GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.RACING]}之后开启！");
                return;
            }
            RemoveEvent();
            GameApp.Instance.SwitchScene();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        /// <summary>
        /// Uses the same popularity gate and scene switch as the racing button.
        /// </summary>
        public void GuideOnReturn()
        {
            OnRacing();
        }
        #endregion

        /// <summary>
        /// Read by Update to decide whether the debug play-time text is rewritten each second.
        /// </summary>
        private bool isShowTime = false;
        /// <summary>
        /// Shows or hides the game-time box. The counter in Update keeps running either way in
        /// debug builds.
        /// </summary>
        public void ShowGameTime(bool b)
        {
            isShowTime = b;
            gameTimeText.transform.parent.gameObject.SetActive(b);
        }
    }
}
