/*
 * Shows a confirmation popup for a soft reset. It asks CurrencyManager how many elite coins a
 * reset would yield and picks one of four connector layouts from that figure and from whether the
 * player has ever earned elite coins. It also shows the floored amount. Ok and Not yet just pop
 * the state. Activate spawns the reset animation on CanvasManager's canvas, runs
 * CurrencyManager.SoftReset, then pops.
 */
using System;
using Common.Managers;
using Common.Managers.States;
using Misc;
using UnityEngine;

namespace States {
    public class SoftResetConfirmationState : ClickerUIState<SoftResetConfirmationStateConnector> {
        private CurrencyManager _currencyManager;
        
        protected override bool hasBackground => false;
        protected override bool hasBackgroundOverlay => false;
        protected override bool autoShowAds => false;
        
        public override void StartState(StartParameter parameter) {
            base.StartState(parameter);

            _currencyManager = Manager.Get<CurrencyManager>();

            var softResetOutput = Manager.Get<CurrencyManager>().GetSoftResetOutput();
            
            // Players who already earned elite coins must more than double their current count.
            // With 40 coins, an output of 81 gives the full layout, while an output of 80 gives
            // the too-little layout.
            if (_currencyManager.lifeTimeEliteCoins > 0) {
                if (_currencyManager.eliteCoins * 2 < softResetOutput) {
                    connector.EnoughEliteFound();
                } else {
                    if (softResetOutput >= 1) {
                        connector.FoundTooLittleElites();
                    } else {
                        connector.NotEnoughEliteFoundYet();
                    }   
                }
                
            } else {
                // First-time players need at least 100. An output of 50 gives the less-than-100
                // layout, 100 gives the full layout, and anything below 1 gives the not-yet
                // layout.
                if (softResetOutput >= 1) {
                    if (softResetOutput < 100) {
                        connector.FoundLessThan100Elites();
                    } else {
                        connector.EnoughEliteFound();
                    }
                } else {
                    connector.NotEnoughEliteFoundYet();
                }
            }

            // Floored before formatting, so an output of 99.7 is displayed as 99.
            connector.eliteAmountText.text = Math.Floor(softResetOutput).ToFormattedString();
            
            connector.onOkButtonClicked = OnReturn;
            connector.onNotYetButtonClicked = OnReturn;
            connector.onActivateButtonClicked = OnSoftReset;
        }

        private void OnReturn() {
            Manager.Get<StateMachineManager>().PopState();
        }
        
        private void OnSoftReset() {
            Instantiate(connector.softResetAnimation.gameObject, Manager.Get<CanvasManager>().canvas.transform, false);
            
            Manager.Get<CurrencyManager>().SoftReset();
            Manager.Get<StateMachineManager>().PopState();
        }
    }
}
