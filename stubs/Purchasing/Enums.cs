// Stands in for the enums of Unity IAP (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// How a product is bought: again and again, once for good, or by subscription.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    /// <summary>
    /// What the game answers to a purchase: delivered, or still to be confirmed.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    /// <summary>
    /// Why the store could not start.
    /// </summary>
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    /// <summary>
    /// Why a purchase failed.
    /// </summary>
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }
}
