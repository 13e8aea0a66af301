/*
 * Switches between the main menus and the in-game HUD. Each Menu value indexes a GameObject in
 * menuArr, and only one of them is active at a time. Showing a menu closes any popup, records the
 * menu on a small back stack and runs its onMenuShow action, which sets the coin button, the coin
 * display and the league UI. GoBack and the Escape key walk the stack back, closing popups first,
 * and quit the application at the root. HideMenu swaps everything for the HUD when a run starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Main menus; the values index NavigationManager's menu array
/// </summary>
public enum Menu
{
    Main,
    Lose,
    Garage,
    Coin,
    Town,
    Settings,
    MoreGames,
    LeagueList
}

/// <summary>
/// Manage navigation between main menus
/// </summary>
public class NavigationManager : MonoBehaviour
{

    public GameObject mainMenu;
    public GameObject loseMenu;
    public GameObject garageMenu;
    public GameObject coinMenu;
    public GameObject townMenu;
    public GameObject settingsMenu;
    public GameObject moreGamesMenu;
    public GameObject leagueListMenu;
    
    /// <summary>
    /// Coin buttons in left bottom corner
    /// </summary>
    public GameObject getMoreCoinsButton;

    /// <summary>
    /// Display in left top corner with coins amount
    /// </summary>
    public GameObject coinsDisplay;

    /// <summary>
    /// HUD elements in game
    /// </summary>
    public GameObject odometr;
    public GameObject pauseButton;
    public GameObject fps;
    public GameObject breakPedal;

    public WeatherManager weatherManager;
    
    private GameObject[] menuArr;
    /// <summary>
    /// Back stack with room for the root plus four pushed menus; stackIndex points at the menu now
    /// shown.
    /// </summary>
    private Menu[] menuStack;
    private int stackIndex;

    Dictionary<Menu, Action> onMenuShow;
    
    public GameObject menuCanvasObj;
    public Canvas hudCanvas;
    
    private Canvas menuCanvas;
    private UnityEngine.UI.GraphicRaycaster menuGraphicRayCaster;

    MenuPopUpManager menuPopUp;
    private LeagueUI leagueUI;
    private void Awake()
    {
        
        
        // Sized to the eight Menu values, so adding a menu needs a larger array and an entry here.
        menuArr = new GameObject[8];
        menuArr[(int) Menu.Coin] = coinMenu;
        menuArr[(int) Menu.Garage] = garageMenu;
        menuArr[(int) Menu.Lose] = loseMenu;
        menuArr[(int) Menu.Main] = mainMenu;
        menuArr[(int) Menu.Town] = townMenu; 
        menuArr[(int) Menu.Settings] = settingsMenu;
        menuArr[(int) Menu.MoreGames] = moreGamesMenu;
        menuArr[(int) Menu.LeagueList] = leagueListMenu;
        MenuShowSetup();
        
        menuStack = new Menu[5];
        // Main stays the root until a Main or Lose push, or HideMenu, replaces it.
        ClearMenuStack(Menu.Main);
        menuCanvas = menuCanvasObj.GetComponent<Canvas>();
        menuGraphicRayCaster = menuCanvasObj.GetComponent<UnityEngine.UI.GraphicRaycaster>();
        menuPopUp = GetComponent<MenuPopUpManager>();
        leagueUI = GetComponent<LeagueUI>();

    }


    void Start()
    {
        // The HUD starts hidden, and the menu canvas is left as it is until DisplayHUDElements
        // runs.
        odometr.SetActive(false);
        pauseButton.SetActive(false);
    }

    public void DisplayHUDElements(bool isShow)
    {
        odometr.SetActive(isShow);
        pauseButton.SetActive(isShow);
        // The menu canvas and its raycaster are toggled together, so hidden menus neither draw nor
        // take touches while the HUD is up.
        menuCanvas.enabled = !isShow;
        menuGraphicRayCaster.enabled = !isShow;
        // The brake pedal shows only in HUD mode, and only when alternative controls are selected.
        breakPedal.SetActive(isShow && Storage.isAlternativeControls());
    }

    void MenuShowSetup()
    {
        onMenuShow = new Dictionary<Menu, Action>();
        // LeagueList has no entry, so opening it keeps the coin button and coin display as the
        // previous menu left them.
        onMenuShow[Menu.Main] = () =>
        {
            getMoreCoinsButton.SetActive(true);
            coinsDisplay.SetActive(true);
            LeagueManager.Instance.ShowUI(true);
            
        };
        onMenuShow[Menu.Lose] = () =>
        {
            
            // The lose menu follows a run, so it turns the HUD off and the menu canvas back on.
            DisplayHUDElements(false);
            getMoreCoinsButton.SetActive(true);
            coinsDisplay.SetActive(true);
            LeagueManager.Instance.ShowUI(false);
            
        };
        onMenuShow[Menu.Garage] = () =>
        {
            getMoreCoinsButton.SetActive(true);
            coinsDisplay.SetActive(true);
        };
        onMenuShow[Menu.Town] = () =>
        {
            getMoreCoinsButton.SetActive(true);
            coinsDisplay.SetActive(true);
        };
        onMenuShow[Menu.Coin] = () =>
        {
            getMoreCoinsButton.SetActive(false);
            coinsDisplay.SetActive(true);
        };
        onMenuShow[Menu.Settings] = () =>
        {
            getMoreCoinsButton.SetActive(false);
            coinsDisplay.SetActive(false);
        };
        onMenuShow[Menu.MoreGames] = () =>
        {
            getMoreCoinsButton.SetActive(false);
            coinsDisplay.SetActive(false);
        };
    }

    void ClearMenuStack(Menu menu)
    {
        menuStack[0] = menu;
        stackIndex = 0;
    }

    Menu PopMenuStack()
    {
        // The index is decremented first, so the returned entry is the menu beneath the one being
        // left. With [Main, Garage, Coin] and stackIndex 2, this returns Garage.
        stackIndex--;
        return menuStack[stackIndex];
    }

    void PushMenuStack(Menu menu)
    {
        // Main and Lose are roots: showing either one drops the whole stack. Other menus stack up,
        // so Main, Garage and then Coin give [Main, Garage, Coin] with stackIndex 2.
        if (menu == Menu.Main || menu == Menu.Lose)
        {
            ClearMenuStack(menu);
        }
        else
        {
            stackIndex++;
            menuStack[stackIndex] = menu;
        }
    }

    void ShowMenu(Menu menu)
    {
        // Any open popup is closed before the menu changes, so a popup never stays over a
        // different menu.
        menuPopUp.GoBack();
        PushMenuStack(menu);
        EnableMenu(menu);
    }

    void EnableMenu(Menu menu)
    {
        for (int i = 0; i < menuArr.Length; i++)
        {
            // Every entry is set, so only the requested menu stays active.
            menuArr[i].SetActive((int) menu == i);
        }

        Action curAction;
        if (onMenuShow.TryGetValue(menu, out curAction))
        {
            curAction();
        }
    }

    public void HideMenu()
    {
        getMoreCoinsButton.SetActive(false);
        DisplayHUDElements(true);
        // Lose becomes the root during a run, so a Back press in play with no popup open reaches
        // the quit branch of GoBack.
        ClearMenuStack(Menu.Lose);
        leagueUI.HideAll();
        for (int i = 0; i < menuArr.Length; i++)
        {
            menuArr[i].SetActive(false);
        }
    }
    
    
    /// <summary>
    /// Method to control currently showing menu - pops this menu and activates previous menu in stack
    /// </summary>
    public void GoBack()
    {
        if (menuPopUp.GoBack())
            return;
        
        // At the root there is nothing to pop, so Back leaves the application. On Android the
        // system back button arrives as Escape through Update.
        if (stackIndex == 0)
        {
            Application.Quit();
            return;
        }
        
        Menu prevMenu = PopMenuStack();
        // EnableMenu is used instead of ShowMenu, so going back neither pushes the menu again nor
        // repeats the popup close.
        EnableMenu(prevMenu);
    }

    public void ShowNoEnterPopUp()
    {
        menuPopUp.ShowLeagueNoEnter();
    }

    public void ShowLeagueList()
    {
        Analytics.CustomEvent("menuLeagueList", new Dictionary<string, object>
        {
            {"button", "LeagueList"}
        });
        ShowMenu(Menu.LeagueList);
    }

    public void ShowNameInput()
    {
        Analytics.CustomEvent("menuNameInput", new Dictionary<string, object>
        {
            {"button", "NameInput"}
        });
        menuPopUp.ShowLeagueEnterName();
    }

    /// <summary>
    /// Method that is called when garage button pressed, shows garage menu
    /// </summary>
    public void ShowGarage()
    {
        Analytics.CustomEvent("menuButtonPress", new Dictionary<string, object>
        {
            {"button", "Garage"}
        });
        weatherManager.SetNormalWeather();
        ShowMenu(Menu.Garage);
    }

    /// <summary>
    /// Method that is called when GetMoreCoins button is pressed, sows coin menu
    /// </summary>
    public void ShowCoinMarket()
    {
        Analytics.CustomEvent("menuButtonPress", new Dictionary<string, object>
        {
            {"button", "ShowCoinMarket"}
        });
        ShowMenu(Menu.Coin);
    }

    /// <summary>
    /// Method that is called when settings button is pressed, sows settings menu
    /// </summary>
    public void ShowSettingsMenu()
    {
        Analytics.CustomEvent("menuButtonPress", new Dictionary<string, object>
        {
            {"button", "Settings"}
        });
        ShowMenu(Menu.Settings);
    }
    public void ShowTownMenu()
    {

        Analytics.CustomEvent("menuButtonPress", new Dictionary<string, object>
        {
            {"button", "Town"}
        });
        // Opening the town menu clears the new-town alert flag in Storage.
        Storage.ChangeNewTownAlert(false);
        ShowMenu(Menu.Town);
    }

    public void ShowLoseMenu()
    {
        ShowMenu(Menu.Lose);
    }
    
    public void ShowMoreGames()
    {
        Analytics.CustomEvent("menuButtonPress", new Dictionary<string, object>
        {
            {"button", "BelnomexMoreGames"}
        });
        ShowMenu(Menu.MoreGames);
    }

    public bool isInGarageMenu()
    {
        // Reads the top of the stack, which is the menu now shown, and returns false for a
        // negative stackIndex.
        if (stackIndex < 0)
            return false;
        
        return menuStack[stackIndex] == Menu.Garage;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
    }
}
