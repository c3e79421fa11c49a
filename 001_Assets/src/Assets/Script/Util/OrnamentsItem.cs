/*
 * Shows one ornament in a wardrobe list, greyed out when not owned, and keeps a single selection
 * across all instances through the static m_SelectItem. SetData stores the item and refreshes its
 * look, and an ornament already in use selects itself. Each click toggles the selection and
 * reports it to WardrobeOrnament. Refreshing the new badge also clears the ornament's new mark.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 衣服基础道具 饰品
/// </summary>
public class OrnamentsItem : MonoBehaviour
{
    /// <summary>
    /// Shared by every OrnamentsItem, so selecting one first removes the highlight from the
    /// previous one.
    /// </summary>
    public static OrnamentsItem m_SelectItem = null;
    public Image m_CanvasBg;
    public Image m_ItemBg;
    public Text m_NameText;
    public Image m_Lock;
    public Material m_GrayMaterial;
    public Material m_OptimizedMaterial;
    public Image m_UsingIcon;
    public GameObject m_SelectKuang;
    public UIStateImage m_UIStateImage;
    public Text m_CountTxt;
    public GameObject m_NewIcon;
    public Sprite m_DefaultNameBg;
    public Sprite m_SelectNameBg;
    public Image m_NameBg;

    public DropItem m_DropItem;
    public int m_SkinId;
    WardrobeOrnament m_WardrobeOrnament;
    private bool m_Using;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClickItem);
        m_NewIcon.SetActive(false);
    }

    private void OnDestroy()
    {
    }

    private void OnDisable()
    {
        UpdateNewIconStatus();
    }

    public void SetData(DropItem dropItem, int skinId, WardrobeOrnament wardrobeOrnament)
    {
        m_WardrobeOrnament = wardrobeOrnament;
        m_DropItem = dropItem;
        m_SkinId = skinId;
        UpdateState();
    }

    void UpdateState()
    {
        if (m_DropItem == null)
            return;
        m_Using = LocalPlayerDatabase.IsOrnamentUsing(m_DropItem.Id);

        m_ItemBg.sprite = SpriteSource.Inst.FindSprite(m_DropItem.Icon);
        m_NameText.text = m_DropItem.Name;
        // Owned ornaments use m_OptimizedMaterial on both images; all others use m_GrayMaterial.
        m_ItemBg.material = LocalPlayerDatabase.IsOrnamentOwned(m_DropItem.Id) ? m_OptimizedMaterial : m_GrayMaterial;
        m_CanvasBg.material = LocalPlayerDatabase.IsOrnamentOwned(m_DropItem.Id) ? m_OptimizedMaterial : m_GrayMaterial;
        m_UIStateImage.State = m_DropItem.Quality;
        m_CountTxt.text = string.Empty;
        UpdateNewIconStatus();
        m_UsingIcon.gameObject.SetActive(m_Using);

        // The check on m_SelectItem keeps a repeated refresh of the ornament in use from toggling
        // it back off.
        if (m_Using && m_SelectItem != this)
            OnClickItem();
    }

    void UpdateSelectStatus()
    {
        if (null != m_SelectItem)
        {
            m_SelectItem.m_SelectKuang.SetActive(false);
            // The sprite comes from this instance's m_DefaultNameBg but is applied to the
            // previously selected item.
            m_SelectItem.m_NameBg.sprite = m_DefaultNameBg;
        }
    }

    public void OnClickItem()
    {
        UpdateSelectStatus();
        if (m_DropItem == null)
            return;

        // Clicking the selected item again deselects it and passes null to the wardrobe.
        if (m_SelectItem != this)
        {
            m_SelectKuang.SetActive(true);
            m_NameBg.sprite = m_SelectNameBg;
            m_WardrobeOrnament.SelectedOrnaments(this);
            m_SelectItem = this;
        }
        else
        {
            m_WardrobeOrnament.SelectedOrnaments(null);
            m_SelectItem = null;
        }

        UpdateNewIconStatus();
    }

    private void UpdateNewIconStatus()
    {
        if (m_DropItem != null)
        {
            // The badge shows the state read before the clear call below, so it still appears on
            // this refresh.
            m_NewIcon.SetActive(LocalPlayerDatabase.CheckNewOrnament(m_DropItem.Id));
            if (LocalPlayerDatabase.CheckNewOrnament(m_DropItem.Id))
            {
                LocalPlayerDatabase.ClearNewSkinAndDress(0, m_DropItem.Id, null);
            }
        }
    }

    public void SelectUsingItem()
    {
        if (null != m_DropItem && LocalPlayerDatabase.IsOrnamentUsing(m_DropItem.Id))
        {
            OnClickItem();
        }
    }

    /// <summary>
    /// 清除选中的设置
    /// </summary>
    public void ClearSelected()
    {
        // Unlike a click, this does not call SelectedOrnaments, so the wardrobe is not told of the
        // change.
        UpdateSelectStatus();

        m_SelectItem = null;
    }
}
