/*
 * Each test plays the game as the start program does: a fresh scene, PlayerPrefs in a folder of its
 * own, and what the game and the services print captured.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected Host host;

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("prefs").FullName;
        Console.SetOut(output);
        Start();
    }

    public void Dispose() => Console.SetOut(console);

    protected GameManager game => host.gameManager;

    /// <summary>Starts the game again, with the same saved settings.</summary>
    protected void Start(bool android = false)
    {
        UnityEngine.Random.InitState(7);
        host = new Host(android);
        host.Wait(0.1f);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) host.Run(command);
    }

    protected void Frame() => host.Wait(Engine.FrameTime);

    protected string[] Lines(string start) => host.Describe().Split('\n').Where(l => l.StartsWith(start)).ToArray();

    protected bool Shows(string start) => Lines(start).Length > 0;

    /// <summary>What was printed since the last call.</summary>
    protected string Said()
    {
        string said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    protected void Play(string mode, string difficulty, bool pastGo = true)
    {
        Run("tap NewGame.png", "tap " + mode + "Mode.png", "tap " + difficulty + ".png");
        if (pastGo) host.Wait(2.1f);
    }

    protected GameObject Spawn(string prefab, float x = 0, float y = 2) =>
        (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + prefab), new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>Spawns the prefab, points at it for a frame, then takes the pointer away.</summary>
    protected void Slice(string prefab, string tag)
    {
        Spawn(prefab);
        Run("aim " + tag);
        Frame();
        Run("point off");
    }

    protected void WaitUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Engine.FrameTime && !condition(); i++) Frame();
        Assert.True(condition());
    }
}
