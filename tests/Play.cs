using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start, as a player reaches it: Splash first, then typed commands.</summary>
static class Play
{
    public static void Start(string prefs = null)
    {
        PlayerPrefs.FilePath = prefs ?? Path.GetTempFileName();
        Engine.Reset();
        // A new run: no machine of an earlier one still listens for swipes.
        typeof(Swipe).GetField("OnSwiped", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Scenes.Register();
        Engine.LoadScene("Splash");
        Engine.Frame();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands) Commands.Run(command);
        }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject Find(string name) { return Engine.Find(name); }

    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    public static int Count(string text, string part) { return text.Split(part).Length - 1; }
}
