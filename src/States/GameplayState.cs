/*
 * Runs the main gameplay screen as a state, on top of a generic base that sets the background, can
 * play a start sound, and times banner and video ads. Each override calls the base first.
 * GameplayState then wires its connector's buttons to push other states and starts generators,
 * intruders, the tutorial and the tabs. Each frame it refreshes the currency texts. Offline
 * earnings arrive by two routes: a delayed check after start, and the time manager's
 * return-from-pause event.
 */
using System.Collections;
using System.Collections.Generic;
using States;
using Common.Managers.States;
using Common.Managers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Managers;
using Common.Utils;
using Common.Audio;
using Gameplay.Audio;
using Common.Managers.Audio;
using Gameplay.Upgrades;
using Common;
using GameUI;
using Common.Crosspromo;
using Gameplay.Achievements;
using Misc;
using UnityToolbag;

namespace States
{
	public abstract class ClickerUIState<T> : UIConnectedState<T> where T : UIConnector
	{
		public bool playSoundOnStart = false;
		public GameSound playSoundOnStartSound;

		/// <summary>
		/// Both timers are in seconds and are compared against float counters that UpdateState
		/// grows by Time.deltaTime.
		/// </summary>
		readonly int BANNER_TIMER = 30;
		readonly int REWARDED_TIMER = 60;

		protected bool shownInterstitial = false;

		private float _passedSeconds = 0.0f;
		private float _passedRewardedSeconds = 0.0f;

		protected virtual bool hasBackground { get { return true; } }
		protected virtual bool hasBackgroundOverlay { get { return true; } }
		protected virtual bool canShowBanner { get { return true; } }
		protected virtual bool autoShowAds { get { return true; } }
		protected virtual string contextName { get { return string.Empty; } }

		public override void StartState(StartParameter startParameter)
		{
			base.StartState(startParameter);

			// Cleared on every start, so an interstitial shown on an earlier visit no longer keeps
			// the banner hidden.
			shownInterstitial = false;
			ResetCommonUi();

			// Turning the connector off and on again makes its components receive Unity's disable
			// and enable callbacks on every start, not only the first.
			connector.gameObject.SetActive(false);
			connector.gameObject.SetActive(true);

			if (playSoundOnStart)
			{
				PlayGUISound(playSoundOnStartSound);
			}

			if (canShowBanner)
			{
				AdsHandler.TryToShowBanner(canShowLog: false);
			}

			if (autoShowAds)
			{
				TryToShowAd();
			}
		}


		/// <summary>
		/// Stores whether the video was actually shown; while this is true, UpdateState hides the
		/// banner every frame until the next StartState.
		/// </summary>
		protected void TryToShowAd()
		{
			AdsHandler.ShowAdResult result = AdsHandler.TryToShowVideo(contextName, canShowLog: false);

			shownInterstitial = result.adWasShown;
		}

		public override void UnfreezeState()
		{
			base.UnfreezeState();

			ResetCommonUi();
		}

		public override void UpdateState()
		{
			base.UpdateState();

			// For 60 seconds after a rewarded ad, the banner logic is skipped. The early return
			// ends only this base method, so subclass code after base.UpdateState still runs. When
			// the time is reached, the flag and the counter are cleared and banner handling
			// resumes in the same frame.
			if (AdsHandler.shownRewarded)
			{
				_passedRewardedSeconds += Time.deltaTime;

				if (_passedRewardedSeconds < REWARDED_TIMER)
				{
					return;
				}

				AdsHandler.shownRewarded = false;
				_passedRewardedSeconds = 0.0f;
			}

			if (!canShowBanner || shownInterstitial) {
				AdsHandler.HideBanner();
			}
			else {
				_passedSeconds += Time.deltaTime;

				// At 60 frames per second, the counter passes 30 after about 1800 frames, tries a
				// banner and restarts from zero. It is not reset while the banner is hidden.
				if (_passedSeconds >= BANNER_TIMER)
				{
					AdsHandler.TryToShowBanner(canShowLog: false);
					_passedSeconds = 0.0f;
				}
			}
		}
		private void ResetCommonUi()
		{
			CommonUIManager commonUI = Manager.Get<CommonUIManager>();

			commonUI.SetBackground(hasBackground, hasBackgroundOverlay);
		}

		private void PlayGUISound(GameSound gameSound)
		{
			Sound mSound = new Sound
			{
				clip = Manager.Get<ClipsManager>().GetClipFor(gameSound.ToSoundName()),
				mixerGroup = Manager.Get<MixersManager>().uiMixerGroup
			};

			mSound.Play();
		}
	}


	public class GameplayState : ClickerUIState<GameplayStateConnector>
	{
		[Reorderable]
		public TabController[] tabControllers;

		private CurrencyManager _currencyManager;
		private TimeManager _timeManager;
		private TutorialManager _tutorialManager;
		private GameManager _gameManager;
		private IntrudersManager _intrudersManager;
		private ShopManager _shopManager;
		/// <summary>
		/// Set once a "gameplay_started" video has been shown; until then, UpdateState retries it
		/// every frame.
		/// </summary>
		private bool _adAtStartShowed = false;
		private bool showOfflineCoinsIsRunning = false;

		protected override bool hasBackground { get { return false; } }
		protected override bool hasBackgroundOverlay { get { return false; } }
		public GameplayStateConnector getConnector { get { return connector; } }
		protected override bool autoShowAds { get { return false; } }
		protected override string contextName { get { return "gameplay_started"; } }

		public override void StartState(StartParameter parameter)
		{
			base.StartState(parameter);

			TimeScaleHelper.value = 1.0f;
			_currencyManager = Manager.Get<CurrencyManager>();
			_timeManager = Manager.Get<TimeManager>();
			// Dropped first, so starting the state again does not add a second handler.
			_timeManager.onReturnedFromPause -= OnReturnedFromPause;
			_timeManager.onReturnedFromPause += OnReturnedFromPause;
			_tutorialManager = Manager.Get<TutorialManager>();
			_gameManager = Manager.Get<GameManager>();
			_intrudersManager = Manager.Get<IntrudersManager>();
			_shopManager = Manager.Get<ShopManager>();

			connector.onPauseButtonClicked	   = ShowPauseWindow;
			connector.onAddMOreCoinsButton	   = ShowShopWindow;
			connector.onSoftResetButtonClicked = ShowSoftResetWindow;

			ShowCrosspromo();
			StartCoroutine(ShowOfflineCoins());

			// The coroutine started above looks at generators only after its two-second wait, by
			// which time this call has run.
			_gameManager.InitGenerators();
			_intrudersManager.InitIntruders();
			_tutorialManager.ConstructGameplayTutorialSteps();
			connector.InitAchievementsList();

			// Tabs content
			foreach(TabController tab in tabControllers)
			{
				// Instantiates a copy of each tab prefab under tabsContent and initialises the
				// copy, not the prefab.
				GameObject newTab = Instantiate(tab.gameObject, connector.tabsContent, false);
				newTab.GetComponent<TabController>().InitTab();
			}
		}

		private void UpdateTexts()
		{
			connector.softMonitor.text 	 = _currencyManager.softCoins.ToFormattedString();
			connector.hardMonitor.text 	 = _currencyManager.hardCoins.ToFormattedString("0");
			connector.eliteMonitor.text 	 = _currencyManager.eliteCoins.ToFormattedString("0");
			connector.softPerSecMonitor.text 	 = "{0}/s".Formatted(_currencyManager.softCoinsPerSec.ToFormattedString() );
			connector.mineShaftMonitor.text 	 = _shopManager.mineShaftLevel.ToString();
		}

		private void ShowPauseWindow()
		{
			StateMachineManager stateMachineManager = Manager.Get<StateMachineManager>();
			stateMachineManager.PushState<PauseState>();
		}

		private void ShowSoftResetWindow()
		{
			Manager.Get<StateMachineManager>().PushState<SoftResetConfirmationState>();
		}

		private void ShowShopWindow()
		{
			// The button does nothing while the store controller is unset or there are no promo
			// products.
			if (IAPStoreManager.Instance.StoreController == null ||
	            IAPStoreManager.Instance.promoProducts.Count == 0)
			{
				return;
			}

			StateMachineManager stateMachineManager = Manager.Get<StateMachineManager>();
			stateMachineManager.PushState<IAPShopState>();
		}

		IEnumerator ShowOfflineCoins()
		{
			showOfflineCoinsIsRunning = true;
			// Elapsed time is read before the wait. The running flag stays true for the whole two
			// seconds, so OnReturnedFromPause cannot push a second popup for the same absence.
			int elapsedSeconds = _timeManager.elapsedSeconds;

			yield return new WaitForSeconds(2);

			if (elapsedSeconds > 60 && _gameManager.GetGeneratorsCount() > 0)
			{
				StateMachineManager stateMachineManager = Manager.Get<StateMachineManager>();
				stateMachineManager.PushState<OfflineCoinsState>();
			}

			showOfflineCoinsIsRunning = false;
		}

		public override void FreezeState()
		{
			connector.HideAchievementsList();
		}

		public override void UnfreezeState()
		{
			base.UnfreezeState();

			ShowCrosspromo();
		}

		public override void UpdateState()
		{
			base.UpdateState();

			UpdateTexts();

			// Because autoShowAds is false, the start ad is tried here rather than in the base
			// StartState. Neither video call sets shownInterstitial, so neither hides the banner.
			if (!_adAtStartShowed)
			{
				_adAtStartShowed = AdsHandler.TryToShowVideo(contextName, canShowLog: false).adWasShown;
			}

			AdsHandler.TryToShowVideo("gameplay_update", false);

			_tutorialManager.ConstructSoftResetTutorialSteps();
		}

		public void ShowCrosspromo()
		{
			CrosspromoManager crosspromoManager = Manager.Get<CrosspromoManager>();
			CanvasManager canvasManager = Manager.Get<CanvasManager>();

			crosspromoManager.TryToShowIconAt(canvasManager.canvas, this, new Vector2(1.0f, 0.19f));
		}

		private void OnReturnedFromPause(int elapsedSeconds)
		{
			// Skips while the startup check is pending, when there are no generators, or when the
			// offline-coins popup is already the current state.
			if (showOfflineCoinsIsRunning ||
			    _gameManager.GetGeneratorsCount() < 1 ||
			    Manager.Get<StateMachineManager>().IsCurrentStateA<OfflineCoinsState>())
			{
				return;
			}

			// Absences over 60 seconds get the popup; shorter ones are credited without any UI.
			// For example, 45 seconds away with one qualifying generator whose income amount is 2
			// adds 90 soft coins.
			if (elapsedSeconds > 60)
			{
				StateMachineManager stateMachineManager = Manager.Get<StateMachineManager>();
				stateMachineManager.PushState<OfflineCoinsState>();
			}
			else
			{
				QuietGatherOfflineCoins(elapsedSeconds);
			}
		}

		private void QuietGatherOfflineCoins(int elapsedSeconds)
		{
			double coins = 0;

			foreach (GeneratorReferences genRef in Manager.Get<GameManager>().generatorReferences.Values)
			{
				// Only generators with a level above zero that are upgradeable and not blocked by
				// an intruder count. The sum of income amount times seconds is added to soft coins
				// in one call.
				if (genRef.generator.config.level <= 0) continue;

				if (!genRef.generator.config.upgradeable) continue;

				if (genRef.generator.config.blockedOutputByIntruder) continue;

				coins += genRef.generator.config.GetIncomeAmount() * elapsedSeconds;
			}

			_currencyManager.AddSoft(coins);
		}
	}
}
