using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene through its typed commands, with fresh saved values
/// </summary>
static class Scene
{
    /// <summary>
    /// Loads the scene over the given saved values; MobileAds.noFill holds for its first ad loads only
    /// </summary>
    public static string Load(params string[] prefs)
    {
        File.Delete("PlayerPrefs.txt");
        ScoreManager.score = 0;
        string output = Play(prefs.Select(p => "pref " + p).ToArray()) + Capture(Example.Build);
        MobileAds.noFill = false;
        return output;
    }

    public static string Play(params string[] commands) => Capture(() => Array.ForEach(commands, Example.Run));

    /// <summary>
    /// A game from the start to the lose menu, declining the continue offer
    /// </summary>
    public static string PlayGame(int score) =>
        Play("MenuManager.RestartGame", "score " + score, "event PlayerDeath", "wait 1.1", "MenuManager.ContinuePopUpClose");

    static string Capture(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Obj(string name) => Host.objects.First(o => o.name == name);

    public static bool Active(string name) => Obj(name).activeInHierarchy;

    public static string Text(string name) => Obj(name).GetComponent<Text>().text;

    public static int Pref(string key) => PlayerPrefs.GetInt(key);
}
