using System;

/// <summary>
/// Achievement of several steps: each step unlocks once count reaches its goal. The step index is
/// saved under indexId, and subclasses that keep count save it under countId.
/// </summary>
public abstract class AchvBase
{
    protected AchvType achvType;
    protected AchvData[] achvDataArr;
    protected int curIndex;
    protected int maxIndex;

    /// <summary>
    /// Goal count of the current step
    /// </summary>
    protected int achvCount;
    protected int count;
    protected string countId;
    protected string indexId;

    private Action<string, int> save;
    private Func<string, int> load;

    protected AchvBase(AchvType achvType, Action<string, int> save, Func<string, int> load, params AchvData[] achvDataArr)
    {
        this.achvType = achvType;
        this.save = save;
        this.load = load;
        this.achvDataArr = achvDataArr;
        countId = achvType + "_count";
        indexId = achvType + "_index";
        maxIndex = achvDataArr.Length;
        LoadData();
    }

    protected void SaveKey(string key, int value)
    {
        save(key, value);
    }

    protected int LoadKey(string key)
    {
        return load(key);
    }

    protected virtual void LoadData()
    {
        curIndex = LoadKey(indexId);
        if (hasAchvLeft())
        {
            achvCount = achvDataArr[curIndex].count;
        }
    }

    protected bool hasAchvLeft()
    {
        return curIndex < maxIndex;
    }

    public virtual void IncAchv(int amount = 1)
    {
        count += amount;
        UnlockReachedSteps();
    }

    /// <summary>
    /// Raises count to value when value is higher
    /// </summary>
    public void UnlockAchv(int value)
    {
        if (value > count)
        {
            count = value;
        }
        UnlockReachedSteps();
    }

    /// <summary>
    /// One gain can pass several goals, so every reached step unlocks
    /// </summary>
    private void UnlockReachedSteps()
    {
        while (hasAchvLeft() && count >= achvCount)
        {
            UnlockAchv();
        }
    }

    protected virtual void UnlockAchv()
    {
        SocialProvider.UnlockAchievement(achvDataArr[curIndex].id);
        curIndex++;

        if (hasAchvLeft())
        {
            achvCount = achvDataArr[curIndex].count;
        }

        SaveKey(indexId, curIndex);
    }

    public virtual void OnGameStart()
    {
    }

    public virtual void OnGameEnd()
    {
    }
}
