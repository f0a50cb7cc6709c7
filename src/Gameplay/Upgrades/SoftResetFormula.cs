/*
 * Computes A·x + B + Base·x^Multiplier from lifetime soft coins, taking the power in single
 * precision.
 */
using UnityEngine;
using System;

namespace Gameplay.Upgrades
{
	[Serializable]
	public class SoftResetFormula : Formula
	{

		public override double GetOutput(double lifeTimeSoftCoins)
		{
			return variable_A * lifeTimeSoftCoins + variable_B + variable_Base * Mathf.Pow((float)lifeTimeSoftCoins, variable_Multiplier);
		}

	}
}
