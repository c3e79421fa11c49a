/*
 * Switches both content items to state 1 in team mode and to state 0 otherwise.
 */
using UnityEngine;

public class InGameMedalRuleTipsUI : MonoBehaviour
{
	public UIStateItem m_ContentItem;

	public UIStateItem m_ContentItem2;

	private void Start()
	{
		UIStateItem uistateItem = this.m_ContentItem;
		int state = (!GameRuntimeMP.TeamMode) ? 0 : 1;
		this.m_ContentItem2.State = state;
		uistateItem.State = state;
	}
}
