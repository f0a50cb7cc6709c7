/*
 * Runs the pause menu. StartState wires the connector's return, more games, sound and restore
 * callbacks, then either pushes RateUsState or tries an ad, and shows the current sound setting.
 * Restore does nothing without a registered IAPStoreManager, and sound toggling does nothing
 * without a SoundsManager.
 */
using Common.Managers;
using Common.Managers.States;
using Gameplay;
using UnityEngine;

namespace States
{
    public class PauseState : ClickerUIState<PauseStateConnector>
    {

	    protected override bool hasBackground
	    {
		    get { return false; }
	    }
	    protected override bool hasBackgroundOverlay
	    {
		    get { return false; }
	    }
		protected override bool autoShowAds
		{
			get { return true; }
		}
		
		protected override string contextName { get { return "pause_started"; }}

		public override void StartState(StartParameter parameter)
	    {
		    base.StartState(parameter);
		    
		    connector.onReturnButtonClicked = OnReturn;
		    connector.onMoreGamesButtonClicked = ShowMoreGames;
		    connector.onSoundButtonClicked = OnSoundClicked;
		    connector.onRestorePurchases = OnRestorePurchasesClicked;
		    
		    ShowRateUsIfNeeded();
		    UpdateSoundText();
	    }

	    private void ShowRateUsIfNeeded()
	    {
		    var timeSinceStartup = PlayerPrefs.GetInt("timeSinceStartup", 0);
		    var hasToShowRateReminder = Manager.Get<ModelManager>().timeBasedRateUs.HasToShowRateReminder(timeSinceStartup);
		    if (hasToShowRateReminder)
		    {
			    Manager.Get<StateMachineManager>().PushState<RateUsState>();
		    }
		    else
		    {
			    // An ad is tried only when the rate-us prompt is not pushed, so this call never
			    // opens both.
			    TryToShowAd();
		    }
	    }

	    private void OnReturn()
	    {
		    Manager.Get<StateMachineManager>().PopState();
	    }

	    private void ShowMoreGames()
	    {
		    // Opens the URL supplied by the model's sog entry, then records the click in
		    // StatsManager.
		    Application.OpenURL(Manager.Get<ModelManager>().sog.GetSOGURL());
		    Manager.Get<StatsManager>().SeeOtherGamesClicked();
	    }

	    private void OnSoundClicked()
	    {
		    if (!Manager.Contains<SoundsManager>())
		    {
			    return;
		    }

		    Manager.Get<SoundsManager>().soundEnabled = !Manager.Get<SoundsManager>().soundEnabled;
		    UpdateSoundText();
	    }

	    private void OnRestorePurchasesClicked()
	    {
		    if (!Manager.Contains<IAPStoreManager>())
		    {
			    return;
		    }

		    Manager.Get<IAPStoreManager>().RestorePurchases();
	    }

	    private void UpdateSoundText()
	    {
		    if (!Manager.Contains<SoundsManager>() || connector.soundButtonText == null)
		    {
			    return;
		    }
		    
		    // The translated template falls back to Sound {0}; with sound enabled it reads Sound
		    // ON. A missing manager or label skips the update.
		    var text = string.Format(Manager.Get<TranslationsManager>().GetText("settings.window.sound", "Sound {0}"), Manager.Get<SoundsManager>().soundEnabled ? "ON": "OFF");
		    connector.soundButtonText.text = text;
	    }
    }
}
