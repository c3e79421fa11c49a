/*
 * Shows one skin in the adornment store list as an icon with a quality frame and an "out" marker,
 * and reports clicks with its skin ID. SetInfo binds the skin. RefreshUI then updates the
 * selection highlight and the red point, both on binding and whenever the store page or the
 * player's skin and dress data raise their events while the item is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

// 皮肤图标
public class AdornmentSkinItem : MonoBehaviour
{
    public UIStateImage m_Frame;
    public Image m_Icon;
    private int m_skinID;
    public Delegates.IntCallback m_OnClick;
    public GameObject m_RedPoint;
    public GameObject m_Selected;
    public GameObject m_OutIcon;

    private void Awake()
    {
        // Clearing the listeners first leaves OnClicked as the button's only listener.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(OnClicked);
    }

    private void OnEnable()
    {
        // Subscribes only while enabled and unsubscribes in OnDisable, so hidden items do not
        // refresh. This needs AdornmentStoreUI.Instance to exist at that point.
        AdornmentStoreUI.Instance.m_RefreshPageCallBack += RefreshUI;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged += RefreshUI;
    }

    private void OnDisable()
    {
        AdornmentStoreUI.Instance.m_RefreshPageCallBack -= RefreshUI;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged -= RefreshUI;
    }

    public void SetInfo(int skinID)
    {
        m_skinID = skinID;

        SkinInfo skin = LocalResources.SkinTable.Get(skinID);
        if (skin == null)
            return;

        ResidenceInfo dormInfo = LocalPlayerDatabase.FindResidenceInfoOfSkin(skinID);

        m_Icon.sprite = SpriteSource.Inst.FindSprite(skin.ShopIcon);
        m_Frame.State = skin.Quality;

        // The out marker shows when the skin's residence info has no down-frame time left.
        m_OutIcon.SetActive(dormInfo.DownFrameTimeLeft == 0);

        RefreshUI();
    }

    private void OnClicked()
    {
        if (m_OnClick != null)
        {
            m_OnClick(m_skinID);
        }
    }

    private void RefreshUI()
    {
        // Refresh events can arrive before SetInfo runs, while m_skinID still has its default of
        // 0, and those are ignored.
        if (m_skinID <= 0) return;

        m_Selected.SetActive(m_skinID == GarderobeUI.m_NowSelectingSkinID);

        // The red point is cleared first, then set again only on the Ornament tab when the first
        // of the wings, tail-pipe and ornament checks finds something new.
        m_RedPoint.SetActive(false);
        if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament)
        {
            if (LocalPlayerDatabase.CheckNewWingsForSkin(m_skinID))
            {
                m_RedPoint.SetActive(true);
                return;
            }
            else if (LocalPlayerDatabase.CheckNewTailPipeForSkin(m_skinID))
            {
                m_RedPoint.SetActive(true);
                return;
            }
            else if (LocalPlayerDatabase.CheckNewOrnamentForSkin(m_skinID))
            {
                m_RedPoint.SetActive(true);
                return;
            }
        }
    }
}
