using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the example host does, with its scenes and commands.
static class Play
{
    public static void Do(params string[] commands)
    {
        Scenes.Register();
        foreach (string command in commands) Commands.Do(command);
    }

    // What the game writes to standard output meanwhile.
    public static string Output(params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Do(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>()[0];

    public static void Near(Vector3 expected, Vector3 actual, float within = 0.05f) =>
        Assert.True((expected - actual).magnitude < within, $"expected {expected}, was {actual}");
}
