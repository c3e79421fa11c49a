/*
 * Shows the box reward from an infinite-box response. SetData treats boxPosition -2 as nothing to
 * show. A missing box or position -1 shows the full flag and disables the button. Any other
 * position is a real box, recorded in LocalPlayerDatabase and shown with its name. ShowBoxInfo
 * opens the unlock popup for that position and passes OnChangeBoxIcon so the popup can switch the
 * sprite to its timing or opened look.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using GameMessages;

public class InGameInfiniteBoxItem : MonoBehaviour
{
	public static int TIMING = 1;
	public static int OPENED = 2;
	public BoxSprite m_BoxSprite;
	public UIPopup m_BoxUnLockInfoUI;
	public UIPage m_BoxOpenUI;
	public GameObject m_IsFullFlag;
	public Text m_BoxName;


	private HttpResponseInfinteBox m_Response;

	public void SetData (HttpResponseInfinteBox response)
	{
		m_Response = response;
		// Returns before SetActive(true), so for -2 the object keeps whatever active state it
		// already had.
		if (m_Response.box != null && m_Response.box.boxPosition == -2) {
			return;
		}
		gameObject.SetActive (true);
		bool indexValid = m_Response.box != null && m_Response.box.boxPosition != -1;
		if (indexValid) 
		{
			LocalPlayerDatabase.BoxID = m_Response.box.boxID;
			LocalPlayerDatabase.AddBoxListInfo (m_Response.box);
			BoxSprite boxSprite = gameObject.GetComponentInChildren<BoxSprite>();
			if (boxSprite != null)
			{
				boxSprite.SetBoxId(m_Response.box.boxID);
			}
			BoxInfo boxInfo = LocalResources.BoxTable.Get (m_Response.box.boxID);
			m_BoxName.text = boxInfo.Name;

		}
		m_IsFullFlag.SetActive (!indexValid);
		m_BoxName.gameObject.SetActive(indexValid);
		gameObject.GetComponent<Button>().enabled = indexValid;
	}

	public void ShowBoxInfo()
	{
		// The box is looked up again by position from LocalPlayerDatabase; no popup opens if it is
		// not found.
		BoxItemInfo boxInfo = LocalPlayerDatabase.FindOneBoxListInfo (m_Response.box.boxPosition);
		if (boxInfo != null)
		{
			m_BoxSprite.SetBoxId (boxInfo.boxID);
			UILobby.Current.Popup(m_BoxUnLockInfoUI);
			BoxInfo info = LocalResources.BoxTable.Get (m_Response.box.boxID);
			UILobby.Current.CurrentPopup ().GetComponent<BoxUnLockUI> ().SetInfo (info, boxInfo, OnChangeBoxIcon, true);
		}

	}

	/// <summary>
	/// Only the TIMING and OPENED status values change the sprite; any other status is ignored.
	/// </summary>
	private void OnChangeBoxIcon(int status)
	{
		if (status == TIMING) 
		{
			m_BoxSprite.ShowTimeIcon ();
		}
		else if (status == OPENED) 
		{
			m_BoxSprite.HideTimeIcon ();
			m_BoxSprite.OpenBox ();
		}
	}
}
