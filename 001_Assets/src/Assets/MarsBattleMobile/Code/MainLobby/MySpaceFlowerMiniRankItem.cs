/*
 * Fills one mini-rank row with VIP info, head box and a space button for roleID. The icon is set
 * only for non-null info, and the head box falls back to 0.
 */
using UnityEngine;

public class MySpaceFlowerMiniRankItem : MonoBehaviour
{
	public RemoteTexture m_AccountIcon;
	public ShowVipInfo m_ShowVipInfo;
	public PlayerSpaceButton m_PlayerSpaceButton;


	public void SetInfo(GameMessages.PlayerPublicInfo info,uint roleID)
	{
		if (info != null)
			m_AccountIcon.SetTexture(info.icon);
		m_ShowVipInfo.UpdateVipInfo(roleID, info);//加了Vip
		m_ShowVipInfo.SetIconBox(info == null ? 0 : info.curHeadBox);
		m_PlayerSpaceButton.SetPlayerID(roleID, -1, info);
	}
}
