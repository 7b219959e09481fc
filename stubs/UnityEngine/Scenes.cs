/*
 * Stand-in for the Unity engine, not the engine: scenes, events, and the UI parts that the game's
 * scripts call. The host adds each scene's builder in build order; a load clears the scene's
 * objects at the end of the frame, builds the new one with every field set, then runs Awake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        static int active = -1, pending = -1;

        public static int sceneCountInBuildSettings => scenes.Count;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static void LoadScene(string sceneName) => pending = scenes.FindIndex(scene => scene.name == sceneName);
        public static Scene GetActiveScene() => new Scene { buildIndex = active, name = active < 0 ? "" : scenes[active].name };

        internal static void LoadPending()
        {
            if (pending < 0)
                return;
            if (pending >= scenes.Count)
            {
                Debug.LogError("no scene " + pending + " in the build");
                pending = -1;
                return;
            }
            active = pending;
            pending = -1;
            Engine.Clear();
            scenes[active].build();
            Engine.Active().Where(g => g.transform.parent == null).ToList().ForEach(Engine.Wake);
            Debug.Log("scene: " + scenes[active].name);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;

        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0, T1>
    {
        Action<T0, T1> listeners;

        public void AddListener(Action<T0, T1> call) => listeners += call;
        public void Invoke(T0 arg0, T1 arg1) => listeners?.Invoke(arg0, arg1);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float maxValue = 1, value;
    }

    public class Button : Behaviour
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }
}
