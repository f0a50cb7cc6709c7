// Stand-in for UnityEngine.Events.UnityEvent<T0> (Unity engine, not available here).
namespace UnityEngine.Events
{
    /// <summary>
    /// An event with one argument (Slider.onValueChanged, Toggle.onValueChanged, the game's
    /// GeneratorEvent).
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Adds a listener; the same one added twice runs twice.
        /// </summary>
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        /// <summary>
        /// Removes a listener (every time it was added).
        /// </summary>
        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.RemoveAll(listener => listener.Equals(call));
        }

        /// <summary>
        /// Runs every listener with the argument, in the order added.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in Snapshot())
            {
                listener(arg0);
            }
        }
    }
}
