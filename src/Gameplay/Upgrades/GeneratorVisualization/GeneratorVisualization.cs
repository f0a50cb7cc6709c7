/*
 * Base for generator visuals. Init stores the output generator's name, and subclasses define
 * input, output, click and block handling.
 */
using UnityEngine;

namespace Gameplay.Upgrades.GeneratorVisualization
{
	[System.Serializable]
	public abstract class GeneratorVisualization : MonoBehaviour
	{
		[HideInInspector]
		public string generatorOutputName;

		public abstract void InputAction(int input = 1);

		public abstract void OutputAction(int output = 1);

		public virtual void Init(string id, string outputName)
		{
			generatorOutputName = outputName;
		}

		public abstract void OnMouseDown();

		public abstract void Block();
		public abstract void Unblock();
	}
}
