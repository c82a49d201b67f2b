/*
 * Drives a garage panel for one car, identified by carIndex, where the player spends parts and
 * money to raise three attributes and repairs the car's condition. Upgrades change the per-car
 * level indices in GameDataMgr, charge the cost from that level's config row, save the data and
 * redraw the bars and costs. Update animates each fill bar toward its target and repeats upgrades
 * while an upgrade button is held. The canPowerBtn, canBodyBtn and canCtrlBtn flags are shared:
 * SetBtn sets them from the player's resources and Lvup reads them. AddEvent must be paired with
 * RemoveEvent, because the money listener is registered on the global EventMgr.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 车辆信息基础脚本
    /// </summary>
    public class CarInfoComponentBase : MonoBehaviour
    {
        #region
        //车辆基本信息的UI引用
        public Text nameText;
        /// <summary>
        /// Opens the car detail view for carIndex through ShowInfo.
        /// </summary>
        public Button infoBtn;
        public Image carIcon;
        /// <summary>
        /// Holds ten segment images each for acceleration, top speed and control; a segment is
        /// yellow when its child index is below the score from 0 to 10.
        /// </summary>
        public Transform acceSpeedTs;
        public Transform topSpeedTs;
        public Transform ctrlTs;

        //改装信息的UI引用
        #region
        //动力
        public Text powerNeedText;
        public Text bodyNeedText;
        public Text ctrlNeedText;
        public Button powerBtn;
        public Button bodyBtn;
        public Button ctrlBtn;
        public Text powerBtnText;
        public Text bodyBtnText;
        public Text ctrlBtnText;
        /// <summary>
        /// Shows the current level as "level/30", set by SetBtnProgress.
        /// </summary>
        public Text powerProgressText;
        public Text bodyProgressText;
        public Text ctrlProgressText;
        public Image powerBar;
        public Image bodyBar;
        public Image ctrlBar;
        /// <summary>
        /// Shown in place of the upgrade button and the cost group once that attribute reaches
        /// level 30.
        /// </summary>
        public GameObject powerMaxGo;
        public GameObject bodyMaxGo;
        public GameObject ctrlMaxGo;

        public GameObject powerNeed;
        public GameObject bodyNeed;
        public GameObject ctrlNeed;
        #endregion

        public Text acceText;
        public Text topspeedText;
        public Text ctrlText;

        /// <summary>
        /// Press-state triggers for the three upgrade buttons; while pointerDown is true, Update
        /// repeats the upgrade.
        /// </summary>
        public ILRIPointerTigger powerPointer;
        public ILRIPointerTigger bodyPointer;
        public ILRIPointerTigger ctrlPointer;

        //车辆状态
        public Image statusBar;
        public Text statusProgressText;
        //不可用状态的按钮的父物体引用
        public GameObject repairUnUseBtnGo;
        public Button repairBtn;
        public Text repairBtnText;
        public GameObject statusGo;

        //动力、车身、操控的信息按钮
        public Button powerInfoBtn;
        public Button bodyInfoBtn;
        public Button ctrlInfoBtn;
        #endregion

        /// <summary>
        /// Index of the shown car in playerData.carLevelUpDatas; -1 means no car, and OnUpdateMoney
        /// then does nothing.
        /// </summary>
        protected int carIndex;

        //当前车辆最高车值的最大值
        protected MaxCarData maxCarData;

        /// <summary>
        /// Whether each upgrade button currently counts as affordable; SetBtn writes them and Lvup
        /// refuses the upgrade when the flag is false.
        /// </summary>
        protected bool canPowerBtn;
        protected bool canBodyBtn;
        protected bool canCtrlBtn;

        //model
        public UIModel_Ctrl uiModel;

        /// <summary>
        /// Registers the click handlers and the global "UPDATE_MONEY" listener; RemoveEvent undoes
        /// each of them.
        /// </summary>
        public virtual void AddEvent()
        {
            powerBtn.onClick.AddListener(PowerLvup);
            bodyBtn.onClick.AddListener(BodyLvup);
            ctrlBtn.onClick.AddListener(CtrlLvup);

            EventMgr.Instance.AddListener("UPDATE_MONEY", OnUpdateMoney);

            infoBtn.onClick.AddListener(ShowInfo);
            repairBtn.onClick.AddListener(OnRepair);

            //动力、车身、操控的信息按钮
            powerInfoBtn.onClick.AddListener(OnPowerInfo);
            bodyInfoBtn.onClick.AddListener(OnBodyInfo);
            ctrlInfoBtn.onClick.AddListener(OnCtrlInfo);
        }

        protected virtual void Awake()
        {
            maxCarData = new MaxCarData();

            // Starting as true means the first SetBtn on a car that cannot be afforded switches
            // the button to the grey sprite; an affordable button keeps its prefab sprite.
            canPowerBtn = canBodyBtn = canCtrlBtn = true;
        }

        protected virtual void OnDestroy()
        {
            DestroyUIModel();
        }

        public void DestroyUIModel()
        {
            //销毁由model生成的代码创建出来的UI模型
            if (uiModel != null)
                uiModel.Hide();
        }

        /// <summary>
        /// Removes every listener on the buttons, not only those added here, and unregisters the
        /// money listener so EventMgr no longer calls a destroyed panel.
        /// </summary>
        public virtual void RemoveEvent()
        {
            powerBtn.onClick.RemoveAllListeners();
            bodyBtn.onClick.RemoveAllListeners();
            ctrlBtn.onClick.RemoveAllListeners();

            EventMgr.Instance.RemoveListener("UPDATE_MONEY", OnUpdateMoney);

            infoBtn.onClick.RemoveAllListeners();

            //动力、车身、操控的信息按钮
            powerInfoBtn.onClick.RemoveAllListeners();
            bodyInfoBtn.onClick.RemoveAllListeners();
            ctrlInfoBtn.onClick.RemoveAllListeners();

            repairBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// 设置信息面板进度，司机信息面板专用
        /// </summary>
        protected int SetInfoProgress(int type)
        {
            // Builds fresh car data from carIndex, so the displayed value and score follow the
            // level indices as they stand now.
            RacingCarData info = new RacingCarData(carIndex);
            switch (type)
            {
                //加速
                case 0:
                    //设置显示图片
                    acceText.text = string.Format("{0}秒", info.acceTime.ToString("0.00"));
                    // Acceleration time is scored against 50 seconds, so a shorter time gives a
                    // higher score; for example 10.00 seconds gives (50 - 10) / 50 * 10 = 8.
                    return (int)((50 - info.acceTime) / 50f * 10);
                //极速
                case 1:
                    topspeedText.text = string.Format("{0}km/h", info.topSpeed.ToString("0.00"));
                    // Floored share of the maximum top speed; for example 200 km/h against a
                    // maximum of 250 gives floor(8.0) = 8 yellow segments.
                    return Mathf.FloorToInt(info.topSpeed / maxCarData.topSpeed * 10);
                //操控
                case 2:
                    ctrlText.text = info.qte.ToString("0.00");
                    return Mathf.FloorToInt((info.qte / maxCarData.maxQte) * 10);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 设置改装UI进度条
        /// </summary>
        /// <param name="type">动力、车身、操控</param>
        protected void SetBtnProgress(int type, bool isInit = false)
        {
            // Picks the button, trigger, level text, cost group and max marker of the chosen
            // attribute; the type must be 0, 1 or 2, or these stay null.
            Button btn = null;
            ILRIPointerTigger pointer = null;
            Text needPartText = null;
            GameObject needGo = null;
            GameObject maxGo = null;
            //初始化
            switch (type)
            {
                //动力
                case 0:
                    btn = powerBtn;
                    pointer = powerPointer;
                    needPartText = powerProgressText;
                    needGo = powerNeed;
                    maxGo = powerMaxGo;
                    break;
                //车身
                case 1:
                    btn = bodyBtn;
                    pointer = bodyPointer;
                    needPartText = bodyProgressText;
                    needGo = bodyNeed;
                    maxGo = bodyMaxGo;
                    break;
                //操控
                case 2:
                    btn = ctrlBtn;
                    pointer = ctrlPointer;
                    needPartText = ctrlProgressText;
                    needGo = ctrlNeed;
                    maxGo = ctrlMaxGo;
                    break;
            }
            //获取当前等级
            int index = GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex[type];
            int level = GameDataMgr.Instance.carLevelUpConfigs[index].Level;
            needPartText.text = string.Format("{0}/30", level);
            // For example level 15 shows "15/30" and sets the target fill to 0.5.
            float perLevelAmount = (float)level / 30f;
            switch (type)
            {
                case 0:
                    if (isInit)
                        powerBar.fillAmount = perLevelAmount;
                    // Only the target and the animation timer change here unless isInit is set;
                    // UpdateAcce then moves the bar toward the target in about 0.2 seconds.
                    powerAmount = perLevelAmount;
                    powerTimer = 0;
                    break;
                case 1:
                    if (isInit)
                        bodyBar.fillAmount = perLevelAmount;
                    bodyAmount = perLevelAmount;
                    bodyTimer = 0;
                    break;
                case 2:
                    if (isInit)
                        ctrlBar.fillAmount = perLevelAmount;
                    ctrlAmount = perLevelAmount;
                    ctrlTimer = 0;
                    break;
            }

            if (level == 30)
            {
                // Clearing the press state stops the long-press repeat once the maximum is
                // reached.
                pointer.pointerDown = false;
                if (btn.gameObject.activeSelf)
                    btn.gameObject.SetActive(false);

                if (needGo.activeSelf)
                    needGo.gameObject.SetActive(false);

                if (!maxGo.activeSelf)
                    maxGo.SetActive(true);
            }
            else
            {
                if (!btn.gameObject.activeSelf)
                    btn.gameObject.SetActive(true);

                if (!needGo.activeSelf)
                    needGo.gameObject.SetActive(true);

                if (maxGo.activeSelf)
                    maxGo.SetActive(false);
            }
        }

        /// <summary>
        /// 设置按钮
        /// </summary>
        /// <param name="type"></param>
        protected void SetBtn(int type)
        {
            //设置按键是否可点击
            void SetCanBtn(int _index, bool value)
            {
                // _canBtn below is a copy of the flag, so this local function writes the new value
                // back to the matching field.
                switch (_index)
                {
                    case 0:
                        canPowerBtn = value;
                        break;
                    case 1:
                        canBodyBtn = value;
                        break;
                    case 2:
                        canCtrlBtn = value;
                        break;
                }
            }

            // Stays true only if both the money check and the parts check pass.
            bool setBtnSt = true;

            //获取需求金钱等级的id对应的部件数量
            int id = GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex[type];

            Text needMoneyText = null;
            Text needPartText = null;
            Button btn = null;
            ILRIPointerTigger pointer = null;
            bool _canBtn = false;

            long part = 0;
            switch (type)
            {
                case 0:
                    needMoneyText = powerBtnText;
                    needPartText = powerNeedText;
                    btn = powerBtn;
                    pointer = powerPointer;
                    _canBtn = canPowerBtn;
                    part = GameDataMgr.Instance.carPart1;
                    break;
                case 1:
                    needMoneyText = bodyBtnText;
                    needPartText = bodyNeedText;
                    btn = bodyBtn;
                    pointer = bodyPointer;
                    _canBtn = canBodyBtn;
                    part = GameDataMgr.Instance.carPart2;
                    break;
                case 2:
                    needMoneyText = ctrlBtnText;
                    needPartText = ctrlNeedText;
                    btn = ctrlBtn;
                    pointer = ctrlPointer;
                    _canBtn = canCtrlBtn;
                    part = GameDataMgr.Instance.carPart3;
                    break;
            }
            //如果为非激活态时，直接跳出
            if (!btn.gameObject.activeSelf)
                return;
            // Money is checked with GameUtils.Compare against the level's NeedMoney after
            // conversion by GameUtils.StrToList; a failing check turns the cost red and blocks the
            // button.
            if (GameUtils.Compare(GameDataMgr.Instance.myMoney, GameUtils.StrToList(GameDataMgr.Instance.carLevelUpConfigs[id].NeedMoney)))
                needMoneyText.color = Color.white;
            else
            {
                //设置为红色
                needMoneyText.color = GameDataMgr.Instance.redColor;
                setBtnSt = false;
            }
            //背包部件大于当前值需求
            if (part >= int.Parse(GameDataMgr.Instance.carLevelUpConfigs[id].NeedParts))
                needPartText.color = Color.white;
            else
            {
                needPartText.color = GameDataMgr.Instance.redColor;
                setBtnSt = false;
            }
            if (setBtnSt)
            {
                // The sprite is swapped only when the state changes, so repeated refreshes do not
                // reload it.
                if (!_canBtn)
                {
                    SetCanBtn(type, true);
                    btn.GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGreen.png");
                }
            }
            else
            {
                if (_canBtn)
                {
                    SetCanBtn(type, false);

                    // Clearing the press state stops a running long press from trying further
                    // upgrades once resources run out.
                    pointer.pointerDown = false;
                    btn.GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
                }
            }
            //设置按钮需求金钱和需求部件
            needPartText.text = GameUtils.StrToStr(GameDataMgr.Instance.carLevelUpConfigs[id].NeedParts);
            needMoneyText.text = GameUtils.StrToStr(GameDataMgr.Instance.carLevelUpConfigs[id].NeedMoney);
        }


        #region 动力、车身、操控提升按钮
        protected void PowerLvup()
        {
            Lvup(0);
        }

        protected void BodyLvup()
        {
            Lvup(1);
        }

        protected void CtrlLvup()
        {
            Lvup(2);
        }

        /// <summary>
        /// Upgrades one attribute: 0 is power, 1 is body and 2 is control.
        /// </summary>
        private void Lvup(int type)
        {
            int itemLevel = GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex[type];
            // Levels stop at 30; this early return also stops repeated long-press calls at the
            // maximum.
            if (GameDataMgr.Instance.carLevelUpConfigs[itemLevel].Level == 30)
                return;
            Transform progressTs = null;
            //按键是否可点击
            bool canBtn()
            {
                switch (type)
                {
                    case 0:
                        progressTs = acceSpeedTs;
                        return canPowerBtn;
                    case 1:
                        progressTs = topSpeedTs;
                        return canBodyBtn;
                    case 2:
                        progressTs = ctrlTs;
                        return canCtrlBtn;
                    default:
                        return false;
                }
            }

            if (canBtn())
            {
                //需要部件数
                long index = long.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemLevel].NeedParts);
                //增加等级
                GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex[type]++;
                //更新数据显示
                int _level = SetInfoProgress(type);
                // isInit is false here, so the level bar animates toward the new fill instead of
                // jumping.
                SetBtnProgress(type);
                switch (type)
                {
                    case 0:
                        GameDataMgr.Instance.carPart1 -= index;
                        GameDataMgr.Instance.AddAssistant("29", 1, true);
                        break;
                    case 1:
                        GameDataMgr.Instance.carPart2 -= index;
                        GameDataMgr.Instance.AddAssistant("30", 1, true);
                        break;
                    case 2:
                        GameDataMgr.Instance.carPart3 -= index;
                        GameDataMgr.Instance.AddAssistant("31", 1, true);
                        break;
                }
                // Money is reduced with GameUtils.Sub by the NeedMoney of the old level, then all
                // player data is saved.
                GameDataMgr.Instance.myMoney =GameUtils.Sub(GameDataMgr.Instance.myMoney,GameUtils.StrToList(GameDataMgr.Instance.carLevelUpConfigs[itemLevel].NeedMoney));
                GameDataMgr.Instance.SavePlayerData();

                //设置按钮进度
                for (int i = 0; i < 10; i++)
                    progressTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", i < _level ? "Yellow" : "Black"));
                //播放音效
                SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav");
                //检测三属性都为30
                int powerId = GameDataMgr.Instance.carLevelUpConfigs[GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex[0]].Level;
                int bodyId = GameDataMgr.Instance.carLevelUpConfigs[GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex[1]].Level;
                int ctrlId = GameDataMgr.Instance.carLevelUpConfigs[GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex[2]].Level;
                if (powerId == 30 && bodyId == 30 && ctrlId == 30)
                {
                    GameDataMgr.Instance.AddAchievement("14", 1, true);
                    //3优秀的车辆
                    if (!GameDataMgr.Instance.playerData.achievementDatas["15"].isUnlock)
                    {
                        // Counts cars fully upgraded; achievement "15" is added once the count
                        // reaches 3, and "16" once it reaches the number of entries in
                        // carHandbookConfigs.
                        GameDataMgr.Instance.playerData.achievementDatas["15"].count++;
                        if (GameDataMgr.Instance.playerData.achievementDatas["15"].count >= 3)
                            GameDataMgr.Instance.AddAchievement("15", 1, true);
                    }
                    //天马行空
                    if (!GameDataMgr.Instance.playerData.achievementDatas["16"].isUnlock)
                    {
                        GameDataMgr.Instance.playerData.achievementDatas["16"].count++;
                        if (GameDataMgr.Instance.playerData.achievementDatas["16"].count >= GameDataMgr.Instance.carHandbookConfigs.Count)
                            GameDataMgr.Instance.AddAchievement("16", 1, true);
                    }
                }
            }
            else
            {
                //现实提示
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("升级条件不足"));
                //播放警告音效
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
            }
        }
        #endregion


        private float clickPowerTimer;
        private float clickBodyTimer;
        private float clickCtrlTimer;

        protected float powerAmount;
        private float powerTimer;
        protected float bodyAmount;
        private float bodyTimer;
        protected float ctrlAmount;
        private float ctrlTimer;

        /// <summary>
        /// Runs the three long-press and bar animations and the condition bar animation on each
        /// frame.
        /// </summary>
        private void Update()
        {
            UpdateAcce();
            UpdateBody();
            UpdateCtrl();
            UpdateStatus();
        }

        /// <summary>
        /// When the trigger is not pressed, the timer is reset to 1, so holding the button first
        /// repeats the upgrade after one second and then every 0.1 seconds.
        /// </summary>
        private void UpdateAcce()
        {
            if (powerPointer.pointerDown)
            {
                //长按功能
                clickPowerTimer -= Time.deltaTime;
                if (clickPowerTimer <= 0)
                {
                    clickPowerTimer = 0.1f;
                    PowerLvup();
                }
            }
            else
            {
                if (clickPowerTimer != 1)
                    clickPowerTimer = 1;
            }
            //进度条
            if (powerAmount != powerBar.fillAmount)
            {
                // The lerp factor reaches 1 after 0.2 seconds of frames, and the bar then equals
                // its target and the branch stops.
                powerTimer += Time.deltaTime / 0.2f;
                powerBar.fillAmount = Mathf.Lerp(powerBar.fillAmount, powerAmount, powerTimer);
            }
        }

        private void UpdateBody()
        {
            if (bodyPointer.pointerDown)
            {
                //长按功能
                clickBodyTimer -= Time.deltaTime;
                if (clickBodyTimer <= 0)
                {
                    clickBodyTimer = 0.1f;
                    BodyLvup();
                }
            }
            else
            {
                if (clickBodyTimer != 1)
                    clickBodyTimer = 1;
            }
            //进度条
            if (bodyAmount != bodyBar.fillAmount)
            {
                bodyTimer += Time.deltaTime / 0.2f;
                bodyBar.fillAmount = Mathf.Lerp(bodyBar.fillAmount, bodyAmount, bodyTimer);
            }
        }

        private void UpdateCtrl()
        {
            if (ctrlPointer.pointerDown)
            {
                //长按功能
                clickCtrlTimer -= Time.deltaTime;
                if (clickCtrlTimer <= 0)
                {
                    clickCtrlTimer = 0.1f;
                    CtrlLvup();
                }
            }
            else
            {
                if (clickCtrlTimer != 1)
                    clickCtrlTimer = 1;
            }
            //进度条
            if (ctrlAmount != ctrlBar.fillAmount)
            {
                ctrlTimer += Time.deltaTime / 0.2f;
                ctrlBar.fillAmount = Mathf.Lerp(ctrlBar.fillAmount, ctrlAmount, ctrlTimer);
            }
        }

        #region 车辆状态相关
        /// <summary>
        /// RacingMgr.RepairCar decides whether the repair happens; on failure only the warning
        /// sound plays.
        /// </summary>
        private void OnRepair()
        {
            if (!RacingMgr.Instance.RepairCar(carIndex))
            {
                //播放警告音效
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
                return;
            }
            //状态修复
            statusProgressText.text = string.Format("{0}/100", GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue);
            // Sets the condition bar target from the repaired stateValue on a 0 to 100 scale, so
            // UpdateStatus animates the change.
            statusAmount = GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue / 100f;
            statusTimer = 0;
            SetStatusBtn();
            //播放音效
            SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav");
        }

        protected float statusAmount;
        protected float statusTimer;

        private void UpdateStatus()
        {
            if (statusAmount != statusBar.fillAmount)
            {
                statusTimer += Time.deltaTime / 0.2f;
                statusBar.fillAmount = Mathf.Lerp(statusBar.fillAmount, statusAmount, statusTimer);
            }
        }
        /// <summary>
        /// 设置状态相关的按钮
        /// </summary>
        protected void SetStatusBtn()
        {
            //修复状态
            if (GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue < 100)
            {
                repairUnUseBtnGo.SetActive(false);
                repairBtn.gameObject.SetActive(true);
                //计算一键修复花费
                long needMoney = RacingMgr.Instance.RepairMoney(carIndex);
                repairBtnText.text = GameUtils.NumToStr(needMoney);
            }
            else
            {
                repairBtn.gameObject.SetActive(false);
                repairUnUseBtnGo.SetActive(true);
            }
        }
        #endregion

        private void ShowInfo()
        {
            UIMgr.Instance.ShowUIViewNew("CarInfoUI", null).AddComponent<CarInfo_UICtrl>().Init(carIndex);
        }

        /// <summary>
        /// Handles "UPDATE_MONEY" by rechecking whether all three upgrades can be afforded.
        /// </summary>
        protected virtual void OnUpdateMoney(string evt, object obj)
        {
            if (carIndex == -1)
                return;
            SetBtn(0);
            SetBtn(1);
            SetBtn(2);
        }

        /// <summary>
        /// 打开动力部件说明
        /// </summary>
        private void OnPowerInfo()
        {
            // Opens a tips window with the localized power description; the body and control
            // handlers below work the same way.
            UIMgr.Instance.ShowUIViewNew("TipsUI", null).AddComponent<Tips_UICtrl>().Init(LanMgr.Instance.GetStr("升级车辆的动力系统，可以提高车辆的加速能力。"), null, LanMgr.Instance.GetStr("2010101005"));
        }

        /// <summary>
        /// 打开车身部件说明
        /// </summary>
        private void OnBodyInfo()
        {
            UIMgr.Instance.ShowUIViewNew("TipsUI", null).AddComponent<Tips_UICtrl>().Init(LanMgr.Instance.GetStr("升级车辆的车身结构，可以提高车辆的每档最大速度和极速。"), null, LanMgr.Instance.GetStr("2010101006"));
        }

        /// <summary>
        /// 打开车控部件说明
        /// </summary>
        private void OnCtrlInfo()
        {
            UIMgr.Instance.ShowUIViewNew("TipsUI", null).AddComponent<Tips_UICtrl>().Init(LanMgr.Instance.GetStr("升级车辆的操控性能，可以扩大最佳换挡范围。降低换挡难度。"), null, LanMgr.Instance.GetStr("2010101007"));
        }
    }
}
