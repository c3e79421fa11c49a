/*
 * Shows or hides a chat follow marker for one role. It is visible only when the role is in the
 * local friend list and is neither the logged-in player nor an NPC, and it is checked again on
 * every follow-list change; clicks go to OnClickedBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowChat : MonoBehaviour {
    public Delegates.VoidCallback OnClickedBtn;

    private uint m_ID;
    private bool m_IsNpc;
    // Use this for initialization
    void Start () {
        // Subscribing in Start rather than OnEnable keeps the handler attached while
        // UpdateFollowStatus has the object deactivated, so the marker can be shown again.
        LocalPlayerDatabase.OnFollowListChanged += UpdateFollowStatus;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnFollowListChanged -= UpdateFollowStatus;
    }

    public void SetFollowInfo(uint id, bool npc = false)
    {
        m_ID = id;
        m_IsNpc = npc;
        UpdateFollowStatus();
    }

    private void UpdateFollowStatus()
    {
        if (m_ID == LocalPlayerDatabase.LoginInfo.roleID || m_IsNpc)
	    {  
            this.gameObject.SetActive(false);
            return;
        }

        if (LocalPlayerDatabase.IsInFriendList(m_ID))
        {
            this.gameObject.SetActive(true);
        }
        else 
        {
            this.gameObject.SetActive(false);
        }

    }

    public void OnFollowChatBtnClicked()
    {
        if(OnClickedBtn != null)
        {
            OnClickedBtn();
        }
    }
}
