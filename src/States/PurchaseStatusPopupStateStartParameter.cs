/*
 * Carries the Unity IAP product and its failure reason to the purchase status popup.
 */
using Common.Managers;
using Common.Managers.States;
using UnityEngine;
using UnityEngine.Purchasing;

namespace States
{
    public class PurchaseStatusPopupStateStartParameter : StartParameter
    {
        public Product product;
        public PurchaseFailureReason reason;
    }
}
