/*
 * Drives a single intruder. A NavMeshAgent walks it from the holder's spawn point to its
 * destination, and on arrival it disables the agent, plays a block animation and blocks the
 * holder's generator visualization. While the agent stays disabled, every physics tick blocks the
 * visualization again, until a kill unblocks it and drops the reference. Tapping the intruder, or
 * calling TutorialKill, runs the kill path, which adds one to the shop's NPC tap count and reports
 * to IntrudersManager.
 */
using System;
using Common.Managers;
using Gameplay.Upgrades.GeneratorVisualization;
using Managers;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

namespace Gameplay.Intruders
{
    public class IntruderLogic : MonoBehaviour
    {
        private NavMeshAgent _agent;
        private Transform _destination;
        private GeneratorVisualization _generatorVisualization;
        private IntrudersManager _intrudersManager;
        private Animator _animator;

        private bool _intruderKilled = false;

        private void Awake()
        {
            _agent = GetComponent<NavMeshAgent>();
            _animator = GetComponentInChildren<Animator>();
        }

        /// <summary>
        /// Resets the agent and the kill flag, so an object that was killed earlier can be
        /// initialized and sent out again. The position is set before activation and before the
        /// destination, so the path starts from the spawn point. intruderDestinationTransform has
        /// no null check and must be set.
        /// </summary>
        public void Init(IntrudersManager intrudersManager, GeneratorHolder generatorHolder)
        {
            _agent.enabled = true;
            _agent.updatePosition = true;
            _intruderKilled = false;
            
            _intrudersManager = intrudersManager;
            _generatorVisualization = generatorHolder.GetComponentInChildren<GeneratorVisualization>();

            if (generatorHolder.intruderSpawnTransform != null)
            {
                transform.position = generatorHolder.intruderSpawnTransform.position;
            }
            
            gameObject.SetActive(true);
            SetDestination(generatorHolder.intruderDestinationTransform.transform);
        }

        private void FixedUpdate()
        {
            if (_agent.enabled == false)
            {
                if (_generatorVisualization)
                {
                    _generatorVisualization.Block();
                }
                return;
            }

            // Arrival needs three things: a finished path request, a remaining distance within the
            // stopping distance, and either no path or a squared speed below 0.1.
            if(_agent.pathPending)
                return;

            if(_agent.remainingDistance > _agent.stoppingDistance)
                return;

            if (_agent.hasPath && Math.Abs(_agent.velocity.sqrMagnitude) >= 0.1f)
                return;
            
            BlockGenerator();
        }

        private void SetDestination(Transform destination)
        {
            _destination = destination;
            _agent.destination = _destination.position;
        }

        private void BlockGenerator()
        {
            _agent.enabled = false;
            _animator.SetTrigger("BlockGenerator");
            _generatorVisualization.Block();
        }

        private void KillIntruder(bool softReset = false)
        {
            Manager.Get<ShopManager>().tapsNpcsCount += 1;
            _intruderKilled = true;
            _agent.enabled = false;
            _animator.SetTrigger("Die");
            _intrudersManager.IntruderKilled(this);
            if ( _agent.enabled == true)
            {
                return;
            }

            // Unblocking and clearing the reference stops the disabled-agent branch in FixedUpdate
            // from blocking the generator again.
            if (_generatorVisualization != null)
            {
                _generatorVisualization.Unblock();
                _generatorVisualization = null;
            }
        }

        private void OnMouseDown()
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            
            if (_intruderKilled == false)
            {
                KillIntruder();
            }
        }

        public void TutorialKill()
        {
            KillIntruder();
        }
    }
}
