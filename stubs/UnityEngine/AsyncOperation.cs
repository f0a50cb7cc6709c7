// Stand-in for UnityEngine.AsyncOperation (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// Work finishing in a later frame (a scene load): isDone turns true then. A coroutine can
    /// yield it to wait.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>Whether the work is finished.</summary>
        public bool isDone { get; internal set; }
    }
}
