/*
 * Invites one player to a team from the lobby. SetPublicInfo stores the player's info and role ID,
 * and shows the icon only when their grade reaches the teamplay unlock grade. OnClick either shows
 * a not-yet-unlocked tip or sends an HttpRequestInviteFriends for that role to the current team.
 * When the team server is not connected, it first creates and initiates a team room context.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TeamInviteButton : MonoBehaviour
{
	public TeamplayRoomContext m_TeamplayRoomContext;

    public GameObject m_ButtonIcon;

    private FriendInvitePanel m_FriendInvitePanel;

	private GameMessages.PlayerPublicInfo m_Info;
	private uint m_RoleId;

    public void SetPublicInfo(GameMessages.PlayerPublicInfo info, uint roleId)
	{
		m_Info = info;
		m_RoleId = roleId;
		// The FriendInvitePanel is looked up in the scene and cached; it stays null if none
		// exists.
		if (m_FriendInvitePanel == null)
			m_FriendInvitePanel = FindObjectOfType<FriendInvitePanel>();

        m_ButtonIcon.SetActive(info.grade >= LocalPlayerDatabase.Settings.teamplayUnlockGrade);
    }

    public void OnClick()
	{
		// The grade is read from the stored info, so SetPublicInfo must be called before any
		// click.
		if (m_Info.grade < LocalPlayerDatabase.Settings.teamplayUnlockGrade)
		{ 
			UILobby.Current.ShowTips(m_Info.name + Localization.TeamPlayNotYetStarted);
		}
		else
		{
			if (GameTeamNetManager.Inst.IsConnected == false)
			{
				if (m_TeamplayRoomContext)
				{
					// Here the invite is sent only inside the Initiate callback, after the team
					// room has been entered, so it carries that team's ID.
					m_TeamplayRoomContext.Instantiate()
						.Initiate(() =>
						{
                            if (m_FriendInvitePanel != null)
                            {
                                var itemArray = m_FriendInvitePanel.m_Container.GetComponentsInChildren<FriendInviteItem>(true);
                                Array.ForEach(itemArray, item =>
                                {
                                    // Pending team-game invitation rows are cancelled, except the
                                    // panel's template item.
                                    if (item.isTeamGame)
                                    { 
                                        if(item != m_FriendInvitePanel.m_ItemTemplate)
                                            item.Cancel();
                                    }
                                });
                            }

                            UILobby.Current.GoBack();
                            TeamplayRoomContext.instance.EnterTeamRoom();
                            //成功连接到组队房间后发出邀请
                            var request = new GameMessages.HttpRequestInviteFriends();
							request.teamID = TeamplayRoomContext.instance.teamID;
							request.roleIDs = new uint[] { m_RoleId };
							// The empty lambda ignores the response, and the second callback shows
							// the InviteSend tip.
							GameHttpManager.Inst.Send(request, sponse=>{},() =>
							{
								UILobby.Current.ShowTips(Localization.InviteSend);
							}, null, true);
						});
				}
				else
				{
					Debugger.LogError("Missing team room context");
				}
			}
			else
			{
				var request = new GameMessages.HttpRequestInviteFriends();
				request.teamID = TeamplayRoomContext.instance.teamID;
				request.roleIDs = new uint[] { m_RoleId };
				GameHttpManager.Inst.Send(request, sponse=>{},() =>
				{
					UILobby.Current.ShowTips(Localization.InviteSend);
				}, null, true);
			}
		}
    }
}
