/*
 * Fills a level label, a percentage text and a fill bar from LevelInfo, skipping any element that
 * is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

public class ExpBar : MonoBehaviour {

    public Text m_Level;
    public Text m_ExpProgress;
    public Image m_Bar;
    
    
    public void SetLevelInfo(LevelInfo info)
    {
        if (m_Level != null)
        {
            m_Level.text = string.Format(Localization.LevelFormat, info.level);
        }
        // The 0.001f floor selects the float Max, so the division is done in floats and a zero
        // nextExp does not divide by zero. For example, curExp 250 and nextExp 1000 gives 0.25,
        // shown as 25%.
        float progress = info.curExp / Mathf.Max(info.nextExp, 0.001f);
        if(m_ExpProgress!=null)
        {
            m_ExpProgress.text = string.Format("{0:N0}%", progress * 100);
        }
        if(m_Bar!=null)
        {
            m_Bar.fillAmount = progress;
        }
    }
}
