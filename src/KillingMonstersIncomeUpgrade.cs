/*
 * One-time hard-currency upgrade that sets the killing-monsters level to 1 and reports the
 * purchase with the boost from the currency module. RestoreUpgrade sets the same level without
 * reporting. Unlike the global income upgrade, it does not recompute income per second.
 */
using Common.Managers;
using Gameplay;
using Managers;
using TMPro;
using UnityEngine;

public class KillingMonstersIncomeUpgrade : IAPUpgradeElement
{
    [Space] private const string ITEM_ID = "killing.monsters.{0}";

    protected override void OnBuyUpgrade()
    {
        Manager.Get<ShopManager>().killingMonstersHardUpgradeLevel = 1;
        float killingMonsterIncomeBoost = Manager.Get<ModelManager>().currencyModule.GetKillingMonstersTimeBoostBase();
        Manager.Get<StatsManager>().ClickerHardItemBought(ITEM_ID.Formatted(killingMonsterIncomeBoost));
    }

    protected override string GetValueText()
    {
        return "{0}%".Formatted(Mathf.FloorToInt(
            Manager.Get<ModelManager>().currencyModule.GetKillingMonstersTimeBoostBase() * 100));
    }
    
    protected override void RestoreUpgrade()
    {
        Manager.Get<ShopManager>().killingMonstersHardUpgradeLevel = 1;
    }
}
