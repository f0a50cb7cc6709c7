/*
 * Runs a building generator. A looping coroutine sends one input every config.speed seconds, and
 * each input fills generatedAmount up to one income amount and then triggers output. Output pays
 * that amount as the named resource or as soft coins, then resets progress. Blocking sets a flag
 * on the shared config that suppresses payout, refreshes GeneratorManager and fires the animation
 * callbacks. Progress is saved per generator id to PlayerPrefs on pause and quit, and read back in
 * Init.
 */
using System.Collections;
using UnityEngine;
using Common.Managers;
using Gameplay.Upgrades.Generator;
using Managers;
using System;

namespace Gameplay.Upgrades.GeneratorVisualization
{
	public class BuildingGeneratorVisualization : GeneratorVisualization
	{
		/// <summary>
		/// Progress toward the next payout, capped at one GetIncomeAmount.
		/// </summary>
		public double generatedAmount = 0;

		private Generator.Generator _generator;
		private CurrencyManager _currencyManager;
		private GameManager _gameManager;
		private GeneratorManager _generatorManager;
		private IGeneratorUIController _generatorUIController;
		private Action _onBlock;
		private Action _onUnblock;


		public override void Init(string id, string outputName)
		{
			base.Init(id, outputName);

			_currencyManager = Manager.Get<CurrencyManager>();
			_gameManager = Manager.Get<GameManager>();
			_generatorManager = Manager.Get<GeneratorManager>();
			_generator = _gameManager.generatorReferences[id].generator;
			_generator.InitGenerator(InputAction, OutputAction);

			// Must follow the _generator lookup, since the save key is built from its config id.
			LoadPrefs();

			_generatorUIController = GetComponentInParent<GeneratorHolder>().generatorUIController;

			StartCoroutine(TriggerGenerator());
		}

		public override void InputAction(int input = 1)
		{
			// Example with income 10: from 0 the first input adds 10, reaches the cap and outputs.
			// If saved progress of 12 exceeds the current income, the else branch clamps it to 10
			// and outputs.
			if (generatedAmount < _generator.config.GetIncomeAmount())
			{
				generatedAmount += _generator.config.GetIncomeAmount();

				if (generatedAmount >= _generator.config.GetIncomeAmount())
				{
					generatedAmount = _generator.config.GetIncomeAmount();
					_generator.TriggerEvent(Generator.Generator.Action.OUTPUT, 1);
				}
			}
			else
			{
				generatedAmount = _generator.config.GetIncomeAmount();
				_generator.TriggerEvent(Generator.Generator.Action.OUTPUT, 1);
			}
		}

		public override void OutputAction(int output = 1)
		{
			// While blocked, generatedAmount stays full, so each later input goes through the else
			// branch in InputAction and retries the payout.
			if (_generator.config.blockedOutputByIntruder)
			{
				return;
			}

			if (!string.IsNullOrEmpty(_generator.config.generateResourceName))
			{
				_currencyManager.AddResource(_generator.config.generateResourceName, generatedAmount);
			}
			else
			{
				_currencyManager.AddSoft(generatedAmount);
			}

			generatedAmount = 0;
			_generatorUIController.SetProductionProgress(0);
		}

		public override void OnMouseDown()
		{
			//no functionality
		}

		public override void Block()
		{
			_generator.config.blockedOutputByIntruder = true;
			_generatorManager.UpdateGeneratorsStatus();

			if (_onBlock != null)
			{
				_onBlock();
			}
		}
		public override void Unblock()
		{
			_generator.config.blockedOutputByIntruder = false;
			_generatorManager.UpdateGeneratorsStatus();

			if (_onUnblock != null)
			{
				_onUnblock();
			}
		}

		public void RegisterAnimationActions(Action onBlock, Action onUnblock)
		{
			// The delegates are combined, so several listeners can subscribe, and each must
			// unsubscribe with the same methods.
			_onBlock += onBlock;
			_onUnblock += onUnblock;
		}

		public void UnregisterAnimationActions(Action onBlock, Action onUnblock)
		{
			_onBlock -= onBlock;
			_onUnblock -= onUnblock;
		}

		private IEnumerator TriggerGenerator()
		{
			// Input is sent before the first wait, so progress starts on the frame Init runs.
			_generator.TriggerEvent(Generator.Generator.Action.INPUT, 1);
			yield return new WaitForSeconds(_generator.config.speed);
			StartCoroutine(TriggerGenerator());
		}

		private void LoadPrefs()
		{
			generatedAmount = PlayerPrefs.GetString("" + _generator.config.id + ".progress", "0").ToDouble(0d);
		}

		private void SavePrefs()
		{
			if (_generator == null)//littering null checks at this specific block since some gens are not even initialized at all when a user is still new
			{
				return;
			}
			PlayerPrefs.SetString("" + _generator.config.id + ".progress", generatedAmount.ToString());
		}

		void OnApplicationPause(bool paused)
		{
			if (paused)
			{
				SavePrefs();
			}
		}

		void OnApplicationQuit()
		{
			SavePrefs();
		}

		/// <summary>
		/// Clears the block flag so destroying the building doesn't leave the config blocked; a
		/// building that was never inited has nothing to clear.
		/// </summary>
		void OnDestroy()
		{
			if (_generator == null)
			{
				return;
			}
			Unblock();
		}
	}
}
