/*
 * Stand-in for the Unity engine, not the engine: the frame loop that Unity runs, and the input,
 * time, log, sound and rendering members that the game's scripts call. The host sets the keys held
 * for a frame and calls Engine.Frame; sounds and log lines are written to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here lasts 0.02 s and runs exactly one FixedUpdate, unlike Unity, whose
        /// frame time varies and may run no FixedUpdate or several.
        /// </summary>
        const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float time;

        public static IEnumerable<GameObject> Active() => objects.Where(gameObject => gameObject.activeInHierarchy).ToList();

        // Loads a scene at once, as the host does at the start.
        public static void Load(int buildIndex)
        {
            SceneManager.LoadScene(buildIndex);
            SceneManager.LoadPending();
        }

        // One frame: Start where due, FixedUpdate and a physics step while time runs, Update,
        // Invoke timers, animators, then Destroy and a scene load asked for during the frame.
        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                Behaviours().ForEach(b => Call(b, "FixedUpdate"));
                Physics2D.Step(Time.deltaTime);
            }
            Behaviours().ForEach(b => Call(b, "Update"));
            time += Time.deltaTime;
            foreach (var due in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(due);
                Call(due.behaviour, due.method);
            }
            foreach (Animator animator in Active().SelectMany(g => g.components.OfType<Animator>()).Where(a => a.enabled))
                animator.Tick(Time.deltaTime);
            Input.EndFrame();
            destroyed.ForEach(Remove);
            destroyed.Clear();
            SceneManager.LoadPending();
        }

        public static void SendMessage(GameObject gameObject, string method, object argument = null)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, method, argument);
        }

        internal static void Clear()
        {
            objects.ForEach(gameObject => gameObject.inScene = false);
            objects.Clear();
            destroyed.Clear();
            invokes.Clear();
            Physics2D.Clear();
        }

        // Awake, once, for each script of an object that is active in the scene, and its children.
        internal static void Wake(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Invoke(behaviour, "Awake", null);
            }
            gameObject.transform.children.ToList().ForEach(child => Wake(child.gameObject));
        }

        // A copy in the scene, its references to its own parts pointing at the copies.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, copies);
            clone.name = original.name + "(Clone)";
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object copy))
                            field.SetValue(component, copy);
                    }
                }
            }
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component part = (Component)component.ShallowCopy();
                part.gameObject = copy;
                if (part is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(part);
                copies[component] = part;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            return copy;
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.transform.children.ToList().ForEach(child => Remove(child.gameObject));
            gameObject.inScene = false;
            objects.Remove(gameObject);
        }

        static List<MonoBehaviour> Behaviours() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // Unity's messages: a method of that name, private or public, on an enabled script of an active object.
        static void Call(MonoBehaviour behaviour, string method, object argument = null)
        {
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                Invoke(behaviour, method, argument);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static void Invoke(MonoBehaviour behaviour, string method, object argument)
        {
            (Type, string) key = (behaviour.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
                methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
                return;
            try
            {
                info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
        }
    }

    public enum KeyCode { Space, LeftArrow, RightArrow, DownArrow, Escape, Mouse0, Mouse1 }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> previous = new HashSet<KeyCode>();

        // The mouse as the host places it: measured from the camera's centre, in world units.
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
        /// <summary>
        /// Only "Jump" is known here, and it reads Space alone; any other name gives false, where
        /// Unity follows its input manager's settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);
        /// <summary>
        /// Only "Horizontal", and only from the arrow keys; other axes give 0. Unity's default
        /// Horizontal axis also reads A, D and gamepads.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName != "Horizontal" ? 0 : (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);

        internal static void EndFrame() => previous = new HashSet<KeyCode>(held);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Prints "quit" and the program goes on, whereas a Unity build closes.
        /// </summary>
        public static void Quit() => Console.WriteLine("quit");
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("sound: " + name);
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class LineRenderer : Behaviour
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// Adds the camera's position to the given point, with no pixels or projection, unlike
        /// Unity, which maps screen pixels through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(transform.position.x + position.x, transform.position.y + position.y, 0);
    }
}
