/*
 * Runs the game from typed commands: Main calls Start, then reads lines until input ends or
 * Application.quitting fires, and sends each first word to Click, Press, Wait or Show. Game time
 * passes only through PlayerLoop.Step, in frames of Frame seconds. Start has to run first, since
 * it passes SceneNames and Scenes.Build to PlayerLoop and loads the menu.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: hands the stand-in the build's scenes, starts on the menu, runs frames
/// of 1/60 s and takes one typed command a line (click NAME, press KEY, wait SECONDS, show).
/// </summary>
public static class Host
{
    public const float Frame = 1 / 60f;

    /// <summary>
    /// 21 names: the menu at index 0, then A-pack levels 0 to 9, then B-pack levels 0 to 9.
    /// Scenes.Build reads the level from the character at index 3, so only single digits fit.
    /// </summary>
    public static readonly string[] SceneNames = new[] { GameScript.SCN_MENU }
        .Concat(Enumerable.Range(0, 10).Select(i => GameScript.SD_A_LVL_PACK + i))
        .Concat(Enumerable.Range(0, 10).Select(i => GameScript.SD_B_LVL_PACK + i)).ToArray();

    public static void Start()
    {
        PlayerLoop.SetScenes(SceneNames, Scenes.Build);
        PlayerLoop.LoadScene(SceneNames[0]);
        PlayerLoop.Step(Frame);
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames: 0.5 s gives 30 frames; 0.01 s gives 0.6, so 1 frame; 1/120 s
        // gives 0.5, which rounds to the even 0, so nothing runs. Zero or negative waits also step
        // nothing.
        int frames = (int)Mathf.Round(seconds / Frame);
        for (int i = 0; i < frames; i++)
            PlayerLoop.Step(Frame);
    }

    /// <summary>Taps an active object's button or toggle, as a player would, in a frame.</summary>
    public static bool Click(string name)
    {
        bool pressed = false;
        PlayerLoop.Step(Frame, () =>
        {
            Selectable control = GameObject.Find(name)?.GetComponent<Selectable>();
            if (control == null || !control.interactable)
                return;
            // The toggle flips before onClick, so its handler reads the new isOn.
            if (control is Toggle toggle)
                toggle.isOn = !toggle.isOn;
            control.onClick();
            pressed = true;
        });
        return pressed;
    }

    /// <summary>Presses a key or named button for one frame, then releases it.</summary>
    public static void Press(string key)
    {
        Input.Press(key);
        PlayerLoop.Step(Frame);
        // The key is held for one frame and released for a second, so each press costs two frames.
        Input.Release(key);
        PlayerLoop.Step(Frame);
    }

    /// <summary>The loaded scene, then each active object's text, sprite and button.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("scene " + Application.loadedLevelName + "\n");
        foreach (GameObject obj in Object.FindObjectsOfType<Behaviour>().Where(b => b is Text || b is Image || b is Selectable).Select(b => b.gameObject).Distinct())
        {
            screen.Append("  " + obj.name);
            if (obj.GetComponent<Text>() != null)
                screen.Append(" \"" + obj.GetComponent<Text>().text + "\"");
            if (obj.GetComponent<Image>() != null)
                screen.Append(" [" + obj.GetComponent<Image>().sprite?.name + "]");
            if (obj.GetComponent<Toggle>() != null)
                screen.Append(obj.GetComponent<Toggle>().isOn ? " on" : " off");
            if (obj.GetComponent<Selectable>() != null)
                screen.Append(obj.GetComponent<Selectable>().interactable ? " (press)" : " (locked)");
            screen.Append("\n");
        }
        return screen.ToString();
    }

    static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Start();
        string line;
        while (!quit && (line = System.Console.ReadLine()) != null)
        {
            // A limit of 2 keeps the rest of the line, spaces included, as the argument. An empty
            // line falls through to the help text.
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : "";
            System.Console.WriteLine("> " + line);
            switch (words[0])
            {
                case "click":
                    if (!Click(argument))
                        System.Console.WriteLine(argument + " cannot be pressed");
                    break;
                case "press":
                    Press(argument);
                    break;
                case "wait":
                    // The invariant culture reads a dot decimal on any locale. Text that is not a
                    // number throws FormatException out of Main.
                    Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    System.Console.Write(Show());
                    break;
                default:
                    System.Console.WriteLine("commands: click NAME, press KEY, wait SECONDS, show");
                    break;
            }
        }
    }
}
