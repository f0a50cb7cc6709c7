/*
 * Drives a generator on a timer. Every config.speed seconds it feeds the generator an input equal
 * to its truncated income. The generator's callbacks pass each input straight to output, and each
 * output becomes input to the generator named by generatorOutputName, chaining one into the next.
 * Clicks and blocking do nothing.
 */
using System.Collections;
using UnityEngine;
using Common.Managers;
using Gameplay.Upgrades.Generator;
using Managers;

namespace Gameplay.Upgrades.GeneratorVisualization
{
	public class AttackerGeneratorVisualization : GeneratorVisualization
	{
		private Generator.Generator _generator;

		public override void Init(string id, string outputName)
		{
			base.Init(id, outputName);

			_generator = Manager.Get<GameManager>().generatorReferences[id].generator;
			_generator.InitGenerator(InputAction, OutputAction);
			StartCoroutine(TriggerGenerator());
		}

		public override void InputAction(int input = 1)
		{
			_generator.TriggerEvent(Generator.Generator.Action.OUTPUT, input);
		}
		public override void OutputAction(int output = 1)
		{
			Manager.Get<GameManager>().generatorReferences[generatorOutputName].generator.TriggerEvent(Generator.Generator.Action.INPUT, output);
		}

		public override void OnMouseDown()
		{

		}

		public override void Block()
		{

		}

		public override void Unblock()
		{

		}

		private IEnumerator TriggerGenerator()
		{
			yield return new WaitForSeconds(_generator.config.speed);

			// Income is cast to int, so fractions are dropped: 2.7 sends 2.
			_generator.TriggerEvent(Generator.Generator.Action.INPUT, (int)_generator.config.GetIncomeAmount());
			StartCoroutine(TriggerGenerator());
		}
	}
}
