/*
 * Shows a confirmation popup for buying one adornment item, with a live preview of the currently
 * selected skin wearing it. SetInfo fills in the item, price and buy callback and records the
 * item's ID in the slot matching its type. While enabled, the popup owns a render texture from
 * RenderTextureCache, and Update redraws the preview into it every frame. Disabling the popup
 * returns the texture and clears all four slot IDs, so each opening starts with an empty outfit.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdornmentBuyConfirmUI : MonoBehaviour
{
    public DropItemUI m_DropItem;
    public UIStateItem m_ItemMark;
    public Text m_Desc;
    public UIStateImage m_PriceType;
    public Text m_Price;

    public Text m_SwitchText;
    /// <summary>
    /// Stored by SetInfo and invoked at most once per click in OnClickBuy.
    /// </summary>
    private Delegates.VoidCallback m_OnBuyCallBack;

    public RawImage m_Preview;
    public SkinPreview m_SkinPreview;
    public GameObject m_UnownedSkinTip;
    private RenderTexture m_RenderTexture;
    /// <summary>
    /// Accumulated in Update and passed to the renderer as the animation time. It is never reset
    /// here.
    /// </summary>
    private float m_PreviewAnimatingTime;

    /// <summary>
    /// Slot IDs passed to SkinPreview.Render. A value of 0 leaves that slot empty, so only the slot
    /// matching the shown item gets filled.
    /// </summary>
    private int m_HangWidgetID;
    private int m_DecorationID;
    private int m_TailPipeID;
    private int m_WingsID;

    private DropItem m_DropItemInfo;

    public void SetInfo(int itemID, int price, int priceType, Delegates.VoidCallback onBuyCallBack)
    {
        m_DropItemInfo = LocalResources.DropItemTable.Find(itemID);

        // Only hang widgets use mark state 0; every other item type uses state 1.
        if (m_DropItemInfo.Type == DropItemType.HangWidget)
        {
            m_ItemMark.State = 0;
        }
        else
        {
            m_ItemMark.State = 1;
        }

        // The toggle is hidden first and shown again only for decorations, so it does not stay
        // visible from an earlier item.
        m_SwitchText.transform.parent.gameObject.SetActive(false);
        switch (m_DropItemInfo.Type)
        {
            case DropItemType.HangWidget:
                {
                    // Hang widgets are stored as the item ID divided by 10 with integer
                    // truncation, e.g. itemID 3057 gives 305.
                    m_HangWidgetID = itemID / 10;
                }
                break;
            case DropItemType.Decoration:
                {
                    // Decorations start out shown on the preview, so the toggle label offers the
                    // skin-only view.
                    m_DecorationID = itemID;
                    m_SwitchText.transform.parent.gameObject.SetActive(true);
                    m_SwitchText.text = Localization.LookSkin;
                }
                break;
            case DropItemType.Wings:
                {
                    m_WingsID = itemID;
                }
                break;
            case DropItemType.TailPipe:
                {
                    m_TailPipeID = itemID;
                }
                break;
        }

        m_DropItem.SetInfo(itemID, 1);

        m_Desc.text = m_DropItemInfo.Tips;
        m_PriceType.State = priceType;
        m_Price.text = price.ToString();

        m_OnBuyCallBack = onBuyCallBack;

        // Reads the skin selected in GarderobeUI, not the item being bought.
        m_UnownedSkinTip.SetActive(!LocalPlayerDatabase.IsSkinOwned(GarderobeUI.m_NowSelectingSkinID));
    }

    public void OnClickBuy()
    {
        if (m_OnBuyCallBack != null)
        {
            m_OnBuyCallBack();
        }
        // The popup closes after the callback runs, whether or not a callback was set.
        GetComponent<UIPopup>().GoBack();
    }

    // Update is called once per frame
    void Update()
    {
        // An ID of 0 means no skin is selected, so no frame is rendered.
        if (GarderobeUI.m_NowSelectingSkinID != 0)
        {
            m_PreviewAnimatingTime += Time.deltaTime;
            m_SkinPreview.Render(m_RenderTexture, GarderobeUI.m_NowSelectingSkinID, m_PreviewAnimatingTime,
                m_HangWidgetID, m_DecorationID, m_TailPipeID, m_WingsID);
        }
    }

    void OnEnable()
    {
        Rect rect = m_Preview.rectTransform.rect;
        // The texture is sized to the preview rect in whole pixels, e.g. 256.7 by 300.2 gives 256
        // by 300.
        m_RenderTexture = RenderTextureCache.Acquire((int)rect.width, (int)rect.height);
        m_Preview.texture = m_RenderTexture;
    }

    void OnDisable()
    {
        Reset();
    }

    void Reset()
    {
        RenderTextureCache.Release(m_RenderTexture);

        m_HangWidgetID = 0;
        m_DecorationID = 0;
        m_TailPipeID = 0;
        m_WingsID = 0;
    }

    public void SwitchSkin()
    {
        // Toggles between the bought decoration and none. If another non-zero decoration ID is
        // set, neither branch runs and nothing changes.
        var id = m_DropItemInfo.Id;
        if (m_DecorationID == 0)
        {
            m_DecorationID = id;
            m_SwitchText.text = Localization.LookSkin;
        }
        else if (m_DecorationID == id)
        {
            m_DecorationID = 0;
            m_SwitchText.text = Localization.LookDecoration;
        }
    }
}
