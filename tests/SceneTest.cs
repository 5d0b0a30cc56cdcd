using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty scene; objects are built as the example builds a scene, and the
/// stand-in's frame loop runs at 60 frames a second.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
    }

    protected static void Run(float seconds)
    {
        for (int n = (int)Math.Round(seconds * 60); n > 0; n--)
        {
            Engine.Step(1 / 60f);
        }
    }
}
