// Stand-in for the ads and share manager (an ad network and the phone's share sheet): logs the ad
// it would show and the share it would open. After RemoveAds (the no-ads purchase) no ad shows.
using UnityEngine;

public enum GameState { LEVEL_FAIL }

public class DaldaLorAdsManager
{
    static DaldaLorAdsManager s_Instance;
    bool adsRemoved;

    public static DaldaLorAdsManager Instance => s_Instance ?? (s_Instance = new DaldaLorAdsManager());

    public void ShowAd(GameState state)
    {
        if (!adsRemoved) Debug.Log("Ads: ad shown for " + state);
    }

    public void HideGplus() { }

    public void Share() => Debug.Log("Ads: share opened");

    public void RemoveAds()
    {
        adsRemoved = true;
        Debug.Log("Ads: removed");
    }

    internal static void Reset() => s_Instance = null;
}
