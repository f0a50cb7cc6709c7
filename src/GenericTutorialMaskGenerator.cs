using UnityEngine;

/// <summary>
/// Draws the tutorial mask: a dark picture of the screen with the target's shape cut out.
/// </summary>
public static class GenericTutorialMaskGenerator
{
    /// <summary>
    /// Screen pixels per mask pixel; the mask is stretched over the screen.
    /// </summary>
    private const int PIXEL_SIZE = 4;

    /// <summary>
    /// rect is in screen pixels. CIRCLE cuts the circle round the rect, SQUARE the square round
    /// its centre, RECT the rect itself, NONE nothing.
    /// </summary>
    public static Sprite CreateMask(Rect rect, GenericTutorial.Shape shape, Color color, Sprite customShape)
    {
        int width = Mathf.Max(1, Screen.width / PIXEL_SIZE);
        int height = Mathf.Max(1, Screen.height / PIXEL_SIZE);
        Texture2D texture = new Texture2D(width, height);

        Vector2 center = rect.center;
        float side = Mathf.Max(rect.width, rect.height);
        float radius = rect.size.magnitude / 2f;
        Color[] pixels = new Color[width * height];

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                Vector2 point = new Vector2((x + 0.5f) * PIXEL_SIZE, (y + 0.5f) * PIXEL_SIZE);
                bool cut;
                switch (shape)
                {
                    case GenericTutorial.Shape.CIRCLE:
                        cut = (point - center).magnitude <= radius;
                        break;
                    case GenericTutorial.Shape.SQUARE:
                        cut = Mathf.Abs(point.x - center.x) <= side / 2f && Mathf.Abs(point.y - center.y) <= side / 2f;
                        break;
                    case GenericTutorial.Shape.RECT:
                        cut = rect.Contains(point);
                        break;
                    default:
                        cut = false;
                        break;
                }

                pixels[y * width + x] = cut ? Color.clear : color;
            }
        }

        texture.SetPixels(pixels);
        texture.Apply();
        return Sprite.Create(texture, new Rect(0f, 0f, width, height), new Vector2(0.5f, 0.5f));
    }
}
