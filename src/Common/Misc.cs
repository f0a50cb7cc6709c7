using System;

namespace Common
{
    /// <summary>
    /// Small helpers shared by the managers.
    /// </summary>
    public static class Misc
    {
        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        public static int GetTimeStamp()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
