/*
 * Abstract base for a one-time upgrade entry in the store. Init keeps the config, adds the
 * caller's click handler to the buy button and fills the texts from the store product. It hides
 * the entry if the product can't be bought, then calls UpdateElement. UpdateElement marks the
 * config bought when the store holds a receipt, and styles the button as either buyable or
 * purchased. Subclasses give the effect in OnBuyUpgrade and reapply it in RestoreUpgrade.
 * BuyUpgrade applies the effect, then sets the flag; OnRestore reapplies it for bought products.
 */
using System;
using System.Text.RegularExpressions;
using Common.Managers;
using Managers;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public abstract class IAPUpgradeElement : MonoBehaviour
{
    [SerializeField] private ButtonConfig buttonToBuy = new ButtonConfig();
    [SerializeField] private ButtonConfig buttonPurchased = new ButtonConfig();

    public TMP_Text productTitleText;
    public TMP_Text productDescriptionText;
    public TMP_Text productPriceText;
    public TMP_Text hardValueText;

    [Space]
    public Button buyButton;
    public TMP_Text buyButtonText;

    [SerializeField] public Image shadowImage;
    [SerializeField] public Image mainImage;

    private Product _product;
    private IAPStoreManager.IAPUpgradeProductConfig _productConfig;

    public virtual void Init(IAPStoreManager.IAPUpgradeProductConfig productConfig, UnityAction onBuyButtonClicked)
    {
        _productConfig = productConfig;
        buyButton.onClick.AddListener(onBuyButtonClicked);
        _product = IAPStoreManager.Instance.GetProduct(_productConfig.productId);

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
            // The base GetValueText returns an empty string unless a subclass overrides it.
            hardValueText.text = GetValueText();
        }
        else
        {
            gameObject.SetActive(false);
        }

        // Runs even for a hidden entry, so a receipt still marks the config bought.
        UpdateElement();
    }

    public virtual void BuyUpgrade()
    {
        // The effect is applied before the bought flag is set.
        OnBuyUpgrade();

        if (_productConfig != null) _productConfig.productBought = true;
        UpdateElement();
    }

    public void OnRestore()
    {
        // Refreshing first lets a store receipt set productBought before the check, so restored
        // purchases get their effect back.
        UpdateElement();
        if (_productConfig != null && _productConfig.productBought)
        {
            RestoreUpgrade();
        }
    }

    protected virtual void UpdateElement()
    {
        if (_product != null)
        {
            if (_product.hasReceipt)
            {
                // A receipt only ever sets the flag; nothing here clears it.
                _productConfig.productBought = true;
            }
        }

        if (_productConfig != null && _productConfig.productBought)
        {
            buyButton.interactable = false;
            buttonPurchased.UpdateButton(buyButtonText, shadowImage, mainImage);
        }
        else
        {
            buyButton.interactable = true;
            buttonToBuy.UpdateButton(buyButtonText, shadowImage, mainImage);
        }
    }

    protected virtual string GetValueText()
    {
        return string.Empty;
    }

    protected abstract void OnBuyUpgrade();
    protected abstract void RestoreUpgrade();

    #region CLASSES

    [Serializable]
    private class ButtonConfig
    {
        public Color shadow = Color.white;
        public Color main = Color.white;
        public string textKey = string.Empty;
        public string textDefault = string.Empty;

        /// <summary>
        /// Text comes from the translation manager, with textDefault as the fallback; the
        /// parameters share the field names, hence the use of this.
        /// </summary>
        public void UpdateButton(TMP_Text text, Image shadow, Image main)
        {
            text.text = Manager.Get<TranslationsManager>().GetText(textKey, textDefault);
            shadow.color = this.shadow;
            main.color = this.main;
        }
    }
    #endregion

}
