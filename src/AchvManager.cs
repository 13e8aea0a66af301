/*
 * Builds one achievement object for each AchvType in Awake, giving each PlayerPrefs.SetInt and
 * PlayerPrefs.GetInt as its save and load, and passes calls on by type to that object. The game
 * start and end hooks go to every achievement, and on quit the ones that implement ISaveAchvData
 * save their progress. Awake must run before any other call, because the dictionary stays null
 * until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds one achievement for each AchvType; progress is saved in PlayerPrefs
/// </summary>
public class AchvManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. If several managers wake, the last one is the one other code reaches.
    /// </summary>
    public static AchvManager Instance;

    private Dictionary<AchvType, AchvBase> achvDict;

    private void Awake()
    {
        Instance = this;
        Action<string, int> save = PlayerPrefs.SetInt;
        Func<string, int> load = PlayerPrefs.GetInt;

        // Each achievement reads its saved step index in its constructor, so building this
        // dictionary reads PlayerPrefs. Steps are listed in rising goal order. For example,
        // GameCount unlocks at 1, then 10, then 100 games.
        achvDict = new Dictionary<AchvType, AchvBase>
        {
            {
                AchvType.GameCount, new CarAndAchivPersistAchv(AchvType.GameCount, save, load,
                    new AchvData("achv_first_game", 1, "car_taxi"),
                    new AchvData("achv_10_games", 10, "car_police"),
                    new AchvData("achv_100_games", 100, "car_truck"))
            },
            {
                AchvType.Distance, new OnePlayAchv(AchvType.Distance, save, load,
                    new AchvData("achv_distance_100", 100),
                    new AchvData("achv_distance_500", 500),
                    new AchvData("achv_distance_1000", 1000))
            },
            {
                AchvType.DistanceSumReward, new CarPersistReward(AchvType.DistanceSumReward, save, load,
                    new AchvData("car_bus", 1000),
                    new AchvData("car_van", 5000),
                    new AchvData("car_limo", 20000))
            },
            {
                AchvType.DistanceReward, new CarOnePlayAchv(AchvType.DistanceReward, save, load,
                    new AchvData("car_sport", 300),
                    new AchvData("car_jeep", 700),
                    new AchvData("car_supercar", 1500))
            }
        };
    }

    public void RunOnGameStart()
    {
        foreach (AchvBase achv in achvDict.Values)
        {
            achv.OnGameStart();
        }
    }

    public void RunOnGameEnd()
    {
        foreach (AchvBase achv in achvDict.Values)
        {
            achv.OnGameEnd();
        }
    }

    public void IncAchv(AchvType achvType, int amount)
    {
        // A type with no entry throws KeyNotFoundException. Every AchvType value has an entry
        // here.
        achvDict[achvType].IncAchv(amount);
    }

    public void UnlockAchv(AchvType achvType, int value)
    {
        achvDict[achvType].UnlockAchv(value);
    }

    private void OnApplicationQuit()
    {
        foreach (ISaveAchvData achv in achvDict.Values.OfType<ISaveAchvData>())
        {
            achv.SaveData();
        }
    }
}
