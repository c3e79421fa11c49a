/*
 * Shows a signed rank change. Zero hides it, a rise shows state 0 and a fall state 1, and the
 * texts show the magnitude, so -3 shows "3".
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingStateUI : MonoBehaviour {
    public UIStateItem  m_UIStateItem;
    public Text          m_UpText;
    public Text          m_DownText;

    public void SetRankingChange(int num)
    {
        if (num == 0){ gameObject.SetActive(false); }
        else{ gameObject.SetActive(true); }

        m_UIStateItem.State = num > 0 ? 0 : 1;
        m_UpText.text = m_DownText.text = (Mathf.Abs(num).ToString());
    }
}
