/*
 * Fills one skill slot with its name, icon, tooltip and a frame state taken from the skill level;
 * a null SkillInfo leaves the slot untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessSkillItem : MonoBehaviour
{
    public Image m_IconImg;
    public Text m_SkillNameTxt;
    public UITipsDialogController m_Tips;

    public UIStateImage m_Frame;
    public void SetInfo(SkillInfo info)
    {
        if (info != null)
        {
            m_SkillNameTxt.text = info.SkillName;
            m_IconImg.sprite = SpriteSource.Inst.FindSprite(info.Icon);

            // Desc is used whenever it is non-null, even if empty; DescInBattle is the fallback
            // only for null.
            string strTips = info.Desc != null ? info.Desc : info.DescInBattle;
            m_Tips.SetTips(strTips, info.SkillName);

            // The frame state is zero-based, so a level-1 skill selects state 0 and a level-3
            // skill selects state 2.
            m_Frame.State = info.SkillLevel - 1;
        }
    }
}
