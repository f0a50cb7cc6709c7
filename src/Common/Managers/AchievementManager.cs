/*
 * Tracks achievement progress as one running number per AchievementType and records completed
 * achievements as indexes into configs. RegisterEvent adds an amount and SetEvent overwrites the
 * value. Both then call CheckCompleted, which marks every matching config whose goal is reached,
 * saves its completed flag at once and shows it. Init loads both kinds of data from PlayerPrefs.
 * Progress is written only when the app pauses or quits, while completion flags are written the
 * moment they happen.
 */
using System;
using System.Collections.Generic;
using Gameplay.Achievements;
using States;
using TMPro;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Counts the progress of every AchievementType and completes each configured achievement
    /// once, when its goal is reached: the gameplay screen's alert icon and the achievement popup
    /// show. Progress and completions are kept in PlayerPrefs.
    /// </summary>
    public class AchievementManager : Manager
    {
        /// <summary>
        /// The placeholder takes the AchievementType for a progress key and the config index for a
        /// completion key.
        /// </summary>
        private const string PROGRESS_KEY = "achievement.progress.{0}";
        private const string COMPLETED_KEY = "achievement.completed.{0}";

        /// <summary>
        /// The array starts empty, so an unset manager has no achievements to complete.
        /// </summary>
        public AchievementsList[] configs = new AchievementsList[0];

        [Header("Popup")]
        public HideAchievementPopup achievementPopup;
        public TMP_Text achievementPopupText;

        private readonly Dictionary<AchievementType, double> _progress = new Dictionary<AchievementType, double>();
        /// <summary>
        /// Completions are stored by array index. Reordering configs therefore changes which saved
        /// flags belong to which achievement.
        /// </summary>
        private readonly HashSet<int> _completed = new HashSet<int>();

        /// <summary>
        /// Reads the stored progress and completions.
        /// </summary>
        public override void Init()
        {
            LoadPrefs();
        }

        /// <summary>
        /// Adds amount to the progress of type.
        /// </summary>
        public void RegisterEvent(AchievementType type, double amount)
        {
            // A type that has no entry counts as 0. For example, stored progress 40 plus an amount
            // of 15 gives 55.
            _progress[type] = GetProgress(type) + amount;
            CheckCompleted(type);
        }

        /// <summary>
        /// Sets the progress of type to value.
        /// </summary>
        public void SetEvent(AchievementType type, double value)
        {
            // SetEvent can lower progress, but an achievement that is already completed stays in
            // _completed.
            _progress[type] = value;
            CheckCompleted(type);
        }

        public double GetProgress(AchievementType type)
        {
            double progress;
            return _progress.TryGetValue(type, out progress) ? progress : 0d;
        }

        public bool IsCompleted(AchievementsList achievement)
        {
            // IndexOf returns -1 for an achievement that is not in configs. -1 is never added to
            // the set, so the result is false.
            return _completed.Contains(Array.IndexOf(configs, achievement));
        }

        private void CheckCompleted(AchievementType type)
        {
            // The loop checks every config, so one call can complete several achievements of the
            // same type. For example, with goals 10 and 50, progress that jumps to 60 completes
            // and shows both.
            double progress = GetProgress(type);
            for (int i = 0; i < configs.Length; i++)
            {
                if (configs[i].type != type || _completed.Contains(i) || progress < configs[i].goal)
                {
                    continue;
                }

                _completed.Add(i);
                // The flag is saved immediately, unlike progress, which waits for a pause or quit.
                PlayerPrefs.SetInt(COMPLETED_KEY.Formatted(i), 1);
                ShowCompleted(configs[i]);
            }
        }

        /// <summary>
        /// The alert icon shows once the gameplay screen exists; the popup hides itself after its
        /// timer.
        /// </summary>
        private void ShowCompleted(AchievementsList achievement)
        {
            Debug.Log("[achievements] completed: " + achievement.type + " " + achievement.goal);

            StateMachineManager stateMachineManager = Get<StateMachineManager>();
            // GameplayState is searched for including inactive children, so it is found even while
            // its object is off.
            GameplayState gameplayState = stateMachineManager != null
                ? stateMachineManager.GetComponentInChildren<GameplayState>(true)
                : null;
            // getConnector is null until the gameplay screen exists, and in that case the alert
            // icon is skipped.
            if (gameplayState != null && gameplayState.getConnector != null)
            {
                gameplayState.getConnector.ShowAchievementAlertIcon();
            }

            if (achievementPopup == null)
            {
                return;
            }

            if (achievementPopupText != null)
            {
                // The popup title comes from TranslationsManager, using the achievement's key and
                // its default text.
                achievementPopupText.text = Get<TranslationsManager>().GetText(achievement.titleKey, achievement.titleDefaultText);
            }
            // The popup object is activated before its Animator's ShowAchievements flag is set.
            achievementPopup.gameObject.SetActive(true);
            achievementPopup.GetComponent<Animator>().SetBool("ShowAchievements", true);
            achievementPopup.Disable();
        }

        private void LoadPrefs()
        {
            // Every AchievementType gets an entry here, with "0" as the fallback text for a type
            // that was never saved.
            _progress.Clear();
            foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
            {
                _progress[type] = PlayerPrefs.GetString(PROGRESS_KEY.Formatted(type), "0").ToDouble();
            }

            _completed.Clear();
            // Only indexes of the current configs are checked, so saved flags beyond the array's
            // end are ignored.
            for (int i = 0; i < configs.Length; i++)
            {
                if (PlayerPrefs.GetInt(COMPLETED_KEY.Formatted(i), 0) == 1)
                {
                    _completed.Add(i);
                }
            }
        }

        private void SavePrefs()
        {
            foreach (KeyValuePair<AchievementType, double> progress in _progress)
            {
                // Only progress is written here, because completion flags were already saved when
                // they happened.
                PlayerPrefs.SetString(PROGRESS_KEY.Formatted(progress.Key), progress.Value.ToString());
            }
        }

        private void OnApplicationPause(bool paused)
        {
            // Progress is saved only when the app goes into pause, not when it resumes.
            if (paused)
            {
                SavePrefs();
            }
        }

        private void OnApplicationQuit()
        {
            SavePrefs();
        }
    }
}
