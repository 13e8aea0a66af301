using UnityEngine;

/// <summary>
/// Reports to the platform's leaderboard and achievements through Unity's Social
/// </summary>
public static class SocialProvider
{
    private const string leaderboardId = "distance_leaderboard";

    public static void ReportScore(float score)
    {
        Social.ReportScore((long) score, leaderboardId, success => Debug.Log("Score reported: " + success));
    }

    public static void UnlockAchievement(string achievementId)
    {
        Social.ReportProgress(achievementId, 100.0, success => Debug.Log("Achievement reported: " + success));
    }
}
