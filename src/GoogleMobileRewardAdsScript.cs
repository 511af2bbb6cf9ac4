/*
 * Manages one rewarded ad at a time. Start loads it, a successful load reveals
 * RewardedAdUIDisplay, and UserChoseToWatchAd shows the ad only once it has loaded. Earning the
 * reward grants a random gold sum through GoldManager.SellItem, and closing the ad loads a fresh
 * one. The other callbacks only log.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
public class GoogleMobileRewardAdsScript : MonoBehaviour
{
    private RewardedAd rewardedAd;
    public GoldManager goldManager;
    public GameObject RewardedAdUIDisplay;
    public void Start()
    {
        LoadRewardAd();
    }
    public void LoadRewardAd()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_AD_UNIT_ID";
        // Each load makes a new RewardedAd object with its own handler subscriptions, and the
        // previous object is simply dropped.
        this.rewardedAd = new RewardedAd(adUnitId);

        this.rewardedAd.OnAdLoaded += this.HandleRewardedAdLoaded;
        this.rewardedAd.OnAdFailedToLoad += this.HandleRewardedAdFailedToLoad;
        this.rewardedAd.OnAdOpening += this.HandleRewardedAdOpening;
        this.rewardedAd.OnAdFailedToShow += this.HandleRewardedAdFailedToShow;
        this.rewardedAd.OnUserEarnedReward += this.HandleUserEarnedReward;
        this.rewardedAd.OnAdClosed += this.HandleRewardedAdClosed;
        AdRequest request = new AdRequest.Builder().Build();
        this.rewardedAd.LoadAd(request);
    }
    public void UserChoseToWatchAd()
    {
        // Does nothing when no ad has finished loading, so a tap before the load completes is
        // ignored.
        if (this.rewardedAd.IsLoaded())
        {
            this.rewardedAd.Show();
        }
    }

    public void HandleRewardedAdLoaded(object sender, EventArgs args)
    {
        print("HandleRewardedAdLoaded event received");
        // The option UI appears only after a load succeeds, and nothing in this class hides it
        // again.
        DisplayRewardAdsOption();
    }
    public void HandleRewardedAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
        print(
            "HandleRewardedAdFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardedAdOpening(object sender, EventArgs args)
    {
        print("HandleRewardedAdOpening event received");
    }

    public void HandleRewardedAdFailedToShow(object sender, AdErrorEventArgs args)
    {
        print(
            "HandleRewardedAdFailedToShow event received with message: "
                             + args.Message);
    }
    /// <summary>
    /// A shown ad can't be shown again, so the next one is loaded for the option.
    /// </summary>
    public void HandleRewardedAdClosed(object sender, EventArgs args)
    {
        print("HandleRewardedAdClosed event received");
        LoadRewardAd();
    }
    public void HandleUserEarnedReward(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        // Gold comes from RewardUser regardless of the reward type and amount the ad reports,
        // which are only logged.
        RewardUser();
        Debug.Log(type + " rew" + amount);
        print(
            "HandleRewardedAdRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    public void RewardUser()
    {
        // Integer Range excludes 1500, so the grant is 100 to 1499 gold.
        int RandomGoldAmount = UnityEngine.Random.Range(100, 1500);
        goldManager.SellItem(RandomGoldAmount);
    }
    public void DisplayRewardAdsOption()
    {
        RewardedAdUIDisplay.SetActive(true);
    }
}
