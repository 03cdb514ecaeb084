// Base of the tests: each starts the game as the Player does (Loading -> Home) with PlayerPrefs cleared, the game's
// static models read afresh and the stand-ins' test switches off (network on, ads load and play, nothing owned), and
// keeps what was printed (analytics, sounds, alerts) in Output.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using AudienceNetwork;
using EasyMobile;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Monetization;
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
        Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ADTrader.FailNextLoad = MobileAds.FailNextLoad = AdSettings.FailNextLoad = null;
        ADTrader.SkipNextVideo = MobileAds.SkipNextVideo = AdSettings.SkipNextVideo = false;
        Monetization.FailNextLoad = Monetization.SkipNextVideo = false;
        InAppPurchasing.PayNextPurchaseForTest(false);
        UnityEngine.Random.InitState(1); // the same draws in every test, whatever ran before it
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
        // Every type is initialised once by the runtime first, so that none is while its keys are cleared below.
        foreach (Type type in types)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }
        foreach (Type type in types)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }
        // A static constructor that reads another type's keys before that type's own has run fails, or reads them
        // empty: all run once more when each has run.
        var pending = types.Where(t => t.TypeInitializer != null).ToList();
        while (pending.Count > 0)
        {
            var failed = pending.Where(t => !RunStaticConstructor(t)).ToList();
            if (failed.Count == pending.Count)
            {
                throw new InvalidOperationException("static constructor fails: " + failed.First());
            }
            pending = failed;
        }
        foreach (Type type in types.Where(t => t.TypeInitializer != null))
        {
            RunStaticConstructor(type);
        }
    }

    // An emitted call runs a static constructor again (reflection's TypeInitializer.Invoke does not once it has run).
    private static bool RunStaticConstructor(Type type)
    {
        var rerun = new DynamicMethod("RunAgain", null, Type.EmptyTypes, type.Module, true);
        ILGenerator il = rerun.GetILGenerator();
        il.Emit(OpCodes.Call, type.TypeInitializer);
        il.Emit(OpCodes.Ret);
        try
        {
            rerun.Invoke(null, null);
            return true;
        }
        catch (TargetInvocationException)
        {
            return false;
        }
    }

    // What a new process would see: the saved PlayerPrefs kept, everything else started afresh.
    protected void Restart()
    {
        Engine.Reset();
        ReadModelsAfresh();
        Player.Start();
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

    // The first scene object of that name, active or not.
    protected static GameObject Find(string name)
    {
        return Engine.SceneObjects.First(go => go.name == name);
    }

    // How many times the text was printed.
    protected int Count(string text)
    {
        return Output.ToString().Split(text).Length - 1;
    }
}
