/*
 * Hover tooltip for grade info that shows on pointer enter and hides on exit. On each show it
 * reads a grade: the server's new grade after game over, otherwise the player's stored grade. A
 * negative grade after game over hides the tooltip, and a negative grade before the match shows an
 * unlock-level tip instead. In the other cases it looks up the grade mapping, destroys any medal
 * objects held in m_MedalItems and clears the list.
 */
using GameMessages;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameGradeUpInfo : MonoBehaviour
{
    public GameObject m_MedalItemTemplate;
    public Transform m_MedalItemContainer;

    List<GameObject> m_MedalItems = new List<GameObject>();

    void Awake()
    {
        // The template is hidden so it never shows as a live entry.
        m_MedalItemTemplate.SetActive(false);
    }

    void OnEnable()
    {
        UpdateMedals();
    }

    public void OnPointerEnter()
    {
        // Activating an inactive object runs OnEnable, which already calls UpdateMedals, so this
        // call makes a second pass.
        gameObject.SetActive(true);
        UpdateMedals();
    }

    public void OnPointerExit()
    {
        gameObject.SetActive(false);
    }

    private bool IsGameOver { get { return InGameSceneMP.Inst != null && InGameSceneMP.Inst.IsGameOver; } }

    private void UpdateMedals()
    {
        int level;
        //Ready界面显示玩家当前信息，GameOver界面显示服务器下发的新等级
        if (IsGameOver)
        {
            level = GameRuntimeMP.GameRewards.newGrade;
            if (level < 0)
            {
                gameObject.SetActive(false);
                return;
            }
        }
        else //Ready界面解锁提示
        {
            level = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;
            if (level < 0)
            {
                SetUnlockGradeTip();
                return;
            }
        }

        GradeMappingInfo mapping;
        LocalResources.GetGradeInfo(level, out mapping);

        for (int i = 0; i < m_MedalItems.Count; ++i)
        {
            Destroy(m_MedalItems[i].gameObject);
        }
        m_MedalItems.Clear();
    }

    private void SetUnlockGradeTip()
    {
        // The tip is written into the first child's Text, if it has one, with the unlock level
        // from settings filled into the localized format.
        Text t = transform.GetChild(0).gameObject.GetComponent<Text>();
        {
            if (t != null)
            {
                t.text = string.Format(Localization.GradeUnlockTips, LocalPlayerDatabase.Settings.gradeUnlockLevel);
            }
        }
    }

}
