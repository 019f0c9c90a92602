using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the Unity player's part. It loads the first scene, runs frames, and hands each
/// typed line to the game as a click or animation event (OBJECT METHOD [ARGUMENT]) or lets time
/// pass (wait SECONDS).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.register();
        SceneManager.LoadScene("Bootstrap");
        settle();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            input(line);
        }
    }

    /// <summary>Runs frames until no scene load is waiting.</summary>
    public static void settle()
    {
        do Engine.frame(); while (SceneManager.isLoading);
    }

    public static void input(string line)
    {
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "wait")
        {
            int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * Engine.fps);
            for (int i = 0; i < frames; i++) Engine.frame();
            return;
        }
        GameObject target = GameObject.Find(words[0]);
        if (target == null || words.Length < 2)
        {
            Console.Error.WriteLine("no active object " + words[0] + ", or no method: " + line);
        }
        else
        {
            EventSystem.current.pointerEvents++;
            target.SendMessage(words[1], words.Length > 2 ? argument(words[2]) : null);
        }
        Engine.frame();
    }

    static object argument(string text)
    {
        if (int.TryParse(text, out int i)) return i;
        if (bool.TryParse(text, out bool b)) return b;
        return text;
    }
}
