// Stand-in for UnityEngine.Time (Unity engine, not available here): the clocks, advanced by
// Engine.Step.
namespace UnityEngine
{
    /// <summary>
    /// Game time (scaled by timeScale) and unscaled time, both advanced by Engine.Step.
    /// realtimeSinceStartup is the unscaled time of the simulation, so tests control it.
    /// </summary>
    public static class Time
    {
        private static float _timeScale = 1f;

        internal static double scaledTime;
        internal static double unscaledTimeDouble;

        /// <summary>
        /// Scaled seconds since the start.
        /// </summary>
        public static float time
        {
            get { return (float)scaledTime; }
        }

        /// <summary>
        /// Unscaled seconds since the start.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)unscaledTimeDouble; }
        }

        /// <summary>
        /// Scaled seconds of the current frame.
        /// </summary>
        public static float deltaTime { get; private set; }

        /// <summary>
        /// Unscaled seconds of the current frame.
        /// </summary>
        public static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// How fast game time runs (0 stops it). Negative values are refused.
        /// </summary>
        public static float timeScale
        {
            get { return _timeScale; }
            set
            {
                if (value < 0f)
                {
                    Debug.LogError("Time.timeScale can't be negative.");
                    return;
                }

                _timeScale = value;
            }
        }

        /// <summary>
        /// The physics step length (FixedUpdate runs once a frame here).
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>
        /// The number of frames played.
        /// </summary>
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * _timeScale;
            unscaledTimeDouble += dt;
            scaledTime += (double)dt * _timeScale;
        }

        internal static void Reset()
        {
            _timeScale = 1f;
            scaledTime = 0;
            unscaledTimeDouble = 0;
            deltaTime = 0;
            unscaledDeltaTime = 0;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
