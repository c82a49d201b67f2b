/*
 * A one-button notice that can also show a live countdown in one of two modes. Init shows a plain
 * message with an optional callback, which is handed to Close. InitHunt and InitRecing instead set
 * a mode flag and a format string, and Update rebuilds the text about once a second from the
 * current clock. When a countdown reaches zero, Update clears its flag and closes the notice with
 * a callback that opens the matching view. Taps on the background and on the button both go
 * through M_Close.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class Tips_UICtrl : UICtrl
    {
        private Button okBtn;
        private Text descText;

        private System.Action call;
        private Text title;

        /// <summary>
        /// Format strings built once by InitHunt and InitRecing, with a {0} slot for the mm:ss
        /// time. Update reuses them on each refresh.
        /// </summary>
        private string openHunter;
        private string openRacing;

        /// <summary>
        /// Countdown mode flags read by Update. The hunt branch is checked first, and InitRecing
        /// clears isHunt so that its own branch is the one that runs.
        /// </summary>
        private bool isHunt;
        private bool isRacingRemain;
        //锦标赛系统 开启了多久
        private int endTime;

        /// <summary>
        /// Seconds gathered since the last refresh. Update redraws once this reaches 1 and then
        /// resets it to 0, so the text changes about once a second rather than every frame.
        /// </summary>
        private float countdownTime;
        public override void Awake()
        {
            base.Awake();

            // The background gets a Button at runtime so that AddButtonListener has a click target
            // on it.
            view["BG"].AddComponent<Button>();

            AddButtonListener("BG", M_Close);//背景也可以用来关闭界面

            okBtn = view["Content/Button"].GetComponent<Button>();
            descText = view["Content/DescText"].GetComponent<Text>();
            title = view["Content/bg/Text"].GetComponent<Text>();

            okBtn.onClick.AddListener(M_Close);

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        private void M_Close()
        {
            Close(call);

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            okBtn.onClick.RemoveAllListeners();
        }

        public void Init(string str, System.Action call = null, string titleStr = null)
        {
            descText.text = str;
            this.call = call;

            if (!string.IsNullOrEmpty(titleStr))
            {
                title.text = titleStr;
            }
        }

        public void SetTextLeft()
        {
            GameUtility.SetTextLeft(descText);
        }
        #region 夺宝
        public void InitHunt(bool isOpen = true)
        {
            // With isOpen false, only the locked message is shown and isHunt stays false, so
            // Update never starts a countdown.
            if (!isOpen)
            {
                descText.text = LanMgr.Instance.GetStr("钻石夺宝将在声望达到500之后开启！");
                return;
            }
            isHunt = true;

            //计算现在的时间
            System.TimeSpan timeSpan = GameDataMgr.Instance.playerData.huntTime - System.DateTime.Now;

            // Remaining time is huntTime minus now. For example, a huntTime 90 seconds ahead is
            // shown as 01:30.
            openHunter = LanMgr.Instance.GetStr("钻石夺宝开启倒计时") + "：\n{0}";
            descText.text = string.Format(openHunter, timeSpan.ToString("mm\\:ss"));
        }
        #endregion

        #region 锦标赛
        public void InitRecing(bool isOpen = true)
        {
            endTime = 300;//开放时间是5分钟
            isRacingRemain = true;
            isHunt = false;

            // Remaining seconds are endTime minus the whole seconds elapsed since LastCityTime.
            // For example, a LastCityTime 120.7 s ago truncates to 120, giving 300 - 120 = 180,
            // which is shown as 03:00.
            System.TimeSpan time2 = System.DateTime.Now - GameDataMgr.Instance.playerData.LastCityTime;
            //算剩余时间
            time2 = new System.TimeSpan(0, 0, endTime - (int)time2.TotalSeconds);

            openRacing = LanMgr.Instance.GetStr("锦标赛倒计时") + "：\n{0}";
            descText.text = string.Format(openRacing, time2.ToString("mm\\:ss"));
        }
        #endregion

        private void Update()
        {
            // Each branch recomputes the remaining time from the clock instead of decrementing a
            // counter, so skipped or slow frames don't make the display drift.
            if (isHunt)
            {
                countdownTime += Time.deltaTime;
                if (countdownTime >= 1)
                {
                    countdownTime = 0;

                    System.TimeSpan timeSpan = GameDataMgr.Instance.playerData.huntTime - System.DateTime.Now;
                    descText.text = string.Format(openHunter, timeSpan.ToString("mm\\:ss"));

                    // At zero or below, the flag is cleared before Close, so later frames don't
                    // close again. The callback given to Close opens the treasure hunt view.
                    if (timeSpan.TotalSeconds <= 0)
                    {
                        isHunt = false;
                        //打开界面,并且关闭界面
                        Close(() =>
                        {
                            UIMgr.Instance.ShowUIViewNew("TreasureHuntUI")
                            .AddComponent<TreasureHunt_UICtrl>();
                        });
                    }
                }
            }
            else if (isRacingRemain)
            {
                countdownTime += Time.deltaTime;
                if (countdownTime >= 1)
                {
                    countdownTime = 0;

                    //剩余时间 = duration - (currentTime - lastTime)
                    //算剩余时间
                    System.TimeSpan time2 = System.DateTime.Now - GameDataMgr.Instance.playerData.LastCityTime;

                    time2 = new System.TimeSpan(0, 0, endTime - (int)time2.TotalSeconds);
                    descText.text = string.Format(openRacing, time2.ToString("mm\\:ss"));

                    // Same stop rule as the hunt branch, but here the callback opens the group
                    // match view.
                    if (time2.TotalSeconds <= 0)
                    {
                        isRacingRemain = false;
                        //打开界面,并且关闭界面
                        Close(() =>
                        {
                            UIMgr.Instance.ShowUIViewNew("GroupMatchUI")
                            .AddComponent<GroupMatch_UICtrl>();
                        });
                    }
                }
            }
        }
    }

}
