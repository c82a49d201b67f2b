/*
 * Lets the player pick one of three race modes: championships, super city and challenge. Each mode
 * also has an info button that shows a localized tip. `Awake` wires the buttons, then starts the
 * "racingTimer" countdown and applies the lock masks. Championships and super city stay masked
 * until the challenge win count reaches 15. After that, `playerData.currentRacing` decides which
 * of the two is open. Championships also enforce a 300-second cooldown counted from
 * `LastCityTime`, and the countdown text shows the time left. The timer is removed in `M_Close`
 * and again in `OnDestroy`.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class SelectRacing_UICtrl : UICtrl
    {
        private Button closeBtn;
        public Button championshipsBtn { get; private set; }
        public Button superCityBtn;
        public Button challengeBtn;
        private Button championshisInfoBtn;
        private Button superCityInfoBtn;
        private Button ChallengeInfoBtn;
        private Text txtTime;

        private GameObject championshipsMask;
        private GameObject superCityRacingMask;
        /// <summary>
        /// Holds the win threshold set in `Init`, which `OnChampionships` also shows in its
        /// progress message. `Awake` calls `Init`, so the value is set before any click.
        /// </summary>
        private int challCount;

        public override void Awake()
        {
            base.Awake();
            closeBtn = view["Content/bg/CloseButton"].GetComponent<Button>();
            championshipsBtn = view["Content/Scroll View/Viewport/Content/Championships"].GetComponent<Button>();
            superCityBtn = view["Content/Scroll View/Viewport/Content/Worldcup"].GetComponent<Button>();
            challengeBtn = view["Content/Scroll View/Viewport/Content/Challenge"].GetComponent<Button>();
            championshisInfoBtn = view["Content/Scroll View/Viewport/Content/Championships/Button"].GetComponent<Button>();
            superCityInfoBtn = view["Content/Scroll View/Viewport/Content/Worldcup/Button"].GetComponent<Button>();
            ChallengeInfoBtn = view["Content/Scroll View/Viewport/Content/Challenge/Button"].GetComponent<Button>();
            txtTime = view["Content/Scroll View/Viewport/Content/Championships/time"].GetComponent<Text>();
            championshipsMask = view["Content/Scroll View/Viewport/Content/Championships/MaskButton"];
            superCityRacingMask = view["Content/Scroll View/Viewport/Content/Worldcup/MaskButton"];
            // `RefreshRemainTime`, called next, activates the text again. The timer tick hides it
            // once the cooldown is over.
            txtTime.gameObject.SetActive(false);

            closeBtn.onClick.AddListener(M_Close);
            championshipsBtn.onClick.AddListener(OnChampionships);
            superCityBtn.onClick.AddListener(OnSuperCity);
            challengeBtn.onClick.AddListener(OnChallenge);
            championshisInfoBtn.onClick.AddListener(OnChampionshisInfo);
            superCityInfoBtn.onClick.AddListener(OnWorldCupInfo);
            ChallengeInfoBtn.onClick.AddListener(OnChallengeInfo);

            RefreshRemainTime();
            Init();
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            closeBtn.onClick.RemoveAllListeners();
            championshipsBtn.onClick.RemoveAllListeners();
            superCityBtn.onClick.RemoveAllListeners();
            championshisInfoBtn.onClick.RemoveAllListeners();
            superCityInfoBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Removes the countdown timer by the same key that `RefreshRemainTime` registered it
        /// under, so the tick does not outlive the view.
        /// </summary>
        private void M_Close()
        {
            RacingMain_UICtrl racingMain = UIMgr.Instance.ShowUIViewNew("RacingMainUI").AddComponent<RacingMain_UICtrl>();
            racingMain.Init(false);
            TimerManager.Instance.RemoveTimer("racingTimer");
            Close();
        }

        /// <summary>
        /// Below 15 challenge wins, both masks show and the method returns early, so the unlock tip
        /// cannot appear yet. From 15 wins on, exactly one mask shows. If `currentRacing` is
        /// `SUPER_CITY_RACING`, championships are masked; otherwise super city is masked.
        /// </summary>
        private void Init()
        {
            challCount = 15;
            if (GameDataMgr.Instance.challengeRacingData.winCount < challCount)
            {
                championshipsMask.SetActive(true);
                superCityRacingMask.SetActive(true);
                return;
            }
            if (!GameDataMgr.Instance.playerData.isUnlockGroupRacing)
            {
                // The flag is set before the tip is shown, so later openings skip the tip.
                GameDataMgr.Instance.playerData.isUnlockGroupRacing = true;
                Tips_UICtrl tips = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
                tips.Init(LanMgr.Instance.GetStr("4000000017"));
            }
            bool isSuperCity = GameDataMgr.Instance.playerData.currentRacing == RacingType.SUPER_CITY_RACING;

            superCityRacingMask.SetActive(!isSuperCity);
            championshipsMask.SetActive(isSuperCity);
        }

        /// <summary>
        /// Registers a tick every 1.0 second with a repeat count of `int.MaxValue`. Each tick
        /// recomputes the time since `LastCityTime` against a 300-second window.
        /// </summary>
        private void RefreshRemainTime()
        {
            int endTime = 300;

            txtTime.gameObject.SetActive(true);
            Timer timer = new Timer(1.0f, () =>
            {
                TimeSpan lastTime = DateTime.Now - GameDataMgr.Instance.playerData.LastCityTime;

                // Unity's `==` also reports destroyed objects as null, so the tick does nothing
                // once the text is gone.
                if (txtTime == null)
                {
                    return;
                }
                if (lastTime.TotalSeconds < endTime)
                {
                    // Elapsed seconds are truncated before subtracting. After 70.8 seconds the
                    // remaining time is 230, shown as "03:50". The colon is escaped because
                    // `TimeSpan` custom formats need it.
                    lastTime = new TimeSpan(0, 0, endTime - (int)lastTime.TotalSeconds);
                    txtTime.text = lastTime.ToString(@"mm\:ss");
                }
                else
                {
                    txtTime.gameObject.SetActive(false);
                }
            }, int.MaxValue);
            TimerManager.Instance.AddTimer("racingTimer", timer, 1);
        }

        /// <summary>
        /// The checks run in order: group racing unlocked, super city mode not active, then the
        /// 300-second cooldown. Each failure shows a tip and keeps this view open. With 7 wins, the
        /// first tip reads the localized text followed by ":7 / 15". Once every check passes, the
        /// view closes and opens group match or knockout, depending on `currentRacing`.
        /// </summary>
        private void OnChampionships()
        {
            if (!GameDataMgr.Instance.playerData.isUnlockGroupRacing)
            {
                string message = string.Format(LanMgr.Instance.GetStr("4000000018") + ":{0} / {1}", GameDataMgr.Instance.challengeRacingData.winCount, challCount);
                Tips_UICtrl tips = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
                tips.Init(message);
                return;
            }
            if (GameDataMgr.Instance.playerData.currentRacing == RacingType.SUPER_CITY_RACING)
            {
                string message = LanMgr.Instance.GetStr("2010203009");
                Tips_UICtrl tips = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
                tips.Init(message);
                return;
            }
            // This 300-second window must stay equal to the one in `RefreshRemainTime`, or the
            // shown countdown and the actual gate will disagree.
            int endTime = 300;
            TimeSpan lastTime = DateTime.Now - GameDataMgr.Instance.playerData.LastCityTime;

            if (lastTime.TotalSeconds < endTime)
            {
                Tips_UICtrl tips = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
                tips.InitRecing(true);
            }
            else
            {
                Close();
                if (GameDataMgr.Instance.playerData.currentRacing == RacingType.GROUP_RACING)
                {
                    GroupMatch_UICtrl groupMatch = UIMgr.Instance.ShowUIViewNew("GroupMatchUI").AddComponent<GroupMatch_UICtrl>();
                }
                else
                {
                    KnockoutRacing_UICtrl knockoutRacing = UIMgr.Instance.ShowUIViewNew("RacingMatchUI").AddComponent<KnockoutRacing_UICtrl>();
                }
            }
        }

        /// <summary>
        /// Super city opens only while `currentRacing` is `SUPER_CITY_RACING`. If the saved
        /// `carIndex` is -1, the city map opens; otherwise the match view opens directly.
        /// </summary>
        private void OnSuperCity()
        {
            if (GameDataMgr.Instance.playerData.currentRacing != RacingType.SUPER_CITY_RACING)
            {
                string message = LanMgr.Instance.GetStr("4000000019");
                Tips_UICtrl tips = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
                tips.Init(message);
                return;
            }
            Close();
            if (GameDataMgr.Instance.superCityRacingData.player.carIndex == -1)
            {
                RacingMap_UICtrl racingMap = UIMgr.Instance.ShowUIViewNew("CityRacingMapUI").AddComponent<RacingMap_UICtrl>();
            }
            else
            {
                SuperCityRacing_UICtrl superCityRacing = UIMgr.Instance.ShowUIViewNew("RacingMatchUI").AddComponent<SuperCityRacing_UICtrl>();
            }
        }

        /// <summary>
        /// `CreatAI` runs only when `isEntry` is false. That flag is set first, so later entries
        /// skip AI creation. Challenge has no mask or cooldown check here.
        /// </summary>
        private void OnChallenge()
        {
            if (!GameDataMgr.Instance.challengeRacingData.isEntry)
            {
                GameDataMgr.Instance.challengeRacingData.isEntry = true;
                GameDataMgr.Instance.challengeRacingData.CreatAI();
            }
            Close();
            ChallengeRacingUI_UICtrl superCityRacing = UIMgr.Instance.ShowUIViewNew("ChallengeRacingUI").AddComponent<ChallengeRacingUI_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        /// <summary>
        /// Each of the three info handlers opens the tips view with a localized body and title,
        /// with the text left-aligned.
        /// </summary>
        private void OnChampionshisInfo()
        {
            Tips_UICtrl tips = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
            string message = LanMgr.Instance.GetStr("2010102006");
            tips.Init(message, titleStr: LanMgr.Instance.GetStr("2010102003"));
            tips.SetTextLeft();
        }

        private void OnWorldCupInfo()
        {
            Tips_UICtrl tips = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
            string message = LanMgr.Instance.GetStr("2010102007");
            tips.Init(message, titleStr: LanMgr.Instance.GetStr("2010102004"));
            tips.SetTextLeft();
        }

        private void OnChallengeInfo()
        {
            Tips_UICtrl tips = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
            string message = LanMgr.Instance.GetStr("2010102008");
            tips.Init(message, titleStr: LanMgr.Instance.GetStr("2010102005"));
            tips.SetTextLeft();
        }

        /// <summary>
        /// Only `M_Close` removes the timer explicitly. The mode buttons call `Close` without
        /// removing it, so this removal covers those exits once the component is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            TimerManager.Instance.RemoveTimer("racingTimer");
        }
    }
}
