/*
 * Achievement whose count restarts at zero at each game start, so progress covers one play.
 */
using System;

public class OnePlayAchv : AchvBase
{
    public OnePlayAchv(AchvType achvType, Action<string, int> save, Func<string, int> load, params AchvData[] achvDataArr) 
                : base(achvType, save, load, achvDataArr)
    {
    }

    public override void OnGameStart()
    {
        count = 0;
    }
}
