/*
 * Shows the skills rolled for a jackpot match in a fixed row of slots. SetSkillsInfo fills the
 * slots from the skill table and computes m_IsFullGold, which drives the animator and which
 * JackpotMatchUI uses for its start delay. It also replaces unused slots with locked placeholders
 * that count the newbie rounds left. Clear runs on Awake and from JackpotMatchUI; it shows every
 * slot again with its skill hidden, removes the placeholders, and switches off the animator and
 * the audio children.
 */
using UnityEngine;
using UnityEngine.UI;

public class JackpotSkillsUI : MonoBehaviour
{
    public Transform[] m_SkillBlocks;
    public GameObject[] m_DisableSkills;
    public GameObject[] m_AutoAudios;
    public Animator m_Animator;

    [HideInInspector]public bool m_IsFullGold;
    private int m_NewbieCount = 0;//清零
    private int dropCount;
    private int[] m_skillIDs;
   
    private void Awake()
    {
        Clear();
    }

    public void SetNewBieCount(int count)
    {
        m_NewbieCount = count;
        // Also activates the panel, which JackpotMatchUI hides on match success.
        gameObject.SetActive(true);
     }

    public void StartAnimation()
    {
        if (m_Animator != null)
            m_Animator.enabled = true;
    }

    public void SetSkillsInfo(int[] skillIDs, bool needAnimation = false)
    {
        if (skillIDs == null)
        {
            Debugger.LogError("RpcJackpotSkill is null");
            return;
        }
        m_skillIDs = skillIDs;
        // Full gold needs one skill per slot and every skill found in the table at GOLD quality.
        // Skills missing from the table are skipped without clearing the flag.
        m_IsFullGold = m_SkillBlocks.Length == m_skillIDs.Length ? true : false;
        for (int i = 0; i < m_SkillBlocks.Length && i < m_skillIDs.Length; i++)
        {
            var skillInfo = LocalResources.SkillTable.Get(m_skillIDs[i]);//通过技能id 获取技能table属性
            if (skillInfo == null)
            {
                Debugger.LogWarning("Cannot find skillInfo " + m_skillIDs[i]);
                continue;
            }
            if (skillInfo.Quality != (int)JackpotSkillQualityFilter.GOLD)
            {
                m_IsFullGold = false;
            }
            var skillScript = m_SkillBlocks[i].GetComponent<SkillItem>();
            skillScript.SetInfo(skillInfo);
            // With needAnimation the icons stay hidden for the gashapon reveal.
            skillScript.Show(!needAnimation);
        }

        m_Animator.SetBool("IsFullGold", m_IsFullGold);
        TryDisableSkillBall(m_skillIDs.Length);
    }

    private void TryDisableSkillBall(int skillCount)
    {
        for (int i = m_SkillBlocks.Length - 1; i >= skillCount && i < m_DisableSkills.Length; i--)
        {
            m_SkillBlocks[i].gameObject.SetActive(false);
            if (m_DisableSkills[i] != null)
            {
                m_DisableSkills[i].SetActive(true);
                var disableText = m_DisableSkills[i].GetComponentInChildren<Text>();
                if (disableText != null)
                {
                    // Slot index 3 counts toward the second newbie round and other slots toward
                    // the first. With newbieFirstRound 5 and a newbie count of 2, the placeholder
                    // shows 3.
                    int round = (i == 3) ? LocalPlayerDatabase.JackpotInfo.newbieSecondRound : LocalPlayerDatabase.JackpotInfo.newbieFirstRound;
                    disableText.text = string.Format(Localization.JackpotOpenAfterRounds, round - m_NewbieCount);
                }
            }
        }
    }

    public void Clear()
    {
        if (m_Animator != null)
            m_Animator.enabled = false;

        for (int i = 0; i < m_SkillBlocks.Length; i++)
        {
            m_SkillBlocks[i].gameObject.SetActive(true);
            m_SkillBlocks[i].GetComponent<SkillItem>().Show(false);
        }

        for (int i = 0; i < m_DisableSkills.Length; i++)
        {
            if (m_DisableSkills[i] != null)
                m_DisableSkills[i].SetActive(false);
        }
        for (int i = 0; i < m_AutoAudios.Length; i++)
        {
            // Deactivates every child under each auto-audio object.
            for (int j = 0; j < m_AutoAudios[i].transform.childCount; j++)
            {
                Transform t = m_AutoAudios[i].transform.GetChild(j);
                t.gameObject.SetActive(false);
            }
        }
        
    }
}
