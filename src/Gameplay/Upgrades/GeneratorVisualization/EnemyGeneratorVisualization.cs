/*
 * Runs a generator whose hit points equal its configured income. Init hands InputAction and
 * OutputAction to the generator looked up by id, then a self-restarting coroutine raises an INPUT
 * event every config.speed seconds, and a mouse click raises one too. Each input lowers hp; once
 * it reaches zero an OUTPUT event is raised, which pays soft currency and restores hp.
 */
using System.Collections;
using Common.Managers;
using Gameplay.Upgrades.Generator;
using UnityEngine;

namespace Gameplay.Upgrades.GeneratorVisualization
{
    public class EnemyGeneratorVisualization : GeneratorVisualization
    {
        public int hp;
        private Generator.Generator _generator;

        public EnemyGeneratorVisualization()
        {
        }

        private bool IsDead => hp <= 0;

        public override void Init(string id, string outputName)
        {
            base.Init(id, outputName);

            _generator = Manager.Get<Managers.GameManager>().generatorReferences[id].generator;
            _generator.InitGenerator(InputAction, OutputAction);
            // The income is truncated for hp, e.g. an income of 5.7 gives 5 hp, so five
            // single-point inputs come before output.
            hp = (int) _generator.config.GetIncomeAmount();

            StartCoroutine(TriggerGenerator());
        }

        public override void InputAction(int input = 1)
        {
            hp -= input;

            if (IsDead)
                _generator.TriggerEvent(Generator.Generator.Action.OUTPUT);
        }

        public override void OutputAction(int output = 1)
        {
            // Payment uses the untruncated income, while hp is reset to its truncated value.
            Manager.Get<CurrencyManager>().AddSoft(_generator.config.GetIncomeAmount());
            hp = (int) _generator.config.GetIncomeAmount();
        }

        public override void OnMouseDown()
        {
            _generator.TriggerEvent(Generator.Generator.Action.INPUT);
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
            _generator.TriggerEvent(Generator.Generator.Action.INPUT);
            // The coroutine starts a fresh copy of itself rather than looping, and speed is
            // re-read on every cycle.
            StartCoroutine(TriggerGenerator());
        }
    }
}
