/*
 * Fills a tooltip for one random drop item with its drop icon and tip text. For cloth materials
 * only, it also shows how many of that item the player owns.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothMaterialItemTips : MonoBehaviour
{

    private GameMessages.RandomItemInfo m_Item;
    public RandomDropItem m_RandomDropItem;
    public Text m_OwnCount;
    public GameObject m_OwnObj;

    public Text m_Desc;

    public void SetInfo(GameMessages.RandomItemInfo item)
    {
        m_Item = item;
        // The item is stored before the null check. A null item, or one missing from the drop
        // table, leaves the previous display unchanged.
        if (item == null)
        {
            return;
        }
        DropItem dropItem = LocalResources.DropItemTable.Get(item.itemID);
        if (dropItem == null)
        {
            return;
        }

        m_RandomDropItem.SetInfo(item);
        m_Desc.text = dropItem.Tips;

        if (ClothManager.IsClothMaterial(m_Item.itemID))
        {
            GameMessages.ItemInfo itemInfo = System.Array.Find(LocalPlayerDatabase.PlayerInfo.clothMaterialOwned, (GameMessages.ItemInfo p) =>
            {
                return p.itemID == m_Item.itemID;
            });
            m_OwnCount.text = itemInfo != null ? itemInfo.itemCount.ToString() : "0";
            m_OwnObj.SetActive(true);
        }
        else
        {
            m_OwnObj.SetActive(false);
        }
        
    }
}
