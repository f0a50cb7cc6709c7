// Stand-in for UnityEngine.Events.UnityEvent (Unity engine, not available here).
namespace UnityEngine.Events
{
    /// <summary>
    /// An event without arguments (Button.onClick).
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Adds a listener; the same one added twice runs twice.
        /// </summary>
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>
        /// Runs every listener, in the order added.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction listener in Snapshot())
            {
                listener();
            }
        }
    }
}
