/*
 * Keeps the player's soft, hard and elite coin balances, soft-coin income per second and named
 * extra resources, and turns them into boost multipliers from model-supplied bases and ShopManager
 * upgrade levels. Init fetches the other managers and restores balances from PlayerPrefs;
 * InitFromModel must run afterwards before any boost or GetSoftResetOutput is read, since until
 * then every base is zero. Lifetime soft and elite totals only grow and drive the elite reward of
 * a soft reset. Balances are written back as strings when the app pauses or quits.
 */
using Gameplay;
using Gameplay.Upgrades;
using Managers;
using UnityEngine;

namespace Common.Managers
{
    public class CurrencyManager : Manager
    {
        [Header("Currency")]
        public double softCoins;
        public double hardCoins;
        public double eliteCoins;
        public double softCoinsPerSec;
        public AdditionalResourcesDictionary additionalResources;
        private ModelManager _modelManager;
        private GameManager _gameManager;
        private ShopManager _shopManager;

        private float _tapIncomeProductionBoostBase;
        private float _killingMonstersTimeBoostBase;
        private float _hardUpgradeGlobalIncomeBoostBase;
        private float _eliteUpgradeGlobalIncomeBoostBase;
        [HideInInspector] public float mineShaftLevelBoostBase;
        private float _productionBoostForAdBase;
        private float _eliteCoinsProductionBoostBase;
        /// <summary>
        /// Lifetime totals count only positive additions, so spending never lowers them; they
        /// survive SoftReset and feed GetSoftResetOutput.
        /// </summary>
        private double _lifeTimeSoftCoins;
        private double _lifeTimeEliteCoins;

        [HideInInspector] public float tapMultiplierBoost = 1f;
        private SoftResetFormula _softResetFormula = new SoftResetFormula();

        /// <summary>
        /// Tap reward scaled to current income: a base of 0.1 with 500 coins per second gives 50.
        /// </summary>
        public double tapIncomeProductionBoost => _tapIncomeProductionBoostBase * softCoinsPerSec;

        public float killingMonstersTimeBoost => _killingMonstersTimeBoostBase * _shopManager.killingMonstersHardUpgradeLevel;

        /// <summary>
        /// Each upgrade track adds its level times its base to 1; hard level 2 at 0.1, elite level
        /// 1 at 0.5 and mine shaft level 3 at 0.05 give 1 + 0.2 + 0.5 + 0.15 = 1.85.
        /// </summary>
        public float globalIncomeMultiplier => 1 + _shopManager.globalIncomeHardUpgradeLevel * _hardUpgradeGlobalIncomeBoostBase + _shopManager.globalIncomeEliteUpgradeLevel * _eliteUpgradeGlobalIncomeBoostBase + _shopManager.mineShaftLevel * mineShaftLevelBoostBase;

        public float productionBoost
        {
            get
            {
                // Yields the ad boost base only while the PRODUCTION_BOOST timer runs and 1
                // otherwise, so multiplying by it is neutral without an active boost.
                return Manager.Get<TimeManager>().IsTimerRunning(TimeManager.TimerType.PRODUCTION_BOOST) ? _productionBoostForAdBase : 1;
            }
        }

        /// <summary>
        /// Held elite coins raise production linearly: 200 elite at a base of 0.01 gives 3.
        /// </summary>
        public double eliteCoinsProductionBoost => 1 + eliteCoins * _eliteCoinsProductionBoostBase;

        public double lifeTimeEliteCoins => _lifeTimeEliteCoins;

        public override void Init()
        {
            _modelManager = Get<ModelManager>();
            _gameManager = Get<GameManager>();
            _shopManager = Get<ShopManager>();

            LoadPrefs();
        }

        public void InitFromModel()
        {
            _tapIncomeProductionBoostBase = _modelManager.currencyModule.GetTapIncomePrecentageBoostBase();
            _killingMonstersTimeBoostBase = _modelManager.currencyModule.GetKillingMonstersTimeBoostBase();
            _hardUpgradeGlobalIncomeBoostBase = _modelManager.currencyModule.GetHardUpgradeGlobalIncomeBoostBase();
            _eliteUpgradeGlobalIncomeBoostBase = _modelManager.currencyModule.GetEliteUpgradeGlobalIncomeBoostBase();
            mineShaftLevelBoostBase = _modelManager.currencyModule.GetMineShaftLevelBoostBase();
            _eliteCoinsProductionBoostBase = _modelManager.currencyModule.GetEliteAmountProductionBoostBase();
            _productionBoostForAdBase = _modelManager.currencyModule.GetProductionBoostForAdBase();

            _softResetFormula.variable_A = _modelManager.currencyModule.GetSoftResetEliteGainVariable_A();
            _softResetFormula.variable_B = _modelManager.currencyModule.GetSoftResetEliteGainVariable_B();
            _softResetFormula.variable_Base = _modelManager.currencyModule.GetSoftResetEliteGainVariable_C();
            _softResetFormula.variable_Multiplier = _modelManager.currencyModule.GetSoftResetEliteGainVariable_X();
        }

        public void AddSoft(double amount = 1)
        {
            softCoins += amount;
            // Only gains count toward the lifetime total and the SoftAmount achievement; negative
            // amounts spend without touching them.
            if (amount > 0)
            {
                _lifeTimeSoftCoins += amount;
                Manager.Get<AchievementManager>().RegisterEvent(AchievementType.SoftAmount, amount);
            }
        }

        public void AddResource(string resourceName, double amount = 1)
        {
            additionalResources[resourceName] += amount;
        }

        public void AddPerSec(double amount = 1)
        {
            softCoinsPerSec += amount;
            // Increments are reported as achievement progress, while UpdateSoftCoinsPerSec reports
            // an absolute value with SetEvent.
            if (amount > 0)
            {
                Manager.Get<AchievementManager>().RegisterEvent(AchievementType.SoftPerSecondAmount, amount);
            }
        }

        /// <summary>
        /// Rebuilds income from scratch instead of adjusting it, summing only generators that are
        /// built (level above 0) and upgradeable, the same filter GameManager uses for counting and
        /// random picks.
        /// </summary>
        public void UpdateSoftCoinsPerSec()
        {
            double generatorIncome = 0;
            foreach (GeneratorReferences references in _gameManager.generatorReferences.Values)
            {
                if (references.generator.config.level > 0 && references.generator.config.upgradeable)
                {
                    generatorIncome += references.generator.config.GetIncomeAmount();
                }
            }
            softCoinsPerSec = generatorIncome;
            Manager.Get<AchievementManager>().SetEvent(AchievementType.SoftPerSecondAmount, generatorIncome);
        }

        private void PerSec()
        {
            // Routes through AddSoft so one second of income also updates the lifetime total and
            // achievements.
            AddSoft(softCoinsPerSec);
        }

        public void AddHard(double amount = 1)
        {
            hardCoins += amount;
        }

        public void AddElite(double amount = 1)
        {
            eliteCoins += amount;
            if (amount > 0)
            {
                _lifeTimeEliteCoins += amount;
            }
        }

        public void SoftReset()
        {
            softCoins = 0;
            softCoinsPerSec = 0;
            // Stored keys are removed too, so a reload before the next save reads 0 instead of the
            // old balance.
            PlayerPrefs.DeleteKey("coins.soft");
            PlayerPrefs.DeleteKey("coins.persec.soft");

            // The elite reward is added after the shop reset; lifetime soft coins are not cleared,
            // so the reward keeps building across resets.
            _shopManager.SoftReset();
            AddElite(GetSoftResetOutput());
        }

        public void ResetProgress()
        {
            // Wipes every PlayerPrefs key of the app, including ones other managers write, then
            // reloads so all balances fall back to the "0" defaults.
            PlayerPrefs.DeleteAll();
            LoadPrefs();
            _shopManager.ResetProgress();
        }

        public double GetSoftResetOutput()
        {
            // Subtracts elite already earned so repeated resets pay only the difference: a formula
            // output of 150 with 100 lifetime elite yields 50, while an output of 80 is clamped to
            // 0.
            double result = _softResetFormula.GetOutput(_lifeTimeSoftCoins) - _lifeTimeEliteCoins;
            return result < 0 ? 0 : result;
        }

        private void LoadPrefs()
        {
            // Doubles are stored as strings because PlayerPrefs has no double type; missing keys
            // default to 0.
            softCoins = PlayerPrefs.GetString("coins.soft", "0").ToDouble();
            _lifeTimeSoftCoins = PlayerPrefs.GetString("coins.lifetime.soft", "0").ToDouble();
            _lifeTimeEliteCoins = PlayerPrefs.GetString("coins.lifetime.elite", "0").ToDouble();
            hardCoins = PlayerPrefs.GetString("coins.hard", "0").ToDouble();
            eliteCoins = PlayerPrefs.GetString("coins.elite", "0").ToDouble();
            softCoinsPerSec = PlayerPrefs.GetString("coins.persec.soft", "0").ToDouble();
            foreach (string key in additionalResources.Keys)
            {
                additionalResources[key] = PlayerPrefs.GetString($"coins.additional.resources.{key}", "0").ToDouble();
            }
        }

        private void SavePrefs()
        {
            PlayerPrefs.SetString("coins.soft", softCoins.ToString());
            PlayerPrefs.SetString("coins.lifetime.soft", _lifeTimeSoftCoins.ToString());
            PlayerPrefs.SetString("coins.lifetime.elite", _lifeTimeEliteCoins.ToString());
            PlayerPrefs.SetString("coins.hard", hardCoins.ToString());
            PlayerPrefs.SetString("coins.elite", eliteCoins.ToString());
            PlayerPrefs.SetString("coins.persec.soft", softCoinsPerSec.ToString());
            foreach (string key in additionalResources.Keys)
            {
                PlayerPrefs.SetString($"coins.additional.resources.{key}", additionalResources[key].ToString());
            }
        }

        void OnApplicationPause(bool paused)
        {
            // Saving on pause matters on mobile, where a paused app can be closed without
            // OnApplicationQuit.
            if (paused)
            {
                SavePrefs();
            }
        }

        void OnApplicationQuit()
        {
            SavePrefs();
        }
    }
}
