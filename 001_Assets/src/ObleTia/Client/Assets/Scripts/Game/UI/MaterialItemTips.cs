/*
 * Fills a tooltip for an item with its drop-item display and tip text. For cloth materials only,
 * it also shows how many the player owns, showing 0 when none are held; for other items the owned
 * row is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MaterialItemTips : MonoBehaviour
{
    private int m_ItemID;

    public DropItemUI m_DropItem;
    public Text m_OwnCount;
    public GameObject m_OwnObj;
    public Text m_Desc;

    public void SetInfo(int itemID)
    {
        m_ItemID = itemID;

        DropItem info = LocalResources.DropItemTable.Get(m_ItemID);
        if (info == null)
        {
            return;
        }
        m_DropItem.SetInfo(info);

        m_Desc.text = info.Tips;

        if (ClothManager.IsClothMaterial(m_ItemID))
        {
            GameMessages.ItemInfo itemInfo = ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.clothMaterialOwned, p => p.itemID == m_ItemID);
            m_OwnCount.text = itemInfo == null ? "0" : itemInfo.itemCount.ToString();
            m_OwnObj.SetActive(true);
        }
        else
        {
            m_OwnObj.SetActive(false);
        }
    }
}
