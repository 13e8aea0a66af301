using System;

[Serializable]
public class CarInfo
{
    /// <summary>
    /// The car earns twice the coins for a score
    /// </summary>
    public bool isDoubleCoin;
}
