/*
 * Parses one line of the player's script into words and dispatches on the first word. Each case
 * reads its arguments by position from the word array and calls a helper that acts through Engine.
 * Object names go through Find, which prints a notice for an unknown name and returns null. Every
 * helper then returns at once, so a misspelled name runs no frame. Missing words and unreadable
 * numbers are not checked one by one: the IndexOutOfRangeException or FormatException they raise
 * is caught in Run and answered with the usage text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// The player's part: one command a line (README.md lists them). Each command that acts runs a frame.
/// </summary>
public static class Commands
{
    const string Usage = "commands: wait SECONDS | load SCENE | show | click OBJECT METHOD [ARG] | tap OBJECT | touch X Y"
        + " | swipe X1 Y1 X2 Y2 | key KEY | found TARGET | lost TARGET | trigger OBJECT | turn OBJECT X Y Z";

    public static void Run(string line)
    {
        // RemoveEmptyEntries drops the gaps left by repeated spaces, so "tap   Logo" gives two
        // words; an empty or all-space line gives none.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # do nothing and cost no frame.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try
        {
            switch (w[0])
            {
                case "wait": Engine.Wait(Number(w[1])); break;
                case "load": SceneManager.LoadSceneAsync(w[1]); Engine.Frame(); break;
                case "show": Show(); break;
                // Every word after the method name is joined back with single spaces into one
                // argument: "click Menu Say hello   world" passes "hello world". With only three
                // words the argument is null and a parameterless method is sought.
                case "click": Click(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
                case "tap": Tap(Find(w[1])); break;
                case "touch": Touch(new Vector2(Number(w[1]), Number(w[2]))); break;
                case "swipe": Swipe(new Vector2(Number(w[1]), Number(w[2])), new Vector2(Number(w[3]), Number(w[4]))); break;
                // Lowercased so that "key Escape" matches Input, whose GetKeyUp lowercases the
                // KeyCode name before looking in the same set.
                case "key": Engine.PressKey(w[1].ToLowerInvariant()); Engine.Frame(); break;
                case "found": Report(Find(w[1]), TrackableBehaviour.Status.TRACKED); break;
                case "lost": Report(Find(w[1]), TrackableBehaviour.Status.NOT_FOUND); break;
                case "trigger": Act(Find(w[1]), go => Engine.SendMessage(go, "OnTriggerEnter")); break;
                // The angles set an absolute rotation; they are not added to the current one.
                case "turn": Act(Find(w[1]), go => go.transform.rotation = Quaternion.Euler(Number(w[2]), Number(w[3]), Number(w[4]))); break;
                default: Console.WriteLine(Usage); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            // For example, "swipe 1 2 3" fails on w[4] and "wait soon" fails to parse, and both
            // end here. Any other exception is not caught and leaves Run.
            Console.WriteLine(Usage);
        }
    }

    /// <summary>
    /// The invariant culture makes '.' the decimal point on every machine, so "0.5" is one half
    /// whatever the locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Find(string name)
    {
        GameObject go = Engine.Find(name);
        if (go == null) Console.WriteLine("no object named " + name);
        return go;
    }

    /// <summary>
    /// The frame runs only when the object exists, so a missing name leaves the clock where it was.
    /// </summary>
    static void Act(GameObject go, Action<GameObject> action)
    {
        if (go == null) return;
        action(go);
        Engine.Frame();
    }

    // The active objects, a line each, with what their Text shows.
    static void Show()
    {
        // Only roots are listed here, and the recursion prints their descendants, so each object
        // appears once.
        foreach (GameObject go in Engine.Objects.Where(go => go.transform.parent == null && go.activeInHierarchy))
            Show(go, "");
    }

    static void Show(GameObject go, string indent)
    {
        Text text = go.GetComponent<Text>();
        // An object "Title" whose Text shows Hi prints as Title: "Hi". Each level of children is
        // indented two more spaces, and an inactive child is skipped with its whole subtree.
        Console.WriteLine(indent + go.name + (text != null ? ": \"" + text.text + "\"" : ""));
        foreach (Transform child in go.transform)
            if (child.gameObject.activeInHierarchy) Show(child.gameObject, indent + "  ");
    }

    // What a UI button does: a public method of one of the object's components.
    static void Click(GameObject go, string method, string arg)
    {
        if (go == null) return;
        if (!go.activeInHierarchy)
        {
            Console.WriteLine(go.name + " is not active");
            return;
        }
        // The number of parameters to look for: one when an argument was given, none otherwise.
        // Overloads with other counts are never tried.
        int count = arg == null ? 0 : 1;
        // The filter keeps only the components on go itself, so a method on a child's component is
        // not reached.
        foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == go))
            foreach (MethodInfo m in c.GetType().GetMethods().Where(m => m.Name == method && m.GetParameters().Length == count))
            {
                // The argument is converted for each candidate in turn, because overloads can
                // differ in parameter type.
                object[] args = count == 0 ? null : new[] { Argument(arg, m.GetParameters()[0].ParameterType) };
                // An argument that does not convert moves on to the next candidate. "click Menu
                // SetVolume loud" against a single SetVolume(float) therefore ends in the "no
                // public method" line.
                if (count == 1 && args[0] == null) continue;
                // An exception thrown inside the method arrives wrapped. Its inner exception is
                // logged, and the frame still runs as after a normal call.
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { Engine.LogException(e.InnerException, c, method); }
                Engine.Frame();
                // The first method that accepts the argument is the only one called, even if later
                // components have the same method.
                return;
            }
        Console.WriteLine("no public method " + method + (arg == null ? "()" : "(" + arg + ")") + " on " + go.name);
    }

    /// <summary>
    /// Gives null when the text does not convert or the type is not handled, and Click reads null
    /// as "no match". Names of objects and clips that are unknown also give null.
    /// </summary>
    static object Argument(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(GameObject)) return Engine.Find(arg);
        if (type == typeof(AudioClip)) return Scenes.Clips.TryGetValue(arg, out AudioClip clip) ? clip : null;
        if (type == typeof(bool)) return bool.TryParse(arg, out bool b) ? b : null;
        if (type == typeof(int)) return int.TryParse(arg, out int i) ? i : null;
        if (type == typeof(float)) return float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : null;
        return null;
    }

    static void Tap(GameObject go)
    {
        if (go == null) return;
        // A non-null answer is the reason the tap did not happen. It is printed and no frame runs.
        string why = Engine.Tap(go);
        if (why != null) Console.WriteLine(why);
        else Engine.Frame();
    }

    static void Touch(Vector2 at)
    {
        // A tap at a point takes two frames: the touch begins in one and ends in the next at the
        // same position.
        Engine.SetTouch(new Touch { phase = TouchPhase.Began, position = at });
        Engine.Frame();
        Engine.SetTouch(new Touch { phase = TouchPhase.Ended, position = at });
        Engine.Frame();
    }

    // A finger put down, moved in five frames, and lifted as it arrives.
    static void Swipe(Vector2 from, Vector2 to)
    {
        const int steps = 5;
        // From (0, 0) to (100, 0) the step is (20, 0): Moved at 20, 40, 60 and 80, Ended at 100.
        // With the Began frame that makes six frames, each carrying the step as its delta.
        Vector2 step = (to - from) * (1f / steps);
        Engine.SetTouch(new Touch { phase = TouchPhase.Began, position = from });
        Engine.Frame();
        for (int i = 1; i <= steps; i++)
        {
            TouchPhase phase = i < steps ? TouchPhase.Moved : TouchPhase.Ended;
            Engine.SetTouch(new Touch { phase = phase, position = from + step * i, deltaPosition = step });
            Engine.Frame();
        }
    }

    // What the AR camera sees: nothing while it is off.
    static void Report(GameObject go, TrackableBehaviour.Status status)
    {
        if (go == null) return;
        // The checks are ordered: a wrong object is reported before the camera is looked at. The
        // camera is found by the name "ARCamera" and must be active in the hierarchy.
        TrackableBehaviour target = go.GetComponent<TrackableBehaviour>();
        GameObject camera = Engine.Find("ARCamera");
        if (target == null) Console.WriteLine(go.name + " is not an image target");
        else if (camera == null || !camera.activeInHierarchy) Console.WriteLine("the AR camera is off: " + go.name + " can't be seen");
        else
        {
            target.ReportStatus(status);
            Engine.Frame();
        }
    }
}
