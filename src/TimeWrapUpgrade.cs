/*
 * Hard-currency purchase that grants the soft coins a set number of hours of income would give.
 * The settings key, the stat id and the text visitors are all built from hoursOfTimeWrap, so each
 * instance loads its own price variables. Awake copies those variables into a
 * TimeWrapHardUpgradeFormula.
 */
using Common.Managers;
using Gameplay;
using Gameplay.Upgrades;
using Managers;
using TMPro;
using UnityEngine;

public class TimeWrapUpgrade : GenericUpgrade
{
    [Space]
    public int hoursOfTimeWrap = default;
    public TranslateTextTMPro titleText;
    public TranslateTextTMPro descriptionText;
    private TimeWrapHardUpgradeFormula _pFormula;
    private const string ITEM_ID = "time.wrap.{0}";
    
    protected override string settingsKey => ITEM_ID.Formatted(hoursOfTimeWrap);

    public override void Awake()
    {
        base.Awake();
        _pFormula = new TimeWrapHardUpgradeFormula
        {
            variable_A = priceFormula.variable_A,
            variable_B = priceFormula.variable_B,
            variable_Base = priceFormula.variable_Base,
            variable_Multiplier = priceFormula.variable_Multiplier
        };
        titleText.AddVisitor(s => { return s.Formatted(hoursOfTimeWrap); } );
        descriptionText.AddVisitor(s => { return s.Formatted(hoursOfTimeWrap); });
        UpdateElement();
    }

    protected override void OnBuyUpgrade()
    {
        // There is no balance check here; the button's interactable flag from UpdateElement is
        // what stops unaffordable purchases.
        currencyManager.AddSoft(GetTimeWrappedCoins());
        currencyManager.AddHard(-priceFormulaOutput);
        Manager.Get<StatsManager>().ClickerHardItemBought(ITEM_ID.Formatted(hoursOfTimeWrap));
        UpdateElement();
    }

    private double GetTimeWrappedCoins()
    {
        // For example, 4 hours is 14400 seconds.
        int timeWrapInSeconds = (60 * 60) * hoursOfTimeWrap;
        double output = 0;

        foreach (var generatorReferences in Manager.Get<GameManager>().generatorReferences.Values)
        {
            // Generators at level 0 or below, or not upgradeable, add nothing. For example, two
            // qualifying generators with income amounts 2 and 0.5 give 2.5 × 14400 = 36000 for 4
            // hours.
            if (generatorReferences.generator.config.level <= 0)
            {
                continue;
            }
            
            if (generatorReferences.generator.config.upgradeable == false)
            {
                continue;
            }
            
            output += generatorReferences.generator.config.GetIncomeAmount() * timeWrapInSeconds;
        }
        
        return output;
    }

    public override void UpdateElement()
    {
        if (currencyManager == null)
        {
            return;
        }
        
        titleText.ForceRefresh();
        priceFormulaOutput = _pFormula.GetOutput();
        priceText.text = priceFormulaOutput.ToFormattedString("0");
        
        // Equal amounts count as affordable; a price of 20 with 20 hard coins enables the button.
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
