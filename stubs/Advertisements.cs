// Stand-in for the mobile-ads SDK's Advertisements class: no ad network; a video plays to its end at once.
using UnityEngine;
using UnityEngine.Events;

public class Advertisements
{
    const string Advertiser = "stand-in ad network";
    static Advertisements instance;
    bool initialized;

    public static Advertisements Instance => instance ??= new Advertisements();

    public void Initialize()
    {
        initialized = true;
        Debug.Log("[ads] initialized");
    }

    public void ShowRewardedVideo(UnityAction<bool, string> completeMethod) => completeMethod(initialized, Advertiser);

    public void ShowInterstitial(UnityAction<string> interstitialClosed) => interstitialClosed(Advertiser);
}
