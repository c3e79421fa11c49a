using UnityEngine;

/// <summary>
/// Photo and icon textures: cropping, scaling and masking, pixel by pixel.
/// </summary>
public static class TextureUtility
{
    /// <summary>The largest centred part of the texture with the given width/height ratio.</summary>
    public static Texture2D CropTexture(Texture2D tex, float aspect)
    {
        int w = tex.width;
        int h = tex.height;
        if (w > h * aspect)
            w = Mathf.RoundToInt(h * aspect);
        else
            h = Mathf.RoundToInt(w / aspect);
        if (w == tex.width && h == tex.height)
            return tex;

        int x = (tex.width - w) / 2;
        int y = (tex.height - h) / 2;
        Texture2D result = new Texture2D(w, h, TextureFormat.RGBA32, false);
        result.SetPixels(tex.GetPixels(x, y, w, h));
        result.Apply();
        return result;
    }

    /// <summary>The texture shrunk, if need be, so its longer side is at most maxSize.</summary>
    public static Texture2D RescaleAndKeepAspect(Texture2D tex, int maxSize)
    {
        int longer = Mathf.Max(tex.width, tex.height);
        if (longer <= maxSize)
            return tex;

        float scale = (float)maxSize / longer;
        int w = Mathf.Max(1, Mathf.RoundToInt(tex.width * scale));
        int h = Mathf.Max(1, Mathf.RoundToInt(tex.height * scale));
        Color[] src = tex.GetPixels();
        Color[] dst = new Color[w * h];
        for (int y = 0; y < h; y++)
        {
            int sy = Mathf.Min(tex.height - 1, (int)(y / scale));
            for (int x = 0; x < w; x++)
            {
                int sx = Mathf.Min(tex.width - 1, (int)(x / scale));
                dst[y * w + x] = src[sy * tex.width + sx];
            }
        }
        Texture2D result = new Texture2D(w, h, TextureFormat.RGBA32, false);
        result.SetPixels(dst);
        result.Apply();
        return result;
    }

    /// <summary>A copy of the texture whose alpha is multiplied by the mask's, the mask stretched over it.</summary>
    public static Texture2D GenerateAlphaMaksedTexture(Texture2D tex, Texture2D mask)
    {
        if (tex == null || mask == null)
            return tex;

        int w = tex.width;
        int h = tex.height;
        Color[] pixels = tex.GetPixels();
        Color[] maskPixels = mask.GetPixels();
        for (int y = 0; y < h; y++)
        {
            int my = Mathf.Min(mask.height - 1, y * mask.height / h);
            for (int x = 0; x < w; x++)
            {
                int mx = Mathf.Min(mask.width - 1, x * mask.width / w);
                pixels[y * w + x].a *= maskPixels[my * mask.width + mx].a;
            }
        }
        Texture2D result = new Texture2D(w, h, TextureFormat.RGBA32, false);
        result.SetPixels(pixels);
        result.Apply();
        return result;
    }
}
