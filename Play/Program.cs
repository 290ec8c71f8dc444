/*
 * Runs the game from standard input, one command a line. Main fixes the culture, registers the
 * scenes and loads MainMenu. It then reads lines until a script requests a quit, input ends or the
 * line is "quit". Run turns each line into Host calls and mostly ends by passing one frame through
 * Frame. Run returns a text to print, and an empty text prints nothing. Show, Format and Describe
 * render objects, components and UI elements as readable lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UIElements;
using Object = UnityEngine.Object;

/// <summary>
/// Does Unity's part for the game: loads the first scene, then reads typed commands, one a line, and
/// turns them into key presses, clicks and frames.
/// </summary>
public static class Program
{
    /// <summary>
    /// The only names that key, hold and release accept; a bad name prints this list.
    /// </summary>
    private static readonly string[] Keys =
        "w a s d e r 1 2 3 4 leftArrow rightArrow escape space y f".Split(' ');

    public static void Main()
    {
        // The culture is invariant for the current thread and for new ones. So float.TryParse in
        // Run reads "1.5" alike on any machine, and printed numbers use a dot.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.LoadScene("MainMenu");
        string line;
        // QuitRequested is tested first, so no line is read once a script sets it. "quit" matches
        // after trimming, so " quit " stops the loop, while "quit now" goes on to Run.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string shown = words.Length > 0 ? Run(words) : "";
            if (shown != "")
            {
                Console.WriteLine(shown);
            }
        }
    }

    /// <summary>Does one command; returns what it shows, or why it can't be done.</summary>
    private static string Run(string[] words)
    {
        // Everything after the command word, rejoined with single spaces, so a name such as "Main
        // Camera" still matches; null when the word stands alone.
        string argument = words.Length > 1 ? string.Join(' ', words.Skip(1)) : null;
        // Cases are tried in order, guarded ones first and the fallbacks for a bad key or object
        // last. "click 960 540" takes the screen-point case and "click Lever" the object case.
        switch (words[0])
        {
            case "key" when Keys.Contains(argument):
                // Press and release both happen before the single frame; hold leaves the key down
                // until a later release.
                Host.Press(argument);
                Host.Release(argument);
                return Frame();
            case "hold" when Keys.Contains(argument):
                Host.Press(argument);
                return Frame();
            case "release" when Keys.Contains(argument):
                Host.Release(argument);
                return Frame();
            case "click" when words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y):
                Host.Point(x, y);
                Host.Click();
                return Frame();
            case "click" when argument != null:
                GameObject clicked = Lookup(argument);
                if (!clicked)
                {
                    return $"no object '{argument}'";
                }
                // The click goes where the transform's origin projects on screen, not at the
                // collider. The point prints rounded, as in "clicked at (960, 540)".
                Vector3 point = Host.WorldToScreenPoint(clicked.transform.position);
                Host.Point(point.x, point.y);
                Host.Click();
                return Frame() + $"clicked at ({point.x:F0}, {point.y:F0})";
            case "ui" when argument == null:
                return string.Join("\n", Host.Live<UIDocument>().SelectMany(d => d.rootVisualElement.Tree())
                    .Where(e => e.name != null).Select(Describe));
            case "ui":
                // Frame runs only when ClickUI returns null; otherwise its text is shown and no
                // frame passes.
                return Host.ClickUI(argument) ?? Frame();
            // The name must be a single word, since only words[1] is looked up; "select A B 2"
            // fails the count and reaches the default message.
            case "select" when words.Length == 3 && int.TryParse(words[2], out int value):
                TMP_Dropdown dropdown = Lookup(words[1])?.GetComponent<TMP_Dropdown>();
                if (!dropdown)
                {
                    return $"no dropdown '{words[1]}'";
                }
                dropdown.value = value;
                return Frame();
            // Seconds become a count of 0.02 s steps, rounded: "wait 1" gives 50 and "wait 0.001"
            // gives 0. Nothing is printed.
            case "wait" when float.TryParse(argument, out float seconds):
                Host.Frames((int)Math.Round(seconds / 0.02f));
                return "";
            case "list":
                return string.Join("\n", Host.scene.Where(g => g.inScene)
                    .Select(g => $"{g.name} {g.transform.position}{(g.activeInHierarchy ? "" : " (inactive)")}"));
            case "show" when Lookup(argument) is GameObject shown:
                return Show(shown);
            case "scene" when argument != null:
                UnityEngine.SceneManagement.SceneManager.LoadScene(argument);
                return Frame();
            case "key" or "hold" or "release":
                return $"no key '{argument}': the keys are {string.Join(' ', Keys)}";
            case "show":
                return $"no object '{argument}'";
            default:
                return $"can't do '{string.Join(' ', words)}': try key K, hold K, release K, click X Y, click OBJECT, ui, ui NAME, select NAME N, wait S, list, show OBJECT, scene NAME, quit";
        }
    }

    /// <summary>
    /// Unlike GameObject.Find, this also finds inactive objects; with duplicate names the first in
    /// Host.scene wins.
    /// </summary>
    private static GameObject Lookup(string name) => Host.scene.FirstOrDefault(g => g.inScene && g.name == name);

    private static string Frame()
    {
        Host.Frames(1);
        return "";
    }

    private static string Describe(VisualElement e)
    {
        string text = e is Button b ? b.text : e is Label l ? l.text : null;
        Texture2D image = e.style.backgroundImage.texture;
        return $"{e.name}: {(e.visible ? "shown" : "hidden")}, opacity {e.style.opacity}{(text != null ? $", \"{text}\"" : "")}" +
            (image ? $", image {image.name}" : "");
    }

    /// <summary>What the inspector would show: the transform, then each component's fields and state.</summary>
    private static string Show(GameObject g)
    {
        var lines = new List<string>
        {
            $"{g.name}: {(g.activeInHierarchy ? "active" : "inactive")}, tag {g.tag}, layer {g.layer}, position {g.transform.position}, " +
            $"rotation {g.transform.rotation}, scale {g.transform.localScale}"
        };
        // Members declared on these base types are left out, so each line holds only what the
        // component's own type adds.
        Type[] bases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
        // Skip(1) leaves out the Transform, which is first in every component list and already on
        // the header line.
        foreach (Component c in g.components.Skip(1).Where(c => !c.destroyed))
        {
            // For types from Component's own assembly, internal fields are listed too. For other
            // scripts a private field shows only with SerializeField, as in the inspector.
            bool engine = c.GetType().Assembly == typeof(Component).Assembly;
            var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !bases.Contains(f.DeclaringType) && (f.IsPublic || (engine ? f.IsAssembly : f.IsDefined(typeof(SerializeField)))))
                .Select(f => $"{f.Name} {Format(f.GetValue(c))}");
            // Reading a property runs its getter, so Show can change state: Renderer.material
            // creates a Material on its first read.
            var properties = c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => !bases.Contains(p.DeclaringType) && p.PropertyType != typeof(VisualElement))
                .Select(p => $"{p.Name} {Format(p.GetValue(c))}");
            string state = c is Behaviour b ? (b.enabled ? " (enabled)" : " (disabled)") : "";
            lines.Add($"  {c.GetType().Name}{state}: {string.Join(", ", fields.Concat(properties))}");
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// Case order matters. Material comes before Object, so a material shows its color. String
    /// comes before IEnumerable, so text isn't split into characters. IDictionary comes before
    /// IEnumerable, so entries print as key=value.
    /// </summary>
    private static string Format(object value)
    {
        switch (value)
        {
            case null:
                return "None";
            case Material m:
                return m.color.ToString();
            case Object o:
                // A destroyed object converts to false, so a reference to one prints "Missing".
                return o ? o.name : "Missing";
            case string s:
                return $"\"{s}\"";
            case IDictionary d:
                return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => $"{k}={Format(d[k])}")) + "}";
            case IEnumerable items:
                // Equal neighbours fold into runs: items formatting as a, a, b give [a x2, b].
                var runs = items.Cast<object>().Select(Format).Aggregate(new List<(string, int)>(), (list, item) =>
                {
                    if (list.Count > 0 && list[^1].Item1 == item) list[^1] = (item, list[^1].Item2 + 1);
                    else list.Add((item, 1));
                    return list;
                });
                return "[" + string.Join(", ", runs.Select(r => r.Item2 > 1 ? $"{r.Item1} x{r.Item2}" : r.Item1)) + "]";
            case LayerMask mask:
                // The mask's bit value: a mask of layer 9 alone prints 512.
                return mask.value.ToString();
            default:
                return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
