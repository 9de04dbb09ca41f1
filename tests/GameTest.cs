using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests share: the host's levels and example playthrough, a level of the test's
/// own, and the game's log. A test fails if the game logged an exception.</summary>
public abstract class GameTest : IDisposable
{
    static bool registered;
    static Action scene;
    protected readonly List<(string text, LogType type)> log = new List<(string, LogType)>();

    protected GameTest()
    {
        if (!registered)
        {
            Levels.Register();
            Engine.AddLevel("test", () => scene());
            registered = true;
        }
        GameController.cashCount = 0;
        GameController.artifactCount = 0;
        GameController.muted = false;
        AudioListener.pause = false;
        Screen.fullScreen = false;
        Engine.quitRequested = false;
        Engine.streamProgress = 1;
        Engine.frameTime = 0.05f;
        Engine.SetKey(KeyCode.Mouse0, false);
        Engine.SetKey(KeyCode.Mouse1, false);
        Application.RegisterLogCallback((text, stack, type) => log.Add((text, type)));
    }

    public void Dispose() => Assert.DoesNotContain(log, l => l.type == LogType.Exception);

    /// <summary>Runs the host's commands; each must be followed without an answer.</summary>
    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            string answer = Program.Command(command);
            Assert.True(answer == null, command + ": " + answer);
        }
    }

    protected static string Look() => Program.Look();

    /// <summary>Loads the store; without the intro it opens on father's welcome.</summary>
    protected static void Store(bool intro = false)
    {
        Engine.LoadLevel(1);
        GameController.Controller.playIntro = intro;
        Engine.Step();
    }

    /// <summary>Plays host/example.txt up to the part whose comment begins with the given words
    /// (to its end when null): from the loading page, or on from the part named by from.</summary>
    protected static void Play(string until, string from = null)
    {
        if (from == null)
        {
            Engine.LoadLevel(0);
            Engine.Step();
        }
        bool playing = from == null;
        foreach (var line in File.ReadLines("example.txt"))
        {
            if (until != null && line.StartsWith("# " + until)) return;
            playing |= from != null && line.StartsWith("# " + from);
            if (!playing || line.StartsWith("#") || line == "look" || line == "quit") continue;
            Do(line);
        }
        Assert.True(until == null, "the example has no part " + until);
    }

    /// <summary>Loads a level of the test's own, built by the given code.</summary>
    protected static void Scene(Action build)
    {
        scene = build;
        Engine.LoadLevel(2);
    }

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>The inventory bar's copy of the named item, or null.</summary>
    protected static GameObject Inventory(string name) =>
        GUIController.Controller.inventoryView.inventory.Cast<GameObject>().FirstOrDefault(o => o.name == name);

    protected bool Logged(string text) => log.Exists(l => l.text.Contains(text));
}
