/*
 * Holds one generator's serialized tuning and live progress, such as its level and its soft and
 * elite upgrade levels. From these it works out the income per cycle, the prices of the next
 * purchases, and localization keys with fallback text. Setting level through the property notifies
 * onLevelChanged subscribers. Income multiplies the level-based formula by both upgrade boosts and
 * by three global multipliers. Those multipliers come from a CurrencyManager that is fetched on
 * first use, so it must be registered before income is first requested.
 */
using Common.Managers;
using System;
using UnityEngine;

namespace Gameplay.Upgrades
{
	[Serializable]
	public class GeneratorConfig
	{
		[HideInInspector]
		public int index;
		public string id;
		public Sprite icon;
		/// <summary>
		/// Backing store for level; writing it directly skips the onLevelChanged notification.
		/// </summary>
		private int _level;
		public int softUpgradeLevel;
		[HideInInspector]
		public int upgradeRequirementBase;
		public int eliteUpgradeLevel;
		public GeneralFormula incomeFormula;
		public float speed = 1f;
		public GeneralFormula softGeneratorPriceFormula;
		public SoftUpgradeFormula softUpgradePriceFormula;
		public GeneralFormula eliteUpgradePriceFormula;
		public string generateResourceName;
		public bool isForFree;
		public bool upgradeable = true;
		[HideInInspector]
		public float eliteUgradeBoostBase;
		[HideInInspector]
		public float softUpgradeBoostBase;
		[HideInInspector]
		public bool blockedOutputByIntruder;

		public Action<int> onLevelChanged;

		private CurrencyManager _currencyM;

		public string defaultNameOverride;

		public string defaultUpgradeDescriptionOverride;

		public string defaultEliteUpgradeDescriptionOverride;

		public int level
		{
			get
			{
				return _level;
			}
			set
			{
				// Only a real change notifies, so assigning the same level twice raises one event.
				if (value != _level)
				{
					_level = value;
					InvokeLevelChanged();
				}
			}
		}
		public int upgradeRequirement
		{
			get
			{
				// Example: upgradeRequirementBase 25 gives 25 at softUpgradeLevel 0 and 50 at
				// softUpgradeLevel 1.
				return (softUpgradeLevel + 1) * upgradeRequirementBase;
			}
		}
		public string generatorNameTranslationKey
		{
			get
			{
				// Keys count from 1 while index counts from 0, so index 0 gives generator.name.1.
				return $"generator.name.{index + 1}";
			}
		}
		public string generatorNameTranslationDefaultText
		{
			get
			{
				if (!string.IsNullOrEmpty(defaultNameOverride))
				{
					return defaultNameOverride;
				}
				return $"Generator{index + 1}";
			}
		}
		public string upgradeDescriptionTranslationKey
		{
			get
			{
				return $"generator.upgrade.description.{index + 1}";
			}
		}
		public string upgradeDescriptionTranslationDefaultText
		{
			get
			{
				if (!string.IsNullOrEmpty(defaultUpgradeDescriptionOverride))
				{
					return defaultUpgradeDescriptionOverride;
				}
				return $"Default upgrade description of {generatorNameTranslationDefaultText}";
			}
		}
		public string eliteUpgradeDescriptionTranslationKey
		{
			get
			{
				return $"generator.elite.upgrade.description.{index + 1}";
			}
		}
		public string eliteUpgradeDescriptionTranslationDefaultText
		{
			get
			{
				if (!string.IsNullOrEmpty(defaultEliteUpgradeDescriptionOverride))
				{
					return defaultEliteUpgradeDescriptionOverride;
				}
				return $"Default elite upgrade description of {generatorNameTranslationDefaultText}";
			}
		}

		private CurrencyManager CurrencyManager
		{
			get
			{
				if (_currencyM == null) //there is no local CurrencyManager reference
				{
					_currencyM = Manager.Get<CurrencyManager>();
				}
				return _currencyM;
			}
		}
		public double GetIncomeAmount()
		{
			// Example: a formula output of 100, eliteUpgradeLevel 2 with boost base 0.5 (×2),
			// softUpgradeLevel 1 with base 0.25 (×1.25) and global multipliers of 1 give 250.
			return incomeFormula.GetOutput(level) *
				(1 + eliteUpgradeLevel * eliteUgradeBoostBase) *
				(1 + softUpgradeLevel * softUpgradeBoostBase) *
				CurrencyManager.productionBoost *
				CurrencyManager.globalIncomeMultiplier *
				CurrencyManager.eliteCoinsProductionBoost;

		}
		public double GetGeneratorPriceForNextLevel()
		{
			return softGeneratorPriceFormula.GetOutput(level);
		}
		public double GetSoftUpgradePriceForNextLevel()
		{
			// The soft upgrade is priced from what the generator would cost at the level that
			// unlocks it, then scaled by the upgrade formula.
			double generatorCost = softGeneratorPriceFormula.GetOutput(upgradeRequirement);

			return softUpgradePriceFormula.GetOutput(generatorCost);
		}
		public double GetEliteUpgradePriceForNextLevel()
		{
			return eliteUpgradePriceFormula.GetOutput(eliteUpgradeLevel);
		}

		public void InvokeLevelChanged()
		{
			if (onLevelChanged != null)
			{
				onLevelChanged.Invoke(_level);
			}
		}
	}
}
