/*
 * The super city racing screen, built on RacingUI_Base. Awake looks up the buttons, writes the
 * racing-type label and registers listeners. Init then records this mode as the current racing,
 * shows the teammates and the player's car, and calls CheckState. CheckState either leaves the
 * start button usable or opens the congratulations or tips popup. Both popups close this screen
 * and move on through NextCity. A CHOOSE_RACING_CAR event saves the chosen car and refreshes the
 * start button. Closing the screen returns to RacingMainUI.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HotFix_Project
{
    public class SuperCityRacing_UICtrl : RacingUI_Base
    {
        private UnityEngine.UI.Button startBtn;
        private GameObject unuseBtnGo;

        public override void Awake()
        {
            base.Awake();
            unuseBtnGo = view["Content/Start/UnButton"];
            startBtn = view["Content/Start/Button"].GetComponent<UnityEngine.UI.Button>();
            closeBtn = view["Content/CloseButton"].GetComponent<UnityEngine.UI.Button>();
            // The text key is 2010301002 plus cityIndex capped at 4, e.g. cityIndex 2 gives
            // 2010301004. Every city from index 4 on shares one label.
            view["Content/RacingType/Text"].GetComponent<UnityEngine.UI.Text>().text =
                LanMgr.Instance.GetStr((2010301002 + Mathf.Min(GameDataMgr.Instance.superCityRacingData.cityIndex, 4)).ToString());
            // Must run after closeBtn and startBtn are assigned above, because AddEvent attaches
            // listeners to them.
            AddEvent();

            Init();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        protected override void AddEvent()
        {
            base.AddEvent();
            closeBtn.onClick.AddListener(M_Close);
            startBtn.onClick.AddListener(OnStartGame);
            EventMgr.Instance.AddListener("CHOOSE_RACING_CAR", OnChooseCar);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            closeBtn.onClick.RemoveAllListeners();
            startBtn.onClick.RemoveAllListeners();
            EventMgr.Instance.RemoveListener("CHOOSE_RACING_CAR", OnChooseCar);
        }

        protected override void M_Close()
        {
            base.M_Close();
            Close();

            UIMgr.Instance.ShowUIViewNew("RacingMainUI", null).AddComponent<RacingMain_UICtrl>().Init(false);
        }

        private void Init()
        {
            GameDataMgr.Instance.playerData.currentRacing = RacingType.SUPER_CITY_RACING;
            ShowTeamers(GameDataMgr.Instance.superCityRacingData);
            carInfoComponent.Init(GameDataMgr.Instance.superCityRacingData.player.carIndex);
            CheckState();
        }

        /// <summary>
        /// Race state by case. Not won: ended, and the tips popup shows. Won with a winner
        /// recorded: ended, and the awards show. Won with no winner yet: still open, so start can
        /// be enabled.
        /// </summary>
        private void CheckState()
        {
            SuperCityRacingData data = GameDataMgr.Instance.superCityRacingData;
            bool isEnd = !data.isWin || data.winer != null;
            UpdateStartGame(isEnd);
            if (data.isWin && data.winer != null)
            {
                // The mission id is 58 plus cityIndex capped at 4, e.g. cityIndex 1 gives "59".
                GameDataMgr.Instance.AddMission((58 + Mathf.Min(data.cityIndex, 4)).ToString());
                // Money is popularity × 8, and trophies grow with the city, e.g. cityIndex 2 gives
                // 3 × 3 = 9.
                List<RacingAwardData> awards = new List<RacingAwardData>()
                {
                    new RacingAwardData(AWARD_TYPE.MONEY, GameDataMgr.Instance.popularity * 8L),
                    new RacingAwardData(AWARD_TYPE.PART_1, 150L),
                    new RacingAwardData(AWARD_TYPE.PART_2, 150L),
                    new RacingAwardData(AWARD_TYPE.PART_3, 150L),
                    new RacingAwardData(AWARD_TYPE.HONOR, 200L),
                    new RacingAwardData(AWARD_TYPE.TROPHY, 3L * (data.cityIndex + 1))
                };
                UIMgr.Instance.ShowUIViewNew("CongratulationsUI", null).AddComponent<Congratulations_UICtrl>()
                .Init(awards, RacingType.SUPER_CITY_RACING, () =>
                {
                    Close();
                    // The index is raised before NextCity, so its reset, teammate setup and save
                    // all run for the next city.
                    data.cityIndex++;
                    NextCity(data);
                });
            }
            else if (!data.isWin)
            {
                UIMgr.Instance.ShowUIViewNew("TipsUI", null).AddComponent<Tips_UICtrl>().Init(LanMgr.Instance.GetStr("2010203008"), () =>
                {
                    Close();
                    // After a loss the index is left unchanged, so the same city is set up again.
                    NextCity(data);
                }, LanMgr.Instance.GetStr("抱歉"));
            }
        }

        private void UpdateStartGame(bool isEnd)
        {
            // Starting needs a race that is still open and a chosen car. A carIndex of -1 counts
            // as no car.
            bool canStart = !isEnd && GameDataMgr.Instance.superCityRacingData.player.carIndex != -1;
            unuseBtnGo.SetActive(!canStart);
            startBtn.gameObject.SetActive(canStart);
        }

        private void OnChooseCar(string evt, object obj)
        {
            SuperCityRacingData data = GameDataMgr.Instance.superCityRacingData;
            // The event payload must be a boxed int car index, or this cast throws. Start is
            // re-enabled unconditionally here, but UpdateStartGame still requires a chosen car.
            data.OnSelectCar((int)obj);
            data.SetTeamerCar();
            GameDataMgr.Instance.SaveCityRacingData();
            carInfoComponent.Init(data.player.carIndex);
            UpdateStartGame(false);
        }

        /// <summary>
        /// This method does not close the screen itself; both popup callbacks call Close before it.
        /// </summary>
        private void NextCity(SuperCityRacingData data)
        {
            data.ResetData();
            data.InitTeamers();
            GameDataMgr.Instance.SaveCityRacingData();
            UIMgr.Instance.ShowUIViewNew("RacingMainUI", null).AddComponent<RacingMain_UICtrl>().Init(false);
        }

        private void OnStartGame()
        {
            Close(() =>
            {
                // The race is readied only from Close's callback, so it runs once this screen's
                // close has reached it.
                RacingMgr.Instance.racingCtrl.ReadyRace();
            });
        }
    }
}
