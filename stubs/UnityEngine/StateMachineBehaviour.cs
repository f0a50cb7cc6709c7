// Stand-in for UnityEngine.StateMachineBehaviour (Unity engine, not available here): a script
// attached to an animator state.
namespace UnityEngine
{
    /// <summary>
    /// A script attached to an animator state (Animator.AddBehaviour); told when the state is
    /// entered and left.
    /// </summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// The state started playing.
        /// </summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        /// <summary>
        /// The state finished playing.
        /// </summary>
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
