/*
 * Shows the player's current assistant task and lets them close it, jump to where the task is
 * done, or claim its reward. Awake binds the widgets and calls Init, which reads the task config
 * at the current assistant index. Init fills in the name, description, reward and progress, and
 * stores the reward and task id in fields. OnGetReward later reads those fields. The home UI's
 * normal controls are hidden while the panel is open and shown again in Close. OnJump closes the
 * panel and passes a callback that branches on the task's jump type: it opens another panel, moves
 * the camera, switches scene or starts treasure hunting.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// Popup controller for the current assistant task; all content is filled once, from Awake.
    /// </summary>
    public class Assistan_UICtrl : UICtrl
    {
        Text taskNameText;
        Text taskDesText;
        Text rewardText;
        Button okBtn;
        Button getRewardBtn;

        Button btnJump;


        Image rewardIcon;

        /// <summary>
        /// Set by Init and read by OnGetReward, so the claimed amount and currency match what the
        /// panel displayed.
        /// </summary>
        int rewardNum;
        bool isMoneyReward;
        string rewardIconStr;

        Text progressText;
        Image progressBar;
        /// <summary>
        /// Config id of the shown task; used as the key into assistantData.missionCurrent both when
        /// reading progress and when marking the reward as taken.
        /// </summary>
        string id;
        public override void Awake()
        {
            base.Awake();

            // The background has a Button added here, so clicking outside the content closes the
            // panel the same way as the OK button.
            view["BG"].AddComponent<Button>();
            AddButtonListener("BG", OnOk);
            taskNameText = view["Content/NameText"].GetComponent<Text>();
            taskDesText = view["Content/TargetText"].GetComponent<Text>();
            rewardText = view["Content/Reward/RewardText"].GetComponent<Text>();
            rewardIcon = view["Content/Reward/Image"].GetComponent<Image>();
            okBtn = view["Content/OkButton"].GetComponent<Button>();
            getRewardBtn = view["Content/RewardButton"].GetComponent<Button>();
            btnJump = view["Content/OnJump"].GetComponent<Button>();
            progressText = view["Content/Progress/Text"].GetComponent<Text>();
            progressBar = view["Content/Progress/ProgressBar"].GetComponent<Image>();

            okBtn.onClick.AddListener(OnOk);
            btnJump.onClick.AddListener(OnJump);
            getRewardBtn.onClick.AddListener(OnGetReward);
            // Init runs only after every widget reference above has been fetched, because it
            // writes into all of them.
            Init();
            // The home UI may be null, hence the null-conditional; Close makes the matching
            // ShowNomalUI call.
            UIMgr.Instance.homeUI?.HideNomalUI();
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            // Clears the three content buttons; the BG listener added through AddButtonListener is
            // left to the base RemoveEvent.
            okBtn.onClick.RemoveAllListeners();
            getRewardBtn.onClick.RemoveAllListeners();
            btnJump.onClick.RemoveAllListeners();
        }
        public override void Close()
        {
            base.Close();
            // Restores what Awake hid, so every path that closes the panel (OK, background, jump,
            // reward) brings the home controls back.
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }
        void Init()
        {
            // The index is read once here; the lines below re-read currIndex from the same data,
            // so both refer to the same config entry.
            int index = GameDataMgr.Instance.playerData.assistantData.currIndex;

            string str = LanMgr.Instance.GetStr(GameDataMgr.Instance.taskAssistantConfigs[GameDataMgr.Instance.playerData.assistantData.currIndex].Name);
            taskNameText.text = str;

            str = LanMgr.Instance.GetStr(GameDataMgr.Instance.taskAssistantConfigs[GameDataMgr.Instance.playerData.assistantData.currIndex].Des);
            taskDesText.text = str;
            // Gold wins whenever GetMoeny is positive; for example GetMoeny 0 and GetDiamoend 5
            // gives a diamond icon and a reward of 5 diamonds.
            isMoneyReward = GameDataMgr.Instance.taskAssistantConfigs[GameDataMgr.Instance.playerData.assistantData.currIndex].GetMoeny > 0;
            rewardNum = isMoneyReward ? GameDataMgr.Instance.taskAssistantConfigs[index].GetMoeny : GameDataMgr.Instance.taskAssistantConfigs[index].GetDiamoend;
            rewardIconStr = isMoneyReward ? "Sprite/New/Icon/GoldSmall.png" : "Sprite/New/Icon/Diamond.png";
            rewardIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite(rewardIconStr);
            rewardText.text = GameUtils.NumToStr(rewardNum);

            id = GameDataMgr.Instance.taskAssistantConfigs[index].id;
            long currIndex = GameDataMgr.Instance.playerData.assistantData.missionCurrent[id].currentNum;
            long target = GameConfigDataBase.GetConfigData<TaskAssistantConfig>(id).Target;
            progressText.text = string.Format("{0}/{1}", currIndex,target);
            // The cast to float comes before the division so that, for example, 3 of 10 gives a
            // fill of 0.3 instead of integer 0.
            progressBar.fillAmount = (float)currIndex / target;
            // Only one action button remains: when IsTips() is true the jump button is hidden and
            // the reward button stays, otherwise the reward button is hidden.
            if (GameDataMgr.Instance.playerData.assistantData.IsTips())
            {
                btnJump.gameObject.SetActive(false);
            }
            else
            {
                getRewardBtn.gameObject.SetActive(false);
            }
        }
        void OnOk()
        {
            Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        void OnJump()
        {
            // The navigation is passed to Close as a callback rather than run here; the task
            // config is looked up again inside it by currIndex.
            Close(() =>
            {
                TaskAssistantConfig missionData = GameDataMgr.Instance
                    .taskAssistantConfigs[GameDataMgr.Instance.playerData.assistantData.currIndex];
                // JumpType is stored as an integer and cast to TypeJump; a value with no case
                // simply closes the panel and does nothing else.
                switch ((TypeJump)missionData.JumpType)
                {
                    case TypeJump.MaintainWs://维修
                        // For these specific task ids the repair jump opens the unlock-space panel
                        // instead of the repair workshop list.
                        if (missionData.id == "19" || missionData.id == "36" || missionData.id == "53" || missionData.id == "66"
                            || missionData.id == "124")
                        {
                            UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI").AddComponent<UnlockSpace_UICtrl>().Init(WORK_SPACE.REPAIR);
                        }
                        else
                        {
                            UIMgr.Instance.ShowUIViewNew("WorkshopUI").AddComponent<WorkShop_UICtrl>().Init(SERVICE_TYPE.REPAIR, missionData.WorkerNum);
                        }
                        break;
                    case TypeJump.AccessWs://停车场
                        if (missionData.id == "23" || missionData.id == "48" || missionData.id == "49" || missionData.id == "61"
                            || missionData.id == "91")
                        {
                            UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI").AddComponent<UnlockSpace_UICtrl>().Init(WORK_SPACE.STOP);
                        }
                        else
                        {
                            UIMgr.Instance.ShowUIViewNew("TestingworkUI").AddComponent<Testingwork_UICtrl>();
                            Vector3 carPos;
                            // WorkerNum is used as a parking-slot index when it is in range;
                            // otherwise the camera goes to unlockCarStopIndex. For example, with 4
                            // slots and WorkerNum 6 the fallback slot is used.
                            if (missionData.WorkerNum < WorkSpaceMgr.Instance.carStopCtrl.spaceGo.Count)
                            {
                                carPos = WorkSpaceMgr.Instance.carStopCtrl.spaceGo[missionData.WorkerNum].transform.position;
                            }
                            else
                            {
                                carPos = WorkSpaceMgr.Instance.carStopCtrl.spaceGo[GameDataMgr.Instance.workshopData.unlockCarStopIndex].transform.position;
                            }
                            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(carPos);
                        }
                        break;
                    case TypeJump.Flow://客流量
                        UIMgr.Instance.ShowUIViewNew("ProfitUI").AddComponent<PassengerFlow_UICtrl>();
                        break;
                    case TypeJump.WashWs://清洗
                        if (missionData.id == "45" || missionData.id == "69")
                        {
                            UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI").AddComponent<UnlockSpace_UICtrl>().Init(WORK_SPACE.WASH);
                        }
                        else
                        {
                            UIMgr.Instance.ShowUIViewNew("WorkshopUI").AddComponent<WorkShop_UICtrl>().Init(SERVICE_TYPE.WASH, missionData.WorkerNum);
                        }
                        break;
                    case TypeJump.RestWs://休息室
                        {
                            // The scene object is looked up every time, but the camera only moves
                            // while guideData.isStart is true.
                            Vector3 restPos = GameObject.Find("Rest").transform.position;
                            if (GameDataMgr.Instance.playerData.guideData.isStart)
                            {
                                GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(restPos);
                            }
                            break;
                        }
                    case TypeJump.Racing://赛车
                        OnRacing();
                        break;
                    case TypeJump.Shopping://商城
                        {
                            Vector3 marketPos = GameObject.Find("Market").transform.position;
                            if (GameDataMgr.Instance.playerData.guideData.isStart)
                            {
                                GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(marketPos);
                            }
                            break;
                        }
                    case TypeJump.Diamond://寻宝
                        OnDiamondHunt();
                        break;
                    case TypeJump.SecCard://二手车
                        {
                            Vector3 usedCarPos = GameObject.Find("UsedCar").transform.position;
                            if (GameDataMgr.Instance.playerData.guideData.isStart)
                            {
                                GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(usedCarPos);
                            }
                            break;
                        }
                    case TypeJump.SprayWs://喷漆
                        if (missionData.id == "37")
                        {
                            UIMgr.Instance.ShowUIViewNew("OperationStatusUI").AddComponent<OperationStatus_UICtrl>();
                        }
                        else if (missionData.id == "62" || missionData.id == "92")
                        {
                            UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI").AddComponent<UnlockSpace_UICtrl>().Init(WORK_SPACE.PAINT);
                        }
                        else
                        {
                            UIMgr.Instance.ShowUIViewNew("WorkshopUI").AddComponent<WorkShop_UICtrl>().Init(SERVICE_TYPE.PAINT, missionData.WorkerNum);
                        }
                        break;
                    case TypeJump.GasStation://加油站
                        if (GameDataMgr.Instance.playerData.guideData.isStart)
                        {
                            // The gas station has no looked-up object; the camera moves to this
                            // fixed world position instead.
                            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(new Vector3(0f, 35f, -25f));
                        }
                        break;
                    case TypeJump.PerformationWs://性能
                        if (missionData.id == "88")
                        {
                            UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI").AddComponent<UnlockSpace_UICtrl>().Init(WORK_SPACE.PERFORMANCE);
                        }
                        else if (missionData.id == "50")
                        {
                            UIMgr.Instance.ShowUIViewNew("OperationStatusUI").AddComponent<OperationStatus_UICtrl>();
                        }
                        else
                        {
                            UIMgr.Instance.ShowUIViewNew("WorkshopUI").AddComponent<WorkShop_UICtrl>().Init(SERVICE_TYPE.PERFORMANCE, missionData.WorkerNum);
                        }
                        break;

                    case TypeJump.CarBook://汽车图鉴
                        UIMgr.Instance.ShowUIViewNew("HandbookUI").AddComponent<Handbook_UICtrl>();
                        break;
                }
            });
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        void OnDiamondHunt()
        {
            // huntTime is the moment hunting becomes available again; a zero or negative remaining
            // span opens the hunt panel, otherwise a tips panel is shown.
            TimeSpan timeSpan = GameDataMgr.Instance.playerData.huntTime - DateTime.Now;
            if (timeSpan.TotalSeconds <= 0)
            {
                UIMgr.Instance.ShowUIViewNew("TreasureHuntUI").AddComponent<TreasureHunt_UICtrl>();
            }
            else
            {
                UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>().InitHunt(true);
                // Returning here skips the button sound at the end of the method, so only the
                // opened-hunt path plays it.
                return;
            }
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        public void OnRacing()
        {
            // Below the racing popularity threshold nothing happens, although the panel has
            // already closed by the time the callback runs.
            if (GameDataMgr.Instance.popularity < GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.RACING])
                return;
            // Listeners are removed before the scene switch so the buttons no longer call into
            // this panel during the switch.
            RemoveEvent();
            GameApp.Instance.SwitchScene();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        void OnGetReward()
        {
            // The award animation starts from the on-screen reward block.
            var reward_pos = view["Content/Reward"].transform.position;
            if (isMoneyReward)
            {
                // Both branches pass the same amount and position; only the award type differs,
                // following isMoneyReward from Init.
                UIMgr.Instance.AwardAnim(AWARD_TYPE.MONEY, rewardNum, reward_pos);
            }
            else
            {
                UIMgr.Instance.AwardAnim(AWARD_TYPE.DIAMOND, rewardNum, reward_pos);
            }
            // The entry is marked as collected before assistantData.OnGetReward runs, then the
            // panel closes.
            GameDataMgr.Instance.playerData.assistantData.missionCurrent[id].isGet = true;
            GameDataMgr.Instance.playerData.assistantData.OnGetReward();
            Close();
        }
    }
}
