/*
 * Drives one row of the mission screen. The row is filled from the daily list when its type is 0
 * and from the mission list for any other type, and it handles the claim of the row's reward. Init
 * reads progress and claimed state from GameDataMgr and reads the target and reward from config,
 * then picks which of the Get button, Doing marker and Complete marker is visible. Clicking Get
 * marks the entry claimed, plays the fly and row animations, and hands the row to the owning
 * Mission_UICtrl before and after a deferred step. Every row listens for UPDATE_DAILY_ID_5, so
 * claiming any daily reward refreshes the unclaimed daily row with id "5".
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class DailyMissionItem : UICtrl
    {
        private Button getBtn;
        private Image iconImg;
        private Text titleText;
        private Text explainText;
        private Text progressText;
        private Image progressBar;
        private Image rewardImg;
        private Text rewardNumText;
        private RectTransform rewardRect;


        /// <summary>
        /// Reward amounts copied from config in Init. OnGetReward flies money when it is above zero
        /// and flies diamonds only otherwise.
        /// </summary>
        private int money;
        private int diamond;

        public MissionItemData missionData;

        private Animator anim;
        private RectTransform rectTs;

        /// <summary>
        /// Set while the claim animation runs. Update shrinks the row height only while this is
        /// true.
        /// </summary>
        private bool isAnim;

        /// <summary>
        /// Row size captured in Awake. Update changes sizeDelta in place, so the deferred step in
        /// OnGetReward restores this value.
        /// </summary>
        private Vector2 startSize;

        private Mission_UICtrl missionUI;

        private GameObject unBtn;

        private GameObject completeGo;

        /// <summary>
        /// Claimed state read in Init. OnUpdateDailyID5 skips rows that are already claimed.
        /// </summary>
        private bool isGet;

        public override void Awake()
        {
            base.Awake();

            getBtn = view["GetButton"].GetComponent<Button>();
            iconImg = view["Icon"].GetComponent<Image>();
            titleText = view["NameText"].GetComponent<Text>();
            explainText = view["Progress/TargetText"].GetComponent<Text>();
            progressText = view["Progress/Text"].GetComponent<Text>();
            progressBar = view["Progress/ProgressBar"].GetComponent<Image>();
            rewardImg = view["Reward/Image"].GetComponent<Image>();
            rewardNumText = view["Reward/Text"].GetComponent<Text>();
            rewardRect = view["Reward"].GetComponent<RectTransform>();

            unBtn = view["Doing"];
            completeGo = view["Complete"];

            rectTs = gameObject.GetComponent<RectTransform>();
            startSize = rectTs.sizeDelta;

            anim = gameObject.GetComponent<Animator>();

            getBtn.onClick.AddListener(OnGetReward);


            // Every row registers, but OnUpdateDailyID5 filters down to the daily row with id "5".
            // OnDestroy removes the same listener.
            EventMgr.Instance.AddListener("UPDATE_DAILY_ID_5", OnUpdateDailyID5);
        }


        public override void OnDestroy()
        {
            base.OnDestroy();

            getBtn.onClick.RemoveAllListeners();

            EventMgr.Instance.RemoveListener("UPDATE_DAILY_ID_5", OnUpdateDailyID5);
        }


        private void OnGetReward()
        {
            // Only one currency is flown. Money wins when both amounts are positive, and nothing
            // flies when both are zero.
            if (money > 0)
            {
                UIMgr.Instance.AwardAnim(AWARD_TYPE.MONEY, money, rewardImg.transform.position, 15);
            }
            else
            {
                if (diamond > 0)
                {
                    UIMgr.Instance.AwardAnim(AWARD_TYPE.DIAMOND, diamond, rewardImg.transform.position, 15);
                }
            }

            // Type 0 writes to the daily store, calls AddDaily("5") and broadcasts
            // UPDATE_DAILY_ID_5 so that row re-reads its data. Other types write to the mission
            // store and raise its completed count.
            if (missionData.type == 0)
            {
                GameDataMgr.Instance.playerData.dailyData.dailyCurrent[missionData.id].isGet = true;
                GameDataMgr.Instance.AddDaily("5");
                EventMgr.Instance.DispatchEvent("UPDATE_DAILY_ID_5", null);
            }
            else
            {
                GameDataMgr.Instance.playerData.missionData.missionCurrent[missionData.id].isGet = true;
                GameDataMgr.Instance.playerData.missionData.completeCount++;
            }

            // The row switches to its claimed look at once, before the animation, so the
            // deactivated button cannot be clicked a second time.
            getBtn.gameObject.SetActive(false);
            if (unBtn.activeSelf)
            {
                unBtn.SetActive(false);
            }
            completeGo.SetActive(true);

            anim.Play("MissionItemGet");

            missionUI.OnItemGetReward(this);

            EventMgr.Instance.DispatchEvent("GET_MISSION_REWARD", this);
            // isAnim turns on the height shrink in Update. The callback scheduled with 0.31 moves
            // the row to the end of its parent, restores startSize and clears the flag, all before
            // calling EndItemGet.
            isAnim = true;
            GameUtils.DelayCall(() =>
            {
                transform.SetAsLastSibling();
                anim.Play("MissionItemStay");
                rectTs.sizeDelta = startSize;
                isAnim = false;
                missionUI.EndItemGet(this, () =>
                {
                    // For non-daily rows the scale is reset to one once EndItemGet invokes this
                    // callback.
                    if (missionData.type == 1)
                    {
                        rectTs.localScale = Vector3.one;
                    }
                });

            }, 0.31f);
        }

        public void Init(MissionItemData data, Mission_UICtrl mission_ui)
        {
            missionUI = mission_ui;
            missionData = data;

            // Reset first so amounts from an earlier Init on the same row do not carry over.
            money = 0;
            diamond = 0;

            int target = 0;
            long cur_num = 0;

            string rewardImgStr = "";

            if (data.type == 0)
            {
                cur_num = GameDataMgr.Instance.playerData.dailyData.dailyCurrent[data.id].currentNum;

                isGet = GameDataMgr.Instance.playerData.dailyData.dailyCurrent[data.id].isGet;

                DailyConfig config = GameConfigDataBase.GetConfigData<DailyConfig>(data.id, null);
                target = config.Target;

                // The icon is gold when the money reward is non-zero and diamond otherwise. The
                // count shown later is money plus diamond.
                rewardImgStr = config.RewardMoney != 0 ? "Sprite/New/Icon/GoldSmall.png" : "Sprite/New/Icon/Diamond.png";
                money = config.RewardMoney;
                diamond = config.RewardDemoend;

                titleText.text = LanMgr.Instance.GetStr(config.Name);
                explainText.text = LanMgr.Instance.GetStr(config.Des);

                iconImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/Daily.png");
            }
            else
            {
                MissionCurrentData currentData = GameDataMgr.Instance.playerData.missionData.missionCurrent[data.id];

                cur_num = currentData.currentNum;
                isGet = currentData.isGet;

                MissionConfig config = GameConfigDataBase.GetConfigData<MissionConfig>(data.id.ToString(), null);
                target = config.Target;

                rewardImgStr = config.GetMoeny != 0 ? "Sprite/New/Icon/GoldSmall.png" : "Sprite/New/Icon/Diamond.png";
                money = config.GetMoeny;
                diamond = config.GetDiamoend;

                titleText.text = LanMgr.Instance.GetStr(config.Name);
                explainText.text = LanMgr.Instance.GetStr(config.Des);

                iconImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/Mission.png");
            }

            progressText.text = string.Format("{0}/{1}", GameUtils.NumToStr(cur_num), GameUtils.NumToStr(target));
            // Float division gives the fill fraction, e.g. 3 of 5 gives 0.6. Image clamps values
            // above 1.
            progressBar.fillAmount = (float)cur_num / target;

            rewardNumText.text = string.Format("x{0}", GameUtils.NumToStr(money + diamond));
            rewardImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite(rewardImgStr);

            // Rebuilds the Reward layout now, so its size matches the new count text this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(rewardRect);

            // Claimed rows show only Complete. Unclaimed rows show Get once cur_num reaches target
            // (5 of 5) and Doing before that (4 of 5).
            if (isGet)
            {
                if (getBtn.gameObject.activeSelf)
                {
                    getBtn.gameObject.SetActive(false);
                }
                if (unBtn.activeSelf)
                {
                    unBtn.SetActive(false);
                }
                if (!completeGo.activeSelf)
                {
                    completeGo.SetActive(true);
                }
            }
            else
            {
                bool isActive = cur_num >= target;

                getBtn.gameObject.SetActive(isActive);
                unBtn.gameObject.SetActive(!isActive);
                if (completeGo.activeSelf)
                {
                    completeGo.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Re-runs Init with the stored data, so the row re-reads its progress and claimed state
        /// after another daily claim.
        /// </summary>
        private void OnUpdateDailyID5(string evt, object obj)
        {
            if (missionData.type == 0 && missionData.id == "5" && !isGet)
            {
                Init(missionData, missionUI);
            }
        }

        /// <summary>
        /// While isAnim is set, each call multiplies the height by the current y scale, so the
        /// shrink compounds. At scale 0.5, a row 200 high reads 100, then 50 on the next call. The
        /// height is not restored here.
        /// </summary>
        private void Update()
        {
            if (!isAnim)
            {
                return;
            }

            Vector2 size = rectTs.sizeDelta;
            size.y *= transform.localScale.y;
            rectTs.sizeDelta = size;
        }
    }
}
