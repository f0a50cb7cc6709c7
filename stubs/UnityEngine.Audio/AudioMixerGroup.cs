// Stand-in for UnityEngine.Audio.AudioMixerGroup (Unity engine, not available here).
namespace UnityEngine.Audio
{
    /// <summary>
    /// A channel of the audio mixer that sources play through (a name here).
    /// </summary>
    public class AudioMixerGroup : Object
    {
    }
}
