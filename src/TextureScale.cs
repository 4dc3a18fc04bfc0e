/*
 * Rescales a texture's pixels by bilinear sampling: the old pixels are read, the new ones
 * computed, then the texture is resized and refilled.
 */
using UnityEngine;

/// <summary>
/// Resizes a texture in place.
/// </summary>
public class TextureScale
{
    /// <summary>
    /// Each new pixel blends the four source pixels around its place in the old texture.
    /// </summary>
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] stari = tex.GetPixels();
        int w = tex.width;
        int h = tex.height;
        Color[] novi = new Color[newWidth * newHeight];
        // Maps the end columns onto each other: w=4, newWidth=7 gives 0.5, so x=3 samples 1.5,
        // halfway between columns 1 and 2; a newWidth of 1 samples column 0 only.
        float odnosX = newWidth > 1 ? (float)(w - 1) / (newWidth - 1) : 0;
        float odnosY = newHeight > 1 ? (float)(h - 1) / (newHeight - 1) : 0;

        for (int y = 0; y < newHeight; y++)
        {
            float sy = y * odnosY;
            int y0 = (int)sy;
            int y1 = Mathf.Min(y0 + 1, h - 1);
            float fy = sy - y0;
            for (int x = 0; x < newWidth; x++)
            {
                float sx = x * odnosX;
                int x0 = (int)sx;
                int x1 = Mathf.Min(x0 + 1, w - 1);
                float fx = sx - x0;
                Color gore = Color.Lerp(stari[y0 * w + x0], stari[y0 * w + x1], fx);
                Color dole = Color.Lerp(stari[y1 * w + x0], stari[y1 * w + x1], fx);
                novi[y * newWidth + x] = Color.Lerp(gore, dole, fy);
            }
        }

        // Comes after GetPixels, since SetPixels needs a buffer of the new size.
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(novi);
        tex.Apply();
    }
}
