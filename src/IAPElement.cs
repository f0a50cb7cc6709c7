/*
 * Fills one store entry from a product config and the store's product data. Init writes the title,
 * description and price, then either hides the entry when the product can't be bought or shows its
 * value. For a promo product it also shows the matching normal product's price as an old price, a
 * translated promo label, a timer and an animated buy button, and moves the entry to the top of
 * the list. For an unbought promo, Update counts down the shared promo timer; on expiry it asks
 * the store manager for a new promo product and hides the entry.
 */
using System;
using System.Text.RegularExpressions;
using Common.Managers;
using GameUI;
using Managers;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPElement : MonoBehaviour
{
    public GameObject oldPriceGameObject;
    public GameObject promoValueGameObject;
    public GameObject promoTimerGameObject;
    public Image productIcon;
    public ClickerColorController hardValueColorController;

    [Header("Product Texts")]
    public TMP_Text productTitleText;
    public TMP_Text productDescriptionText;
    public TMP_Text productPriceText;
    public TMP_Text productOldPriceText;
    public TMP_Text hardValueText;
    public TranslateTextTMPro promoValueText;
    public TMP_Text promoTimerText;
    [Space]
    public Button buyButton;

    private TMP_Text _promoValueText;
    private Product _product;
    private IAPStoreManager.IAPProductConfig _productConfig;
    private TimeSpan _promoTimeLeft;
    private TimeManager _timeManager;

    #region TMONOBEHAVIOUR METHODS

    private void Awake()
    {
        // The text under the translation component is cached so that Init can test whether the
        // translation came out empty.
        _promoValueText = promoValueText.GetComponent<TMP_Text>();
    }

    #endregion

    public void Init(IAPStoreManager.IAPProductConfig productConfig)
    {
        _productConfig = productConfig;
        _product = IAPStoreManager.Instance.GetProduct(_productConfig.productId);
        _timeManager = Manager.Get<TimeManager>();

        productIcon.sprite = _productConfig.productIcon;
        if (_product != null)
        {
            // Removes a space followed by a parenthesised part, for example "Coin Pack (Game)"
            // becomes "Coin Pack".
            productTitleText.text = Regex.Replace(_product.metadata.localizedTitle, " \\([^()]*\\)", string.Empty);
            productDescriptionText.text = _product.metadata.localizedDescription;
            productPriceText.text = _product.metadata.localizedPriceString;
        }

        if (_product != null && _product.availableToPurchase)
        {
            // Ordinary products stop right after this value is set.
            hardValueText.text = "{0}".Formatted(_productConfig.value);

            if (!_productConfig.isPromoProduct) return;

            // The normal twin's id comes from swapping "promo" for "normal", for example
            // "coins_promo_1" becomes "coins_normal_1".
            var normalizedProductId = _productConfig.productId.Replace("promo", "normal");
            var normalProduct = IAPStoreManager.Instance.GetProduct(normalizedProductId);
            // Without a twin the old-price text is left as it was, although its object is still
            // shown below.
            if (normalProduct != null)
            {
                productOldPriceText.text = normalProduct.metadata.localizedPriceString;
            }
            promoValueText.translationKey = "iap.promo.value.product.id.{0}".Formatted(_productConfig.productId);
            promoValueText.ForceRefresh();
            // The promo label appears only when the translation key gave some text.
            promoValueGameObject.SetActive(!_promoValueText.text.IsNullOrEmpty());
            oldPriceGameObject.SetActive(true);
            promoTimerGameObject.SetActive(true);
            buyButton.GetComponent<Animator>().enabled = true;

            if (hardValueColorController != null)
            {
                hardValueColorController.category = ClickerColorManager.ColorCategory.SPECIAL_FONT_COLOR;
            }

            // Being the first sibling puts the promo entry ahead of the others in the layout.
            transform.gameObject.transform.SetAsFirstSibling();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // Bought products and non-promo products have no countdown.
        if (!_productConfig.isPromoProduct || _productConfig.productBought) return;

        UpdatePromoTimer();
    }

    private void UpdatePromoTimer()
    {
        _promoTimeLeft = _timeManager.GetTimeLeftFor(TimeManager.TimerType.IAP_PROMO);

        if (_promoTimeLeft.TotalSeconds <= 60.0d)
        {
            promoTimerText.text = "{0} s".Formatted(_promoTimeLeft.Seconds);
        }
        else if (_promoTimeLeft.TotalSeconds <= 3600.0d)
        {
            promoTimerText.text = "{0} m {1} s".Formatted(_promoTimeLeft.Minutes, _promoTimeLeft.Seconds);
        }
        else
        {
            promoTimerText.text = "{0} h {1} m".Formatted(_promoTimeLeft.Hours, _promoTimeLeft.Minutes);
        }

        // The text is written before this check, so the last frame shows "0 s" before the entry
        // hides and its Update stops.
        if (!(_promoTimeLeft.TotalSeconds <= 0)) return;

        IAPStoreManager.Instance.SetNewPromoProduct();
        gameObject.SetActive(false);
    }
}
