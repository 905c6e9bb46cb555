using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the scene and runs frames of 1/60 s from commands typed one a line.
/// </summary>
public static class Commands
{
    const string usage = "usage: click NAME | press KEY [SECONDS] | wait SECONDS | show";

    public static void Main()
    {
        Load();
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            var output = Run(line);
            if (output != null)
            {
                Console.WriteLine(output);
            }
        }
    }

    public static void Load()
    {
        Engine.Register(0, GameScene.Build);
        Engine.Load(0);
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command and returns what it prints, or null.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1].Trim() : "";
        var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0f;
        switch (words[0])
        {
            case "click":
                var button = GameObject.Find(rest)?.GetComponent<Button>();
                if (button == null)
                {
                    return "no active button called " + rest;
                }
                // The click's frame, and the next: a scene that it loads is ready after them.
                button.onClick.Invoke();
                Frames(2f / 60f);
                return null;
            case "press" when args.Length >= 1 && args.Length <= 2 && Enum.TryParse(args[0], out KeyCode key) && Enum.IsDefined(key)
                && (args.Length == 1 || float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)):
                Input.Hold(key, true);
                Frames(seconds);
                Input.Hold(key, false);
                return null;
            case "wait" when float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                Frames(seconds);
                return null;
            case "show":
                return Engine.Screen();
        }
        return usage;
    }

    // At least one frame.
    static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60f)); i++)
        {
            Engine.Frame();
        }
    }
}
