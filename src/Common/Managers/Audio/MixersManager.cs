using UnityEngine.Audio;

namespace Common.Managers.Audio
{
    /// <summary>
    /// Holds the mixer groups the game's sounds play through.
    /// </summary>
    public class MixersManager : Manager
    {
        public AudioMixerGroup uiMixerGroup;
    }
}
