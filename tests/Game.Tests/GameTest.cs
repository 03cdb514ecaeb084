// Base of the tests: each starts the game as the Player does (Loading -> Home) with PlayerPrefs cleared and the game's
// static models read afresh, and keeps what was printed (analytics, sounds, alerts) in Output.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    private static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    protected readonly StringWriter Output = new StringWriter();
    protected readonly GamePlayer Player;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", DataFolder);
        Console.SetOut(Output);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        ReadModelsAfresh();
        Player = new GamePlayer(Output);
        Player.Start();
    }

    // The game's static models load PlayerPrefs in their static constructors; run those again for a clean start.
    private static void ReadModelsAfresh()
    {
        foreach (Type type in typeof(ApplicationModel).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            type.TypeInitializer?.Invoke(null, null);
        }
    }

    protected string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    // Loads a scene as the game does and runs frames until it is active and its start-up activations are done.
    protected void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        for (int i = 0; i < 600 && Scene != scene; i++)
        {
            Engine.Frame();
        }
        Engine.Run(1f);
    }

    protected void Tap(string button)
    {
        Assert.True(Player.Tap(button), "no active button " + button);
    }

    protected void Run(string commands)
    {
        foreach (string command in GamePlayer.SplitCommands(commands))
        {
            Player.Run(command);
        }
    }

    protected string Shown()
    {
        return string.Join("\n", Player.VisibleTexts());
    }
}
