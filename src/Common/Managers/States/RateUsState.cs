using UnityEngine;

namespace Common.Managers.States
{
    /// <summary>
    /// Asks the player to rate the game. Rating opens the store page and is never asked again;
    /// "later" asks again after the model's number of seconds played.
    /// </summary>
    public class RateUsState : UIConnectedState<RateUsStateConnector>
    {
        /// <summary>
        /// The game's store page; nothing is opened when empty.
        /// </summary>
        public string storeURL;

        public override void StartState(StartParameter parameter)
        {
            base.StartState(parameter);

            connector.onRateButtonClicked = OnRate;
            connector.onLaterButtonClicked = OnLater;
        }

        private void OnRate()
        {
            Manager.Get<ModelManager>().timeBasedRateUs.RateClicked();
            if (!string.IsNullOrEmpty(storeURL))
            {
                Application.OpenURL(storeURL);
            }
            Manager.Get<StateMachineManager>().PopState();
        }

        private void OnLater()
        {
            Manager.Get<ModelManager>().timeBasedRateUs.LaterClicked(PlayerPrefs.GetInt("timeSinceStartup", 0));
            Manager.Get<StateMachineManager>().PopState();
        }
    }
}
