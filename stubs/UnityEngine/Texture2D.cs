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
        /// Sets one pixel (outside the image: ignored).
        /// </summary>
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                Pixels[y * width + x] = color;
            }
        }

        /// <summary>
        /// One pixel (clamped to the image).
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return Pixels[y * width + x];
        }

        /// <summary>
        /// Sets every pixel, row by row from the bottom.
        /// </summary>
        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(Pixels, 0);
        }

        /// <summary>
        /// Every pixel, row by row from the bottom.
        /// </summary>
        public Color[] GetPixels()
        {
            return (Color[])Pixels.Clone();
        }

        /// <summary>
        /// Sends the pixels to the graphics card (nothing to do here).
        /// </summary>
        public void Apply()
        {
        }
    }
}
