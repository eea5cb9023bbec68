/*
 * Drives a demo services scene through its buttons in order while console output is captured, then
 * checks the logged line each step should write. A second test only checks that the
 * latest-string-list type derives from the syncable list type.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ServicesTests : EngineTest
{
    [Fact]
    public void DemoSceneInitializesSubmitsAScoreAndReadsItBack()
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is redirected into the StringWriter so every line the scene logs can be
        // searched after the clicks.
        Console.SetOut(log);
        try
        {
            Scenes.GameCircle();
            EngineLoop.Frame();
            foreach (string label in new[] { "Initialize", "Submit score to leaderboard", "Request local player score", "Get player profile" })
            {
                EngineLoop.Click(label);
                // A frame is run after each click so that step is processed before the next button
                // is pressed.
                EngineLoop.Frame();
            }
        }
        finally
        {
            // Restoring the original writer in finally keeps a failed click from leaving later
            // tests writing into this test's log.
            Console.SetOut(console);
        }

        Assert.Contains("## Service is ready", log.ToString());
        Assert.Contains("## Submit Score Succeeded : leaderboard id:Test_Leaderboard_1", log.ToString());
        Assert.Contains("## Request Local Player Score Succeeded : leaderboard id:Test_Leaderboard_1 : rank:1 : score:345", log.ToString());
        Assert.Contains("## Player alias : RunnerOne", log.ToString());
    }

    [Fact]
    public void LatestStringListBuildsOnTheSyncableList()
    {
        Assert.IsAssignableFrom<AGSSyncableStringList>(new AGSLatestStringList(new AndroidJavaObject("StringList")));
    }
}
