// The start of the game: registers this game's scenes and assets, boots it as the Unity player
// does (RuntimeInitializeOnLoadMethod, then scene 0) and reads typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameScenes.Register();
        EngineHost.Boot(typeof(MainManager).Assembly);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try
            {
                if (!Run(words)) return;
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("? " + line + " (" + e.Message + ")");
            }
        }
        EngineHost.Quit();
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>Carries out one command; false after quit.</summary>
    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "wait": EngineHost.Run(Number(words[1])); break;
            case "click":
                if (!EngineHost.Click(words[1])) Console.WriteLine("nothing to press: " + words[1]);
                EngineHost.Frame();
                break;
            case "touch": EngineHost.Touch((int)Number(words[1]), Number(words[2]), Number(words[3])); break;
            case "release": EngineHost.Release((int)Number(words[1])); break;
            case "key": EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
            case "keyup": EngineHost.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
            case "background": EngineHost.ApplicationPause(true); break;
            case "foreground": EngineHost.ApplicationPause(false); break;
            case "show": Console.WriteLine(EngineHost.Show()); break;
            case "quit": EngineHost.Quit(); return false;
            default: Console.WriteLine("? " + string.Join(" ", words) + " (commands: wait, click, touch, release, key, keyup, background, foreground, show, quit)"); break;
        }
        return true;
    }
}
