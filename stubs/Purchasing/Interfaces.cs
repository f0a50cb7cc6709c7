// Stands in for the interfaces of Unity IAP (UnityEngine.Purchasing): the game's listener, the
// store controller and the store extensions.
using System;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The game's side of the store: told when the store is ready and of every purchase.
    /// </summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    /// <summary>
    /// The store once it is ready: its products, and buying them.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    /// <summary>
    /// Gives the store-specific extensions.
    /// </summary>
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    /// <summary>
    /// A store-specific extension.
    /// </summary>
    public interface IStoreExtension
    {
    }

    /// <summary>
    /// The App Store extension: restoring earlier purchases.
    /// </summary>
    public interface IAppleExtensions : IStoreExtension
    {
        /// <summary>
        /// Delivers every restorable purchase through ProcessPurchase, then calls back with
        /// whether the restore ran.
        /// </summary>
        void RestoreTransactions(Action<bool> callback);
    }
}
