using System;
using System.IO;
using OnePF;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each from a clean state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Fresh
{
    protected readonly StringWriter log = new StringWriter();

    protected Fresh()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        OpenIAB.paying = false;
        Scenes.List();
        Console.SetOut(log);
        Console.SetError(log);
    }

    // Loads a scene as the engine does and runs its first frame.
    protected static void Play(Constants.Scene scene)
    {
        EngineHost.Load(scene.ToString());
        EngineHost.Frame(0.1f);
    }

    protected static void Frames(int seconds)
    {
        for (int i = 0; i < seconds; i++)
        {
            EngineHost.Frame(1f);
        }
    }
}
