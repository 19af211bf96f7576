// Stand-in for the game's ad service (Chartboost, AdMob, Unity Ads, ironSource): it shows no ad,
// it only logs which one the game asked for.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager instance = new AdsManager();

    void Show(string ad) => Debug.Log("Ad: " + ad + " (none shown)");

    public void ShowChartboost() => Show("Chartboost");
    public void ShowAdmobBanner() => Show("AdMob banner");
    public void HideAdmobBanner() => Debug.Log("Ad: AdMob banner hidden");
    public void ShowUnityAd() => Show("Unity Ads");
    public void ShowIronsourceInterstitial() => Show("ironSource interstitial");
}
