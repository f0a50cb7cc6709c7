// Stand-in for UnityEngine.UnityException (Unity engine, not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// An error raised by the engine.
    /// </summary>
    public class UnityException : Exception
    {
        /// <summary>
        /// An engine error with a message.
        /// </summary>
        public UnityException(string message) : base(message)
        {
        }
    }
}
