/*
 * Drives the knockout screen. Awake resolves the start, placeholder and close controls, sets the
 * stage title from a language key, subscribes the buttons and calls Init. Init shows the entrants
 * from knockoutData, loads the player's car and runs CheckState. CheckState picks one of three
 * outcomes from knockoutData. A win with a winner opens the reward screen, whose callback advances
 * to the super city stage. A win without a winner enables the start button for the next race, and
 * a loss falls back to group racing. Every finishing path ends on the main racing screen in
 * non-choosing mode.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HotFix_Project
{
    public class KnockoutRacing_UICtrl : RacingUI_Base
    {
        private UnityEngine.UI.Button startBtn;
        private GameObject unuseBtnGo;

        public override void Awake()
        {
            base.Awake();
            unuseBtnGo = view["Content/Start/UnButton"];
            startBtn = view["Content/Start/Button"].GetComponent<UnityEngine.UI.Button>();
            closeBtn = view["Content/CloseButton"].GetComponent<UnityEngine.UI.Button>();
            view["Content/RacingType/Text"].GetComponent<UnityEngine.UI.Text>().text =
                LanMgr.Instance.GetStr("2010203003");
            // The buttons must exist before AddEvent, and Init runs after it so CheckState can
            // already show a result overlay.
            AddEvent();

            Init();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        protected override void AddEvent()
        {
            base.AddEvent();
            closeBtn.onClick.AddListener(M_Close);
            startBtn.onClick.AddListener(OnStartGame);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            closeBtn.onClick.RemoveAllListeners();
            startBtn.onClick.RemoveAllListeners();
        }

        protected override void M_Close()
        {
            base.M_Close();
            Close();

            UIMgr.Instance.ShowUIViewNew("RacingMainUI", null).AddComponent<RacingMain_UICtrl>().Init(false);
        }

        private void Init()
        {
            // Set to KNOCKOUT on every open; the loss branch of CheckState immediately overwrites
            // it with GROUP_RACING.
            GameDataMgr.Instance.playerData.currentRacing = RacingType.KNOCKOUT;
            ShowTeamers(GameDataMgr.Instance.knockoutData);
            carInfoComponent.Init(GameDataMgr.Instance.knockoutData.player.carIndex);
            CheckState();
        }

        private void CheckState()
        {
            // isWin with a non-null winer finishes the stage. isWin with winer still null leaves
            // the stage open and only enables the start button.
            if (GameDataMgr.Instance.knockoutData.isWin)
            {
                if (GameDataMgr.Instance.knockoutData.winer != null)
                {
                    // Money scales with popularity, so popularity 50 gives 300. The three part
                    // rewards and honor are fixed at 100, 100, 100 and 150. The 6L literal keeps
                    // the multiplication in long arithmetic.
                    List<RacingAwardData> awards = new List<RacingAwardData>()
                    {
                        new RacingAwardData(AWARD_TYPE.MONEY, GameDataMgr.Instance.popularity * 6L),
                        new RacingAwardData(AWARD_TYPE.PART_1, 100L),
                        new RacingAwardData(AWARD_TYPE.PART_2, 100L),
                        new RacingAwardData(AWARD_TYPE.PART_3, 100L),
                        new RacingAwardData(AWARD_TYPE.HONOR, 150L)
                    };
                    UIMgr.Instance.ShowUIViewNew("CongratulationsUI", null).AddComponent<Congratulations_UICtrl>()
                    .Init(awards, RacingType.KNOCKOUT, () =>
                    {
                        Close();
                        GameDataMgr.Instance.knockoutData = new KnockoutData();
                        GameDataMgr.Instance.playerData.currentRacing = RacingType.SUPER_CITY_RACING;
                        GameDataMgr.Instance.superCityRacingData.InitTeamers();
                        UIMgr.Instance.ShowUIViewNew("RacingMainUI", null).AddComponent<RacingMain_UICtrl>().Init(false);
                        GameDataMgr.Instance.AddAssistant("128", 1L, true);
                        GameDataMgr.Instance.AddAssistant("132", 1L, true);
                        GameDataMgr.Instance.AddMission("11", 1L, true);
                        if (GameDataMgr.Instance.playerData.isAchievementID8)
                        {
                            GameDataMgr.Instance.AddAchievement("8", 1L, true);

                        }
                        
                        GameDataMgr.Instance.playerData.isAchievementID8 = false;
                    });

                    // Both overlay paths leave the start button hidden and the placeholder showing
                    // behind the result screen.
                    if (!unuseBtnGo.gameObject.activeSelf)
                    {
                        unuseBtnGo.SetActive(true);
                    }
                    if (startBtn.gameObject.activeSelf)
                    {
                        startBtn.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (unuseBtnGo.gameObject.activeSelf)
                    {
                        unuseBtnGo.SetActive(false);
                    }

                    if (!startBtn.gameObject.activeSelf)
                    {
                        startBtn.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // A loss sets GROUP_RACING and stamps LastCityTime at once. Only the knockoutData
                // reset and the return to the main screen wait for the tip's callback.
                string tip = LanMgr.Instance.GetStr("2010203008");
                GameDataMgr.Instance.playerData.currentRacing = RacingType.GROUP_RACING;
                GameDataMgr.Instance.playerData.LastCityTime = System.DateTime.Now;
                UIMgr.Instance.ShowUIViewNew("TipsUI", null).AddComponent<Tips_UICtrl>().Init(tip, () =>
                {
                    Close();
                    GameDataMgr.Instance.knockoutData = new KnockoutData();
                    UIMgr.Instance.ShowUIViewNew("RacingMainUI", null).AddComponent<RacingMain_UICtrl>().Init(false);
                }, LanMgr.Instance.GetStr("抱歉"));
                if (!unuseBtnGo.gameObject.activeSelf)
                {
                    unuseBtnGo.SetActive(true);
                }
                if (startBtn.gameObject.activeSelf)
                {
                    startBtn.gameObject.SetActive(false);
                }
            }
        }

        private void OnStartGame()
        {
            // As in the group screen, ReadyRace is passed to Close as a callback instead of being
            // called directly.
            Close(() =>
            {
                 RacingMgr.Instance.racingCtrl.ReadyRace();
            });
        }
    }
}
