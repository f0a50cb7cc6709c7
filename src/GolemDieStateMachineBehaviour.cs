/*
 * When the animator leaves this state, deactivates the nearest object upward carrying a
 * NavMeshAgent, or logs a warning when none is found.
 */
using UnityEngine;
using UnityEngine.AI;

public class GolemDieStateMachineBehaviour : StateMachineBehaviour {
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        NavMeshAgent navMeshAgent = animator.transform.GetComponentInParent<NavMeshAgent>();

        if (navMeshAgent != null) {
            navMeshAgent.gameObject.SetActive(false);
        } else {
            Debug.LogWarning("NavMeshAgent not found");
        }
    }
}
