/// <summary>
/// Keys of AchvManager's achievements. Each name also prefixes the saved keys for that
/// achievement's count and step index, as in GameCount_index.
/// </summary>
public enum AchvType
{
    GameCount,
    Distance,
    DistanceSumReward,
    DistanceReward
}
