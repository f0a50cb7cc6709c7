/*
 * Builds the in-app purchase shop screen. StartState wires the connector's return and restore
 * callbacks, records the opening in StatsManager and sets the time scale to 1. It then fills one
 * content parent with rows in a fixed order: enabled normal products, the active promo product
 * unless it was bought, enabled upgrade products, and every promo product when a store flag is
 * set. Each buy action pushes PurchaseStatusPopupState before asking IAPStoreManager to start the
 * purchase, so the popup is on top while the store responds. A rate-us prompt may be pushed last.
 */
using Common.Managers;
using Common.Managers.States;
using Common.Utils;
using Gameplay;
using Managers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace States
{
    public class IAPShopState : ClickerUIState<IAPShopStateConnector>
    {
	    protected override bool hasBackground
	    {
		    get { return false; }
	    }
	    protected override bool hasBackgroundOverlay
	    {
		    get { return false; }
	    }
		protected override bool autoShowAds
		{
			get { return false; }
		}

		public override void StartState(StartParameter parameter)
	    {
		    base.StartState(parameter);

		    connector.onReturnButtonClicked = OnReturn;
		    connector.onRestorePurchasesClicked = OnRestore;
		    Manager.Get<StatsManager>().IAPShopOpened();
		    TimeScaleHelper.value = 1;

		    // Row order follows call order, because every builder instantiates into the same
		    // iapElementsContent parent.
		    InitIAPElements();
		    InitIAPUpgradeElements();
		    InitDevmodeIAPPromoElements();
		    ShowRateUsIfNeeded();
	    }

	    private void OnReturn()
	    {
		    Manager.Get<StateMachineManager>().PopState();
	    }

	    private void ShowRateUsIfNeeded()
	    {
		    // The stored play time is read from PlayerPrefs, with 0 when the key is absent, and
		    // the rate-us model decides from it; a true result pushes RateUsState above the shop.
		    var timeSinceStartup = PlayerPrefs.GetInt("timeSinceStartup", 0);
		    var hasToShowRateReminder = Manager.Get<ModelManager>().timeBasedRateUs.HasToShowRateReminder(timeSinceStartup);
		    if (hasToShowRateReminder)
		    {
			    Manager.Get<StateMachineManager>().PushState<RateUsState>();
		    }
	    }

	    private void InitIAPElements()
	    {
		    var products = IAPStoreManager.Instance.normalProducts;
		    foreach (var product in products)
		    {
			    // Products with productEnabledInShop false get no row; the dictionary value is the
			    // product config handed to the row.
			    if (!product.Value.productEnabledInShop)
			    {
				    continue;
			    }
			    else
			    {
				    var element = Instantiate(connector.iapElement, connector.iapElementsContent, false);
				    var iapElement = element.GetComponent<IAPElement>();
				    iapElement.Init(product.Value);
				    // The lambda captures this iteration's product, so each button buys its own
				    // productId.
				    iapElement.buyButton.onClick.AddListener(() =>
				    {
					    ShowWaitingForResponsePopup();
					    IAPStoreManager.Instance.InitiatePurchase(product.Value.productId);
				    });

				    continue;
			    }
		    }

		    var activePromoProduct = IAPStoreManager.Instance.activePromoProductConfig;
		    // A bought promo gets no row; otherwise it is added after all normal products, with
		    // the same popup-then-purchase action.
		    if (activePromoProduct.productBought)
		    {
			    return;
		    }
		    var activePromoElement = Instantiate(connector.iapElement, connector.iapElementsContent, false);
		    var activePromoIapElement = activePromoElement.GetComponent<IAPElement>();
		    activePromoIapElement.Init(activePromoProduct);
		    activePromoIapElement.buyButton.onClick.AddListener(() =>
		    {				    
				    ShowWaitingForResponsePopup();
				    IAPStoreManager.Instance.InitiatePurchase(activePromoProduct.productId);			    
		    });
	    }
		
	    private void InitIAPUpgradeElements()
	    {
		    var products = IAPStoreManager.Instance.upgradeProducts;
		    foreach (var product in products)
		    {
			    if (!product.Value.productEnabledInShop)
			    {
				    continue;
			    }
			    else
			    {
					// Upgrade rows come from each product's own upgrade prefab rather than the
					// shared iapElement. The created component is stored back on the config as
					// upgradeInstance.
					var element = Instantiate(product.Value.upgrade.gameObject, connector.iapElementsContent, false);
				    var upgradeElement = element.GetComponent<IAPUpgradeElement>();
				    product.Value.upgradeInstance = upgradeElement;
				    upgradeElement.Init(product.Value, () =>
				    {
					    ShowWaitingForResponsePopup();
					    IAPStoreManager.Instance.InitiatePurchase(product.Value.productId);
				    });

				    continue;
			    }
		    }
	    }
		
	    private void InitDevmodeIAPPromoElements()
		{
			// Runs only when showAllIapPromoProducts is set; then every promo product gets a row,
			// with no enabled or bought check.
			if (!IAPStoreManager.Instance.showAllIapPromoProducts)
			{
				return;
			}
			var products = IAPStoreManager.Instance.promoProducts;
			
			foreach (var product in products)
			{
				var element = Instantiate(connector.iapElement, connector.iapElementsContent, false);
				var iapElement = element.GetComponent<IAPElement>();
				iapElement.Init(product.Value);
				iapElement.buyButton.onClick.AddListener(() =>
				{
					ShowWaitingForResponsePopup();
					IAPStoreManager.Instance.InitiatePurchase(product.Value.productId);
				});
			}
		}
	    
	    private void OnRestore()
	    {
		    // Does nothing when no IAPStoreManager is registered; otherwise the shop is popped
		    // before the restore request starts.
		    if (!Manager.Contains<IAPStoreManager>())
		    {
			    return;
		    }

		    Manager.Get<StateMachineManager>().PopState();
		    Manager.Get<IAPStoreManager>().RestorePurchases();
	    }
	    
	    private void ShowWaitingForResponsePopup()
	    {
		    Manager.Get<StateMachineManager>().PushState<PurchaseStatusPopupState>();
	    }
		
	    public override void FinishState()
	    {
		    base.FinishState();

		    StopAllCoroutines();
	    }
	}
}
