/*
 * Represents one wing card in the wardrobe wing list. Selection is tracked by the static
 * m_SelectItem, so at most one card is highlighted across all cards. SetData stores the wing, skin
 * and owning panel and redraws ownership, quality, the worn badge and the new badge. OnClickItem
 * toggles selection and reports it to WardrobeWings.SelectedWings. Showing the new badge also
 * clears the new flag in LocalPlayerDatabase, so the badge appears for a single refresh.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class WingsItem : MonoBehaviour
{
    /// <summary>
    /// Shared by all cards; it points to the one selected card or is null.
    /// </summary>
    public static WingsItem m_SelectItem;       // 选中的背饰

    public Image m_CanvasBg;                   // 背景画布
    public Image m_ItemBg;                  // 列表项背景
    public Text m_NameText;                 // 背饰名字
    public Image m_Lock;                    // 锁图标
    public Material m_GrayMaterial;         // 置灰材质
    public Material m_OptimizedMaterial;    // 优化材质
    public Image m_UsingIcon;               // 已穿戴背饰图标
    public GameObject m_SelectKuang;        // 选中框
    public UIStateImage m_UIStateImage;     // 品质底图
    public Text m_CountTxt;                 // 拥有数量
    public GameObject m_NewIcon;            // 新获得衣服卡片

    public Sprite m_DefaultNameBg;          // 卡片名称默认背景
    public Sprite m_SelectNameBg;           // 卡片名称选中背景

    public Image m_NameBg;                  // 名称背景图

    private WardrobeWings m_WardrobeWings;
    private bool m_Using;

    public WingsInfo m_WingsInfo;    // 背饰构造信息
    public int m_SkinId;             // 皮肤ID

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClickItem);
        m_NewIcon.SetActive(false);
    }

    void OnDestroy()
    {
    }

    void OnDisable()
    {
        // Hiding the card counts as seeing it, so any new flag is consumed here.
        UpdateNewIconStatus();
    }

    // 设置列表项数据
    public void SetData(WingsInfo info, int skinId, WardrobeWings wardrobeWings)
    {
        m_WardrobeWings = wardrobeWings;
        m_WingsInfo = info;
        m_SkinId = skinId;

        UpdateState();
    }

    // 更新各个状态
    void UpdateState()
    {
        // A null wing skips the whole redraw, so the card keeps whatever it showed before.
        if (m_WingsInfo != null)
        {
            m_Using = LocalPlayerDatabase.IsWingsUsing(m_WingsInfo.Id);

            m_ItemBg.sprite = SpriteSource.Inst.FindSprite(m_WingsInfo.Icon);     // 背饰图片

            // Owned wings use the normal material and their own quality frame; unowned ones get
            // the grey material and the grey quality state.
            if (LocalPlayerDatabase.IsWingsOwned(m_WingsInfo.Id))
                m_ItemBg.material = m_OptimizedMaterial;
            else
                m_ItemBg.material = m_GrayMaterial;

            m_NameText.text = m_WingsInfo.WingPrefabName;      // 更新文字

            m_CanvasBg.material =
                LocalPlayerDatabase.IsWingsOwned(m_WingsInfo.Id) ? m_OptimizedMaterial : m_GrayMaterial;

            // 设置品质底图
            m_UIStateImage.State = LocalPlayerDatabase.IsWingsOwned(m_WingsInfo.Id)? m_WingsInfo.Quality : (int)ClothingQuality.Gray;

            m_CountTxt.text = string.Empty;
            
            UpdateNewIconStatus();
            // 显示穿戴图标
            m_UsingIcon.gameObject.SetActive(m_Using);

            // A worn card that is not yet selected selects itself, so a rebuild highlights the
            // worn wing. The selected-card check stops this from toggling it off.
            if (m_Using && m_SelectItem != this)
                OnClickItem();
        }
    }

    // 更新选中状态
    void UpdateSelectStatus()
    {
        if (m_SelectItem != null)
        {
            // Unhighlights the previous card by writing this card's default name sprite onto it.
            m_SelectItem.m_SelectKuang.SetActive(false);
            m_SelectItem.m_NameBg.sprite = m_DefaultNameBg;
        }
    }

    // 点击列表项
    public void OnClickItem()
    {
        // Runs before the null check, so clicking a card with no wing still removes the old
        // highlight.
        UpdateSelectStatus();

        if (m_WingsInfo == null)
            return;
        // Clicking another card selects it; clicking the selected card again deselects it and
        // reports null to the panel.
        if (m_SelectItem != this)
        {
            m_SelectKuang.SetActive(true);
            m_NameBg.sprite = m_SelectNameBg;
            // The panel is told before m_SelectItem changes, so during SelectedWings the static
            // still refers to the previous card.
            m_WardrobeWings.SelectedWings(this);
            m_SelectItem = this;
        }
        else
        {
            m_WardrobeWings.SelectedWings(null);
            m_SelectItem = null;
        }
        UpdateNewIconStatus();
    }

    // 刷新new Icon状态
    void UpdateNewIconStatus()
    {
        if (m_WingsInfo == null)
            return;

        // If the flag is set, the badge is shown and the flag cleared. The next call then finds it
        // clear and hides the badge.
        m_NewIcon.SetActive(LocalPlayerDatabase.CheckNewWings(m_WingsInfo.Id));
        if (LocalPlayerDatabase.CheckNewWings(m_WingsInfo.Id))
            LocalPlayerDatabase.ClearNewSkinAndDress(0, 0, null, 0, m_WingsInfo.Id);
    }

    // 选中已使用的
    public void SelectUsingItem()
    {
        // Uses OnClickItem, which toggles, so it selects only when this card is not already the
        // selected one.
        if (m_WingsInfo != null && LocalPlayerDatabase.IsWingsUsing(m_WingsInfo.Id))
            OnClickItem();
    }

    // 清除选择项
    public void ClearSelected()
    {
        UpdateSelectStatus();
        // Unlike OnClickItem, this clears the static without notifying the panel.
        m_SelectItem = null;
    }
}
