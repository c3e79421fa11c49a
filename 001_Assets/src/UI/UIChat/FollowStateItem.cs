/*
 * Picks which of three follow-state visuals to show for one role: mutual when the role is in the
 * friend list, followed when it is in the follow list, and to-follow otherwise. SetFollowInfo sets
 * the role, and while the item is enabled it also refreshes on every follow-list change. The
 * follow and cancel buttons go through LocalPlayerDatabase, and on success they raise
 * OnFollowStateChanged and show a tip with the role's name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FollowStateItem : MonoBehaviour {
    public GameObject m_ToFollowStatus;       //未关注状态 
    public GameObject m_FollowedStatus;       //已关注状态
    public GameObject m_MutualStatus;         //相互关注状态

    /// <summary>
    /// When true, the item stays visible for the player's own role, an NPC or an unset ID, and
    /// shows the to-follow visual.
    /// </summary>
    public bool m_ShowOnSelfOrNPC;
    public Delegates.VoidCallback OnFollowStateChanged;

    private uint m_ID;
    private string m_FollowName;
    private bool m_IsNpc;

    void Start () {

    }

    void OnEnable ()
    {   
	   LocalPlayerDatabase.OnFollowListChanged += UpdateFollowStatus;
       // An ID of 0 means SetFollowInfo has not run yet, so the refresh waits for it.
       if (m_ID != 0)
       {
           UpdateFollowStatus();
       }
    }

    void OnDisable ()
    {
        // UpdateFollowStatus can deactivate this object, so a hidden item stops hearing list
        // changes until something enables it again.
        LocalPlayerDatabase.OnFollowListChanged -= UpdateFollowStatus;
    }

    void OnDestroy()
    {
    }

    public void SetFollowInfo(uint id, string name, bool npc=false)
    {
        m_ID = id;
        m_FollowName = name;
        m_IsNpc = npc;
        UpdateFollowStatus();
    }
    
    private void UpdateFollowStatus()
    {
        // m_ToFollowStatus is used without a null check here and below, so it must be assigned;
        // the mutual and followed objects are optional.
        if (m_ID == 0 || m_ID == LocalPlayerDatabase.LoginInfo.roleID || m_IsNpc)
	    {
            this.gameObject.SetActive(m_ShowOnSelfOrNPC);

            if (m_ShowOnSelfOrNPC)
            {
                if (m_MutualStatus != null)
                    m_MutualStatus.SetActive(false);
                if (m_FollowedStatus != null)
                    m_FollowedStatus.SetActive(false);
                m_ToFollowStatus.SetActive(true);
                // For self or NPC, the to-follow visual is set to image state 1 with its outline
                // off.
                var state = m_ToFollowStatus.GetComponentInChildren<UIStateImage>();
                if (state != null)
                    state.State = 1;
                var outline = m_ToFollowStatus.GetComponentInChildren<Outline>();
                if (outline != null)
                    outline.enabled = false;
            }
            else {
               m_ToFollowStatus.SetActive(false);
               if (m_FollowedStatus != null)
                   m_FollowedStatus.SetActive(false);
               if (m_MutualStatus != null)
                   m_MutualStatus.SetActive(false);
            }
            return;
        }

        this.gameObject.SetActive(true);

        // Without a mutual object assigned, a friend falls through to the follow-list check below.
        if (LocalPlayerDatabase.IsInFriendList(m_ID) && m_MutualStatus != null)
        {
            m_MutualStatus.SetActive(true);
            m_ToFollowStatus.SetActive(false);
            if (m_FollowedStatus != null)
                m_FollowedStatus.SetActive(false);
            return;
        }

        if (LocalPlayerDatabase.IsInFollowList(m_ID))
        {
            if (m_MutualStatus != null)
                m_MutualStatus.SetActive(false);
            m_ToFollowStatus.SetActive(false);
            // If no followed object is assigned, a followed role hides the whole item instead.
            if (m_FollowedStatus != null)
                m_FollowedStatus.SetActive(true);
            else
                this.gameObject.SetActive(false);
        }
        else
        {
            if (m_MutualStatus != null)
                m_MutualStatus.SetActive(false);
            m_ToFollowStatus.SetActive(true);
            if (m_FollowedStatus != null)
                m_FollowedStatus.SetActive(false);
        }
    }

    private void InvokeChanged()
    {
        if (OnFollowStateChanged != null)
        {
            OnFollowStateChanged();
        }
    }

    public void OnFollowClicked()
    {
        if (m_ID == LocalPlayerDatabase.LoginInfo.roleID)
        {
            UILobby.Current.ShowTips(Localization.TipsCannotFollowSelf);
            return;
        }

        if (m_IsNpc)
        {
            UILobby.Current.ShowTips(Localization.TipsCannotFollowOther);
            return;
        }

        LocalPlayerDatabase.Follow( m_ID,delegate() { 
            InvokeChanged();
            UILobby.Current.ShowTips(String.Format(Localization.TipsFollowSuccess, m_FollowName));
        });
    }

    public void OnCancelFollowClicked()
    {   
        string msg = string.Format(Localization.MsgBoxCancelFollow, m_FollowName);
        // Only the confirm choice sends the cancel request; the other choice passes null.
        UILobby.Current.ShowMessageBoxYesNo(msg, Localization.MsgBoxConfirm, Localization.MsgBoxConsidering, Localization.MsgBoxTitle,
            delegate() { LocalPlayerDatabase.CancelFollow( m_ID, delegate () {
                                InvokeChanged();
                                UILobby.Current.ShowTips(String.Format(Localization.TipsFollowCancel, m_FollowName));
                            });
            }, null);
    }
}
