/*
 * Achievement whose count is saved and reloaded, so progress carries across plays.
 */
using System;

public class PersistAchv : AchvBase, ISaveAchvData
{
    public PersistAchv(AchvType achvType, Action<string, int> save, Func<string, int> load, params AchvData[] achvDataArr) 
                : base(achvType, save, load, achvDataArr)
    {
    }

    

    public void SaveData()
    {
        // This also saves curIndex, so an explicit save records the reached step along with the
        // count.
        SaveKey(countId, count);
        SaveKey(indexId, curIndex);
    }

    public override void OnGameEnd()
    {
        base.OnGameEnd();
        SaveKey(countId, count);
    }

    protected override void LoadData()
    {
        base.LoadData();
        count = LoadKey(countId);

    }

    

    
}
