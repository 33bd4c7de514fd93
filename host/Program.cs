/*
 * Drives the built scenes from text commands. Start registers both builders, loads build index 0
 * and runs one frame; Run then reads lines and hands each to Execute. The press and key commands
 * set state for the next frame and run exactly one frame. The wait command runs frames to cover
 * the given seconds. The click, set and move commands change state without advancing time. A
 * failing command prints its message and the loop continues.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Does Unity's part: builds the scenes from the game's classes, runs their frames and passes on
/// what the player types, one command a line.
/// </summary>
public static class Program
{
    private const string Usage = "Commands: click Type.Method [argument], set name value, press MyButton, key Q, move name x y z, wait seconds, show, quit";

    public static void Main()
    {
        Start();
        Run(Console.In);
    }

    /// <summary>Registers the scenes as build indexes 0 and 1, loads the menu and runs its first frame.</summary>
    public static void Start()
    {
        SceneManager.AddScene(0, Scenes.Menu);
        SceneManager.AddScene(1, Scenes.Game);
        Engine.Start(0);
        Engine.RunFrame();
    }

    /// <summary>Runs the commands until quit, the end of the input or Application.Quit.</summary>
    public static void Run(TextReader input)
    {
        string line;
        // QuitRequested is checked before each read, so a quit requested during a command stops
        // the loop at once. A null line means the input has ended.
        while (!Engine.QuitRequested && (line = input.ReadLine()?.Trim()) != null && line != "quit")
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                // Reflection's Invoke wraps an exception from the called method, so its inner
                // message is the one printed.
                Console.WriteLine("Can't: " + (e.InnerException ?? e).Message);
            }
        }
    }

    private static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // This is the whole text after the command word. For "press  Fire" it is "Fire".
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "click":
                // The argument is the text after the target, or null when there is none.
                Click(words[1], words.Length > 2 ? rest.Substring(words[1].Length).Trim() : null);
                break;
            case "set":
                Set(words[1], rest.Substring(words[1].Length).Trim());
                break;
            case "press":
                // GetButtonDown matches only while frameCount equals the recorded frame. RunFrame
                // increments frameCount at its end, so the press lasts exactly this frame.
                CnInputManager.PressButton(rest);
                Engine.RunFrame();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(rest));
                Engine.RunFrame();
                break;
            case "move":
                // Words between the command and the last three numbers form the name. For "move
                // wooden bucket 0 1 2" the name is "wooden bucket".
                Move(string.Join(" ", words[1..^3]), new Vector3(Number(words[^3]), Number(words[^2]), Number(words[^1])));
                break;
            case "wait":
                // The frame count is seconds divided by deltaTime, rounded. If deltaTime were
                // 0.02, wait 1 would run 50 frames. The loop also ends early on a quit request.
                for (int frames = (int)Math.Round(Number(rest) / Time.deltaTime); frames > 0 && !Engine.QuitRequested; frames--) Engine.RunFrame();
                break;
            case "show":
                foreach (GameObject root in Engine.SceneObjects.Where(o => o.transform.parent == null).ToList()) Show(root, "");
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    /// <summary>
    /// Parsing uses the invariant culture, so "0.5" reads the same under every locale.
    /// </summary>
    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The object of that name, an active one first.</summary>
    private static GameObject Find(string name)
    {
        // Ordering by a bool puts false first, so active objects come first. The sort is stable,
        // so among equals the earliest-made object wins.
        return Engine.SceneObjects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name)
            ?? throw new ArgumentException("there is no " + name);
    }

    /// <summary>A button: calls the public method of the scene's active script of that type.</summary>
    private static void Click(string target, string argument)
    {
        string[] parts = target.Split('.');
        // The type is matched by its short class name, and the method by the last dot-separated
        // part.
        MonoBehaviour script = Engine.SceneObjects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(s => s.GetType().Name == parts[0]);
        MethodInfo method = script?.GetType().GetMethod(parts[^1]);
        if (method == null) throw new ArgumentException("there is no active " + target);
        // Every parameter receives the same argument, converted to its type. A null argument fits
        // only a reference-type parameter.
        method.Invoke(script, method.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }

    /// <summary>A control: the value of the Slider, Toggle or InputField on the named object.</summary>
    private static void Set(string name, string value)
    {
        GameObject control = Find(name);
        // The Slider is tried first, then the Toggle, then the InputField.
        if (control.GetComponent<Slider>() is Slider slider) slider.value = Number(value);
        else if (control.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = bool.Parse(value);
        else control.GetComponent<InputField>().text = value;
    }

    /// <summary>Puts the object there; the player walks only while its walker is on.</summary>
    private static void Move(string name, Vector3 position)
    {
        GameObject target = Find(name);
        // Only an object with a disabled walker is refused. Anything else is placed at once,
        // without physics.
        if (target.GetComponent<FirstPersonController>() is FirstPersonController walker && !walker.enabled)
        {
            Console.WriteLine(name + " can't walk now");
            return;
        }
        target.transform.position = position;
    }

    private static void Show(GameObject target, string indent)
    {
        // This uses activeSelf, so a child of an inactive parent shows no mark even though it does
        // not run.
        string line = indent + target.name + (target.activeSelf ? "" : " (inactive)") + " " + target.transform.position;
        if (target.GetComponent<Text>() is Text text) line += " text \"" + text.text + "\"";
        // "0.###" gives up to three decimals, so 0.5 prints as "0.5" and 1 prints as "1".
        if (target.GetComponent<Image>() is Image image) line += " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + (image.sprite ? " sprite " + image.sprite.name : "");
        if (target.GetComponent<Slider>() is Slider slider) line += " value " + slider.value.ToString(CultureInfo.InvariantCulture);
        if (target.GetComponent<Toggle>() is Toggle toggle) line += toggle.isOn ? " on" : " off";
        if (target.GetComponent<InputField>() is InputField field) line += " input \"" + field.text + "\"";
        if (target.GetComponent<AudioSource>() is AudioSource audio && audio.mute) line += " muted";
        Console.WriteLine(line);
        for (int i = 0; i < target.transform.childCount; i++) Show(target.transform.GetChild(i).gameObject, indent + "  ");
    }
}
