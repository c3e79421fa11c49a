/*
 * One notification row, either for a friend or team invitation or for a sugar-bean gift, with a
 * per-second countdown that removes the row at zero. SetInfo shows the confirm and cancel buttons.
 * Confirm hides the row, then either starts a single game with the inviter or accepts the team
 * invite and builds a team room context. Cancel stops the countdown and destroys the row, and
 * every exit path ends with it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FriendInviteItem : MonoBehaviour
{
    public int m_AutoCancelTime = 15;
    public int m_Interval = 600;
    public PlayerInfoUI m_PlayerInfo;
    public UIStateItem m_TeamState;
    public Text m_TimeText;
    public GameObject m_ConfirmBtn;
    public GameObject m_CancelBtn;
    public GameObject m_OkBtn;
    public GameObject m_RefuseInvitationTxt;
    [SerializeField]
    TeamplayRoomContext m_TeamplayRoomContext = null;

    private GameMessages.InviterInfo m_Info;
    private int m_CountdownTime;

    public void SetInfo(GameMessages.InviterInfo info, int selfRoomGradeId, int overrideCountdown = -1)
    {
        m_Info = info;
        m_PlayerInfo.UseOtherPlayerInfo(info.publicInfo, info.roleID);
        m_TeamState.State = (info.teamID != 0) ? 1 : 0;
        m_ConfirmBtn.SetActive(true);
        m_CancelBtn.SetActive(true);
        m_OkBtn.SetActive(false);

        if(overrideCountdown >= 0)
        {
            // One second is added because Countdown runs at once and decrements first: a 15-second
            // limit stores 16 and shows 15 immediately.
            m_CountdownTime = overrideCountdown + 1;
        }
        else
        {
            m_CountdownTime = m_AutoCancelTime + 1;
        }
        Countdown();
        InvokeRepeating("Countdown", 1f, 1f);
        // The refuse-invitation text is hidden when the last refusal, measured by UtcTimeStamp,
        // was less than m_Interval ago.
        if (UtcTimeStamp.Now - LocalPlayerDatabase.RefuseInvitationTime < m_Interval)
        {
            m_RefuseInvitationTxt.SetActive(false);
        }
        else
        {
            m_RefuseInvitationTxt.SetActive(true);
        }
    }

    public void SetGetSugarBeanInfo(GameMessages.PlayerRoleInfo info)
    {
        Text text = m_TeamState.GetComponentInChildren<Text>(false);
        if(text != null)
        {
            text.text = string.Format(Localization.JackpotGetSuccessTips, LocalPlayerDatabase.Settings.jackpotGiveSugarBean, Localization.SugarBean);
        }

        m_ConfirmBtn.SetActive(false);
        m_CancelBtn.SetActive(false);
        m_OkBtn.SetActive(true);
        // No extra second is added here and the first tick has zero delay, so the row first shows
        // 4 and closes after four more ticks.
        m_CountdownTime = 5;
        InvokeRepeating("Countdown", 0f, 1f);
        m_PlayerInfo.UseOtherPlayerInfo(info.publicInfo, info.roleID);
    }

    private void Countdown()
    {
        m_CountdownTime -= 1;
        if (m_CountdownTime <= 0)
        {
            // Destroy takes effect at the end of the frame, so the text update below still runs on
            // a live object.
            Cancel();
        }
        m_TimeText.text = m_CountdownTime.ToString() + Localization.Second;
    }

    public void Confirm()
    {
        this.gameObject.SetActive(false);
        if (m_Info.teamID != 0)
        {
            DoEnterTeamplayGame();
        }
        else
        {
            DoEnterGame();
        }
    }

    public bool isTeamGame
    {
        // The null check matters because only SetInfo assigns m_Info, and the sugar-bean path
        // leaves it unset.
        get { return m_Info != null && m_Info.teamID != 0; }
    }

    public void Cancel()
    {
        CancelInvoke("Countdown");
        Destroy(this.gameObject);
    }

    void DoEnterGame()
    {
        EnterMainGame.Inst.StartGame(m_Info.roleID, GameMessages.JoinType.JOIN_FRIEND, null, 0, 0, GameMessages.GamePlayMode.SINGLE, null, null, 0, 0);
        Cancel();
    }

    void DoEnterTeamplayGame()
    {
        // send accept response
        GameMessages.HttpRequestInvitationAccept okRequest = new GameMessages.HttpRequestInvitationAccept();
        okRequest.invitorID = m_Info.roleID;
        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBase>(
            okRequest,
            null,
            null);
        Debug.LogFormat("Accept invitation from {0} to team {1}", m_Info.roleID, m_Info.teamID);

        var instance = TeamplayRoomContextExtensions.Instantiate(m_TeamplayRoomContext);
        instance.Initiate(
			m_Info.teamID,
			m_Info.roleID,
			m_Info.teamServerIP,
			m_Info.teamServerPort,
			m_Info.roomAuthKey,
			m_Info.time,
			0,
			() => { TeamplayRoomContext.instance.EnterTeamRoom(); });

		Cancel();
    }
}
