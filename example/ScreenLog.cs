using System;
using Common.Managers;
using Common.Managers.States;
using Example.Scenes;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Part of the display, put on every screen (connector prefab): once a screen has been shown
    /// for a frame, or when it goes away before that, its texts (when it has some) are printed on
    /// one line, so a screen that lasts a single frame (the loading screen) is seen too.
    /// </summary>
    public class ScreenLog : MonoBehaviour
    {
        private bool _printed;
        private int _shown;

        private void OnEnable()
        {
            _printed = false;
            _shown++;
        }

        private void LateUpdate()
        {
            Print();
        }

        /// <summary>
        /// The first hide is the state resetting its fresh screen (off and on again) and is not
        /// printed.
        /// </summary>
        private void OnDisable()
        {
            if (_shown > 1)
            {
                Print();
            }
        }

        private void Print()
        {
            string texts = Player.TextsOf(gameObject);
            if (_printed || texts.Length == 0)
            {
                return;
            }

            _printed = true;
            Console.WriteLine("[screen] " + StateName() + " " + name.Replace("(Clone)", string.Empty) + ": " + texts);
        }

        /// <summary>
        /// The state this screen belongs to.
        /// </summary>
        private string StateName()
        {
            StateMachineManager machine = Manager.Get<StateMachineManager>();
            foreach (State state in machine != null ? machine.GetComponentsInChildren<State>(true) : new State[0])
            {
                if (Build.Get(state, "connector") is Component connector && connector != null && connector.gameObject == gameObject)
                {
                    return state.GetType().Name;
                }
            }

            return "-";
        }
    }
}
