/*
 * Shows one team slot. A filled slot gets the member's head and a leader marker when it is the
 * leader, and an empty slot switches to state 1.
 */
using UnityEngine;

public class TeamplayMatchItem : MonoBehaviour
{
	[SerializeField]
	private HeadItem m_HeadItem;
	[SerializeField]
	private UIStateItem m_State;
	[SerializeField]
	private GameObject m_Leader;
	
	[HideInInspector]
	public GameMessages.PlayerPublicInfo m_PublicInfo;
	[HideInInspector]
	public uint m_RoleID;

	public void SetInfo(uint leaderRoleId, uint roleId, GameMessages.PlayerPublicInfo info)
	{
        // A role ID of 0 or missing info marks the slot empty; the stored role ID and info keep
        // their earlier values.
        if (roleId == 0 || info == null)
        {
            m_State.State = 1;
            return;
        }

        m_PublicInfo = info;
        m_RoleID = roleId;
        m_State.State = 0;

		m_HeadItem.SetInfo(roleId, info);
		
		m_Leader.SetActive(leaderRoleId == roleId);
	}
}
