using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity would play: builds the game's scene, wires it as the inspector would,
/// runs its frames and takes typed commands (see README).
/// </summary>
public static class Example
{
    const float frameTime = 1 / 60f;

    /// <summary>
    /// Plain objects that the scene shows at the start; the other menus, pop-ups and HUD elements are off
    /// </summary>
    static readonly string[] shownAtStart = { "mainMenu", "getMoreCoinsButton", "coinsDisplay" };

    static IEnumerable<Component> Components() => Host.objects.SelectMany(o => o.components);

    public static void Main()
    {
        Build();
        Console.WriteLine("The main menu is open; type commands (see README).");
        string line;
        while (!Host.hasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// Loads the scene: its objects, their fields, Awake, OnEnable and the first frame
    /// </summary>
    public static void Build()
    {
        Host.Unload();
        var menu = new GameObject("menu");
        menu.AddComponent<MenuManager>();
        menu.AddComponent<NavigationManager>();
        menu.AddComponent<MenuPopUpManager>();
        menu.AddComponent<LeagueUI>();
        menu.AddComponent<PopUpsManager>();
        menu.AddComponent<ControlSwither>();

        var loseMenu = new GameObject("loseMenu");
        var endPlay = loseMenu.AddComponent<EndPlayScoreManager>();
        endPlay.displayTime = 2;
        endPlay.scoreToCoinCoeff = 0.1f;
        endPlay.wrongScoreToCoinCoeff = 0.05f;
        loseMenu.AddComponent<Odometr>();
        for (int place = 1; place <= 1000; place *= 10)
        {
            var digit = new GameObject("odometr " + place + "s", loseMenu).AddComponent<OdometrDigit>();
            digit.isFistDigit = place == 1;
            var next = new GameObject(digit.gameObject.name + " next", digit.gameObject);
            var shown = new GameObject(digit.gameObject.name + " shown", digit.gameObject);
            digit.digitRectArr = new[] { next.AddComponent<RectTransform>(), shown.AddComponent<RectTransform>() };
            digit.digitTextArr = new[] { next.AddComponent<Text>(), shown.AddComponent<Text>() };
        }
        loseMenu.SetActive(false);

        var menuCanvas = new GameObject("menuCanvasObj");
        menuCanvas.AddComponent<Canvas>();
        menuCanvas.AddComponent<GraphicRaycaster>();
        var ads = new GameObject("ads");
        ads.AddComponent<AdmobAd>();
        ads.AddComponent<AdProvider>();
        new GameObject("achievements").AddComponent<AchvManager>();
        new GameObject("league").AddComponent<LeagueManager>();
        var weather = new GameObject("weather").AddComponent<WeatherManager>();
        weather.weatherEffects = new[] { new GameObject("rain", weather.gameObject), new GameObject("fog", weather.gameObject) };
        var fps = new GameObject("fps");
        fps.AddComponent<Text>();
        fps.AddComponent<DisplayFPS>();

        foreach (var component in Components().ToList())
            Wire(component);
        Host.Wake();
        Host.Step(frameTime);
    }

    /// <summary>
    /// Fills the public fields that are still empty: a game object takes the scene's object of the
    /// field's name, else a new plain one; a field of a game script takes the scene's script of that
    /// type; a Text, Animator or Canvas gets its own element
    /// </summary>
    static void Wire(Component component)
    {
        foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(component) != null)
                continue;
            if (field.FieldType == typeof(GameObject))
            {
                var found = Host.objects.FirstOrDefault(o => o.name == field.Name);
                if (found == null)
                {
                    found = new GameObject(field.Name, component.gameObject);
                    found.SetActive(shownAtStart.Contains(field.Name));
                }
                field.SetValue(component, found);
            }
            else if (field.FieldType.Assembly == typeof(MenuManager).Assembly)
                field.SetValue(component, Components().First(field.FieldType.IsInstanceOfType));
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(component, new GameObject(field.Name, component.gameObject).AddComponent(field.FieldType));
        }
    }

    /// <summary>
    /// Runs one typed command
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            switch (words[0])
            {
                case "key":
                    Host.Press(Enum.Parse<KeyCode>(words[1]), frameTime);
                    break;
                case "wait":
                    float rate = words.Length > 2 ? float.Parse(words[2]) : 60;
                    for (int i = 0; i < Math.Round(float.Parse(words[1]) * rate); i++)
                        Host.Step(1 / rate);
                    break;
                case "score":
                    ScoreManager.score = float.Parse(words[1]);
                    break;
                case "event":
                    EventManager.TriggerEvent(Enum.Parse<Events>(words[1]));
                    break;
                case "pref":
                    PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Call(words);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot run '" + line + "': " + e.Message);
        }
    }

    /// <summary>
    /// Calls Type.Method on the scene's component, as a UI button does
    /// </summary>
    static void Call(string[] words)
    {
        string[] names = words[0].Split('.');
        var component = Components().FirstOrDefault(c => c.GetType().Name == names[0]);
        var method = names.Length == 2 ? component?.GetType().GetMethod(names[1], BindingFlags.Public | BindingFlags.Instance) : null;
        if (method == null)
        {
            Console.WriteLine("unknown command, component or method: " + words[0]);
            return;
        }
        object[] args = method.GetParameters().Select((p, i) => Convert.ChangeType(float.Parse(words[i + 1]), p.ParameterType)).ToArray();
        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>
    /// Prints the active objects, every Text and the coin balance
    /// </summary>
    static void Show()
    {
        Console.WriteLine("active: " + string.Join(", ", Host.objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
        foreach (var text in Components().OfType<Text>())
            Console.WriteLine("text " + text.gameObject.name + ": " + text.text);
        Console.WriteLine("coins: " + TrafficAssets.COIN_CURRENCY.GetBalance());
    }
}
