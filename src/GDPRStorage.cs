using UnityEngine;

/// <summary>
/// The player's consent to personalised ads, saved in PlayerPrefs; off until set
/// </summary>
public static class GDPRStorage
{
    public static bool GetAdsPersonalisation()
    {
        return PlayerPrefs.GetInt("consent") == 1;
    }
}
