/// <summary>
/// Interstitial ads of an ad network, as AdProvider shows them
/// </summary>
public interface IInterstitialAd
{
    /// <returns>False when no ad is loaded</returns>
    bool TryShowInterstitial();
}
