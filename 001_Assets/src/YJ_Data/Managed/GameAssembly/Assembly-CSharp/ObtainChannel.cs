/*
 * Fills a popup with one text row per obtain channel and remembers a callback for its confirm
 * button. All three entry points end in ShowItems: a raw table id, an ObtainChannelInfo, or an id
 * list titled by a drop item's name. ShowItems destroys the previous rows, hides the template and
 * clones it once for each id found in the channel item table; unknown ids are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The popup that lists where an item can be obtained (ObtainChannelInfo and its ObtainChannelItemInfo rows).
public class ObtainChannel : MonoBehaviour
{
	public Text m_Title;

	public Text m_ItemTemplate;

	private List<Text> m_Items = new List<Text>();

	private Delegates.VoidCallback m_OnConfirm;

	public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null)
	{
		// The value is converted and offset by one, so data 0 looks up info id 1.
		int id = System.Convert.ToInt32(data) + 1;
		ShowObtainChannel(LocalResources.m_ObtainChannelTable.Find(id), onSuccess);
	}

	public void ShowObtainChannel(ObtainChannelInfo info, Delegates.VoidCallback onConfirm = null)
	{
		if (info == null)
		{
			ShowItems(string.Empty, new int[0], onConfirm);
			return;
		}
		ShowItems(info.Title, info.Obtains, onConfirm);
	}

	public void ShowObtainChannelInfo(int[] obtainChannel, int materialID, Delegates.VoidCallback onJumpToModule = null)
	{
		DropItem item = LocalResources.DropItemTable.Find(materialID);
		ShowItems(item != null ? item.Name : string.Empty, obtainChannel, onJumpToModule);
	}

	private void ShowItems(string title, int[] obtains, Delegates.VoidCallback onConfirm)
	{
		m_OnConfirm = onConfirm;
		if (m_Title != null)
		{
			m_Title.text = title;
		}
		for (int i = 0; i < m_Items.Count; i++)
		{
			Destroy(m_Items[i].gameObject);
		}
		m_Items.Clear();
		// Old rows are already destroyed, so with no template or no ids the popup is left with
		// only the title.
		if (m_ItemTemplate == null || obtains == null)
		{
			return;
		}
		m_ItemTemplate.gameObject.SetActive(false);
		for (int i = 0; i < obtains.Length; i++)
		{
			ObtainChannelItemInfo channel = LocalResources.m_ObtainChannelItemTable.Find(obtains[i]);
			if (channel == null)
			{
				continue;
			}
			Text text = Instantiate(m_ItemTemplate, m_ItemTemplate.transform.parent);
			text.gameObject.SetActive(true);
			text.text = channel.Name + " " + channel.Desc;
			m_Items.Add(text);
		}
	}

	public void OnConfirm()
	{
		// The popup closes first, so the callback runs after the lobby has gone back.
		UILobby.Current.GoBack();
		if (m_OnConfirm != null)
		{
			m_OnConfirm();
		}
	}
}
