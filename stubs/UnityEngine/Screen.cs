// Stand-in for UnityEngine.Screen (Unity engine, not available here): a phone screen.
namespace UnityEngine
{
    /// <summary>
    /// The screen: a portrait phone, 1080 × 1920 pixels.
    /// </summary>
    public static class Screen
    {
        /// <summary>The width in pixels.</summary>
        public static int width
        {
            get { return 1080; }
        }

        /// <summary>The height in pixels.</summary>
        public static int height
        {
            get { return 1920; }
        }
    }
}
