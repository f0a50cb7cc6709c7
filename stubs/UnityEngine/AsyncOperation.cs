// Stand-in for UnityEngine.AsyncOperation (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// Work finishing in a later frame (a scene load): isDone turns true then, progress goes from
    /// 0 to 1. A coroutine can yield it to wait.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>Whether the work is finished.</summary>
        public bool isDone { get; internal set; }

        /// <summary>How far the work is, 0 to 1.</summary>
        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        /// <summary>Whether a loaded scene may be shown as soon as it is ready.</summary>
        public bool allowSceneActivation { get; set; } = true;
    }
}
