/*
 * Maps generator tuning values onto flat string keys in the model settings and reads them back.
 * FillModelDescription walks the configs held by GeneratorManager. For each generator index it
 * registers four formula variables (base, multiplier, A, B) for income, generator price, soft
 * upgrade price and elite upgrade price, then adds five global values. The getters rebuild those
 * formulas from settings by composing the same keys. OnModelDownloaded hands control to
 * GeneratorManager and GeneratorFloorChanger so they can reload from the model. A change to a key
 * builder must be made on both the writing and the reading side, or lookups will no longer match.
 */
using Common.Model;
using Gameplay.Upgrades;

namespace Common.Managers
{
    public class GeneratorsModule : ModelModule
    {
        /// <summary>
        /// Inner key fragments are filled with a generator index and then wrapped by keyBase,
        /// keyMultiplier, keyVariableA or keyVariableB. For index 3, the income fragment becomes
        /// generator.3.income.base, generator.3.income.multiplier and so on.
        /// </summary>
        private const string GENERATOR_INCOME_KEY = "{0}.income";
        private const string GENERATOR_PRICE_KEY = "{0}.price";

        /// <summary>
        /// Upgrade fragments put the index in the middle. For index 3, keyBase turns the soft
        /// fragment into generator.upgrade.3.soft.price.base.
        /// </summary>
        private const string SOFT_UPGRADE_PRICE_KEY = "upgrade.{0}.soft.price";
        private const string ELITE_UPGRADE_PRICE_KEY = "upgrade.{0}.elite.price";
        
        private string keyGeneratorRequirementBase()
        {
            return "generator.requirement.base";
        }

        private string keyGeneratorSoftUpgradeBoostBase()
        {
            return "generator.soft.upgrade.boost.base";   
        }

        private string keyGeneratorEliteUpgradeBoostBase()
        {
            return "generator.elite.upgrade.boost.base";
        }
        
        /// <summary>
        /// The four wrappers below share one pattern, generator.{key}.{suffix}, and differ only in
        /// suffix. GetFormula relies on all four to rebuild a GeneralFormula.
        /// </summary>
        private string keyBase(string key)
        {
            return string.Format("generator.{0}.base", key);
        }

        private string keyMultiplier(string key)
        {
            return string.Format("generator.{0}.multiplier", key);
        }

        private string keyVariableA(string key)
        {
            return string.Format("generator.{0}.variable.a", key);
        }

        private string keyVariableB(string key)
        {
            return string.Format("generator.{0}.variable.b", key);
        }
        
        private string keyGeneratorsFloorChangerIntervalTap()
        {
            return "generators.floor.changer.interval.tap";
        }

        private string keyGeneratorsFloorChangerIntervalNormal()
        {
            return "generators.floor.changer.interval.normal";
        }
        
        public GeneratorsModule()
        {
            
        }

        public override void FillModelDescription(ModelDescription descriptions)
        {
            GeneratorManager generatorManager = Manager.Get<GeneratorManager>();
            
            // A config's index is the only part of its keys that differs from other configs, so
            // two configs with the same index would produce identical keys.
            foreach (var generatorConfig in generatorManager.configs.Values)
            {
                descriptions.AddDescription(keyBase(string.Format(GENERATOR_INCOME_KEY, generatorConfig.index)), generatorConfig.incomeFormula.variable_Base);
                descriptions.AddDescription(keyMultiplier(string.Format(GENERATOR_INCOME_KEY, generatorConfig.index)), generatorConfig.incomeFormula.variable_Multiplier);
                descriptions.AddDescription(keyVariableA(string.Format(GENERATOR_INCOME_KEY, generatorConfig.index)), generatorConfig.incomeFormula.variable_A);
                descriptions.AddDescription(keyVariableB(string.Format(GENERATOR_INCOME_KEY, generatorConfig.index)), generatorConfig.incomeFormula.variable_B);

                descriptions.AddDescription(keyBase(string.Format(GENERATOR_PRICE_KEY, generatorConfig.index)), generatorConfig.softGeneratorPriceFormula.variable_Base);
                // The price multiplier gets an extra .base segment, so index 3 gives
                // generator.3.price.base.multiplier rather than generator.3.price.multiplier.
                // GetGeneratorPriceFormula appends the same segment, which is why it cannot go
                // through GetFormula.
                descriptions.AddDescription(keyMultiplier(string.Format(GENERATOR_PRICE_KEY, generatorConfig.index) + ".base"), generatorConfig.softGeneratorPriceFormula.variable_Multiplier);
                descriptions.AddDescription(keyVariableA(string.Format(GENERATOR_PRICE_KEY, generatorConfig.index)), generatorConfig.softGeneratorPriceFormula.variable_A);
                descriptions.AddDescription(keyVariableB(string.Format(GENERATOR_PRICE_KEY, generatorConfig.index)), generatorConfig.softGeneratorPriceFormula.variable_B);

                descriptions.AddDescription(keyBase(string.Format(SOFT_UPGRADE_PRICE_KEY, generatorConfig.index)), generatorConfig.softUpgradePriceFormula.variable_Base);
                descriptions.AddDescription(keyMultiplier(string.Format(SOFT_UPGRADE_PRICE_KEY, generatorConfig.index)), generatorConfig.softUpgradePriceFormula.variable_Multiplier);
                descriptions.AddDescription(keyVariableA(string.Format(SOFT_UPGRADE_PRICE_KEY, generatorConfig.index)), generatorConfig.softUpgradePriceFormula.variable_A);
                descriptions.AddDescription(keyVariableB(string.Format(SOFT_UPGRADE_PRICE_KEY, generatorConfig.index)), generatorConfig.softUpgradePriceFormula.variable_B);
                
                descriptions.AddDescription(keyBase(string.Format(ELITE_UPGRADE_PRICE_KEY, generatorConfig.index)), generatorConfig.eliteUpgradePriceFormula.variable_Base);
                descriptions.AddDescription(keyMultiplier(string.Format(ELITE_UPGRADE_PRICE_KEY, generatorConfig.index)), generatorConfig.eliteUpgradePriceFormula.variable_Multiplier);
                descriptions.AddDescription(keyVariableA(string.Format(ELITE_UPGRADE_PRICE_KEY, generatorConfig.index)), generatorConfig.eliteUpgradePriceFormula.variable_A);
                descriptions.AddDescription(keyVariableB(string.Format(ELITE_UPGRADE_PRICE_KEY, generatorConfig.index)), generatorConfig.eliteUpgradePriceFormula.variable_B);
            }

            // These global values are registered once, outside the loop. The 25 is an int read
            // with GetInt, 2.0f and 0.25f are read with GetFloat, and both floor changer intervals
            // are ints read with GetInt.
            descriptions.AddDescription(keyGeneratorRequirementBase(), 25);
            descriptions.AddDescription(keyGeneratorSoftUpgradeBoostBase(), 2.0f);
            descriptions.AddDescription(keyGeneratorEliteUpgradeBoostBase(), 0.25f);
            
            descriptions.AddDescription(keyGeneratorsFloorChangerIntervalTap(), 1);
            descriptions.AddDescription(keyGeneratorsFloorChangerIntervalNormal(), 6);
        }

        public override void OnModelDownloaded()
        {
            // GeneratorManager is reinitialized before GeneratorFloorChanger. The floor changer is
            // reached through a static call rather than through Manager.Get.
            Manager.Get<GeneratorManager>().InitFromModel();
            GeneratorFloorChanger.InitFromModel();
        }
        
        public int GetGeneratorRequirementBase()
        {
            return settings.GetInt(keyGeneratorRequirementBase());
        }

        public float GetGeneratorSoftUpgradeBoostBase()
        {
            return settings.GetFloat(keyGeneratorSoftUpgradeBoostBase());
        }

        public float GetGeneratorEliteUpgradeBoostBase()
        {
            return settings.GetFloat(keyGeneratorEliteUpgradeBoostBase());
        }

        public GeneralFormula GetGeneratorIncomeFormula(int index)
        {
            return GetFormula(string.Format(GENERATOR_INCOME_KEY, index));
        }

        /// <summary>
        /// Same shape as GetFormula, but spelled out because the multiplier key carries the extra
        /// .base segment added in FillModelDescription. The other three variables use the plain
        /// price fragment.
        /// </summary>
        public GeneralFormula GetGeneratorPriceFormula(int index)
        {
            GeneralFormula formula = new GeneralFormula();
            formula.variable_Base = settings.GetFloat(keyBase(string.Format(GENERATOR_PRICE_KEY, index)));
            formula.variable_Multiplier = settings.GetFloat(keyMultiplier(string.Format(GENERATOR_PRICE_KEY, index) + ".base"));
            formula.variable_A = settings.GetFloat(keyVariableA(string.Format(GENERATOR_PRICE_KEY, index)));
            formula.variable_B = settings.GetFloat(keyVariableB(string.Format(GENERATOR_PRICE_KEY, index)));
            return formula;
        }
        
        public GeneralFormula GetSoftUpgradePriceFormula(int index)
        {
            return GetFormula(string.Format(SOFT_UPGRADE_PRICE_KEY, index));
        }
        
        public GeneralFormula GetEliteUpgradePriceFormula(int index)
        {
            return GetFormula(string.Format(ELITE_UPGRADE_PRICE_KEY, index));
        }

        /// <summary>
        /// Reads the four variables for one inner fragment such as 3.income or
        /// upgrade.3.elite.price. A new GeneralFormula is built on every call and nothing is
        /// cached, so each call makes four settings lookups.
        /// </summary>
        private GeneralFormula GetFormula(string key)
        {
            GeneralFormula formula = new GeneralFormula();
            formula.variable_Base = settings.GetFloat(keyBase(key));
            formula.variable_Multiplier = settings.GetFloat(keyMultiplier(key));
            formula.variable_A = settings.GetFloat(keyVariableA(key));
            formula.variable_B = settings.GetFloat(keyVariableB(key));
            return formula;
        }
        
        /// <summary>
        /// Tap and normal generators use separate int keys, registered with 1 and 6 respectively.
        /// </summary>
        public int GetFloorChangerIntervalForTapGenerator()
        {
            return settings.GetInt(keyGeneratorsFloorChangerIntervalTap());
        }
        
        public int GetFloorChangerIntervalForNormalGenerator()
        {
            return settings.GetInt(keyGeneratorsFloorChangerIntervalNormal());
        }
    }
}
