/*
 * Switches between login and logout labels by Facebook login state, and handles Facebook login and
 * logout. Login initializes the SDK if needed, then requests read permissions with HandleResult as
 * the callback. A success or empty result updates OfflineManager flags, clears the message route's
 * base URL and starts a relogin. Logout resets the same flags the other way and also relogins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using GameMessages;

public class FacebookLoginButton : MonoBehaviour {
	public Text m_LoginTxt;
	public Text m_LoginOutTxt;

    void Awake()
    {
    }
   

    void OnEnable()
    {
        // The labels are refreshed only on enable, not when the login state changes while the
        // object stays enabled.
        if (LocalPlayerDatabase.FbLogined)
        {
            m_LoginTxt.gameObject.SetActive(false);
            m_LoginOutTxt.gameObject.SetActive(true);
        }
        else
        {
            m_LoginTxt.gameObject.SetActive(true);
            m_LoginOutTxt.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
    }

    public void OnFacebookLogin()
    {
        if( !FB.IsInitialized )
        {
            // Init completes through its callback, so the login request is issued from there to
            // run only after the SDK is ready.
            FB.Init(() =>
            {
                FB.LogInWithReadPermissions(new System.Collections.Generic.List<string>() { "public_profile", "email", "user_friends" }, HandleResult);
            });
        }
        else
        {
            FB.LogInWithReadPermissions (new System.Collections.Generic.List<string> () { "public_profile", "email", "user_friends" }, HandleResult);
        }
    }
    public void OnFacebookLogout()
    {
        // Clears the saved Facebook login state and the base URL before relogin, so the next
        // connection starts fresh.
        FB.LogOut();
        OfflineManager.Inst.SetLastLoginFBstate(false);
		OfflineManager.Inst.PlayerChoiceLogin = false;
		OfflineManager.Inst.IsHistoryLogined = true;
		OfflineManager.Inst.IsCloseNetWork = false;
        if (GameMessageRoute.Inst != null)
            GameMessageRoute.Inst.BaseUrl = null;
        GameHttpManager.Inst.OnRelogin(); 
    }

    /// <summary>
    /// A null or error result shows a tip and changes nothing. A cancelled result is only logged.
    /// Non-empty and empty raw results both set the flags and relogin. The access token check only
    /// affects what is logged.
    /// </summary>
    protected void HandleResult(IResult result)
    {
        Debug.Log("HandleResult");
        if (result == null)
        {
            Debug.Log("HandleResult::Null Response");
            UILobby.Current.ShowTips(Localization.LoginFBerror);
            return;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("HandleResult::Error Response:\n" + result.Error);
            UILobby.Current.ShowTips(Localization.LoginFBerror);
        }
        else if (result.Cancelled)
        {
            Debug.Log("HandleResult::Cancelled Response:\n" + result.RawResult);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
			OfflineManager.Inst.IsHistoryLogined = true;
			OfflineManager.Inst.PlayerChoiceLogin = true;
			OfflineManager.Inst.IsCloseNetWork = false;
            if (GameMessageRoute.Inst != null)
                GameMessageRoute.Inst.BaseUrl = null;
            Debug.Log("HandleResult::Success Response:\n" + result.RawResult);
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
            Debug.Log("HandleResult::Empty Response:\n" );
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

    
}
