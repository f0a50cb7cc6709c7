/*
 * Soft-currency upgrade that raises a tap generator's level by one per purchase. The generator is
 * looked up by generatorId in GameManager, which must contain it. The price is the loaded formula
 * evaluated at the next level, and UpdateElement enables the button only when soft coins cover it.
 */
using Common.Managers;
using Managers;
using Misc;
using TMPro;
using UnityEngine;

public class TapUpgrade : GenericUpgrade
{
    public string generatorId;
    public TMP_Text description;
    public string descriptionTextKey = "upgrade.soft.tap.description";
    public string descriptionDefaultText = "Boost your tapping income by {0}% and {1}% of your total production";

    private Gameplay.Upgrades.Generator.Generator _generator;
    
    private const string ITEM_ID = "generator.tap.upgrade";
    protected override string settingsKey => "soft.tap.upgrade";

    public override void Awake()
    {
        base.Awake();
        _generator = Manager.Get<GameManager>().generatorReferences[generatorId].generator;
        UpdateElement();
    }

    protected override void OnBuyUpgrade()
    {
        // Unlike the hard-currency upgrades, this purchase checks the balance itself.
        if (currencyManager.softCoins < priceFormulaOutput)
        {
            return;
        }

        Manager.Get<GameManager>().generatorReferences[generatorId].generator.config.level += 1;
        currencyManager.AddSoft(-priceFormulaOutput);
        Manager.Get<StatsManager>().ClickerSoftUpgradeBought(ITEM_ID);
        UpdateElement();
    }

    public override void UpdateElement()
    {
        if (currencyManager == null)
        {
            return;
        }
        
        if(description != null)
            description.text = string.Format(Manager.Get<TranslationsManager>().GetText(descriptionTextKey, descriptionDefaultText),
                100,
                Mathf.FloorToInt(modelManager.currencyModule.GetTapIncomePrecentageBoostBase() * 100));
        
        // For level 3 this prices level 4, by calling GetOutput(4).
        priceFormulaOutput = priceFormula.GetOutput(_generator.config.level + 1);
        priceText.text = priceFormulaOutput.ToFormattedString("0.00");
        
        if (priceFormulaOutput <= currencyManager.softCoins)
        {
            buyButton.interactable = true;
        }
        else
        {
            buyButton.interactable = false;
        }
    }
}
