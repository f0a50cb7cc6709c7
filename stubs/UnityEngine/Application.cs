// Stand-in for UnityEngine.Application (Unity engine, not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// The running application: an Android phone on WiFi. platform and internetReachability can
    /// be set (by the example or a test) to try other cases.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>
        /// How the device reaches the internet.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Opens an address (printed as "[OpenURL] address").
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
        }
    }
}
