using System;
using UnityEngine;

namespace Common.Managers.Audio
{
    /// <summary>
    /// Holds the game's sound clips and finds them by name.
    /// </summary>
    public class ClipsManager : Manager
    {
        public AudioClip[] clips = new AudioClip[0];

        /// <summary>
        /// The clip named soundName (case ignored), or null when there is none.
        /// </summary>
        public AudioClip GetClipFor(string soundName)
        {
            foreach (AudioClip clip in clips)
            {
                if (clip != null && string.Equals(clip.name, soundName, StringComparison.OrdinalIgnoreCase))
                {
                    return clip;
                }
            }

            return null;
        }
    }
}
