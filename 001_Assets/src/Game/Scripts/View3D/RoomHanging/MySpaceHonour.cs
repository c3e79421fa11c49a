/*
 * Honour tab that decides whose data the record and season subpages show. An id of 0 selects the
 * local player's info and login role id, while any other id uses the stored other-player info and
 * that id.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MySpaceHonour : MySpaceTabPage
{
    public UITabPage m_UITabPage;
    public MySpaceHonourRecordPage m_RecordPage;
    public MySpaceHonourSeasonPage m_SeasonPage;

    void OnEnable()
    {
        // Every enable returns to the first tab.
        m_UITabPage.SetSelectedTabIndex(0);
    }

    public override void UseOtherPlayerInfo(uint id, GameMessages.HttpResponsePlayerInfo info)
    {
        base.UseOtherPlayerInfo(id, info);
        SetPlayerInfo(id);
    }

    public void SetPlayerInfo(uint id)
    {
        m_RecordPage.SetPlayerInfo(id == 0 ? LocalPlayerDatabase.PlayerInfo : m_OtherPlayerInfo);
        m_SeasonPage.SetPlayerInfo(id == 0 ? LocalPlayerDatabase.LoginInfo.roleID : id);
    }
}
