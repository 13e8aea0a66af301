using UnityEngine;

/// <summary>
/// Keeps the player's league best. The league's online server is not in these files, and nothing
/// is sent anywhere.
/// </summary>
public class LeagueManager : MonoBehaviour
{
    public static LeagueManager Instance;

    public LeagueUI leagueUI;
    public MenuPopUpManager menuPopUpManager;

    private bool isRewardDue;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A score above the league best is the new best, and earns a league reward
    /// </summary>
    public void ReportGame(int score)
    {
        if (Storage.IsLeagueEnabled() && score > Storage.GetLeagueBest())
        {
            Storage.SetLeagueBest(score);
            isRewardDue = true;
        }
    }

    public void ShowRewardPopUp()
    {
        if (isRewardDue)
        {
            menuPopUpManager.ShowLeagueReward();
            isRewardDue = false;
        }
    }

    public void ShowUI(bool isShow)
    {
        if (isShow && Storage.IsLeagueEnabled())
            leagueUI.Show(Storage.GetLeagueBest());
        else
            leagueUI.HideAll();
    }
}
