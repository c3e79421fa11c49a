/*
 * Panel that passes a skin to its charm tab and closes through WardrobeUI.
 */
using UnityEngine;

public class WardrobeLayoutBox : MonoBehaviour
{
    public GameObject       m_Center;
    public WardrobeCharm    m_CharmTabPage;
    private WardrobeUI      m_WardrobeUI;
    private int             m_SkinID = 0;
    private bool            m_Dirty = false;

    public void SetSkinID(int skinId, WardrobeUI wardrobeUI)
    {
        // Switching to a different skin discards the stored wardrobe preview relation; repeating
        // the same ID keeps it.
        if (m_SkinID != skinId)
        {
            LocalPlayerDatabase.WardrobePreviewSkinRelation = null;
            m_SkinID = skinId;
        }

        m_CharmTabPage.SetSkinID(skinId);
        m_WardrobeUI = wardrobeUI;
    }

    public void SetChangeTab(GameMessages.LayoutBoxState index)
    {
        m_CharmTabPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Requires an earlier SetSkinID call, since that call stores the WardrobeUI.
    /// </summary>
    public void OnClose()
    {
        m_WardrobeUI.OnCloseClicked();
    }
}
