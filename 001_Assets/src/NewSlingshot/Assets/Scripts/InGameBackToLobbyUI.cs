/*
 * Leaving a match takes a double press. The first press shows a tip and records the time, and
 * Update resets the count if the second press does not come within m_TimeInterval seconds. On the
 * second press, non-witness single or team games with a player grade of at least 170 get a confirm
 * popup. Otherwise the press goes straight to DoBackToLobby, which OnDoBackToLobby also starts
 * directly. DoBackToLobby signals the scene's state machine, records a guide-skip report once per
 * device, waits briefly, then reports and returns to the lobby.
 */
using System.Collections;

using UnityEngine;

public class InGameBackToLobbyUI : MonoBehaviour
{
    public UIPopup m_ConfirmUI;
    public float m_TimeInterval = 1f;
    public int m_QuitCount = 2;
    public string m_FsmBackEventName = "BACK TO LOBBY";

    private float m_LastEscapeTime;
    private int m_Counter;

    void Update()
    {
        if (m_Counter > 0 && Time.time - m_LastEscapeTime > m_TimeInterval)
        {
            m_Counter = 0;
        }
    }

    public void OnButtonClicked()
    {
        m_Counter++;

        // Presses beyond the second do nothing until Update resets the counter.
        if (m_Counter == 1)
        {
            UILobby.Current.ShowTips(Localization.TipsBackToLobby);
            m_LastEscapeTime = Time.time;
        }   
        else if( m_Counter == 2)
        {
            if(ShouldShowConfirmUI && m_ConfirmUI != null)
            {
                UILobby.Current.Popup(m_ConfirmUI);
                // The popup's state is 0 in team mode and 1 otherwise.
                UILobby.Current.CurrentPopup().GetComponent<UIStateItem>().State = GameRuntimeMP.TeamMode ? 0 : 1;
            }
            else
            {
                StartCoroutine(DoBackToLobby());
            }
        }
    }

    public void OnDoBackToLobby()
    {
        StartCoroutine(DoBackToLobby());
    }

    IEnumerator DoBackToLobby()
    {
        PlayMakerFSM fsm = InGameScene.Inst.GetComponent<PlayMakerFSM>();
        if (fsm != null)
        {
            fsm.SendEvent(m_FsmBackEventName);

            // Runs only while neither the skip nor the end flag for this device is set. Setting
            // the skip flag keeps the event from being reported again.
            if(UnityEngine.PlayerPrefs.GetInt("newGuide_skip" + VirtualUniqueDeviceID.ID) <= 0 && PlayerPrefs.GetInt("newGuide_end" + VirtualUniqueDeviceID.ID) <= 0)
            {
                LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 101.ToString(), Application.identifier);
                UnityEngine.PlayerPrefs.SetInt("newGuide_skip" + VirtualUniqueDeviceID.ID, 1);
                UnityEngine.PlayerPrefs.Save();
            }
            // The short wait happens only when a state machine was found.
            yield return Yielders.GetWaitForSeconds(.1f);
        }

        InGameReport.TryInGameReport();
        InGameScene.Inst.BackToLobby();
    }

    bool ShouldShowConfirmUI
    {
        get
        {
            var isDebugMode = GameRuntimeMP.WitnessMode;
            return !isDebugMode && (GameRuntimeMP.SingleMode || GameRuntimeMP.TeamMode)
                && LocalPlayerDatabase.PlayerInfo != null && LocalPlayerDatabase.PlayerInfo.publicInfo.grade >= 170;
        }
    }
}
