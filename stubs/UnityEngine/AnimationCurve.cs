// Stand-in for UnityEngine.AnimationCurve (Unity engine, not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A value over time given by keys, sorted by time. Between two keys the curve follows their
    /// slopes (cubic Hermite, as Unity does; Linear makes straight lines); before the first key
    /// and after the last it keeps their values.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] _keys;

        /// <summary>
        /// A curve through the given keys.
        /// </summary>
        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>
        /// The keys, sorted by time (a copy).
        /// </summary>
        public Keyframe[] keys
        {
            get { return (Keyframe[])_keys.Clone(); }
            set
            {
                _keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        /// <summary>
        /// A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).
        /// </summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        /// <summary>
        /// The curve's value at a time.
        /// </summary>
        public float Evaluate(float time)
        {
            if (_keys.Length == 0)
            {
                return 0f;
            }

            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }

            Keyframe last = _keys[_keys.Length - 1];
            if (time >= last.time)
            {
                return last.value;
            }

            int i = 1;
            while (_keys[i].time < time)
            {
                i++;
            }

            Keyframe a = _keys[i - 1];
            Keyframe b = _keys[i];
            float span = b.time - a.time;
            if (span <= 0f)
            {
                return b.value;
            }

            float t = (time - a.time) / span;
            float t2 = t * t;
            float t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value
                + (t3 - 2f * t2 + t) * span * a.outTangent
                + (-2f * t3 + 3f * t2) * b.value
                + (t3 - t2) * span * b.inTangent;
        }
    }
}
