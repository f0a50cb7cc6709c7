// Stand-in for UnityEngine.AudioSource (Unity engine, not available here): plays clips for their
// length in unscaled time; no sound comes out.
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// Plays a clip: isPlaying stays true for the clip's length (forever when looping) in
    /// unscaled time, or until disabling or deactivating.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float _volume = 1f;
        private double _playingUntil;
        private double _oneShotsUntil;

        /// <summary>The clip Play plays.</summary>
        public AudioClip clip { get; set; }

        /// <summary>The mixer channel it plays through.</summary>
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>Whether Play repeats the clip.</summary>
        public bool loop { get; set; }

        /// <summary>Whether it plays its clip when its object wakes.</summary>
        public bool playOnAwake { get; set; } = true;

        /// <summary>The volume, 0 to 1.</summary>
        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        /// <summary>Whether a clip is playing.</summary>
        public bool isPlaying
        {
            get
            {
                if (!enabled || gameObject == null || !gameObject.activeInHierarchy)
                {
                    _playingUntil = 0;
                    _oneShotsUntil = 0;
                    return false;
                }

                double now = Time.unscaledTimeDouble;
                return now < _playingUntil || now < _oneShotsUntil;
            }
        }

        /// <summary>
        /// Plays the clip from the start (nothing without a clip).
        /// </summary>
        public void Play()
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }

            _playingUntil = loop ? double.PositiveInfinity : Time.unscaledTimeDouble + clip.length;
        }

        /// <summary>
        /// Plays a clip once over whatever is playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>
        /// Plays a clip once over whatever is playing, at a volume scale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }

            double end = Time.unscaledTimeDouble + clip.length;
            if (end > _oneShotsUntil)
            {
                _oneShotsUntil = end;
            }
        }

        /// <summary>
        /// As in Unity, a play-on-awake source plays each time it is enabled on an active object.
        /// </summary>
        internal override void OnEngineEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }
    }
}
