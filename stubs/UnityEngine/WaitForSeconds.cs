// Stand-in for UnityEngine.WaitForSeconds (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine to wait a number of seconds of scaled time. The duration never
    /// changes, so one instance can be yielded again and by several coroutines at once.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        /// <summary>
        /// Waits the given scaled seconds.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
