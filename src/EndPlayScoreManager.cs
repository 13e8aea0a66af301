using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

/// <summary>
/// Manage end game popUp display
/// </summary>
public class EndPlayScoreManager : MonoBehaviour
{
    /// <summary>
    /// How much time it takes to show earned coins
    /// </summary>
    public float displayTime;

    /// <summary>
    /// Coin per point from player score
    /// </summary>
    public float scoreToCoinCoeff;

    /// <summary>
    /// Coin per point from player score in town with index 3
    /// </summary>
    public float wrongScoreToCoinCoeff;

    private Odometr odometr;

    public Text scoreText;
    public Text dailyRewardText;
    private float earnedCoins;
    public Text floatingCoins;
    public Animator anim;
    public Animator dailyCoinAnim;
    public GameObject hiScoreFlag;

    private bool hasGivenCoins;
    private bool hasGivenDailyCoins; 
    
    private void Awake()
    {
        odometr = GetComponent<Odometr>();
    }

    /// <summary>
    /// Display end play score panel and gives coins to player for earned score
    /// </summary>
    public void ShowEndGameCoins()
    {
        // Resets both guards so each run's end screen can award again.
        hasGivenCoins = false;
        hasGivenDailyCoins = false;
        DisplayErnedCoins(ScoreManager.score);
    }


    /// <summary>
    /// Displays end play score panel and gives coins to player for earned score
    /// in variant with animation for coins
    /// </summary>
    /// <param name="score">Player level score</param>
    public void DisplayErnedCoins(float score)
    {
        // A car marked double-coin multiplies the payout by 2. For example, score 120 with
        // coefficient 0.5 gives 120 * 2 * 0.5 = 120 coins.
        float doubleCoin = IsDoubleCoinCar() ? 2 : 1;
        int intScore = Mathf.FloorToInt(score);
        // coef depends on current town
        earnedCoins = score * doubleCoin *
                      (Storage.GetCurTownInd() != 3 ? scoreToCoinCoeff : wrongScoreToCoinCoeff);
       
       
        scoreText.text = intScore.ToString();
        // Five-digit scores get a smaller font so the text still fits the panel.
        if (intScore >= 10000)
        {
            scoreText.fontSize = 125;
        }
        else
        {
            scoreText.fontSize = 150;
        }
        hiScoreFlag.SetActive(Storage.isNewHighScore(intScore));


        // Under one coin nothing is shown or given, because the award is floored to 0.
        if (earnedCoins >= 1)
        {
           
            floatingCoins.text = "+" + earnedCoins.ToString("F0");
            anim.SetTrigger("CoinMove");
            AddCoins();
            StartCoroutine(RotateOdometr());
        }
    }

    /// <summary>
    /// Reloads the car list on each call. It expects the stored car index to be a valid index into
    /// that array.
    /// </summary>
    bool IsDoubleCoinCar()
    {
        int carInd = Storage.GetCurCarInd();
        CarInfo[] carArr = Resources.Load<CarList>("CarArray").carArray;
        return carArr[carInd].isDoubleCoin;

    }

    /// <summary>
    /// Guarded so the award is granted once per end screen, even though this is reached from
    /// display, disable and the odometer coroutine.
    /// </summary>
    private void AddCoins()
    {
        if (!hasGivenCoins)
        {
            StoreInventory.GiveItem(TrafficAssets.COIN_CURRENCY.ItemId, Mathf.FloorToInt(earnedCoins));
            hasGivenCoins = true;
        }
    }

    /// <summary>
    /// Grants any award not yet given if the panel is closed before the award step runs.
    /// </summary>
    private void OnDisable()
    {
        AddCoins();
    }

    /// <summary>
    /// Counts from 0 up to earnedCoins over displayTime seconds, then settles on the floored total
    /// and grants it.
    /// </summary>
    private IEnumerator RotateOdometr()
    {
        float t = 0;
        while (t < displayTime)
        {
            SetScore(t / displayTime * earnedCoins);
            t += Time.deltaTime;
            yield return null;
        }
        SetScore(Mathf.FloorToInt(earnedCoins));
        AddCoins();
    }

    void SetScore(float curScore)
    {
        odometr.SetValue(curScore);
    }
}
