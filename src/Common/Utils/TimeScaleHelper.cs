using UnityEngine;

namespace Common.Utils
{
    /// <summary>
    /// Sets the game speed; 1 is normal.
    /// </summary>
    public static class TimeScaleHelper
    {
        public static float value
        {
            set { Time.timeScale = value; }
        }
    }
}
