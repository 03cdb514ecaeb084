// Does the engine's part for the Player and the tests: starts the game at the Loading scene and runs the commands
// tap, touch, wait, show, prefs, pause and quit on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayer
{
    /// <summary>
    /// Number of words after each command name that belong to it; SplitCommands reads it, and a
    /// name not listed takes none, so "foo tap A" splits into "foo" and "tap A", and Run then
    /// reports foo as unknown.
    /// </summary>
    private static readonly Dictionary<string, int> Arity = new Dictionary<string, int>
    {
        { "tap", 1 }, { "touch", 2 }, { "wait", 1 }, { "show", 0 }, { "prefs", 0 }, { "pause", 1 }, { "quit", 0 },
    };

    private readonly TextWriter output;

    public GamePlayer(TextWriter output)
    {
        this.output = output;
    }

    // Builds the Loading scene and runs frames until the game has moved on to Home (at most a minute of game time).
    public void Start()
    {
        GameScenes.Register();
        Engine.Reset();
        SceneManager.LoadScene("Loading");
        Engine.Frame();
        // Start returns the same way whether or not Home became active within the 3600 frames.
        for (int i = 0; i < 3600 && SceneManager.GetActiveScene().name != "Home"; i++)
        {
            Engine.Frame();
        }
        Engine.Run(0.5f);
    }

    // Splits a line of commands ("tap A show touch 1 2") into single commands by their number of arguments.
    public static IEnumerable<string> SplitCommands(string text)
    {
        // A null separator splits on any whitespace and RemoveEmptyEntries drops the gaps, so
        // repeated spaces never make empty words.
        var words = new Queue<string>(text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        while (words.Count > 0)
        {
            string name = words.Dequeue();
            int count = Arity.TryGetValue(name, out int n) ? n : 0;
            var parts = new List<string> { name };
            // A command cut short at the end keeps what is left: "tap A touch 1" gives "tap A" and
            // "touch 1", and Run then reads the missing y as 0.
            for (int i = 0; i < count && words.Count > 0; i++)
            {
                parts.Add(words.Dequeue());
            }
            yield return string.Join(" ", parts);
        }
    }

    // Runs one command; false after quit.
    public bool Run(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // Words past a command's arguments are ignored here, so a standard-input line "tap A show"
        // only taps A; only the argument line goes through SplitCommands.
        switch (words[0])
        {
            case "tap":
                Tap(Arg(words, 1));
                break;
            case "touch":
                Touch(Number(words, 1), Number(words, 2));
                break;
            case "wait":
                Engine.Run(Number(words, 1));
                break;
            case "show":
                Show();
                break;
            case "prefs":
                Prefs();
                break;
            case "pause":
                Engine.Pause(Number(words, 1));
                break;
            case "quit":
                Engine.Quit();
                return false;
            default:
                // Unknown commands are reported but return true, so the session goes on.
                output.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }

    public bool Tap(string name)
    {
        // Objects that have the name but no Button, or that are inactive, disabled or not
        // interactable, are passed over; the first one that qualifies wins.
        Button button = Engine.SceneObjects
            .Where(go => go.name == name && go.activeInHierarchy)
            .Select(go => go.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.enabled && b.interactable);
        if (button == null)
        {
            output.WriteLine("no active button " + name);
            return false;
        }
        // The click listeners run directly, with no pointer event, and one frame follows before
        // the next command runs.
        button.onClick.Invoke();
        Engine.Frame();
        return true;
    }

    public void Touch(float x, float y)
    {
        // Press and release go to separate frames at the same point.
        Engine.SetPointer(true, new Vector2(x, y));
        Engine.Frame();
        Engine.SetPointer(false, new Vector2(x, y));
        Engine.Frame();
    }

    // The active scene and, for each active object with a visible text, its name and text.
    public void Show()
    {
        output.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (string line in VisibleTexts())
        {
            output.WriteLine("  " + line);
        }
    }

    public IEnumerable<string> VisibleTexts()
    {
        // Works on a copy of the object list taken when enumeration starts.
        foreach (GameObject go in Engine.SceneObjects.ToList())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            foreach (string text in TextsOf(go))
            {
                if (!string.IsNullOrEmpty(text))
                {
                    yield return go.name + ": " + text.Replace("\n", " ");
                }
            }
        }
    }

    private static IEnumerable<string> TextsOf(GameObject go)
    {
        // An object with both a TMP_Text and a Text yields two lines.
        var tmp = go.GetComponent<TMP_Text>();
        if (tmp != null && tmp.enabled)
        {
            yield return tmp.text;
        }
        var text = go.GetComponent<Text>();
        if (text != null && text.enabled)
        {
            yield return text.text;
        }
    }

    public void Prefs()
    {
        // Ordinal key order and invariant-culture values make the listing the same on every
        // machine; 0.5 prints with a dot.
        foreach (KeyValuePair<string, object> pair in Engine.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
        {
            output.WriteLine(pair.Key + " = " + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
        }
    }

    private static string Arg(string[] words, int i)
    {
        return i < words.Length ? words[i] : "";
    }

    private static float Number(string[] words, int i)
    {
        // The parse result is ignored: a missing or unreadable number becomes 0, so "wait x" runs
        // Engine.Run(0).
        float.TryParse(Arg(words, i), NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
        return value;
    }
}
