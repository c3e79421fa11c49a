/*
 * Writes this analysis item's medal type, as a number string under the MedalType key, into one
 * argument set. The rule button and the team rank button share that set, so the pages they open
 * know which medal to show.
 */
using UnityEngine;
using LightUI;
using UnityEngine.UI;
using GameMessages;
using DG.Tweening;

class InGameSummaryUI_AnalysisItem
{
    public UIDataBinder m_Host;
    public UILinkButton m_RuleButton;
    public UILinkButton m_TeamRankButton;

    public InGameAnalysisItem m_AnalysisItem;

    public void Bind(CommonDataCollection args)
    {
        args["MedalType"] = ((int)m_AnalysisItem.m_MedalType).ToString();
        m_RuleButton.Args = args;
        m_TeamRankButton.Args = args;
    }
}
