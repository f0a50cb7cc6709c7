using UnityEngine;

namespace Common.Managers.States
{
    /// <summary>
    /// A screen of the game, run by the StateMachineManager: started, updated while on top of the
    /// stack, frozen while another state is on top of it, unfrozen and finished.
    /// </summary>
    public abstract class State : MonoBehaviour
    {
        public virtual void StartState(StartParameter parameter)
        {
        }

        public virtual void UpdateState()
        {
        }

        public virtual void FreezeState()
        {
        }

        public virtual void UnfreezeState()
        {
        }

        public virtual void FinishState()
        {
        }
    }
}
