using Common.Managers;
using Common.Managers.States;

namespace States
{
    /// <summary>
    /// Offers the production boost for a rewarded video. A watched or broken-off video closes the
    /// popup and reports onSuccess; one that could not be shown leaves it open. Return closes it
    /// and reports onReturn.
    /// </summary>
    public class WatchAdForBoostPopUpState : ClickerUIState<WatchAdForBoostPopUpStateConnector>
    {
        private WatchAdForBoostPopUpStateStartParameter _startParameter;

        protected override bool hasBackground => false;
        protected override bool hasBackgroundOverlay => false;
        protected override bool canShowBanner => false;
        protected override bool autoShowAds => false;

        public override void StartState(StartParameter parameter)
        {
            base.StartState(parameter);

            _startParameter = parameter as WatchAdForBoostPopUpStateStartParameter ?? new WatchAdForBoostPopUpStateStartParameter();

            // Example: a base of 2 for 1800 s shows "x2" and "30 m".
            CurrencyModule currencyModule = Manager.Get<ModelManager>().currencyModule;
            connector.boostText.text = "x{0}".Formatted(currencyModule.GetProductionBoostForAdBase());
            connector.durationText.text = "{0} m".Formatted((int)(currencyModule.GetDoubleProductionSeconds() / 60));

            connector.onWatchButtonClicked = OnWatch;
            connector.onReturnButtonClicked = OnReturn;

            if (_startParameter.immediatelyAd)
            {
                OnWatch();
            }
        }

        private void OnWatch()
        {
            AdsHandler.TryToShowRewardedVideo(ok =>
            {
                AdsHandler.shownRewarded = ok;
                Manager.Get<StateMachineManager>().PopState();
                if (_startParameter.onSuccess != null)
                {
                    _startParameter.onSuccess(ok);
                }
            });
        }

        private void OnReturn()
        {
            Manager.Get<StateMachineManager>().PopState();
            if (_startParameter.onReturn != null)
            {
                _startParameter.onReturn();
            }
        }
    }
}
