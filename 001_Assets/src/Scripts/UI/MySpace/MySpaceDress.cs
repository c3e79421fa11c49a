/*
 * Dress tab of a player's space: enabling it selects the first tab, and a player id passes one
 * player info to both dress pages, with id 0 meaning the local player.
 */
using UnityEngine;
using GameMessages;

public class MySpaceDress : MySpaceTabPage {
	#region member
	public UITabPage m_UITabPage;
	public MySpaceDressPage m_RolePage;
	public MySpaceDressPage m_HangWidgetPage;
	#endregion

	#region unity callback
	void OnEnable()
	{
		m_UITabPage.SetSelectedTabIndex (0);
	}
	#endregion

	public override void UseOtherPlayerInfo (uint id, HttpResponsePlayerInfo info)
	{
		base.UseOtherPlayerInfo (id, info);
		SetPlayerInfo (id);
	}

	public void SetPlayerInfo(uint id)
	{
		HttpResponsePlayerInfo info = (id == 0) ? LocalPlayerDatabase.PlayerInfo : m_OtherPlayerInfo;
		m_RolePage.SetPlayerInfo (info);
		m_HangWidgetPage.SetPlayerInfo (info);
	}
}
