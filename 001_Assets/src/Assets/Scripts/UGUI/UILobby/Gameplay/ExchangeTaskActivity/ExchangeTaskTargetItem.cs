/*
 * Shows a required item's icon and its count, so 3 held of 5 needed reads 3/5.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeTaskTargetItem : MonoBehaviour
{
	public Image icon;
	public Text count;

	public void SetInfo(int itemID,int haveCount,int targetCount)
	{
       DropItem item = LocalResources.DropItemTable.Get(itemID);
	   icon.sprite = SpriteSource.Inst.FindSprite(item.Icon);
	   count.text = haveCount.ToString() + "/" + targetCount.ToString();
	}

	public void OnClick()
	{
	}
}
