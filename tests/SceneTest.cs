using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds objects as a scene would hold them and runs the stand-in's frame loop at 60 frames a
/// second.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
    }

    // Inactive, so that its fields can be wired before it wakes.
    protected static GameObject Inactive(string name, Vector3 position)
    {
        GameObject o = new GameObject(name);
        o.SetActive(false);
        o.transform.position = position;
        return o;
    }

    protected static BoxCollider Box(string tag, Vector3 position, bool isTrigger)
    {
        GameObject o = new GameObject(tag);
        o.tag = tag;
        o.transform.position = position;
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(4, 2, 4);
        box.isTrigger = isTrigger;
        return box;
    }

    protected static void Run(float seconds)
    {
        for (int n = (int)Math.Round(seconds * 60); n > 0; n--)
        {
            Engine.Step(1 / 60f);
        }
    }
}
