/*
 * Setting text re-parses it. A rank that has a sprite hides the text and shows the image; anything
 * else (a rank past the list, a non-number, 0) shows the text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A rank shown as a medal sprite for the first ranks (m_RankSprites[rank - 1]) and as a number after them.
public class UIRankText : MonoBehaviour
{
    public Text m_Text;
    public Image m_Image;
    public List<Sprite> m_RankSprites = new List<Sprite>();

    public string text
    {
        get { return m_Text.text; }
        set
        {
            m_Text.text = value;
            // Setting m_Text.text directly skips this, so the sprite and visibility would not
            // follow.
            UpdateContent();
        }
    }

    public virtual Color color
    {
        get { return m_Text.color; }
        set { m_Text.color = value; }
    }

    protected virtual void UpdateContent()
    {
        int rank = ParseRank(m_Text.text);
        // E.g. with three sprites, "2" shows m_RankSprites[1]; "4" goes past the list and "-"
        // parses to 0, so both stay text.
        bool useSprite = rank >= 1 && rank <= m_RankSprites.Count;
        if (useSprite)
            m_Image.sprite = m_RankSprites[rank - 1];
        m_Image.enabled = useSprite;
        m_Text.enabled = !useSprite;
    }

    protected static int ParseRank(string rankText)
    {
        int rank;
        return int.TryParse(rankText, out rank) ? rank : 0;
    }
}
