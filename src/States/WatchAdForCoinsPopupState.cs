/*
 * Runs the coins-for-ad popup: StartState takes the offer from its start parameter, shows the
 * reward and hooks the connector's buttons to OnWatch and OnClose.
 */
using Common.Managers;
using Common.Managers.States;

namespace States
{
    /// <summary>
    /// Shows an ad offer's reward. A fully watched rewarded video pays it and closes the popup;
    /// otherwise it stays open. Close pays nothing.
    /// </summary>
    public class WatchAdForCoinsPopupState : ClickerUIState<WatchAdForCoinsPopupStateConnector>
    {
        private WatchAdForCoins _offer;

        protected override bool hasBackground => false;
        protected override bool hasBackgroundOverlay => false;
        protected override bool canShowBanner => false;
        protected override bool autoShowAds => false;

        public override void StartState(StartParameter parameter)
        {
            base.StartState(parameter);

            // An explicit cast, so a start parameter of another type throws here.
            _offer = ((WatchAdForCoinsPopupStateStartParameter)parameter).currentOffer;

            connector.rewardText.text = _offer.GetReward().ToFormattedString("0");
            connector.onWatchButtonClicked = OnWatch;
            connector.onCloseButtonClicked = OnClose;
        }

        private void OnWatch()
        {
            // The result arrives through the callback, and only a fully watched video (ok true)
            // pays out.
            AdsHandler.TryToShowRewardedVideo(ok =>
            {
                // Recorded either way, so a failed video sets shownRewarded back to false.
                AdsHandler.shownRewarded = ok;
                if (ok)
                {
                    // The reward is paid before the pop; when ok is false nothing is paid and the
                    // popup stays open for another try.
                    _offer.RewardTaken();
                    Manager.Get<StateMachineManager>().PopState();
                }
            });
        }

        private void OnClose()
        {
            Manager.Get<StateMachineManager>().PopState();
        }
    }
}
