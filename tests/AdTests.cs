/*
 * Checks rewarded and interstitial ads as they show in the scene, through the Ads and Firebase
 * lines written to the console, the saved game counter and which pop-ups are active.
 */
using GoogleMobileAds.Api;
using Xunit;

public class AdTests
{
    [Fact]
    public void WatchingTheVideoRevivesOneFrameLaterAndLoadsTheNextVideo()
    {
        Scene.Load();
        Scene.Play("MenuManager.ButtonStartGame", "score 320", "event PlayerDeath", "wait 1.1");
        Assert.Contains("Ads: load ADMOB_ANDROID_REWARDED_NPA_UNIT_ID", Scene.Play("MenuManager.WathAdForRebornButtonClick"));
        Assert.Equal(1, Scene.Pref("gameIndex"));
        // gameIndex is still 1 right after the video, and the revive lands only after one more
        // short wait.
        Scene.Play("wait 0.02");
        Assert.Equal(2, Scene.Pref("gameIndex"));
        Assert.False(Scene.Active("continuePopUp"));
    }

    [Fact]
    public void EveryThirdLoseMenuShowsAnInterstitial()
    {
        Scene.Load();
        Assert.DoesNotContain("ShowInterstitial", Scene.Play("MenuManager.ShowLoseMenu", "MenuManager.ShowLoseMenu"));
        // The third lose menu, not the first two, shows the interstitial and loads the next one.
        string output = Scene.Play("MenuManager.ShowLoseMenu");
        Assert.Contains("Firebase: ShowInterstitial", output);
        Assert.Contains("Ads: load ADMOB_ANDROID_INTERSTITIAL_NPA_UNIT_ID", output);
    }

    [Fact]
    public void ConsentPicksThePersonalisedAds()
    {
        Assert.Contains("Ads: load ADMOB_ANDROID_INTERSTITIAL_NPA_UNIT_ID extras [npa=1]", Scene.Load());
        Assert.Contains("Ads: load ADMOB_ANDROID_REWARDED_PERS_UNIT_ID extras []", Scene.Load("consent 1"));
    }

    [Theory]
    [InlineData(298, false)]
    [InlineData(299, true)]
    public void WithoutAVideoTheContinueOfferNeeds299Coins(int coins, bool isOffered)
    {
        // Scene.Load clears noFill after building, so only the ad loads made while the scene loads
        // fail to fill.
        MobileAds.noFill = true;
        Scene.Load("coins " + coins);
        Scene.Play("MenuManager.ButtonStartGame", "score 320", "event PlayerDeath", "wait 1.6");
        Assert.Equal(isOffered, Scene.Active("continuePopUp"));
        Assert.Equal(!isOffered, Scene.Active("loseMenu"));
    }
}
