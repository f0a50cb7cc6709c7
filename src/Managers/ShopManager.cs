using System;
using System.Linq;
using Common.Managers;
using Gameplay.Upgrades;
using Gameplay.Upgrades.Generator;
using UnityEngine;

namespace Managers
{
    /// <summary>
    /// Tracks generator purchases, upgrades, shaft progress and soft resets, and saves its counters
    /// in PlayerPrefs.
    /// </summary>
    public class ShopManager : Manager
    {
        public GenericUpgrade[]   softUpgrades;
        public GenericUpgrade[]   hardUpgrades;
        public GenericUpgrade[]   eliteUpgrades;

        public int                mineShaftLevel;
        public float              mineShaftLevelProgress;
        public int                killingMonstersHardUpgradeLevel;
        public int                globalIncomeHardUpgradeLevel;
        public int                globalIncomeEliteUpgradeLevel;

        public int                softResetCount               { get; private set; }
        public int                tapsGeneratorCount           { get; set; }
        public int                tapsNpcsCount                { get; set; }

        private CurrencyManager   _currencyManager;
        private StatsManager      _statsManager;
        private AchievementManager _achievementManager;
        private GameManager       _gameManager;

        public Action             onSoftReset;

        public override Type[] GetDependencies()
        {
            return new []
                   {
                       typeof(CurrencyManager),
                       typeof(StatsManager),
                       typeof(AchievementManager),
                       typeof(GameManager),
                   };
        }

        /*!
         * \brief Anything that requires short of initialization on game load goes under here.
         * \warning Do not attempt to take a hold of an existing Manager on start. Refer to the Init method for that.
         */
        public override void Init()
        {
            _currencyManager    = Get<CurrencyManager>();
            _statsManager       = Get<StatsManager>();
            _achievementManager = Get<AchievementManager>();
            _gameManager        = Get<GameManager>();

            LoadPrefs();
        }

        /*!
         * \brief Buys the next level of the generator specified by the _id_ parameter.
         * \param id The ID of the entity in the clickers.json.
         * \remarks If no more levels rezmian, or the Player doesn't have the necessary funds, the generator
         * or the funds will NOT be upgraded.
         */
        public void BuyGenerator(string id)
        {
            Generator generator = _gameManager.generatorReferences[id].generator;

            // A free generator skips both the price check and the charge, so it can be bought with
            // no funds.
            if (_currencyManager.softCoins < generator.config.GetGeneratorPriceForNextLevel()
                && generator.config.isForFree == false)
                return; // If the player cannot afford the upgrade, we don't care

            if (generator.config.isForFree == false)
            {
                // Otherwise, subtract them from his funds and spawn a new one.
                _currencyManager.AddSoft(-generator.config.GetGeneratorPriceForNextLevel());
            }

            // A level of zero means the generator is not in the scene yet, so only the first
            // purchase spawns it and ends its free status.
            if(generator.config.level == 0)
            {
                _gameManager.SpawnGenerator(id);
                generator.config.isForFree = false;
                _achievementManager.RegisterEvent(AchievementType.BoughtAllGenerators, 1);
            }

            // Each bought level adds a tenth of a shaft level, so ten purchases complete one shaft
            // level; float rounding may need an eleventh add before the sum reaches 1.
            mineShaftLevelProgress += 0.1f;
            if (mineShaftLevelProgress >= 1f)
            {
                // Progress is reset to zero rather than reduced by one, so any overshoot past 1 is
                // dropped.
                mineShaftLevelProgress = 0;
                _achievementManager.RegisterEvent(AchievementType.LevelGathered, 1);
                ++mineShaftLevel;
            }

            generator.config.level += 1;
            _achievementManager.RegisterEvent(AchievementType.BoughtXGenerators, 1);
            _currencyManager.UpdateSoftCoinsPerSec();
        }

        /*!
         * \brief Buys an upgrade for the specified generator.
         * \param id The ID of the entity in the clickers.json.
         *
         */
        public void BuyGeneratorSoftUpgrade(string id)
        {
            Generator generator = _gameManager.generatorReferences[id].generator;

            // The soft upgrade stays locked until the generator level reaches its upgrade
            // requirement.
            if (generator.config.upgradeRequirement > generator.config.level)
                return; // Not unlocked yet? Don't care.

            if (_currencyManager.softCoins < generator.config.GetSoftUpgradePriceForNextLevel())
                return;

            _currencyManager.AddSoft(-generator.config.GetSoftUpgradePriceForNextLevel());
            generator.config.softUpgradeLevel++;
            _statsManager.ClickerSoftUpgradeBought(generator.config.id);
            _achievementManager.RegisterEvent(AchievementType.UpgradesAmount, 1);
            _currencyManager.UpdateSoftCoinsPerSec();
        }

        public void BuyGeneratorEliteUpgrade(string id)
        {
            Generator generator = _gameManager.generatorReferences[id].generator;

            // Elite upgrades need at least one bought level of the generator and are paid in elite
            // coins.
            if (generator.config.level <= 0)
                return; // Don't care.

            if (_currencyManager.eliteCoins < generator.config.GetEliteUpgradePriceForNextLevel())
                return;

            _currencyManager.AddElite(-generator.config.GetEliteUpgradePriceForNextLevel());
            generator.config.eliteUpgradeLevel++;
            _statsManager.ClickerEliteUpgradeBought(generator.config.id);
            _achievementManager.RegisterEvent(AchievementType.UpgradesAmount, 1);
            _currencyManager.UpdateSoftCoinsPerSec();
        }

        /*!
         * \brief Resets the generator levels, their soft upgrades and the mine shaft progress,
         * allowing the generators to be bought again.
         */
        public void SoftReset()
        {
            // Only the shaft and hard upgrade keys are cleared; elite income level, reset count
            // and tap counts stay stored.
            PlayerPrefs.DeleteKey("mine.shaft.level");
            PlayerPrefs.DeleteKey("mine.shaft.level.progress");
            PlayerPrefs.DeleteKey("hard.upgrade.killing.monsters.level");
            PlayerPrefs.DeleteKey("hard.upgrade.global.income.level");

            foreach (GeneratorReferences generatorReference in _gameManager.generatorReferences.Values)
            {
                // Elite upgrade levels are left as they are, so they carry over a soft reset.
                generatorReference.generator.config.level = 0;
                if (generatorReference.generator.config.upgradeable)
                    generatorReference.visualizationConfig.generatorPositionHolder.SoftReset();
                generatorReference.generator.config.softUpgradeLevel = 0;
            }

            Get<IntrudersManager>().Reset();

            mineShaftLevel = 0;
            mineShaftLevelProgress = 0;
            // The count lives only in memory until the next pause or quit save.
            ++softResetCount;

            if(onSoftReset != null)
                onSoftReset();
        }

        /// <summary>
        /// Rereads the stored values, dropping any unsaved change made since the last save.
        /// </summary>
        public void ResetProgress()
        {
            LoadPrefs();
        }

        /// <summary>
        /// Every key falls back to zero when nothing is stored, as on a first launch.
        /// </summary>
        private void LoadPrefs()
        {
            mineShaftLevel                  = PlayerPrefs.GetInt("mine.shaft.level", 0);
            mineShaftLevelProgress          = PlayerPrefs.GetFloat("mine.shaft.level.progress", 0);
            killingMonstersHardUpgradeLevel = PlayerPrefs.GetInt("hard.upgrade.killing.monsters.level", 0);
            globalIncomeHardUpgradeLevel    = PlayerPrefs.GetInt("hard.upgrade.global.income.level", 0);
            globalIncomeEliteUpgradeLevel   = PlayerPrefs.GetInt("elite.upgrade.global.income.level", 0);
            softResetCount                  = PlayerPrefs.GetInt("soft.reset.count", 0);
            tapsGeneratorCount              = PlayerPrefs.GetInt("taps.generator.count", 0);
            tapsNpcsCount                   = PlayerPrefs.GetInt("taps.npcs.count", 0);
        }

        /// <summary>
        /// Writes the in-memory values only; the timing of any disk flush is left to Unity.
        /// </summary>
        private void SavePrefs()
        {
            PlayerPrefs.SetInt("mine.shaft.level", mineShaftLevel);
            PlayerPrefs.SetFloat("mine.shaft.level.progress", mineShaftLevelProgress);
            PlayerPrefs.SetInt("hard.upgrade.killing.monsters.level", killingMonstersHardUpgradeLevel);
            PlayerPrefs.SetInt("hard.upgrade.global.income.level", globalIncomeHardUpgradeLevel);
            PlayerPrefs.SetInt("elite.upgrade.global.income.level", globalIncomeEliteUpgradeLevel);
            PlayerPrefs.SetInt("soft.reset.count", softResetCount);
            PlayerPrefs.SetInt("taps.generator.count", tapsGeneratorCount);
            PlayerPrefs.SetInt("taps.npcs.count", tapsNpcsCount);
        }

        /// <summary>
        /// Saves only when going to the background, since resuming has nothing new to store.
        /// </summary>
        private void OnApplicationPause(bool paused)
        {
            if (paused == true)
                SavePrefs();
        }

        private void OnApplicationQuit()
        {
            SavePrefs();
        }

        /// <summary>
        /// The shop's items follow the balances: price and buy button every frame.
        /// </summary>
        private void Update()
        {
            foreach (GenericUpgrade upgrade in softUpgrades.Concat(hardUpgrades).Concat(eliteUpgrades))
                upgrade.UpdateElement();
        }
    }
}
