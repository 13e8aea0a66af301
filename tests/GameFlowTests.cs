/*
 * Drives games through Scene commands and checks menu navigation, the back key, pop-ups, the
 * league prompt, the continue offer after death, coin rewards and the odometer. Each test starts
 * from Scene.Load, which wipes saved prefs and rebuilds the example, then reads active objects,
 * texts, prefs and console output. Example.Build inside a test rebuilds without wiping prefs, so
 * values saved in one session are checked in the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameFlowTests
{
    [Fact]
    public void MenusStackAndTheBackKeyQuitsAtMain()
    {
        Scene.Load();
        Scene.Play("NavigationManager.ShowGarage", "NavigationManager.ShowCoinMarket");
        Assert.True(Scene.Active("coinMenu"));
        // Opening the coin market hides the garage below it, along with the more-coins button and
        // the rain effect.
        Assert.False(Scene.Active("garageMenu") || Scene.Active("getMoreCoinsButton") || Scene.Active("rain"));
        Scene.Play("key Escape");
        Assert.True(Scene.Active("garageMenu"));
        Scene.Play("key Escape");
        Assert.True(Scene.Active("mainMenu"));
        Assert.False(Host.hasQuit);
        // With only the main menu left, Escape quits the app instead of going back.
        Scene.Play("key Escape");
        Assert.True(Host.hasQuit);
    }

    [Fact]
    public void TheLoseMenuIsARootOfTheBackStack()
    {
        Scene.Load();
        // The garage opened before the lose menu is dropped, so after backing out of the town menu
        // a second Escape quits.
        Scene.Play("NavigationManager.ShowGarage", "NavigationManager.ShowLoseMenu", "NavigationManager.ShowTownMenu", "key Escape");
        Assert.True(Scene.Active("loseMenu"));
        Scene.Play("key Escape");
        Assert.True(Host.hasQuit);
    }

    [Fact]
    public void OnePopUpAtATimeAndBackClosesItFirst()
    {
        Scene.Load();
        Scene.Play("MenuPopUpManager.ShowHowToPlay", "MenuPopUpManager.ShowThankYou");
        Assert.False(Scene.Active("howToPlay"));
        Assert.True(Scene.Active("thankYou"));
        // Escape closes the open pop-up before touching the menu stack, so the app keeps running.
        Scene.Play("key Escape");
        Assert.False(Scene.Active("thankYou"));
        Assert.False(Host.hasQuit);
    }

    [Fact]
    public void TheLeaguePromptShowsOnceHalfASecondAfterStartAndDecliningIsLogged()
    {
        Scene.Load();
        Scene.Play("wait 0.4");
        Assert.False(Scene.Active("leagueNoEnter"));
        Scene.Play("wait 0.2");
        Assert.True(Scene.Active("leagueNoEnter"));
        Assert.Contains("Firebase: DeclineFirstTimeLeaguePrompt", Scene.Play("key Escape"));
        // The rebuild keeps the saved prefs, so the declined prompt is not shown again.
        Example.Build();
        Scene.Play("wait 1");
        Assert.False(Scene.Active("leagueNoEnter"));
    }

    [Fact]
    public void NoLeaguePromptWhileTheLeagueIsOn()
    {
        Scene.Load("league 1");
        Scene.Play("wait 1");
        Assert.False(Scene.Active("leagueNoEnter"));
    }

    [Fact]
    public void StartAndRestartShowTheHudAndCountGames()
    {
        Scene.Load("alternativeControls 1");
        Scene.Play("MenuManager.ButtonStartGame");
        Assert.False(Scene.Active("mainMenu"));
        Assert.True(Scene.Active("odometr") && Scene.Active("pauseButton") && Scene.Active("breakPedal") && Scene.Active("controlsHint"));
        Assert.False(Scene.Obj("menuCanvasObj").GetComponent<Canvas>().enabled);
        Scene.Play("MenuManager.RestartGame");
        Assert.Equal(2, Scene.Pref("gameIndex"));
        Assert.False(Scene.Active("controlsHint"));
    }

    [Fact]
    public void DeathOffersToContinueAfterOneSecondAndDecliningShowsTheLoseMenu()
    {
        Scene.Load();
        Scene.Play("MenuManager.ButtonStartGame", "score 320", "event PlayerDeath", "wait 0.9");
        // At 0.9 seconds after death the brake pedal is already hidden, but the offer has not
        // appeared yet.
        Assert.False(Scene.Active("breakPedal") || Scene.Active("continuePopUp"));
        Scene.Play("wait 0.2");
        Assert.True(Scene.Active("continuePopUp"));
        Scene.Play("MenuManager.ContinuePopUpClose");
        Assert.False(Scene.Active("continuePopUp"));
        Assert.True(Scene.Active("loseMenu"));
    }

    [Theory]
    [InlineData(0, 50, false)]
    [InlineData(0, 51, true)]
    [InlineData(3, 170, false)]
    public void TheContinueOfferNeedsMoreThanTheTownsThreshold(int town, int score, bool isOffered)
    {
        Scene.Load("town " + town);
        // The score must exceed the town's threshold: in town 0, 50 gets no offer and 51 does, and
        // in town 3, 170 is still not enough.
        Scene.Play("MenuManager.ButtonStartGame", "score " + score, "event PlayerDeath", "wait 1.6");
        Assert.Equal(isOffered, Scene.Active("continuePopUp"));
        Assert.Equal(!isOffered, Scene.Active("loseMenu"));
    }

    [Fact]
    public void RebornCosts299CoinsAndTheNextOfferIsJudgedFromThisDeath()
    {
        Scene.Load("coins 298");
        Scene.Play("MenuManager.ButtonStartGame", "score 320", "event PlayerDeath", "wait 1.1", "MenuManager.PayForRebornButtonClick");
        Assert.True(Scene.Active("continuePopUp"));
        // With 298 coins the paid reborn did nothing, and at 300 it goes through and leaves 300 -
        // 299 = 1 coin.
        Scene.Play("pref coins 300", "MenuManager.PayForRebornButtonClick");
        Assert.False(Scene.Active("continuePopUp"));
        Assert.Equal(1, Scene.Pref("coins"));
        Assert.Equal(2, Scene.Pref("gameIndex"));
        // This death is measured from the last one at 320, so 360 gains only 40, which is not over
        // town 0's 50, and the lose menu shows.
        Scene.Play("score 360", "event PlayerDeath", "wait 1.6");
        Assert.True(Scene.Active("loseMenu"));
    }

    [Fact]
    public void TheLoseMenuShowsAndReportsTheScore()
    {
        Scene.Load("league 1");
        string output = Scene.PlayGame(320);
        Assert.Equal("320", Scene.Text("scoreText"));
        Assert.True(Scene.Active("hiScoreFlag"));
        Assert.Contains("Social: score 320 to distance_leaderboard", output);
        Assert.Equal(320, Scene.Pref("leagueBest"));
        Assert.True(Scene.Active("leagueReward"));
        // A lower 300 clears the high-score flag and the league reward, and the league best stays
        // at 320.
        Scene.PlayGame(300);
        Assert.False(Scene.Active("hiScoreFlag") || Scene.Active("leagueReward"));
        Assert.Equal(320, Scene.Pref("leagueBest"));
    }

    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void TownsThreeAndFourReportNoLeagueScore(int town)
    {
        Scene.Load("league 1", "town " + town);
        Scene.Play("MenuManager.ButtonStartGame", "score 40", "event PlayerDeath", "wait 1.6");
        Assert.True(Scene.Active("loseMenu"));
        Assert.Equal(0, Scene.Pref("leagueBest"));
    }

    /// <summary>
    /// Reads the four shown odometer digits from thousands down to ones, so 32 reads as 0032.
    /// </summary>
    static string Odometer() => string.Concat(new[] { 1000, 100, 10, 1 }.Select(place => Scene.Text("odometr " + place + "s shown")));

    [Fact]
    public void EndScreenCoinsAreGivenOnceAndCountedUpOnTheOdometer()
    {
        Scene.Load();
        Scene.PlayGame(320);
        Assert.Equal(32, Scene.Pref("coins"));
        Assert.Equal("+32", Scene.Text("floatingCoins"));
        Scene.Play("wait 1");
        // One second into the count-up, the odometer shows a value strictly between 0 and the 32
        // coins.
        Assert.InRange(int.Parse(Odometer()), 1, 31);
        Scene.Play("wait 1.1");
        Assert.Equal("0032", Odometer());
        Scene.Play("MenuManager.RestartGame");
        Assert.Equal(32, Scene.Pref("coins"));
    }

    [Theory]
    [InlineData("town 3", 320, 16)]
    [InlineData("car 2", 320, 64)]
    [InlineData("car 2", 4, 0)]
    public void CoinsFollowTheTownAndTheCarAndUnderOneCoinNoneAreGiven(string pref, int score, int coins)
    {
        Scene.Load(pref);
        Scene.Play("NavigationManager.ShowLoseMenu", "EndPlayScoreManager.DisplayErnedCoins " + score);
        Assert.Equal(coins, Scene.Pref("coins"));
        // Traced from the data: 320 gives 32 coins by default, 16 in town 3 and 64 with car 2. 4
        // points with car 2 would be 0.8 of a coin, so none are given and no floating text is set.
        Assert.Equal(coins == 0 ? null : "+" + coins, Scene.Text("floatingCoins"));
    }

    [Fact]
    public void TheOdometerAndTheFpsDisplayShowTheirValues()
    {
        Scene.Load();
        Scene.Play("Odometr.SetEndValue 1234", "wait 2 30");
        Assert.Equal("1234", Odometer());
        Assert.Equal("30 FPS <size=24>[30 - 30]</size>", Scene.Text("fps"));
        Scene.Play("Odometr.SetEndValue -15");
        // A negative end value wraps within four digits: 10000 - 15 = 9985.
        Assert.Equal("9985", Odometer());
        Scene.Play("Odometr.SetEndValue 98");
        Assert.Equal("0098", Odometer());
    }

    [Fact]
    public void AMistypedCommandSaysSoAndTheRunGoesOn()
    {
        Scene.Load();
        // The unknown command only prints a message, and the next command still runs.
        Assert.Equal("unknown command, component or method: Garage.Show", Scene.Play("Garage.Show").Trim());
        Scene.Play("NavigationManager.ShowGarage");
        Assert.True(Scene.Active("garageMenu"));
    }
}
