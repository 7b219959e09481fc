/*
 * Stand-in for the Unity engine, not the engine: an animator that keeps its parameters and plays
 * the states that the host gives it in place of an animator controller asset. A state is entered
 * by its trigger, or, while no trigger state plays, when its int parameter has its value; after
 * its length (none: it stays) it ends, and the parameters choose again. While it plays its objects
 * are active, its behaviours get OnStateEnter once and OnStateUpdate each frame, and its events
 * call a method by name on the animator's GameObject at their time.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimatorState
    {
        public string name, trigger, parameter;
        public int value;
        public float length;
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public readonly List<GameObject> objects = new List<GameObject>();
        public readonly List<(float time, string method)> events = new List<(float time, string method)>();
    }

    public class Animator : Behaviour
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();
        float time;

        public AnimatorState current { get; private set; }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);

        internal void Tick(float deltaTime)
        {
            if (current != null)
            {
                foreach ((float at, string method) in current.events.Where(e => e.time >= time && e.time < time + deltaTime).ToList())
                    Engine.SendMessage(gameObject, method);
                time += deltaTime;
                foreach (StateMachineBehaviour behaviour in current.behaviours)
                    behaviour.OnStateUpdate(this, new AnimatorStateInfo(), 0);
                if (current != null && current.length > 0 && time >= current.length)
                    Exit();
            }
            AnimatorState next = states.FirstOrDefault(s => s.trigger != null && triggers.Remove(s.trigger));
            if (next == null && current?.trigger == null)
                next = states.FirstOrDefault(s => s.parameter != null && parameters.TryGetValue(s.parameter, out object v) && v is int i && i == s.value);
            if (next != null && next != current)
            {
                Exit();
                current = next;
                time = 0;
                next.objects.ForEach(o => o.SetActive(true));
                foreach (StateMachineBehaviour behaviour in next.behaviours)
                    behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }

        void Exit()
        {
            current?.objects.ForEach(o => o.SetActive(false));
            current = null;
        }
    }
}
