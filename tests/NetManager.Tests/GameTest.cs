using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene and records what the game logs.</summary>
public abstract class GameTest
{
    protected readonly List<string> Logged = new List<string>();

    protected GameTest()
    {
        // The last test's game ends as a process would: its objects go, and its socket closes.
        Application.logMessageReceived = null;
        foreach (GameObject root in Engine.Roots()) Object.DestroyImmediate(root);
        Engine.Reset();
        Application.logMessageReceived = (condition, stack, type) => Logged.Add(type + ": " + condition);
    }
}
