using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Unity statics and PlayerPrefs are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty world with no saved progress, its output captured.</summary>
public abstract class World
{
    protected readonly StringWriter Output = new StringWriter();

    protected World()
    {
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        CameraScript.camPosId = -1;
        FadeInScript.IsShownOnce = false;
        GameScript.AdShownTimes = 1;
        GameScript.consecutiveWins = 0;
        Console.SetOut(Output);
    }

    /// <summary>Starts the host on the menu, then loads the given scene.</summary>
    protected static void Play(string scene = "MenuScene")
    {
        Host.Start();
        Application.LoadLevel(scene);
        Host.Wait(2 * Host.Frame);
    }

    /// <summary>A crossing begun at once passes.</summary>
    protected static void Cross()
    {
        Host.Click("BtnCross");
        Host.Wait(2.5f);
    }

    /// <summary>A crossing begun 1.5 s into the level is hit.</summary>
    protected static void CrossLate()
    {
        Host.Wait(1.5f);
        Host.Press("Space");
        Host.Wait(1.5f);
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }
}
