/*
 * Drives a workshop panel for one worker slot of one service type (repair, paint, performance or
 * wash). Init must run first: it fixes the service type and slot, fills the shop texts, and reads
 * the worker's level and skill indexes from the workshop save data. It then fills both upgrade
 * sections, starts the coroutine that builds the skill list, and registers the button and event
 * listeners. After that, Update repeats an upgrade while a button is held, eases both progress
 * bars toward their targets, and shows one deferred list item per frame. Upgrades write to
 * GameDataMgr and save. On close, a flag set when a stage number rose makes the panel dispatch
 * UPDATE_SCENE.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// Relies on UICtrl for the view path lookup, Close with a completion callback, and the
    /// RemoveEvent hook that this class overrides.
    /// </summary>
    public class WorkShop_UICtrl : UICtrl
    {
        public Button closeBtn;

        /// <summary>
        /// Shop header widgets. They are filled once per Init from the service type.
        /// </summary>
        Image shopIcon;
        protected Text shopNameText;
        protected Text shopExplainText;
        protected Text revenueText;

        /// <summary>
        /// Worker level section. Its button is hidden and workerMaxBtn is shown once the level
        /// index reaches the top.
        /// </summary>
        protected Text workerNameText;
        protected Text workerExplainText;
        protected Text workerStageText;
        protected Image workerProgressImg;
        protected Text workerProgressText;
        protected Text workerGetText;
        public Button workerLevelUpBtn;
        protected Text workerBtnText;
        protected GameObject workerMaxBtn;

        /// <summary>
        /// Skill section, laid out like the worker section but driven by skillIndex and
        /// workersSkillLevelConfigs.
        /// </summary>
        protected Text skillExplainText;
        protected Text skillGetText;
        protected Image skillProgressImg;
        protected Text skillProgressText;
        protected Text skillStageText;
        public Button skillLevelUpBtn;
        protected Text skillBtnText;
        protected GameObject skillMaxBtn;

        /// <summary>
        /// Parent of the skill list entries. IE_CreateItemContent instantiates into it and reads
        /// its local y to tell how far the list has scrolled.
        /// </summary>
        public Transform scrollContent;

        /// <summary>
        /// Components on the two upgrade buttons whose pointerDown flag drives hold-to-repeat in
        /// UpdateWorker and UpdateSkill. Code that hides a button also clears the flag so the
        /// repeat stops.
        /// </summary>
        protected ILRIPointerTigger workerBtnPointer;
        protected ILRIPointerTigger skillBtnPointer;

        protected GameObject itemPrefab;
        protected GameObject itemContentPrefab;

        /// <summary>
        /// Index into workerConfigs and workshopData.workerDatas. It equals the slot plus a fixed
        /// offset per service type; for example, PAINT slot 1 gives 1 + 8 = 9.
        /// </summary>
        protected int workerIndex;
        /// <summary>
        /// The service type this panel shows. Every switch on it falls through to a default that
        /// leaves values unchanged or zero.
        /// </summary>
        protected SERVICE_TYPE SERVICE_TYPE;

        /// <summary>
        /// Handle of the list-building coroutine, kept so M_Close can stop it midway.
        /// </summary>
        protected Coroutine coroutine;
        protected Coroutine corTips;

        /// <summary>
        /// Number of config entries for the service type, and therefore the number of list entries
        /// to build.
        /// </summary>
        protected int totalCount;

        /// <summary>
        /// Countdowns in seconds for hold-to-repeat. They start at 1 for the initial hold delay and
        /// drop to 0.1 between repeats.
        /// </summary>
        float workerClickTime;
        float skillClickTime;

        /// <summary>
        /// Stage numbers seen so far. SetWorker and SetSkill raise them and set isUpdateScene when
        /// an upgrade reaches a higher stage.
        /// </summary>
        int lastWorkStage;
        int lastSkillStage;
        /// <summary>
        /// Slot within the service type, without the offset. It picks the camera target, the
        /// AddAssistant branch, and the placeIndex sent with UPDATE_SCENE.
        /// </summary>
        int placeIndex;

        ScrollRect scroll;
        public SkillItemInfo_UICtrl itemInfo;
        /// <summary>
        /// Entries built in outline but not yet filled, because they lay below the viewport when
        /// created. Scrolling moves them to currSkill.
        /// </summary>
        private List<SkillItemContent> unCreateSkill;
        /// <summary>
        /// Queue of entries that have come into view and wait for ShowItem. CheckItemShow drains
        /// one per frame.
        /// </summary>
        private List<SkillItemContent> currSkill;
        /// <summary>
        /// Viewport height read once in Awake. An entry counts as visible when its topY minus the
        /// content's y is less than this.
        /// </summary>
        float scrollHeight;

        /// <summary>
        /// Set when either stage number rises during this panel's life. M_Close reads it to decide
        /// whether to dispatch UPDATE_SCENE.
        /// </summary>
        bool isUpdateScene;
        /// <summary>
        /// Guide flags set by InitGuide. While set, the matching upgrade costs { 0 }. Each flag
        /// clears after one successful upgrade of its kind.
        /// </summary>
        public bool isGuideLevel;
        public bool isGuideSkill;
        #region 等级升级
        /// <summary>
        /// Worker upgrade cost computed by the last SetWorkerBtn call. OnWorkerLevelUp subtracts
        /// exactly this list.
        /// </summary>
        private List<int> levelNeedMoney;
        /// <summary>
        /// Whether the button is currently shown as enabled. Only a change triggers SetButtonEnable
        /// and a text color change. It starts true, so the first unaffordable check disables the
        /// button.
        /// </summary>
        bool isLvBtn = true;
        /// <summary>
        /// Whether the player could afford the last computed cost. It gates both a click upgrade
        /// and hold-to-repeat.
        /// </summary>
        private bool canLv;
        #endregion
        #region 专业度升级
        /// <summary>
        /// Skill counterparts of levelNeedMoney, isLvBtn and canLv, with the same rules.
        /// </summary>
        private List<int> skillNeedMoney;
        bool isSkillBtn = true;
        private bool canSkill;
        #endregion

        #region 动画控制相关
        /// <summary>
        /// Target fill for each progress bar, plus a 0..1 lerp timer that advances over 0.2 seconds
        /// in UpdateWorker and UpdateSkill.
        /// </summary>
        float workerFillAmount;
        float workerTimer;
        float skillFillAmount;
        float skillTimer;
        #endregion
        public override void Awake()
        {
            base.Awake();
            // Each widget is found by its hierarchy path through the view lookup, so renaming a
            // child in the prefab breaks the matching line.
            closeBtn = view["Content/Shop/CloseButton"].GetComponent<Button>();
            shopIcon = view["Content/Shop/WorkShopIcon"].GetComponent<Image>();
            shopNameText = view["Content/Shop/WorkshopNameText"].GetComponent<Text>();
            shopExplainText = view["Content/Shop/WorkShopIcon/DesText"].GetComponent<Text>();
            revenueText = view["Content/Shop/WorkShopIcon/Revenue/Text"].GetComponent<Text>();


            workerNameText = view["Content/Shop/Worker/WorkerName/SetText"].GetComponent<Text>();
            workerExplainText = view["Content/Shop/Worker/Proficiency/DesText"].GetComponent<Text>();
            workerStageText = view["Content/Shop/Worker/Proficiency/Image/StageText"].GetComponent<Text>();
            workerProgressImg = view["Content/Shop/Worker/Proficiency/ProgressBG/ProgressBar"].GetComponent<Image>();
            workerProgressText = view["Content/Shop/Worker/Proficiency/ProgressBG/Text"].GetComponent<Text>();
            workerGetText = view["Content/Shop/Worker/Time/SetText"].GetComponent<Text>();
            workerLevelUpBtn = view["Content/Shop/Worker/Proficiency/Button"].GetComponent<Button>();
            workerBtnText = view["Content/Shop/Worker/Proficiency/Button/NeedText"].GetComponent<Text>();
            workerMaxBtn = view["Content/Shop/Worker/Proficiency/MaxImage"];

            skillExplainText = view["Content/Shop/Worker/Quality/DesText"].GetComponent<Text>();
            skillGetText = view["Content/Shop/Worker/Revenue/SetText"].GetComponent<Text>();
            skillProgressImg = view["Content/Shop/Worker/Quality/ProgressBG/ProgressBar"].GetComponent<Image>();
            skillProgressText = view["Content/Shop/Worker/Quality/ProgressBG/Text"].GetComponent<Text>();
            skillStageText = view["Content/Shop/Worker/Quality/Image/StageText"].GetComponent<Text>();
            skillLevelUpBtn = view["Content/Shop/Worker/Quality/Button"].GetComponent<Button>();
            skillBtnText = view["Content/Shop/Worker/Quality/Button/NeedText"].GetComponent<Text>();
            skillMaxBtn = view["Content/Shop/Worker/Quality/MaxImage"];

            scrollContent = view["Content/Skill/Scroll View/Viewport/Content"].transform;

            // Both list prefabs come from the resource cache. The asset must already be cached
            // when the panel wakes.
            itemPrefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/UIItem/SkillItem.prefab");
            itemContentPrefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/UIItem/SkillItemContent.prefab");

            // Adds the detail panel controller at runtime. OnSkillItem forwards items to it.
            itemInfo = view["Content/ItemInfo"].AddComponent<SkillItemInfo_UICtrl>();

            workerBtnPointer = workerLevelUpBtn.gameObject.GetComponent<ILRIPointerTigger>();
            skillBtnPointer = skillLevelUpBtn.gameObject.GetComponent<ILRIPointerTigger>();

            // A one-second hold is needed before the first repeated upgrade fires.
            workerClickTime = 1;
            skillClickTime = 1;

            scroll = view["Content/Skill/Scroll View"].GetComponent<ScrollRect>();
            // The viewport height is taken once, so later resizing of the viewport does not change
            // the visibility threshold.
            scrollHeight = view["Content/Skill/Scroll View/Viewport"].GetComponent<RectTransform>().rect.height;
            unCreateSkill = new List<SkillItemContent>();
            currSkill = new List<SkillItemContent>();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        /// <summary>
        /// Stops any running coroutines before closing, so no more list entries are instantiated
        /// into a closing view.
        /// </summary>
        void M_Close()
        {
            if (coroutine != null)
            {
                UnitySingleton<ILRuntimeWrapper>.Instance.IStopCoroutine(coroutine);
            }
            if (corTips != null)
            {
                UnitySingleton<ILRuntimeWrapper>.Instance.IStopCoroutine(corTips);
            }

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);

            // The UPDATE_SCENE dispatch runs in the close callback, after UICtrl finishes closing.
            // It carries the unoffset slot, not workerIndex.
            base.Close(() =>
            {
                if (isUpdateScene)
                {
                    EventMgr.Instance.DispatchEvent("UPDATE_SCENE", new UpdateSceneData() { TYPE = SERVICE_TYPE, placeIndex = placeIndex });
                }
            });

            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        /// <summary>
        /// Called at the end of Init, after SERVICE_TYPE and workerIndex are set, because the money
        /// and revenue handlers read them.
        /// </summary>
        void AddEvent()
        {
            closeBtn.onClick.AddListener(M_Close);
            workerLevelUpBtn.onClick.AddListener(OnWorkerLevelUp);
            skillLevelUpBtn.onClick.AddListener(OnSkillLevelUp);

            EventMgr.Instance.AddListener("UPDATE_MONEY", OnUpdateMoney);
            EventMgr.Instance.AddListener("UNLOCK_NEW_SERVICE", UpdateRevenue);
            EventMgr.Instance.AddListener("ITEM_LEVELUP", UpdateRevenue);
        }

        /// <summary>
        /// Mirrors AddEvent exactly, and OnDestroy calls it. Any listener added in AddEvent must
        /// also be removed here.
        /// </summary>
        protected override void RemoveEvent()
        {
            closeBtn.onClick.RemoveAllListeners();
            workerLevelUpBtn.onClick.RemoveAllListeners();
            skillLevelUpBtn.onClick.RemoveAllListeners();

            EventMgr.Instance.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
            EventMgr.Instance.RemoveListener("UNLOCK_NEW_SERVICE", UpdateRevenue);
            EventMgr.Instance.RemoveListener("ITEM_LEVELUP", UpdateRevenue);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            RemoveEvent();
        }

        /// <summary>
        /// The parameter placeIndex shadows the field. The field keeps the raw slot, while the
        /// parameter gets the per-type offset and becomes workerIndex. For example, REPAIR slot 3
        /// keeps field 3 for spaceGo[3] and gives workerIndex 5.
        /// </summary>
        public virtual void Init(SERVICE_TYPE _TYPE, int placeIndex)
        {
            SERVICE_TYPE = _TYPE;
            this.placeIndex = placeIndex;

            // Stays at the origin for an unmatched type, and the camera only moves when the guide
            // has started.
            Vector3 cameraFocus = Vector3.zero;
            switch (SERVICE_TYPE)
            {
                case SERVICE_TYPE.REPAIR:
                    shopNameText.text = LanMgr.Instance.GetStr("1090101008");
                    shopExplainText.text = LanMgr.Instance.GetStr("4000000040");
                    // Offset from slot to global worker index for this service type. The other
                    // cases add 8, 11 and 14.
                    placeIndex += 2;
                    totalCount = GameDataMgr.Instance.repairConfigs.Count;
                    shopIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/WorkshopIcon/RepairIcon.png");

                    // Uses this.placeIndex, the raw slot, because each service controller keeps
                    // its own spaceGo list.
                    cameraFocus = WorkSpaceMgr.Instance.repairCtrl.spaceGo[this.placeIndex].transform.position;

                    break;
                case SERVICE_TYPE.PAINT:
                    shopNameText.text = LanMgr.Instance.GetStr("1090101016");
                    shopExplainText.text = LanMgr.Instance.GetStr("1020402013");
                    placeIndex += 8;
                    totalCount = GameDataMgr.Instance.paintConfigs.Count;
                    shopIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/WorkshopIcon/PaintIcon.png");

                    cameraFocus = WorkSpaceMgr.Instance.paintCtrl.spaceGo[this.placeIndex].transform.position;
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    shopNameText.text = LanMgr.Instance.GetStr("1090101020");
                    shopExplainText.text = LanMgr.Instance.GetStr("1020502017");
                    placeIndex += 11;
                    totalCount = GameDataMgr.Instance.performanceConfigs.Count;
                    shopIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/WorkshopIcon/PerformanceIcon.png");

                    cameraFocus = WorkSpaceMgr.Instance.performanceCtrl.spaceGo[this.placeIndex].transform.position;
                    break;
                case SERVICE_TYPE.WASH:
                    shopNameText.text = LanMgr.Instance.GetStr("1090101013");
                    shopExplainText.text = LanMgr.Instance.GetStr("4000000039");
                    placeIndex += 14;
                    totalCount = GameDataMgr.Instance.washConfigs.Count;
                    shopIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/WorkshopIcon/WashIcon.png");

                    cameraFocus = WorkSpaceMgr.Instance.washCtrl.spaceGo[this.placeIndex].transform.position;
                    break;
                default:
                    break;
            }

            if (GameDataMgr.Instance.playerData.guideData.isStart)
            {
                GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(cameraFocus, null, 0.15f);
            }

            workerIndex = placeIndex;

            // workerConfigs is indexed by the offset index here, the same value that becomes
            // workerIndex below.
            workerNameText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.workerConfigs[placeIndex].Name);

            int workerLv = GameDataMgr.Instance.workshopData.workerDatas[workerIndex].levelIndex;
            // Records the stages at open, so only a stage reached through an upgrade in this panel
            // sets isUpdateScene.
            lastWorkStage = GameDataMgr.Instance.workerLevelUpConfigs[workerLv].Stage;
            int skillLv = GameDataMgr.Instance.workshopData.workerDatas[workerIndex].skillIndex;
            lastSkillStage = GameDataMgr.Instance.workersSkillLevelConfigs[skillLv].Stage;

            // The bar shows Level out of Stage × 10. For example, Level 7 at Stage 2 fills 7 / 20
            // = 0.35. The image is set directly here so the bar does not animate on open.
            workerFillAmount = GameDataMgr.Instance.workerLevelUpConfigs[workerLv].Level / (lastWorkStage * 10f);
            workerProgressImg.fillAmount = workerFillAmount;
            skillFillAmount = GameDataMgr.Instance.workersSkillLevelConfigs[skillLv].Level / (lastSkillStage * 10f);
            skillProgressImg.fillAmount = skillFillAmount;

            // Order matters. SetWorker fills the texts and fill targets, and SetWorkerBtn then
            // computes the cost and affordability that clicks rely on.
            SetWorker();
            SetWorkerBtn();

            SetSkill();
            SetSkillBtn();

            // The list is built over several frames, so the panel appears before every entry
            // exists.
            coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_CreateItemContent());

            AddEvent();
        }

        /// <summary>
        /// Builds up to four full SkillItem entries at once, waits half a second, then adds the
        /// rest one per frame. For example, 10 configs give 4 at once, then 6 on the following
        /// frames.
        /// </summary>
        protected IEnumerator IE_CreateItem()
        {
            int init_count = totalCount > 4 ? 4 : totalCount;
            for (int i = 0; i < init_count; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(itemPrefab, scrollContent);
                SkillItem skillItem = go.AddComponent<SkillItem>();
                skillItem.Init(SERVICE_TYPE, i, this);
            }

            yield return new WaitForSeconds(0.5f);

            for (int i = init_count; i < totalCount; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(itemPrefab, scrollContent);
                SkillItem skillItem = go.AddComponent<SkillItem>();
                skillItem.Init(SERVICE_TYPE, i, this);

                yield return null;
            }
        }

        /// <summary>
        /// Builds the list entries. The first min(4, totalCount) are created fully. Each later
        /// entry is placed with Init and is created at once only if it falls within one viewport
        /// height of the current scroll position; otherwise it is deferred. Entries are built one
        /// per frame, and the scroll listener is attached only after all of them exist.
        /// </summary>
        protected IEnumerator IE_CreateItemContent()
        {
            int int_count = totalCount > 4 ? 4 : totalCount;
            for (int i = 0; i < int_count; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(itemContentPrefab, scrollContent);
                SkillItemContent skillItem = go.AddComponent<SkillItemContent>();
                skillItem.CreateItem(SERVICE_TYPE, i, this);
            }

            yield return new WaitForSeconds(0.5f);
            // Stops building if the game has left the MAIN state during the wait. The remaining
            // entries and the scroll listener are then never added.
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }

            float contentY = scrollContent.localPosition.y;
            // Spacing comes from the grid layout, so each entry's Init can work out its own topY.
            float contentSpacingY = scrollContent.GetComponent<GridLayoutGroup>().spacing.y;
            for (int i = int_count; i < totalCount; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(itemContentPrefab, scrollContent);
                SkillItemContent skillItem = go.AddComponent<SkillItemContent>();
                skillItem.Init(SERVICE_TYPE, i, this, contentSpacingY);
                // Example with viewport height 600 and content y 0: an entry whose topY is 450 is
                // created now, while one at 700 goes to unCreateSkill.
                if (skillItem.topY - contentY < scrollHeight)
                {
                    skillItem.CreateItem(SERVICE_TYPE, i, this);
                }
                else
                {
                    unCreateSkill.Add(skillItem);
                }

                yield return null;
            }

            scroll.onValueChanged.AddListener(OnScrollValueChanged);
        }

        /// <summary>
        /// Moves every deferred entry that has scrolled to within a viewport height into currSkill.
        /// Removing an entry does not advance i, because the next entry shifts into slot i, and
        /// count shrinks with the list.
        /// </summary>
        private void OnScrollValueChanged(Vector2 vec)
        {
            if (unCreateSkill.Count < 1)
            {
                return;
            }

            float contentY = scrollContent.localPosition.y;
            int count = unCreateSkill.Count;
            for (int i = 0; i < count;)
            {
                if (unCreateSkill[i].topY - contentY < scrollHeight)
                {
                    currSkill.Add(unCreateSkill[i]);
                    unCreateSkill.RemoveAt(i);
                    count--;
                }
                else
                {
                    i++;
                }
            }
        }


        /// <summary>
        /// Shows at most one queued entry per frame, which spreads the cost of a fast scroll over
        /// several frames.
        /// </summary>
        private void CheckItemShow()
        {
            if (currSkill.Count > 0)
            {
                currSkill[0].ShowItem();
                currSkill.RemoveAt(0);
            }
        }

        /// <summary>
        /// Runs every frame: first the hold-repeat and bar animation for each section, then one
        /// deferred list entry.
        /// </summary>
        void Update()
        {
            UpdateWorker();
            UpdateSkill();

            CheckItemShow();
        }


        /// <summary>
        /// The guide flags are set before Init, so the costs computed inside Init are already zero.
        /// The panel opens on the REPAIR worker with slot 0, which is workerIndex 2.
        /// </summary>
        public void InitGuide()
        {
            isGuideLevel = true;
            isGuideSkill = true;
            Init(SERVICE_TYPE.REPAIR, 0);
        }

        void Start()
        {
            UpdateRevenue();
        }

        /// <summary>
        /// Event handler form. The event arguments are ignored, and the revenue is simply
        /// recomputed.
        /// </summary>
        void UpdateRevenue(string evt, object obj)
        {
            UpdateRevenue();
        }

        /// <summary>
        /// Computes the average income of the unlocked items (level above 0) for this service type,
        /// then raises it by the worker's skill bonus ratio. When no item is unlocked, or the type
        /// is unmatched and the list is empty, it shows 0.
        /// </summary>
        void UpdateRevenue()
        {
            List<ServiceItemData> serviceItemDatas = new List<ServiceItemData>();
            switch (SERVICE_TYPE)
            {
                case SERVICE_TYPE.REPAIR:
                    serviceItemDatas = GameDataMgr.Instance.workshopData.repairItems;
                    break;
                case SERVICE_TYPE.PAINT:
                    serviceItemDatas = GameDataMgr.Instance.workshopData.paintItems;
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    serviceItemDatas = GameDataMgr.Instance.workshopData.performanceItems;
                    break;
                case SERVICE_TYPE.WASH:
                    serviceItemDatas = GameDataMgr.Instance.workshopData.washItems;
                    break;
                default:
                    break;
            }

            int ItemCount = 0;
            int GetMoney = 0;
            for (int i = 0; i < serviceItemDatas.Count; i++)
            {
                if (serviceItemDatas[i].level > 0)
                {
                    ItemCount++;
                    GetMoney += GameDataMgr.Instance.ItemGetMoney(SERVICE_TYPE, serviceItemDatas[i]);
                }
            }

            int moneyPerSec = 0;
            if (ItemCount != 0)
            {
                // The bonus ratio is stored as text in the skill config row for the worker's
                // current skill index. It is parsed with the invariant culture, so a '.' decimal
                // separator works in every locale.
                string add = GameDataMgr.Instance.workersSkillLevelConfigs[GameDataMgr.Instance. 
                    workshopData.workerDatas[workerIndex].skillIndex].MoneyPromotionRatio;

                // Integer division runs first. For example, GetMoney 250 over 3 items gives 83,
                // and a ratio of 0.2 gives 83 × 1.2 = 99.6, which the cast truncates to 99.
                moneyPerSec = (int) ((GetMoney / ItemCount) * (1 + float.Parse(add, CultureInfo.InvariantCulture)));
            }

            // Joins two localized strings with ':' into one format string, then inserts the
            // formatted per-second amount.
            revenueText.text = String.Format(LanMgr.Instance.GetStr("1090101009") + ":" + LanMgr.Instance.GetStr("1090101007"), GameUtils.NumToStr(moneyPerSec));
        }


        /// <summary>
        /// Per-service efficiency bonus from GameDataMgr, used to scale the displayed time
        /// reduction. It returns 0 for an unmatched type.
        /// </summary>
        float DiamondEfficiency()
        {
            switch (SERVICE_TYPE)
            {
                case SERVICE_TYPE.REPAIR:
                    return GameDataMgr.Instance.diamondRepairEfficiency;
                case SERVICE_TYPE.WASH:
                    return GameDataMgr.Instance.diamondWashEfficiency;
                case SERVICE_TYPE.PAINT:
                    return GameDataMgr.Instance.diamondPaintEfficiency;
                case SERVICE_TYPE.PERFORMANCE:
                    return GameDataMgr.Instance.diamondPerformanceEfficiency;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Refreshes the worker section from the current level index and sets a new fill target for
        /// the animated bar. It also reports progress to AddAssistant under fixed ids per service
        /// and slot. It runs on Init and after every worker upgrade, so these calls repeat with the
        /// current values each time.
        /// </summary>
        protected void SetWorker()
        {
            int lv = GameDataMgr.Instance.workshopData.workerDatas[workerIndex].levelIndex;
            workerExplainText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.workerLevelUpConfigs[lv].Des);
            int total = GameDataMgr.Instance.workerLevelUpConfigs[lv].Level;
            int stage = GameDataMgr.Instance.workerLevelUpConfigs[lv].Stage;
            workerStageText.text = stage.ToString();
            workerProgressText.text = $"{total}/{stage * 10}";
            // Resetting the timer restarts the ease from the bar's current fill toward the new
            // target.
            workerFillAmount = total / (stage * 10f);
            workerTimer = 0;
            // Shown as a negative percentage with two decimals. For example, Reducetime 0.05 with
            // efficiency 0.1 gives 0.05 × 1.1 × 100 = 5.50, shown as "-5.50%".
            workerGetText.text = $"-{(float.Parse(GameDataMgr.Instance.workerLevelUpConfigs[lv].Reducetime, CultureInfo.InvariantCulture) * (1 + DiamondEfficiency()) * 100).ToString("0.00")}%";
            // From index 149 on, the max marker replaces the button, and pointerDown is cleared so
            // a held press stops repeating.
            if (lv < 149)
            {
                if (!workerLevelUpBtn.gameObject.activeSelf)
                {
                    workerLevelUpBtn.gameObject.SetActive(true);
                }
                if (workerMaxBtn.activeSelf)
                {
                    workerMaxBtn.SetActive(false);
                }
            }
            else
            {
                workerMaxBtn.SetActive(true);
                workerLevelUpBtn.gameObject.SetActive(false);
                workerBtnPointer.pointerDown = false;
            }

            // Only a rise counts, so isUpdateScene stays false for upgrades that do not reach a
            // higher stage.
            if (lastWorkStage < stage)
            {
                lastWorkStage = stage;
                isUpdateScene = true;
            }
            if (SERVICE_TYPE == SERVICE_TYPE.REPAIR)
            {
                if (placeIndex == 0)//修理工
                {
                    // The first slot reports its raw level only while at stage 1. Every other call
                    // passes the stage.
                    if (stage == 1)
                    {
                        GameDataMgr.Instance.AddAssistant("3", total, false);
                    }
                    GameDataMgr.Instance.AddAssistant("8", stage, false);
                    GameDataMgr.Instance.AddAssistant("28", stage, false);
                    GameDataMgr.Instance.AddAssistant("95", stage, false);
                }
                else if(placeIndex == 1)
                {
                    GameDataMgr.Instance.AddAssistant("35", stage, false);
                    GameDataMgr.Instance.AddAssistant("72", stage, false);
                    GameDataMgr.Instance.AddAssistant("97", stage, false);
                }
                else if (placeIndex == 2)
                {
                    GameDataMgr.Instance.AddAssistant("43", stage, false);
                    GameDataMgr.Instance.AddAssistant("74", stage, false);
                    GameDataMgr.Instance.AddAssistant("99", stage, false);
                }
                else if (placeIndex == 3)
                {
                    GameDataMgr.Instance.AddAssistant("54", stage, false);
                    GameDataMgr.Instance.AddAssistant("76", stage, false);
                    GameDataMgr.Instance.AddAssistant("101", stage, false);
                }
                else if (placeIndex == 4)
                {
                    GameDataMgr.Instance.AddAssistant("67", stage, false);
                    GameDataMgr.Instance.AddAssistant("78", stage, false);
                    GameDataMgr.Instance.AddAssistant("103", stage, false);
                }
                else if (placeIndex == 5)
                {
                    GameDataMgr.Instance.AddAssistant("125", stage, false);
                }
            }
            else if (SERVICE_TYPE == SERVICE_TYPE.WASH)
            {
                if (placeIndex == 0)
                {
                    if (stage == 1)
                    {
                        GameDataMgr.Instance.AddAssistant("6", total, false);
                    }
                    GameDataMgr.Instance.AddAssistant("14", stage, false);
                    GameDataMgr.Instance.AddAssistant("58", stage, false);
                    GameDataMgr.Instance.AddAssistant("115", stage, false);
                }
                else if (placeIndex == 1)
                {
                    GameDataMgr.Instance.AddAssistant("47", stage, false);
                    GameDataMgr.Instance.AddAssistant("70", stage, false);
                    GameDataMgr.Instance.AddAssistant("117", stage, false);
                }
                else if (placeIndex == 2)
                {
                    GameDataMgr.Instance.AddAssistant("86", stage, false);
                    GameDataMgr.Instance.AddAssistant("119", stage, false);
                }
            }
            else if (SERVICE_TYPE == SERVICE_TYPE.PAINT)
            {
                if (placeIndex == 0)
                {
                    GameDataMgr.Instance.AddAssistant("38", stage, false);
                    GameDataMgr.Instance.AddAssistant("80", stage, false);
                    GameDataMgr.Instance.AddAssistant("105", stage, false);
                }
                else if (placeIndex == 1)
                {
                    GameDataMgr.Instance.AddAssistant("63", stage, false);
                    GameDataMgr.Instance.AddAssistant("82", stage, false);
                    GameDataMgr.Instance.AddAssistant("107", stage, false);
                }
                else if (placeIndex == 2)
                {
                    GameDataMgr.Instance.AddAssistant("93", stage, false);
                    GameDataMgr.Instance.AddAssistant("109", stage, false);
                }
            }
            else if (SERVICE_TYPE == SERVICE_TYPE.PERFORMANCE)
            {
                if (placeIndex == 0)
                {
                    GameDataMgr.Instance.AddAssistant("51", stage, false);
                    GameDataMgr.Instance.AddAssistant("84", stage, false);
                    GameDataMgr.Instance.AddAssistant("111", stage, false);
                }
                else if (placeIndex == 1)
                {
                    GameDataMgr.Instance.AddAssistant("89", stage, false);
                    GameDataMgr.Instance.AddAssistant("113", stage, false);
                }
            }
        }

        /// <summary>
        /// Recomputes the cost and affordability while the level index is below the last config
        /// row. At the last row it changes nothing, so canLv and the button keep their previous
        /// state.
        /// </summary>
        private void SetWorkerBtn()
        {
            if (GameDataMgr.Instance.workshopData.workerDatas[workerIndex].levelIndex < GameDataMgr.Instance.workerLevelUpConfigs.Count - 1)
            {
                levelNeedMoney = LevelNeedMoney();
                workerBtnText.text = GameUtils.ListToStr(levelNeedMoney);

                // GameUtils.Compare decides whether the current money covers the cost list. Its
                // result sets canLv, and the cached flag makes the color and enable calls run only
                // on a change.
                if (GameUtils.Compare(GameDataMgr.Instance.myMoney, levelNeedMoney))
                {
                    if (!isLvBtn)
                    {
                        GameUtils.SetButtonEnable(workerLevelUpBtn, true);
                        workerBtnText.color = Color.white;
                        isLvBtn = true;
                    }
                    canLv = true;
                }
                else
                {
                    if (isLvBtn)
                    {
                        GameUtils.SetButtonEnable(workerLevelUpBtn, false);
                        workerBtnText.color = GameDataMgr.Instance.redColor;
                        isLvBtn = false;
                    }
                    canLv = false;
                }
            }
        }

        /// <summary>
        /// Money changes can change what is affordable, so both buttons are re-evaluated.
        /// </summary>
        void OnUpdateMoney(string evt, object obj)
        {
            SetWorkerBtn();
            SetSkillBtn();
        }

        /// <summary>
        /// Performs one worker upgrade. At the last config row it shows the max tip and swaps in
        /// the max marker instead. Otherwise, if canLv is set, it raises and clamps the index,
        /// refreshes the section, deducts the cost, and saves; if not, it shows the not-enough tip.
        /// This method does not call SetWorkerBtn, so levelNeedMoney and canLv change only when
        /// SetWorkerBtn runs again from Init or UPDATE_MONEY.
        /// </summary>
        public void OnWorkerLevelUp()
        {
            if (GameDataMgr.Instance.workshopData.workerDatas[workerIndex].levelIndex >= GameDataMgr.Instance.workerLevelUpConfigs.Count - 1)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000011"));
                workerLevelUpBtn.gameObject.SetActive(false);
                workerMaxBtn.SetActive(true);
                workerBtnPointer.pointerDown = false;
                return;
            }

            if (canLv)
            {
                // The index goes up first and the cost is deducted after. levelNeedMoney still
                // holds the cost computed for the previous index.
                GameDataMgr.Instance.workshopData.workerDatas[workerIndex].levelIndex++;
                if (GameDataMgr.Instance.workshopData.workerDatas[workerIndex].levelIndex > GameDataMgr.Instance.workerLevelUpConfigs.Count - 1)
                {
                    GameDataMgr.Instance.workshopData.workerDatas[workerIndex].levelIndex = GameDataMgr.Instance.workerLevelUpConfigs.Count - 1;
                }
                if (isGuideLevel)
                {
                    isGuideLevel = false;
                }
                SetWorker();
                GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, levelNeedMoney);
                // Saves after the index rises and the money is deducted, so both changes are
                // stored together.
                GameDataMgr.Instance.SaveWorkshopData();
                SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav", false);
            }
            else
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav", false);
            }
        }

        /// <summary>
        /// Reads the cost text for the current level index, splits it into the int list form that
        /// GameUtils works with, and scales it by 1 minus the per-service discount. For example, a
        /// discount of 0.25 leaves 75% of the cost. In guide mode the whole cost becomes { 0 }.
        /// </summary>
        private List<int> LevelNeedMoney()
        {
            List<int> needMoney = GameUtils.StrToList(GameDataMgr.Instance.workerLevelUpConfigs[GameDataMgr.Instance.workshopData.workerDatas[workerIndex].levelIndex].NeedMoney);

            float diamond = 0;
            switch (SERVICE_TYPE)
            {
                case SERVICE_TYPE.REPAIR:
                    diamond = GameDataMgr.Instance.diamondRepairWorkerLevelup;
                    break;
                case SERVICE_TYPE.WASH:
                    diamond = GameDataMgr.Instance.diamondWashWorkerLevelup;
                    break;
                case SERVICE_TYPE.PAINT:
                    diamond = GameDataMgr.Instance.diamondPaintWorkerLevelup;
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    diamond = GameDataMgr.Instance.diamondPerformanceWorkerLevelup;
                    break;
                default:
                    break;
            }
            needMoney = GameUtils.Mult(needMoney, 1 - diamond);

            if (isGuideLevel)
            {
                needMoney = new List<int> { 0 };
            }
            return needMoney;
        }

        /// <summary>
        /// Same as LevelNeedMoney, but reads the skill config row and the per-service skill
        /// discount, and checks isGuideSkill.
        /// </summary>
        private List<int> SkillNeedMoney()
        {
            List<int> needMoney = GameUtils.StrToList(GameDataMgr.Instance.workersSkillLevelConfigs[GameDataMgr.Instance.workshopData.workerDatas[workerIndex].skillIndex].NeedMoney);
            float diamond = 0;
            switch (SERVICE_TYPE)
            {
                case SERVICE_TYPE.REPAIR:
                    diamond = GameDataMgr.Instance.diamondRepairSkill;
                    break;
                case SERVICE_TYPE.WASH:
                    diamond = GameDataMgr.Instance.diamondWashSkill;
                    break;
                case SERVICE_TYPE.PAINT:
                    diamond = GameDataMgr.Instance.diamondPaintSkill;
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    diamond = GameDataMgr.Instance.diamondPerformanceSkill;
                    break;
                default:
                    break;
            }
            needMoney = GameUtils.Mult(needMoney, 1 - diamond);
            if (isGuideSkill)
            {
                needMoney = new List<int> {0 };
            }
            return needMoney;
        }

        /// <summary>
        /// Refreshes the skill section from the current skill index and reports to AddAssistant, in
        /// the same way as SetWorker for the worker section. Unlike SetWorker, it sets the button
        /// and max marker on every call, not only when their state differs.
        /// </summary>
        void SetSkill()
        {
            int lv = GameDataMgr.Instance.workshopData.workerDatas[workerIndex].skillIndex;
            int total = GameDataMgr.Instance.workersSkillLevelConfigs[lv].Level;
            int stage = GameDataMgr.Instance.workersSkillLevelConfigs[lv].Stage;

            skillExplainText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.workersSkillLevelConfigs[lv].Des);
            // Shows the bonus ratio as a percentage. For example, 0.15 is shown as "+15.00%".
            skillGetText.text = $"+{(float.Parse(GameDataMgr.Instance.workersSkillLevelConfigs[lv].MoneyPromotionRatio, CultureInfo.InvariantCulture) * 100).ToString("0.00")}%";
            skillStageText.text = stage.ToString();
            skillProgressText.text = $"{total}/{stage * 10}";
            skillFillAmount = total / (stage * 10f);
            skillTimer = 0;
            if (lv < 149)
            {
                skillLevelUpBtn.gameObject.SetActive(true);
                skillMaxBtn.SetActive(false);
            }
            else
            {
                skillMaxBtn.SetActive(true);
                skillLevelUpBtn.gameObject.SetActive(false);
                skillBtnPointer.pointerDown = false;
            }

            if (lastSkillStage < stage)
            {
                lastSkillStage = stage;
                isUpdateScene = true;
            }

            if (SERVICE_TYPE == SERVICE_TYPE.REPAIR)
            {
                if (placeIndex == 0)//修理工
                {
                    if (stage == 1)
                    {
                        GameDataMgr.Instance.AddAssistant("4", total, false);
                    }
                    GameDataMgr.Instance.AddAssistant("11", stage, false);
                    GameDataMgr.Instance.AddAssistant("96", stage, false);
                }
                else if (placeIndex == 1)
                {
                    GameDataMgr.Instance.AddAssistant("20", stage, false);
                    GameDataMgr.Instance.AddAssistant("73", stage, false);
                    GameDataMgr.Instance.AddAssistant("98", stage, false);
                }
                else if (placeIndex == 2)
                {
                    GameDataMgr.Instance.AddAssistant("44", stage, false);
                    GameDataMgr.Instance.AddAssistant("75", stage, false);
                    GameDataMgr.Instance.AddAssistant("100", stage, false);
                }
                else if (placeIndex == 3)
                {
                    GameDataMgr.Instance.AddAssistant("55", stage, false);
                    GameDataMgr.Instance.AddAssistant("77", stage, false);
                    GameDataMgr.Instance.AddAssistant("102", stage, false);
                }
                else if (placeIndex == 4)
                {
                    GameDataMgr.Instance.AddAssistant("68", stage, false);
                    GameDataMgr.Instance.AddAssistant("79", stage, false);
                    GameDataMgr.Instance.AddAssistant("104", stage, false);
                }
                else if (placeIndex == 5)
                {
                    GameDataMgr.Instance.AddAssistant("126", stage, false);
                }
            }
            else if (SERVICE_TYPE == SERVICE_TYPE.WASH)
            {
                if (placeIndex == 0)
                {
                    if (stage == 1)
                    {
                        GameDataMgr.Instance.AddAssistant("7", total, false);
                    }
                    GameDataMgr.Instance.AddAssistant("15", stage, false);
                    GameDataMgr.Instance.AddAssistant("116", stage, false);
                }
                else if (placeIndex == 1)
                {
                    GameDataMgr.Instance.AddAssistant("46", stage, false);
                    GameDataMgr.Instance.AddAssistant("71", stage, false);
                    GameDataMgr.Instance.AddAssistant("118", stage, false);
                }
                else if (placeIndex == 2)
                {
                    GameDataMgr.Instance.AddAssistant("87", stage, false);
                    GameDataMgr.Instance.AddAssistant("120", stage, false);
                }
            }
            else if (SERVICE_TYPE == SERVICE_TYPE.PAINT)
            {
                if (placeIndex == 0)
                {
                    GameDataMgr.Instance.AddAssistant("39", stage, false);
                    GameDataMgr.Instance.AddAssistant("81", stage, false);
                    GameDataMgr.Instance.AddAssistant("106", stage, false);
                }
                else if (placeIndex == 1)
                {
                    GameDataMgr.Instance.AddAssistant("64", stage, false);
                    GameDataMgr.Instance.AddAssistant("83", stage, false);
                    GameDataMgr.Instance.AddAssistant("108", stage, false);
                }
                else if (placeIndex == 2)
                {
                    GameDataMgr.Instance.AddAssistant("94", stage, false);
                    GameDataMgr.Instance.AddAssistant("110", stage, false);
                }
            }
            else if (SERVICE_TYPE == SERVICE_TYPE.PERFORMANCE)
            {
                if (placeIndex == 0)
                {
                    GameDataMgr.Instance.AddAssistant("52", stage, false);
                    GameDataMgr.Instance.AddAssistant("85", stage, false);
                    GameDataMgr.Instance.AddAssistant("112", stage, false);
                }
                else if (placeIndex == 1)
                {
                    GameDataMgr.Instance.AddAssistant("90", stage, false);
                    GameDataMgr.Instance.AddAssistant("114", stage, false);
                }
            }
        }

        /// <summary>
        /// Mirrors SetWorkerBtn for the skill section, using skillIndex, SkillNeedMoney and
        /// isSkillBtn.
        /// </summary>
        private void SetSkillBtn()
        {
            if (GameDataMgr.Instance.workshopData.workerDatas[workerIndex].skillIndex < GameDataMgr.Instance.workersSkillLevelConfigs.Count - 1)
            {
                skillNeedMoney = SkillNeedMoney();
                skillBtnText.text = GameUtils.ListToStr(skillNeedMoney);

                if (GameUtils.Compare(GameDataMgr.Instance.myMoney, skillNeedMoney))
                {
                    if (!isSkillBtn)
                    {
                        GameUtils.SetButtonEnable(skillLevelUpBtn, true);
                        skillBtnText.color = Color.white;
                        isSkillBtn = true;
                    }
                    canSkill = true;
                }
                else
                {
                    if (isSkillBtn)
                    {
                        GameUtils.SetButtonEnable(skillLevelUpBtn, false);
                        skillBtnText.color = GameDataMgr.Instance.redColor;
                        isSkillBtn = false;
                    }
                    canSkill = false;
                }
            }
        }

        /// <summary>
        /// Mirrors OnWorkerLevelUp for skillIndex. The cost deducted is the skillNeedMoney computed
        /// before the index rose.
        /// </summary>
        public void OnSkillLevelUp()
        {
            if (GameDataMgr.Instance.workshopData.workerDatas[workerIndex].skillIndex >= GameDataMgr.Instance.workersSkillLevelConfigs.Count - 1)
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000011"));
                skillLevelUpBtn.gameObject.SetActive(false);
                skillMaxBtn.SetActive(true);
                skillBtnPointer.pointerDown = false;
                return;
            }

            if (canSkill)
            {
                GameDataMgr.Instance.workshopData.workerDatas[workerIndex].skillIndex++;
                if (GameDataMgr.Instance.workshopData.workerDatas[workerIndex].skillIndex > GameDataMgr.Instance.workersSkillLevelConfigs.Count - 1)
                {
                    GameDataMgr.Instance.workshopData.workerDatas[workerIndex].skillIndex = GameDataMgr.Instance.workersSkillLevelConfigs.Count - 1;
                }
                if (isGuideSkill)
                {
                    isGuideSkill = false;
                }
                SetSkill();
                GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, skillNeedMoney);
                GameDataMgr.Instance.SaveWorkshopData();
                SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav", false);
            }
            else
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav", false);
            }
        }

        /// <summary>
        /// Hold-to-repeat: while affordable and pressed, the countdown fires the first upgrade
        /// after 1 second, then every 0.1 seconds. For example, a 1.35-second hold fires at about
        /// 1.0, 1.1, 1.2 and 1.3 seconds. Releasing the button, or losing affordability, restores
        /// the 1-second delay.
        /// </summary>
        void UpdateWorker()
        {
            if (canLv && workerBtnPointer.pointerDown)
            {
                workerClickTime -= Time.deltaTime;
                if (workerClickTime <= 0)
                {
                    workerClickTime = 0.1f;
                    OnWorkerLevelUp();
                }
            }
            else if (workerClickTime != 1)
            {
                workerClickTime = 1;
            }

            if (workerProgressImg.fillAmount != workerFillAmount)
            {
                // The timer covers 0 to 1 in 0.2 seconds. Each frame lerps from the bar's current
                // fill, so movement slows as it nears the target. The timer resets to 0 after
                // reaching 1, and the ease repeats if the fill still differs.
                workerTimer += Time.deltaTime / 0.2f;
                workerProgressImg.fillAmount = Mathf.Lerp(workerProgressImg.fillAmount, workerFillAmount, workerTimer);
                if (workerTimer >= 1)
                {
                    workerTimer = 0;
                }
            }
        }

        /// <summary>
        /// Skill counterpart of UpdateWorker, with the same 1-second first delay, 0.1-second repeat
        /// and 0.2-second ease.
        /// </summary>
        void UpdateSkill()
        {
            if (canSkill && skillBtnPointer.pointerDown)
            {
                skillClickTime -= Time.deltaTime;
                if (skillClickTime <= 0)
                {
                    skillClickTime = 0.1f;
                    OnSkillLevelUp();
                }
            }
            else if (skillClickTime != 1)
            {
                skillClickTime = 1;
            }

            if (skillProgressImg.fillAmount != skillFillAmount)
            {
                skillTimer += Time.deltaTime / 0.2f;
                skillProgressImg.fillAmount = Mathf.Lerp(skillProgressImg.fillAmount, skillFillAmount, skillTimer);
                if (skillTimer >= 1)
                {
                    skillTimer = 0;
                }
            }
        }


        /// <summary>
        /// Public entry point for opening the detail panel. It passes the item to the
        /// SkillItemInfo_UICtrl added in Awake.
        /// </summary>
        public void OnSkillItem(SkillItem item)
        {
            itemInfo.Init(item);
        }
    }
}
