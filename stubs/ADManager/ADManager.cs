// Stand-in for the ad SDK wrapper (ADManager), written from this project's caller ADMgr: no ad network here, so every request is answered as "ad not loaded".
using System;

public class ADManager
{
    static ADManager _instance;
    public static ADManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ADManager();
            }
            return _instance;
        }
    }

    Action onAdOpening;
    Action onUserEarnedReward;
    Action onAdClosed;
    Action onAdNotLoad;
    bool isAdRequested;

    public void Init(Action onAdLoaded, Action onAdFailedToLoad, Action onAdOpening, Action onAdFailedToShow, Action onUserEarnedReward, Action onAdClosed, Action onAdNotLoad)
    {
        this.onAdOpening = onAdOpening;
        this.onUserEarnedReward = onUserEarnedReward;
        this.onAdClosed = onAdClosed;
        this.onAdNotLoad = onAdNotLoad;
    }

    public void UserChoseToWatchAd()
    {
        isAdRequested = true;
        if (onAdNotLoad != null)
        {
            onAdNotLoad.Invoke();
        }
    }

    // Tests only: reports the last requested ad as opened, watched to the end and closed. False when no ad was requested.
    public static bool ReportWatchedForTest()
    {
        ADManager ad = Instance;
        if (!ad.isAdRequested)
        {
            return false;
        }
        ad.isAdRequested = false;
        if (ad.onAdOpening != null)
        {
            ad.onAdOpening.Invoke();
        }
        if (ad.onUserEarnedReward != null)
        {
            ad.onUserEarnedReward.Invoke();
        }
        if (ad.onAdClosed != null)
        {
            ad.onAdClosed.Invoke();
        }
        return true;
    }
}
