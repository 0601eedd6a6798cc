using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh on the first level, as the start does, and plays commands.</summary>
public abstract class Level
{
    protected Level() => Host.Start();

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Null(Host.Run(command));
    }

    protected static void Put(float x, float y) => Play(FormattableString.Invariant($"put {x} {y}"));

    /// <summary>Brings the cat to the question, steps through its lines and picks a choice.</summary>
    protected static void Answer(string choice) =>
        Play("put 228 0.5", "wait 2", "click QuestionContinue", "click QuestionContinue", "click " + choice);

    protected static CatController Cat => Object.FindObjectOfType<CatController>();

    protected static GameObject Find(string name) => Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == name).gameObject;
}
