/*
 * One-time hard-currency upgrade. Buying it sets the global income level to 1, reports the
 * purchase with the boost from the currency module, and has CurrencyManager recompute soft coins
 * per second so the boost applies at once.
 */
using Common.Managers;
using Gameplay;
using Managers;
using TMPro;
using UnityEngine;

public class GlobalIncomeUpgrade : IAPUpgradeElement
{
    [Space] private const string ITEM_ID = "global.income.{0}";

    protected override void OnBuyUpgrade()
    {
        Manager.Get<ShopManager>().globalIncomeHardUpgradeLevel = 1;
        float globalIncomeBoost = Manager.Get<ModelManager>().currencyModule.GetHardUpgradeGlobalIncomeBoostBase();
        Manager.Get<StatsManager>().ClickerHardItemBought(ITEM_ID.Formatted(globalIncomeBoost));
        Manager.Get<CurrencyManager>().UpdateSoftCoinsPerSec();
    }

    protected override string GetValueText()
    {
        // The boost is shown as a floored percentage; for example, 0.257 displays as 25%.
        return "{0}%".Formatted(Mathf.FloorToInt(
            Manager.Get<ModelManager>().currencyModule.GetHardUpgradeGlobalIncomeBoostBase() * 100));
    }

    protected override void RestoreUpgrade()
    {
        Manager.Get<ShopManager>().globalIncomeHardUpgradeLevel = 1;
    }
}
