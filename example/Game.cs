// The example's input loop, in the engine's place: it reads typed commands, holds keys, clicks
// buttons, runs frames of a fixed length and prints what the scene shows after each command.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// A frame is 0.05 seconds, so 20 frames make a second and "wait 6" runs 120 frames.
    /// </summary>
    public const float FrameLength = 0.05f;
    /// <summary>
    /// This is returned with no frame run for any line that fits none of the three commands.
    /// </summary>
    const string Usage = "usage: click LABEL | key W|A|S|D|Escape FRAMES | wait SECONDS\n";

    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        // The loop stops at end of input or once a command has led to Application.Quit.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Command(line));
        }
    }

    // A fresh engine with the menu loaded and started.
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("MenuScene");
        // One frame runs after the load, so the menu's scripts have had Start before the first
        // screen is printed.
        Engine.RunFrame(FrameLength);
    }

    public static string Command(string line)
    {
        // Empty entries are dropped, so "click  Can   I" still finds the label "Can I" once the
        // words are joined again with single spaces.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 1 && words[0] == "click")
        {
            string label = string.Join(" ", words.Skip(1));
            if (!Click(label))
            {
                return "no visible button shows \"" + label + "\"\n";
            }
        }
        else if (words.Length == 3 && words[0] == "key" && Enum.TryParse(words[1], true, out KeyCode key)
            && int.TryParse(words[2], out int frames))
        {
            // The key stays held for every frame of the run but counts as newly down only in the
            // first one.
            Engine.HoldKey(key);
            Run(frames);
            Engine.ReleaseKey(key);
        }
        else if (words.Length == 2 && words[0] == "wait"
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Seconds are rounded to whole frames: 4.5 gives 90 frames and 5.8 gives 116.
            Run((int)Math.Round(seconds / FrameLength));
        }
        else
        {
            return Usage;
        }
        return Screen();
    }

    static void Run(int frames)
    {
        // The run ends early once a script asks to quit, so no frame runs after that.
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            Engine.RunFrame(FrameLength);
        }
    }

    // Clicks the visible button that shows label, then runs one frame.
    static bool Click(string label)
    {
        // The label must match exactly; among equal labels, the button created first wins.
        Button button = VisibleButtons().FirstOrDefault(b => b.GetComponentInChildren<TextMeshProUGUI>().text == label);
        if (button == null)
        {
            return false;
        }
        button.onClick.Invoke();
        // One frame runs after the listeners, so their effects pass through Update before the
        // screen is read.
        Engine.RunFrame(FrameLength);
        return true;
    }

    static Button[] VisibleButtons()
    {
        // Active button objects are returned in creation order; a Button component whose enabled
        // flag is off still counts.
        return Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Button>())
            .Where(button => button != null).ToArray();
    }

    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy))
        {
            string shows = Shows(go);
            // Labels inside buttons are left out here, because the buttons line lists them.
            if (shows != "" && go.transform.parent?.GetComponent<Button>() == null)
            {
                Vector3 at = go.transform.position;
                // For example "Ghost (0.00, 4.00)", followed by what Shows found on it.
                screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}){3}", go.name, at.x, at.y, shows));
            }
        }
        screen.AppendLine("buttons: " + string.Join("  ", VisibleButtons().Select(b => "[" + b.GetComponentInChildren<TextMeshProUGUI>().text + "]")));
        // Only the game scene has a manager, so the menu screen has no mood line.
        DestabilizerManager manager = UnityEngine.Object.FindObjectOfType<DestabilizerManager>();
        if (manager != null)
        {
            screen.AppendLine("mood: " + manager.GetCurrentMood());
        }
        if (Engine.QuitRequested)
        {
            screen.AppendLine("the game quits");
        }
        // Every screen ends with a blank line.
        return screen.AppendLine().ToString();
    }

    static string Shows(GameObject go)
    {
        string shows = "";
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite?.sprite != null)
        {
            shows += " sprite " + sprite.sprite.name;
        }
        TextMeshProUGUI text = go.GetComponent<TextMeshProUGUI>();
        if (text != null)
        {
            shows += " text \"" + text.text + "\"";
        }
        Light light = go.GetComponent<Light>();
        if (light != null)
        {
            shows += light.enabled ? " light on" : " light off";
        }
        PostProcessVolume volume = go.GetComponent<PostProcessVolume>();
        if (volume != null)
        {
            shows += volume.enabled ? " post-processing on" : " post-processing off";
        }
        AudioSource audio = go.GetComponent<AudioSource>();
        // A clip is named only while its source is playing.
        if (audio?.clip != null && audio.isPlaying)
        {
            shows += " plays " + audio.clip.name;
        }
        return shows;
    }
}
