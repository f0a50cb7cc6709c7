// Stand-in for UnityEngine.NetworkReachability (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// How the device reaches the internet.
    /// </summary>
    public enum NetworkReachability
    {
        /// <summary>No connection.</summary>
        NotReachable,

        /// <summary>Through the mobile network.</summary>
        ReachableViaCarrierDataNetwork,

        /// <summary>Through WiFi or cable.</summary>
        ReachableViaLocalAreaNetwork
    }
}
