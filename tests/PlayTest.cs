using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a scene of the example and plays it through typed input lines, as the example does.
public abstract class PlayTest
{
    protected readonly StringWriter console = new StringWriter();

    protected PlayTest(int scene = 1)
    {
        Console.SetOut(console);
        GameHost.Load(scene);
    }

    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static void Run(string line) => GameHost.Run(line);

    protected static void Place(GameObject gameObject, float x, float y) => gameObject.transform.position = new Vector3(x, y, 0);
}
