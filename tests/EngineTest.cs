using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static singletons and events, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Clears the engine stand-in's scene and clock, and the game's static state, around each test.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "runner-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        EngineLoop.Clear();
        Application.persistentDataPath = dataPath;
        WWW.proxy = null;
        LiveTuning.SetDefaultValues();
        GameManager.SaveData = new SaveData();
        PersistentData.Opponent = null;
    }

    public virtual void Dispose()
    {
        EngineLoop.Clear();
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", got " + actual);
    }

    /// <summary>
    /// Runs frames until the condition holds, failing after the seconds of game time.
    /// </summary>
    protected static void RunUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0f; !condition(); t += EngineLoop.deltaTime)
        {
            Assert.True(t < seconds, "condition not met in " + seconds + " s");
            EngineLoop.Frame();
        }
    }
}
