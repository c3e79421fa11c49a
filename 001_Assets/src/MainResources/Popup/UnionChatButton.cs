/*
 * Acts on a button attached to a union chat message, in one of three modes. The mode is chosen by
 * calling FlowerType, PhotoType or GameInviteType before the click. Each setup method stores the
 * target role and parameters in fields and sets the button look through its UIStateItem and label.
 * OnClick then reads m_type to send a flower, open the player space page, or join the inviter's
 * team room. Sending a flower either waits for the confirm popup's callback or goes straight
 * through when auto confirm is on, and a tip reports success.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;
using UnityEngine.Events;

public class UnionChatButton : MonoBehaviour
{
    public UIPopup m_FlowerConfirmUI;
    public UIPage m_MySpaceUI;

    private chatType m_type;
    private int[] m_intParameter;
    private string[] m_stringParameter;
    private uint m_roleID;
    private string m_name;    
    
    private HttpResponsePlayerInfo m_PlayerInfo;
    [SerializeField]
    private TeamplayRoomContext m_TeamplayRoomContext;  

    public void FlowerType(uint roleID, string name = null, int[] parameter = null)
    {
        m_type = chatType.Flower;

        GetComponent<UIStateItem>().State = 1;
        m_roleID = roleID;
        m_name = name;
        m_intParameter = parameter;
    }

    public void PhotoType(uint roleID, int[] parameter = null)
    {
        m_type = chatType.Photo;

        GetComponent<UIStateItem>().State = 0;
        GetComponentInChildren<EmojiText>().text = Localization.UnionChatLook;
        m_roleID = roleID;
        m_intParameter = parameter;
    }

    /// <summary>
    /// intParameter needs at least three entries and stringParameter at least two, because OnClick
    /// reads fixed indexes from both.
    /// </summary>
    public void GameInviteType(uint roleID, int[] intParameter, string[] stringParameter)
    {
        m_type = chatType.GameInvite;

        GetComponent<UIStateItem>().State = 0;
        GetComponentInChildren<EmojiText>().text = Localization.UnionChatJoin;
        m_roleID = roleID;
        m_intParameter = intParameter;
        m_stringParameter = stringParameter;
    }

    public void OnClick()
    {
        switch (m_type)
        {
            case chatType.Flower:
                {
                    // Flower checks run in order: not self, then enough gold for flowerCostCoin,
                    // then confirmation. The first failing check shows a tip and stops.
                    if(m_roleID == LocalPlayerDatabase.LoginInfo.roleID)
                    {
                        UILobby.Current.ShowTips(Localization.TipsCannotSendFlowerToSelf);
                        return;
                    }

                    if (LocalPlayerDatabase.PlayerInfo.gold < LocalPlayerDatabase.Settings.flowerCostCoin)
                    {
                        UILobby.Current.ShowTips(string.Format(Localization.TipsNoEnoughMoney, Localization.Coin));
                        return;
                    }

                    if (FlowerConfirmUI.IsFlowerAutoConfirm() == false)
                    {                        
                        // Assumes the popup just opened is the confirm dialog, so SendFlower is
                        // wired to its OnConfirmed.
                        UILobby.Current.Popup(m_FlowerConfirmUI);
                        UILobby.Current.CurrentPopup().GetComponent<FlowerConfirmUI>().OnConfirmed = SendFlower;
                    }
                    else
                    {
                        SendFlower();
                    }
                }
                break;

            case chatType.Photo:
                {
                    // The page opens before its data arrives. UseOtherPlayerInfo fills it at once
                    // for the local player (role 0, no info), or later from the player info
                    // response for anyone else.
                    UILobby.Current.GoToPage(m_MySpaceUI);
					

                    if(m_roleID == LocalPlayerDatabase.LoginInfo.roleID)
                    {
						UILobby.Current.CurrentPage().GetComponent<MySpaceUI>().UseOtherPlayerInfo(0, null, 1);
                    }
                    else
                    {
                        GameMessages.HttpRequestPlayerInfo request = new GameMessages.HttpRequestPlayerInfo();
                        request.requestRoleID = m_roleID;

                        GameHttpManager.Inst.Send<GameMessages.HttpResponsePlayerInfo>(request, response =>
                        {
                            m_PlayerInfo = response;
							UILobby.Current.CurrentPage().GetComponent<MySpaceUI>().UseOtherPlayerInfo(m_roleID, m_PlayerInfo,1);
                        },
                        null, null, true);
                    }
                }
                break;

            case chatType.GameInvite:
                {
                    // Invites from the local player are ignored with no tip. The remaining checks
                    // need the unlock grade, no open team room UI, and inGamePlayMode equal to -1.
                    if (m_roleID == LocalPlayerDatabase.LoginInfo.roleID)
                    {
                        return;
                    }

                    if (LocalPlayerDatabase.PlayerInfo.publicInfo.grade < LocalPlayerDatabase.Settings.teamplayUnlockGrade)
                    {
                        UILobby.Current.ShowTips(Localization.UnionTeamPlayNoAllow);
                        return;
                    }
                    if (UILobby.Current.GetComponentInChildren<TeamplayRoomUI>())
                    {
                        UILobby.Current.ShowTips(Localization.AlreadyInTeam);
                        return;
                    }

                    if (LocalPlayerDatabase.PlayerInfo.inGamePlayMode != -1)
                    {
                        UILobby.Current.ShowTips(Localization.AlreadyInGame);
                        return;
                    }


                    // Index layout: the int array holds team ID, server port and time at 0, 1 and
                    // 2; the string array holds server IP and room auth key at 0 and 1.
                    GameMessages.InviterInfo inviteInfo = new GameMessages.InviterInfo();
                    inviteInfo.teamID = m_intParameter[0];
                    inviteInfo.roleID = m_roleID;
                    inviteInfo.teamServerIP = m_stringParameter[0];
                    inviteInfo.teamServerPort = m_intParameter[1];
                    inviteInfo.roomAuthKey = m_stringParameter[1];
                    inviteInfo.time = m_intParameter[2];                    

                    // The room context is instantiated and initiated with the invite plus the
                    // player's current union. The room is entered from the callback passed last.
                    m_TeamplayRoomContext.Instantiate().Initiate(inviteInfo.teamID, inviteInfo.roleID, inviteInfo.teamServerIP, inviteInfo.teamServerPort, inviteInfo.roomAuthKey, inviteInfo.time, LocalPlayerDatabase.PlayerInfo.curUnionID,() =>
                    {
                        TeamplayRoomContext.instance.EnterTeamRoom();
                    });

                    break;
                }
        }        
    }    

    void SendFlower()
    {
        LocalPlayerDatabase.SendFlower(m_roleID, false, OnSendFlowerSuccess, 1);
    }

    void OnSendFlowerSuccess()
    {
        // m_name is only set by FlowerType; a null name is formatted as empty text.
        UILobby.Current.ShowTips(string.Format(Localization.TipsFlowerSent, m_name));
    }


}
