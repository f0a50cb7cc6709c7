/*
 * Hard-currency purchase that grants elite coins equal to CurrencyManager's soft-reset output. Its
 * price comes from a SoftResetHardUpgradeFormula built from the four variables of the loaded price
 * formula. UpdateElement recomputes the price after every purchase.
 */
using Common.Managers;
using Gameplay;
using Gameplay.Upgrades;
using Misc;
using UnityEngine;

public class SoftResetRewardUpgrade : GenericUpgrade
{
    private const string ITEM_ID = "soft.reset.reward";
    private SoftResetHardUpgradeFormula _pFormula;

    protected override string settingsKey => "soft.reset.reward.item";

    public override void Awake()
    {
        // Must run first, because it loads priceFormula, whose variables are copied next.
        base.Awake();
        _pFormula = new SoftResetHardUpgradeFormula
        {
            variable_A = priceFormula.variable_A,
            variable_B = priceFormula.variable_B,
            variable_Base = priceFormula.variable_Base,
            variable_Multiplier = priceFormula.variable_Multiplier
        };
        UpdateElement();
    }

    protected override void OnBuyUpgrade()
    {
        //Give the user elite
        currencyManager.AddElite(currencyManager.GetSoftResetOutput());
        //Subtract the price
        currencyManager.AddHard(-priceFormulaOutput);
        Manager.Get<StatsManager>().ClickerHardItemBought(ITEM_ID);
        
        UpdateElement();
    }

    public override void UpdateElement()
    {
        if (currencyManager == null)
        {
            return;
        }

        priceFormulaOutput = _pFormula.GetOutput();
        priceText.text = priceFormulaOutput.ToFormattedString("0");
        
        // Equal amounts count as affordable. This flag is the only affordability gate, since
        // OnBuyUpgrade does not check the balance.
        if (priceFormulaOutput <= currencyManager.hardCoins)
        {
            buyButton.interactable = true;
        }
        else
        {
            buyButton.interactable = false;
        }
    }
}
