using UnityEngine;

/// <summary>
/// Rewards that a rewarded video can give
/// </summary>
public enum RewardEnum
{
    Reborn
}

/// <summary>
/// Shows the ads of the ad components beside it and gives the rewards of their videos
/// </summary>
public class AdProvider : MonoBehaviour
{
    public static AdProvider Instance;

    /// <summary>
    /// ShowAdIfNeeded shows an interstitial at every this many calls
    /// </summary>
    private const int interstitialFrequency = 3;

    private IInterstitialAd interstitialAd;
    private IRewardedVideoAd rewardedVideoAd;
    private RewardEnum curReward;
    private int adRequestCount;

    private void Awake()
    {
        Instance = this;
        interstitialAd = GetComponent<IInterstitialAd>();
        rewardedVideoAd = GetComponent<IRewardedVideoAd>();
    }

    public bool CanShowRewardedAd()
    {
        return rewardedVideoAd.isVideoReady();
    }

    /// <summary>
    /// Keeps the reward for GiveReward, which the video calls back when it is watched
    /// </summary>
    public void ShowRewardedAd(RewardEnum reward, string param)
    {
        curReward = reward;
        rewardedVideoAd.TryShowVideo();
    }

    public void GiveReward()
    {
        switch (curReward)
        {
            case RewardEnum.Reborn:
                EventManager.TriggerEvent(Events.TriggerReborn);
                break;
        }
    }

    public void ShowAdIfNeeded()
    {
        adRequestCount++;
        if (adRequestCount % interstitialFrequency == 0)
        {
            interstitialAd.TryShowInterstitial();
        }
    }
}
