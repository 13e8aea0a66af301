/*
 * Shows one menu popup at a time. Each MenuPopUp value indexes a GameObject in menuArr, and
 * ShowPopUp closes the tracked popup before activating the new one. GoBack closes the popup both
 * for the Back key and for NavigationManager when it switches menus.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Enum to keep all menu popups
/// </summary>
public enum MenuPopUp
{
    LeagueNoEnter,
    LeagueEnterName,
    LeagueReward,
    Present,
    HowToPlay,
    HowToPlay2,
    HowToPlay3,
    ThankYou,
    GDPRMain,
    RateUs
}

public class MenuPopUpManager : MonoBehaviour {

    public GameObject leagueNoEnter;
    public GameObject leagueEnterName;
    public GameObject leagueReward;
    public GameObject present;
    public GameObject howToPlay;
    public GameObject howToPlay2;
    public GameObject howToPlay3;
    public GameObject thankYou;
    public GameObject gdprPopUp;
    public GameObject rateUsPopUp;
    
    private GameObject[] menuArr;
    private bool isShowPopUp;
    private MenuPopUp curPopUp;

    private void Awake()
    {
        // Sized to the ten MenuPopUp values, so a new enum value needs a larger array and an
        // assignment here.
        menuArr = new GameObject[10];
        menuArr[(int) MenuPopUp.LeagueNoEnter] = leagueNoEnter;
        menuArr[(int) MenuPopUp.LeagueEnterName] = leagueEnterName;
        menuArr[(int) MenuPopUp.LeagueReward] = leagueReward;
        menuArr[(int) MenuPopUp.Present] = present;
        menuArr[(int) MenuPopUp.HowToPlay] = howToPlay;
        menuArr[(int) MenuPopUp.HowToPlay2] = howToPlay2;
        menuArr[(int) MenuPopUp.HowToPlay3] = howToPlay3;
        menuArr[(int) MenuPopUp.ThankYou] = thankYou;
        menuArr[(int) MenuPopUp.GDPRMain] = gdprPopUp;
        menuArr[(int) MenuPopUp.RateUs] = rateUsPopUp;
        isShowPopUp = false;
    }

    void ShowPopUp(MenuPopUp popUp)
    {
        // Closing first keeps at most one popup active. Asking for the popup already shown hides
        // it and then shows it again.
        GoBack();
        isShowPopUp = true; 
        curPopUp = popUp;
        menuArr[(int)popUp].SetActive(true);
    }

    /// <summary>
    /// Method used to proccess back key
    /// </summary>
    /// <returns>False if pop up is not shown</returns>
    public bool GoBack()
    {
        if (isShowPopUp)
        {
            // Logged on every close of the league prompt, including when another popup or a menu
            // change replaces it, not only on a Back press.
            if (curPopUp == MenuPopUp.LeagueNoEnter)
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("DeclineFirstTimeLeaguePrompt");
            }
            
            menuArr[(int) curPopUp].SetActive(false);
            isShowPopUp = false;
            // True tells NavigationManager.GoBack that the Back press was used up, so it leaves
            // the menu stack alone.
            return true;
        }
        return false;
    }

    public void ShowGDPR()
    {
        ShowPopUp(MenuPopUp.GDPRMain);
    }
    public void ShowRateUs()
    {
        ShowPopUp(MenuPopUp.RateUs);
    }

    public void ShowLeagueEnterName()
    {
        ShowPopUp(MenuPopUp.LeagueEnterName);
    }

    public void ShowLeagueNoEnter()
    {
        ShowPopUp(MenuPopUp.LeagueNoEnter);
    }

    public void ShowHowToPlay()
    {
        ShowPopUp(MenuPopUp.HowToPlay);
    }

    public void ShowHowToPlay2()
    {
       ShowPopUp(MenuPopUp.HowToPlay2);
    }

    public void ShowHowToPlay3()
    {
        ShowPopUp(MenuPopUp.HowToPlay3);
    }

    public void ShowPresent()
    {
        ShowPopUp(MenuPopUp.Present);
    }

    public void ShowThankYou()
    {
        ShowPopUp(MenuPopUp.ThankYou);
    }

    public void ShowLeagueReward()
    {
        ShowPopUp(MenuPopUp.LeagueReward);
    }
}
