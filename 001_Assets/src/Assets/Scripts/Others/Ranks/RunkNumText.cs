/*
 * Writes a rank into four texts and picks one of four styles. Rank 1 (and 0) gives state 0, 2-3
 * gives 1, 4-8 gives 2, and anything higher gives 3. Negatives use state 3 with the not-in-rank
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunkNumText : MonoBehaviour {
    public UIStateItem  m_UIStateItem;
    public Text          m_Text1;
    public Text          m_Text2;
    public Text          m_Text3;
    public Text          m_Text4;

    public void SetRunkNum(int num){
        m_Text4.text = m_Text3.text = m_Text2.text = m_Text1.text = (num.ToString());

        if (num < 0){
			m_UIStateItem.State = 3;
			m_Text4.text = m_Text3.text = m_Text2.text = m_Text1.text = Localization.NotInRank;
        }else if (num <= 1) {
            m_UIStateItem.State = 0;
        }
        else if (num <= 3) {
            m_UIStateItem.State = 1;
        }
        else if (num <= 8) {
            m_UIStateItem.State = 2;
        }
        else {
            m_UIStateItem.State = 3;
        }
    }
}
