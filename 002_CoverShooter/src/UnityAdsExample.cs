/*
 * Shows a rewarded video through Advertisements, and when the callback reports completion, grants
 * the reward through the AdsInitialize found in Awake.
 */
using UnityEngine;

public class UnityAdsExample : MonoBehaviour
{
    AdsInitialize reward;

    private void Awake()
    { 
      // FindObjectOfType returns the first active AdsInitialize in the scene.
      reward =  FindObjectOfType<AdsInitialize>();
    }

    public void ShowRewardedvedioAds()
    {
        Advertisements.Instance.ShowRewardedVideo(CompleteMethod);
    }

    void CompleteMethod(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed.ToString());
        if (completed)
        {
           reward.rewardicompleted();
        }
    }

    public void showunityrewardedAds()
    {
        ShowRewardedvedioAds();
    }
}
