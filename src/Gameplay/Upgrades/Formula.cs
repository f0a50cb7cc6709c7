/*
 * Price formulas with four serialized tunable variables. Subclasses override only the GetOutput
 * overloads they support; the others throw NotSupportedException. The protected copy constructor
 * copies all four variables from another formula.
 */
using System;
using UnityEngine;

namespace Gameplay.Upgrades
{
    [Serializable]
    public abstract class Formula
    {
        public virtual double GetOutput(int level) { throw new NotSupportedException(); }
        public virtual double GetOutput(double coins) { throw new NotSupportedException(); }
        public virtual double GetOutput() { throw new NotSupportedException(); }
        public float variable_Base;
        public float variable_Multiplier;
        public float variable_A;
        public float variable_B;

        protected Formula(Formula f)
        {
            variable_A = f.variable_A;
            variable_B = f.variable_B;
            variable_Base = f.variable_Base;
            variable_Multiplier = f.variable_Multiplier;
        }

        protected Formula() { }
    }

    [Serializable]
    public class GeneralFormula : Formula
    {
        /// <summary>
        /// This formula calculate the price based on the variables.
        /// Every formula is different, that's why we created a base and derived from here.
        /// </summary>
        public override double GetOutput(int index)
        {
            // Every term is float arithmetic, widened to double only on return. Example: A=2, B=1,
            // Base=10, Multiplier=1.5 and index 2 give 4 + 1 + 22.5 = 27.5.
            return variable_A * index + variable_B + variable_Base * Mathf.Pow(variable_Multiplier, index);
        }

        public override double GetOutput(double coins)
        {
            throw new NotSupportedException();
        }

        public override double GetOutput()
        {
            throw new NotSupportedException();
        }
    }
}
