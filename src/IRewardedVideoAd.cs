/// <summary>
/// Rewarded videos of an ad network; the network hands the reward to AdProvider.GiveReward
/// </summary>
public interface IRewardedVideoAd
{
    bool isVideoReady();

    /// <returns>False when no video is loaded</returns>
    bool TryShowVideo();
}
