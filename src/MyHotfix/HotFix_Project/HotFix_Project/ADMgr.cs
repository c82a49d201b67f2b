/*
 * Wraps ADManager's rewarded-ad flow in a lazily created singleton. The constructor registers
 * seven handlers with ADManager. ShowAD stores an optional callback and asks ADManager to show an
 * ad. When OnUserEarnedReward fires, ShowADCallback runs that callback and then records daily and
 * mission progress and an analytics event. Load results show tips only in debug mode, and an
 * unloaded ad shows a localized tip that depends on network reachability.
 */
using UnityEngine;
using System;

namespace HotFix_Project
{
    public class ADMgr
    {
		static ADMgr _Instance;
		public static ADMgr Instance {
			get {
				if (_Instance == null) {
					// The first read of Instance runs the constructor, so the ADManager handlers
					// are registered at that point.
					_Instance = new ADMgr ();
				}
				return _Instance;
			}
		}

        public ADMgr()
        {
            ADManager.Instance.Init(OnAdloaded, OnAdFailedToLoad, OnAdOpening, OnAdFailedToShow, OnUserEarnedReward, OnAdClosed, OnAdNotLoad);
        }

        System.Action AdCallback;

        public void ShowAD(System.Action callback=null)
        {
            // Replaces any earlier stored callback, and a null argument clears it.
            AdCallback = callback;
            ADManager.Instance.UserChoseToWatchAd();
        }

        public void ShowADCallback()
        {
            if (AdCallback != null)
                AdCallback.Invoke();
            
                // Progress and tracking run whether or not a callback was stored.
                GameDataMgr.Instance.AddDaily("3");
                GameDataMgr.Instance.AddMission("3", 1);
                GameDataMgr.Instance.AddMission("8", 1);
                GameDataMgr.Instance.AddMission("21", 1);
                GameDataMgr.Instance.AddMission("42", 1);
                //AD埋点
                AdjustTrackEvent.Instance.ADSuccess();
		}

        void OnAdloaded()
        {
            if (GameLaunch.Instance.isDebug)
            {
                UIMgr.Instance.ShowTips( "ad load success");
            }
                 
        }

        void OnAdFailedToLoad()
        {
            if (GameLaunch.Instance.isDebug)
            {
                UIMgr.Instance.ShowTips( "ad failed to load");
            }
        }

        void OnAdOpening()
        {
            AdjustTrackEvent.Instance.ClickAD();
        }

        void OnAdFailedToShow()
        {


        }


        void OnUserEarnedReward()
        {
          		ShowADCallback();
        }

        void OnAdClosed()
        {

        }

        void OnAdNotLoad()
		{
            if (GameLaunch.Instance.IsNetworkReachability() == NETWORK_TYPE.NONE)
            {
                UIMgr.Instance.ShowTips( LanMgr.Instance.GetStr("请检查网络!"));
            }          
            else
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("暂无广告!"));
            }
        }
	}
}
