// Stand-in for UnityEngine.Texture (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// The base of images.
    /// </summary>
    public class Texture : Object
    {
        /// <summary>The width in pixels.</summary>
        public virtual int width { get; set; }

        /// <summary>The height in pixels.</summary>
        public virtual int height { get; set; }
    }
}
