/*
 * Displays a dress level as a number and quality background; clicking it jumps to the dress level
 * awards module.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class DressLevelItemUI : MonoBehaviour
{
    public UIStateRawImage m_QualityBg;
    public Text m_Level;
    private DressLevelInfo m_LevelInfo;

    public void OnClicked()
    {
        JumpModuleManager.Inst.JumpModule(GameMessages.OpenModuleType.DressLevelAwards, null, 0);
    }

    public void SetLevel(int level)
    {
        this.m_LevelInfo = LocalResources.DressLevelTable.Get(level);
        if (this.m_Level != null)
        {
            this.m_Level.text = level.ToString();
        }
        if (this.m_QualityBg != null)
        {
            // Quality counts from 1 while states count from 0: quality 3 selects state 2, and any
            // quality above 1 also enables child animators.
            this.m_QualityBg.State = this.m_LevelInfo.Quality - 1;
        }
        foreach (Animator animator in base.gameObject.GetComponentsInChildren<Animator>(true))
        {
            animator.gameObject.SetActive(this.m_LevelInfo.Quality > 1);
        }
    }
}
