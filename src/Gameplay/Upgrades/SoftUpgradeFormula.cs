/*
 * Prices a soft upgrade as variable_B times a generator price; for example, B of 3 on a price of
 * 200 gives 600.
 */
using UnityEngine;
using System;

namespace Gameplay.Upgrades
{
	[Serializable]
	public class SoftUpgradeFormula : GeneralFormula
	{
		public SoftUpgradeFormula(Formula gf)
		{
			variable_Base = gf.variable_Base;
			variable_Multiplier = gf.variable_Multiplier;
			variable_A = gf.variable_A;
			variable_B = gf.variable_B;
		}

		public override double GetOutput(double generatorPrice)
		{
			return variable_B * generatorPrice;
		}
	}
}
