using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's Unity scenes held, built from the game's classes: the menu (build index 0) and
/// the game (build index 1, in GameScene.cs).
/// </summary>
public static partial class Scenes
{
    /// <summary>The menu: camera, analytics, ads and the GameManager with its panels.</summary>
    public static void Menu()
    {
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        Make("Analytics").AddComponent<Analytics>();
        Make("AdsInitialize").AddComponent<AdsInitialize>();

        GameObject canvas = Make("Canvas");
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.panelMenu = Make("PanelMenu", canvas);
        manager.buttonRate = Make("ButtonRate", manager.panelMenu);
        manager.buttonVK = Make("ButtonVK", manager.panelMenu);
        manager.buttonHelp = Make("ButtonHelp", manager.panelMenu);
        manager.buttonPresent = Make("ButtonPresent", manager.panelMenu);
        manager.button60S = Make("Button60S", manager.panelMenu);
        manager.buttonRTSM = Make("ButtonRTSM", manager.panelMenu);
        manager.textEnglish = Label("TextEnglish", manager.panelMenu, "Hook what floats by, break palms with the axe, craft with the hammer, and keep out of the water while a shark is near.");
        manager.textRus = Label("TextRus", manager.panelMenu, "Ловите крюком то, что плывёт мимо, рубите пальмы топором, стройте молотком и не лезьте в воду, пока рядом акула.");
        manager.textRus.gameObject.SetActive(false);
        manager.inputName = Make("InputName", manager.panelMenu).AddComponent<InputField>();
        manager.panelLoad = Make("PanelLoad", canvas, active: false);
        manager.loadingText = Label("LoadingText", manager.panelLoad, "");
        manager.panelPresent = Make("PanelPresent", canvas, active: false);
        Label("TextPresent", manager.panelPresent, "A present: a house on your raft instead of the shelter. Take it?");
        manager.loadingMaxValue = 100;
        manager.valuePerSecond = 25;
    }

    /// <summary>Makes an object, under a parent where one is given, at a place relative to it.</summary>
    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }

    private static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's scene loader does.</summary>
    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
