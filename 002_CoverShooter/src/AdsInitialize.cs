/*
 * Connects the shared Advertisements singleton to game rewards. It initializes the singleton in
 * Awake, and shows interstitials only once a PlayerPrefs key named "Ads" exists. When a rewarded
 * video's callback reports completion, rewardicompleted fills the reward panel and adds 50 coins
 * through GameManager.
 */
using UnityEngine;
using UnityEngine.Events;

public class AdsInitialize : MonoBehaviour
{
    public GameObject panelReward;
    public RewardManager rewardManager;
    public GameManager gameManager;

    void Awake()
    { 
        Advertisements.Instance.Initialize();
    }
    void Start()
    {
      
    }
    public void ShowInterstitial()
    {
        // Without the "Ads" key the method returns without showing anything.
        if (PlayerPrefs.HasKey("Ads"))
        { 
            Advertisements.Instance.ShowInterstitial(InterstitialClosed);
        }
    }

    void InterstitialClosed(string advertiser)
    {
        Debug.Log("Interstitial closed from: " + advertiser + " -> Resume Game ");
    }

    public void rewardicompleted()
    {
        // RewardManager.SetPurshase looks this sprite name up under Resources/Sprites.
        rewardManager.SetPurshase("Icon_Coins_Large", "50");

        panelReward.SetActive(true);
        gameManager.GetCoins(50);
    }
    public void ShowRewarded()
    {
        Advertisements.Instance.ShowRewardedVideo(CompleteMethod);

        Debug.Log("Rewarded ad has completed. The user should be rewarded now.");

    }

  

    /// <summary>
    /// A completed video grants the 50-coin reward; both branches log.
    /// </summary>
    void CompleteMethod(bool completed, string advertiser)
    {
        if (completed)
        {
            Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed.ToString());
            rewardicompleted();
        }
        else
        {
            Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed.ToString());
        }
    }
}
