/*
 * Widgets of the match result popup; MatchUI fills them when the summary arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchSummaryUI : MonoBehaviour {

    public UIStateItem m_State;
    public Text m_BeansNum;
    public Text m_CoinsNum;
}
