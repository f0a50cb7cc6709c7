// Stand-in for UnityEngine.Keyframe (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// A key of an AnimationCurve: a value at a time, with the slopes in and out of it.
    /// </summary>
    public struct Keyframe
    {
        /// <summary>
        /// A key with flat slopes.
        /// </summary>
        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        /// <summary>
        /// A key with the given slopes.
        /// </summary>
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        /// <summary>The time.</summary>
        public float time { get; set; }

        /// <summary>The value.</summary>
        public float value { get; set; }

        /// <summary>The slope coming in.</summary>
        public float inTangent { get; set; }

        /// <summary>The slope going out.</summary>
        public float outTangent { get; set; }
    }
}
