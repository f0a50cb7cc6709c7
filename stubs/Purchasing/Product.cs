// Stands in for the product types of Unity IAP (UnityEngine.Purchasing): Product, its definition
// and store metadata, the product collection and the purchase event.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A product's id and type, as the game configured it.
    /// </summary>
    public class ProductDefinition
    {
        public string id { get; private set; }

        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    /// <summary>
    /// What the store says about a product, in the player's language and currency.
    /// </summary>
    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }

        public string localizedDescription { get; internal set; }

        public string localizedPriceString { get; internal set; }

        public decimal localizedPrice { get; internal set; }

        public string isoCurrencyCode { get; internal set; }
    }

    /// <summary>
    /// A product of the store. It has a receipt once it has been bought (or restored).
    /// </summary>
    public class Product
    {
        public ProductDefinition definition { get; internal set; }

        public ProductMetadata metadata { get; internal set; }

        public bool availableToPurchase { get; internal set; }

        public string receipt { get; internal set; }

        public string transactionID { get; internal set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }
    }

    /// <summary>
    /// The products of the store.
    /// </summary>
    public class ProductCollection
    {
        private readonly List<Product> _products;

        internal ProductCollection(List<Product> products)
        {
            _products = products;
        }

        /// <summary>
        /// Every product, in the order the game added them.
        /// </summary>
        public Product[] all
        {
            get { return _products.ToArray(); }
        }

        /// <summary>
        /// The product with that id, or null.
        /// </summary>
        public Product WithID(string id)
        {
            return _products.Find(product => product.definition.id == id);
        }
    }

    /// <summary>
    /// A purchase to deliver.
    /// </summary>
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
