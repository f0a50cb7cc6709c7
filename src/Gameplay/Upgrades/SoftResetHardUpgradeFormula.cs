using UnityEngine;
using System;

namespace Gameplay.Upgrades
{
	[Serializable]
	public class SoftResetHardUpgradeFormula : Formula
	{
		/// <summary>
		/// Constant price, the same whatever the level.
		/// </summary>
		public override double GetOutput()
		{
			return variable_B; //var_B represents the baseCost of elite upgrade prices.
		}

	}
}
