/*
 * Keeps one persistent object that loads and shows AdMob banner, interstitial and rewarded video
 * ads. Start loads an interstitial and a rewarded video up front. After an interstitial is shown,
 * a new one is requested five seconds later, and closing a rewarded video starts its next load. A
 * completed rewarded video adds coins to the TotalCoins PlayerPrefs key and refreshes the main
 * menu's coin display.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class Admanager : MonoBehaviour
{

    public static Admanager instance;

    string appID = "YOUR_ADMOB_APP_ID";
    string bannerID = "YOUR_BANNER_AD_UNIT_ID";
    string fullScreenAdID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    string rewardedAdID = "YOUR_REWARDED_AD_UNIT_ID";

    BannerView bannerView;
    InterstitialAd fullScreenAd;
    RewardBasedVideoAd rewardedAd;

    /// <summary>
    /// The first instance becomes the static instance and survives scene loads, while any later
    /// copy destroys this component.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }
    void Start()
    {


        RequestInterstitialAd();

        // This must be assigned before RequestRewardedAd runs, because that method loads through
        // this field.
        this.rewardedAd = RewardBasedVideoAd.Instance;

        RequestRewardedAd();

        this.rewardedAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        this.rewardedAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        this.rewardedAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        this.rewardedAd.OnAdClosed += HandleRewardBasedVideoClosed;

    }
    /// <summary>
    /// HideBanner depends on this having run first, since bannerView is only created here.
    /// </summary>
    public void RequestBanner()
    {
        bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Show();

    }
    public void HideBanner()
    {
        bannerView.Hide();
    }

    public void RequestInterstitialAd()
    {
        fullScreenAd = new InterstitialAd(fullScreenAdID);
        AdRequest request = new AdRequest.Builder().Build();
        fullScreenAd.LoadAd(request);

    }

    public void ShowInterstitialAd()
    {
        if (fullScreenAd.IsLoaded())
        {
            fullScreenAd.Show();     
            // Calls InterstitialLoader by name after 5 seconds so a new InterstitialAd is created
            // and loaded for the next show.
            Invoke("InterstitialLoader", 5f);
        }
        else
        {
            Debug.Log("FullScreen Ad loaded");
            // Nothing is shown in this branch; the new load is there so that a later call can
            // succeed.
            RequestInterstitialAd();
        }

    }

    public void RequestRewardedAd()
    {
        AdRequest request = new AdRequest.Builder().Build();
        this.rewardedAd.LoadAd(request, rewardedAdID);
    }

    public void ShowRewardedAd()
    {
        if (this.rewardedAd.IsLoaded())
        {
            this.rewardedAd.Show();
        }
        else
        {
            Debug.Log("Rewarded ad not loaded");

        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("Rewarded Video ad loaded successfully");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Failed to load rewarded video ad : " + args.Message);

    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("You have been rewarded with  " + amount.ToString() + " " + type);
        // Credits a fixed 20 coins, while the amount carried by the reward is only logged.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 20);
        // Needs a MainMenuScript in the loaded scene so the shown total can be updated.
        FindObjectOfType<MainMenuScript>().TotalCoinsToShow();

        
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("Rewarded video has closed");
        // Loading again on close keeps a rewarded video ready for the next ShowRewardedAd call.
        RequestRewardedAd();
    }
    void InterstitialLoader()
    {
        RequestInterstitialAd();
    }

    void VideoLoader()
    {
        RequestRewardedAd();
    }

    public void tester()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 20);
    }
   
}
