using System;
using System.Collections.Generic;
using States;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Common.Managers
{
    /// <summary>
    /// Connects the shop to the store: configures the products (normal, promo and upgrade), keeps
    /// one promo active for the IAP_PROMO timer, and turns the store's answers into hard coins,
    /// upgrades and the purchase and restore popups.
    /// </summary>
    public class IAPStoreManager : Manager, IStoreListener
    {
        private const string ACTIVE_PROMO_KEY = "iap.promo.active";
        private const string ACTIVE_PROMO_BOUGHT_KEY = "iap.promo.active.bought";

        [Serializable]
        public class IAPProductConfig
        {
            public string productId;
            /// <summary>Hard coins given; the model may change it (IAPModule).</summary>
            public int value;
            public Sprite productIcon;
            public bool isPromoProduct;
            public bool productEnabledInShop = true;
            [HideInInspector] public bool productBought;
        }

        [Serializable]
        public class IAPUpgradeProductConfig
        {
            public string productId;
            public bool productEnabledInShop = true;
            /// <summary>The shop row prefab that applies the upgrade.</summary>
            public IAPUpgradeElement upgrade;
            [HideInInspector] public bool productBought;
            [HideInInspector] public IAPUpgradeElement upgradeInstance;
        }

        public static IAPStoreManager Instance
        {
            get { return Get<IAPStoreManager>(); }
        }

        public IAPProductConfig[] productConfigs = new IAPProductConfig[0];
        public IAPUpgradeProductConfig[] upgradeProductConfigs = new IAPUpgradeProductConfig[0];
        /// <summary>Dev mode: the shop lists every promo product.</summary>
        public bool showAllIapPromoProducts;

        public readonly Dictionary<string, IAPProductConfig> normalProducts = new Dictionary<string, IAPProductConfig>();
        public readonly Dictionary<string, IAPProductConfig> promoProducts = new Dictionary<string, IAPProductConfig>();
        public readonly Dictionary<string, IAPUpgradeProductConfig> upgradeProducts = new Dictionary<string, IAPUpgradeProductConfig>();

        public IAPProductConfig activePromoProductConfig { get; private set; }

        /// <summary>
        /// Null until the store has initialized.
        /// </summary>
        public IStoreController StoreController { get; private set; }

        private IExtensionProvider _extensions;
        private bool _restoring;

        /// <summary>
        /// Sorts the products by kind, restores the active promo and starts the store.
        /// </summary>
        public override void Init()
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (IAPProductConfig config in productConfigs)
            {
                if (config.isPromoProduct)
                {
                    promoProducts[config.productId] = config;
                }
                else
                {
                    normalProducts[config.productId] = config;
                }
                builder.AddProduct(config.productId, ProductType.Consumable);
            }

            foreach (IAPUpgradeProductConfig config in upgradeProductConfigs)
            {
                upgradeProducts[config.productId] = config;
                builder.AddProduct(config.productId, ProductType.NonConsumable);
            }

            LoadActivePromo();

            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// The store's product, or null before the store has initialized.
        /// </summary>
        public Product GetProduct(string productId)
        {
            return StoreController != null ? StoreController.products.WithID(productId) : null;
        }

        /// <summary>
        /// Makes the promo after the active one (wrapping round) active, unbought, for the
        /// model's promo hours.
        /// </summary>
        public void SetNewPromoProduct()
        {
            if (promoProducts.Count == 0)
            {
                return;
            }

            List<IAPProductConfig> promos = new List<IAPProductConfig>(promoProducts.Values);
            int index = activePromoProductConfig != null ? promos.IndexOf(activePromoProductConfig) : -1;
            activePromoProductConfig = promos[(index + 1) % promos.Count];
            activePromoProductConfig.productBought = false;

            float hours = Get<ModelManager>().iapModule.GetIAPPromoTimer();
            Get<TimeManager>().SetEndTime(TimeManager.TimerType.IAP_PROMO, hours);
            SaveActivePromo();
        }

        /// <summary>
        /// Shows the waiting popup (unless it is already up) and asks the store for the product.
        /// </summary>
        public void InitiatePurchase(string productId)
        {
            StateMachineManager stateMachineManager = Get<StateMachineManager>();
            if (!stateMachineManager.IsCurrentStateA<PurchaseStatusPopupState>())
            {
                stateMachineManager.PushState<PurchaseStatusPopupState>();
            }

            if (StoreController == null)
            {
                OnPurchaseFailed(null, PurchaseFailureReason.PurchasingUnavailable);
                return;
            }

            StoreController.InitiatePurchase(productId);
        }

        /// <summary>
        /// Asks the store for earlier purchases, then shows whether the restore worked; restored
        /// upgrades are applied by their shop rows.
        /// </summary>
        public void RestorePurchases()
        {
            IAppleExtensions apple = _extensions != null ? _extensions.GetExtension<IAppleExtensions>() : null;
            if (apple == null)
            {
                ShowRestoreResult(false);
                return;
            }

            _restoring = true;
            apple.RestoreTransactions(success =>
            {
                _restoring = false;
                foreach (IAPUpgradeProductConfig config in upgradeProducts.Values)
                {
                    if (config.upgradeInstance != null)
                    {
                        config.upgradeInstance.OnRestore();
                    }
                }
                ShowRestoreResult(success);
            });
        }

        /// <summary>
        /// A bought promo hides its offer button and shop row, which otherwise watch its timer;
        /// when the timer runs out, the next promo comes here.
        /// </summary>
        private void Update()
        {
            if (activePromoProductConfig != null && activePromoProductConfig.productBought
                && !Get<TimeManager>().IsTimerRunning(TimeManager.TimerType.IAP_PROMO))
            {
                SetNewPromoProduct();
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            StoreController = controller;
            _extensions = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("[iap] store not initialized: " + error);
        }

        /// <summary>
        /// Delivers a paid (or restored) product: hard coins for a normal or promo product, the
        /// upgrade for an upgrade product; then the waiting popup closes.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string productId = e.purchasedProduct.definition.id;
            IAPProductConfig config;
            IAPUpgradeProductConfig upgradeConfig;

            if (upgradeProducts.TryGetValue(productId, out upgradeConfig))
            {
                if (_restoring)
                {
                    upgradeConfig.productBought = true;
                    return PurchaseProcessingResult.Complete;
                }

                if (upgradeConfig.upgradeInstance != null)
                {
                    upgradeConfig.upgradeInstance.BuyUpgrade();
                }
                else
                {
                    upgradeConfig.productBought = true;
                }
            }
            else if (normalProducts.TryGetValue(productId, out config) || promoProducts.TryGetValue(productId, out config))
            {
                if (_restoring)
                {
                    return PurchaseProcessingResult.Complete;
                }

                Get<CurrencyManager>().AddHard(Get<ModelManager>().iapModule.GetIApProductHardValue(productId));
                config.productBought = true;
                if (config == activePromoProductConfig)
                {
                    SaveActivePromo();
                }
            }
            else
            {
                Debug.LogWarning("[iap] unknown product delivered: " + productId);
                return PurchaseProcessingResult.Complete;
            }

            Debug.Log("[iap] purchase delivered: " + productId);

            StateMachineManager stateMachineManager = Get<StateMachineManager>();
            if (stateMachineManager.IsCurrentStateA<PurchaseStatusPopupState>())
            {
                stateMachineManager.PopState();
            }

            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Shows the reason in the open purchase popup, or opens one with it.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            StateMachineManager stateMachineManager = Get<StateMachineManager>();
            PurchaseStatusPopupState popup = stateMachineManager.currentState as PurchaseStatusPopupState;
            if (popup != null)
            {
                popup.ShowFailureReasonPopup(product, failureReason);
                return;
            }

            stateMachineManager.PushState<PurchaseStatusPopupState>(new PurchaseStatusPopupStateStartParameter
            {
                product = product,
                reason = failureReason
            });
        }

        private void ShowRestoreResult(bool success)
        {
            Get<StateMachineManager>().PushState<RestorePurchasesStatusPopupState>(new RestorePurchasesStatusPopupStateStartParameter
            {
                success = success
            });
        }

        /// <summary>
        /// The stored active promo (its timer is TimeManager's); with none stored, the first promo
        /// starts once every manager is initialized.
        /// </summary>
        private void LoadActivePromo()
        {
            activePromoProductConfig = null;
            IAPProductConfig stored;
            if (promoProducts.TryGetValue(PlayerPrefs.GetString(ACTIVE_PROMO_KEY, string.Empty), out stored))
            {
                activePromoProductConfig = stored;
                activePromoProductConfig.productBought = PlayerPrefs.GetInt(ACTIVE_PROMO_BOUGHT_KEY, 0) == 1;
                return;
            }

            if (promoProducts.Count > 0)
            {
                AfterInit(SetNewPromoProduct);
            }
        }

        private void SaveActivePromo()
        {
            PlayerPrefs.SetString(ACTIVE_PROMO_KEY, activePromoProductConfig.productId);
            PlayerPrefs.SetInt(ACTIVE_PROMO_BOUGHT_KEY, activePromoProductConfig.productBought ? 1 : 0);
        }
    }
}
