/*
 * Shows one crafting material needed for a cloth: its icon and name from the drop item table, and
 * an owned/required count. The required count comes from the cloth's permanent store entry, found
 * through ClothManager.GetClothForeverStoreID and matched by material ID. The owned count comes
 * from the player's clothMaterialOwned list. When the player has too few, the icon is faded and
 * the count recoloured. Clicking opens the obtain-channel popup for the material and passes on the
 * callback given to SetInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MaterialItem : MonoBehaviour
{
    private int m_MaterialID;
    private int m_ClothID;

    public Image m_Icon;
    public Text m_ItemName;
    public Text m_Count;

    public Color m_EnoughColor;
    public Color m_NotEnoughColor;

    public UIPopup m_ObtainChannel;

    private int m_ItemTotalCount = 0;
    private int m_ItemOwnedCount = 0;

    /// <summary>
    /// Stored by SetInfo and handed to the obtain-channel popup on click.
    /// </summary>
    private Delegates.VoidCallback m_OnJumpToModule;

    public void SetInfo(int materialID, int clothID, Delegates.VoidCallback onJumpToModule)
    {
        m_MaterialID = materialID;
        m_ClothID = clothID;
        m_OnJumpToModule = onJumpToModule;
        DropItem dropInfo = LocalResources.DropItemTable.Get(m_MaterialID);
        if (dropInfo != null)
        {
            if (m_Icon != null)
            {
                m_Icon.sprite = SpriteSource.Inst.FindSprite(dropInfo.Icon);
            }

            if (m_ItemName != null)
            {
                m_ItemName.text = dropInfo.Name;
            }
        }

        if (m_Count != null)
        {
            int clothStoreID = ClothManager.GetClothForeverStoreID(m_ClothID);

            ClothStoreInfo clothStoreInfo = LocalResources.ClothStoreTable.Find(clothStoreID);
            // Scans the parallel MaterialID and MaterialCount arrays; if the ID appears more than
            // once, the last match wins.
            for (int i = 0; i < clothStoreInfo.MaterialID.Length; i++)
            {
                if (clothStoreInfo.MaterialID[i] == materialID)
                {
                    m_ItemTotalCount = clothStoreInfo.MaterialCount[i];
                }
            }

            if (LocalPlayerDatabase.PlayerInfo.clothMaterialOwned != null)
            {
                GameMessages.ItemInfo itemInfo = ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.clothMaterialOwned, p => p.itemID == materialID);
                if (itemInfo != null)
                {
                    m_ItemOwnedCount = itemInfo.itemCount;
                }
            }

            // For example, 3 owned of 5 needed reads "3/5".
            m_Count.text = string.Format("{0}/{1}", m_ItemOwnedCount.ToString(), m_ItemTotalCount.ToString());

            if (m_Icon != null)
            {
                // With 3 of 5 the icon keeps its colour but its alpha drops to 0.39 and the count
                // takes the not-enough colour; 5 or more of 5 restores full alpha and the enough
                // colour.
                bool bEnough = (m_ItemOwnedCount >= m_ItemTotalCount);
                m_Icon.color = new Color(m_Icon.color.r, m_Icon.color.g, m_Icon.color.b, bEnough ? 1.0f : 0.39f);
                m_Count.color = bEnough ? m_EnoughColor : m_NotEnoughColor;
            }
        }
    }

    public void OnClicked()
    {
        DropItem dropInfo = LocalResources.DropItemTable.Find(m_MaterialID);
        if (dropInfo == null)
        {
            return;
        }

        UILobby.Current.Popup(m_ObtainChannel);
        // The popup must be open before CurrentPopup is asked for its ObtainChannel component.
        UILobby.Current.CurrentPopup().GetComponent<ObtainChannel>().ShowObtainChannelInfo(dropInfo.ObtainChannel, m_MaterialID, m_OnJumpToModule);
    }
}
