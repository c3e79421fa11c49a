/*
 * Drives one cell of the wardrobe adornment store, covering pendants, decorations, wings and tail
 * pipes. RefreshInfo turns m_ItemID and m_AdornmentType into m_ItemInfo through the matching
 * resource table. RefreshUI then hides every badge and button and turns back on those that fit
 * ownership, use, price type, selection and newness. OnRefreshPage runs the two in that order, and
 * it is hooked on enable to the store's page-refresh callback and to the player database's
 * new-skin-and-dress event. Button handlers write the store's static selected and using IDs, call
 * LocalPlayerDatabase change or buy routines, and refresh the store page and preview from their
 * callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdornmentTemplate : MonoBehaviour
{
    /// <summary>
    /// Shared by every cell. A buy button handler sets it just before opening the confirm popup,
    /// and DoPendantBuy reads it when the purchase is confirmed, so the last cell whose buy check
    /// passed decides what is requested.
    /// </summary>
    public static int buyItemID;

    /// <summary>
    /// Set together with buyItemID and sent as the integer item type in the buy request.
    /// </summary>
    public static AdornmentType buyItemType;

    public int m_ItemID;

    public AdornmentType m_AdornmentType;

    public int m_Index = -1;

    /// <summary>
    /// Resolved table data for this cell. RefreshInfo replaces it with a new object on a successful
    /// lookup, and an itemID of 0 marks an empty or unresolved slot that RefreshUI shows as
    /// "uncoming".
    /// </summary>
    [SerializeField]
    private AdornmentStorePageItemInfo m_ItemInfo;

    public GameObject m_Selected;

    public Text m_ItemName;

    public GameObject m_Uncoming;

    public GameObject m_New;

    public GameObject m_Using;

    public Text m_CanNotBuyTips;

    public Text m_NotGetTips;

    public GameObject m_RedPoint;

    public GameObject m_NewItemFX;

    /// <summary>
    /// Every object here is switched on or off together by ShowNotGetMask to mark an item the
    /// player does not own.
    /// </summary>
    public GameObject[] m_NotGetMask;

    public GameObject m_DressFX;

    public GameObject m_ValueObj;

    public Text m_ValueText;

    public GameObject m_TimeObj;

    public Text m_TimeOutText;

    public Text m_TimeText;

    public GameObject m_AdornmentObj;

    public UIStateImage m_AdornmentFrame;

    public Image m_AdornmentIcon;

    public Button m_RenewButton;

    public Button m_UseButton;

    public Button m_UndressButton;

    public Button m_CoinBuyButton;

    public Button m_DiamondBuyButton;

    public Button m_GoToGetButton;

    public Text m_CoinBuyPrice;

    public Text m_DiamondBuyPrice;

    public UIPopup m_AdornmentBuyConfirmUI;

    /// <summary>
    /// AdornmentStoreUI.Instance must already exist when the cell is enabled, or this subscription
    /// fails. Each += here is matched by a -= in OnDisable, so a cell disabled with its page does
    /// not keep receiving refreshes.
    /// </summary>
    private void OnEnable()
    {
        AdornmentStoreUI.Instance.m_RefreshPageCallBack += OnRefreshPage;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged += OnRefreshPage;
    }

    private void OnDisable()
    {
        AdornmentStoreUI.Instance.m_RefreshPageCallBack -= OnRefreshPage;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged -= OnRefreshPage;
    }

    /// <summary>
    /// Resolves the cell's item ID and type into m_ItemInfo. It returns early for an empty slot,
    /// and on a table miss it zeroes itemID but keeps the previous info object. A type outside the
    /// four handled cases leaves m_ItemInfo as it was.
    /// </summary>
    public void RefreshInfo()
    {
        if (m_ItemInfo == null)
        {
            // A placeholder object is created so the itemID writes below never dereference null.
            m_ItemInfo = new AdornmentStorePageItemInfo();
        }
        // An ID of zero or below, or type None, is treated as an empty slot. Only this path shows
        // the not-owned mask; table misses below leave the mask as it is.
        if (m_ItemID <= 0 || m_AdornmentType == AdornmentType.None)
        {
            m_ItemInfo.itemID = 0;
            ShowNotGetMask(true);
            return;
        }
        switch (m_AdornmentType)
        {
            case AdornmentType.Pendant:
                {
                    HangWidgetInfo pendantInfo = LocalResources.HangWidgetTable.Find(m_ItemID);
                    if (pendantInfo == null)
                    {
                        m_ItemInfo.itemID = 0;
                    }
                    else
                    {
                        // On a hit the whole info object is replaced by the one the store builds.
                        // From then on RefreshUI reads the adornment type and expiration time from
                        // it, not from this cell's fields.
                        m_ItemInfo = AdornmentStoreUI.GetAdornmentStorePageItemInfo(pendantInfo);
                    }
                    break;
                }
            case AdornmentType.Decoration:
                {
                    DecorationInfo decorationInfo = LocalResources.DecorationTable.Find(m_ItemID);
                    if (decorationInfo == null)
                    {
                        m_ItemInfo.itemID = 0;
                    }
                    else
                    {
                        m_ItemInfo = AdornmentStoreUI.GetAdornmentStorePageItemInfo(decorationInfo);
                    }
                    break;
                }
            case AdornmentType.Wing:
                {
                    WingsInfo wingsInfo = LocalResources.m_WingsTable.Find(m_ItemID);
                    if (wingsInfo == null)
                    {
                        m_ItemInfo.itemID = 0;
                    }
                    else
                    {
                        m_ItemInfo = AdornmentStoreUI.GetAdornmentStorePageItemInfo(wingsInfo);
                    }
                    break;
                }
            case AdornmentType.TailPipe:
                {
                    TailPipeInfo tailPipeInfo = LocalResources.m_TailPipeTable.Find(m_ItemID);
                    if (tailPipeInfo == null)
                    {
                        m_ItemInfo.itemID = 0;
                        break;
                    }
                    m_ItemInfo = AdornmentStoreUI.GetAdornmentStorePageItemInfo(tailPipeInfo);
                    break;
                }
        }
    }

    /// <summary>
    /// Rebuilds the cell's visuals from m_ItemInfo and the player database, so RefreshInfo must
    /// have run first. Everything is switched off at the top, and each branch only turns on what
    /// applies. Later checks inside a branch can override earlier ones, so their order matters.
    /// </summary>
    public void RefreshUI()
    {
        bool isNew = false;
        bool isSelected = false;
        m_Uncoming.SetActive(false);
        m_ItemName.text = string.Empty;
        m_New.SetActive(false);
        m_Selected.SetActive(false);
        m_Using.SetActive(false);
        m_CanNotBuyTips.gameObject.SetActive(false);
        m_NotGetTips.gameObject.SetActive(false);
        m_RedPoint.SetActive(false);
        m_RenewButton.gameObject.SetActive(false);
        m_UseButton.gameObject.SetActive(false);
        m_UndressButton.gameObject.SetActive(false);
        m_CoinBuyButton.gameObject.SetActive(false);
        m_DiamondBuyButton.gameObject.SetActive(false);
        m_GoToGetButton.gameObject.SetActive(false);
        m_TimeObj.SetActive(false);
        m_ValueObj.SetActive(false);
        m_AdornmentObj.SetActive(false);
        if (m_ItemInfo == null)
        {
            return;
        }
        // An ID of exactly 0 shows the "uncoming" placeholder with its localized name.
        if (m_ItemInfo.itemID == 0)
        {
            m_Uncoming.SetActive(true);
            m_ItemName.text = Localization.AdornmentUncoming;
        }
        // Whether the skin currently chosen in the wardrobe is owned. Only the pendant branch
        // reads it.
        bool isSkinOwned = LocalPlayerDatabase.IsSkinOwned(GarderobeUI.m_NowSelectingSkinID);
        // Empty or negative IDs stop here. Because the red point was switched off above, this
        // always leaves the new-item effect off too.
        if (m_ItemInfo.itemID <= 0)
        {
            m_NewItemFX.SetActive(m_RedPoint.activeSelf);
            return;
        }
        bool isOwned = false;
        // Each case uses its table lookup without a null check. It therefore relies on RefreshInfo
        // having kept a nonzero itemID only after a successful lookup of the same ID.
        switch (m_ItemInfo.adornmentType)
        {
            case AdornmentType.Pendant:
                {
                    HangWidgetInfo pendantInfo = LocalResources.HangWidgetTable.Find(m_ItemInfo.itemID);
                    m_ItemName.text = pendantInfo.Name;
                    m_ValueText.text = pendantInfo.Charm.ToString();
                    m_AdornmentObj.SetActive(true);
                    m_AdornmentFrame.State = pendantInfo.Quality;
                    m_AdornmentIcon.sprite = SpriteSource.Inst.FindSprite(pendantInfo.Icon);
                    // Price_Type 1 fills the coin price and 2 fills the diamond price. Any other
                    // value leaves both texts empty.
                    m_CoinBuyPrice.text = ((pendantInfo.Price_Type == 1) ? StringUtility.FormatAmount(pendantInfo.Price) : string.Empty);
                    m_DiamondBuyPrice.text = ((pendantInfo.Price_Type == 2) ? StringUtility.FormatAmount(pendantInfo.Price) : string.Empty);
                    isSelected = AdornmentStoreUI.m_NowSelectedPendantID == m_ItemInfo.itemID;
                    // Ownership is found by scanning the player's pendant list for m_ItemID. The
                    // loop keeps going after a match, which does not change the result.
                    for (int j = 0; j < LocalPlayerDatabase.PlayerInfo.pendants.Length; j++)
                    {
                        if (LocalPlayerDatabase.PlayerInfo.pendants[j].pendantID == m_ItemID)
                        {
                            isOwned = true;
                        }
                    }
                    ShowNotGetMask(!isOwned);
                    // An item counts as obtainable only if its first obtain channel is nonzero.
                    // For example, ObtainChannel {0} or an empty array gives false, so an unowned
                    // item shows the "activity get" tip instead of any buy option.
                    bool canObtain = pendantInfo.ObtainChannel.Length > 0 && pendantInfo.ObtainChannel[0] != 0;
                    if (!isOwned && !canObtain)
                    {
                        m_CanNotBuyTips.gameObject.SetActive(true);
                        m_CanNotBuyTips.text = Localization.AdornmentActivityGet;
                    }
                    // For an unowned, obtainable pendant with a price type other than 1 or 2, the
                    // go-to-get button appears only while the cell is selected, and the not-get
                    // tip appears otherwise. The buy buttons follow the price type.
                    if (!isOwned && canObtain)
                    {
                        if (pendantInfo.Price_Type != 1 && pendantInfo.Price_Type != 2)
                        {
                            m_GoToGetButton.gameObject.SetActive(isSelected);
                            m_NotGetTips.gameObject.SetActive(!isSelected);
                        }
                        m_CoinBuyButton.gameObject.SetActive(pendantInfo.Price_Type == 1);
                        m_DiamondBuyButton.gameObject.SetActive(pendantInfo.Price_Type == 2);
                    }
                    // A renewable owned pendant shows the renew button with the timed-out text
                    // rather than the countdown. The branch for a pendant in use below can then
                    // set the renew button again from IsCanRenewPendantShow.
                    if (isOwned && LocalPlayerDatabase.IsCanRenewPendant(m_ItemInfo.itemID))
                    {
                        m_RenewButton.gameObject.SetActive(true);
                        m_TimeObj.SetActive(true);
                        m_TimeOutText.gameObject.SetActive(true);
                        m_TimeText.gameObject.SetActive(false);
                    }
                    // An owned pendant with no time left whose renewal is not offered shows the
                    // "cannot renew" tip and the timed-out text.
                    if (isOwned && m_ItemInfo.expirationTimeLeft == 0 && !LocalPlayerDatabase.IsCanRenewPendantShow(m_ItemInfo.itemID))
                    {
                        m_CanNotBuyTips.gameObject.SetActive(true);
                        m_CanNotBuyTips.text = Localization.AdornmentCanNotRenew;
                        if (isSkinOwned)
                        {
                            m_UseButton.gameObject.SetActive(false);
                        }
                        m_TimeObj.SetActive(true);
                        m_TimeOutText.gameObject.SetActive(true);
                        m_TimeText.gameObject.SetActive(false);
                    }
                    // The two branches for time still remaining split on IsPendantUsing for the
                    // selected skin, so at most one runs. A pendant in use gets undress and
                    // possibly renew, and a pendant not in use gets the use button; both show the
                    // countdown.
                    if (isOwned && m_ItemInfo.expirationTimeLeft > 0 && LocalPlayerDatabase.IsPendantUsing(m_ItemInfo.itemID, GarderobeUI.m_NowSelectingSkinID))
                    {
                        m_Using.SetActive(true);
                        m_UndressButton.gameObject.SetActive(true);
                        m_RenewButton.gameObject.SetActive(LocalPlayerDatabase.IsCanRenewPendantShow(m_ItemInfo.itemID));
                        m_TimeObj.SetActive(true);
                        m_TimeOutText.gameObject.SetActive(false);
                        m_TimeText.gameObject.SetActive(true);
                    }
                    if (isOwned && m_ItemInfo.expirationTimeLeft > 0 && !LocalPlayerDatabase.IsPendantUsing(m_ItemInfo.itemID, GarderobeUI.m_NowSelectingSkinID))
                    {
                        m_UseButton.gameObject.SetActive(true);
                        m_TimeObj.SetActive(true);
                        m_TimeOutText.gameObject.SetActive(false);
                        m_TimeText.gameObject.SetActive(true);
                    }
                    // The countdown string is only formatted while time remains, so an expired
                    // pendant keeps whatever text m_TimeText already had.
                    if (m_ItemInfo.expirationTimeLeft > 0)
                    {
                        m_TimeText.text = LocalPlayerDatabase.GetExpiredTime(m_ItemInfo.expirationTimeLeft);
                    }
                    // A pendant is a new arrival if it is in GetNewArrivalPendants(2) and its pref
                    // key, built from "NewArrivaPendants" plus the ID, is not 1. Selecting it
                    // writes 1, so the flag is cleared for good once the cell has been selected.
                    bool isNewArrival = LocalPlayerDatabase.GetNewArrivalPendants(2).Contains(m_ItemID) && LocalPlayerDatabase.GetPrefValueInt("NewArrivaPendants" + m_ItemID, 0) != 1;
                    if (isNewArrival && isSelected)
                    {
                        isNewArrival = false;
                        LocalPlayerDatabase.SetPrefValue("NewArrivaPendants" + m_ItemID, 1);
                    }
                    // If the "new" flag is raised while the cell is selected, ClearNewSkinAndDress
                    // is called with a PendantInfo carrying the pendant and skill IDs. Viewing a
                    // selected item therefore consumes its new state.
                    isNew = LocalPlayerDatabase.CheckNewPendant(m_ItemID, pendantInfo.SkillID);
                    m_Selected.SetActive(isSelected);
                    GameMessages.PendantInfo newPendantModInfo = new GameMessages.PendantInfo();
                    if (isNew && isSelected)
                    {
                        newPendantModInfo.pendantID = m_ItemID;
                        newPendantModInfo.skillID = pendantInfo.SkillID;
                        LocalPlayerDatabase.ClearNewSkinAndDress(0, 0, newPendantModInfo);
                    }
                    // The red point appears only on unselected cells that are new or a new
                    // arrival. As an example, a new pendant shows the dot until it is clicked; the
                    // refresh after selection clears both flags and hides it.
                    m_RedPoint.SetActive((isNew || isNewArrival) && !isSelected);
                    break;
                }
            case AdornmentType.Decoration:
                {
                    // The decoration name and charm come from the decoration table. The frame
                    // quality and icon are read from DropItemTable under the same ID.
                    DecorationInfo decorationInfo = LocalResources.DecorationTable.Find(m_ItemInfo.itemID);
                    m_ItemName.text = decorationInfo.Name;
                    m_ValueText.text = decorationInfo.Charm.ToString();
                    m_CoinBuyPrice.text = ((decorationInfo.Price_Type == 1) ? StringUtility.FormatAmount(decorationInfo.Price) : string.Empty);
                    m_DiamondBuyPrice.text = ((decorationInfo.Price_Type == 2) ? StringUtility.FormatAmount(decorationInfo.Price) : string.Empty);
                    isOwned = LocalPlayerDatabase.IsOrnamentOwned(m_ItemID);
                    bool isUsing = LocalPlayerDatabase.IsOrnamentUsing(m_ItemID);
                    isSelected = AdornmentStoreUI.m_NowSelectedDecorationID == m_ItemID;
                    m_Using.SetActive(isUsing);
                    ShowNotGetMask(!isOwned);
                    m_AdornmentObj.SetActive(true);
                    m_AdornmentFrame.State = LocalResources.DropItemTable.Find(m_ItemID).Quality;
                    m_AdornmentIcon.sprite = SpriteSource.Inst.FindSprite(LocalResources.DropItemTable.Find(m_ItemID).Icon);
                    // Use and undress exclude each other based on isUsing, and both stay hidden
                    // while the item is not owned.
                    m_UseButton.gameObject.SetActive(!isUsing && isOwned);
                    m_UndressButton.gameObject.SetActive(isUsing && isOwned);
                    // Price_Type 0 marks an item that cannot be bought here. It shows go-to-get
                    // when selected and the not-get tip otherwise.
                    if (!isOwned && decorationInfo.Price_Type == 0)
                    {
                        m_GoToGetButton.gameObject.SetActive(isSelected);
                        m_NotGetTips.gameObject.SetActive(!isSelected);
                    }
                    m_CoinBuyButton.gameObject.SetActive(!isOwned && decorationInfo.Price_Type == 1);
                    m_DiamondBuyButton.gameObject.SetActive(!isOwned && decorationInfo.Price_Type == 2);
                    isNew = LocalPlayerDatabase.CheckNewOrnament(m_ItemID);
                    m_Selected.SetActive(isSelected);
                    if (isNew && isSelected)
                    {
                        // ClearNewSkinAndDress takes each adornment kind in a different argument
                        // slot: decorations in the second, tail pipes in the fourth and wings in
                        // the fifth.
                        LocalPlayerDatabase.ClearNewSkinAndDress(0, m_ItemID, null);
                    }
                    m_RedPoint.SetActive(isNew && !isSelected);
                    break;
                }
            case AdornmentType.Wing:
                {
                    m_Selected.SetActive(AdornmentStoreUI.m_NowSelectedWingID == m_ItemInfo.itemID);
                    WingsInfo wingsInfo = LocalResources.m_WingsTable.Find(m_ItemInfo.itemID);
                    m_ItemName.text = wingsInfo.WingPrefabName;
                    m_ValueText.text = wingsInfo.Charm.ToString();
                    // Wing and tail pipe prices are shown with plain ToString, whereas pendant and
                    // decoration prices go through StringUtility.FormatAmount.
                    m_CoinBuyPrice.text = ((wingsInfo.Price_Type == 1) ? wingsInfo.Price.ToString() : string.Empty);
                    m_DiamondBuyPrice.text = ((wingsInfo.Price_Type == 2) ? wingsInfo.Price.ToString() : string.Empty);
                    // Ownership and use come from the wing-specific database checks. The rest of
                    // the branch follows the same rules as decorations.
                    isOwned = LocalPlayerDatabase.IsWingsOwned(m_ItemID);
                    bool isUsing = LocalPlayerDatabase.IsWingsUsing(m_ItemID);
                    isSelected = AdornmentStoreUI.m_NowSelectedWingID == m_ItemID;
                    m_Using.SetActive(isUsing);
                    ShowNotGetMask(!isOwned);
                    m_AdornmentObj.SetActive(true);
                    m_AdornmentFrame.State = LocalResources.DropItemTable.Find(m_ItemID).Quality;
                    m_AdornmentIcon.sprite = SpriteSource.Inst.FindSprite(LocalResources.DropItemTable.Find(m_ItemID).Icon);
                    m_UseButton.gameObject.SetActive(!isUsing && isOwned);
                    m_UndressButton.gameObject.SetActive(isUsing && isOwned);
                    if (!isOwned && wingsInfo.Price_Type == 0)
                    {
                        m_GoToGetButton.gameObject.SetActive(isSelected);
                        m_NotGetTips.gameObject.SetActive(!isSelected);
                    }
                    m_CoinBuyButton.gameObject.SetActive(!isOwned && wingsInfo.Price_Type == 1);
                    m_DiamondBuyButton.gameObject.SetActive(!isOwned && wingsInfo.Price_Type == 2);
                    isNew = LocalPlayerDatabase.CheckNewWings(m_ItemID);
                    m_Selected.SetActive(isSelected);
                    if (isNew && isSelected)
                    {
                        LocalPlayerDatabase.ClearNewSkinAndDress(0, 0, null, 0, m_ItemID);
                    }
                    m_RedPoint.SetActive(isNew && !isSelected);
                    break;
                }
            case AdornmentType.TailPipe:
                {
                    // The tail pipe branch mirrors the wing branch, using the tail pipe table and
                    // database checks and the fourth argument slot of ClearNewSkinAndDress.
                    m_Selected.SetActive(AdornmentStoreUI.m_NowSelectedTailPipeID == m_ItemInfo.itemID);
                    TailPipeInfo tailPipeInfo = LocalResources.m_TailPipeTable.Find(m_ItemInfo.itemID);
                    m_ItemName.text = tailPipeInfo.PrefabName;
                    m_ValueText.text = tailPipeInfo.Charm.ToString();
                    m_CoinBuyPrice.text = ((tailPipeInfo.Price_Type == 1) ? tailPipeInfo.Price.ToString() : string.Empty);
                    m_DiamondBuyPrice.text = ((tailPipeInfo.Price_Type == 2) ? tailPipeInfo.Price.ToString() : string.Empty);
                    isOwned = LocalPlayerDatabase.IsTailPipeOwned(m_ItemID);
                    bool isUsing = LocalPlayerDatabase.IsTailPipeUsing(m_ItemID);
                    isSelected = AdornmentStoreUI.m_NowSelectedTailPipeID == m_ItemID;
                    m_Using.SetActive(isUsing);
                    ShowNotGetMask(!isOwned);
                    m_AdornmentObj.SetActive(true);
                    m_AdornmentFrame.State = LocalResources.DropItemTable.Find(m_ItemID).Quality;
                    m_AdornmentIcon.sprite = SpriteSource.Inst.FindSprite(LocalResources.DropItemTable.Find(m_ItemID).Icon);
                    m_UseButton.gameObject.SetActive(!isUsing && isOwned);
                    m_UndressButton.gameObject.SetActive(isUsing && isOwned);
                    if (!isOwned && tailPipeInfo.Price_Type == 0)
                    {
                        m_GoToGetButton.gameObject.SetActive(isSelected);
                        m_NotGetTips.gameObject.SetActive(!isSelected);
                    }
                    m_CoinBuyButton.gameObject.SetActive(!isOwned && tailPipeInfo.Price_Type == 1);
                    m_DiamondBuyButton.gameObject.SetActive(!isOwned && tailPipeInfo.Price_Type == 2);
                    isNew = LocalPlayerDatabase.CheckNewPailPipe(m_ItemID);
                    m_Selected.SetActive(isSelected);
                    if (isNew && isSelected)
                    {
                        LocalPlayerDatabase.ClearNewSkinAndDress(0, 0, null, m_ItemID, 0);
                    }
                    m_RedPoint.SetActive(isNew && !isSelected);
                    break;
                }
        }
        // The new-item effect mirrors whichever red-point state the branch above settled on.
        m_NewItemFX.SetActive(m_RedPoint.activeSelf);
    }

    private void DoRefreshUIAndResetSlither()
    {
        AdornmentStoreUI.Instance.RefreshPage();
        AdornmentStoreUI.Instance.ResetSlitherInfo();
        AdornmentStoreUI.Instance.RefreshPreview();
    }

    /// <summary>
    /// Used as the completion callback for every use, undress, select, renew and buy action. It
    /// refreshes the whole store page, which refreshes this cell as well, and then the preview.
    /// </summary>
    private void DoRefreshUINotResetSlither()
    {
        AdornmentStoreUI.Instance.RefreshPage();
        AdornmentStoreUI.Instance.RefreshPreview();
    }

    /// <summary>
    /// Info must be resolved before the UI reads it, so the order of these two calls matters.
    /// </summary>
    private void OnRefreshPage()
    {
        RefreshInfo();
        RefreshUI();
    }

    /// <summary>
    /// When offline, shows the offline-login confirm and stops. Otherwise it opens the renew
    /// confirm for this pendant ID. Once confirmed, it reloads the player's assets and then
    /// refreshes the page and preview.
    /// </summary>
    public void OnRenewButtonClick()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin, null, null, null, null);
            return;
        }
        ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.RenewPendant, m_ItemID, delegate
        {
            LocalPlayerDatabase.RefreshAssetsInfo(DoRefreshUINotResetSlither);
        });
    }

    /// <summary>
    /// Adornments can only be applied to a skin the player owns, so an unowned selected skin only
    /// shows a tip. Each type calls the matching change routine for the selected skin. Its callback
    /// records the item as both used and selected, refreshes the page, and plays the sound and
    /// effects.
    /// </summary>
    public void OnUseButtonClick()
    {
        if (!LocalPlayerDatabase.IsSkinOwned(GarderobeUI.m_NowSelectingSkinID))
        {
            UILobby.Current.ShowTips(Localization.NotSkinCanNotUse);
            return;
        }
        switch (m_AdornmentType)
        {
            case AdornmentType.Pendant:
                LocalPlayerDatabase.ChangePendant(GarderobeUI.m_NowSelectingSkinID, m_ItemID, delegate
                {
                    // Both static IDs are updated before the refresh, so RefreshUI sees the new
                    // state on every cell.
                    AdornmentStoreUI.m_NowUsingPendantID = m_ItemID;
                    AdornmentStoreUI.m_NowSelectedPendantID = m_ItemID;
                    DoRefreshUINotResetSlither();
                    UILobby.Current.ShowTips(Localization.UsingSuccess);
                    SoundManager.PlayOnce(AdornmentStoreUI.Instance.m_UsingPendantSound);
                    UnityEngine.Object.Instantiate(AdornmentStoreUI.Instance.m_UsingPendantFX, AdornmentStoreUI.Instance.m_SlitherFXTransform);
                    UnityEngine.Object.Instantiate(m_DressFX, base.transform);
                    // The first-use guide mask is shown once. The pref keyed by the guide type
                    // name is then set to 1, so later uses skip it.
                    if (!LocalPlayerDatabase.GetPrefValue(GuideType.Garderobe_FirstUsePendant.ToString()))
                    {
                        GarderobeUI.Instance.m_FirstUsePendantMask.SetActive(true);
                        LocalPlayerDatabase.SetPrefValue(GuideType.Garderobe_FirstUsePendant.ToString(), 1);
                    }
                });
                break;
            case AdornmentType.Decoration:
                LocalPlayerDatabase.ChangeDress(GarderobeUI.m_NowSelectingSkinID, m_ItemID, GameMessages.LayoutBoxState.Ornament, delegate
                {
                    AdornmentStoreUI.m_NowUsingDecorationID = m_ItemID;
                    AdornmentStoreUI.m_NowSelectedDecorationID = m_ItemID;
                    DoRefreshUINotResetSlither();
                    UILobby.Current.ShowTips(Localization.UsingSuccess);
                    SoundManager.PlayOnce(AdornmentStoreUI.Instance.m_UsingOrnamentSound);
                    UnityEngine.Object.Instantiate(AdornmentStoreUI.Instance.m_UsingOrnamentFX, AdornmentStoreUI.Instance.m_SlitherFXTransform);
                    UnityEngine.Object.Instantiate(m_DressFX, base.transform);
                });
                break;
            case AdornmentType.Wing:
                LocalPlayerDatabase.ChangeDress(GarderobeUI.m_NowSelectingSkinID, m_ItemID, GameMessages.LayoutBoxState.Wing, delegate
                {
                    AdornmentStoreUI.m_NowUsingWingID = m_ItemID;
                    AdornmentStoreUI.m_NowSelectedWingID = m_ItemID;
                    DoRefreshUINotResetSlither();
                    UILobby.Current.ShowTips(Localization.UsingSuccess);
                    SoundManager.PlayOnce(AdornmentStoreUI.Instance.m_UsingOrnamentSound);
                    UnityEngine.Object.Instantiate(AdornmentStoreUI.Instance.m_UsingOrnamentFX, AdornmentStoreUI.Instance.m_SlitherFXTransform);
                    UnityEngine.Object.Instantiate(m_DressFX, base.transform);
                });
                break;
            case AdornmentType.TailPipe:
                LocalPlayerDatabase.ChangeDress(GarderobeUI.m_NowSelectingSkinID, m_ItemID, GameMessages.LayoutBoxState.TailPipe, delegate
                {
                    AdornmentStoreUI.m_NowUsingTailPipeID = m_ItemID;
                    // Unlike the other types, a used tail pipe clears the selection to 0 and shows
                    // no success tip.
                    AdornmentStoreUI.m_NowSelectedTailPipeID = 0;
                    DoRefreshUINotResetSlither();
                    SoundManager.PlayOnce(AdornmentStoreUI.Instance.m_UsingOrnamentSound);
                    UnityEngine.Object.Instantiate(AdornmentStoreUI.Instance.m_UsingOrnamentFX, AdornmentStoreUI.Instance.m_SlitherFXTransform);
                    UnityEngine.Object.Instantiate(m_DressFX, base.transform);
                });
                break;
        }
    }

    /// <summary>
    /// Passing 0 as the item ID clears the slot for the selected skin. The callback resets both the
    /// using and selected IDs for that type to 0, refreshes the page and plays the cancel sound.
    /// </summary>
    public void OnUndressButtonClick()
    {
        switch (m_AdornmentType)
        {
            case AdornmentType.Pendant:
                LocalPlayerDatabase.ChangePendant(GarderobeUI.m_NowSelectingSkinID, 0, delegate
                {
                    AdornmentStoreUI.m_NowUsingPendantID = 0;
                    AdornmentStoreUI.m_NowSelectedPendantID = 0;
                    DoRefreshUINotResetSlither();
                    SoundManager.PlayOnce(AdornmentStoreUI.Instance.m_CancelSound);
                });
                break;
            case AdornmentType.Decoration:
                LocalPlayerDatabase.ChangeDress(GarderobeUI.m_NowSelectingSkinID, 0, GameMessages.LayoutBoxState.Ornament, delegate
                {
                    AdornmentStoreUI.m_NowUsingDecorationID = 0;
                    AdornmentStoreUI.m_NowSelectedDecorationID = 0;
                    DoRefreshUINotResetSlither();
                    SoundManager.PlayOnce(AdornmentStoreUI.Instance.m_CancelSound);
                });
                break;
            case AdornmentType.Wing:
                LocalPlayerDatabase.ChangeDress(GarderobeUI.m_NowSelectingSkinID, 0, GameMessages.LayoutBoxState.Wing, delegate
                {
                    AdornmentStoreUI.m_NowUsingWingID = 0;
                    AdornmentStoreUI.m_NowSelectedWingID = 0;
                    DoRefreshUINotResetSlither();
                    SoundManager.PlayOnce(AdornmentStoreUI.Instance.m_CancelSound);
                });
                break;
            case AdornmentType.TailPipe:
                LocalPlayerDatabase.ChangeDress(GarderobeUI.m_NowSelectingSkinID, 0, GameMessages.LayoutBoxState.TailPipe, delegate
                {
                    AdornmentStoreUI.m_NowUsingTailPipeID = 0;
                    AdornmentStoreUI.m_NowSelectedTailPipeID = 0;
                    DoRefreshUINotResetSlither();
                    SoundManager.PlayOnce(AdornmentStoreUI.Instance.m_CancelSound);
                });
                break;
        }
    }

    /// <summary>
    /// Only pendants and decorations are handled, so a gold buy click on a wing or tail pipe cell
    /// does nothing. When IsGoldEnough returns false, nothing further happens here.
    /// </summary>
    public void OnGoldBuyButtonClick()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin, null, null, null, null);
            return;
        }
        switch (m_AdornmentType)
        {
            case AdornmentType.Pendant:
                {
                    HangWidgetInfo info = LocalResources.HangWidgetTable.Find(m_ItemInfo.itemID);
                    if (info == null)
                    {
                        break;
                    }
                    if (ConfirmCtrl.Inst.IsGoldEnough(LocalPlayerDatabase.PlayerInfo.gold, info.Price))
                    {
                        buyItemID = m_ItemInfo.itemID;
                        buyItemType = m_AdornmentType;
                        UILobby.Current.Popup(m_AdornmentBuyConfirmUI);
                        // Pendants pass m_ItemID * 10 + 3 as the popup item ID; for example, ID 42
                        // gives 423. Decorations pass the raw ID. The third argument is 0 here and
                        // 1 in the diamond handler, and both types confirm through DoPendantBuy.
                        UILobby.Current.CurrentPopup().GetComponent<AdornmentBuyConfirmUI>().SetInfo(m_ItemID * 10 + 3, info.Price, 0, DoPendantBuy);
                    }
                    break;
                }
            case AdornmentType.Decoration:
                {
                    DecorationInfo decorationInfo = LocalResources.DecorationTable.Find(m_ItemInfo.itemID);
                    if (decorationInfo == null)
                    {
                        break;
                    }
                    if (ConfirmCtrl.Inst.IsGoldEnough(LocalPlayerDatabase.PlayerInfo.gold, decorationInfo.Price))
                    {
                        buyItemID = m_ItemInfo.itemID;
                        buyItemType = m_AdornmentType;
                        UILobby.Current.Popup(m_AdornmentBuyConfirmUI);
                        UILobby.Current.CurrentPopup().GetComponent<AdornmentBuyConfirmUI>().SetInfo(m_ItemID, decorationInfo.Price, 0, DoPendantBuy);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Works like the gold handler but checks diamonds and passes currency flag 1 to the confirm
    /// popup.
    /// </summary>
    public void OnDiamondBuyButtonClick()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin, null, null, null, null);
            return;
        }
        switch (m_AdornmentType)
        {
            case AdornmentType.Pendant:
                {
                    HangWidgetInfo info = LocalResources.HangWidgetTable.Find(m_ItemInfo.itemID);
                    if (info == null)
                    {
                        break;
                    }
                    if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, info.Price))
                    {
                        buyItemID = m_ItemInfo.itemID;
                        buyItemType = m_AdornmentType;
                        UILobby.Current.Popup(m_AdornmentBuyConfirmUI);
                        UILobby.Current.CurrentPopup().GetComponent<AdornmentBuyConfirmUI>().SetInfo(m_ItemID * 10 + 3, info.Price, 1, DoPendantBuy);
                    }
                    break;
                }
            case AdornmentType.Decoration:
                {
                    DecorationInfo decorationInfo = LocalResources.DecorationTable.Find(m_ItemInfo.itemID);
                    if (decorationInfo == null)
                    {
                        break;
                    }
                    if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, decorationInfo.Price))
                    {
                        buyItemID = m_ItemInfo.itemID;
                        buyItemType = m_AdornmentType;
                        UILobby.Current.Popup(m_AdornmentBuyConfirmUI);
                        UILobby.Current.CurrentPopup().GetComponent<AdornmentBuyConfirmUI>().SetInfo(m_ItemID, decorationInfo.Price, 1, DoPendantBuy);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Reached only from the go-to-get button, which RefreshUI shows for unowned items that are
    /// selected and cannot be bought directly.
    /// </summary>
    public void OnGoToGetButtonClick()
    {
        ShowObtainChannel();
    }

    /// <summary>
    /// Toggles the store-wide selection for this cell's type: clicking the already selected item
    /// clears it to 0, and any other item replaces it. Empty cells are ignored. The wardrobe red
    /// point is refreshed after every click, because selecting clears new-item flags in RefreshUI.
    /// </summary>
    public void OnSelectButtonClick()
    {
        if (m_ItemID <= 0)
        {
            return;
        }
        switch (m_AdornmentType)
        {
            case AdornmentType.Pendant:
                if (AdornmentStoreUI.m_NowSelectedPendantID == m_ItemID)
                {
                    AdornmentStoreUI.m_NowSelectedPendantID = 0;
                }
                else
                {
                    AdornmentStoreUI.m_NowSelectedPendantID = m_ItemID;
                }
                DoRefreshUINotResetSlither();
                break;
            case AdornmentType.Decoration:
                if (AdornmentStoreUI.m_NowSelectedDecorationID == m_ItemID)
                {
                    AdornmentStoreUI.m_NowSelectedDecorationID = 0;
                }
                else
                {
                    AdornmentStoreUI.m_NowSelectedDecorationID = m_ItemID;
                }
                DoRefreshUINotResetSlither();
                break;
            case AdornmentType.Wing:
                if (AdornmentStoreUI.m_NowSelectedWingID == m_ItemID)
                {
                    AdornmentStoreUI.m_NowSelectedWingID = 0;
                }
                else
                {
                    AdornmentStoreUI.m_NowSelectedWingID = m_ItemID;
                }
                DoRefreshUINotResetSlither();
                break;
            case AdornmentType.TailPipe:
                if (AdornmentStoreUI.m_NowSelectedTailPipeID == m_ItemID)
                {
                    AdornmentStoreUI.m_NowSelectedTailPipeID = 0;
                }
                else
                {
                    AdornmentStoreUI.m_NowSelectedTailPipeID = m_ItemID;
                }
                DoRefreshUINotResetSlither();
                break;
        }
        GarderobeUI.Instance.RefreshRedPoint();
    }

    /// <summary>
    /// Opens the obtain-channel popup with this item's channel list. For pendants, when gift
    /// selling is on and the pendant is on sale, channel 5 is put in front; for example, {2, 3}
    /// becomes {5, 2, 3}. Pendants pass m_ItemID * 10 + 1 as the item ID, while the other types
    /// pass the raw ID.
    /// </summary>
    private void ShowObtainChannel()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin, null, null, null, null);
            return;
        }
        switch (m_AdornmentType)
        {
            case AdornmentType.Pendant:
                {
                    HangWidgetInfo pendantInfo = LocalResources.HangWidgetTable.Find(m_ItemInfo.itemID);
                    UILobby.Current.Popup(AdornmentStoreUI.Instance.m_ObtainChannelUI);
                    if (LocalPlayerDatabase.IsHangWidgetGiftSelling && LocalPlayerDatabase.ThePendantIsSell(m_ItemID))
                    {
                        int[] channels = new int[pendantInfo.ObtainChannel.Length + 1];
                        // CopyTo at offset 1 leaves index 0 free for the prepended channel, which
                        // is why the array is one longer than the source.
                        pendantInfo.ObtainChannel.CopyTo(channels, 1);
                        channels[0] = 5;
                        UILobby.Current.CurrentPopup().GetComponent<ObtainChannel>().ShowObtainChannelInfo(channels, m_ItemID * 10 + 1);
                    }
                    else
                    {
                        UILobby.Current.CurrentPopup().GetComponent<ObtainChannel>().ShowObtainChannelInfo(pendantInfo.ObtainChannel, m_ItemID * 10 + 1);
                    }
                    break;
                }
            case AdornmentType.Decoration:
                {
                    DecorationInfo decorationInfo = LocalResources.DecorationTable.Find(m_ItemInfo.itemID);
                    UILobby.Current.Popup(AdornmentStoreUI.Instance.m_ObtainChannelUI);
                    UILobby.Current.CurrentPopup().GetComponent<ObtainChannel>().ShowObtainChannelInfo(decorationInfo.ObtainChannel, m_ItemID);
                    break;
                }
            case AdornmentType.Wing:
                {
                    WingsInfo wingsInfo = LocalResources.m_WingsTable.Find(m_ItemInfo.itemID);
                    UILobby.Current.Popup(AdornmentStoreUI.Instance.m_ObtainChannelUI);
                    UILobby.Current.CurrentPopup().GetComponent<ObtainChannel>().ShowObtainChannelInfo(wingsInfo.ObtainChannel, m_ItemID);
                    break;
                }
            case AdornmentType.TailPipe:
                {
                    TailPipeInfo tailPipeInfo = LocalResources.m_TailPipeTable.Find(m_ItemInfo.itemID);
                    UILobby.Current.Popup(AdornmentStoreUI.Instance.m_ObtainChannelUI);
                    UILobby.Current.CurrentPopup().GetComponent<ObtainChannel>().ShowObtainChannelInfo(tailPipeInfo.ObtainChannel, m_ItemID);
                    break;
                }
        }
    }

    /// <summary>
    /// Confirm callback for both pendant and decoration purchases. It first requires the selected
    /// skin to be owned, then sends the buy request built from the static buyItemID and
    /// buyItemType. The first callback reloads assets and refreshes the page and preview. The
    /// second shows a reward popup for this cell's m_ItemID, using the pendant form m_ItemID * 10 +
    /// 3 when the resolved type is Pendant.
    /// </summary>
    private void DoPendantBuy()
    {
        if (!LocalPlayerDatabase.IsSkinOwned(GarderobeUI.m_NowSelectingSkinID))
        {
            UILobby.Current.ShowTips(Localization.NotSkinCanNotUse);
            return;
        }
        GameMessages.HttpRequestBuyAdornment httpRequestBuyAdornment = new GameMessages.HttpRequestBuyAdornment();
        httpRequestBuyAdornment.itemID = buyItemID;
        httpRequestBuyAdornment.itemType = (int)buyItemType;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestBuyAdornment, delegate
        {
            LocalPlayerDatabase.RefreshAssetsInfo(DoRefreshUINotResetSlither);
            AdornmentStoreUI.Instance.RefreshPage();
        }, delegate
        {
            CommonRewardPopupUI commonRewardPopupUI = CommonRewardPopupUI.Show(GarderobeUI.Instance.m_CommonRewardPopupUI);
            int itemID = m_ItemID;
            if (m_ItemInfo.adornmentType == AdornmentType.Pendant)
            {
                itemID = m_ItemID * 10 + 3;
            }
            commonRewardPopupUI.AddDropItem(itemID, 1);
        }, null, true);
    }

    /// <summary>
    /// Shows or hides every not-owned mask object. An empty array does nothing.
    /// </summary>
    private void ShowNotGetMask(bool show)
    {
        for (int i = 0; i < m_NotGetMask.Length; i++)
        {
            m_NotGetMask[i].SetActive(show);
        }
    }
}
