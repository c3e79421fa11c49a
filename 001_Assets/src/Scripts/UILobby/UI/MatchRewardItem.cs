/*
 * One reward icon with its count text; tip text is passed on to its tips dialog controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchRewardItem : MonoBehaviour {
    public Image m_Img;
    public Text m_Num;
    public UITipsDialogController m_Tips;

    public void SetTips(string tips) {
        m_Tips.SetTips(tips);
    }
}
