/*
 * Ticks a generator with one unit of input every config.speed seconds, and each input at once
 * triggers the generator's output. That output triggers output on the generator named by
 * generatorOutputName. A click also triggers output directly, while blocking is ignored.
 */
using System.Collections;
using UnityEngine;
using Common.Managers;
using Gameplay.Upgrades.Generator;
using Managers;

namespace Gameplay.Upgrades.GeneratorVisualization
{
	public class AutoClaimerGeneratorVisualization : GeneratorVisualization
	{
		private Generator.Generator _generator;

		public override void Init(string id, string outputName)
		{
			base.Init(id, outputName);

			_generator = Manager.Get<GameManager>().generatorReferences[id].generator;
			_generator.InitGenerator(InputAction, OutputAction);
			StartCoroutine(TriggerGenerator());
		}

		/// <summary>
		/// The input amount is ignored; one output is triggered each time.
		/// </summary>
		public override void InputAction(int input = 1)
		{
			_generator.TriggerEvent(Generator.Generator.Action.OUTPUT, 1);
		}
		public override void OutputAction(int output = 1)
		{
			Manager.Get<GameManager>().generatorReferences[generatorOutputName].generator.TriggerEvent(Generator.Generator.Action.OUTPUT, 1);
		}

		public override void OnMouseDown()
		{
			_generator.TriggerEvent(Generator.Generator.Action.OUTPUT, 1);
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

			_generator.TriggerEvent(Generator.Generator.Action.INPUT, 1);
			StartCoroutine(TriggerGenerator());
		}
	}
}
