/*
 * Offers an ad-watching revive with a five-second countdown. ShowConfirmInfo starts a
 * once-per-second repeating OnUpdateText, which updates the prompt and cancels when the count
 * reaches zero. OnConfirm stops the countdown, closes the panel and shows the ad, and
 * ReceiveAdAward respawns the player when the ad completes. m_IsConfirm stops a confirmed offer
 * from calling GoBack again when it is later cancelled.
 */
using System.Collections; using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

public class InfiniteReliveUI : MonoBehaviour
{
    public Text m_Text;

    private Delegates.VoidCallback m_OnSuccess;
    private Delegates.VoidCallback m_OnCanceled;

    /// <summary>
    /// 倒计时
    /// </summary>
    private int m_Sec = 5;
    private bool m_IsConfirm = false;

    public void ShowAD()
    {
        UILobby.Current.GoBack();
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)EventTag.CLICK_AD_RELIVE).ToString(), Application.identifier);
        // If the ad is cancelled, OnCanceled runs; m_IsConfirm is already true, so it skips
        // GoBack, which ShowAD has already called.
        AdSDKManager.Inst.ShowAd(AdScene.TAG_ENDLESS_REVIVE, () => { ReceiveAdAward(); }, OnCanceled);
    }

    /// <summary>
    ///领取广告获得的奖励
    /// </summary>
    private void ReceiveAdAward()
    {
        ADdataInfo info = LocalPlayerDatabase.GetADdataInfo(ADawardType.AD_INFINTE_RELIVE);
        // Decrements the cached adCntTdy counter, then respawns the player with the score divided
        // by 100 and clears the death and game-over flags.
        info.adCntTdy--;
        InGameSceneSP.Inst.CreatePlayer(PlayerController.Inst.Slither.Score / 100f, false);
        PlayerController.Inst.DeadInvoked = false;
        PlayerController.HasDiePosition = false;
        InGameScene.Inst.IsGameOver = false;
    }

    public void ShowConfirmInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onCancel = null)
    {
        m_OnSuccess = onSuccess;
        m_OnCanceled = onCancel;
        m_Sec = 5;
        m_IsConfirm = false;
        m_Text.text = string.Format(Localization.Receive, m_Sec);
        // The first tick comes after one second and then one each second: starting from m_Sec 5,
        // the text shows 4, 3, 2 and 1, and the fifth tick cancels.
        InvokeRepeating("OnUpdateText", 1, 1);

        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)EventTag.VIEW_AD_RELIVE).ToString(), Application.identifier);
    }

    public void OnUpdateText()
    {
        /// 五秒倒计时
        if (m_IsConfirm)
        {
            return;
        }
        m_Sec--;
        if (m_Sec <= 0)
        {
            OnCanceled();
        }
        else
        {
            m_Text.text = string.Format(Localization.Receive, m_Sec);
        }
    }

    public void OnConfirm()
    {
        CancelInvoke("OnUpdateText");
        m_IsConfirm = true;
        ShowAD();
    }

    public void OnCanceled()
    {
        CancelInvoke("OnUpdateText");
        if (!m_IsConfirm)
        {
            UILobby.Current.GoBack();
        }
        if (m_OnCanceled != null)
        {
            m_OnCanceled();
        }
    }
}
