using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// League panel of the main menu with the player's league best
/// </summary>
public class LeagueUI : MonoBehaviour
{
    public GameObject leaguePanel;
    public Text leagueBestText;

    public void Show(int bestScore)
    {
        leagueBestText.text = bestScore.ToString();
        leaguePanel.SetActive(true);
    }

    public void HideAll()
    {
        leaguePanel.SetActive(false);
    }
}
