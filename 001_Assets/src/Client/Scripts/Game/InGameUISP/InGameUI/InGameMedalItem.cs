/*
 * Draws one medal entry. Its value goes to a text, its cup becomes the state of a UIStateItem, and
 * its rank goes to a Text under that item's active object.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMedalItem : MonoBehaviour
{
    public UIStateItem m_CupItem;
    public Text m_CurText;

    public void SetInfo(GameMessages.MedalCurInfo info)
    {
        SetInfo(info.cup, info.rank, info.value);
    }

    public void SetInfo(byte cup, int rank, int value = 0)
    {
        if (m_CurText != null)
        {
            m_CurText.text = value.ToString();
        }

        if (m_CupItem != null)
        {
            m_CupItem.State = cup;
            var t = m_CupItem.ActiveObject.GetComponentInChildren<Text>();
            if (t != null)
            {
                t.text = rank.ToString();
            }
        }
    }
}
