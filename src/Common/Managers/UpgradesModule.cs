/*
 * Registers default price-formula settings for ten upgrade ids and reads them back as
 * GeneralFormula objects. Each id owns four float settings whose names come from the four key
 * builders below. FillModelDescription and GetPriceFormula find the same settings only because
 * both build their names through these same builders, so a changed suffix renames the setting on
 * both sides at once.
 */
using UnityEngine;
using Common.Model;
using Gameplay.Upgrades;
using Common.Managers;
using Gameplay.Achievements;
using Misc;
using States;

namespace Common.Managers
{
	public class UpgradesModule : ModelModule
	{
		/// <summary>
		/// Formula or price for upgrading: base
		/// </summary>
		/// <param name="key">Key.</param>
		string keyPriceFormulaBase(string key)
		{
			// Appends a fixed suffix to the upgrade id, so "soft.tap.upgrade" becomes
			// "soft.tap.upgrade.price.formula.base".
			return "{0}.price.formula.base".Formatted(key);
		}

		/// <summary>
		/// Formula or price for upgrading: baseMultiplier
		/// </summary>
		/// <param name="key">Key.</param>
		string keyPriceFormulaBaseMultiplier(string key)
		{
			// The name extends the base name with ".multiplier", so for "time.wrap.6" it is
			// "time.wrap.6.price.formula.base.multiplier", a separate setting from the plain base.
			return "{0}.price.formula.base.multiplier".Formatted(key);
		}

		/// <summary>
		/// Formula or price for upgrading: variableA
		/// </summary>
		/// <param name="key">Key.</param>
		string keyPriceFormulaVariableA(string key)
		{
			return "{0}.price.formula.variable.a".Formatted(key);
		}

		/// <summary>
		/// Formula or price for upgrading: variableB
		/// </summary>
		/// <param name="key">Key.</param>
		string keyPriceFormulaVariableB(string key)
		{
			return "{0}.price.formula.variable.b".Formatted(key);
		}

		/// <summary>
		/// Declares forty settings, four for each of ten ids, each with its default value. A new
		/// upgrade needs its four lines here, using the same id string that callers later pass to
		/// GetPriceFormula.
		/// </summary>
		public override void FillModelDescription(ModelDescription descriptions)
		{
			// The five time.wrap entries differ only in variable B; their base, multiplier and
			// variable A defaults are all zero.
			descriptions.AddDescription(keyPriceFormulaBase("time.wrap.6"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("time.wrap.6"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("time.wrap.6"),	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("time.wrap.6"),	20.0f);

			descriptions.AddDescription(keyPriceFormulaBase("time.wrap.12"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("time.wrap.12"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("time.wrap.12"),	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("time.wrap.12"),	35.0f);

			descriptions.AddDescription(keyPriceFormulaBase("time.wrap.24"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("time.wrap.24"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("time.wrap.24"),	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("time.wrap.24"),	65.0f);

			descriptions.AddDescription(keyPriceFormulaBase("time.wrap.72"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("time.wrap.72"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("time.wrap.72"),	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("time.wrap.72"),	180.0f);

			descriptions.AddDescription(keyPriceFormulaBase("time.wrap.168"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("time.wrap.168"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("time.wrap.168"),	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("time.wrap.168"),	450.0f);

			descriptions.AddDescription(keyPriceFormulaBase("hard.global.income"), 		0.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("hard.global.income"), 		0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("hard.global.income"),	3.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("hard.global.income"),	5.0f);

			// elite.global.income is the only entry here whose base and multiplier are non-zero
			// while variables A and B both default to zero.
			descriptions.AddDescription(keyPriceFormulaBase("elite.global.income"), 		100.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("elite.global.income"), 		10000.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("elite.global.income"),	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("elite.global.income"),	0.0f);

			descriptions.AddDescription(keyPriceFormulaBase("killing.monsters.income"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("killing.monsters.income"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("killing.monsters.income"),		0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("killing.monsters.income"),	50.0f);

			descriptions.AddDescription(keyPriceFormulaBase("soft.reset.reward.item"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("soft.reset.reward.item"), 	0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("soft.reset.reward.item"),		0.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("soft.reset.reward.item"),	400.0f);

			descriptions.AddDescription(keyPriceFormulaBase("soft.tap.upgrade"), 	1.0f);
			descriptions.AddDescription(keyPriceFormulaBaseMultiplier("soft.tap.upgrade"), 	21.0f);
			descriptions.AddDescription(keyPriceFormulaVariableA("soft.tap.upgrade"),		100.0f);
			descriptions.AddDescription(keyPriceFormulaVariableB("soft.tap.upgrade"),	0.0f);
		}

		public override void OnModelDownloaded()
		{
		}

		/// <summary>
		/// Builds a new GeneralFormula on every call and copies the key's four float settings into
		/// its fields. The key must be an id registered in FillModelDescription, because the
		/// setting names are built the same way on both sides. For "hard.global.income" with the
		/// defaults above, this yields base 0, multiplier 0, A 3 and B 5.
		/// </summary>
		public GeneralFormula GetPriceFormula(string key)
		{
			GeneralFormula generalFormula = new GeneralFormula();

			generalFormula.variable_Base = settings.GetFloat(keyPriceFormulaBase(key));
			generalFormula.variable_Multiplier = settings.GetFloat(keyPriceFormulaBaseMultiplier(key));

			generalFormula.variable_A = settings.GetFloat(keyPriceFormulaVariableA(key));
			generalFormula.variable_B = settings.GetFloat(keyPriceFormulaVariableB(key));

			return generalFormula;
		}
	}
}
