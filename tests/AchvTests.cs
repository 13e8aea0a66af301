/*
 * Checks achievement steps that unlock cars, both in whole scene games and in CarOnePlayAchv and
 * CarPersistReward built over two steps, car_a at 100 and car_b at 200. The directly built ones
 * keep their progress in the saved dictionary, while cars are read back from PlayerPrefs.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class AchvTests
{
    readonly Dictionary<string, int> saved = new Dictionary<string, int>();
    readonly AchvData[] steps = { new AchvData("car_a", 100), new AchvData("car_b", 200) };

    public AchvTests()
    {
        // Each test runs on a fresh instance, so deleting the prefs file here starts every test
        // with all cars at zero.
        File.Delete("PlayerPrefs.txt");
    }

    void Save(string key, int value) => saved[key] = value;

    int Load(string key) => saved.GetValueOrDefault(key);

    [Fact]
    public void AGamePlayedToTheLoseMenuUnlocksStepsAndGivesTheirCars()
    {
        Scene.Load();
        string output = Scene.PlayGame(320);
        Assert.Contains("Social: achievement achv_first_game at 100%", output);
        Assert.Contains("Social: achievement achv_distance_100 at 100%", output);
        Assert.Equal(1, Scene.Pref("car_taxi"));
        Assert.Equal(0, Scene.Pref("achv_first_game"));
        Assert.Equal(1, Scene.Pref("car_sport"));
    }

    [Fact]
    public void APersistentCountAndItsStepSurviveANewAchvManager()
    {
        Scene.Load();
        Scene.PlayGame(600);
        Example.Build();
        Scene.PlayGame(400);
        Assert.Equal(1, Scene.Pref("car_bus"));
        Example.Build();
        Scene.PlayGame(3000);
        Assert.Equal(1, Scene.Pref("car_bus"));
        Assert.Equal(0, Scene.Pref("car_van"));
    }

    [Fact]
    public void AOnePlayCountRestartsWithEachGame()
    {
        var achv = new CarOnePlayAchv(AchvType.DistanceReward, Save, Load, steps);
        achv.IncAchv(60);
        achv.OnGameStart();
        achv.IncAchv(60);
        // 60 plus 60 would pass the 100 step, but OnGameStart restarts the count, so car_a stays
        // locked.
        Assert.Equal(0, Scene.Pref("car_a"));
    }

    [Fact]
    public void OneGainPassesTwoGoalsAndAfterTheLastStepNothingUnlocks()
    {
        var achv = new CarPersistReward(AchvType.DistanceSumReward, Save, Load, steps);
        achv.UnlockAchv(250);
        Assert.Equal(1, Scene.Pref("car_b"));
        achv.IncAchv(1000);
        Assert.Equal(1, Scene.Pref("car_a"));
        Assert.Equal(1, Scene.Pref("car_b"));
        // 250 passes both 100 and 200, and the saved step index of 2 is one past the last step, so
        // the 1000 finds nothing left to unlock.
        Assert.Equal(2, saved["DistanceSumReward_index"]);
    }
}
