/*
 * Note tab that picks whose board to show: an id of 0 means the local player's info and login role
 * id, and any other id uses the stored other-player info and that id.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public class MySpaceNote : MySpaceTabPage
{
    public MySpaceNoteBoardPage m_BoardPage;

    public override void UseOtherPlayerInfo(uint id, GameMessages.HttpResponsePlayerInfo info)
    {
        base.UseOtherPlayerInfo(id, info);
        SetPlayerInfo(id);
    }

    public void SetPlayerInfo(uint id)
    {
        GameMessages.HttpResponsePlayerInfo info = id == 0 ? LocalPlayerDatabase.PlayerInfo : m_OtherPlayerInfo;
        uint targetRoleID = id == 0 ? LocalPlayerDatabase.LoginInfo.roleID : id;
        m_BoardPage.SetPlayerInfo(targetRoleID, info);
    }
}
