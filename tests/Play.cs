using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the scene afresh into its own save folder, as a fresh start of the game.</summary>
public abstract class Play : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected Play()
    {
        UnityHost.LogWriter = null;
    }

    /// <summary>Starts the game (or starts it again on the same saved data).</summary>
    protected void Start() => Scene.Build(Data);

    protected static string Run(string line) => Commands.Run(line);

    /// <summary>Kills every enemy of the stage being played, then runs a frame.</summary>
    protected static void WinTheStageInPlay()
    {
        foreach (var enemy in StageManager.Instance.GetCurrentStage().GetComponentsInChildren<Enemy>())
            enemy.Die(enemy.transform.position, Vector3.right);
        UnityHost.Frame();
    }

    public void Dispose()
    {
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
