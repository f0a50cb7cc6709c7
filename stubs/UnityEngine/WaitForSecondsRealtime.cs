// Stand-in for UnityEngine.WaitForSecondsRealtime (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine to wait a number of seconds of unscaled time.
    /// </summary>
    public class WaitForSecondsRealtime : YieldInstruction
    {
        /// <summary>
        /// The seconds to wait.
        /// </summary>
        public float waitTime { get; set; }

        /// <summary>
        /// Waits the given unscaled seconds.
        /// </summary>
        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }
    }
}
