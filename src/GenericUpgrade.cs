/*
 * Base for shop upgrade buttons. Awake wires the buy button to OnBuyUpgrade, caches the managers,
 * and loads priceFormula from the upgrades module by settingsKey, replacing any inspector value.
 * Subclasses override settingsKey to choose their formula and call base.Awake before using
 * priceFormula.
 */
using Common.Managers;
using Gameplay;
using Managers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class GenericUpgrade : MonoBehaviour
{
    public Gameplay.Upgrades.GeneralFormula priceFormula;

    public TMP_Text priceText;
    public Button buyButton;

    protected CurrencyManager currencyManager;
    protected ShopManager shopManager;
    protected ModelManager modelManager;

    protected double priceFormulaOutput = default;
    
    protected virtual string settingsKey { get => string.Empty; }

    public virtual void Awake()
    {
        buyButton.onClick.AddListener(OnBuyUpgrade);
        currencyManager = Manager.Get<CurrencyManager>();
        shopManager = Manager.Get<ShopManager>();
        modelManager = Manager.Get<ModelManager>();
        priceFormula = modelManager.upgradesModule.GetPriceFormula(settingsKey);
    }

    protected abstract void OnBuyUpgrade();
    public abstract void UpdateElement();
}
