/*
 * Singleton manager for the workshop scene. On wake it adds a MouseController, attaches a
 * controller component to each named child area, and subscribes to the lever trigger events. A tap
 * counts only when the press and release land on the same screen position and the same collider on
 * layer 8. TouchBegin stores that position and collider in pointPos and clickTs, and TouchEnd
 * compares against them. The hit object's name then decides whether to collect income, open a
 * panel, or start an unlock. Per-gate counters track the cars inside each lever trigger, so the
 * lever opens for the first car and closes after the last one leaves.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class WorkSpaceMgr : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to wake; any later instance destroys its whole GameObject.
        /// </summary>
        public static WorkSpaceMgr Instance;

        /// <summary>
        /// Added in Awake; its callbacks drive all touch handling, and GetMousePos supplies the
        /// screen position for both press and release.
        /// </summary>
        MouseController mContoller;

        /// <summary>
        /// 1 &lt;&lt; 8 selects only layer 8, so raycasts ignore colliders on every other layer.
        /// </summary>
        LayerMask layerMask;
        /// <summary>
        /// TouchBegin overwrites this only when its raycast hits, and only the final line of
        /// TouchEnd clears it; early returns in TouchEnd leave it as it was.
        /// </summary>
        Transform clickTs;//记录点击的物体
 
        /// <summary>
        /// TouchEnd requires an exactly equal release position, so any movement between press and
        /// release cancels the tap.
        /// </summary>
        Vector2 pointPos;
        //工作台控制脚本
        public CarStopCtrl carStopCtrl;//停放区域
        public CarRepairCtrl repairCtrl;//维修
        public CarWashCtrl washCtrl;//清洗
        public CarPaintCtrl paintCtrl;//喷漆
        public RestCtrl restCtrl;//休息室
        /// <summary>
        /// All controller fields are filled by InitWorkSpace from the matching child objects and
        /// stay null until then.
        /// </summary>
        public CarPerformanceCtrl performanceCtrl;
        public GasStationCtrl gasStationCtrl;
        public CheckoutCtrl checkoutCtrl;
        public MarketCtrl marketCtrl;
        public UsedCarMarketCtrl usedCarMarketCtrl;


        //panel2中的n个停车位
        public int inStopCount = 0;

        //n个收银台控制
        public int inCheckout1 = 0;
        /// <summary>
        /// Each inCheckoutN counts the cars now inside toll gate N's lever trigger, and inStopCount
        /// does the same for trigger 7; a count leaving zero opens that lever and a count returning
        /// to zero closes it.
        /// </summary>
        public int inCheckout2 = 0;
        public int inCheckout3 = 0;
        public int inCheckout4 = 0;
        public int inCheckout5 = 0;
        public int inCheckout6 = 0;

        /// <summary>
        /// Found once in Awake under the UsedCarMarket child; it is null if that path is absent.
        /// </summary>
        public Transform usedCarMarketPos;
        /// <summary>
        /// The order matters: the singleton check returns before any setup, so a duplicate never
        /// registers input callbacks or event listeners.
        /// </summary>
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameObject.Destroy(this.gameObject);
                return;
            }

            mContoller = this.gameObject.AddComponent<MouseController>();

            // Five callbacks are registered, but only TouchBegin and TouchEnd do any work.
            mContoller.Init(TouchBegin, TouchMove, TouchScall, TouchUpdate, TouchEnd);
            layerMask = 1 << 8;

            usedCarMarketPos = this.transform.Find("UsedCarMarket/Pos");

            AddEvent();

            InitWorkSpace();
        }

        /// <summary>
        /// Each Transform.Find must succeed, otherwise reading .gameObject on the null result
        /// throws, and the controllers added after that point stay unassigned.
        /// </summary>
        public void InitWorkSpace()
        {
            //创建车位管理脚本
            carStopCtrl = this.transform.Find("Stop").gameObject.AddComponent<CarStopCtrl>();
            repairCtrl = this.transform.Find("Repair").gameObject.AddComponent<CarRepairCtrl>();
            washCtrl = this.transform.Find("Wash").gameObject.AddComponent<CarWashCtrl>();
            paintCtrl = this.transform.Find("Paint").gameObject.AddComponent<CarPaintCtrl>();
            checkoutCtrl = this.transform.Find("Checkout").gameObject.AddComponent<CheckoutCtrl>();
            restCtrl = this.transform.Find("Rest").gameObject.AddComponent<RestCtrl>();
            performanceCtrl = this.transform.Find("Performance").gameObject.AddComponent<CarPerformanceCtrl>();
            gasStationCtrl = this.transform.Find("GasStation").gameObject.AddComponent<GasStationCtrl>();

            marketCtrl = this.transform.Find("Market").gameObject.AddComponent<MarketCtrl>();

            usedCarMarketCtrl = this.transform.Find("UsedCarMarket").gameObject.AddComponent<UsedCarMarketCtrl>();
        }

        private void AddEvent()
        {
            // Both events carry a boxed int gate index, which the handlers below unbox; OnDestroy
            // removes the same pair.
            EventMgr.Instance.AddListener("LIFTINGLERVERTIGGER_IN", OnCarInTrigger);
            EventMgr.Instance.AddListener("LIFTINGLERVERTIGGER_OUT", OnCarOutTrigger);
        }

        private void OnDestroy()
        {
            EventMgr.Instance.RemoveListener("LIFTINGLERVERTIGGER_IN", OnCarInTrigger);
            EventMgr.Instance.RemoveListener("LIFTINGLERVERTIGGER_OUT", OnCarOutTrigger);
        }
        private void TouchBegin()
        {
            Vector2 pos = mContoller.GetMousePos();

            // Presses that begin over UI are ignored, and pointPos keeps its previous value.
            if (UIMgr.Instance.IsPointerOverUIObject(pos))
            {
                return;
            }

            pointPos = pos;

            // Camera.main must exist; the ray is cast at most 500 units against layer 8 only.
            var ray = Camera.main.ScreenPointToRay(pos);
            RaycastHit hit;

            // A miss leaves clickTs untouched.
            if (Physics.Raycast(ray, out hit, 500, layerMask))
            { 
                clickTs = hit.transform;
            }
        }

        /// <summary>
        /// These callbacks are no-ops, so drags and pinches have no effect in the workspace.
        /// </summary>
        private void TouchMove(Vector2 dir) { }
        private void TouchScall(float dis) { }
        private void TouchUpdate() { }
        /// <summary>
        /// Runs on release and acts only when the release matches the press stored by TouchBegin;
        /// the name of the object hit picks the action.
        /// </summary>
        private void TouchEnd()
        {
            Vector2 pos = mContoller.GetMousePos();
            if (UIMgr.Instance.IsPointerOverUIObject(pos))
            {
                return;
            }

            // Example: a press at (100,200) released at (101,200) returns here and does nothing.
            if (pointPos != pos)
            {
                return;
            }

            var ray = Camera.main.ScreenPointToRay(pos);


            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 500, layerMask))
            {
                //以下的点击条件几乎相同。
                //抬起点和落下点相同。
                if (hit.transform == clickTs && !UIMgr.Instance.IsPointerOverUIObject(pos))
                {
                    // Dispatch is by exact GameObject name, so renaming a scene object in the
                    // prefab silently disables its tap action.
                    if (hit.transform.name == "Rest_Gold_3D")
                    {
                        restCtrl.GetMoney();
                    }
                    else if (hit.transform.name == "Debug")
                    {
                    }
                    else if (hit.transform.name == "Rest")
                    {
                        // ShowUIViewNew returns the view object, and the matching controller
                        // component is attached to it.
                        UIMgr.Instance.ShowUIViewNew("ResetProfitUI")
                            .AddComponent<RestProfitUI_UICtrl>();
                    }
                    else if (hit.transform.name == "Passenger")
                    {

                        UIMgr.Instance.ShowUIViewNew("ProfitUI")
                            .AddComponent<PassengerFlow_UICtrl>();
                    }
                    else if (hit.transform.name == "GasStation")
                    {
                        UIMgr.Instance.ShowUIViewNew("ProfitUI")
                            .AddComponent<GasStation_UICtrl>();
                        SoundMgr.Instance.PlaySound("Sounds/Button.wav");
                    }
                    else if (hit.transform.name == "Gas_Gold_3D")
                    {
                        //点击利润区
                        gasStationCtrl.GetMoney();
                    }
                    else if (hit.transform.name == "Gas_Add_Build")
                    {
                        // Unlocking requires reaching the popularity threshold stored for this
                        // area; below it a tip shows the required value, a locked sound plays, and
                        // the method returns before clickTs is reset.
                        var needPopularity = GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.GASSTATION];

                        if (GameDataMgr.Instance.popularity < needPopularity)
                        {
                            UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("需要声望") + ":" + needPopularity.ToString(), -1);
                            SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                            return;
                        }

                        UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI")
                            .AddComponent<UnlockSpace_UICtrl>()
                            .Init(WORK_SPACE.GASSTATION);
                    }
                    else if (hit.transform.name == "Market")
                    {
                        UIMgr.Instance.ShowUIViewNew("ProfitUI")
                           .AddComponent<Market_UICtrl>();
                        SoundMgr.Instance.PlaySound("Sounds/Button.wav");
                    }
                    else if (hit.transform.name == "Market_Gold_3D")
                    {
                        //点击利润区
                        marketCtrl.GetMoney();
                    }
                    else if (hit.transform.name == "Market_Add_Build")
                    {
                        var needPopularity2 = GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.MARKET];

                        if (GameDataMgr.Instance.popularity < needPopularity2)
                        {
                            UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("需要声望") + ":" + needPopularity2.ToString(), -1);
                            SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                            return;
                        }

                        UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI")
                            .AddComponent<UnlockSpace_UICtrl>()
                            .Init(WORK_SPACE.MARKET);
                    }
                    else if (hit.transform.name == "Racing_Add_Build")
                    {
                        // Unlike the gas station, market and used car market, the racing unlock
                        // opens without a popularity check here.
                        UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI")
                            .AddComponent<UnlockSpace_UICtrl>()
                            .Init(WORK_SPACE.RACING);
                    }
                    else if (hit.transform.name == "UsedCarMarket")
                    {
                        UIMgr.Instance.ShowUIViewNew("AutomarketMainUI")
                            .AddComponent<AutomarketMain_UICtrl>();
                        SoundMgr.Instance.PlaySound("Sounds/Button.wav");
                    }
                    else if (hit.transform.name == "UsedCarMarket_Add_Build")
                    {
                        var needPopularity3 = GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.USEDCAR_MARKET];

                        if (GameDataMgr.Instance.popularity < needPopularity3)
                        {
                            UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("需要声望") + ":" + needPopularity3.ToString(), -1);
                            SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                            return;
                        }

                        UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI")
                           .AddComponent<UnlockSpace_UICtrl>()
                            .Init(WORK_SPACE.USEDCARMARKET);
                    }
                    else if (hit.transform.name == "RepairLog"
                        || hit.transform.name == "WashLog"
                        || hit.transform.name == "PaintLog"
                        || hit.transform.name == "PerformanceLog"
                        )
                    {
                        UIMgr.Instance.ShowUIViewNew("OperationStatusUI")
                            .AddComponent<OperationStatus_UICtrl>();
                    }
                    else if (hit.transform.name == "Stop")
                    {
                        UIMgr.Instance.ShowUIViewNew("TestingworkUI")
                           .AddComponent<Testingwork_UICtrl>();
                        SoundMgr.Instance.PlaySound("Sounds/Button.wav");
                    }
                    else
                    {
                        // Other names are split on '_': "repair_2" gives ["repair", "2"] and slot
                        // index 1; a name without '_' does nothing.
                        var name = hit.transform.name.Split('_');
                        if (name.Length > 1)
                        {
                            // For "bookCar_3" the handbook entry at index 2 opens only if its
                            // autoguide data is shown; the switch below then falls to default.
                            if (name[0] == "bookCar" && GameDataMgr.Instance.playerData.autoguideDatas[int.Parse(name[1]) - 1].isShow)
                            {
                                UIMgr.Instance.ShowUIViewNew("HandbookInfoUI")
                                    .AddComponent<HandbookInfo_UICtrl>()
                                    .Init(Handbook_UICtrl.HANDBOOK_TYPE.CAR, int.Parse(name[1]) - 1);

                                UIMgr.Instance.homeUI?.HideNomalUI();
                            }

                            // The last segment must parse as an int, or int.Parse throws a
                            // FormatException for any unmatched name that contains '_'.
                            var index = int.Parse(name[name.Length - 1]) - 1;

                            switch (name[0])
                            {
                                // Parking slots only offer unlocking; an unlocked stop slot does
                                // nothing on tap.
                                case "stop":
                                    //只能查看解锁状态
                                    if (!carStopCtrl.spaceDatas[index].isUnlock)
                                    {
                                        carStopCtrl.UnlockParking(WORK_SPACE.STOP);
                                    }
                                    break;
                                case "repair":
                                    if (!repairCtrl.spaceDatas[index].isUnlock)
                                    {
                                        repairCtrl.UnlockParking(WORK_SPACE.REPAIR);
                                    }
                                    else
                                    {
                                        UIMgr.Instance.ShowUIViewNew("WorkshopUI")
                                                .AddComponent<WorkShop_UICtrl>()
                                                .Init(SERVICE_TYPE.REPAIR, index);
                                    }
                                    break;
                                case "wash":
                                    if (!washCtrl.spaceDatas[index].isUnlock)
                                    {
                                        washCtrl.UnlockParking(WORK_SPACE.WASH);
                                    }
                                    else
                                    {
                                        UIMgr.Instance.ShowUIViewNew("WorkshopUI")
                                                  .AddComponent<WorkShop_UICtrl>()
                                                  .Init(SERVICE_TYPE.WASH, index);
                                    }
                                    break;
                                case "paint":
                                    // An unlockCarPaintIndex of zero means the paint area shows
                                    // the status panel instead of any slot action.
                                    if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 0)
                                    {
                                        UIMgr.Instance.ShowUIViewNew("OperationStatusUI")
                                            .AddComponent<OperationStatus_UICtrl>();
                                    }
                                    else
                                    {
                                        if (!paintCtrl.spaceDatas[index].isUnlock)
                                        {
                                            paintCtrl.UnlockParking(WORK_SPACE.PAINT);
                                        }
                                        else
                                        {
                                            UIMgr.Instance.ShowUIViewNew("WorkshopUI")
                                                 .AddComponent<WorkShop_UICtrl>()
                                                 .Init(SERVICE_TYPE.PAINT, index);
                                        }
                                    }
                                    break;
                                case "performance":
                                    // Performance slots follow the same rule as paint, gated by
                                    // unlockCarPerformanceIndex.
                                    if (GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex == 0)
                                    {
                                        UIMgr.Instance.ShowUIViewNew("OperationStatusUI")
                                            .AddComponent<OperationStatus_UICtrl>();
                                    }
                                    else
                                    {
                                        if (!performanceCtrl.spaceDatas[index].isUnlock)
                                        {
                                            performanceCtrl.UnlockParking(WORK_SPACE.PERFORMANCE);
                                        }
                                        else
                                        {
                                            UIMgr.Instance.ShowUIViewNew("WorkshopUI")
                                                 .AddComponent<WorkShop_UICtrl>()
                                                 .Init(SERVICE_TYPE.PERFORMANCE, index);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }

                    }
                }
            }

            // Reached only when the early returns are not taken, so every completed tap starts the
            // next press with no remembered collider.
            clickTs = null;
        }

        /// <summary>
        /// Indices 1–6 are toll gate levers and 7 is the parking lever. Example: two cars entering
        /// gate 3 move the count 0→1, which plays Open, then 1→2, which plays nothing.
        /// </summary>
        private void OnCarInTrigger(string evt, object obj)
        {
            // The payload must be a boxed int, or the unboxing cast throws.
            int checkoutIndex = (int)obj;

            switch (checkoutIndex)
            {
                case 1:
                    if (inCheckout1 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate01/Unlock/LiftingLever01")
                              .GetComponent<Animator>().Play("Open");
                    }
                    inCheckout1++;
                    break;
                case 2:
                    if (inCheckout2 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate02/Unlock/LiftingLever02")
                           .GetComponent<Animator>().Play("Open");
                    }
                    inCheckout2++;
                    break;
                case 3:
                    if (inCheckout3 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate03/Unlock/LiftingLever03")
                          .GetComponent<Animator>().Play("Open");
                    }
                    inCheckout3++;
                    break;
                case 4:
                    if (inCheckout4 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate04/Unlock/LiftingLever04")
                         .GetComponent<Animator>().Play("Open");
                    }
                    inCheckout4++;
                    break;
                case 5:
                    if (inCheckout5 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate05/Unlock/LiftingLever05")
                         .GetComponent<Animator>().Play("Open");
                    }

                    inCheckout5++;
                    break;
                case 6:
                    if (inCheckout6 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate06/Unlock/LiftingLever06")
                        .GetComponent<Animator>().Play("Open");
                    }

                    inCheckout6++;
                    break;
                case 7:
                    if (inStopCount == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Props/LiftingLever01").GetComponent<Animator>().
                            Play("Open");
                    }
                    inStopCount++;
                    break;
                // Unknown indices are ignored and change no counter.
                default:
                    break;
            }
        }

        /// <summary>
        /// Decrements first, then closes at zero. Example: gate 3 at 2 goes to 1 with no animation,
        /// then to 0, which plays Close.
        /// </summary>
        private void OnCarOutTrigger(string evt, object obj)
        {
            int checkoutIndex = (int)obj;

            switch (checkoutIndex)
            {
                case 1:
                    // An exit without a matching entry drives the count below zero, and later
                    // entries then see a nonzero count and skip the Open call.
                    inCheckout1--;

                    if (inCheckout1 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate01/Unlock/LiftingLever01")
                        .GetComponent<Animator>().Play("Close");
                    }
                    break;
                case 2:
                    inCheckout2--;
                    if (inCheckout2 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate02/Unlock/LiftingLever02")
                           .GetComponent<Animator>().Play("Close");
                    }
                    break;
                case 3:
                    inCheckout3--;
                    if (inCheckout3 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate03/Unlock/LiftingLever03")
                        .GetComponent<Animator>().Play("Close");
                    }
                    break;
                case 4:
                    inCheckout4--;
                    if (inCheckout4 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate04/Unlock/LiftingLever04")
                        .GetComponent<Animator>().Play("Close");
                    }
                    break;
                case 5:
                    inCheckout5--;
                    if (inCheckout5 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate05/Unlock/LiftingLever05")
                        .GetComponent<Animator>().Play("Close");
                    }
                    break;
                case 6:
                    inCheckout6--;
                    if (inCheckout6 == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate06/Unlock/LiftingLever06")
                        .GetComponent<Animator>().Play("Close");
                    }
                    break;
                case 7:
                    inStopCount--;
                    if (inStopCount == 0)
                    {
                        GameMgr.Instance.sceneMgr.GetScene("Props/LiftingLever01").GetComponent<Animator>().
                            Play("Close");
                    }
                    break;
            }
        }

        /// <summary>
        /// Looks up a direct child by name; an unknown spaceName makes .gameObject throw on the
        /// null result.
        /// </summary>
        public GameObject GetWorkSpace(string spaceName)
        {
            return this.transform.Find(spaceName).gameObject;
        }
    }
}
