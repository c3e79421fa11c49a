/*
 * Base for space tab pages; holds the viewed player's id and info, which subclasses read.
 */
using UnityEngine;

public class MySpaceTabPage : UnityEngine.MonoBehaviour
{
	protected uint m_OtherPlayerID;
	protected GameMessages.HttpResponsePlayerInfo m_OtherPlayerInfo;

	public virtual void UseOtherPlayerInfo(uint id, GameMessages.HttpResponsePlayerInfo info)
	{
		m_OtherPlayerID = id;
		m_OtherPlayerInfo = info;
	}
}
