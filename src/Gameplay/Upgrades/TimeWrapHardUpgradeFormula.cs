/*
 * A formula whose output is its variable_B value, unchanged.
 */
using System;

namespace Gameplay.Upgrades
{
	[Serializable]
	public class TimeWrapHardUpgradeFormula : Formula
	{
		public override double GetOutput()
		{
			return variable_B;
		}
	}
}
