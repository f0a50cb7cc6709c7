/*
 * Shows a popup state that either explains why a store purchase failed or says the game is waiting
 * for the store's response. StartState picks the mode from the start parameter. A parameter with a
 * product gets the failure view. Anything else gets the waiting view, which hides the return
 * button and starts a coroutine that shows it again after 10 real seconds. ShowFailureReasonPopup
 * is public and stops running coroutines, so calling it after the waiting view cancels that
 * pending timeout. The return button pops this state through StateMachineManager, and FinishState
 * stops coroutines so the timeout cannot touch the connector after the state ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Managers;
using Common.Managers.States;
using Common.Utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;

namespace States {
    
    public class PurchaseStatusPopupState : ClickerUIState<PurchaseStatusPopupStateConnector> {
        /// <summary>
        /// Set by a cast in StartState, so it is null when the state is pushed with no parameter or
        /// with a parameter of another type.
        /// </summary>
        public PurchaseStatusPopupStateStartParameter _startParameter;
        
        protected override bool hasBackground => false;
        protected override bool hasBackgroundOverlay => false;
        protected override bool autoShowAds => false;
        
        public override void StartState(StartParameter parameter) {
            base.StartState(parameter);
            _startParameter = parameter as PurchaseStatusPopupStateStartParameter;
            
            connector.onReturnButtonClicked = OnReturn;
            
            TimeScaleHelper.value = 1;

            // Both checks are needed: a null parameter and a parameter with a null product both
            // fall through to the waiting view.
            if (_startParameter != null && _startParameter.product != null) {
                ShowFailureReasonPopup(_startParameter.product, _startParameter.reason);
            } else {
                ShowWaitingForResponsePopup();
            }
        }

        private void OnReturn() {
            Manager.Get<StateMachineManager>().PopState();
        }

        /// <summary>
        /// Each listed reason sets both the fallback text and the translation key on the same text
        /// component before the refresh. A reason outside the listed cases throws
        /// ArgumentOutOfRangeException before any UI is changed.
        /// </summary>
        public void ShowFailureReasonPopup(Product product, PurchaseFailureReason reason) {
            switch (reason) {
                case PurchaseFailureReason.PurchasingUnavailable: {
                    connector.waitingDescriptionText.defaultText = $"Purchase failed. Reason: Purchasing unavailable.";
                    connector.waitingDescriptionText.translationKey = $"iap.failure.reason.purchasing.unavailable";
                    break;
                }
                case PurchaseFailureReason.ExistingPurchasePending: {
                    connector.waitingDescriptionText.defaultText = $"Purchase failed. Reason: Existing purchase pending.";
                    connector.waitingDescriptionText.translationKey = $"iap.failure.reason.existing.purchase.pending";
                    break;
                }
                case PurchaseFailureReason.ProductUnavailable: {
                    connector.waitingDescriptionText.defaultText = $"Purchase failed. Reason: Product unavailable.";
                    connector.waitingDescriptionText.translationKey = $"iap.failure.reason.product.unavailable";
                    break;
                }
                case PurchaseFailureReason.SignatureInvalid: {
                    connector.waitingDescriptionText.defaultText = $"Purchase failed. Reason: Signature invalid.";
                    connector.waitingDescriptionText.translationKey = $"iap.failure.reason.signature.invalid";
                    break;
                }
                case PurchaseFailureReason.UserCancelled: {
                    connector.waitingDescriptionText.defaultText = $"Purchase failed. Reason: User cancelled.";
                    connector.waitingDescriptionText.translationKey = $"iap.failure.reason.user.cancelled";
                    break;
                }
                case PurchaseFailureReason.PaymentDeclined: {
                    connector.waitingDescriptionText.defaultText = $"Purchase failed. Reason: Payment declined.";
                    connector.waitingDescriptionText.translationKey = $"iap.failure.reason.payment.declined";
                    break;
                }
                case PurchaseFailureReason.Unknown: {
                    connector.waitingDescriptionText.defaultText = $"Purchase failed. Reason: Unknown.";
                    connector.waitingDescriptionText.translationKey = $"iap.failure.reason.unknown";
                    break;
                }
                default: throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
            }
            // Runs once, after both fields of the chosen case are set, so the new text is applied
            // in one step.
            connector.waitingDescriptionText.ForceRefresh();
            
            // A failure is final, so the user can leave right away and the loading indicator is
            // hidden.
            connector.returnButton.gameObject.SetActive(true);
            connector.loadingIndicator.SetActive(false);

            // Cancels the timeout coroutine started by the waiting view, if it is still pending.
            StopAllCoroutines();
        }

        private void ShowWaitingForResponsePopup()
        {
            connector.waitingDescriptionText.defaultText = $"Waiting for store response...";
            connector.waitingDescriptionText.translationKey = $"shop.window.waiting.popup";
            connector.waitingDescriptionText.ForceRefresh();

            // Hidden so the user cannot leave until the timeout coroutine below shows the button
            // again.
            connector.returnButton.gameObject.SetActive(false);

            StartCoroutine(WaitingForResponseTimeout());
        }

        /// <summary>
        /// WaitForSecondsRealtime ignores Time.timeScale, so the 10-second delay runs even when
        /// game time is slowed or paused.
        /// </summary>
        private IEnumerator WaitingForResponseTimeout()
        {
            yield return new WaitForSecondsRealtime(10f);
            
            connector.returnButton.gameObject.SetActive(true);
        }

        public override void FinishState() {
            base.FinishState();

            // Without this, a timeout still pending when the state ends would later show the
            // button of a finished popup.
            StopAllCoroutines();
        }
    }
}
