/*
 * Runs the challenge-race setup panel, where the player picks a car to race against a fixed
 * opponent and pays an entry fee to start. Awake finds the widgets and wires the events, then Init
 * draws the player's car, the start button state, the fee and the opponent's stats. Picking a car
 * arrives as the CHOOSE_RACING_CAR event, which writes challengeRacingData.carIndex and re-checks
 * whether a race can start. Starting deducts the fee, saves, and hands control to the race
 * controller once the panel has closed. Closing instead reopens the race selection panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ChallengeRacingUI_UICtrl : RacingUI_Base
    {
        public GameObject unStartGo;
        public Button startGameBtn;
        public Button infoBtn;
        Transform acceSpeedTs;
        Transform topSpeedTs;
        Transform ctrlTs;
        Transform black;
        Image caricon;
        Text nameTxt;
        Text AInameTxt;
        Text acceText;
        Text topspeedText;
        Text ctrlText;
        Text entryMoney;
        Transform unUseBtnGo;
        /// <summary>
        /// Not created here; whatever sets it has its GameObject destroyed with this panel in
        /// OnDestroy.
        /// </summary>
        public UIModel_Ctrl uiModel;
        /// <summary>
        /// Every lookup must run before AddEvent, because AddEvent attaches listeners to
        /// startGameBtn and the inherited closeBtn.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            nameTxt = view["Content/Name/Text"].GetComponent<Text>();
            AInameTxt = view["Content/Name/AIName"].GetComponent<Text>();
            startGameBtn = view["Content/Start/Button"].GetComponent<Button>();
            infoBtn = view["Content/Name/Button"].GetComponent<Button>();
            unStartGo = view["Content/Start/UnButton"];
            // closeBtn is declared in RacingUI_Base; it is assigned here so that AddEvent and
            // RemoveEvent can reach it.
            closeBtn = view["Content/CloseButton"].GetComponent<Button>();
            acceSpeedTs = view["Content/ControlInfo/Acce"].transform;
            topSpeedTs = view["Content/ControlInfo/TopSpeed"].transform;
            ctrlTs = view["Content/ControlInfo/Controll"].transform;
            acceText = view["Content/ControlInfo/Acce/Text"].GetComponent<Text>();
            topspeedText = view["Content/ControlInfo/TopSpeed/Text"].GetComponent<Text>();
            ctrlText = view["Content/ControlInfo/Controll/Text"].GetComponent<Text>();
            black = view["Content/black"].transform;
            // The opponent's car icon is drawn on the same "black" node that RefreshAICar switches
            // on.
            caricon = view["Content/black"].GetComponent<Image>();
            entryMoney = view["Content/Start/Button/count"].GetComponent<Text>();
            unUseBtnGo = view["Content/CarInfo/Bottom/Status/UnUseBtnGo"].transform;
            // Listeners go on before Init, so a car choice dispatched while the panel loads is
            // still caught.
            AddEvent();
            Init();
            infoBtn.onClick.AddListener(ShowInfo);
        }
        protected override void M_Close()
        {
            base.M_Close();
            Close();
            // Leaving this panel rebuilds the race selection screen and attaches a fresh
            // controller to it.
            UIMgr.Instance.ShowUIViewNew("SelectRacingUI").AddComponent<SelectRacing_UICtrl>();
        }
        protected override void AddEvent()
        {
            base.AddEvent();
            startGameBtn.onClick.AddListener(OnStartGame);
            EventMgr.Instance.AddListener("CHOOSE_RACING_CAR", OnChooseCar);
            closeBtn.onClick.AddListener(M_Close);
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            startGameBtn.onClick.RemoveAllListeners();
            EventMgr.Instance.RemoveListener("CHOOSE_RACING_CAR", OnChooseCar);
            closeBtn.onClick.RemoveAllListeners();
        }
        private void Init()
        {
            // A carIndex of -1 means no car is chosen yet; UpdateStartGame treats that value as
            // "cannot start".
            carInfoComponent.Init(GameDataMgr.Instance.challengeRacingData.carIndex);
            UpdateStartGame();
            RefreshEntryMoney();
            RefreshAICar();
        }

        void UpdateStartGame()
        {
            if(GameDataMgr.Instance.challengeRacingData.carIndex == -1)
            {
                if(startGameBtn.gameObject.activeSelf)
                {
                    startGameBtn.gameObject.SetActive(false);
                }
                if(!unStartGo.activeSelf)
                {
                    unStartGo.SetActive(true);
                }
            }
            else
            {
                if(!startGameBtn.gameObject.activeSelf)
                {
                    startGameBtn.gameObject.SetActive(true);
                }
                if(unStartGo.activeSelf)
                {
                    unStartGo.SetActive(false);
                }
            }
        }

        void RefreshEntryMoney()
        {
            long entry = GameDataMgr.Instance.challengeRacingData.ChallengeEntryMoney();
            entryMoney.text = GameUtils.NumToStr(entry);
        }

        /// <summary>
        /// The fee is read again here instead of reusing the displayed text, so the charge matches
        /// the current challenge data.
        /// </summary>
        void OnStartGame()
        {
            long entry = GameDataMgr.Instance.challengeRacingData.ChallengeEntryMoney();
            // The race starts only if GameUtils.Compare accepts the balance against the fee; money
            // is held as GameUtils digit lists, so the fee is converted with NumToList first.
            if (GameUtils.Compare(GameDataMgr.Instance.myMoney, GameUtils.NumToList(entry)))
            {
                // The flag, the deducted balance and the save all happen before the panel closes,
                // so the fee is saved before the race begins.
                GameDataMgr.Instance.playerData.isChallengeRacing = true;
                GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, GameUtils.NumToList(entry));
                GameDataMgr.Instance.SavePlayerData();
                Close(()=> 
                {
                    // ReadyRace runs from Close's callback, after this panel is gone.
                    RacingMgr.Instance.racingCtrl.ReadyRace();
                });
            }
            else
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
            }
        }

        void ShowInfo()
        {
            var view = UIMgr.Instance.ShowUIViewNew("CarInfoUI");
            // Shows the opponent's car via challengeCarIndex, not the player's carIndex.
            view.AddComponent<CarInfo_UICtrl>().Init(GameDataMgr.Instance.challengeRacingData.challengeCarIndex);
        }

        void OnChooseCar(string evt, object obj)
        {
            // The event payload must be a boxed int; any other type throws InvalidCastException at
            // this unboxing cast.
            int index = (int)obj;
            carInfoComponent.Init(index);
            GameDataMgr.Instance.challengeRacingData.carIndex = index;
            UpdateStartGame();
        }

        void RefreshAICar()
        {
            TeamerCarData teamerCarData = GameDataMgr.Instance.challengeRacingData.challengeCarData;
            RacingCarData racingCarData = GameDataMgr.Instance.challengeRacingData.ChallengeRacingCar();
            // The icon node is switched on even when there is no opponent, so its prefab sprite
            // shows under the "???" texts.
            black.gameObject.SetActive(true);
            if (teamerCarData != null)
            {
                AInameTxt.text = GameDataMgr.Instance.challengeRacingData.challengeCarTeamer.name;
                nameTxt.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.carHandbookConfigs[GameDataMgr.Instance.challengeRacingData.challengeCarIndex].CarName);
                acceText.text = string.Format("{0}s", racingCarData.acceTime.ToString("0.00"));
                topspeedText.text = string.Format("{0}km/h", racingCarData.topSpeed.ToString("0.00"));
                ctrlText.text = racingCarData.qte.ToString("0.00");

                MaxCarData maxCarData = new MaxCarData();
                // Each stat becomes a 0–10 bar by truncation. For example, an acceTime of 5.0
                // gives (45/50)*10 = 9 yellow segments. A time over 50 goes negative and shows
                // none, and ratios at or above 1 fill all ten because the loop stops at 10.
                int i_acceSpeed = (int)((50.0f - racingCarData.acceTime) / 50.0f * 10);
                int i_topSpeed = (int)(racingCarData.topSpeed / maxCarData.topSpeed * 10);
                int i_ctrl = (int)(racingCarData.qte / maxCarData.maxQte * 10);
                // Each stat container is expected to have at least ten Image children, one per bar
                // segment.
                for (int i = 0; i < 10; i++)
                {
                    acceSpeedTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", (i < i_acceSpeed) ? "Yellow" : "Black"));
                    topSpeedTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", (i < i_topSpeed) ? "Yellow" : "Black"));
                    ctrlTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", (i < i_ctrl) ? "Yellow" : "Black"));
                }
                caricon.overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/CarIcon/" + GameDataMgr.Instance.carHandbookConfigs[GameDataMgr.Instance.challengeRacingData.challengeCarIndex].PicName + ".png");
            }
            else
            {
                // Without opponent data the bars and AI name keep whatever they showed before.
                nameTxt.text = "???";
                acceText.text = "???";
                topspeedText.text = "???";
                ctrlText.text = "???";
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Destroys the model object that uiModel refers to, so it does not outlive the panel.
            if (uiModel != null && uiModel.gameObject != null)
            {
                GameObject.Destroy(uiModel.gameObject);
            }
        }
    }
}
