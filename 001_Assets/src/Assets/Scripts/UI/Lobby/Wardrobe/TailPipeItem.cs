/*
 * Draws one selectable tail pipe entry in the wardrobe list. SetData stores the info and the
 * owning WardrobeTailPipe, then UpdateState draws icon, name, ownership materials and quality. A
 * static m_SelectItem, shared by all entries, tracks the single highlighted item. A click toggles
 * that highlight and reports the choice, or null, to WardrobeTailPipe. The new icon comes from
 * LocalPlayerDatabase, and the new flag is cleared once it has been displayed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TailPipeItem : MonoBehaviour
{
    public Image                m_CanvasBg;
    public Image                m_ItemBg;
    public Text                 m_NameText;
    public Image                m_Lock;
    public Material             m_GrayMaterial;
    public Material             m_OptimizedMaterial;
    public Image                m_UsingIcon;
    public GameObject           m_SelectKuang;
    public UIStateImage         m_UIStateImage;
    public Text                 m_CountTxt;
    public GameObject           m_NewIcon;
    public TailPipeInfo         m_TailPipeInfo;
    public int                  m_SkinId;
    public Sprite               m_DefaultNameBg;
    public Sprite               m_SelectNameBg;
    public Image                m_NameBg;

    private WardrobeTailPipe    m_WardrobeTailPipe;
    private bool                m_Using = false;
    /// <summary>
    /// Shared by every instance, so selecting one item can clear the highlight of another.
    /// </summary>
    public static TailPipeItem  m_SelectItem;

    // Use this for initialization
    void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnClickItem);
        m_NewIcon.SetActive(false);
    }

    void OnDestroy()
    {
    }

    void OnDisable()
    {
        UpdateNewIconStatus();
    }

    public void SetData(TailPipeInfo info, int skinId, WardrobeTailPipe wardrobeTailPipe)
    {
        m_WardrobeTailPipe = wardrobeTailPipe;
        m_TailPipeInfo = info;
        m_SkinId = skinId;

        UpdateState();
    }

    void UpdateState()
    {
        if (m_TailPipeInfo != null)
        {
            m_Using = LocalPlayerDatabase.IsTailPipeUsing(m_TailPipeInfo.Id, null);
            m_ItemBg.sprite = SpriteSource.Inst.FindSprite(m_TailPipeInfo.Icon);

            if (LocalPlayerDatabase.IsTailPipeOwned(m_TailPipeInfo.Id, null))
            {
                m_ItemBg.material = m_OptimizedMaterial;
            }
            else
            {
                m_ItemBg.material = m_GrayMaterial;
            }

            m_NameText.text = m_TailPipeInfo.PrefabName;

            m_CanvasBg.material = LocalPlayerDatabase.IsTailPipeOwned(m_TailPipeInfo.Id, null) ? m_OptimizedMaterial : m_GrayMaterial;

            // Unowned items show quality state 0 instead of their own quality.
            m_UIStateImage.State = LocalPlayerDatabase.IsTailPipeOwned(m_TailPipeInfo.Id, null) ? m_TailPipeInfo.Quality : 0;

            m_CountTxt.text = string.Empty;

            UpdateNewIconStatus();

            m_UsingIcon.gameObject.SetActive(m_Using);

            // The item in use selects itself during setup unless it is already selected; a second
            // click would toggle it off.
            if (m_Using && m_SelectItem != this)
            {
                OnClickItem();
            }
        }
    }

    /// <summary>
    /// Clears the highlight of whichever item is selected, giving its name background this item's
    /// default sprite.
    /// </summary>
    void UpdateSelectStatus()
    {
        if (m_SelectItem != null)
        {
            m_SelectItem.m_SelectKuang.SetActive(false);
            m_SelectItem.m_NameBg.sprite = m_DefaultNameBg;
        }
    }

    public void OnClickItem()
    {
        UpdateSelectStatus();
        if (m_TailPipeInfo == null)
        {
            return;
        }
        // Clicking the already selected item deselects it and reports null instead.
        if (m_SelectItem != this)
        {
            m_SelectKuang.SetActive(true);
            m_NameBg.sprite = m_SelectNameBg;
            m_WardrobeTailPipe.SelectedTailPipe(this);
            m_SelectItem = this;
        }
        else
        {
            m_WardrobeTailPipe.SelectedTailPipe(null);
            m_SelectItem = null;
        }

        UpdateNewIconStatus();
    }

    void UpdateNewIconStatus()
    {
        if (m_TailPipeInfo == null)
        {
            return;
        }
        m_NewIcon.SetActive(LocalPlayerDatabase.CheckNewPailPipe(m_TailPipeInfo.Id));

        // Once shown as new, the flag is cleared through LocalPlayerDatabase, passing only this
        // tail pipe ID.
        if (LocalPlayerDatabase.CheckNewPailPipe(m_TailPipeInfo.Id))
        {
            LocalPlayerDatabase.ClearNewSkinAndDress(0, 0, null, m_TailPipeInfo.Id, 0);
        }
    }

    /// <summary>
    /// Acts only on the item in use; if that item is already selected, this toggles it off.
    /// </summary>
    public void SelectUsingItem()
    {
        if (m_TailPipeInfo != null && LocalPlayerDatabase.IsTailPipeUsing(m_TailPipeInfo.Id, null))
        {
            OnClickItem();
        }
    }

    /// <summary>
    /// Drops the highlight and the shared selection without telling WardrobeTailPipe.
    /// </summary>
    public void ClearSelected()
    {
        UpdateSelectStatus();
        m_SelectItem = null;
    }
}
