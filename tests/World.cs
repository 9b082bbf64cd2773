using UnityEngine;
using Xunit;

// Unity statics and PlayerPrefs are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty world with no saved progress.</summary>
public abstract class World
{
    protected World()
    {
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        CameraScript.camPosId = -1;
        FadeInScript.IsShownOnce = false;
        GameScript.AdShownTimes = 1;
        GameScript.consecutiveWins = 0;
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Mathf.Round(seconds * 60); i++)
            PlayerLoop.Step(1 / 60f);
    }
}
