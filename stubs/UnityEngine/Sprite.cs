// Stand-in for UnityEngine.Sprite (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// A picture for UI images: a part of a texture (or just a name when made directly).
    /// </summary>
    public class Sprite : Object
    {
        /// <summary>The texture it is cut from.</summary>
        public Texture2D texture { get; private set; }

        /// <summary>The part of the texture, in pixels.</summary>
        public Rect rect { get; private set; }

        /// <summary>The pivot, in pixels from the rect's corner.</summary>
        public Vector2 pivot { get; private set; }

        /// <summary>
        /// A sprite from part of a texture, with a pivot given as a fraction of the rect.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.name = string.Empty;
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            return sprite;
        }
    }
}
