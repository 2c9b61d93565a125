// The host: plays the game's scenes on the Unity stand-in, running its frames in real time and
// delivering the player's clicks, keys and typing from commands read one a line.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message);
            }
        }
        Application.Quit();
    }

    private static void Run(string[] words)
    {
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                Wait(Number(words[1]));
                break;
            case "show":
                Show();
                break;
            case "type":
                Find(words[1]).GetComponent<TMP_InputField>().text = string.Join(" ", words.Skip(2));
                Wait(1f / 60f);
                break;
            default:
                Find(words[0]).SendMessage(words[1], Argument(words.Skip(2).ToArray()));
                // A player's clicks and keys come one frame apart at least.
                Wait(1f / 60f);
                break;
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    /// <summary>One number is a button's value, two a Vector2; an object's name hands on its collider, as a physics event does.</summary>
    private static object Argument(string[] words)
    {
        if (words.Length == 0) return null;
        if (!float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)) return Find(words[0]).GetComponent<Collider>();
        return words.Length == 1 ? x : new Vector2(x, Number(words[1]));
    }

    /// <summary>Runs frames in real time, 60 a second.</summary>
    private static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int frame = 1; frame <= seconds * 60; frame++)
        {
            Engine.Step(1f / 60f);
            int ahead = (int)(frame * 1000 / 60 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    /// <summary>Prints what the screen shows: each active object with its texts, choice, value and fill.</summary>
    private static void Show()
    {
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            TMP_Dropdown dropdown = g.GetComponent<TMP_Dropdown>();
            string shown = string.Join(", ", new[]
            {
                Quote(g.GetComponent<Text>()?.text), Quote(g.GetComponent<TextMeshPro>()?.text), Quote(g.GetComponent<TMP_InputField>()?.text),
                dropdown == null ? null : "choice " + Quote(dropdown.options.ElementAtOrDefault(dropdown.value)),
                g.GetComponent<Slider>() == null ? null : "value " + g.GetComponent<Slider>().value,
                g.GetComponent<Image>() == null ? null : "fill " + g.GetComponent<Image>().fillAmount
            }.Where(part => part != null));
            Console.WriteLine(g.name + ": " + (shown != "" ? shown : "at " + g.transform.position));
        }
    }

    private static string Quote(string text)
    {
        return text == null ? null : "\"" + text.Replace("\n", "\\n") + "\"";
    }
}
