/*
 * Its constructor clears what an earlier test can leave in static state (held keys, a stopped time
 * scale, the book flag, a quit request) before the scene loads, and its helpers advance whole
 * frames. Parallel runs are turned off for the assembly because every test shares Host, Time and
 * these statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on LevelDesign as Play builds it, and drives the game through the host's keys,
/// clicks and frames.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scenes.Register();
        // Copies the held keys first, so the loop does not read the collection that Release may
        // change.
        foreach (string key in Host.held.ToList())
        {
            Host.Release(key);
        }
        Time.timeScale = 1f;
        LiamBookCollector.HaveBook = false;
        Host.QuitRequested = false;
        Load("LevelDesign");
    }

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frames(1);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static Vector3 At(string name) => Find(name).transform.position;

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual} is not {expected}");

    /// <summary>
    /// Converts seconds at 0.02 s a frame, rounded: 0.5 s is 25 frames and 3.1 s is 155.
    /// </summary>
    protected static void Wait(float seconds) => Host.Frames((int)Math.Round(seconds / 0.02f));

    protected static void Key(string key)
    {
        Host.Press(key);
        Host.Release(key);
        Host.Frames(1);
    }

    /// <summary>
    /// The key stays down through the waited frames, then one extra frame runs with it released.
    /// </summary>
    protected static void Hold(string key, float seconds)
    {
        Host.Press(key);
        Wait(seconds);
        Host.Release(key);
        Host.Frames(1);
    }

    /// <summary>Puts Owen on the floor at (x, z).</summary>
    protected static void Place(float x, float z)
    {
        Find("OwenOfficial").transform.position = new Vector3(x, 0.5f, z);
        Host.Frames(1);
    }

    /// <summary>Walks Owen to each receptacle in turn and presses E there.</summary>
    protected static void PickUp(params string[] receptacles)
    {
        foreach (string receptacle in receptacles)
        {
            Vector3 at = At(receptacle);
            Place(at.x, at.z);
            Key("e");
        }
    }

    protected static void Click(string name)
    {
        Vector3 point = Host.WorldToScreenPoint(At(name));
        Host.Point(point.x, point.y);
        Host.Click();
        Host.Frames(1);
    }

    protected static void Ui(string name)
    {
        // ClickUI gives null when the click went through and otherwise a reason, such as
        // "'commencer' is hidden", which fails the assertion.
        Assert.Null(Host.ClickUI(name));
        Host.Frames(1);
    }

    /// <summary>
    /// Searches every live UIDocument; First throws when no document has an element of that name.
    /// </summary>
    protected static VisualElement Element(string name) =>
        Host.Live<UIDocument>().Select(d => d.rootVisualElement.Q(name)).First(e => e != null);

    protected static bool Shown(string name) => Element(name).visible;

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
