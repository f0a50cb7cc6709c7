using Common.Managers;
using UnityEngine;
using UnityEngine.Audio;

namespace Common.Audio
{
    /// <summary>
    /// A sound effect: a clip played once through a mixer group by the SoundsManager.
    /// </summary>
    public class Sound
    {
        public AudioClip clip;
        public AudioMixerGroup mixerGroup;

        /// <summary>
        /// Plays the clip once; nothing without a clip, a SoundsManager, or with sound turned off.
        /// </summary>
        public void Play()
        {
            if (clip == null)
            {
                return;
            }

            SoundsManager soundsManager = Manager.Get<SoundsManager>();
            if (soundsManager == null)
            {
                return;
            }

            soundsManager.PlaySound(this);
        }
    }
}
