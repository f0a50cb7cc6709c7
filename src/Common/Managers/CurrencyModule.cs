using Common.Model;

namespace Common.Managers
{
    /// <summary>
    /// Income boosts, the soft reset formula and the ad rewards of the currencies. Defaults follow
    /// the examples in CurrencyManager, BoostTabController and OfflineCoinsState.
    /// </summary>
    public class CurrencyModule : ModelModule
    {
        private const string TAP_INCOME_PERCENTAGE_BOOST_BASE = "currency.tap.income.percentage.boost.base";
        private const string KILLING_MONSTERS_TIME_BOOST_BASE = "currency.killing.monsters.time.boost.base";
        private const string HARD_UPGRADE_GLOBAL_INCOME_BOOST_BASE = "currency.hard.upgrade.global.income.boost.base";
        private const string ELITE_UPGRADE_GLOBAL_INCOME_BOOST_BASE = "currency.elite.upgrade.global.income.boost.base";
        private const string MINE_SHAFT_LEVEL_BOOST_BASE = "currency.mine.shaft.level.boost.base";
        private const string ELITE_AMOUNT_PRODUCTION_BOOST_BASE = "currency.elite.amount.production.boost.base";
        private const string PRODUCTION_BOOST_FOR_AD_BASE = "currency.production.boost.for.ad.base";
        private const string SOFT_RESET_ELITE_GAIN_A = "currency.soft.reset.elite.gain.variable.a";
        private const string SOFT_RESET_ELITE_GAIN_B = "currency.soft.reset.elite.gain.variable.b";
        private const string SOFT_RESET_ELITE_GAIN_C = "currency.soft.reset.elite.gain.variable.c";
        private const string SOFT_RESET_ELITE_GAIN_X = "currency.soft.reset.elite.gain.variable.x";
        private const string DOUBLE_PRODUCTION_SECONDS = "currency.double.production.seconds";
        private const string OFFLINE_DOUBLE_BOOST_BASE = "currency.offline.double.boost.base";
        private const string DOUBLE_OFFLINE_COINS_HOURS = "currency.double.offline.coins.hours";

        /// <summary>
        /// A tap earns 5% of the income per second; hard, elite and shaft levels add 10%, 25% and
        /// 5% income each; an ad doubles production for 30 minutes and offline coins once every
        /// 4 hours. The soft reset gives 0.1 × lifetime soft coins ^ 0.5 elite coins, e.g. 100 for
        /// a million.
        /// </summary>
        public override void FillModelDescription(ModelDescription descriptions)
        {
            descriptions.AddDescription(TAP_INCOME_PERCENTAGE_BOOST_BASE, 0.05f);
            descriptions.AddDescription(KILLING_MONSTERS_TIME_BOOST_BASE, 0.5f);
            descriptions.AddDescription(HARD_UPGRADE_GLOBAL_INCOME_BOOST_BASE, 0.1f);
            descriptions.AddDescription(ELITE_UPGRADE_GLOBAL_INCOME_BOOST_BASE, 0.25f);
            descriptions.AddDescription(MINE_SHAFT_LEVEL_BOOST_BASE, 0.05f);
            descriptions.AddDescription(ELITE_AMOUNT_PRODUCTION_BOOST_BASE, 0.02f);
            descriptions.AddDescription(PRODUCTION_BOOST_FOR_AD_BASE, 2f);
            descriptions.AddDescription(SOFT_RESET_ELITE_GAIN_A, 0f);
            descriptions.AddDescription(SOFT_RESET_ELITE_GAIN_B, 0f);
            descriptions.AddDescription(SOFT_RESET_ELITE_GAIN_C, 0.1f);
            descriptions.AddDescription(SOFT_RESET_ELITE_GAIN_X, 0.5f);
            descriptions.AddDescription(DOUBLE_PRODUCTION_SECONDS, 1800f);
            descriptions.AddDescription(OFFLINE_DOUBLE_BOOST_BASE, 2f);
            descriptions.AddDescription(DOUBLE_OFFLINE_COINS_HOURS, 4f);
        }

        /// <summary>
        /// CurrencyManager caches the boost bases, so it reloads them here.
        /// </summary>
        public override void OnModelDownloaded()
        {
            Manager.Get<CurrencyManager>().InitFromModel();
        }

        public float GetTapIncomePrecentageBoostBase() { return settings.GetFloat(TAP_INCOME_PERCENTAGE_BOOST_BASE); }
        public float GetKillingMonstersTimeBoostBase() { return settings.GetFloat(KILLING_MONSTERS_TIME_BOOST_BASE); }
        public float GetHardUpgradeGlobalIncomeBoostBase() { return settings.GetFloat(HARD_UPGRADE_GLOBAL_INCOME_BOOST_BASE); }
        public float GetEliteUpgradeGlobalIncomeBoostBase() { return settings.GetFloat(ELITE_UPGRADE_GLOBAL_INCOME_BOOST_BASE); }
        public float GetMineShaftLevelBoostBase() { return settings.GetFloat(MINE_SHAFT_LEVEL_BOOST_BASE); }
        public float GetEliteAmountProductionBoostBase() { return settings.GetFloat(ELITE_AMOUNT_PRODUCTION_BOOST_BASE); }
        public float GetProductionBoostForAdBase() { return settings.GetFloat(PRODUCTION_BOOST_FOR_AD_BASE); }
        public float GetSoftResetEliteGainVariable_A() { return settings.GetFloat(SOFT_RESET_ELITE_GAIN_A); }
        public float GetSoftResetEliteGainVariable_B() { return settings.GetFloat(SOFT_RESET_ELITE_GAIN_B); }
        public float GetSoftResetEliteGainVariable_C() { return settings.GetFloat(SOFT_RESET_ELITE_GAIN_C); }
        public float GetSoftResetEliteGainVariable_X() { return settings.GetFloat(SOFT_RESET_ELITE_GAIN_X); }

        /// <summary>
        /// Length of the production boost an ad gives.
        /// </summary>
        public float GetDoubleProductionSeconds() { return settings.GetFloat(DOUBLE_PRODUCTION_SECONDS); }

        public float GetOfflineDoubleBoostBase() { return settings.GetFloat(OFFLINE_DOUBLE_BOOST_BASE); }

        /// <summary>
        /// Cooldown before offline coins can be doubled again.
        /// </summary>
        public float GetDoubleOfflineCoinsHours() { return settings.GetFloat(DOUBLE_OFFLINE_COINS_HOURS); }
    }
}
