// Stands in for the platform store behind Unity IAP (UnityEngine.Purchasing). It does not take
// payment: every purchase fails as PaymentDeclined unless a test sets pays = true.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The store's catalogue and its payment switch.
    /// </summary>
    public static class StandInStore
    {
        /// <summary>
        /// false (the default): every purchase fails PaymentDeclined. Only tests set it true, and
        /// then purchases are delivered with a receipt.
        /// </summary>
        public static bool pays;

        private static readonly Dictionary<string, ProductMetadata> _catalogue = new Dictionary<string, ProductMetadata>();
        private static readonly HashSet<string> _boughtNonConsumables = new HashSet<string>();
        private static int _transactions;

        /// <summary>
        /// Sets what the store says about a product; products never set show their id as title
        /// and cost $0.99.
        /// </summary>
        public static void SetProduct(string id, string title, string description, string price, decimal localizedPrice)
        {
            _catalogue[id] = new ProductMetadata
            {
                localizedTitle = title,
                localizedDescription = description,
                localizedPriceString = price,
                localizedPrice = localizedPrice,
                isoCurrencyCode = "USD"
            };
        }

        private static ProductMetadata MetadataFor(string id)
        {
            if (_catalogue.TryGetValue(id, out ProductMetadata known))
            {
                return known;
            }

            return new ProductMetadata
            {
                localizedTitle = id,
                localizedDescription = string.Empty,
                localizedPriceString = "$0.99",
                localizedPrice = 0.99m,
                isoCurrencyCode = "USD"
            };
        }

        /// <summary>
        /// The started store: its products, purchases and restores.
        /// </summary>
        internal class Controller : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener _listener;
            private readonly List<Product> _pending = new List<Product>();

            public ProductCollection products { get; private set; }

            internal Controller(IStoreListener listener, List<ProductDefinition> definitions)
            {
                _listener = listener;

                List<Product> all = new List<Product>();

                foreach (ProductDefinition definition in definitions)
                {
                    all.Add(new Product
                    {
                        definition = definition,
                        metadata = MetadataFor(definition.id),
                        availableToPurchase = true
                    });
                }

                products = new ProductCollection(all);
            }

            /// <summary>
            /// Buys a product: declined unless the store pays; a paid product gets a receipt and
            /// is delivered through ProcessPurchase.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);

                if (product == null)
                {
                    Debug.Log("[store] purchase of unknown product " + productId + " ignored");
                    return;
                }

                if (_pending.Contains(product))
                {
                    Debug.Log("[store] purchase " + productId + ": an earlier purchase is still pending");
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
                    return;
                }

                if (!pays)
                {
                    Debug.Log("[store] purchase " + productId + ": payment declined");
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }

                GiveReceipt(product);

                if (product.definition.type == ProductType.NonConsumable)
                {
                    _boughtNonConsumables.Add(productId);
                }

                Debug.Log("[store] purchase " + productId + ": paid, transaction " + product.transactionID);
                Deliver(product);
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default;
            }

            /// <summary>
            /// Re-delivers the non-consumables bought in this process (only while the store pays),
            /// then answers true.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                int restored = 0;

                if (pays)
                {
                    foreach (Product product in products.all)
                    {
                        if (product.definition.type == ProductType.NonConsumable
                            && _boughtNonConsumables.Contains(product.definition.id))
                        {
                            if (!product.hasReceipt)
                            {
                                GiveReceipt(product);
                            }

                            Deliver(product);
                            restored++;
                        }
                    }
                }

                Debug.Log("[store] restore: " + restored + " purchases restored");
                callback?.Invoke(true);
            }

            private static void GiveReceipt(Product product)
            {
                _transactions++;
                product.transactionID = "standin-" + _transactions;
                product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + product.transactionID + "\"}";
            }

            private void Deliver(Product product)
            {
                if (_listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
                {
                    _pending.Add(product);
                }
            }
        }
    }
}
