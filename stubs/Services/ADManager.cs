// Stand-in for the game's ads and billing service (not its SDK): ads always load and show; purchases answer unpaid.
using System;
using UnityEngine;

public class ADManager
{
    static ADManager _instance;

    public static ADManager instance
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

    /// <summary>
    /// False here: no purchase is ever paid. Only a test may set it (internal, visible to the Tests assembly).
    /// </summary>
    public bool isRemovedAds { get; internal set; }

    public bool isInterstitialAdsLoaded { get; private set; }

    public bool isRwardAdsLoaded { get; private set; }

    /// <summary>
    /// Interstitials shown so far (host/test API).
    /// </summary>
    public int interstitialShownCount { get; private set; }

    public void LoadBanner()
    {
        Debug.Log("ADManager: banner loaded");
    }

    public void LoadOtherAds()
    {
        isInterstitialAdsLoaded = true;
        isRwardAdsLoaded = true;
        Debug.Log("ADManager: interstitial and reward ads loaded");
    }

    /// <summary>
    /// An interstitial: shown and closed at once.
    /// </summary>
    public void ShowNormalAds(Action onClosed)
    {
        interstitialShownCount++;
        Debug.Log("ADManager: interstitial shown");
        onClosed();
    }

    /// <summary>
    /// A reward ad: always watched to the end, so onRewarded runs (never onSkipped).
    /// </summary>
    public void ShowRewardAds(Action onRewarded, Action onSkipped)
    {
        Debug.Log("ADManager: reward ad watched");
        onRewarded();
    }

    /// <summary>
    /// Buys "remove ads": answers unpaid (false).
    /// </summary>
    public void BuyRemoveAds(Action<bool> onResult)
    {
        Debug.Log("ADManager: remove ads purchase not paid");
        onResult(false);
    }

    /// <summary>
    /// Restores earlier purchases: there are none, so it answers false.
    /// </summary>
    public void RestorePurchases(Action<bool> onResult)
    {
        Debug.Log("ADManager: no purchase to restore");
        onResult(false);
    }
}
