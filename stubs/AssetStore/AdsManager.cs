// Stands in for the ad-network manager (an AppLovin banner, Unity Ads interstitials): it prints
// each request; it shows no ad and grants nothing.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowApplovinBannerAtTop()
    {
        Debug.Log("AdsManager ShowApplovinBannerAtTop");
    }

    public void ShowUnityAdd()
    {
        Debug.Log("AdsManager ShowUnityAdd");
    }

    public void ShowUnityApplovin()
    {
        Debug.Log("AdsManager ShowUnityApplovin");
    }
}
