// Stand-in for UnityEngine.Debug (Unity engine, not available here): the log, written to standard
// output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Writes log lines to standard output: messages as they are, warnings and errors with a
    /// "Warning: " / "Error: " prefix.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Logs a message.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        /// <summary>
        /// Logs an error.
        /// </summary>
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// Logs an exception with its stack.
        /// </summary>
        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }
}
