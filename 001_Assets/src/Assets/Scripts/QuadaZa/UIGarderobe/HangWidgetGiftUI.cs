/*
 * Runs the hang-widget gift page. It builds one GiftHangWidgetItem card per gift in
 * LocalPlayerDatabase.HangWidgetGiftsInfo and keeps the cards in a toggle group so that one card
 * is selected. Each frame it renders the player's current skin, with the selected card's hang
 * widget, into a cached render texture. Gift-info changes only set m_Dirty, and Update rebuilds
 * the list on the next frame. While the page is open, a countdown label reschedules itself with
 * Invoke. A payment result, from a card or from RestorePay, looks up the gift and opens the box
 * page with its awards, then refreshes gift and asset info.
 */
using DG.Tweening;
using GameMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class HangWidgetGiftUI : UIEventListener
{
    public BoxOpenUI m_BoxOpenUI;
    public GiftHangWidgetItem m_GiftItemPrefab;
    public UIBlockBatching m_BlockBatching;
    public RawImage m_Preview;
    public SkinPreview m_SkinPreview;
    public Text m_Time;

    /// <summary>
    /// Cards keyed by goods id, cleared and refilled on each LoadGiftsData; if a goods id repeats,
    /// the last card wins.
    /// </summary>
    Dictionary<int, GiftHangWidgetItem> m_ItemDict = new Dictionary<int, GiftHangWidgetItem>();
    int m_HangWidgetID;
    int m_SkinID;
    int m_DecorationID;
    int m_TailPipeID;
    int m_WingsID;
    RenderTexture m_RenderTexture;
    CanvasGroup m_Canvas;
    /// <summary>
    /// Accumulated preview animation time, advanced only while a skin id is set.
    /// </summary>
    float m_PreviewAnimatingTime;
    /// <summary>
    /// Set by the changed event or by OnEnterUI, so the list is rebuilt once in Update rather than
    /// inside the event handler.
    /// </summary>
    bool m_Dirty;
    /// <summary>
    /// Every card registered so far. RegisterToggle checks Contains, so a card that comes back from
    /// Arrange again is not added twice.
    /// </summary>
    List<UISelectableButton> m_Toggles = new List<UISelectableButton>();

    private void Awake()
    {
        m_GiftItemPrefab.gameObject.SetActive(false);
        m_Canvas = m_Preview.GetComponent<CanvasGroup>();
        LocalPlayerDatabase.OnHangWidgetGiftsInfoChanged += MarkDirty;
    }

    void Start()
    {
        // Hands the module type and the same result handler the cards use to
        // PaymentUtility.RestorePay.
        PaymentUtility.RestorePay(ModuleType.RECHARGE_HANGWIDGET_GIFT, OnPaymentResultReceived);
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnHangWidgetGiftsInfoChanged -= MarkDirty;
    }

    public override void OnEnterUI(int param = 0)
    {
        // With no gift info yet, a refresh is requested; with cached info, the list is rebuilt
        // from it on the next Update.
        if (LocalPlayerDatabase.HangWidgetGiftsInfo == null)
        {
            LocalPlayerDatabase.RefreshHangWidgetGiftsInfo();
        }
        else
        {
            MarkDirty();
        }

        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)ModuleType.HANGWIDGET_GIFT).ToString(), Application.identifier);

        RefreshRemainTime();
    }

    public override void OnExitUI()
    {
        CancelInvoke("RefreshRemainTime");
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    private void Update()
    {
        if (m_Dirty)
        {
            UpdateContent();
            m_Dirty = false;
        }

        // Rendering waits until more than 0.1 s of game time has passed and needs the skin id set
        // in AcquireCache. The hang widget id stays 0 until a card is first selected.
        if (m_SkinID != 0 && Time.time > 0.1f)
        {
            m_PreviewAnimatingTime += Time.deltaTime;
            m_SkinPreview.Render(m_RenderTexture, m_SkinID, m_PreviewAnimatingTime,
                m_HangWidgetID, m_DecorationID, m_TailPipeID, m_WingsID);
        }
    }

    void UpdateContent()
    {
        LoadGiftsData();
    }

    void OnEnable()
    {
        AcquireCache();
    }

    void OnDisable()
    {
        ReleaseCache();
    }

    void AcquireCache()
    {
        // The render texture matches the preview rect in pixels, truncated to whole numbers, and
        // OnDisable returns it to the cache, so each enable pairs with one release.
        Rect size = m_Preview.rectTransform.rect;
        m_RenderTexture = RenderTextureCache.Acquire((int)size.width, (int)size.height);
        m_Preview.texture = m_RenderTexture;
        m_SkinID = LocalPlayerDatabase.PlayerInfo.currentSkin.skinID;

        // Decoration, tail pipe and wings come from the current skin's relation record, looked up
        // once per field.
        m_DecorationID = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID).ornamentID;
        m_TailPipeID = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID).tailPipeID;
        m_WingsID = LocalPlayerDatabase.FindSkinRelationFromSkinID(m_SkinID).wingsID;
    }

    void ReleaseCache()
    {
        RenderTextureCache.Release(m_RenderTexture);
    }

    /// <summary>
    /// A card calls this when it is selected. The preview fades in from transparent over 0.2 s
    /// while Update renders with the new id.
    /// </summary>
    void SetPreview(int hangWidgetID)
    {
        m_HangWidgetID = hangWidgetID;
        m_Canvas.alpha = 0;
        m_Canvas.DOFade(1, 0.2f);
    }

    void RefreshRemainTime()
    {
        CancelInvoke("RefreshRemainTime");
        // This follows the same schedule as HangWidgetGiftButton, but each text uses
        // TipsRemainTime plus the unit as a format string, with the count as its argument.
        DateTime endTime = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.HangWidgetGiftEndTime, -18000);
        TimeSpan ts = endTime.Subtract(UtcTimeStamp.NowDateTime);
        string str = string.Empty;
        if (ts.Days > 0)
        {
            str = string.Format(Localization.TipsRemainTime+Localization.Day, ts.Days);
            m_Time.text = str;
            Invoke("RefreshRemainTime", 3600);
        }
        else if (ts.Hours > 0)
        {
            str = string.Format(Localization.TipsRemainTime + Localization.Hour, ts.Hours);
            m_Time.text = str;
            Invoke("RefreshRemainTime", ts.Hours > 1 ? 3600 : 60);
        }
        else if (ts.Minutes > 0)
        {
            str = string.Format(Localization.TipsRemainTime + Localization.Minute,ts.Minutes);
            m_Time.text = str;
            Invoke("RefreshRemainTime", ts.Minutes > 1 ? 60 : 1);
        }
        else if (ts.Seconds > 0)
        {
            str = string.Format(Localization.TipsRemainTime + Localization.Second, ts.Seconds);
            m_Time.text = str;
            Invoke("RefreshRemainTime", 1);
        }
        else
        {
            // Once time is up it shows zero seconds and stops rescheduling; nothing on this page
            // is hidden.
            m_Time.text = string.Format(Localization.TipsRemainTime + Localization.Second, 0);
        }
    }

    void LoadGiftsData()
    {
        m_ItemDict.Clear();
        HangWidgetGiftInfo[] items = LocalPlayerDatabase.HangWidgetGiftsInfo.gifts;
        if (items.Length > 0)
        {
            // Arrange fills m_ActiveObjects with one object per gift, which are read back by index
            // below. With no gifts nothing is arranged, and DefaultSelect then logs an error
            // because its keys are missing.
            m_BlockBatching.Arrange(items.Length, m_GiftItemPrefab.gameObject);
            for (int i = 0; i < items.Length; ++i)
            {
                GiftHangWidgetItem info = m_BlockBatching.m_ActiveObjects[i].GetComponent<GiftHangWidgetItem>();
                // Each card gets SetPreview as its select callback and OnPaymentResultReceived for
                // payment results.
                info.SetInfo(items[i], SetPreview, OnPaymentResultReceived);
                RegisterToggle(info);
                m_ItemDict[items[i].goodsID] = info;
            }
        }
        DefaultSelect();
    }

    void DefaultSelect()
    {
        // Only goods 500004 and 500003 drive the default choice. The first unpurchased one,
        // checking 500004 before 500003, is selected; if both are bought, no card is selected. If
        // either is missing, an error with the card count is logged and the selection is left as
        // it was.
        if (m_ItemDict.ContainsKey(500003) && m_ItemDict.ContainsKey(500004))
        {
            if (!m_ItemDict[500004].m_GiftInfo.purchased)
            {
                m_ItemDict[500004].Select(true);
            }
            else if (!m_ItemDict[500003].m_GiftInfo.purchased)
            {
                m_ItemDict[500003].Select(true);
            }
            else
            {
                SetAllTogglesOff();
            }
        }
        else
        {
            Debug.LogError("商品ID配置错误:" + m_ItemDict.Count);
        }
    }

    private void ValidateToggleIsInGroup(UISelectableButton toggle)
    {
        // A null or unregistered toggle raises ArgumentException.
        if (toggle == null || !m_Toggles.Contains(toggle))
            throw new System.ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", new object[] { toggle, this }));
    }

    // Notify toggles in the group that a new toggle has been selected.
    public void NotifyToggleOn(UISelectableButton toggle)
    {
        ValidateToggleIsInGroup(toggle);
        // Disable all toggles in the group.
        for (var i = 0; i < m_Toggles.Count; i++)
        {
            if (m_Toggles[i] == toggle)
                continue;

            m_Toggles[i].Select(false);
        }
    }

    // Register toggles
    private void RegisterToggle(UISelectableButton toggle)
    {
        if (!m_Toggles.Contains(toggle))
            m_Toggles.Add(toggle);
    }

    // Which toggle is currently active.
    private UISelectableButton ActiveToggle()
    {
        // Returns the first registered card that is selected, or null when none is.
        return m_Toggles.Find(x => x.m_IsSelected);
    }

    // Toggle all toggles off.
    private void SetAllTogglesOff()
    {
        for (var i = 0; i < m_Toggles.Count; i++)
        {
            m_Toggles[i].Select(false);
        }
    }

    void OnPaymentResultReceived(int giftID)
    {
        HangWidgetGiftInfo[] gifts = LocalPlayerDatabase.HangWidgetGiftsInfo.gifts;
        HangWidgetGiftInfo giftInfo = null;
        // This is a linear search by giftID; the argument is a gift id, not a goods id.
        for (int i = 0; i < gifts.Length; i++)
        {
            if (gifts[i].giftID == giftID)
            {
                giftInfo = gifts[i];
                break;
            }
        }
        if (giftInfo != null)
        {
            var itemList = giftInfo.awards.ToList();
            // The gift's own item is appended with count 1, so the box shows every award plus that
            // item.
            itemList.Add(new ItemInfo() { itemID = giftInfo.itemID, itemCount = 1 });
            OpenBoxAward(giftInfo.boxID, itemList.ToArray(), () =>
            {
                // Gift and asset info are refreshed only after the box page reports completion.
                LocalPlayerDatabase.RefreshHangWidgetGiftsInfo(null);
                LocalPlayerDatabase.RefreshAssetsInfo();
            });
        }
        else
        {
            Debug.LogError("找不到对应的礼包:" + giftID);
        }
    }

    void OpenBoxAward(int boxID, ItemInfo[] items, Delegates.VoidCallback onComplete)
    {
        // Navigates to the box page, then takes BoxOpenUI from whichever page is current after
        // navigating and passes it the box, items and callback.
        UILobby.Current.GoToPage(m_BoxOpenUI.GetComponent<UIPage>());
        UILobby.Current.CurrentPage().GetComponent<BoxOpenUI>().SetInfo(boxID, items, onComplete);
    }
}
