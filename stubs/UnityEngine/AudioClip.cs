// Stand-in for UnityEngine.AudioClip (Unity engine, not available here): a sound, described by
// its name and length (no samples).
namespace UnityEngine
{
    /// <summary>
    /// A sound asset: a name and a length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        /// <summary>The length in seconds.</summary>
        public float length { get; set; }

        /// <summary>
        /// A clip of lengthSamples samples at frequency samples a second.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }
}
