/*
 * Extends the base rank text. The colour setter copies only the alpha to both the text and the
 * image, keeping their own RGB. After the base update, it parses the shown rank to set a state
 * item and to pick the last sprite for ranks past the sprite list.
 */
using UnityEngine;
using UnityEngine.UI;
using static LocalResources;

public class InGameRankText : UIRankText
{
    public Image m_MyImage;

    public override Color color
    {
        get
        {
            return m_Text.color;
        }
        set
        {
            Color c = m_Text.color;
            c.a = value.a;
            m_Text.color = c;

            c = m_Image.color;
            c.a = value.a;
            m_Image.color = c;
        }
    }

    public void ShowBg(bool show)
    {
        if (m_MyImage.gameObject.activeSelf != show)
        {
            m_MyImage.gameObject.SetActive(show);
        }
    }

    protected override void UpdateContent()
    {
        base.UpdateContent();

        int rank = ParseRank(m_Text.text);
        UIStateItem stateImage = m_Text.GetComponent<UIStateItem>();
        if (stateImage != null)
        {
            // Rank 1 maps to state 0.
            stateImage.State = rank - 1;
        }

        // With 3 sprites, rank 5 uses the last sprite, index 2.
        if (rank > m_RankSprites.Count)
        {
            m_Image.sprite = m_RankSprites[m_RankSprites.Count - 1];
            m_Image.enabled = true;
        }
        m_Text.enabled = true;
    }

}
