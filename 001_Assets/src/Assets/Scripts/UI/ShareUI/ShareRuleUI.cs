/*
 * Forwards a share click to the ShareUI on the current lobby page.
 */
using UnityEngine;

public class ShareRuleUI : MonoBehaviour
{
	public void ClickToShare()
	{
		UILobby.Current.CurrentPage().GetComponent<ShareUI>().OnShare();
	}
}
