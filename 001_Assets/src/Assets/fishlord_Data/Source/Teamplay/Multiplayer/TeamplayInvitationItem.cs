/*
 * Represents one player row in the team invitation list. SetInfo fills the head and the space
 * button. The invite button sets the state to Inviting and raises invitationClicked with the role
 * ID, and the state setter mirrors the state onto a UIStateItem. While inviting, a repeating
 * one-second invoke counts down and shows the seconds left; it stops on timeout or when the state
 * becomes Invitable or Joined. The extension class creates rows from a prefab with their click
 * listener attached and tears them down again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Serializable so that the uint-carrying event can be assigned in the Inspector.
/// </summary>
[System.Serializable]
public class PlayerEvent : UnityEvent<uint> {};

public class TeamplayInvitationItem : UIMaskItem
{
	/// <summary>
	/// The setter casts these values to int for m_State, so their order must match the
	/// UIStateItem's states.
	/// </summary>
	public enum InviteState
	{
		Invitable,
		Inviting,
		Joined,
		PlayingSingle,
		PlayingTeam,
		PlayingJackpot,
		PlayingMess
	}

	public HeadItem m_HeadItem;
	public Button m_InviteButton;
	public UIStateItem m_State;
	public Text m_InvitingTime;

	public InviteState m_InviteState = InviteState.Invitable;

	public GameMessages.PlayerPublicInfo m_PublicInfo;
	public uint m_RoleID;

	public PlayerEvent invitationClicked;

	/// <summary>
	/// Seconds left for the current invitation; it only has meaning while UpdateInvitingTime is
	/// being invoked.
	/// </summary>
	private int m_InvitingCountdown;
	public int m_InvitingMaxCountdown = 15;

	private void OnEnable() 
	{
		m_InviteButton.onClick.AddListener(OnInviteClicked);
	}

	private void OnDisable() 
	{
		m_InviteButton.onClick.RemoveListener(OnInviteClicked);
	}

	public void SetInfo(uint roleID, GameMessages.PlayerPublicInfo info)
	{
        m_PublicInfo = info;
		m_RoleID = roleID;

        m_HeadItem.SetInfo(roleID, info);

        // A running countdown is left untouched, so refreshing the info does not reset a pending
        // invitation's display.
        if (!IsInvoking("UpdateInvitingTime"))
        {
            m_InviteButton.gameObject.SetActive(true);
            m_State.State = 0;
        }

        PlayerSpaceButton spaceButton = GetComponentInChildren<PlayerSpaceButton>();
        if(spaceButton != null)
        {
            spaceButton.SetPlayerID(roleID, -1, info);
        }
    }

    public InviteState inviteState
    {
        get { return m_InviteState; }
        set
        {
            m_InviteState = value;
            switch (m_InviteState)
            {
                case InviteState.Inviting:
                    {                        
                       // Setting Inviting again while the countdown runs does not restart it.
                       if(!IsInvoking("UpdateInvitingTime"))
                       {
							m_InvitingCountdown = m_InvitingMaxCountdown;
							// Called once right away, so the default of 15 shows 14 at once; it
							// then repeats every second after a one-second delay.
							UpdateInvitingTime();

							InvokeRepeating("UpdateInvitingTime", 1.0f, 1.0f);
						}
                    }
                break;
                
                case InviteState.Invitable:
                case InviteState.Joined:
                {
                    // Other states, such as PlayingTeam, leave a running countdown alone.
                    if(IsInvoking("UpdateInvitingTime"))
                    {
                        CancelInvoke("UpdateInvitingTime");
                    }
                }
                break;
            }

            m_State.State = (int)m_InviteState;
        }
    }

    void OnDestory()
    {
        if (IsInvoking("UpdateInvitingTime"))
        {
            CancelInvoke("UpdateInvitingTime");
        }
    }

	private void OnInviteClicked()
	{
        inviteState = InviteState.Inviting;
        invitationClicked.Invoke(m_RoleID);
	}

	private void UpdateInvitingTime()
	{
		// Each tick lowers the count by one. On the tick that reaches 0, the invoke stops and
		// m_State returns to 0, while m_InviteState is left as it was.
		m_InvitingCountdown--;

        if(m_InvitingCountdown == 0)
        {
            CancelInvoke("UpdateInvitingTime");
            m_State.State = 0;
        }
        else
        {
            // Localization.Second is appended as the unit after the number.
            m_InvitingTime.text = m_InvitingCountdown + Localization.Second;
        }
	}
}

public static class TeamplayInvitationItemExtentions
{
    /// <summary>
    /// Creates a row from the prefab, names it after the role ID, parents it without keeping world
    /// position, and adds onClickAction to invitationClicked.
    /// </summary>
    public static TeamplayInvitationItem Instantiate(this TeamplayInvitationItem prefab, uint roleID, GameMessages.PlayerPublicInfo info, Transform parent, UnityAction<uint> onClickAction)    
    {
        var item = Object.Instantiate(prefab);
        item.name = roleID.ToString();
        item.Set(roleID, info);

        item.transform.SetParent(parent, false);
        item.transform.localScale = Vector3.one;

        item.invitationClicked.AddListener(onClickAction);

        return item;
    }
    public static void Destroy(this TeamplayInvitationItem instance)
    {
        // Listeners added by Instantiate are removed before the object is destroyed.
        instance.invitationClicked.RemoveAllListeners();
        Object.Destroy(instance.gameObject);
    }
    public static void Set(this TeamplayInvitationItem instance, uint roleID, GameMessages.PlayerPublicInfo info)
    {
        instance.SetInfo(roleID, info);
    }
}
