using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Xunit;

// The engine's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene with saved prefs, and plays it as the host does.</summary>
static class Game
{
    /// <summary>The first commit's twelve spawn points, as the ranges of manager.CarSpawn's roll.</summary>
    static readonly int[] rolls = { 0, 83, 166, 249, 332, 415, 498, 581, 664, 747, 831, 915, 1000 };

    public static manager Start(int tutorial = 1, int best = 0, int info = 0)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Tutorial", tutorial);
        PlayerPrefs.SetInt("Best", best);
        PlayerPrefs.SetInt("Info", info);
        Random.InitState(1);
        manager game = Host.Build();
        Host.Wait(1);
        return game;
    }

    /// <summary>A round with the manager's own spawning held back, so that a test places each car.</summary>
    public static manager Round(int best = 0)
    {
        manager game = Start(best: best);
        Assert.True(Host.Tap("Play"));
        game.timeS = int.MaxValue;
        return game;
    }

    /// <summary>Seeds Random so that manager.CarSpawn picks the point, and its spawner a model that suits.</summary>
    public static GameObject Spawn(manager game, int point, Func<int, bool> model = null)
    {
        int models = game.game == 3 ? 30 : game.score > 10 ? 75 : 70;
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            int roll = Random.Range(0, 1000);
            if (roll >= rolls[point - 1] && roll < rolls[point] && (model == null || model(Random.Range(0, models))))
            {
                Random.InitState(seed);
                game.CarSpawn();
                string name = game.clone.name;
                Host.Wait(1);
                return GameObject.Find(name);
            }
        }
    }

    /// <summary>Runs frames until done holds, at most the given number.</summary>
    public static void Until(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Host.Wait(1);
        }
        Assert.True(done());
    }

    public static Vector3 EmptyRoad => new Vector3(300f, 540f, 0f);

    public static bool Up(string name) => GameObject.Find(name) != null;
}
