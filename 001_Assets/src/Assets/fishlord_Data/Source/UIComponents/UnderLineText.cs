/*
 * Draws an underline below a Text by filling a second, stretched Text with enough underscores to
 * span the first one's preferred width, refreshed each time text is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnderLineText : MonoBehaviour {

    public Text m_UnderLineText;
    public Text m_Text;

    public string text
    {
        get { return m_Text.text; }
        set { m_Text.text = value; UpdateUnderLine(); }
    }

    void UpdateUnderLine()
    {
        var utrans = m_UnderLineText.rectTransform;
        // Stretches the underline to fill its parent's rect.
        utrans.anchoredPosition3D = Vector3.zero;
        utrans.offsetMax          = Vector2.zero;
        utrans.offsetMin          = Vector2.zero;
        utrans.anchorMax          = Vector2.one;
        utrans.anchorMin          = Vector2.zero;
        
        m_UnderLineText.text = "_";

        // Width of one underscore, measured after the text is reset to a single one.
        var uWidth = m_UnderLineText.preferredWidth;
        var tWidth = m_Text.preferredWidth;

        // For example, text 100 wide with an underscore 12 wide gives ceil(8.33) = 9. The loop
        // starts at 1 because one underscore is already there, so empty text still gets one.
        var count = (int)Mathf.Ceil(tWidth / uWidth);
        
        for (int i = 1; i < count; i++)
        {
            m_UnderLineText.text += "_";
        }
    }
}
