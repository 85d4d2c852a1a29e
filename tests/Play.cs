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

    public static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);

    public static T Find<T>() where T : Object => Object.FindObjectsOfType<T>()[0];
}
