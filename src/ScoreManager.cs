/// <summary>
/// The run's distance; the driving code, which these files don't hold, sets it
/// </summary>
public static class ScoreManager
{
    public static float score;
}
