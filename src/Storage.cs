using UnityEngine;

/// <summary>
/// Saved values of the game, kept in PlayerPrefs. Nothing in these files picks the town or the car,
/// or turns on the league or the alternative controls: they read 0 or off until set.
/// </summary>
public static class Storage
{
    public static int GetCurTownInd()
    {
        return PlayerPrefs.GetInt("town");
    }

    public static int GetCurCarInd()
    {
        return PlayerPrefs.GetInt("car");
    }

    public static bool isAlternativeControls()
    {
        return PlayerPrefs.GetInt("alternativeControls") == 1;
    }

    public static bool IsLeagueEnabled()
    {
        return PlayerPrefs.GetInt("league") == 1;
    }

    /// <summary>
    /// True for a new best score, which is saved
    /// </summary>
    public static bool isNewHighScore(int score)
    {
        if (score <= PlayerPrefs.GetInt("highScore"))
            return false;

        PlayerPrefs.SetInt("highScore", score);
        return true;
    }

    public static void ChangeNewTownAlert(bool isShow)
    {
        PlayerPrefs.SetInt("newTownAlert", isShow ? 1 : 0);
    }

    public static bool hasShowedLeaguePrompt()
    {
        return PlayerPrefs.GetInt("showedLeaguePrompt") == 1;
    }

    public static void SetShowedLeaguePrompt()
    {
        PlayerPrefs.SetInt("showedLeaguePrompt", 1);
    }

    /// <summary>
    /// Counts one more game and returns its index
    /// </summary>
    public static int IncGameIndex()
    {
        int gameIndex = PlayerPrefs.GetInt("gameIndex") + 1;
        PlayerPrefs.SetInt("gameIndex", gameIndex);
        return gameIndex;
    }

    public static bool isFirstGame()
    {
        return PlayerPrefs.GetInt("notFirstGame") == 0;
    }

    public static void SetNotFirstGame()
    {
        PlayerPrefs.SetInt("notFirstGame", 1);
    }

    public static int GetLeagueBest()
    {
        return PlayerPrefs.GetInt("leagueBest");
    }

    public static void SetLeagueBest(int score)
    {
        PlayerPrefs.SetInt("leagueBest", score);
    }
}
