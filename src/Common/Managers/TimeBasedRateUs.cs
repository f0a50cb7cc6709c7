using Common.Model;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Asks for a rating once the player has played a number of seconds, never again once rated,
    /// and again that many seconds later when the player answers "later".
    /// </summary>
    public class TimeBasedRateUs : ModelModule
    {
        private const string SECONDS_PLAYED_KEY = "rate.us.seconds.played";
        private const string RATED_PREF = "rate.us.rated";
        private const string NEXT_REMINDER_PREF = "rate.us.next.reminder";

        /// <summary>
        /// The first reminder comes after 10 minutes of play.
        /// </summary>
        public override void FillModelDescription(ModelDescription descriptions)
        {
            descriptions.AddDescription(SECONDS_PLAYED_KEY, 600);
        }

        public override void OnModelDownloaded()
        {
        }

        public bool HasToShowRateReminder(int secondsSinceStartup)
        {
            if (PlayerPrefs.GetInt(RATED_PREF, 0) == 1)
            {
                return false;
            }
            return secondsSinceStartup >= PlayerPrefs.GetInt(NEXT_REMINDER_PREF, settings.GetInt(SECONDS_PLAYED_KEY));
        }

        public void RateClicked()
        {
            PlayerPrefs.SetInt(RATED_PREF, 1);
        }

        public void LaterClicked(int secondsSinceStartup)
        {
            PlayerPrefs.SetInt(NEXT_REMINDER_PREF, secondsSinceStartup + settings.GetInt(SECONDS_PLAYED_KEY));
        }
    }
}
