/*
 * Draws text with inline emoji by rewriting the glyph mesh of a standard Text. Bracketed tags that
 * appear in the emoji index collapse to one square quad whose second UV channel points at the
 * emoji's atlas cell. Glyphs after a tag shift left by the space the tag no longer takes, and the
 * shift is reset or carried over at line breaks. The index is read once from the "emoji" text
 * resource and shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class EmojiText : Text
{
    private const bool EMOJI_LARGE = true;

    private struct EmojiInfo
    {
        public float x;
        public float y;
        public float size;
        public int len;
    }

    /// <summary>
    /// Built on the first populate; entries are looked up by the full matched tag, brackets
    /// included.
    /// </summary>
    static Dictionary<string, EmojiInfo> EmojiIndex = null;
    /// <summary>
    /// Reused quad buffer, filled four vertices at a time.
    /// </summary>
    private readonly UIVertex[] m_TempVerts = new UIVertex[4];

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        if (font == null)
        {
            return;
        }
        if (EmojiIndex == null)
        {
            EmojiIndex = new Dictionary<string, EmojiInfo>();
            TextAsset content = Resources.Load<TextAsset>("emoji");
            string[] emojiStrings = content.text.Split(new char[]{ '\n' });
            // Row 0 is skipped. Each other non-empty row is tab separated, with the tag in column
            // 1 and x, y and size in columns 3 to 5, parsed in invariant culture so decimals read
            // the same in every locale. A repeated tag makes Add throw.
            for (int i = 1; i < emojiStrings.Length; i++)
            {
                if (!string.IsNullOrEmpty(emojiStrings[i]))
                {
                    string[] temp = emojiStrings[i].Split(new char[] { '\t' });
                    EmojiInfo info;
                    info.x = float.Parse(temp[3], System.Globalization.CultureInfo.InvariantCulture);
                    info.y = float.Parse(temp[4], System.Globalization.CultureInfo.InvariantCulture);
                    info.size = float.Parse(temp[5], System.Globalization.CultureInfo.InvariantCulture);
                    info.len = 0;
                    EmojiIndex.Add(temp[1], info);
                }
            }
        }

        // Maps a tag's character index to its info and length; tags not in the index are drawn as
        // plain text.
        Dictionary<int, EmojiInfo> cache = new Dictionary<int, EmojiInfo>();
        // Tags are letters and digits in square brackets; e.g. a 5-character match at character 12
        // stores len 5 under key 12.
        MatchCollection matches = Regex.Matches(text, @"\[[a-z0-9A-Z]+\]");
        for (int i = 0; i < matches.Count; i++)
        {
            EmojiInfo info;
            if (EmojiIndex.TryGetValue(matches[i].Value, out info))
            {
                info.len = matches[i].Length;
                cache.Add(matches[i].Index, info);
            }
        }

        m_DisableFontTextureRebuiltCallback = true;

        Vector2 extents = rectTransform.rect.size;
        var settings = GetGenerationSettings(extents);
        cachedTextGenerator.Populate(text, settings);

        Rect inputRect = rectTransform.rect;
        Vector2 anchorPivot;
        anchorPivot = Text.GetTextAnchorPivot(alignment);
        Vector2 textAnchorPivot = new Vector2(Mathf.Lerp(inputRect.xMin, inputRect.xMax, anchorPivot.x), Mathf.Lerp(inputRect.yMin, inputRect.yMax, anchorPivot.y));
        // Nonzero when the anchor point does not fall on a pixel boundary.
        Vector2 roundingOffset = PixelAdjustPoint(textAnchorPivot) - textAnchorPivot;

        IList<UIVertex> verts = cachedTextGenerator.verts;
        float unitsPerPixel = 1f / pixelsPerUnit;

        // The generator's final four vertices are never emitted.
        int vertCount = verts.Count - 4;

        toFill.Clear();
        // When pixel snapping moves the text, quads are copied with the offset and no emoji is
        // substituted.
        if (roundingOffset != Vector2.zero)
        {
            for (int i = 0; i < vertCount; ++i)
            {
                // i & 3 is the corner within the current quad, and the quad is emitted after its
                // fourth corner.
                int tempVertsIndex = i & 3;
                m_TempVerts[tempVertsIndex] = verts[i];
                m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                m_TempVerts[tempVertsIndex].position.x += roundingOffset.x;
                m_TempVerts[tempVertsIndex].position.y += roundingOffset.y;
                if (tempVertsIndex == 3)
                    toFill.AddUIVertexQuad(m_TempVerts);
            }
        }
        else
        {
            // stringOffsetX shifts the current line's glyphs left, and emojiOffsetX holds a shift
            // that applies from the next line. lineY starts at the first quad's fourth corner, and
            // a quad whose first corner lies below it begins a new line.
            float stringOffsetX = 0.0f;
            float emojiOffsetX = 0.0f;
            float lineY = 0.0f;

            if (vertCount > 0)
            {
                lineY = verts[3].position.y;
            }

            for (int i = 0; i < vertCount; i++)
            {
                EmojiInfo info;
                // Quad index i/4 serves as the character index, which matches the cache keys when
                // each character produced one quad.
                int index = i / 4;
                if (cache.TryGetValue(index, out info))
                {
                    //Emoji图片替换
                    float tt = (verts[i + 1].position.x - verts[i].position.x) * 3;
                    // The tag's first glyph quad is widened by three times its own width, then
                    // narrowed by width minus height so it becomes square. E.g. a glyph 10 wide
                    // and 30 high grows to 40, then is cut back by 10 to 30 by 30.
                    m_TempVerts[3] = verts[i];
                    m_TempVerts[2] = verts[i + 1];
                    m_TempVerts[1] = verts[i + 2];
                    m_TempVerts[0] = verts[i + 3];
                    m_TempVerts[2].position += new Vector3(tt, 0.0f, 0.0f);
                    m_TempVerts[1].position += new Vector3(tt, 0.0f, 0.0f);
                    float offset = m_TempVerts[2].position.x - m_TempVerts[3].position.x - (m_TempVerts[2].position.y - m_TempVerts[1].position.y);
                    m_TempVerts[2].position -= new Vector3(offset, 0.0f, 0.0f);
                    m_TempVerts[1].position -= new Vector3(offset, 0.0f, 0.0f);

                    float currentOffset = 0;
                    // The tag starts a new line, so the pending shift becomes this line's shift.
                    if (verts[i].position.y < lineY)
                    {
                        stringOffsetX = emojiOffsetX;
                        emojiOffsetX = 0.0f;
                        lineY = verts[i + 3].position.y;
                    }
                    // The square moves by the shift in force before this tag adds its own share.
                    currentOffset = stringOffsetX;
                    int findIndex = 0;
                    // Walks the tag's characters from the last down to the second. The first one
                    // still on the tag's line adds the gap between its right edge and the square's
                    // right edge to the shift. findIndex ends at the earliest character that
                    // wrapped to a later line.
                    for (int j = (info.len - 1); j > 0; j--)
                    {
                        if (verts[i + j * 4 + 3].position.y >= verts[i + 3].position.y)
                        {
                            stringOffsetX += (verts[i + j * 4 + 1].position.x - m_TempVerts[2].position.x);
                            break;
                        }
                        findIndex = i + 4 * j;
                    }
                    // If part of the tag wrapped, the next line's shift is the distance from the
                    // start of that wrapped part to the character after the tag.
                    if (findIndex > 0)
                    {
                        int nextIndex = i + info.len * 4;
                        if (nextIndex < verts.Count)
                        {
                            emojiOffsetX = verts[nextIndex].position.x - verts[findIndex].position.x;
                        }
                    }
                    for (int j = 0; j < 4; j++)
                    {
                        m_TempVerts[j].position -= new Vector3(currentOffset, 0.0f, 0.0f);
                    }

                    m_TempVerts[0].position *= unitsPerPixel;
                    m_TempVerts[1].position *= unitsPerPixel;
                    m_TempVerts[2].position *= unitsPerPixel;
                    m_TempVerts[3].position *= unitsPerPixel;

                    // Insets the atlas UVs by half of size/32 on each side; e.g. x 0.125 and size
                    // 0.0625 give an inset of 0.0009765625 and u from 0.1259765625 to
                    // 0.1865234375.
                    float deltaSize = cache[index].size / 32f / 2;
                    m_TempVerts[0].uv1 = new Vector2(cache[index].x + deltaSize, cache[index].y + deltaSize);
                    m_TempVerts[1].uv1 = new Vector2(cache[index].x - deltaSize + cache[index].size, cache[index].y + deltaSize);
                    m_TempVerts[2].uv1 = new Vector2(cache[index].x - deltaSize + cache[index].size, cache[index].y - deltaSize + cache[index].size);
                    m_TempVerts[3].uv1 = new Vector2(cache[index].x + deltaSize, cache[index].y - deltaSize + cache[index].size);
                    toFill.AddUIVertexQuad(m_TempVerts);
                    // Together with the loop's i++, this lands on the first quad after the tag, so
                    // the tag's other glyphs are never drawn.
                    i = i + info.len * 4 - 1;
                }
                else
                {
                    int tempVertsIndex = i & 3;
                    // Line breaks are checked once per quad, on its first corner.
                    if (tempVertsIndex == 0)
                    {
                        if (verts[i].position.y < lineY)
                        {
                            lineY = verts[i + 3].position.y;
                            stringOffsetX = emojiOffsetX;
                            emojiOffsetX = 0.0f;
                        }
                    }
                    m_TempVerts[tempVertsIndex] = verts[i];
                    // The shift is applied in generator units before scaling, as for the emoji
                    // quad.
                    m_TempVerts[tempVertsIndex].position -= new Vector3(stringOffsetX, 0.0f, 0.0f);
                    m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                    if (tempVertsIndex == 3)
                        toFill.AddUIVertexQuad(m_TempVerts);
                }
            }
        }

        m_DisableFontTextureRebuiltCallback = false;
    }
}
