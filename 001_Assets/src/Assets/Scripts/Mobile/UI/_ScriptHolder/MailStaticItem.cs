/*
 * Keeps one mail attachment and passes its item ID and count to the sibling DropItemUI.
 */
using UnityEngine;

public class MailStaticItem : UIMaskItem
{
	public GameMessages.MailItemInfo m_Item;

	public void Initialize(GameMessages.MailItemInfo item)
	{
		m_Item = item;
		GetComponent<DropItemUI>().SetInfo(item.itemID, item.itemCount);
	}
}
