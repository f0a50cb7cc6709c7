/*
 * Shows a popup state that reports whether restoring purchases succeeded, with a return button
 * that pops it off the state stack. The start parameter carries the result.
 */
using Common.Managers;
using Common.Managers.States;
using UnityEngine;

namespace States {
    public class RestorePurchasesStatusPopupStateStartParameter : StartParameter {
        public bool success;
    }
    
    public class RestorePurchasesStatusPopupState : ClickerUIState<RestorePurchasesStatusPopupStateConnector> {
        public RestorePurchasesStatusPopupStateStartParameter _startParameter;
        
        protected override bool hasBackground => false;
        protected override bool hasBackgroundOverlay => false;
        protected override bool autoShowAds => false;
        
        public override void StartState(StartParameter parameter) {
            base.StartState(parameter);
            _startParameter = parameter as RestorePurchasesStatusPopupStateStartParameter;
            
            connector.onReturnButtonClicked = OnReturn;
            
            // Exactly one of the two texts ends up active. Success needs both a non-null parameter
            // and success set to true, so a missing or wrongly typed parameter shows the failure
            // text.
            if (_startParameter != null && _startParameter.success) {
                connector.successText.SetActive(true);
                connector.failText.SetActive(false);
            } else {
                connector.successText.SetActive(false);
                connector.failText.SetActive(true);
            }
        }

        private void OnReturn() {
            Manager.Get<StateMachineManager>().PopState();
        }

        public override void FinishState() {
            base.FinishState();
        }

        /// <summary>
        /// Editor context-menu action that pushes this state with no parameter, which shows the
        /// failure text.
        /// </summary>
        [ContextMenu("SimulatePushState")]
        private void SimulatePushState() {
            Manager.Get<StateMachineManager>().PushState<RestorePurchasesStatusPopupState>();
        }
    }
}
