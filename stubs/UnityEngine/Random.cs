// Stand-in for UnityEngine.Random (Unity engine, not available here): the engine's global random
// numbers, seedable.
namespace UnityEngine
{
    /// <summary>
    /// Global random numbers; InitState(seed) makes them repeatable.
    /// </summary>
    public static class Random
    {
        private static System.Random _random = new System.Random();

        /// <summary>
        /// Restarts the sequence from a seed.
        /// </summary>
        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>
        /// A number from 0 to 1, both included.
        /// </summary>
        public static float value
        {
            get { return _random.Next(0, 16777217) / 16777216f; }
        }

        /// <summary>
        /// A number from min to max, both included.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        /// <summary>
        /// A whole number from min (included) to max (excluded); min if max is not above min.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
        }
    }
}
