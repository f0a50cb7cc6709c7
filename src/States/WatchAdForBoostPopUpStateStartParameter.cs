/*
 * Start parameter for the watch-ad boost popup: an immediate-ad flag, a bool success callback and
 * a return callback.
 */
using System;
using Common.Managers;
using Common.Managers.States;

namespace States {
    public class WatchAdForBoostPopUpStateStartParameter: StartParameter {
        public bool immediatelyAd;
        public Action<bool> onSuccess;
        public Action onReturn;
    }
}
