// Stand-in for UnityEngine.Animator (Unity engine, not available here): animation parameters,
// and the states that play when enabled or triggered; animations take no time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds bool and trigger parameters. The states the scene's animator controller would hold
    /// are registered by trigger (AddBehaviour, AddEvent; a null trigger is the entry state).
    /// In the animator update of a frame, an enabled animator on an active object plays its
    /// entry state if it was (re)enabled since the last update, then consumes every set trigger
    /// that has a state and plays that state. Animations take no time: a played state's
    /// behaviours get OnStateEnter then OnStateExit, and its animation events call their methods
    /// on the animator's GameObject. A trigger without a state stays set.
    /// </summary>
    public class Animator : Behaviour
    {
        private const int EntryState = 0;

        private static readonly List<Animator> _animators = new List<Animator>();

        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly List<int> _triggers = new List<int>();
        private readonly Dictionary<int, List<StateMachineBehaviour>> _behaviours = new Dictionary<int, List<StateMachineBehaviour>>();
        private readonly Dictionary<int, List<string>> _events = new Dictionary<int, List<string>>();
        private bool _entryPending;

        /// <summary>
        /// A new animator, updated by the player loop.
        /// </summary>
        public Animator()
        {
            _animators.Add(this);
        }

        /// <summary>
        /// The id of a parameter or state name.
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }

                return hash == EntryState ? 1 : hash;
            }
        }

        /// <summary>Sets a bool parameter.</summary>
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }

        /// <summary>Sets a bool parameter by id.</summary>
        public void SetBool(int id, bool value) { _bools[id] = value; }

        /// <summary>A bool parameter (or whether a trigger is set); false if never set.</summary>
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }

        /// <summary>A bool parameter by id (or whether a trigger is set).</summary>
        public bool GetBool(int id)
        {
            return _triggers.Contains(id) || (_bools.TryGetValue(id, out bool value) && value);
        }

        /// <summary>Sets a trigger; it stays set until a state consumes it.</summary>
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

        /// <summary>Sets a trigger by id.</summary>
        public void SetTrigger(int id)
        {
            if (!_triggers.Contains(id))
            {
                _triggers.Add(id);
            }
        }

        /// <summary>Clears a trigger.</summary>
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }

        /// <summary>Clears a trigger by id.</summary>
        public void ResetTrigger(int id) { _triggers.Remove(id); }

        /// <summary>
        /// Attaches a behaviour to the state a trigger plays (null: the entry state), as the
        /// scene's animator controller would (used by the scene builders).
        /// </summary>
        public void AddBehaviour(string trigger, StateMachineBehaviour behaviour)
        {
            Add(_behaviours, trigger, behaviour);
        }

        /// <summary>
        /// Adds an animation event to the state a trigger plays (null: the entry state): the
        /// named method of the scripts on this GameObject runs when the state plays (used by the
        /// scene builders).
        /// </summary>
        public void AddEvent(string trigger, string methodName)
        {
            Add(_events, trigger, methodName);
        }

        internal override void OnEngineEnable()
        {
            _entryPending = true;
        }

        /// <summary>
        /// The animator update of a frame.
        /// </summary>
        internal static void StepAll()
        {
            _animators.RemoveAll(a => a.destroyed);
            foreach (Animator animator in _animators.ToArray())
            {
                if (!animator.destroyed && animator.owner != null && animator.isActiveAndEnabled)
                {
                    animator.Step();
                }
            }
        }

        internal static void ResetAll()
        {
            _animators.Clear();
        }

        private void Step()
        {
            if (_entryPending)
            {
                _entryPending = false;
                Play(EntryState);
            }

            foreach (int trigger in _triggers.ToArray())
            {
                if (_behaviours.ContainsKey(trigger) || _events.ContainsKey(trigger))
                {
                    _triggers.Remove(trigger);
                    Play(trigger);
                }
            }
        }

        private void Play(int state)
        {
            AnimatorStateInfo info = new AnimatorStateInfo(state);
            _behaviours.TryGetValue(state, out List<StateMachineBehaviour> behaviours);
            StateMachineBehaviour[] attached = behaviours == null ? new StateMachineBehaviour[0] : behaviours.ToArray();
            foreach (StateMachineBehaviour behaviour in attached)
            {
                Call(() => behaviour.OnStateEnter(this, info, 0));
            }

            if (_events.TryGetValue(state, out List<string> events))
            {
                foreach (string methodName in events.ToArray())
                {
                    SendEvent(methodName);
                }
            }

            foreach (StateMachineBehaviour behaviour in attached)
            {
                Call(() => behaviour.OnStateExit(this, info, 0));
            }
        }

        private void SendEvent(string methodName)
        {
            bool received = false;
            foreach (Component c in owner.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && Messages.Find(mb.GetType(), methodName, 0) != null)
                {
                    received = true;
                    Messages.Send(mb, methodName);
                }
            }

            if (!received)
            {
                Debug.LogError("AnimationEvent '" + methodName + "' on animator " + name + " has no receiver!");
            }
        }

        private static void Add<T>(Dictionary<int, List<T>> table, string trigger, T item)
        {
            int id = trigger == null ? EntryState : StringToHash(trigger);
            if (!table.TryGetValue(id, out List<T> list))
            {
                list = new List<T>();
                table[id] = list;
            }

            list.Add(item);
        }

        private static void Call(Action callback)
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
