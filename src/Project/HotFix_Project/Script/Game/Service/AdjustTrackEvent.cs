/*
 * Sends fixed analytics events to the Adjust SDK, one public method per game action. Each method
 * passes its own constant token string to TrackEvent.
 */
namespace HotFix_Project
{
    using com.adjust.sdk;
    using UnityEngine;
    public class AdjustTrackEvent
    {
        /// <summary>
        /// Created on first Instance access and reused afterwards. The type has no other fields.
        /// </summary>
        private static AdjustTrackEvent _instance;
        public static AdjustTrackEvent Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new AdjustTrackEvent();
                return _instance;
            }
        }

        /// <summary>
        /// Builds a new AdjustEvent from the token, with no revenue or parameters added, and hands
        /// it to Adjust.trackEvent. The callers differ only in the token they pass.
        /// </summary>
        void TrackEvent(string token)
        {
            Adjust.trackEvent(new AdjustEvent(token));
        }

        /// <summary>
        /// 解锁维修厂
        /// </summary>
        public void UnlockWorkshop()
        {
            // The tokens are string constants, so the event each method sends never varies at
            // runtime.
            TrackEvent("EVENT_TOKEN_UNLOCK_WORKSHOP");
        }

        /// <summary>
        /// 解锁车库
        /// </summary>
        public void UnlockWorkspace()
        {
            TrackEvent("EVENT_TOKEN_UNLOCK_WORKSPACE");
        }

        /// <summary>
        /// 解锁赛车
        /// </summary>
        public void UnlockRacingCar()
        {
            TrackEvent("EVENT_TOKEN_UNLOCK_RACING_CAR");
        }

        /// <summary>
        /// 赛车回放
        /// </summary>
        public void ReplayRacing()
        {
            TrackEvent("EVENT_TOKEN_REPLAY_RACING");
        }

        /// <summary>
        /// 二手车市购买车辆
        /// </summary>
        public void UsedcarBuyNum()
        {
            TrackEvent("EVENT_TOKEN_USEDCAR_BUY");
        }

        /// <summary>
        /// 二手车市购出售整备好的车辆
        /// </summary>
        public void UsedcarSaleNum()
        {
            TrackEvent("EVENT_TOKEN_USEDCAR_SALE");
        }

        /// <summary>
        /// 参加赛车
        /// </summary>
        public void PlayRacingNum()
        {
            TrackEvent("EVENT_TOKEN_PLAY_RACING");
        }
        /// <summary>
        /// 点击广告
        /// </summary>
        public void ClickAD()
        {
            // ClickAD and ADSuccess use separate tokens, so a click and a completed view are
            // counted independently.
            TrackEvent("EVENT_TOKEN_CLICK_AD");
        }
        /// <summary>
        /// 广告播放完成
        /// </summary>
        public void ADSuccess()
        {
            TrackEvent("EVENT_TOKEN_AD_SUCCESS");
        }
    }
}
