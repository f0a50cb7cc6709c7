/*
 * A Formula built from a GeneralFormula through the base constructor, adding nothing of its own.
 */
using UnityEngine;
using System;

namespace Gameplay.Upgrades
{
	[Serializable]
	public class TapSoftUpgradeFormula : Formula
	{
		public TapSoftUpgradeFormula(GeneralFormula gf) : base(gf)
		{
		}
	}
}
