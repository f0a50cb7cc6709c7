/*
 * Fills one achievements row from an achievement entry and redraws its progress. Init caches the
 * entry and the AchievementManager, writes the title and description once, and draws the progress;
 * Refresh does nothing before Init has run. UpdateElement and, while enabled, Update redraw the
 * row through Refresh.
 */
using Common.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.Achievements
{
    /// <summary>
    /// One row of the achievements list: title, description and progress towards the goal.
    /// </summary>
    public class AchievementElement : MonoBehaviour
    {
        public TMP_Text titleText;
        public TMP_Text descriptionText;
        public TMP_Text progressText;
        public Image progressBar;
        public GameObject completedMark;

        public string doneTextKey = "achievement.done";
        public string doneDefaultText = "Done";

        private AchievementsList _achievement;
        private AchievementManager _achievementManager;
        private bool _keepUpdating;

        public void Init(AchievementsList achievement)
        {
            _achievement = achievement;
            _achievementManager = Manager.Get<AchievementManager>();

            TranslationsManager translations = Manager.Get<TranslationsManager>();
            titleText.text = translations.GetText(achievement.titleKey, achievement.titleDefaultText);
            // The description text's {0} receives the goal, shortened with a suffix such as K or
            // M.
            descriptionText.text = string.Format(
                translations.GetText(achievement.descriptionKey, achievement.descriptionDefaultText),
                achievement.goal.ToFormattedString());

            Refresh();
        }

        /// <summary>
        /// Shows the progress now; with keepUpdating the row follows it every frame until called
        /// again with false.
        /// </summary>
        public void UpdateElement(bool keepUpdating)
        {
            _keepUpdating = keepUpdating;
            Refresh();
        }

        private void Update()
        {
            // Only rows set to keep updating by UpdateElement(true) redraw every frame.
            if (_keepUpdating)
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            if (_achievement == null)
            {
                return;
            }

            // A completed achievement shows its full goal, and progress past the goal is capped,
            // e.g. goal 100 with progress 140 reads as 100.
            bool completed = _achievementManager.IsCompleted(_achievement);
            double progress = _achievementManager.GetProgress(_achievement.type);
            if (completed || progress > _achievement.goal)
            {
                progress = _achievement.goal;
            }

            if (completed)
            {
                progressText.text = Manager.Get<TranslationsManager>().GetText(doneTextKey, doneDefaultText);
            }
            else
            {
                // Both sides are rounded to whole numbers after shortening: progress 1234 of goal
                // 10000 shows "1K/10K".
                progressText.text = "{0}/{1}".Formatted(progress.ToFormattedString("0"), _achievement.goal.ToFormattedString("0"));
            }

            if (progressBar != null)
            {
                // Progress 40 of goal 100 fills 0.4; a goal of 0 or less shows a full bar rather
                // than dividing by it.
                progressBar.fillAmount = _achievement.goal > 0 ? (float)(progress / _achievement.goal) : 1f;
            }

            if (completedMark != null)
            {
                completedMark.SetActive(completed);
            }
        }
    }
}
