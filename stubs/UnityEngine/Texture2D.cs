// Stand-in for UnityEngine.Texture2D (Unity engine, not available here): an image kept as pixels
// in memory.
namespace UnityEngine
{
    /// <summary>
    /// An image whose pixels can be written and read (nothing is drawn).
    /// </summary>
    public class Texture2D : Texture
    {
        private Color[] _pixels;

        /// <summary>
        /// A blank image of the given size.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        private Color[] Pixels
        {
            get
            {
                if (_pixels == null)
                {
                    _pixels = new Color[width * height];
                }

                return _pixels;
            }
        }

        /// <summary>
        /// Sets every pixel, row by row from the bottom.
        /// </summary>
        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(Pixels, 0);
        }

        /// <summary>
        /// Sends the pixels to the graphics card (nothing to do here).
        /// </summary>
        public void Apply()
        {
        }
    }
}
