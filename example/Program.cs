// The host's part, in place of the engine's player: hands the scenes (Scenes.cs) to the engine
// stand-in, loads scene 0 and plays from typed commands, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main() => Run(Console.In, Console.Out);

    public static void Run(TextReader input, TextWriter output)
    {
        Open(output);
        string line;
        // The check runs before each read, so once Application.Quit sets Host.Quitting, no further
        // line is read or run.
        while (!Host.Quitting && (line = input.ReadLine()) != null)
        {
            Command(line, output);
        }
        // The engine saves the preferences when the player ends.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Hands the scenes to the engine, loads the main menu and shows it.
    /// </summary>
    public static void Open(TextWriter output)
    {
        // With the invariant culture, float.Parse accepts "0.5" and Show prints a point as the
        // decimal mark, whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset ends every object, kept ones too, and clears keys, sounds and time, so a second
        // call to Open starts from nothing.
        Host.Reset();
        Host.Layers = Scenes.Layers;
        Host.Scenes = Scenes.All;
        Host.Load(0);
        // Load has already sent Awake and OnEnable; this frame sends Start and the first Update,
        // so values those set appear on the first screen.
        Host.Frame();
        Show(output);
    }

    public static void Command(string line, TextWriter output)
    {
        // Echoing the command keeps each printed screen next to the command that led to it.
        output.WriteLine("> " + line);
        try
        {
            // Runs of spaces collapse, so "click   Start" names Start; a name with double spaces
            // is rebuilt with single ones.
            Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), output);
        }
        catch (Exception e)
        {
            // A malformed number, an unknown key name or a scene number with no builder ends the
            // command here, and the screen is still printed.
            output.WriteLine("error: " + e.Message);
        }
        Show(output);
    }

    private static void Do(string[] words, TextWriter output)
    {
        // An empty line or a lone word only prints the help.
        if (words.Length < 2)
        {
            output.WriteLine("commands: click, slide, pick, hover, leave NAME; hold KEYS SECONDS; wait SECONDS; scene N");
            return;
        }
        // wait, hold and scene read only the first and last words, so any words between them are
        // ignored.
        string last = words[^1];
        switch (words[0])
        {
            case "wait":
                Play(float.Parse(last));
                return;
            case "hold":
                // "hold UpArrow+Space 0.5" holds both keys for 30 frames, and GetKeyDown sees them
                // only on the first of those frames; key names are parsed case-sensitively, so
                // "uparrow" throws.
                Host.Keys.UnionWith(words[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray());
                Play(float.Parse(last));
                // Keys are released even when a quit cut the frames short.
                Host.Keys.Clear();
                return;
            case "scene":
                // LoadScene only marks the scene; the first frame swaps it at its end and the
                // second runs the new scene's Start.
                SceneManager.LoadScene(int.Parse(last));
                Play(0);
                return;
        }
        // slide and pick end with a number; the other commands take the rest of the line as NAME.
        bool valued = words[0] is "slide" or "pick";
        // "slide Music Volume 0.5" gives the name "Music Volume", while "click Shield Delay Buy"
        // keeps all three words.
        string name = string.Join(' ', words.Skip(1).SkipLast(valued ? 1 : 0));
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            output.WriteLine($"nothing named \"{name}\" is on screen");
            return;
        }
        switch (words[0])
        {
            // Button is tried before Toggle, so an object with both is clicked as a button; a
            // non-interactable button ignores the click, but frames still run.
            case "click" when target.GetComponent<Button>() is Button button:
                if (button.interactable)
                {
                    button.onClick.Invoke();
                }
                break;
            case "click" when target.GetComponent<Toggle>() is Toggle toggle:
                toggle.isOn = !toggle.isOn;
                break;
            case "slide":
                target.GetComponent<Slider>().value = float.Parse(last);
                break;
            case "pick":
                target.GetComponent<TMP_Dropdown>().value = int.Parse(last);
                break;
            case "hover":
                // An object with no pointer handler makes hover and leave do nothing, without a
                // message.
                target.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
                break;
            case "leave":
                target.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
                break;
            default:
                // A click on an object with neither a Button nor a Toggle also lands here, and no
                // frames run.
                output.WriteLine($"cannot {words[0]} \"{name}\"");
                return;
        }
        // Two frames let a listener's effects finish, such as a scene load that happens at a
        // frame's end.
        Play(0);
    }

    // Fixed frames of 1/60 s; at least two, so that a scene loaded at the end of one has started.
    private static void Play(float seconds)
    {
        // "wait 0.5" gives 30 frames; "wait 0.01" rounds to 1 and is raised to 2. Frames still run
        // while Time.timeScale is 0, but with zero deltaTime, so game time stands still.
        for (int i = Math.Max(2, (int)Math.Round(seconds / Host.FrameStep)); i > 0 && !Host.Quitting; i--)
        {
            Host.Frame();
        }
    }

    /// <summary>
    /// Lists, in creation order, each active object that has at least one of the components below;
    /// objects with none are left out.
    /// </summary>
    private static void Show(TextWriter output)
    {
        foreach (GameObject g in Host.Objects.Where(g => g.activeInHierarchy))
        {
            List<string> shown = new List<string>();
            if (g.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text)
            {
                // Channels are scaled to 0–255 and rounded: 0.5 gives 127.5, which Math.Round
                // takes to the even 128, so orange prints #FF8000.
                Color c = text.faceColor;
                // Trailing whitespace is trimmed and inner newlines become " | ", so each object
                // stays on one output line.
                shown.Add($"\"{text.text.TrimEnd().Replace("\n", " | ")}\" #{(int)Math.Round(c.r * 255):X2}{(int)Math.Round(c.g * 255):X2}{(int)Math.Round(c.b * 255):X2} outline {text.outlineWidth:0.00}");
            }
            if (g.GetComponent<Toggle>() is Toggle toggle)
            {
                shown.Add(toggle.isOn ? "on" : "off");
            }
            if (g.GetComponent<Slider>() is Slider slider)
            {
                // "0.##" prints 0.5 as 0.5, 1 as 1 and 0.333 as 0.33.
                shown.Add($"slider {slider.value:0.##}");
            }
            if (g.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
            {
                shown.Add($"dropdown {dropdown.value}");
            }
            if (g.GetComponent<Button>() is Button button)
            {
                shown.Add(button.interactable ? "button" : "button, not interactable");
            }
            if (g.GetComponent<Image>() is Image image)
            {
                shown.Add(image.enabled ? $"image {image.sprite?.name}" : "image hidden");
            }
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                shown.Add($"sprite {sprite.sprite.name} at ({g.transform.position.x:0.00}, {g.transform.position.y:0.00})");
            }
            if (shown.Count > 0)
            {
                output.WriteLine($"{g.name}: {string.Join(", ", shown)}");
            }
        }
        Host.Sounds.ForEach(clip => output.WriteLine("sound: " + clip));
        // Clearing after printing shows each played clip once, on the screen that follows it.
        Host.Sounds.Clear();
    }
}
