using Common.Audio;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Plays the game's sound effects through its AudioSource and keeps the player's sound
    /// setting in PlayerPrefs.
    /// </summary>
    public class SoundsManager : Manager
    {
        private const string SOUND_ENABLED_KEY = "sound.enabled";

        private AudioSource _audioSource;

        /// <summary>
        /// On by default; every change is stored at once.
        /// </summary>
        public bool soundEnabled
        {
            get { return PlayerPrefs.GetInt(SOUND_ENABLED_KEY, 1) == 1; }
            set { PlayerPrefs.SetInt(SOUND_ENABLED_KEY, value ? 1 : 0); }
        }

        /// <summary>
        /// Uses the AudioSource on this object, adding one when there is none.
        /// </summary>
        public override void Init()
        {
            _audioSource = GetComponent<AudioSource>();
            if (_audioSource == null)
            {
                _audioSource = gameObject.AddComponent<AudioSource>();
                _audioSource.playOnAwake = false;
            }
        }

        /// <summary>
        /// Plays the sound once over whatever is playing, unless sound is turned off.
        /// </summary>
        public void PlaySound(Sound sound)
        {
            if (!soundEnabled || sound.clip == null)
            {
                return;
            }

            _audioSource.outputAudioMixerGroup = sound.mixerGroup;
            _audioSource.PlayOneShot(sound.clip);
        }
    }
}
