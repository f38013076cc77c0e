using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game scene anew, with the game's static state as at launch, and plays
/// the example's commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Launch();
        Run("wait 0.1");
    }

    /// <summary>
    /// Every static field of the game, the stand-ins and the host, as at launch.
    /// </summary>
    static readonly List<(FieldInfo, object)> launchState = typeof(UIManager).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes())
        .Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<"))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    /// <summary>
    /// Starts the game scene from the launch state, with no frame run yet. A collection starts
    /// anew and empty.
    /// </summary>
    protected static void Launch()
    {
        foreach ((FieldInfo field, object value) in launchState)
        {
            field.SetValue(null, value == null || value is string || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType()));
        }
        Host.Start(1);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    protected static GameObject Find(string name) => Host.Find(name);

    protected static int Printed(string line) => Engine.Output.Count(l => l == line);

    protected static GameData Data => GameManager.Instance.gamedata;

    protected static UIManager UI => UIManager.Instance;
}
