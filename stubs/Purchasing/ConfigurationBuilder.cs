// Stands in for ConfigurationBuilder, StandardPurchasingModule and UnityPurchasing of Unity IAP
// (UnityEngine.Purchasing): configuring the products and starting the store.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The platform's store module; here always the stand-in store.
    /// </summary>
    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return _instance;
        }
    }

    /// <summary>
    /// The products the game sells, gathered before the store starts.
    /// </summary>
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// Adds a product; an id added twice is kept once.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (definitions.Find(definition => definition.id == id) == null)
            {
                definitions.Add(new ProductDefinition(id, type));
            }

            return this;
        }
    }

    /// <summary>
    /// Starts the store.
    /// </summary>
    public static class UnityPurchasing
    {
        /// <summary>
        /// Starts the stand-in store with the builder's products and answers the listener at
        /// once: OnInitialized, or OnInitializeFailed(NoProductsAvailable) with no products.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.definitions.Count == 0)
            {
                Debug.Log("[store] no products to sell");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            StandInStore.Controller controller = new StandInStore.Controller(listener, builder.definitions);
            Debug.Log("[store] initialized with " + builder.definitions.Count + " products");
            listener.OnInitialized(controller, controller);
        }
    }
}
