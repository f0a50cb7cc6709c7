using System;
using System.Collections.Generic;
using Common.Managers.States;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Runs the game's states as a stack; only the state on top is updated. States are components
    /// on this object or its children, added when missing.
    /// </summary>
    public class StateMachineManager : Manager
    {
        private readonly List<State> _stack = new List<State>();

        public State currentState
        {
            get { return _stack.Count > 0 ? _stack[_stack.Count - 1] : null; }
        }

        /// <summary>
        /// Finishes every state, top first, and starts the given one alone.
        /// </summary>
        public void SetState<T>(StartParameter parameter = null) where T : State
        {
            SetState(typeof(T), parameter);
        }

        public void SetState(Type stateType, StartParameter parameter = null)
        {
            while (_stack.Count > 0)
            {
                State top = _stack[_stack.Count - 1];
                _stack.RemoveAt(_stack.Count - 1);
                top.FinishState();
            }

            State state = GetState(stateType);
            _stack.Add(state);
            state.StartState(parameter);
        }

        /// <summary>
        /// Freezes the current state and starts the given one on top. A state already in the
        /// stack is not started twice.
        /// </summary>
        public void PushState<T>(StartParameter parameter = null) where T : State
        {
            State state = GetState(typeof(T));
            if (_stack.Contains(state))
            {
                Debug.LogWarning("State already running: " + typeof(T).Name);
                return;
            }

            if (currentState != null)
            {
                currentState.FreezeState();
            }
            _stack.Add(state);
            state.StartState(parameter);
        }

        /// <summary>
        /// Finishes the state on top and unfreezes the one below.
        /// </summary>
        public void PopState()
        {
            if (_stack.Count == 0)
            {
                return;
            }

            State top = _stack[_stack.Count - 1];
            _stack.RemoveAt(_stack.Count - 1);
            top.FinishState();

            if (currentState != null)
            {
                currentState.UnfreezeState();
            }
        }

        public bool IsCurrentStateA<T>() where T : State
        {
            return currentState is T;
        }

        private void Update()
        {
            if (currentState != null)
            {
                currentState.UpdateState();
            }
        }

        private State GetState(Type stateType)
        {
            foreach (State state in GetComponentsInChildren<State>(true))
            {
                if (state.GetType() == stateType)
                {
                    return state;
                }
            }
            return (State)gameObject.AddComponent(stateType);
        }
    }
}
