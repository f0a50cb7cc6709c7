// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// Facts about an animator state, given to StateMachineBehaviour callbacks.
    /// </summary>
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int hash)
        {
            shortNameHash = hash;
        }

        /// <summary>The hash of the state's name (here: of the trigger that plays it).</summary>
        public int shortNameHash { get; }
    }
}
