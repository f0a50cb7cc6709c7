/*
 * Moves one customer over the navigation mesh and reports when each step ends. EnableAgent
 * registers the agent with CustomersController and resets it. GoToDestination then walks it to a
 * point and Wait hides it for a time. A None, Running or Waiting state allows only one request at
 * a time: FixedUpdate ends a walk on arrival and a coroutine ends a wait, each by calling the
 * stored or given callback. DisableAgent unregisters the agent and deactivates it.
 */
using System;
using System.Collections;
using Gameplay.Customers;
using BrarimexCommon;
using UnityEngine;
using UnityEngine.AI;

namespace Assets.Scripts.Gameplay.Customers
{
    public class CustomerAgentLogic : MonoBehaviour
    {
        private enum AgentState
        {
            None,
            Running,
            Waiting
        }
        private AgentState agentState;
        private NavMeshAgent agent;
        
        private Action onFinish;

        private GameObject graphics;
        private MeshRenderer[] renderers;

        public float minSpeed = 0.5f;
        public float maxSpeed = 0.9f;

        public void SetPosition(Vector3 position)
        {
            transform.position = position;
        }

        public void GoToDestination(Vector3 destination, Action onFinish)
        {
            // A busy agent does not queue the new request; that request's callback runs at once
            // instead.
            if (agentState != AgentState.None)
            {
                Invoke(onFinish);
                return;
            }
            // Off the mesh no destination is set, so the request also finishes at once.
            if (!agent.isOnNavMesh)
            {
                Invoke(onFinish);
                return;
            }

            graphics.SetActive(true);
            
            this.onFinish = onFinish;
            
            // EnableAgent stopped the agent; a new destination does not resume it on its own.
            agent.Resume();
            agent.destination = destination;

            agentState = AgentState.Running;
        }

        public void Wait(WaitForSeconds time, Action onFinish)
        {
            if (agentState != AgentState.None)
            {
                Invoke(onFinish);
                return;
            }

            // The graphics stay hidden for the whole wait; GoToDestination shows them again.
            graphics.SetActive(false);
            
            agentState = AgentState.Waiting;

            StartCoroutine(DoActionAfterTime(time, onFinish));
        }

        public void SetSharedMaterial(Material material)
        {
            foreach (var r in renderers)
            {
                r.material = material;
            }
        }

        public bool IsFree()
        {
            // An inactive GameObject counts as free whatever its state.
            return agentState == AgentState.None || !IsActive();
        }

        public bool IsActive()
        {
            return gameObject.IsActive();
        }

        public void EnableAgent(Vector3 pos)
        {
            CustomersController.get.RegisterAgent(this);
            
            gameObject.SetActive(true);
            
            StopAllCoroutines();
            agent.Stop();
            agent.ResetPath();
            
            SetPosition(pos);
            
            onFinish = null;
            agentState = AgentState.None;
            
            // Random.Range with floats can return either bound, so the speed lies from 0.5 to 0.9
            // with the default fields.
            agent.speed = UnityEngine.Random.Range(minSpeed, maxSpeed); 
        }

        public void DisableAgent(Vector3 pos)
        {
            CustomersController.get.UnregisterAgent(this);

            StopAllCoroutines();
            
            // Stop and ResetPath run here only while on the mesh; EnableAgent calls them without
            // this check.
            if (agent.isOnNavMesh)
            {
                agent.Stop();
                agent.ResetPath();
            }

            SetPosition(pos);
            
            onFinish = null;
            agentState = AgentState.None;
            
            gameObject.SetActive(false);
        }

        private void Awake()
        {
            agent = GetComponent<NavMeshAgent>();
            agent.updatePosition = true;
            
            agentState = AgentState.None;
            
            // The first child is taken as the graphics that walks show and waits hide.
            graphics = transform.GetChild(0).gameObject;
            renderers = GetComponentsInChildren<MeshRenderer>();
        }

        private void FixedUpdate()
        {
            if (agentState != AgentState.Running)
            {
                return;
            }

            // While the path is still being computed, remainingDistance is not yet valid.
            if (agent.pathPending)
            {
                return;
            }
            
            if (!agent.isOnNavMesh)
            {
                return;
            }
            
            if (agent.remainingDistance > agent.stoppingDistance)
            {
                return;
            }
            
            // An agent within stopping distance that still has a path and is moving has not yet
            // settled. For example, a velocity of (0.2, 0, 0) has sqrMagnitude 0.04, which is
            // below 0.1, so the walk ends.
            if(agent.hasPath && Math.Abs(agent.velocity.sqrMagnitude) >= 0.1f)
            {
                return;
            }

            agentState = AgentState.None;
            
            // Cleared before the call, so a callback that starts the next walk keeps its own.
            Action arrived = onFinish;
            onFinish = null;
            
            Invoke(arrived);
        }

        private IEnumerator DoActionAfterTime(WaitForSeconds time, Action action)
        {
            yield return time;
            
            // The state is reset before the callback, so the callback may start the next walk or
            // wait.
            agentState = AgentState.None;
            Invoke(action);
        }

        private void Invoke(Action action)
        {
            if (action != null)
            {
                action();
            }
            else
            {
                // With no callback, the state is set to None instead. Through the early returns in
                // GoToDestination and Wait, this also clears a busy agent's state.
                agentState = AgentState.None;
            }
        }
    }
}
