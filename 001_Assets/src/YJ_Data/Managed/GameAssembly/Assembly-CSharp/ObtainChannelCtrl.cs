/*
 * Pops up the obtain-channel popup and fills the current popup's ObtainChannel with the entry for
 * an id; Awake publishes the instance as Inst.
 */
using UnityEngine;

// Opens the obtain-channel popup for an ObtainChannelInfo id.
public class ObtainChannelCtrl : MonoBehaviour
{
	public static ObtainChannelCtrl Inst;

	public UIPopup m_ObtainChannelUI;

	private void Awake()
	{
		Inst = this;
	}

	public void ShowObtainChannel(int id)
	{
		UILobby.Current.Popup(m_ObtainChannelUI);
		UILobby.Current.CurrentPopup().GetComponent<ObtainChannel>().ShowObtainChannel(LocalResources.m_ObtainChannelTable.Find(id));
	}
}
