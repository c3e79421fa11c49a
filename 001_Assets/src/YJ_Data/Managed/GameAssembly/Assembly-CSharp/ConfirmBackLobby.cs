/*
 * Confirms leaving a match. Cancelling, disabling the popup, and quitting each unpause the in-game
 * scene. Quitting also waits 0.1 s, sends the in-game report and then returns to the lobby.
 */
using UnityEngine;
using System.Collections;
using GameMessages;


public class ConfirmBackLobby : MonoBehaviour
{
    public void OnQuit()
    {
        StartCoroutine(DoBackToLobby());
    }

    /// <summary>
    /// Unpauses whenever the popup is disabled, so the match resumes however the popup goes away.
    /// </summary>
    void OnDisable()
    {
        if (InGameSceneSP.Inst != null)
        {
            InGameSceneSP.Inst.Pause(false);
        }
    }

    public void OnCancel()
    {
        if (InGameSceneSP.Inst != null)
        {
            InGameSceneSP.Inst.Pause(false);
        }
        UILobby.Current.GoBack();
    }

    IEnumerator DoBackToLobby()
    {
        if (InGameSceneSP.Inst != null)
        {
            InGameSceneSP.Inst.Pause(false);
        }
        // The short wait after unpausing comes before the report and the scene change.
        yield return Yielders.GetWaitForSeconds(0.1f);

        InGameReport.TryInGameReport();
        InGameScene.Inst.BackToLobby();
    }
}
