using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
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

    protected static PlayerController Player => Find<PlayerController>();

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static void Run(string line) => GameHost.Run(line);

    protected int Logged(string line) => console.ToString().Split(line).Length - 1;

    protected static int Health(Component component) => component.GetComponent<Damageable>().Health;

    protected static void Place(Component component, float x, float y) => component.transform.position = new Vector3(x, y, 0);
}
