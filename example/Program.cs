// The host: does Unity's part. It loads "Splash", then reads one command a line and runs one
// frame of 1/60 s after each (design.md, "The host").
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        // Set when a script calls Application.Quit during a frame; the loop tests it before
        // reading again, so nothing after the quitting frame is read.
        Application.quitting += () => { Console.WriteLine("Application quit"); quit = true; };
        // Splash is built by the end of this call, before the first command is read.
        Scenes.Load("Splash");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                switch (words[0])
                {
                    // Ends at once, with no further frame and no quitting event.
                    case "quit": return;
                    // Runs seconds × 60 frames, rounded ("wait 0.5" runs 30), then skips the
                    // single frame below; a missing or unreadable number throws and is printed.
                    case "wait": Scenes.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); continue;
                    // The frame run below sees GetKeyDown(Escape) as true and clears the press at
                    // its end.
                    case "Escape": Input.Press(KeyCode.Escape); break;
                    case "draw": Scenes.Draw(); break;
                    case "show": Show(); break;
                    default: Call(words); break;
                }
            }
            catch (Exception e)
            {
                // A typo or what the called script throws is printed; the game goes on.
                Console.WriteLine("Error in \"" + line + "\": " + (e.InnerException ?? e).Message);
            }
            // Also runs after a failed command, since the catch falls through to here.
            Engine.Frame(Scenes.Step);
        }
    }

    /// <summary>[object.]method [numbers]: a public method of a behaviour in the scene.</summary>
    static void Call(string[] words)
    {
        string[] names = words[0].Split('.');
        string method = names[^1];
        // With one name part every object is searched, with two only objects of that name; the
        // first behaviour in scene order whose type has a public instance method named by the last
        // part wins.
        var found = Engine.objects.Where(g => names.Length == 1 || g.name == names[0])
            .SelectMany(g => g.components).OfType<MonoBehaviour>()
            .Select(b => (b, m: b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public)))
            .FirstOrDefault(f => f.m != null);
        if (found.m == null)
        {
            Console.WriteLine("No " + words[0] + " in this scene");
            return;
        }
        float[] numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        // Arguments are filled by parameter type: an int[] takes every number truncated, an int
        // takes the number at its own position truncated (2.7 gives 2), anything else gets the
        // float; too few numbers throw and are printed.
        object[] args = found.m.GetParameters().Select(p =>
            p.ParameterType == typeof(int[]) ? numbers.Select(n => (int)n).ToArray()
            : p.ParameterType == typeof(int) ? (int)numbers[p.Position]
            : (object)numbers[p.Position]).ToArray();
        // Invoke wraps what the script throws, which is why Main prints InnerException when there
        // is one.
        found.m.Invoke(found.b, args);
    }

    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject g in Engine.objects)
        {
            Console.WriteLine("  " + g.name + (g.activeSelf ? "" : " (inactive)") + " at " + g.transform.position
                + string.Concat(g.components.Select(State).Where(s => s != null).Select(s => "; " + s)));
        }
        // Keys print in sorted order.
        Console.WriteLine("Prefs: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>
    /// One piece of state for each component kind the host prints; every other kind gives null,
    /// which Show drops.
    /// </summary>
    static string State(Component c)
    {
        switch (c)
        {
            case Text t: return "text \"" + t.text + "\"";
            case Image i: return "image " + i.overrideSprite?.name + " " + i.color + (i.enabled ? "" : " off") + " size " + i.rectTransform.sizeDelta;
            case Button b: return b.interactable ? "button on" : "button off";
            case Slider s: return "slider " + s.value;
            case AudioSource a: return "audio " + a.clip?.name + " volume " + a.volume + (a.isPlaying ? " playing" : "");
            case Animator a: return "animator " + string.Join(" ", a.integers.Select(p => p.Key + "=" + p.Value).Concat(a.triggers));
            case Collider k: return k.GetType().Name + (k.enabled ? "" : " off");
            case AS_rotation:
            case lookat: return "rotation " + c.transform.rotation;
            default: return null;
        }
    }
}
