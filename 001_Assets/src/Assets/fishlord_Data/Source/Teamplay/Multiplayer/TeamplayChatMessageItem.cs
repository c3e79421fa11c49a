/*
 * Fills one chat row with the sender name, the trimmed message and optional role decorations, and
 * reports whether it could.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class TeamplayChatMessageItem : MonoBehaviour
{
	[SerializeField]
	private Text m_UserName;
	[SerializeField]
	private BlueDiamondIcon m_BlueDiamondIcon;
	[SerializeField]
	private Text m_Message;
	[SerializeField]
	private Color m_NormalTextColor;

	public bool Create(string userName, string message, uint roleID, GameMessages.PlayerPublicInfo info)
	{
		// Returns false without changing anything when either Text reference is unset or the
		// message is null or empty; TeamplayChatFrame then does not parent or queue the row.
		if(!m_UserName || !m_Message)
		{
			return false;
		}

		if(string.IsNullOrEmpty(message))
		{
			return false;
		}

		m_UserName.text = userName;
		m_Message.text = message.Trim();

		if(m_BlueDiamondIcon != null)
		{
			m_BlueDiamondIcon.SetRoleID(roleID);
		}

        // The VIP display is optional and is updated only when a ShowVipInfo sits on the name
        // Text's object.
        if(m_UserName.GetComponent<ShowVipInfo>() != null)
        {
            m_UserName.GetComponent<ShowVipInfo>().UpdateVipInfo(roleID, info);
        }

		return true;
	}
}
