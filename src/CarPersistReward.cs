/*
 * Persisted-count achievement that grants the car named by the entry's id. Its unlock logic
 * replaces the base unlock.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;

public class CarPersistReward : PersistAchv
{
    public CarPersistReward(AchvType achvType, Action<string, int> save, Func<string, int> load, params AchvData[] achvDataArr) 
                : base(achvType, save, load, achvDataArr)
    {
    }

    protected override void UnlockAchv()
    {
        Debug.Log("Unlocking Reward" + achvType + " " + curIndex + " / " + maxIndex);
        Soomla.Store.StoreInventory.GiveItem(achvDataArr[curIndex].id, 1);

        Analytics.CustomEvent("BuyCar", new System.Collections.Generic.Dictionary<string, object>
        {
            { "CarName", achvDataArr[curIndex].id },
            { "Currency", achvType.ToString() },
        });

        // This moves to the next entry and saves only the index. The new threshold comes from that
        // entry, and the last one leaves achvCount unchanged.
        curIndex++;

        if (hasAchvLeft())
        {
            achvCount = achvDataArr[curIndex].count;
        }

        SaveKey(indexId, curIndex);


    }

}
