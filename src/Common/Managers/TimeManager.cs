/*
 * Tracks play time and wall-clock countdown timers, keeping both in PlayerPrefs so they survive
 * pauses and restarts. Init restores the stored real and scaled play totals, then Load rebuilds
 * one Timer per TimerType from its stored end time and takes the gap between the quit stamp and
 * the current stamp as elapsedSeconds. Update adds scaled frame time every frame and, every five
 * real seconds, saves both totals and reports gameplay minutes to the AchievementManager. Pausing
 * or quitting stores the quit stamp; resuming reloads and passes the away time to
 * onReturnedFromPause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common.Extensions;
using Common.Utils;

namespace Common.Managers
{
    /***********************************************************************************/
    /**
     * \class TimeManager
     * \brief Handles all time measuring in the game. Time spent in gameplay + time
     * between game sessions.
     */
    public class TimeManager : Manager
    {
        public enum TimerType
        {
            PRODUCTION_BOOST,
            OFFLINE_DOUBLE_COINS,
            QUIT_TIME,
            IAP_PROMO,
            GET_SOFT_FOR_WATCHING_AD,
            GET_HARD_FOR_WATCHING_AD,
        }

        /// <summary>
        /// Real-time interval between the periodic saves in Update, so the totals are written at
        /// most this often.
        /// </summary>
        private const float CheckingFrequencyInSecs = 5f;
        private const string PREF_KEY = "time.controller.";

        private float _gameplayTime                     = 0;
        private float _timeSinceFirstStartup            = 0;
        private float _lastCheckTime                    = 0;

        private class Timer
        {
            private readonly string     _prefKey;
            private DateTime            _endTime;

            public Timer(string timerKey)
            {
                // The key is built from the TimerType name that Load passes in, so each timer has
                // its own stored end time.
                _prefKey = "{0}.end.time".Formatted(timerKey);
                // With no stored end time the default is now, so a timer that was never set reads
                // as not running.
                _endTime = PlayerPrefs.GetString(_prefKey, DateTime.Now.ToString()).ToDateTime(DateTime.Now);
            }

            public bool running
            {
                get
                {
                    // A timer counts as running only while its end time is still in the future.
                    return GetTimeLeft().TotalSeconds > 0;
                }
            }

            public TimeSpan GetTimeLeft()
            {
                return (_endTime - DateTime.Now);
            }

            public void SetEndTime(float hours = 2)
            {
                PlayerPrefs.SetString(_prefKey, DateTime.Now.AddHours(hours).ToString());
                // The in-memory end time is parsed back from the stored string, so it matches what
                // a later Load would read.
                _endTime = PlayerPrefs.GetString(_prefKey, DateTime.Now.ToString()).ToDateTime(DateTime.Now);
            }

            public void SetEndTime(DateTime customTime)
            {
                PlayerPrefs.SetString(_prefKey, customTime.ToString());
                _endTime = customTime;
            }
        }
        /// <summary>
        /// Load fills this with one Timer per TimerType; the lookups below throw if Init has not
        /// run yet.
        /// </summary>
        private readonly Dictionary<TimerType, Timer> _timers = new Dictionary<TimerType, Timer>();

        public int  elapsedSeconds;

        private int _lastTimeStamp                      = 0;
        private int _currentTimeStamp                   = 0;

        public Action<int> onReturnedFromPause;

        /// <summary>
        /// Restores the stored play times and timers and calculates the time spent away from the game.
        /// </summary>
        ///
        public override void Init()
        {
            // The stored totals are whole seconds, because Update writes them through int casts.
            _timeSinceFirstStartup= PlayerPrefs.GetInt("timeSinceStartup", 0);
            _gameplayTime         = PlayerPrefs.GetInt("scaledTimeStartup", 0);
            _lastCheckTime        = 0;


            Load();

            // With no stored quit stamp, both stamps are the current one, so a first launch gives
            // about zero.
            elapsedSeconds = Mathf.FloorToInt(_currentTimeStamp - _lastTimeStamp);
        }

        /// <summary>
        /// Monobehaviour function called on every frame.
        /// </summary>
        ///
        private void Update()
        {
            // _lastCheckTime starts at 0, so the first check adds all real time since startup to
            // the total.
            if (Time.realtimeSinceStartup > _lastCheckTime + CheckingFrequencyInSecs)
            {
                float delta         = Time.realtimeSinceStartup - _lastCheckTime;
                _lastCheckTime      = Time.realtimeSinceStartup;
                _timeSinceFirstStartup += delta;

                PlayerPrefs.SetInt("timeSinceStartup", (int)_timeSinceFirstStartup);
                PlayerPrefs.SetInt("scaledTimeStartup", (int)_gameplayTime);

                // Scaled gameplay time is reported in minutes, e.g. 300 seconds gives 5.
                Manager.Get<AchievementManager>().SetEvent(AchievementType.TimeInGame, _gameplayTime / 60);
            }

            // Time.deltaTime follows Time.timeScale, so this total stops while the game is scaled
            // to zero, unlike the real-time total above.
            _gameplayTime += Time.deltaTime;

        }

        public bool IsTimerRunning(TimerType type)
        {
            return _timers[type].running;
        }

        public TimeSpan GetTimeLeftFor(TimerType type)
        {
            return _timers[type].GetTimeLeft();
        }

        public void SetEndTime(TimerType type, float hours = 2)
        {
            _timers[type].SetEndTime(hours);
        }

        /// <summary>
        /// Stores the time when we put the game into background or closed it.
        /// </summary>
        private void Save()
        {
            PlayerPrefs.SetInt(PREF_KEY + "quittimestamp", Misc.GetTimeStamp());

            if (_timers.ContainsKey(TimerType.QUIT_TIME))
            {
                // Setting QUIT_TIME's end to now records the moment of leaving and leaves that
                // timer not running.
                _timers[TimerType.QUIT_TIME].SetEndTime(DateTime.Now);
            }
        }

        /// <summary>
        /// Reads the quit time stamp and the current one and restores the timers.
        /// </summary>
        private void Load()
        {
            _lastTimeStamp = PlayerPrefs.GetInt(PREF_KEY + "quittimestamp", Misc.GetTimeStamp());
            _currentTimeStamp = Misc.GetTimeStamp();

            // Clearing first lets Load run again on resume without Add throwing on duplicate keys.
            _timers.Clear();
            foreach (var value in Enum.GetValues(typeof(TimerType)))
            {
                _timers.Add((TimerType)value, new Timer(value.ToString()));
            }
        }

        /// <summary>
        /// OnApplicationPause event
        /// </summary>
        /// <param name="paused"></param>
        private void OnApplicationPause(bool paused)
        {
            // Pause events in the first 30 real seconds are ignored, so neither Save nor Load runs
            // and elapsedSeconds keeps its Init value.
            if (Time.realtimeSinceStartup < 30)
                return;

            if (paused)
            {
                Save();
            }
            else
            {
                Load();

                elapsedSeconds = Mathf.FloorToInt(_currentTimeStamp - _lastTimeStamp);
                // E.g. a quit stamp of 1000 and a current stamp of 1600 pass 600 to listeners.
                onReturnedFromPause?.Invoke(elapsedSeconds);
            }
        }

        private void OnApplicationQuit()
        {
            Save();
        }
    }
}
