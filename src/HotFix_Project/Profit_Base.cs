/*
 * Shared base for profit-upgrade panels. Awake finds the widgets, makes the backdrop and the close
 * button close the panel, routes the level button to OnLevelUp, and listens for UPDATE_MONEY to
 * refresh the button. Subclasses set _TYPE and override SetProgress and OnLevelUp. SetLevelBtn
 * prices the next level for _TYPE, shows the cost and greys the button when it is unaffordable,
 * which also halts hold-to-repeat in Update. Update repeats OnLevelUp while the button is held and
 * eases the progress bar toward tarFillAmount. Start moves the camera according to _TYPE, which
 * the subclass Awake sets first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class Profit_Base : UICtrl
    {
        protected Text progressText;
        protected Image progressBar;
        protected Text btnText;
        public ILRIPointerTigger pointerTigger;
        protected Image icon;
        protected Image itemIcon;
        protected Button levelUpBtn;
        protected Text stageText;
        protected Text titleText;
        protected Text itemTitleText;
        protected Text explainText;
        protected Text totalAverageTitleText;
        protected Text totalAverageText;
        protected Text itemExplainText;
        /// <summary>
        /// Countdown for press-and-hold. A value of 1 means idle.
        /// </summary>
        protected float clickTime;
        protected GameObject maxGo;
        public Button closeBtn;
        protected bool isLevelUp;
        protected bool isMax;
        protected PROFIT_TYPE _TYPE;
        /// <summary>
        /// True while the current cost is affordable. It changes only when affordability flips, and
        /// the sprite and colour are swapped only then. It starts true, so a first affordable check
        /// leaves the prefab's look as it was.
        /// </summary>
        private bool canLvup;
        protected int lastStage;
        protected float fillTimer;
        /// <summary>
        /// Target fill that SetProgress sets and Update approaches.
        /// </summary>
        protected float  tarFillAmount;
        public override void Awake()
        {
            base.Awake();
            // The backdrop gets a Button at runtime so that a click outside the content closes the
            // panel.
            view["BG"].AddComponent<Button>();
            AddButtonListener("BG", Close);

            stageText = view["Content/Lvup/Item/Icon/Text"].GetComponent<Text>();
            itemTitleText = view["Content/Lvup/Item/TypeText"].GetComponent<Text>();
            icon = view["Content/Icon"].GetComponent<Image>();
            itemIcon = view["Content/Lvup/Item/Icon/Image"].GetComponent<Image>();
            progressText = view["Content/Lvup/Item/Progress/Text"].GetComponent<Text>();
            progressBar = view["Content/Lvup/Item/Progress/Bar"].GetComponent<Image>();
            explainText = view["Content/Icon/DescText"].GetComponent<Text>();
            btnText = view["Content/Lvup/Item/LvButton/NeedText"].GetComponent<Text>();
            titleText = view["Content/TitleText"].GetComponent<Text>();
            totalAverageTitleText = view["Content/Icon/CurrentProfit/TitleText"].GetComponent<Text>();
            totalAverageText= view["Content/Icon/CurrentProfit/Text"].GetComponent<Text>();
            itemExplainText = view["Content/Lvup/Item/DescText"].GetComponent<Text>();
            levelUpBtn = view["Content/Lvup/Item/LvButton"].GetComponent<Button>();
            maxGo = view["Content/Lvup/Item/Max"];
            closeBtn = view["Content/CloseButton"].GetComponent<Button>();

            pointerTigger = view["Content/Lvup/Item/LvButton"].GetComponent<ILRIPointerTigger>();
            clickTime = 1;
            canLvup = true;

            AddEvent();
            UIMgr.Instance.homeUI?.HideNomalUI();
        }

        // Use this for initialization
        void Start()
        {
            Vector3 pos = Vector3.zero;
            switch (_TYPE)
            {
                case PROFIT_TYPE.MARKET:
                    pos = WorkSpaceMgr.Instance.marketCtrl.moneyIcon.transform.position;
                    break;
                case PROFIT_TYPE.GASSTATION:
                    pos = WorkSpaceMgr.Instance.gasStationCtrl.moneyIcon.transform.position;
                    break;
                // PASSENGER and NONE share the guide workspace. Types not listed, such as
                // TEST_WORK, leave the camera target at Vector3.zero.
                case PROFIT_TYPE.PASSENGER: case PROFIT_TYPE.NONE:
                    pos = WorkSpaceMgr.Instance.GetWorkSpace("Passenger/PassengerGuide").transform.position;
                    break;
            }
            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(pos);
        }

        private void AddEvent()
        {
            EventMgr.Instance.AddListener("UPDATE_MONEY", OnUpdateMoney);
            closeBtn.onClick.AddListener(Close);
            levelUpBtn.onClick.AddListener(OnLevelUp);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            EventMgr.Instance.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
            levelUpBtn.onClick.RemoveAllListeners();
            closeBtn.onClick.RemoveAllListeners();
        }

        public override void Close()
        {
            base.Close();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        private void Update()
        {
            // Holding the button fires OnLevelUp after 1 second, then every 0.1 seconds. Example:
            // a 1.3 s hold fires at 1.0, 1.1, 1.2 and 1.3. Once canLvup turns false, repeats stop
            // even while the button is still held.
            if (pointerTigger.pointerDown && canLvup)
            {
                clickTime -= Time.deltaTime;
                if (clickTime <= 0)
                {
                    clickTime = 0.1f;
                    OnLevelUp();
                }
            }
            else
            {
                // Releasing the button, or losing affordability, resets the countdown so the next
                // hold waits the full second again.
                if (clickTime != 1)
                {
                    clickTime = 1;
                    isLevelUp = false;
                }
            }
            // fillTimer grows by deltaTime/0.2, so it reaches 1 in about 0.2 s. Each frame lerps
            // from the current fill, and at t >= 1 Lerp returns exactly the target, which ends the
            // loop. The timer then resets for the next change.
            if(progressBar.fillAmount != tarFillAmount)
            {
                fillTimer += Time.deltaTime/0.2f;
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, tarFillAmount, fillTimer);
                if(fillTimer >= 1)
                {
                    fillTimer = 0; 
                }
            }
        }

        /// <summary>
        /// Base does nothing. Subclasses refresh their own progress display here.
        /// </summary>
        protected virtual void SetProgress()
        {
        }

        protected virtual void OnLevelUp() { }

        /// <summary>
        /// 设置下一步按钮为max按钮
        /// </summary>
        protected void SetMaxButton()
        {
            // isMax makes every later SetLevelBtn return at once. Clearing pointerDown stops
            // Update from repeating level-ups.
            isMax = true;
            levelUpBtn.enabled = false;
            pointerTigger.pointerDown = false;
            pointerTigger.enabled = false;
            levelUpBtn.gameObject.SetActive(false);
            maxGo.SetActive(true);
        }

        protected void SetLevelBtn()
        {
            if(isMax)
            {
                return;
            }
            List<int> needList = null;
            // Each type reads the cost at its current level index and applies its own diamond
            // discount. TEST_WORK has no discount, and any other type costs {0}.
            switch (_TYPE)
            {
                case PROFIT_TYPE.GASSTATION:
                    needList = GameUtils.StrToList(GameDataMgr.Instance.gasStationConfigs[GameDataMgr.Instance.playerData.gasStationData.levelIndex].NeedMoney);
                    needList = GameUtils.Mult(needList, 1 - GameDataMgr.Instance.diamondGasLevelup);
                    break;
                case PROFIT_TYPE.MARKET:
                    needList = GameUtils.StrToList(GameDataMgr.Instance.autoPartsMarketConfigs[GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex].NeedMoney);
                    needList = GameUtils.Mult(needList, 1 - GameDataMgr.Instance.diamondMarketLevelup);
                    break;
                case PROFIT_TYPE.PASSENGER:
                    needList = GameUtils.StrToList(GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].NeedMoney);
                    needList = GameUtils.Mult(needList, 1 - GameDataMgr.Instance.diamondPassengerLevelup);
                    break;
                case PROFIT_TYPE.TEST_WORK:
                    needList = GameUtils.StrToList(GameDataMgr.Instance.testWorkLevelUpConfiges[GameDataMgr.Instance.playerData.testWorkIndex].NeedMoney);
                    break;
                default:
                    needList = new List<int>() { 0};
                    break;
            }
            btnText.text = GameUtils.ListToStr(needList);
            // Compare returning true means the balance covers needList. This branch only restores
            // the green look when the state flips from unaffordable.
            if (GameUtils.Compare(GameDataMgr.Instance.myMoney, needList))
            {
                if(!canLvup)
                {
                    canLvup = true;
                    levelUpBtn.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGreen.png");
                    btnText.color = Color.white;
                }

            }
            else
            {
                if(canLvup)
                {
                    canLvup = false;
                    levelUpBtn.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
                    btnText.color = Color.red;

                }
            }

        }

        /// <summary>
        /// Fires on every money change, keeping the cost colour and canLvup in step with the
        /// balance.
        /// </summary>
        void OnUpdateMoney(string evt, object obj)
        {
            SetLevelBtn();
        }
    }
}
