/*
 * Pays out coins earned while the player was away and offers an ad-based multiplied payout.
 * StartState reads the QUIT_TIME timer, sums per-second income over eligible generators, and pops
 * itself when the total is under 0.01. Return adds the plain total. A watched rewarded video adds
 * the total times the double boost base and starts the OFFLINE_DOUBLE_COINS cooldown. Each update
 * shows the cooldown left, or the double button once the cooldown has expired.
 */
using System;
using Common;
using Common.Managers;
using Common.Managers.States;
using Gameplay;
using Managers;
using Misc;
using UnityEngine;

namespace States
{
	/// <summary>
	/// When customDescriptionKey is non-empty, the state leaves the default hours, minutes and
	/// seconds text untouched.
	/// </summary>
	public class OfflineCoinsStateStartParameter : StartParameter
	{
		public string customDescriptionKey = string.Empty;
		public string customDescriptionDefault = string.Empty;
	}
	
	public class OfflineCoinsState : ClickerUIState<OfflineCoinsStateConnector>
    {
		private TimeManager _timeManager;
		private CurrencyManager _currencyManager;

		private double _gatheredOfflineCoins;
		private float _doubleBoostBase;
		private float _doubleBoostHours;
		
		private OfflineCoinsStateStartParameter _startParameter;

		protected override bool hasBackground { get { return false; } }

		protected override bool hasBackgroundOverlay { get { return false; } }

		protected override bool autoShowAds { get { return false; } }
		
		protected override bool canShowBanner { get { return false; } }

		public override void StartState(StartParameter parameter)
	    {
		    base.StartState(parameter);
		    
		    _startParameter = parameter as OfflineCoinsStateStartParameter;

		    _timeManager = Manager.Get<TimeManager>();
		    _currencyManager = Manager.Get<CurrencyManager>();
		    _doubleBoostBase = Manager.Get<ModelManager>().currencyModule.GetOfflineDoubleBoostBase();
            _doubleBoostHours = Manager.Get<ModelManager>().currencyModule.GetDoubleOfflineCoinsHours();
    
            _gatheredOfflineCoins = 0;

            connector.onReturnButtonClicked = OnReturn;
            connector.onDoubleButtonClicked = OnDouble;
            
            //Hide double coins button initially.
            connector.doubleButton.gameObject.SetActive(false);
            
            connector.doubleCoinsTimerButton.SetActive(true);
		    
            AdsHandler.HideBanner();

            CountGatheredOfflineCoins();

            // Below one hundredth of a coin nothing is offered: the state pops itself without
            // adding currency.
            if (_gatheredOfflineCoins < 0.01f)
            {
	            Manager.Get<StateMachineManager>().PopState();
	            UnityEngine.Debug.Log("OfflineCoinsState: skipped state");
            }

            UpdateOfflineTimeText();
	    }

	    private void CountGatheredOfflineCoins()
	    {
		    // The QUIT_TIME value is taken as an absolute number of seconds, so its sign does not
		    // matter.
		    var secondsAway = Math.Abs((float) _timeManager.GetTimeLeftFor(TimeManager.TimerType.QUIT_TIME).TotalSeconds);
		    var gameManager = Manager.Get<GameManager>();
		    foreach (var reference in gameManager.generatorReferences.Values)
		    {
			    // Generators below level 1, not upgradeable, or with output blocked by an intruder
			    // earn nothing offline. Example: income of 2 per second over 3600 s away adds
			    // 7200.
			    if (reference.generator.config.level <= 0)
			    {
				    continue;
			    }
			    
				if(!reference.generator.config.upgradeable)
				{
					continue;
				}

			    if (reference.generator.config.blockedOutputByIntruder)
			    {
				    continue;
			    }
			    
			    _gatheredOfflineCoins += reference.generator.config.GetIncomeAmount() * secondsAway;
		    }
	    }

	    private void OnReturn()
	    {
		    _currencyManager.AddSoft(_gatheredOfflineCoins);
		    Manager.Get<StateMachineManager>().PopState();
	    }
	    
	    private void OnDouble()
	    {
		    // The rewarded result is stored in AdsHandler.shownRewarded either way; on failure the
		    // popup stays open.
		    AdsHandler.TryToShowRewardedVideo((ok) =>
		    {
			    AdsHandler.shownRewarded = ok;
			    if (ok)
			    {
				    // The payout is the total multiplied by the base, not added to it: 7200 with a
				    // base of 2 gives 14400.
				    _currencyManager.AddSoft(_gatheredOfflineCoins * _doubleBoostBase);
				    _timeManager.SetEndTime(TimeManager.TimerType.OFFLINE_DOUBLE_COINS, _doubleBoostHours);
				    Manager.Get<StateMachineManager>().PopState();
			    }
		    });
	    }

	    private void UpdateOfflineTimeText()
	    {
		    var leftTime = _timeManager.GetTimeLeftFor(TimeManager.TimerType.QUIT_TIME);
		    if (_startParameter == null || _startParameter.customDescriptionKey.IsNullOrEmpty())
		    {
			    // Hours come from TotalHours, so they are not capped at 24, while minutes and
			    // seconds are the in-hour components; all are made positive.
			    connector.UpdateOfflineCoinsText(
				    (int) Math.Abs(leftTime.TotalHours),
				    Math.Abs(leftTime.Minutes),
				    Math.Abs(leftTime.Seconds),
				    _gatheredOfflineCoins.ToFormattedString("0.00"));
		    }
	    }

		private void UpdateDoubleCoinsText()
		{
			var leftTime = _timeManager.GetTimeLeftFor(TimeManager.TimerType.OFFLINE_DOUBLE_COINS);

			// At zero or below, the double button is shown once, and it is made interactable only
			// if the internet was reachable at that moment.
			if (leftTime.TotalSeconds <= 0)
			{
				if (!connector.doubleButton.gameObject.activeSelf)
				{
					connector.doubleButton.gameObject.SetActive(true);
					connector.doubleButton.interactable = Application.internetReachability != NetworkReachability.NotReachable; 
				}
				
				if (connector.doubleCoinsTimerButton.activeSelf)
				{
					connector.doubleCoinsTimerButton.SetActive(false); 
				}
				return;
			}
			
			// Examples: 45 s left shows 45 s, 725 s shows 12 m 5 s, and 9000 s shows 2 h 30 m.
			if (leftTime.TotalSeconds <= 60)
			{
				connector.doubleCoinsTimerText.text = "{0} s".Formatted(leftTime.Seconds);
			}
			else if(leftTime.TotalSeconds <= 3600)
			{
				connector.doubleCoinsTimerText.text = "{0} m {1} s".Formatted(leftTime.Minutes, leftTime.Seconds);
			}
			else
			{
				connector.doubleCoinsTimerText.text = "{0} h {1} m".Formatted(leftTime.Hours, leftTime.Minutes);
			}
		}

		public override void UpdateState()
		{
			base.UpdateState();
			UpdateDoubleCoinsText();
		}
	}
}
