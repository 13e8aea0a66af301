/*
 * Keeps a single, scene-persistent AdMob helper that loads and shows interstitial and rewarded
 * video ads. Awake keeps the first instance and reads the stored personalisation choice once. That
 * choice picks the Android unit ids and whether each request carries the non-personalised extra.
 * It then initialises the SDK and requests one ad of each kind. Each close event requests the next
 * ad, so a fresh ad starts loading after every showing. A rewarded callback hands the reward to
 * AdProvider one frame later.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using GoogleMobileAds;
using System;
using System.Collections;
using Firebase.Analytics;
public class AdmobAd : MonoBehaviour , IInterstitialAd , IRewardedVideoAd
{
    private const string appIdAndroid = "ADMOB_ANDROID_APP_ID";
    private const string interstitialAndroidNPA = "ADMOB_ANDROID_INTERSTITIAL_NPA_UNIT_ID";
    private const string interstitialAndroidPers = "ADMOB_ANDROID_INTERSTITIAL_PERS_UNIT_ID";
    private const string rewardedAndroidNPA = "ADMOB_ANDROID_REWARDED_NPA_UNIT_ID";
    private const string rewardedAndroidPers = "ADMOB_ANDROID_REWARDED_PERS_UNIT_ID";

    private const string appIdIOS = "ADMOB_IOS_APP_ID";
    private const string interstitialIOS = "ADMOB_IOS_INTERSTITIAL_UNIT_ID";
    private const string rewardedIOS = "ADMOB_IOS_REWARDED_UNIT_ID";

    public static AdmobAd Instance = null;
    
    private RewardBasedVideoAd rewardBasedVideo;

    private bool showPersAds;

    private InterstitialAd interstitial;

    private string interstitialAndroid = string.Empty;
    private string rewardedAndroid = string.Empty;


    void Awake()
    {
        // A second copy destroys only this component and returns before Initialise, so the event
        // handlers are subscribed once.
        if (Instance != null)
        {
            DestroyImmediate(this);
            return;
        }
        

        Instance = this;
        DontDestroyOnLoad(this);

        Initialise();
    }

    private void Initialise()
    {
        // Initialise runs only from Awake, so the unit ids and the npa extra stay fixed for this
        // instance's lifetime.
        showPersAds = GDPRStorage.GetAdsPersonalisation();
        interstitialAndroid = showPersAds ? interstitialAndroidPers : interstitialAndroidNPA;
        rewardedAndroid = showPersAds ? rewardedAndroidPers : rewardedAndroidNPA;
        
        InitMobileAds();
        InitRewardedAds();
        InitInterstitialAds();
    }

    private void InitMobileAds()
    {
        MobileAds.Initialize(appIdAndroid);
    }

    private void InitRewardedAds()
    {
        // The SDK's shared rewarded object gets its handlers before the first LoadAd, so events
        // from that load are not missed.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        
        RequestRewardBasedVideo();
    }

    private void InitInterstitialAds()
    {
        RequestInterstitial();
    }


    private void RequestInterstitial()
    {
      Debug.Log("Interstitial - Requesting");

        if (interstitial != null)
        {
            // Release all resources used by an expired interstitial before loading a
            // new interstitial.
            interstitial.Destroy();
        }
        
        // Each request builds a new interstitial object, so its handlers must be attached again
        // before LoadAd.
        this.interstitial = new InterstitialAd(interstitialAndroid);

        // Called when an ad is shown.
        this.interstitial.OnAdOpening += this.HandleOnAdOpened;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += this.HandleOnAdClosed;

        this.interstitial.LoadAd(GetRequest());
    }

    private void RequestRewardBasedVideo()
    {
        Debug.Log("Rewarded - Requesting");
        
        this.rewardBasedVideo.LoadAd(GetRequest(), rewardedAndroid);
    }

    private AdRequest GetRequest()
    {
        var builder = new AdRequest.Builder();
        // The "npa" extra set to "1" asks AdMob for non-personalised ads when consent to
        // personalisation is absent.
        if (!showPersAds)
            builder.AddExtra("npa", "1");

        builder
            .AddTestDevice("TEST_DEVICE_ID_1")
            .AddTestDevice("TEST_DEVICE_ID_2")
            .AddTestDevice("TEST_DEVICE_ID_3")
            .AddTestDevice("TEST_DEVICE_ID_4")
            .AddTestDevice("TEST_DEVICE_ID_5");
        
        return builder.Build();
    }


    //Interstitial

    public bool isInterstitialReady()
    {
        // Stays false until a request has finished loading, so Show is never called on an ad still
        // loading.
        return interstitial != null && interstitial.IsLoaded();
    }

    public bool TryShowInterstitial()
    {
        bool ready = isInterstitialReady();

        if (ready)
        {
            interstitial.Show();
        }
        
         
        // Reports only whether Show was called, not whether the user watched or closed the ad.
        return ready;
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("On Interstitial -- Closed");
        // Reloading on close means the next TryShowInterstitial fails until the new request
        // completes.
        RequestInterstitial();
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log("On Interstitial -- Opened");
        // The analytics event is sent when the ad actually opens, not when TryShowInterstitial is
        // called.
        FirebaseAnalytics.LogEvent("ShowInterstitial");
    }

    //Rewarded

    public bool isVideoReady()
    {
        // Has no null check and relies on Awake having set rewardBasedVideo.
        return rewardBasedVideo.IsLoaded();
    }

    public bool TryShowVideo()
    {
        bool ready = rewardBasedVideo.IsLoaded();

        if (ready)
        {
            rewardBasedVideo.Show();
        }
        
        return ready;
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("On Rewarded -- Closed");
        // A new rewarded video is requested after each close, whether or not a reward was earned.
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Debug.Log("Rewarded callback");
        // The reward is handed to a coroutine on this component instead of being given inside the
        // SDK callback.
        StartCoroutine(GiveReward());
    }

    /* Wait one frame after the rewarded video's callback before giving the reward. */
    private IEnumerator GiveReward()
    {
        yield return null;

        Debug.Log("On Rewarded -- Reward");
        // AdProvider.Instance must exist when the coroutine resumes, or this call throws.
        AdProvider.Instance.GiveReward();
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.Log("On Rewarded -- Opened");
    }
}
