/*
 * Runs the menu side of a play session. StartGame hides the menus, enables controls and logs the
 * start. A PlayerDeath event leads either to a continue popup or, after a delay, to the lose menu,
 * which reports league and platform scores, updates achievements and hands the coin payout to
 * EndPlayScoreManager. A continue is paid with coins or a rewarded ad and goes through Reborn,
 * which restarts play without resetting lastScore.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using Soomla.Store;
using UnityEngine.Analytics;

/// <summary>
/// Manage main menu events like start game, open/close menus, shop purchases see more
/// </summary>
[Serializable]
public class MenuManager : MonoBehaviourEvent
{
    public EndPlayScoreManager endPlayScoreManager;

    [HideInInspector]
    public bool isGameRunning;
    private NavigationManager navigationManager;

    private PopUpsManager popUpManager;
    private ControlSwither controlSwither;
    /// <summary>
    /// Score at the previous death, or 0 after RestartGame; shouldShowContinuePopUp measures
    /// progress from this value.
    /// </summary>
    private float lastScore;
    private const int rebornPrice = 299;
    /// <summary>
    /// Points needed beyond lastScore before a continue is offered; town index 3 uses 170 instead.
    /// </summary>
    int minScoreForReborn = 50;


    private void Awake()
    {
        // Death and continue arrive as events, so other components can end a run or grant a
        // continue without holding a reference to this class.
        RegisterEvents(new KGBase[]
        {
            new KGEvent(Events.PlayerDeath, ShowLoseMenuOrContinuePopUp),
            new KGEvent(Events.TriggerReborn, Reborn)
        });
        
        navigationManager = GetComponent<NavigationManager>();
        popUpManager = GetComponent<PopUpsManager>();
        controlSwither = GetComponent<ControlSwither>();
        isGameRunning = false;
    }



    void Start()
    {
        // Runs half a second after Start. The prompt appears only while Storage has no shown flag
        // and the league is not enabled, and it sets that flag straight away.
        Invoke("ShowFirstTimeLeaguePrompt", 0.5f);
    }

    void ShowFirstTimeLeaguePrompt()
    {
        if (!Storage.hasShowedLeaguePrompt() && !Storage.IsLeagueEnabled())
        {
            navigationManager.ShowNoEnterPopUp();
            Storage.SetShowedLeaguePrompt();
            Firebase.Analytics.FirebaseAnalytics.LogEvent("ShowFirstTimeLeaguePrompt");
        }
    }

    protected override void onenable()
    {

    }


    public void ButtonStartGame()
    {
        StartGame();
    }

    void StartGame()
    {
        isGameRunning = true;
        navigationManager.HideMenu();
        int gameIndex = Storage.IncGameIndex();
        AchvManager.Instance.RunOnGameStart();
        EventManager.TriggerEvent<bool>(Events.CenterOnPlayer,false);
        EventManager.TriggerEvent(Events.EnableControls);
       
        Analytics.CustomEvent("GameIndex", new Dictionary<string, object>
        {
            {"Index", gameIndex}
        });
        
        Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventLevelStart,
            Firebase.Analytics.FirebaseAnalytics.ParameterIndex, gameIndex);

        controlSwither.ShowControlsFirstTime();
        Storage.SetNotFirstGame();
    }

    void ShowLoseMenuOrContinuePopUp()
    {
        EventManager.TriggerEvent<bool>(Events.CenterOnPlayer, true);
        // The check must run before lastScore is overwritten below, because it compares the
        // current score with the score at the previous death.
        if (shouldShowContinuePopUp())
            Invoke("ShowPopUp", 1f);
        else {
            ShowLoseMenuDelayed(1.5f);
        }
        lastScore = ScoreManager.score;
    }

    bool shouldShowContinuePopUp()
    {
        int curScoreDelta = Storage.GetCurTownInd() == 3 ? 170 : minScoreForReborn;

        // Example with the default of 50: lastScore 0 and score 60 give 60 > 50, so the popup
        // appears if the player holds at least 299 coins or a rewarded ad is ready. After that
        // continue lastScore is 60, so dying at 100 gives 40 and goes straight to the lose menu.
        return ScoreManager.score - lastScore > curScoreDelta &&
               (TrafficAssets.COIN_CURRENCY.GetBalance() >= rebornPrice || AdProvider.Instance.CanShowRewardedAd());
    }

    void ShowPopUp()
    {
        popUpManager.ShowContinuePopUp(true);
        
    }

    public void ContinuePopUpClose()
    {
        Analytics.CustomEvent("PayForReborn", new Dictionary<string, object>
        {
            {"Currency", "NO_PAY"},
            {"Score", Mathf.CeilToInt(ScoreManager.score)}
        });

        popUpManager.ShowContinuePopUp(false);
        // Declining reports the league score and then opens the lose menu at once, with no extra
        // delay.
        ReportLeagueScore();
        ShowLoseMenu();
    }

    void ShowLoseMenuDelayed(float delay)
    {
        // The league score is reported before the delay; only the lose menu waits.
        ReportLeagueScore();
        Invoke("ShowLoseMenu", delay);
    }

    void ReportLeagueScore()
    {
        int curTown = Storage.GetCurTownInd();
        // Runs in town indexes 3 and 4 are not reported to the league.
        if (curTown != 3 && curTown != 4)
        {
            LeagueManager.Instance.ReportGame(Mathf.FloorToInt(ScoreManager.score));
        }
    }

    /// <summary>
    /// Shows lose menu display final coins and score info and sets leagures score
    /// </summary>
    public void ShowLoseMenu()
    {
        AdProvider.Instance.ShowAdIfNeeded();
        navigationManager.ShowLoseMenu();
        // Achievements get the floored score while the analytics event uses the ceiling, so a
        // score of 99.4 counts as 99 for achievements and 100 in the event.
        int score = Mathf.FloorToInt(ScoreManager.score);


        Analytics.CustomEvent("PlayerDeath", new Dictionary<string, object>
        {
            {"ScoreBracket", GetScoreBracket()},
            {"Score",Mathf.CeilToInt(ScoreManager.score)}
        });

        AchvManager.Instance.IncAchv(AchvType.GameCount,1);
        AchvManager.Instance.UnlockAchv(AchvType.Distance,score);
        AchvManager.Instance.IncAchv(AchvType.DistanceSumReward,score);
        AchvManager.Instance.UnlockAchv(AchvType.DistanceReward,score);
        AchvManager.Instance.RunOnGameEnd();
        endPlayScoreManager.ShowEndGameCoins();
        
        
        SocialProvider.ReportScore(ScoreManager.score);

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Score", "score", ScoreManager.score);
        isGameRunning = false;
        
        LeagueManager.Instance.ShowRewardPopUp();
      

    }


    /// <summary>
    /// Button method to enable horn sound
    /// </summary>
    public void HornPress()
    {
        EventManager.TriggerEvent(Events.Horn);
    }

    public void PayForRebornButtonClick()
    {
        int coins = StoreInventory.GetItemBalance(TrafficAssets.COIN_CURRENCY.ItemId);
        // With fewer than rebornPrice coins the click does nothing, and the popup stays open.
        if (coins >= rebornPrice)
        {
            Analytics.CustomEvent("PayForReborn", new Dictionary<string, object>
            {
                {"Currency", "Coin"},
                {"Score", Mathf.CeilToInt(ScoreManager.score)}
            });
            StoreInventory.TakeItem(TrafficAssets.COIN_CURRENCY.ItemId, rebornPrice);
            Reborn();
        }
    }

    public void WathAdForRebornButtonClick()
    {
        Analytics.CustomEvent("PayForReborn", new Dictionary<string, object>
        {
            {"Currency", "Ad"},
            {"Score", Mathf.CeilToInt(ScoreManager.score)}
        });
        // Only the ad is requested here; Reborn runs through the TriggerReborn handler registered
        // in Awake.
        AdProvider.Instance.ShowRewardedAd(RewardEnum.Reborn,String.Empty);
    }

     

    /// <summary>
    /// Button method to restart game
    /// </summary>
    public void RestartGame()
    {
        lastScore = 0;
        Analytics.CustomEvent("GameStart", new Dictionary<string, object>
        {
            {"isReborn", false}
        });

        EventManager.TriggerEvent(Events.SoftRestart);
        StartGame();
    }

    void Reborn()
    {
        popUpManager.ShowContinuePopUp(false);
        Analytics.CustomEvent("GameStart", new Dictionary<string, object>
        {
            {"isReborn", true}
        });
        
        // Unlike RestartGame, this keeps lastScore, so the next continue needs the threshold again
        // beyond the score at the previous death.
        EventManager.TriggerEvent(Events.SoftReborn);
        StartGame();
    }

    string GetScoreBracket()
    {
        // Thresholds are strict and use the rounded-up score. 50.2 becomes 51 and gives
        // "moreThan_050", exactly 50 gives "moreThan_025", and any score of 5 or less gives
        // "moreThan_000".
        int score = Mathf.CeilToInt(ScoreManager.score);
        
        string category = String.Empty;
        if (score > 500)
        {
            category = "moreThan_500";
        }
        else if (score > 250)
        {
            category = "moreThan_250";
        }
        else if (score > 100)
        {
            category = "moreThan_100";
        }
        else if (score > 75)
        {
            category = "moreThan_075";
        }
        else if (score > 50)
        {
            category = "moreThan_050";
        }
        else if (score > 25)
        {
            category = "moreThan_025";
        }
        else if (score > 15)
        {
            category = "moreThan_015";
        }
        else if (score > 10)
        {
            category = "moreThan_010";
        }
        else if (score > 5)
        {
            category = "moreThan_005";
        }
        else
        {
            category = "moreThan_000";
        }
        return category;
    }
}
