// Stand-in for UnityEngine.ParticleSystem (Unity engine, not available here): playing state and
// emission rate; no particles are simulated.
namespace UnityEngine
{
    /// <summary>
    /// A particle effect: whether it plays and how many particles a second it emits.
    /// </summary>
    public class ParticleSystem : Component
    {
        private bool _playing;
        private float _rateOverTime = 10f;

        /// <summary>
        /// A number or range for a particle setting (a constant here).
        /// </summary>
        public struct MinMaxCurve
        {
            /// <summary>
            /// A constant value.
            /// </summary>
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            /// <summary>The constant value.</summary>
            public float constant { get; set; }

            /// <summary>A float is a constant curve.</summary>
            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }

        /// <summary>
        /// The emission settings; a copy still drives its system, as in Unity.
        /// </summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system)
            {
                _system = system;
            }

            /// <summary>Particles emitted a second.</summary>
            public MinMaxCurve rateOverTime
            {
                get { return new MinMaxCurve(_system._rateOverTime); }
                set { _system._rateOverTime = value.constant; }
            }

            /// <summary>Particles emitted a second (the old name of rateOverTime).</summary>
            public MinMaxCurve rate
            {
                get { return rateOverTime; }
                set { rateOverTime = value; }
            }
        }

        /// <summary>Whether it starts playing when its object wakes (on by default, as in Unity).</summary>
        public bool playOnAwake { get; set; } = true;

        /// <summary>Whether it is playing.</summary>
        public bool isPlaying
        {
            get { return _playing && gameObject.activeInHierarchy; }
        }

        /// <summary>The emission settings.</summary>
        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        /// <summary>Starts playing.</summary>
        public void Play()
        {
            _playing = true;
        }

        /// <summary>Stops playing.</summary>
        public void Stop()
        {
            _playing = false;
        }

        internal override void OnEngineAwake()
        {
            if (playOnAwake)
            {
                _playing = true;
            }
        }
    }
}
