/*
 * Start parameter for a support state, carrying a return callback and a flag for no-email mode.
 */
using Common.Managers;
using Common.Managers.States;
using Common.Utils;
using UnityEngine;

namespace States {
    public class SupportStateStartParameter : StartParameter {
        public delegate void OnReturn();

        public OnReturn onReturn;

        public bool noEmailMode;
    }
}
