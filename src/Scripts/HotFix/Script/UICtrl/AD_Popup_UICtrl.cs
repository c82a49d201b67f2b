/*
 * Drives the reward-ad popup for five offers chosen by an index from 0 to 4. Init fills the title,
 * description, reward text and icons for that index and stores it. The yes button, when the guide
 * data allows ads, shows an ad whose completion callback calls GetReward, which applies that
 * offer's effect and closes the popup, in most cases with a camera move. Awake hides the home
 * screen's normal UI and Close shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class AD_Popup_UICtrl : UICtrl
    {

        private Button noBtn;
        public Button yesBtn;
        private Text titleText;
        private Text explainText;
        private Text moneyText;
        private Image icon;
        private Image itemIconImg;

        private long moneyNum;

        /// <summary>
        /// Index passed to Init; GetReward, OnAdFail and the no button branch on it.
        /// </summary>
        private int ADType;

        public override void Awake()
        {
            base.Awake();
            yesBtn = view["Content/AdButton"].GetComponent<Button>();
            icon = view["Content/Icon/Image"].GetComponent<Image>();
            noBtn = view["Content/NoButton"].GetComponent<Button>();
            titleText = view["Content/TitleText"].GetComponent<Text>();
            explainText = view["Content/DescText"].GetComponent<Text>();
            moneyText = view["Content/Reward/Text"].GetComponent<Text>();
            itemIconImg = view["Content/Reward/Image"].GetComponent<Image>();
            yesBtn.onClick.AddListener(OnYesBtn);
            noBtn.onClick.AddListener(OnNoBtn);
            UIMgr.Instance.homeUI?.HideNomalUI();
        }

              
        public override void Close()
        {
            base.Close();
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        public void Init(int index)
        {
            ADType = index;
            switch (index)
            {
                case 0:
                    titleText.text = LanMgr.Instance.GetStr("1040501001");
                    explainText.text = LanMgr.Instance.GetStr("1040501002");
                    // The money reward is computed once here and reused by GetReward. Each long
                    // cast truncates: with Average() 100 and GetMoneyByPopularty() 2 the base is
                    // 3000, and diamondADMoney 0.2 makes it 3600.
                    moneyNum = (long)(GameDataMgr.Instance.Average() * 15 * GameDataMgr.Instance.GetMoneyByPopularty());
                    moneyNum = (long)(moneyNum * (1 + GameDataMgr.Instance.diamondADMoney));
                    moneyText.text = string.Format("￥{0}", GameUtils.NumToStr(moneyNum));
                    // Only offers 0 and 3 replace the reward icon; the others keep whatever sprite
                    // it already has.
                    itemIconImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/GoldSmall.png");
                    break;
                case 1:
                    titleText.text = LanMgr.Instance.GetStr("1040401001");
                    // The description's placeholder gets the base time plus the diamond bonus
                    // truncated to int, so 120 and 30.5 give 150.
                    explainText.text = string.Format(LanMgr.Instance.GetStr("1040401002"), GameDataMgr.Instance.AdTeamTimeNum + (int)GameDataMgr.Instance.diamondADTeam);
                    moneyText.text = LanMgr.Instance.GetStr("1040401003");
                    break;
                case 2:
                    titleText.text = LanMgr.Instance.GetStr("1040101001");
                    explainText.text = string.Format(LanMgr.Instance.GetStr("1040101002"), GameDataMgr.Instance.AdCheckoutSpeedTimeNum + (int)GameDataMgr.Instance.diamondADTestWork);
                    moneyText.text = LanMgr.Instance.GetStr("1040101003");
                    break;
                case 3:
                    titleText.text = LanMgr.Instance.GetStr("1040301001");
                    explainText.text = string.Format(LanMgr.Instance.GetStr("1040301002"), GameDataMgr.Instance.AdDoubleCheckoutTimeNum + (int)GameDataMgr.Instance.diamondDiamond);
                    moneyText.text = LanMgr.Instance.GetStr("1040301003");
                    itemIconImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/GoldSmall.png");
                    break;
                case 4:
                    titleText.text = LanMgr.Instance.GetStr("1040201001");
                    explainText.text = LanMgr.Instance.GetStr("1040201003");
                    moneyText.text = LanMgr.Instance.GetStr("一大波车辆即将前来，持续120秒");
                    break;
            }
            // Icon sprites are numbered from 1, so index 0 loads AD_1.png. An index outside 0 to 4
            // sets only this icon.
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Icon/AD_{0}.png", index + 1));
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            yesBtn.onClick.RemoveAllListeners();
            noBtn.onClick.RemoveAllListeners();
        }

        public void OnYesBtn()
        {
            // Without isAD the button does nothing at all, not even the click sound.
            if (GameDataMgr.Instance.playerData.guideData.isAD)
            {
                ADMgr.Instance.ShowAD(ShowADBack);
                SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            }
        }

        private void ShowADBack()
        {
            GetReward();
        }

        public void GetReward()
        {
            switch (ADType)
            {
                case 0:
                    // The money animation starts from the reward icon's position, then AD_INVEST
                    // is dispatched.
                    UIMgr.Instance.AwardAnim(AWARD_TYPE.MONEY, moneyNum, itemIconImg.transform.position, 15);
                    EventMgr.Instance.DispatchEvent("AD_INVEST");
                    Close(null);
                    break;
                case 1:
                    EventMgr.Instance.DispatchEvent("AD_TEAM");
                    // Offers 1 to 4 hand a camera move to Close as its callback: the first repair
                    // slot here and for offer 3, the first parking slot for offer 2, and the
                    // passenger guide point for offer 4.
                    Close(() =>
                    {
                        Vector3 pos = WorkSpaceMgr.Instance.repairCtrl.spaceGo[0].transform.position;
                        Vector3 posTemp = pos;
                        posTemp = pos;
                        GameMgr.Instance.cameraCtrl.MoveTo(posTemp, 0.3f, null);
                    });
                    break;
                case 2:
                    EventMgr.Instance.DispatchEvent("AD_CHECKOUTSPEED");
                    Close(() =>
                    {
                        Vector3 posTemp = WorkSpaceMgr.Instance.carStopCtrl.spaceGo[0].transform.position;
                        GameMgr.Instance.cameraCtrl.MoveTo(posTemp, 0.3f, null);
                    });
                    break;
                case 3:
                    EventMgr.Instance.DispatchEvent("DOUBLECHECKOUT");
                    Close(() =>
                    {
                        Vector3 posTemp = WorkSpaceMgr.Instance.repairCtrl.spaceGo[0].transform.position;
                        GameMgr.Instance.cameraCtrl.MoveTo(posTemp, 0.3f, null);
                    });
                    break;
                case 4:
                    // Offer 4 switches self-driving on directly and adds progress to mission 13
                    // instead of dispatching an event.
                    UIMgr.Instance.homeUI.OnSelfDriving(true);
                    GameDataMgr.Instance.AddMission("13", 1, true);
                    Close(() =>
                    {
                        Vector3 posTemp = WorkSpaceMgr.Instance.GetWorkSpace("Passenger/PassengerGuide").transform.position;
                        GameMgr.Instance.cameraCtrl.MoveTo(posTemp, 0.3f, null);
                    });
                    break;
            }
        }

        private void OnAdFail()
        {
            // Self-driving is switched back off only for offer 4; other types need nothing here.
            if (ADType == 4)
            {
                UIMgr.Instance.homeUI.OnSelfDriving(false);
            }
        }


        private void OnNoBtn()
        {
            Close();
            // Declining offer 4 also turns self-driving off; the click sound plays after Close.
            if (ADType == 4)
            {
                UIMgr.Instance.homeUI.OnSelfDriving(false);
            }
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
    }
}
