/*
 * Fills the grade tips popup with the upgrade and new-season texts, then rebuilds the layout at
 * once so the panel fits the new text in this frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradeTipsInfo : MonoBehaviour
{
    public Text m_UpGradeTips;                      //上一次赛季t月――该月如果有升级的表示
    public Text m_NewSeasonDesc;                    //(如果是t+1月第一个月到第15天）t月——该月的重处理机制表述
    public RectTransform m_LayoutTran;

    public void SetInfo(string upGradeTips, string newSeasonDesc)
    {
        m_UpGradeTips.text = upGradeTips;
        m_NewSeasonDesc.text = newSeasonDesc;
        if (m_LayoutTran != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_LayoutTran);
        }
    }
}
