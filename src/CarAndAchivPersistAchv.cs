/*
 * Grants a car through the Soomla store when the achievement unlocks, using the entry's carId
 * field. It also keeps the progress count in storage. The count is written after every increment
 * and at game end. It is read back after the base load.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;

public class CarAndAchivPersistAchv : AchvBase, ISaveAchvData
{
    public CarAndAchivPersistAchv(AchvType achvType, Action<string, int> save, Func<string, int> load, params AchvData[] achvDataArr) 
                : base(achvType, save, load, achvDataArr)
    {
    }

    protected override void UnlockAchv()
    {
        Debug.Log("Unlocking Reward" + achvType + " " + curIndex + " / " + maxIndex);
        // The grant and the analytics event both read the current entry before base.UnlockAchv is
        // called.
        Soomla.Store.StoreInventory.GiveItem(achvDataArr[curIndex].carId, 1);

        Analytics.CustomEvent("BuyCar", new System.Collections.Generic.Dictionary<string, object>
        {
            { "CarName", achvDataArr[curIndex].carId },
            { "Currency", achvType.ToString() },
        });

        base.UnlockAchv();


    }

    public override void IncAchv(int amount = 1)
    {
        base.IncAchv(amount);
        // Saving on every increment costs one write per call, but no progress is lost if the game
        // stops mid-play.
        SaveKey(countId, count);
    }

    public override void OnGameEnd()
    {
        base.OnGameEnd();
        SaveKey(countId, count);
    }

    protected override void LoadData()
    {
        base.LoadData();
        // The stored count overwrites whatever base.LoadData left in count.
        count = LoadKey(countId);

    }

    public void SaveData()
    {
        SaveKey(countId, count);
    }

    
}
