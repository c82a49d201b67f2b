/*
 * Shows the outcome of a finished race. `Awake` must run before `Init`, because `Init` writes into
 * the text, image and panel fields that `Awake` looks up. `Init` fills in the time, the car name
 * and icon from `carHandbookConfigs`, and the reward line: money in challenge mode, a fixed honor
 * amount otherwise. It then shows either the win panel or the fail panel. The win panel's continue
 * button plays the award animation and then ends the race or opens reward choice. The fail panel's
 * back button ends the race, and its retry button replays the race after an ad.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class RacingResult_UICtrl : UICtrl
    {
        Text timeText;
        Text nameText;
        Text countText;
        Button continueBtn;
        Button backBtn;
        Button retryBtn;
        Image carIcon;
        Image rewardIcon;
        GameObject winGo;
        GameObject failGo;
        GameObject winEffect;

        public override void Awake()
        {
            base.Awake();

            timeText = view["Content/Car/Result/Text"].GetComponent<Text>();
            nameText = view["Content/Car/NameText"].GetComponent<Text>();
            carIcon = view["Content/Car/Image"].GetComponent<Image>();
            rewardIcon = view["Content/Win/Honor"].GetComponent<Image>();
            countText = view["Content/Win/Honor/Text"].GetComponent<Text>();
            winGo = view["Content/Win"];
            failGo = view["Content/Fail"];
            continueBtn = view["Content/Win/Button"].GetComponent<Button>();
            backBtn = view["Content/Fail/Button"].GetComponent<Button>();
            retryBtn = view["Content/Fail/AD_RepalyButton"].GetComponent<Button>();

            AddEvent();
        }

        private void AddEvent()
        {
            continueBtn.onClick.AddListener(OnContinue);
            backBtn.onClick.AddListener(OnBack);
            retryBtn.onClick.AddListener(OnRetry);
        }

        protected override void RemoveEvent()
        {
            continueBtn.onClick.RemoveAllListeners();
            backBtn.onClick.RemoveAllListeners();
            retryBtn.onClick.RemoveAllListeners();
        }

        public void Init(int carIndex, float time, bool iswin)
        {
            // Formats the time with two decimals and a trailing "s", so 9.5 becomes "9.50s".
            timeText.text = string.Format("{0}s", time.ToString("0.00"));
            nameText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.carHandbookConfigs[carIndex].CarName);
            string spritePath = "Sprite/CarIcon/" + GameDataMgr.Instance.carHandbookConfigs[carIndex].PicName + ".png";
            carIcon.overrideSprite = RacingMgr.Instance.gamePool.GetSprite(spritePath);

            if (GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                // The challenge reward is three times the entry fee, held as a float and cast to
                // long for display. An entry fee of 200 shows "+600". `OnContinue` repeats this
                // calculation, so the two must stay alike.
                float money = GameDataMgr.Instance.challengeRacingData.ChallengeEntryMoney() * 3L;
                countText.text = "+" + GameUtils.NumToStr((long)money);
                rewardIcon.overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/GoldBig.png");
            }
            else
            {
                // This fixed 10 must match the 10 honor that `OnContinue` passes to `AwardAnim`.
                countText.text = "+10";
                rewardIcon.overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/Honor.png");
            }

            if (iswin)
            {
                if (!winGo.activeSelf)
                {
                    winGo.SetActive(true);
                }
                if (failGo.activeSelf)
                {
                    failGo.SetActive(false);
                }
                // The firework is kept in `winEffect` so that `OnContinue` can remove it once the
                // view closes. It is set only on a win, and the continue button sits under the win
                // panel.
                winEffect = PlayEffect("Firework");
                SoundMgr.Instance.PlaySound("Sounds/Victory.wav");
            }
            else
            {
                if (winGo.activeSelf)
                {
                    winGo.SetActive(false);
                }
                if (!failGo.activeSelf)
                {
                    failGo.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Starts the award animation from the reward icon's position before closing. The follow-up
        /// work runs in the callback given to `Close`. In challenge mode it dispatches RACE_END and
        /// ends the race. Otherwise it opens reward choice instead of ending the race.
        /// </summary>
        private void OnContinue()
        {
            if (GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                float money = GameDataMgr.Instance.challengeRacingData.ChallengeEntryMoney() * 3L;
                UIMgr.Instance.AwardAnim(AWARD_TYPE.MONEY, (long)money, view["Content/Win/Honor"].transform.position);
                Close(() =>
                {
                    RemoveEffect(winEffect);
                    EventMgr.Instance.DispatchEvent("RACE_END");
                    RacingMgr.Instance.racingCtrl.OnRacingEnd();
                });
            }
            else
            {
                UIMgr.Instance.AwardAnim(AWARD_TYPE.HONOR, 10, view["Content/Win/Honor"].transform.position);
                Close(() =>
                {
                    RemoveEffect(winEffect);
                    ChooseReward_UICtrl chooseReward = UIMgr.Instance.ShowUIViewNew("ChooseRewardUI").AddComponent<ChooseReward_UICtrl>();
                });
            }
        }

        private void OnBack()
        {
            Close(() =>
            {
                EventMgr.Instance.DispatchEvent("RACE_END");
                RacingMgr.Instance.racingCtrl.OnRacingEnd();
            });
        }

        /// <summary>
        /// The retry itself runs only when `ADMgr` invokes the `Retry` callback.
        /// </summary>
        private void OnRetry()
        {
            ADMgr.Instance.ShowAD(Retry);
        }

        private void Retry()
        {

            // RACE_END is dispatched before RETRY_RACE, so listeners tear down the finished race
            // before the replay starts.
            Close(() =>
            {
                EventMgr.Instance.DispatchEvent("RACE_END");
                EventMgr.Instance.DispatchEvent("RETRY_RACE");
            });

            // This is called right after `Close` is requested, not inside the close callback.
            AdjustTrackEvent.Instance.ReplayRacing();
        }
    }
}
