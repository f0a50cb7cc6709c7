/*
 * Builds an id-keyed table of the serialized generator configs, restores their levels from
 * PlayerPrefs, then fills in formulas and upgrade bases from the model. Init must run before
 * InitFromModel, because the model lookups use the index that LoadPrefs assigns.
 * UpdateGeneratorsStatus fires one of two events depending on whether any generator's output is
 * blocked by an intruder. Levels are saved back when the app pauses or quits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay;
using Gameplay.Upgrades;
using UnityEngine;

namespace Common.Managers
{
    public class GeneratorManager : Manager
    {
        [SerializeField]  private GeneratorConfig[] generatorConfigs;

        public Action OnAnyGeneratorBecomeBlocked;
        public Action OnEveryGeneratorsBecomeUnblocked;

        public Dictionary<string, GeneratorConfig> configs = new Dictionary<string, GeneratorConfig>();

        public override void Init()
        {
            foreach (GeneratorConfig config in generatorConfigs)
            {
                // Duplicate ids make Add throw, so every config id must be unique.
                configs.Add(config.id, config);
            }

            LoadPrefs();
        }

        public void InitFromModel()
        {
            ModelManager modelManager = Get<ModelManager>();

            foreach(GeneratorConfig config in configs.Values)
            {
                // Upgrade bases are the same for every generator; formulas are looked up per
                // generator by index.
                config.upgradeRequirementBase = modelManager.generatorsModule.GetGeneratorRequirementBase();
                config.softUpgradeBoostBase = modelManager.generatorsModule.GetGeneratorSoftUpgradeBoostBase();
                config.eliteUgradeBoostBase = modelManager.generatorsModule.GetGeneratorEliteUpgradeBoostBase();
                config.incomeFormula = modelManager.generatorsModule.GetGeneratorIncomeFormula(config.index);
                config.softGeneratorPriceFormula = modelManager.generatorsModule.GetGeneratorPriceFormula(config.index);
                config.softUpgradePriceFormula = new SoftUpgradeFormula(modelManager.generatorsModule.GetSoftUpgradePriceFormula(config.index));
                config.eliteUpgradePriceFormula = modelManager.generatorsModule.GetEliteUpgradePriceFormula(config.index);
            }
        }

        public void UpdateGeneratorsStatus()
        {
            // One of the two events fires on every call, not only when the blocked state changes;
            // the null checks skip events with no subscribers.
            if (IsAnyGeneratorBlocked())
            {
                if(OnAnyGeneratorBecomeBlocked != null)
                {
                    OnAnyGeneratorBecomeBlocked();
                }
            }
            else
            {
                if(OnEveryGeneratorsBecomeUnblocked != null)
                {
                    OnEveryGeneratorsBecomeUnblocked();
                }
            }
        }

        private bool IsAnyGeneratorBlocked()
        {
            return generatorConfigs.Any(config => config.blockedOutputByIntruder);
        }

        private void LoadPrefs()
        {
            int i = 0;
            foreach (GeneratorConfig config in configs.Values)
            {
                // Index is the position in configs enumeration; saved keys use it rather than the
                // id, so Save and Load must enumerate in the same order for values to land on the
                // same generator.
                config.index = i;
                // The serialized value is the fallback when no key is stored yet.
                config.level = PlayerPrefs.GetInt("generator.config.level." + i, config.level);
                config.eliteUpgradeLevel = PlayerPrefs.GetInt("generator.config.elite.upgrade.level." + i, config.eliteUpgradeLevel);
                config.softUpgradeLevel = PlayerPrefs.GetInt("generator.config.soft.upgrade.level." + i, config.softUpgradeLevel);
                if (config.level > 0)
                {
                    // A generator that has been built at least once stops being free.
                    config.isForFree = false;
                }
                i++;
            }
        }

        private void SavePrefs()
        {
            int i = 0;
            foreach (GeneratorConfig config in configs.Values)
            {
                PlayerPrefs.SetInt("generator.config.level." + i, config.level);
                PlayerPrefs.SetInt("generator.config.elite.upgrade.level." + i, config.eliteUpgradeLevel);
                PlayerPrefs.SetInt("generator.config.soft.upgrade.level." + i, config.softUpgradeLevel);
                i++;
            }
        }

        void OnApplicationPause(bool paused)
        {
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
