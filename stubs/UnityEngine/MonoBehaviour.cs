// Stand-in for UnityEngine.MonoBehaviour (Unity engine, not available here): the base of game
// scripts, with coroutines and string-named invokes.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// The base of game scripts. The engine calls their messages (Awake, OnEnable, Start, Update,
    /// FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy, OnMouseDown, OnMouseUp,
    /// OnApplicationPause, OnApplicationQuit) by name, private or public.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Set once Start has run.
        /// </summary>
        internal bool started;

        /// <summary>
        /// Set while Start waits for the next frame.
        /// </summary>
        internal bool startQueued;

        /// <summary>
        /// Starts a coroutine: runs it to its first yield at once, then resumes it each frame
        /// its yield instruction allows. Fails (null, error logged) on an inactive GameObject.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }

            if (destroyed || owner == null || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }

            return Engine.StartCoroutine(this, routine);
        }

        /// <summary>
        /// Stops a coroutine of this script; a finished or null one is ignored.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.Stop();
            }
        }

        /// <summary>
        /// Stops every coroutine of this script.
        /// </summary>
        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        /// <summary>
        /// Calls the named method after time seconds, then every repeatRate seconds (scaled).
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        /// <summary>
        /// Cancels the pending invokes of the named method.
        /// </summary>
        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }
    }
}
