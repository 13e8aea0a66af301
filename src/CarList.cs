using UnityEngine;

/// <summary>
/// The cars of the garage, loaded from Resources/CarArray; the saved car index points into carArray
/// </summary>
public class CarList : ScriptableObject
{
    public CarInfo[] carArray;
}
