/*
 * Shows a team-command tutorial tip once per guide id, then marks the guide done after a timeout
 * and hides itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InGameTeamCmdGuideUI : MonoBehaviour
{
    public int m_GuideID;
    public Text m_TipsText;
    public int m_ShowTime = 10;

    void Start()
    {
        if (LocalPlayerDatabase.IsGuideComplete(m_GuideID))
        {
            gameObject.SetActive(false);
            return;
        }

        // Localized text holds a literal backslash-n, which becomes a real line break here.
        m_TipsText.text = Localization.TeamCmdGuideTips1.Replace("\\n", "\n");

        // Once the guide is saved as complete, Start hides this object in later sessions.
        Invoke("CompleteGuide", m_ShowTime);
    }

    private void CompleteGuide()
    {
        LocalPlayerDatabase.SetGuide(m_GuideID, null);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing once the guide has closed. Otherwise it shows the cooldown text and shortens
    /// the remaining time to half, for example 5 s when m_ShowTime is 10.
    /// </summary>
    public void ShowCmdCooldownTips()
    {
        if (!gameObject.activeSelf) return;

        m_TipsText.text = Localization.TeamCmdGuideTips2.Replace("\\n", "\n");

        CancelInvoke("CompleteGuide");
        Invoke("CompleteGuide", m_ShowTime / 2.0f);
    }

}
