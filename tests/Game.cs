using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player's scene on a fresh data folder and drives it with the player's
/// commands.
/// </summary>
public class Game : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Game()
    {
        Engine.Clear();
        Engine.DataPath = Folder;
        // The same rolls every run, so a test sees the same blocks, items and contracts each time.
        UnityEngine.Random.generator = new System.Random(1);
        Directory.CreateDirectory(Folder);
    }

    /// <summary>Builds the scene and runs its first frame; what it printed.</summary>
    public string Start() { return Commands.Start(); }

    /// <summary>Runs the player's commands, one a line; all that they printed.</summary>
    public string Run(params string[] commands)
    {
        return string.Join("\n", commands.Select(Commands.Execute));
    }

    /// <summary>From a fresh start through the EULA and a declined tutorial to the game.</summary>
    public string StartDeclined() { return Start() + "\n" + Declined(); }

    /// <summary>From the start screen through the EULA and a declined tutorial to the game.</summary>
    public string Declined()
    {
        return Run("wait 10", "click Credits.EULAPrivacyToggleValueChanged true", "click Credits.continueFromEULAScreen",
            "wait 3", "click Tutorial_Message.option2Clicked", "click Tutorial_Message.buttonClicked", "wait 3");
    }

    /// <summary>The scene's one instance of a controller script.</summary>
    public static T Get<T>() where T : Component { return Engine.FindAll<T>().Single(); }

    public void Dispose()
    {
        Engine.Clear();
        Engine.DataPath = null;
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
