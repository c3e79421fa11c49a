/*
 * Runs a login panel with Facebook and guest login plus a login reward claim. UpdateViews sets the
 * main and button states from a saved per-device flag while offline, or from the player's
 * encourageLoginAwardType when online, and runs again whenever player info changes. Both login
 * paths mark the choice in OfflineManager, clear the route BaseUrl and ask GameHttpManager to log
 * in again. ReceiveEncourageLoginAward claims the reward for type 1 (a chosen skin) or type 2. Its
 * reply handler downgrades the type and lists the awarded items in a reward popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class OffLineLoginUI : MonoBehaviour
{
    /// <summary>
    /// Skin item currently chosen for a type 1 claim, written by
    /// EncourageLoginAwardSkinItem.Selected. It is static, so every panel shares it and it keeps
    /// its value after a panel is destroyed.
    /// </summary>
    public static EncourageLoginAwardSkinItem m_SelectedSkinItem;
    public UIStateItem m_MainState;
    public UIStateItem m_ButtonState;

    public Button m_BF_Btn;
    public Button m_Tourist_Btn;

    public CommonRewardPopupUI m_RewardPopup;

    void Awake()
    {
        // Subscribed here and removed in OnDestroy, so a destroyed panel receives no further
        // change events.
        LocalPlayerDatabase.OnPlayerInfoChanged += UpdateViews;
        UpdateViews();
    }
    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= UpdateViews;
    }

    public void UpdateViews()
    {
        if(OfflineManager.Inst.IsOffline)
        {
            // Offline, the main state is read from PlayerPrefs under the device ID plus
            // "IsHistoryLogined"; GetInt returns 0 when the key is missing.
            m_MainState.State = PlayerPrefs.GetInt(OfflineManager.Inst.DeviceID + "IsHistoryLogined");
            m_ButtonState.State = 0;
        }
        else
        {
            // -1 gives button 2 and main 0; 0 gives button 2 and main 1; 1 gives button 1 and main
            // 0; 2 gives button 1 and main 1. Any other value leaves both states as they were.
            switch(LocalPlayerDatabase.PlayerInfo.encourageLoginAwardType)
            {
                case -1:
                {
                    m_ButtonState.State = 2;
                    m_MainState.State = 0;
                    break;
                }
                case 0:
                    {
                        m_ButtonState.State = 2;
                        m_MainState.State = 1;
                        break;
                    }
                case 1:
                    {
                        m_ButtonState.State = 1;
                        m_MainState.State = 0;
                        break;
                    }
                case 2:
                    {
                        m_ButtonState.State = 1;
                        m_MainState.State= 1;
                        break;
                    }
            }
        }
    }

    public void OnLoginFormFB()
    {
        // Both buttons stay disabled until HandleResult runs, so a second login cannot be started
        // while this one is in progress.
        m_BF_Btn.enabled = false;
        m_Tourist_Btn.enabled = false;
        // The SDK is initialised on first use, and the login request is then sent from the init
        // callback.
        if (!FB.IsInitialized)
        {
            FB.Init(() =>
            {
                // Requests the public_profile, email and user_friends read permissions;
                // HandleResult receives the outcome.
                FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, HandleResult);
            });

        }
        else
        {
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, HandleResult);
        }
    }

    protected void HandleResult(IResult result)
    {
        // The buttons are re-enabled for every outcome, including null, error and cancel.
        m_BF_Btn.enabled = true;
        m_Tourist_Btn.enabled = true;

        Debug.Log("HandleResult");

        if (result == null)
        {
            Debug.Log("HandleResult::Null Response");

            UILobby.Current.ShowTips(Localization.LoginFBerror);
            return;
        }

        // An error shows a tip and a cancel only logs. Any other result, with raw text or without,
        // marks the login as chosen, clears BaseUrl and logs in again.
        if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("HandleResult::Error Response:\n" + result.Error);

            UILobby.Current.ShowTips(Localization.LoginFBerror);
        }
        else if (result.Cancelled)
        {
            Debug.Log("HandleResult::Cancelled Response:\n" + result.RawResult);
        }
        else if (!String.IsNullOrEmpty(result.RawResult))
        {
            OfflineManager.Inst.IsHistoryLogined = true;
            OfflineManager.Inst.PlayerChoiceLogin = true;

            OfflineManager.Inst.IsCloseNetWork = false;
            if (GameMessageRoute.Inst != null)
                GameMessageRoute.Inst.BaseUrl = null;

            Debug.Log("HandleResult::Success Response:\n" + result.RawResult);

       

            // Both branches call OnRelogin; the token only decides whether its user ID is logged.
            if (AccessToken.CurrentAccessToken != null)
            {
                Debug.Log("AccessToken.CurrentAccessToken.UserId=" + AccessToken.CurrentAccessToken.UserId);

                GameHttpManager.Inst.OnRelogin();
            }
            else
            {
                GameHttpManager.Inst.OnRelogin();
            }
        }
        else
        {
            OfflineManager.Inst.IsHistoryLogined = true;
            OfflineManager.Inst.PlayerChoiceLogin = true;

            OfflineManager.Inst.IsCloseNetWork = false;

            if (GameMessageRoute.Inst != null)
                GameMessageRoute.Inst.BaseUrl = null;

            Debug.Log("HandleResult::Empty Response:\n");

       

            if (AccessToken.CurrentAccessToken != null)
            {
                Debug.Log("AccessToken.CurrentAccessToken.UserId=" + AccessToken.CurrentAccessToken.UserId);

                GameHttpManager.Inst.OnRelogin();
            }
            else
            {
                GameHttpManager.Inst.OnRelogin();
            }
        }
    }

    public void LoginFromTourist()
    {
        m_BF_Btn.enabled = false;
        m_Tourist_Btn.enabled = false;
        // Passes false to SetLastLoginFBstate, then sets the same flags as the Facebook path; here
        // OnRelogin is called before BaseUrl is cleared.
        OfflineManager.Inst.SetLastLoginFBstate(false);
        OfflineManager.Inst.IsHistoryLogined = true;
        OfflineManager.Inst.PlayerChoiceLogin = true;

        OfflineManager.Inst.IsCloseNetWork = false;
        GameHttpManager.Inst.OnRelogin();

        if (GameMessageRoute.Inst != null)
            GameMessageRoute.Inst.BaseUrl = null;
    }

    public void ReceiveEncourageLoginAward()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            return;
        }
        switch(LocalPlayerDatabase.PlayerInfo.encourageLoginAwardType)
        {
            // Types -1 and 0 have nothing to claim. Type 1 needs a selected skin and sends its
            // m_SkinID; type 2 sends 0 as the skin.
            case -1:
            case 0:
                {
                    return;
                }
            case 1:
                {
                    if(null == m_SelectedSkinItem)
                    {
                        UILobby.Current.ShowTips(Localization.SelectSkinFirst);
                        return;
                    }  
                    LocalPlayerDatabase.ReceiveEncourageLoginAward(1, m_SelectedSkinItem.m_SkinID, ReReceiveEncourageLoginAward);
                    break;
                }
            case 2:
                {
                    LocalPlayerDatabase.ReceiveEncourageLoginAward(2, 0, ReReceiveEncourageLoginAward);
                    break;
                }
     
        }
    }

    private void ReReceiveEncourageLoginAward(GameMessages.HttpResponseencourageLoginAward response)
    {
        // After a claim, type 1 becomes -1 and any other type becomes 0; UpdateViews maps both to
        // button state 2.
        if(LocalPlayerDatabase.PlayerInfo.encourageLoginAwardType == 1)
        {
            LocalPlayerDatabase.PlayerInfo.encourageLoginAwardType = -1;
        }
        else
        {
            LocalPlayerDatabase.PlayerInfo.encourageLoginAwardType = 0;
        }
        LocalPlayerDatabase.RefreshAssetsInfo(null);

        // Shows a popup built from m_RewardPopup and adds one entry per awarded item, in reply
        // order.
        CommonRewardPopupUI ui = CommonRewardPopupUI.Show(m_RewardPopup, null);

        int count = response.awardItems.Length;
        for (int i = 0; i < count; ++i)
        {
            ui.AddDropItem(response.awardItems[i]);
        }
    }

    public void ShowEncourageLoginExplain()
    {
        ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.EncourageLoginExplain, null);
    }
}
