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

    // The game's static state (models loaded from PlayerPrefs in static constructors, singletons, flags, static events)
    // is cleared and its static constructors run again, for a clean start.
    private static void ReadModelsAfresh()
    {
        Type[] types = typeof(ApplicationModel).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
        foreach (Type type in types)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, null);
                }
            }
        }
        foreach (Type type in types)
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
