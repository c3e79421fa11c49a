/*
 * Handles the team-play entry popup's three buttons: join, create a room and show the intro. Join
 * either asks the HTTP service for a match server and hands it to the match popup, or starts a
 * team game directly, depending on a local setting. Create sets up the room context, withdraws
 * pending team invites, then enters the room.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (UIPopup), typeof (CanvasGroup))]
public class TeamplayPopupUI : MonoBehaviour
{
    FriendInvitePanel m_FriendInvitePanel;

    [SerializeField]
    private TeamplayRoomContext m_TeamplayRoomContext;

    [SerializeField]
    private Button m_JoinTeamplayButton;

    [SerializeField]
    private Button m_CreateTeamplayButton;

    [SerializeField]
    private Button m_InfoButton;

    [SerializeField]
    private UIPopup m_TeamplayIntroPopup;

    [SerializeField]
    private UIPopup m_TeamplayMatchUI;
    
    void OnEnable() {
		m_JoinTeamplayButton.onClick.AddListener (JoinTeamplayButtonClicked);
		m_CreateTeamplayButton.onClick.AddListener (CreateTeamplayButtonClicked);
		m_InfoButton.onClick.AddListener (InfoButtonClicked);

        // The panel is only searched for while the field is null, then kept for later enables.
        m_FriendInvitePanel = m_FriendInvitePanel ?? FindObjectOfType<FriendInvitePanel>();
    }

    void OnDisable ()
    {
        m_JoinTeamplayButton.onClick.RemoveListener(JoinTeamplayButtonClicked);
        m_CreateTeamplayButton.onClick.RemoveListener(CreateTeamplayButtonClicked);
        m_InfoButton.onClick.RemoveListener(InfoButtonClicked);
    }

    //快速匹配或者加入组队房
    void JoinTeamplayButtonClicked ()
    {

        if (LocalPlayerDatabase.Settings.isTeamplayMatch)
        {
            RequestTeamMatch();
        }
        else
        {
            EnterMainGame.Inst.StartGame(0, GameMessages.JoinType.NONE, null, 0, 0, GameMessages.GamePlayMode.TEAM);
        }
    }

    void RequestTeamMatch()
    {
        GameHttpManager.Inst.Send<GameMessages.HttpResponseTeamMatchServer>(new GameMessages.HttpRequestTeamMatchServer(),
                                                                                OnHttpTeamMatch, showLoading: true);
    }

    /// <summary>
    /// The match popup is opened first so CurrentPopup returns it; teamID 0 with one member makes a
    /// single match.
    /// </summary>
    void OnHttpTeamMatch(GameMessages.HttpResponseTeamMatchServer server)
    {

        UILobby.Current.Popup(m_TeamplayMatchUI);
        var item = UILobby.Current.CurrentPopup().GetComponent<TeamplayMatchUI>();
        item.SetServer(server, 0, 1);
    }

    //创建组队房
    void CreateTeamplayButtonClicked ()
    {
        if (m_TeamplayRoomContext)
        {
            // The invite and room steps run only in the callback passed to Initiate.
            m_TeamplayRoomContext.Instantiate().Initiate(() =>
            {
                if (m_FriendInvitePanel != null)
                {
                    FriendInviteItem[] children = m_FriendInvitePanel.m_Container.GetComponentsInChildren<FriendInviteItem>(true);
                    System.Array.ForEach(children, item =>
                    {
                        // Cancels every team-game invite except the template item.
                        if (item.isTeamGame && item != m_FriendInvitePanel.m_ItemTemplate)
                        {
                            item.Cancel();
                        }
                    });
                }
                TeamplayRoomContext.instance.EnterTeamRoom();
            });
        }
        else
        {
            Debugger.LogError("Missing team room context", null);
        }
    }

    void InfoButtonClicked ()
    {
        if (m_TeamplayIntroPopup)
        {
            UILobby.Current.Popup(m_TeamplayIntroPopup);
        }
        else
        {
            Debugger.LogError("Missing team play intro popup", null);
        }
    }
    
}
