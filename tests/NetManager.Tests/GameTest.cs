using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene and records what the game logs; an exception the game logs
/// fails the test that was running.
/// </summary>
public abstract class GameTest : System.IDisposable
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

    public void Dispose()
    {
        List<string> exceptions = Logged.FindAll(line => line.StartsWith(LogType.Exception + ": "));
        Assert.True(exceptions.Count == 0, "the game logged:\n" + string.Join("\n", exceptions));
    }
}
