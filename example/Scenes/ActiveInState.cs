using UnityEngine;

namespace Example.Scenes
{
    /// <summary>
    /// What an animation clip that switches a child on or off does, for the states of the scene's
    /// animator controllers.
    /// </summary>
    public class ActiveInState : StateMachineBehaviour
    {
        public string child;
        public bool active;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.transform.Find(child).gameObject.SetActive(active);
        }
    }
}
