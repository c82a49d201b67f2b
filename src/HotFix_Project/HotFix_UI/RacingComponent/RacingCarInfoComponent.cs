/*
 * Subclass for the garage slot that either shows a chosen car or an empty slot. Init stores the
 * car index; -1 leads to UnchooseCar, which hides the upgrade and condition controls, fills the
 * texts with "???" and shows a button that opens the car selection screen. Any other index leads
 * to SetInfo, which fills the name, icon, condition, upgrade levels, costs and the three
 * ten-segment score rows. AddEvent and RemoveEvent add only the choose-car button to the base
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 车库界面，查看信息界面打开的按钮脚本
    /// </summary>
    public class RacingCarInfoComponent : CarInfoComponentBase
    {
        //车辆信息
        public GameObject unknownGo;
        //改装信息
        public GameObject powerUnuseBtnGo;
        /// <summary>
        /// Placeholders for the three upgrade buttons, shown while no car is chosen.
        /// </summary>
        public GameObject bodyUnuseBtnGo;
        public GameObject ctrlUnuseBtnGo;
        //选择车辆
        public Button chooseCarBtn;
        public GameObject modelImg;

        public override void AddEvent()
        {
            base.AddEvent();
            chooseCarBtn.onClick.AddListener(OnChoose);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            chooseCarBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Must be called for each car change; -1 shows the empty slot.
        /// </summary>
        public void Init(int carIndex)
        {
            this.carIndex = carIndex;
            if (this.carIndex == -1)
            {
                UnchooseCar();
                return;
            }
            SetInfo();
        }

        /// <summary>
        /// 设置车辆信息
        /// </summary>
        private void SetInfo()
        {
            RacingCarData info = new RacingCarData(carIndex);
            nameText.text = info.carName;
            carIcon.color = Color.white;
            carIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite(string.Format("Sprite/CarIcon/{0}.png", info.carIconName));
            //状态信息
            statusProgressText.text = string.Format("{0}/100", GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue);
            // The bar and its target are set to the same value, so the condition bar does not
            // animate on a car switch.
            statusBar.fillAmount = GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue / 100f;
            statusAmount = statusBar.fillAmount;
            statusTimer = 0;

            if (!carIcon.gameObject.activeSelf)
                carIcon.gameObject.SetActive(true);
            if (unknownGo.activeSelf)
                unknownGo.SetActive(false);
            if (modelImg.activeSelf)
                modelImg.SetActive(false);
            if (!infoBtn.gameObject.activeSelf)
                infoBtn.gameObject.SetActive(true);
            if (!statusGo.activeSelf)
                statusGo.SetActive(true);
            if (chooseCarBtn.gameObject.activeSelf)
                chooseCarBtn.gameObject.SetActive(false);
            if (powerUnuseBtnGo.activeSelf)
                powerUnuseBtnGo.SetActive(false);
            if (bodyUnuseBtnGo.activeSelf)
                bodyUnuseBtnGo.SetActive(false);
            if (ctrlUnuseBtnGo.activeSelf)
                ctrlUnuseBtnGo.SetActive(false);

            //设置状态位需求buttonx
            SetStatusBtn();

            //设置按钮上的土豆数
            SetBtnProgress(0);
            SetBtnProgress(1);
            SetBtnProgress(2);
            //设置按钮的金钱土豆
            SetBtn(0);
            SetBtn(1);
            SetBtn(2);

            // Same scores as SetInfoProgress, computed here for all three rows at once; for
            // example a control value of half of maxQte gives 5 yellow segments.
            int _acceleration = (int)((50 - info.acceTime) / 50f * 10);
            int _topSpeed = Mathf.FloorToInt((info.topSpeed / maxCarData.topSpeed) * 10);
            int _control = Mathf.FloorToInt((info.qte / maxCarData.maxQte) * 10);
            //设置数量
            acceText.text = string.Format("{0}秒", info.acceTime.ToString("0.00"));
            topspeedText.text = string.Format("{0}km/h", info.topSpeed.ToString("0.00"));
            ctrlText.text = info.qte.ToString("0.00");

            for (int i = 0; i < 10; i++)
            {
                acceSpeedTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", i < _acceleration ? "Yellow" : "Black"));
                topSpeedTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", i < _topSpeed ? "Yellow" : "Black"));
                ctrlTs.GetChild(i).GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/Fill{0}.png", i < _control ? "Yellow" : "Black"));
            }


        }

        /// <summary>
        /// Covers the empty slot; the level bars keep their previous fill and the upgrade triggers
        /// are not cleared here.
        /// </summary>
        private void UnchooseCar()
        {
            nameText.text = LanMgr.Instance.GetStr("2010302003");
            if (infoBtn.gameObject.activeSelf)
                infoBtn.gameObject.SetActive(false);
            if (!unknownGo.activeSelf)
                unknownGo.SetActive(true);

            if (powerBtn.gameObject.activeSelf)
                powerBtn.gameObject.SetActive(false);
            if (bodyBtn.gameObject.activeSelf)
                bodyBtn.gameObject.SetActive(false);
            if (ctrlBtn.gameObject.activeSelf)
                ctrlBtn.gameObject.SetActive(false);

            if (powerMaxGo.activeSelf)
                powerMaxGo.SetActive(false);
            if (bodyMaxGo.activeSelf)
                bodyMaxGo.SetActive(false);
            if (ctrlMaxGo.activeSelf)
                ctrlMaxGo.SetActive(false);

            //打开改装未开启UI
            if (!powerUnuseBtnGo.activeSelf)
                powerUnuseBtnGo.SetActive(true);
            if (!bodyUnuseBtnGo.activeSelf)
                bodyUnuseBtnGo.SetActive(true);
            if (!ctrlUnuseBtnGo.activeSelf)
                ctrlUnuseBtnGo.SetActive(true);

            if (modelImg.activeSelf)
                modelImg.SetActive(false);

            //设置显示问号
            powerNeedText.text = "???";
            bodyNeedText.text = "???";
            ctrlNeedText.text = "???";
            //设置土豆进度
            powerProgressText.text = "???";
            bodyProgressText.text = "???";
            ctrlProgressText.text = "???";
            acceText.text = "???";
            topspeedText.text = "???";
            ctrlText.text = "???";
            //关闭状态栏位
            if (statusGo.activeSelf)
                statusGo.SetActive(false);
            //打开选择车辆按钮
            if (!chooseCarBtn.gameObject.activeSelf)
                chooseCarBtn.gameObject.SetActive(true);
        }

        private void OnChoose()
        {
            // Opens the main racing view with Init(true) so the player can choose a car for this
            // slot.
            UIMgr.Instance.ShowUIViewNew("RacingMainUI", null).AddComponent<RacingMain_UICtrl>().Init(true);
        }

        protected override void OnDestroy()
        {
            // The base call already hides uiModel; the check below runs again afterwards.
            base.OnDestroy();
            //销毁由model生成的代码创建出来的UI模型
            if (uiModel != null)
                uiModel.Hide();
        }
    }
}
