/*
 * Shows a seven-day login reward panel and grants the current day's rewards when its button is
 * pressed. Awake builds the fixed reward table, wires the button and calls Init. Init fills each
 * day's reward slots, puts a Mask on days before the player's loginDay and a Current marker on
 * that day itself. OnGet reads loginDay, plays an award animation for each reward of that day,
 * moves the day's marker from Current to Mask, calls loginData.OnGet and closes the panel. The
 * home screen's normal UI is hidden while the panel is open and shown again on Close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace HotFix_Project
{
    public class Login_UICtrl : UICtrl
    {
        private Button getBtn;

        /// <summary>
        /// 奖励配置
        /// </summary>
        private class LoginReward
        {
            public AWARD_TYPE rewardType;

            public long num;

            public LoginReward(AWARD_TYPE type, long num)
            {
                this.rewardType = type;
                this.num = num;
            }
        }
        /// <summary>
        /// Indexed by day from 0 to 6, and each inner list holds that day's rewards. Init has three
        /// slots per day, so a list must not hold more than three; for example, index 3 fills two
        /// slots with 20 diamonds and 500000 money.
        /// </summary>
        private List<List<LoginReward>> loginRewards;           // 登录奖励

        public override void Awake()
        {
            base.Awake();
            getBtn = view["Content/GetButton"].GetComponent<Button>();
            loginRewards = new List<List<LoginReward>>()
            {
                new List<LoginReward>{ new LoginReward(AWARD_TYPE.MONEY, 1000)},
                new List<LoginReward>{ new LoginReward(AWARD_TYPE.MONEY, 50000)},
                new List<LoginReward>{ new LoginReward(AWARD_TYPE.DIAMOND, 10)},
                new List<LoginReward>{ new LoginReward(AWARD_TYPE.DIAMOND, 20), new LoginReward(AWARD_TYPE.MONEY, 500000)},
                new List<LoginReward>{ new LoginReward(AWARD_TYPE.PART_1, 80), new LoginReward(AWARD_TYPE.PART_2, 80), new LoginReward(AWARD_TYPE.PART_3, 80)},
                new List<LoginReward>{ new LoginReward(AWARD_TYPE.PART_1, 150), new LoginReward(AWARD_TYPE.PART_2, 150), new LoginReward(AWARD_TYPE.PART_3, 150)},
                new List<LoginReward>{ new LoginReward(AWARD_TYPE.DIAMOND, 30), new LoginReward(AWARD_TYPE.MONEY, 5000000)}
            };

            getBtn.onClick.AddListener(OnGet);
            // Init runs after loginRewards is built because it reads the table for all seven days.
            Init();

            // Paired with ShowNomalUI in Close; the null-conditional skips this when there is no
            // home UI.
            UIMgr.Instance.homeUI?.HideNomalUI();
        }

        public override void Close()
        {
            base.Close();
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            getBtn.onClick.RemoveAllListeners();
        }

        private void Init()
        {
            // {0} is the one-based day and {1} the one-based slot, so day index 3 with reward
            // index 1 maps to Content/Days/Day4/Reward/Reward2.
            string path = "Content/Days/Day{0}/Reward/Reward{1}";
            for (int i = 0; i < 7; i++)
            {
                for (int j = 0; j < loginRewards[i].Count; j++)
                {
                    SetReward(view[string.Format(path, i + 1, j + 1)].GetComponent<Image>(), loginRewards[i][j]);
                }
                // Slots past this day's reward count, up to the third, are hidden; a day with two
                // rewards hides only Reward3.
                for (int j = loginRewards[i].Count; j < 3; j++)
                {
                    view[string.Format(path, i + 1, j + 1)].SetActive(false);
                }

                // With loginDay 2, Day1 and Day2 get a Mask and Day3 gets Current.
                if (i < GameDataMgr.Instance.playerData.loginData.loginDay)
                {
                    view["Content/Days/Day" + (i + 1).ToString() + "/Mask"].SetActive(true);
                }
                if (i == GameDataMgr.Instance.playerData.loginData.loginDay)
                {
                    view["Content/Days/Day" + (i + 1).ToString() + "/Current"].SetActive(true);
                }
            }
        }

        private void SetReward(Image img, LoginReward reward)
        {
            string spriteName = "";
            switch (reward.rewardType)
            {
                case AWARD_TYPE.DIAMOND:
                    spriteName = "Sprite/New/Icon/Diamond.png";
                    break;
                case AWARD_TYPE.MONEY:
                    spriteName = "Sprite/New/Icon/GoldSmall.png";
                    break;
                case AWARD_TYPE.PART_1:
                    spriteName = "Sprite/New/Part_1.png";
                    break;
                case AWARD_TYPE.PART_2:
                    spriteName = "Sprite/New/Part_2.png";
                    break;
                case AWARD_TYPE.PART_3:
                    spriteName = "Sprite/New/Part_3.png";
                    break;
            }
            // The icon comes from the game pool by asset path, and the child Text shows the amount
            // as formatted by NumToStr.
            img.overrideSprite = GameMgr.Instance.gamePool.GetSprite(spriteName);
            img.transform.Find("Text").GetComponent<Text>().text = GameUtils.NumToStr(reward.num);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        private void GetReward(LoginReward reward)
        {
            UIMgr.Instance.AwardAnim(reward.rewardType, reward.num, transform.position, 15);
        }

        private void OnGet()
        {
            // Read before loginData.OnGet runs, so the markers below change the day that was just
            // claimed; at 7 or more no rewards are granted.
            int index = GameDataMgr.Instance.playerData.loginData.loginDay;
            if (index < 7)
            {
                for (int i = 0; i < loginRewards[index].Count; i++)
                {
                    GetReward(loginRewards[index][i]);
                }
            }
            view["Content/Days/Day" + (index + 1).ToString() + "/Current"].SetActive(false);
            view["Content/Days/Day" + (index + 1).ToString() + "/Mask"].SetActive(true);
            GameDataMgr.Instance.playerData.loginData.OnGet();
            Close();
        }
    }
}
