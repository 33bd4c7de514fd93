using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host as a player does and drives it with typed commands.</summary>
public abstract class HostTest
{
    private readonly StringWriter _output = new StringWriter();

    protected HostTest()
    {
        Console.SetOut(_output);
        Program.Start();
    }

    /// <summary>Runs the commands and returns all that was printed since the start.</summary>
    protected string Play(params string[] commands)
    {
        Program.Run(new StringReader(string.Join("\n", commands)));
        return _output.ToString();
    }

    /// <summary>Plays on from the menu into the game scene, past its first frame.</summary>
    protected string EnterGame() => Play("click GameManager.ButtonPush", "wait 0.1");

    protected static GameObject Find(string name) => Engine.SceneObjects.FirstOrDefault(o => o.name == name);

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
