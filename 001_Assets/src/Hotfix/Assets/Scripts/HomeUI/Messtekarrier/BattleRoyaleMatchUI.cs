/*
 * Runs the battle-royale matchmaking wait screen. OnEnable resets the state, picks the best area,
 * shows the close button after a delay and starts polling RequestMatchStatus. Each status response
 * cancels the polling and then either starts the game when a roomId arrives, cancels on timeout or
 * user request, or reschedules polling using the server's waitingMS. m_RequestingMatching marks a
 * status request in flight, so a close during it only sets m_ReadyToCancel and the cancel is sent
 * from the response. m_MatchSuccess makes StartGame run once and makes late responses return
 * early.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BattleRoyaleMatchUI : MonoBehaviour
{
    public Text m_StateTips;
    public UINumberGrow m_PlayerNumber;
    public Text m_TotalNumber;
    public GameObject m_CloseButton;
    /// <summary>
    /// Compared against differences of UtcTimeStamp.Now values, so it uses the same unit as those
    /// stamps.
    /// </summary>
    public float m_MatchTimeout;
    public float m_ShowCloseButtonDelay;
    private int m_MatchStartTime;
    private bool m_RequestingMatching;
    private bool m_ReadyToCancel;
    private int m_BestAreaID;
    private bool m_MatchSuccess;

    public void OnClose()
    {
        // Stops polling and the pending close-button reveal before the cancel flow begins.
        CancelInvoke();
        if (m_MatchSuccess)
        {
            UILobby.Current.GoBack();
        }

        m_StateTips.text = Localization.CancellingMatchTips;
        m_CloseButton.GetComponent<Button>().enabled = false;

        // While a status request is outstanding, the cancel is deferred to MatchStatusResponse
        // instead of being sent alongside it.
        if (m_RequestingMatching)
        {
            m_ReadyToCancel = true;
        }
        else
        {
            RequestCancelMatch(true);
        }
    }

    void OnEnable()
    {
        m_MatchSuccess = false;

        m_BestAreaID = AreaPings.FindBestAreaID();

        m_CloseButton.GetComponent<Button>().enabled = true;

        m_RequestingMatching = false;
        m_ReadyToCancel = false;

        m_MatchStartTime = UtcTimeStamp.Now;

        m_PlayerNumber.SetNumber(1);
        m_TotalNumber.text = string.Empty;  //目前不显示

        m_StateTips.text = Localization.MatchStart + "...";
        m_CloseButton.SetActive(false);
        // Invoke and CancelInvoke use method names as strings, so renaming these methods silently
        // breaks scheduling.
        Invoke("DelayShowCloseButton", m_ShowCloseButtonDelay);

        // Clearing any earlier schedule first keeps a single repeating poll. A delay of 0 sends
        // the first request at once, then every 2 seconds until a response reschedules it.
        CancelInvoke("RequestMatchStatus");
        const float matchingInterval = 2f;
        InvokeRepeating("RequestMatchStatus", 0, matchingInterval);

    }

    void OnDisable()
    {
        CancelInvoke();
    }
    void DelayShowCloseButton()
    {
        m_CloseButton.SetActive(true);
    }

    void RequestCancelMatch(bool manual)
    {
        GameMessages.HttpRequestBattleRoyaleCancelMatch msg = new GameMessages.HttpRequestBattleRoyaleCancelMatch();
        msg.grade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;
        msg.areaID = m_BestAreaID;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseBattleRoyaleCancelMatch>(
            msg,
            response =>
            {
                // The user cancel matching but the server return try again in less 200 milliseconds.
                if (m_MatchSuccess)
                {
                    return;
                }

                // A nonzero roomId means a match was made even though a cancel was requested, so
                // the game starts. A successful cancel shows the manual or timeout tip and leaves.
                // Anything else re-enables the button and polls again.
                if (response.roomId != 0)
                {
                    m_StateTips.text = Localization.MatchSucceed;
                    StartGame((int)response.roomId);
                }
                else if (response.success)
                {
                    UILobby.Current.ShowTips(manual ? Localization.MatchCancelledTips : Localization.MatchingTimeoutTips);
                    UILobby.Current.GoBack();
                }
                else
                {
                    m_CloseButton.GetComponent<Button>().enabled = true;
                    RequestMatchStatus();
                }
            },
            null,
            () =>
            {
                // The callback passed in this position re-enables the close button and leaves the
                // screen.
                m_CloseButton.GetComponent<Button>().enabled = true;
                UILobby.Current.GoBack();
            },
            true);
    }

    void RequestMatchStatus()
    {
        m_RequestingMatching = true;
        GameMessages.HttpRequestBattleRoyale msg = new GameMessages.HttpRequestBattleRoyale();
        msg.grade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;
        msg.areaID = m_BestAreaID;
        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBattleRoyale>(msg, MatchStatusResponse);
    }

    void MatchStatusResponse(GameMessages.HttpResponseBattleRoyale msg)
    {
        // The repeating poll is stopped first and rescheduled at the end only if the wait
        // continues, so each response sets the next interval.
        CancelInvoke("RequestMatchStatus");

        // The user cancel matching but the server return try again in less 200 milliseconds.
        if (m_MatchSuccess)
        {
            return;
        }

        m_PlayerNumber.GrowTo(msg.waitingCount);
        // The total is filled in from the first response that reaches here and is not updated
        // afterwards.
        if (string.IsNullOrEmpty(m_TotalNumber.text))
        {
            m_TotalNumber.text = " / " + msg.totalCount.ToString();
        }

        if (msg.roomId != 0)
        {
            m_PlayerNumber.SetNumber(msg.waitingCount);
            m_StateTips.text = Localization.MatchSucceed;
            StartGame((int)msg.roomId);
        }
        else
        {
            m_RequestingMatching = false;
            // Timeout is checked before the user's request, so it sends manual = false and shows
            // the timeout tip.
            if (UtcTimeStamp.Now - m_MatchStartTime > m_MatchTimeout)
            {
                RequestCancelMatch(false);
            }
            else if (m_ReadyToCancel)
            {
                RequestCancelMatch(true);
            }
            else
            {
                // waitingMS is in milliseconds, so for example 1500 gives a 1.5 s first delay and
                // repeat interval.
                float time = msg.waitingMS / 1000f;
                InvokeRepeating("RequestMatchStatus", time, time);
            }
        }
    }

    void StartGame(int roomID)
    {
        // Both the status and cancel responses can report a room, and this guard makes only the
        // first of them start the game.
        if (m_MatchSuccess)
        {
            return;
        }
        m_MatchSuccess = true;
        // The callback passed here leaves this screen and hands the mode and room ID to
        // GameLobbyUI.OnStartGameTimeOut.
        EnterMainGame.Inst.StartGame(0, GameMessages.JoinType.NONE, null, 0, 0, GameMessages.GamePlayMode.BATTLEROYALE, null, () =>
        {
            UILobby.Current.GoBack();
            GameLobbyUI.OnStartGameTimeOut(GameMessages.GamePlayMode.BATTLEROYALE, roomID);
        }, roomID);
    }
}
