// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): only the members that AdmobAd calls.
// As an ad network: a load fills at once (unless MobileAds.noFill is set) and Show plays the ad
// through; a shown ad must be loaded again before the next Show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>Not Google's: a test sets it to make every load return no ad.</summary>
        public static bool noFill;

        public static void Initialize(string appId) => Console.WriteLine("Ads: initialise " + appId);
    }

    public class AdRequest
    {
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        readonly List<string> testDevices = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public Builder AddTestDevice(string deviceId)
            {
                request.testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => request;
        }

        internal bool Fill(string adUnitId)
        {
            Console.WriteLine("Ads: load " + adUnitId + " extras [" + string.Join(", ", extras.Select(p => p.Key + "=" + p.Value)) +
                              "] test devices " + testDevices.Count + (MobileAds.noFill ? ": no fill" : ": loaded"));
            return !MobileAds.noFill;
        }
    }

    public class Reward : EventArgs
    {
    }

    /// <summary>Not Google's: what an interstitial and a rewarded video share.</summary>
    public abstract class Ad
    {
        protected bool isLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load(AdRequest request, string adUnitId) => isLoaded = request.Fill(adUnitId);

        public bool IsLoaded() => isLoaded;

        public void Show()
        {
            if (!isLoaded)
                return;
            isLoaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Watched();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Watched()
        {
        }
    }

    public class InterstitialAd : Ad
    {
        readonly string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load(request, adUnitId);

        public void Destroy() => isLoaded = false;
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(request, adUnitId);

        protected override void Watched() => OnAdRewarded?.Invoke(this, new Reward());
    }
}
