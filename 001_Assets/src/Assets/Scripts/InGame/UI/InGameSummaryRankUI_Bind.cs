/*
 * Opens the summary rank view on the tab that matches the medal type passed in the binding
 * arguments.
 */
using UnityEngine;
using LightUI;

class InGameSummaryRankUI_Bind
{
    public UIDataBinder m_Host;
    public UITabPage m_TabPageStaticTop;


    public void Bind(CommonDataCollection args)
    {
        // MedalType arrives as a number in string form, the form InGameSummaryUI_AnalysisItem
        // writes. It is parsed into the enum, and int.Parse throws if the string is not a number.
        GameMessages.MedalType medalType = (GameMessages.MedalType)int.Parse((string)args["MedalType"]);
        int pageTabIndex = 0;
        // Each solo medal shares a tab with its team counterpart: length is 0, eat or captain time
        // 1, kill 2 and destroy 3. Any other type stays on tab 0.
        switch (medalType)
        {
            case GameMessages.MedalType.FinalLength:
            case GameMessages.MedalType.TeamFinalLength:
                pageTabIndex = 0;
                break;
            case GameMessages.MedalType.TotalEat:
            case GameMessages.MedalType.TeamCaptainTime:
                pageTabIndex = 1;
                break;
            case GameMessages.MedalType.TotalKill:
            case GameMessages.MedalType.TeamTotalKill:
                pageTabIndex = 2;
                break;
            case GameMessages.MedalType.DestroyLength:
            case GameMessages.MedalType.TeamDestroyLength:
                pageTabIndex = 3;
                break;
        }
        m_TabPageStaticTop.SetSelectedTabIndex(pageTabIndex);
    }
}
