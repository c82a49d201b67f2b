/*
 * Drives the car-selection screen, which runs in one of two modes chosen by Init. Goto mode shows
 * a button leading to SelectRacingUI and may run a first-visit guide. Choose mode shows a choose
 * button that sends the selected car's index out on CHOOSE_RACING_CAR. Awake binds each car-info
 * widget in the view to a SetCarInfoComponent added to this object. Init then starts a coroutine
 * that fills the scroll list with one SelectCarItem per handbook entry and scrolls to the last
 * unlocked car. Selections arrive through SELECT_CAR, which refreshes the info panel, clears the
 * other items and updates the choose button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

namespace HotFix_Project
{
    public class RacingMain_UICtrl : UICtrl
    {
        private Button closeBtn;

        /// <summary>
        /// Added at runtime in Awake and given all its view references there. Its own event
        /// handlers are attached and removed through this class's AddEvent and RemoveEvent.
        /// </summary>
        private SetCarInfoComponent carInfoComponent;

        private Transform itemContent;

        private ScrollRect scrollRect;

        private SelectCarItem selectCar;

        /// <summary>
        /// One entry per handbook config, appended one per frame by IE_CreateItems, so it can be
        /// partly filled for several frames after Init.
        /// </summary>
        public List<SelectCarItem> carItems { get; private set; }

        public Button gotoBtn { get; private set; }
        public Button chooseBtn;

        /// <summary>
        /// Set by Init; true in choose mode, where closing does not switch scenes.
        /// </summary>
        private bool isChoose;

        public override void Awake()
        {
            base.Awake();
            closeBtn = view["Content/CloseButton"].GetComponent<Button>();
            carInfoComponent = gameObject.AddComponent<SetCarInfoComponent>();
            // infoH is the CarInfo rect's height as laid out at Awake time.
            carInfoComponent.infoH = view["Content/CarInfo"].GetComponent<RectTransform>().rect.height;
            carInfoComponent.rawImageTs = view["Content/CarInfo/RawImage"].GetComponent<RectTransform>();
            carInfoComponent.nameText = view["Content/CarInfo/Name/Text"].GetComponent<Text>();
            carInfoComponent.carIcon = view["Content/CarInfo/CarIcon"].GetComponent<Image>();

            carInfoComponent.powerNeedText = view["Content/CarInfo/LvUp/PowerSys/NeedPart/Text"].GetComponent<Text>();
            carInfoComponent.bodyNeedText = view["Content/CarInfo/LvUp/Body/NeedPart/Text"].GetComponent<Text>();
            carInfoComponent.ctrlNeedText = view["Content/CarInfo/LvUp/Controll/NeedPart/Text"].GetComponent<Text>();

            carInfoComponent.powerNeed = view["Content/CarInfo/LvUp/PowerSys/NeedPart"];
            carInfoComponent.bodyNeed = view["Content/CarInfo/LvUp/Body/NeedPart"];
            carInfoComponent.ctrlNeed = view["Content/CarInfo/LvUp/Controll/NeedPart"];


            carInfoComponent.powerBtnText = view["Content/CarInfo/LvUp/PowerSys/LvupButton/NeedMoney"].GetComponent<Text>();
            carInfoComponent.bodyBtnText = view["Content/CarInfo/LvUp/Body/LvupButton/NeedMoney"].GetComponent<Text>();
            carInfoComponent.ctrlBtnText = view["Content/CarInfo/LvUp/Controll/LvupButton/NeedMoney"].GetComponent<Text>();


            carInfoComponent.powerProgressText = view["Content/CarInfo/LvUp/PowerSys/Progress/Text"].GetComponent<Text>();
            carInfoComponent.bodyProgressText = view["Content/CarInfo/LvUp/Body/Progress/Text"].GetComponent<Text>();
            carInfoComponent.ctrlProgressText = view["Content/CarInfo/LvUp/Controll/Progress/Text"].GetComponent<Text>();


            carInfoComponent.powerBtn = view["Content/CarInfo/LvUp/PowerSys/LvupButton"].GetComponent<Button>();
            carInfoComponent.bodyBtn = view["Content/CarInfo/LvUp/Body/LvupButton"].GetComponent<Button>();
            carInfoComponent.ctrlBtn = view["Content/CarInfo/LvUp/Controll/LvupButton"].GetComponent<Button>();


            carInfoComponent.statusProgressText = view["Content/CarInfo/Status/Progress/Text"].GetComponent<Text>();
            carInfoComponent.repairBtnText = view["Content/CarInfo/Status/Button/NeedMoney"].GetComponent<Text>();

            carInfoComponent.repairBtn = view["Content/CarInfo/Status/Button"].GetComponent<Button>();

            carInfoComponent.statusBar = view["Content/CarInfo/Status/Progress/Bar"].GetComponent<Image>();
            carInfoComponent.powerBar = view["Content/CarInfo/LvUp/PowerSys/Progress/Bar"].GetComponent<Image>();
            carInfoComponent.bodyBar = view["Content/CarInfo/LvUp/Body/Progress/Bar"].GetComponent<Image>();
            carInfoComponent.ctrlBar = view["Content/CarInfo/LvUp/Controll/Progress/Bar"].GetComponent<Image>();

            carInfoComponent.acceSpeedTs = view["Content/CarInfo/ControlInfo/Acce"].transform;
            carInfoComponent.topSpeedTs = view["Content/CarInfo/ControlInfo/TopSpeed"].transform;
            carInfoComponent.ctrlTs = view["Content/CarInfo/ControlInfo/Controll"].transform;

            carInfoComponent.powerPointer = view["Content/CarInfo/LvUp/PowerSys/LvupButton"].GetComponent<ILRIPointerTigger>();
            carInfoComponent.bodyPointer = view["Content/CarInfo/LvUp/Body/LvupButton"].GetComponent<ILRIPointerTigger>();
            carInfoComponent.ctrlPointer = view["Content/CarInfo/LvUp/Controll/LvupButton"].GetComponent<ILRIPointerTigger>();

            carInfoComponent.repairUnUseBtnGo = view["Content/CarInfo/Status/UnUseBtnGo"];

            carInfoComponent.powerMaxGo = view["Content/CarInfo/LvUp/PowerSys/UnUseBtnGo"];
            carInfoComponent.bodyMaxGo = view["Content/CarInfo/LvUp/Body/UnUseBtnGo"];
            carInfoComponent.ctrlMaxGo = view["Content/CarInfo/LvUp/Controll/UnUseBtnGo"];

            carInfoComponent.statusGo = view["Content/CarInfo/Status"];
            carInfoComponent.racingCarUnlock = view["Content/CarInfo/UnlockButton/RacingCarUnlock"];
            carInfoComponent.nomalCarUnlock = view["Content/CarInfo/UnlockButton/NomalCarUnlock"];

            carInfoComponent.unlockBtn = view["Content/CarInfo/UnlockButton"].GetComponent<Button>();
            carInfoComponent.unlockMoneyText = view["Content/CarInfo/UnlockButton/RacingCarUnlock/Money/Text"].GetComponent<Text>();
            carInfoComponent.unlockTrophyText = view["Content/CarInfo/UnlockButton/RacingCarUnlock/Trophy/Text"].GetComponent<Text>();
            carInfoComponent.unlockHonorText = view["Content/CarInfo/UnlockButton/RacingCarUnlock/Honor/Text"].GetComponent<Text>();
            carInfoComponent.unlockBtnText = view["Content/CarInfo/UnlockButton/Text"].GetComponent<Text>();

            carInfoComponent.infoBtn = view["Content/CarInfo/Name/Button"].GetComponent<Button>();

            carInfoComponent.nomalUnlockMoneyText = view["Content/CarInfo/UnlockButton/NomalCarUnlock/Money/Text"].GetComponent<Text>();
            carInfoComponent.nomalUnlockStateText = view["Content/CarInfo/UnlockButton/NomalCarUnlock/StateText"].GetComponent<Text>();

            carInfoComponent.acceText = view["Content/CarInfo/ControlInfo/Acce/Text"].GetComponent<Text>();
            carInfoComponent.topspeedText = view["Content/CarInfo/ControlInfo/TopSpeed/Text"].GetComponent<Text>();
            carInfoComponent.ctrlText = view["Content/CarInfo/ControlInfo/Controll/Text"].GetComponent<Text>();
            carInfoComponent.powerInfoBtn = view["Content/CarInfo/LvUp/PowerSys/NameText/Button"].GetComponent<Button>();
            carInfoComponent.bodyInfoBtn = view["Content/CarInfo/LvUp/Body/NameText/Button"].GetComponent<Button>();
            carInfoComponent.ctrlInfoBtn = view["Content/CarInfo/LvUp/Controll/NameText/Button"].GetComponent<Button>();

            // Parent of the spawned SelectCarItem objects; its local x position is moved to scroll
            // the list.
            itemContent = view["Content/SelectScroll/Viewport/Content"].transform;
            carItems = new List<SelectCarItem>();

            scrollRect = view["Content/SelectScroll"].GetComponent<ScrollRect>();

            gotoBtn = view["Content/GotoRacing/GotoButton"].GetComponent<Button>();
            chooseBtn = view["Content/GotoRacing/ChooseButton"].GetComponent<Button>();
            // Awake only subscribes; the buttons' visibility and the item list wait for a caller
            // to run Init with the wanted mode.
            AddEvent();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        /// <summary>
        /// Private and not an override, called from Awake. RemoveEvent does override the base and
        /// also drops the SELECT_CAR listener and the car-info handlers.
        /// </summary>
        private void AddEvent()
        {
            closeBtn.onClick.AddListener(M_Close);
            EventMgr.Instance.AddListener("SELECT_CAR", OnSelectCar);
            gotoBtn.onClick.AddListener(Goto);
            chooseBtn.onClick.AddListener(OnChoose);
            carInfoComponent.AddEvent();
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            EventMgr.Instance.RemoveListener("SELECT_CAR", OnSelectCar);
            carInfoComponent.RemoveEvent();
            gotoBtn.onClick.RemoveAllListeners();
            chooseBtn.onClick.RemoveAllListeners();
            closeBtn.onClick.RemoveAllListeners();
        }

        public override void Close()
        {
            base.Close();

            // The button sound plays on every close, after the base close.
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        /// <summary>
        /// In choose mode the screen only closes; otherwise closing also calls SwitchMainScene.
        /// </summary>
        private void M_Close()
        {
            Close();
            
            if (isChoose)
            {
                return;
            }
            GameApp.Instance.SwitchMainScene();
        }

        /// <summary>
        /// Init uses chooseBtn and gotoBtn, so Awake must have run first; exactly one of the two
        /// buttons is left active. The racing screens in this document always pass false.
        /// </summary>
        public void Init(bool isChoose = false)
        {
            this.isChoose = isChoose;
            chooseBtn.gameObject.SetActive(isChoose);
            gotoBtn.gameObject.SetActive(!isChoose);

            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_CreateItems());

            if (!isChoose)
            {
                //判断是否第一次进入该页面
                if (!GameDataMgr.Instance.playerData.guideData.isFirstRacing)
                {
                    GuideMgr.Instance.DoGuide(GUIDE_TYPE.FIRST_RACING, false);
                    GuideMgr.Instance.guideGo.GetComponent<FirstRacingGuide>().Init(this);
                }
            }
        }

        private IEnumerator IE_CreateItems()
        {
            GameObject prefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/UIItem/SelectCarItem.prefab");
            // The last entry of racingCarUnlockIndex is the car to preselect and center; an empty
            // list makes this index throw.
            int selectIndex = GameDataMgr.Instance.playerData.racingCarUnlockIndex[GameDataMgr.Instance.playerData.racingCarUnlockIndex.Count - 1];


            // Items are spawned one per frame. Only the item whose index equals selectIndex starts
            // selected.
            for (int i = 0; i < GameDataMgr.Instance.carHandbookConfigs.Count; i++)
            {
                var item = Instantiate(prefab, itemContent).AddComponent<SelectCarItem>();
                item.Init(i, i == selectIndex);
                carItems.Add(item);
                yield return null;
            }

            // Centers the selected item. With an 800-wide scroll (half 400), 200-wide items and
            // selectIndex 3: 400 - 600 - 100 = -300. With selectIndex 0 the result is 300, which
            // is clamped to 0, so the list never scrolls past its start. The lower bound is minus
            // the content width.
            float parentWid = scrollRect.gameObject.GetComponent<RectTransform>().rect.width / 2f;
            float itemWid = prefab.GetComponent<RectTransform>().rect.width;
            float defPos = parentWid - itemWid * selectIndex - itemWid / 2;
            float maxPos = itemContent.gameObject.GetComponent<RectTransform>().sizeDelta.x;
            defPos = Mathf.Clamp(defPos, -maxPos, 0);
            Vector2 localpos = itemContent.localPosition;
            localpos.x = defPos;
            itemContent.localPosition = localpos;
        }

        /// <summary>
        /// 有新车选中时更新界面
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="obj"></param>
        private void OnSelectCar(string evt, object obj)
        {
            // obj must be a SelectCarItem, or the cast throws. The new item's IsSelect is left
            // untouched while every other item in carItems is cleared, so at most one stays
            // selected.
            selectCar = (SelectCarItem)obj;
            carInfoComponent.InitSelectCar(selectCar);
            foreach (var item in carItems)
            {
                if (item != selectCar)
                {
                    item.IsSelect = false;
                }
            }
            // Runs after InitSelectCar so the choose button reflects the new car's isCarUnlock.
            UpdateChooseBtn();
        }

        private void Goto()
        {          
            // Goto-mode path: this screen closes, then the SelectRacingUI view opens with a new
            // SelectRacing_UICtrl.
            Close();

            UIMgr.Instance.ShowUIViewNew("SelectRacingUI", null).AddComponent<SelectRacing_UICtrl>();
            
        }

        public void OnChoose()
        {
            // Does nothing until a car has been selected through SELECT_CAR.
            if (selectCar == null)
            {
                return;
            }
            // Close runs before the dispatch, and M_Close is not used, so no scene switch happens.
            // The listener (GroupMatch_UICtrl.OnChooseCar) then receives the index.
            Close();
            EventMgr.Instance.DispatchEvent("CHOOSE_RACING_CAR", selectCar.carIndex);
        }

        /// <summary>
        /// 更新选择按钮
        /// </summary>
        public void UpdateChooseBtn()
        {
            // Only acts in choose mode, when chooseBtn is active. A locked car gets the grey
            // sprite with both the Button and its ILRIPointerTigger disabled, so it cannot be
            // clicked. An unlocked car gets the yellow sprite and both re-enabled.
            if (chooseBtn.gameObject.activeSelf)
            {
                if (carInfoComponent.isCarUnlock)
                {
                    chooseBtn.GetComponent<Image>().overrideSprite =
                    RacingMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonBig_Yellow.png");
                    chooseBtn.enabled = true;
                    chooseBtn.gameObject.GetComponent<ILRIPointerTigger>().enabled = true;
                }
                else
                {
                    chooseBtn.GetComponent<Image>().overrideSprite =
                    RacingMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonBig_Grey.png");
                    chooseBtn.enabled = false;
                    chooseBtn.gameObject.GetComponent<ILRIPointerTigger>().enabled = false;
                }
            }
        }
    }
}
