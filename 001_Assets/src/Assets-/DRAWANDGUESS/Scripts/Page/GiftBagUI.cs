/*
 * Gift bag page that offers three fixed box/skin awards, of which the player selects one and
 * claims it. OnEnterUI builds the award list once, lays out one GiftSkinItem per award through
 * UIBlockBatching and registers each as a toggle; NotifyToggleOn, ActiveToggle and
 * SetAllTogglesOff keep at most one selected. CheckStatus maps firstChargeStatus to the confirm
 * button state and the selection, and runs on enter, on enable and when the recharge record
 * changes. OnAwardClick claims the selected box through HttpRequestReceiveFirstCharge, then opens
 * the box, refreshes player info and goes back.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 礼物包
/// </summary>
public class GiftBagUI : UIEventListener
{
    private class GiftAward
    {
        public int boxId;
        public int skinId;
    }

    /// <summary>
    /// Built once, on the first OnEnterUI.
    /// </summary>
    private List<GiftAward> m_Awards;
    /// <summary>
    /// Items are only ever added; RegisterToggle skips duplicates, so re-entering the page does not
    /// grow it.
    /// </summary>
    private List<UISelectableButton> m_Toggles = new List<UISelectableButton>();
    public GiftSkinItem m_SkinItemPrefab;
    public UIBlockBatching m_BlockBatching;
    public UIStateItem m_ConfiremState;
    public UIPage m_DiamondPage;
    public BoxOpenUI m_BoxOpenUI;

    void Awake()
    {
        // The prefab stays hidden so that only its arranged copies show.
        m_SkinItemPrefab.gameObject.SetActive(false);
    }

    void Start()
    {
        LocalPlayerDatabase.OnRechargeRecordChanged += CheckStatus;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnRechargeRecordChanged -= CheckStatus;
    }

    public override void OnEnterUI(int param = 0)
    {
        if (m_Awards == null)
        {
            m_Awards = new List<GiftAward>
            {
                new GiftAward{boxId = 300001,skinId = 12610},
                new GiftAward{boxId = 300002,skinId = 12611},
                new GiftAward{boxId = 300003,skinId = 12612}
            };
        }
        LoadSkinData();
        CheckStatus();
        // Reports click count "1" on entry; OnRechargeClick reports "2".
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 1.ToString(), Application.identifier);
    }

    void OnEnable()
    {
        CheckStatus();
    }

    public override void OnExitUI()
    {
        SetAllTogglesOff();
    }

    void CheckStatus()
    {
        if (LocalPlayerDatabase.PlayerInfo != null)
        {
            m_ConfiremState.gameObject.SetActive(true);
            // Statuses 0 and 3 give kInitial with the default selection, 1 and 4 give kUnlock with
            // nothing selected, and any other hides the confirm button.
            switch (LocalPlayerDatabase.PlayerInfo.firstChargeStatus)
            {
                case 0:
                    m_ConfiremState.State = (int) GiftBagState.kInitial;
                    DefaultSelect();
                    break;
                case 1:
                    m_ConfiremState.State = (int) GiftBagState.kUnlock;
                    SetAllTogglesOff();
                    break;
                case 3:
                    m_ConfiremState.State = (int) GiftBagState.kInitial;
                    DefaultSelect();
                    break;
                case 4:
                    m_ConfiremState.State = (int) GiftBagState.kUnlock;
                    SetAllTogglesOff();
                    break;
                default:
                    m_ConfiremState.gameObject.SetActive(false);
                    SetAllTogglesOff();
                    break;
            }
        }
    }

    /// <summary>
    /// 默认选中指定礼包
    /// </summary>
    void DefaultSelect(int boxId = 300002)
    {
        // Walks the batching's active objects, not m_Toggles; if no item has boxId, every item
        // ends up deselected.
        var listObjs = m_BlockBatching.m_ActiveObjects;
        for (int i = 0; i < listObjs.Count; i++)
        {
            GiftSkinItem skinItem = listObjs[i].GetComponent<GiftSkinItem>();
            if (skinItem.m_BoxID == boxId)
            {
                skinItem.Select(true);
            }
            else
            {
                skinItem.Select(false);
            }
        }
    }

    /// <summary>
    /// 充钻领取
    /// </summary>
    public void OnRechargeClick()
    {
        UILobby.Current.GoToPage(m_DiamondPage);
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 2.ToString(), Application.identifier);
    }

    /// <summary>
    /// 领取
    /// </summary>
    public void OnAwardClick()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin);
            return;
        }
        // The selected toggle is found through m_IsSelected and is null when none is selected.
        var toggle = ActiveToggle();
        if (toggle == null)
        {
            UILobby.Current.ShowTips(Localization.SelectSkinFirst);
            return;
        }
        GiftSkinItem giftSkinItem = toggle.GetComponent<GiftSkinItem>();
        int boxId = giftSkinItem.m_BoxID;
        // For an owned skin, the claim waits for the player to confirm; the callback uses boxId
        // captured before the dialog opens.
        if (giftSkinItem.m_Owned)
        {
            UILobby.Current.ShowMessageBoxYesNo(
                string.Format(Localization.GiftBagSkinOwnedTip, giftSkinItem.m_SkinName.text),Localization.MsgBoxConfirm,
                Localization.MsgBoxCancel, Localization.MsgBoxTitle, delegate { this.GetAward(boxId); });
            return;
        }
        GetAward(boxId);
    }

    private void GetAward(int boxId)
    {
        // The request carries no box ID; boxId is used only to open the box locally after success.
        GameMessages.HttpRequestReceiveFirstCharge request = new GameMessages.HttpRequestReceiveFirstCharge();
        GameHttpManager.Inst.Send<GameMessages.HttpResponseReceiveFirstCharge>(request, response =>
        {
            BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI,boxId, GameMessages.BoxType.FIRSTCHANGE, delegate
            {
                // The page goes back only after the player info refresh completes.
                LocalPlayerDatabase.RefreshPlayerInfo(delegate { GetComponent<UIPage>().GoBack(); });
            });
        });
    }

    void LoadSkinData()
    {
        if (m_Awards.Count > 0)
        {
            // The grid lays items out only while arranging; it is then disabled, so moving a
            // selected card to the last sibling does not change its position.
            m_BlockBatching.GetComponent<GridLayoutGroup>().enabled = true;
            m_BlockBatching.Arrange(m_Awards.Count, m_SkinItemPrefab.gameObject);
            for (int i = 0; i < m_Awards.Count; i++)
            {
                // Relies on Arrange leaving at least m_Awards.Count active objects in award order.
                var skinItem = m_BlockBatching.m_ActiveObjects[i].GetComponent<GiftSkinItem>();
                skinItem.SetInfo(m_Awards[i].boxId, m_Awards[i].skinId);
                RegisterToggle(skinItem);
            }
            m_BlockBatching.GetComponent<GridLayoutGroup>().enabled = false;
        }
    }

    private void ValidateToggleIsInGroup(UISelectableButton toggle)
    {
        if (toggle == null || !m_Toggles.Contains(toggle))
        {
            // Null or unregistered toggles raise ArgumentException.
            throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", new object[] { toggle, this }));
        }
    }

    public void NotifyToggleOn(UISelectableButton toggle)
    {
        ValidateToggleIsInGroup(toggle);
        // Deselects every other registered toggle and leaves the caller's own toggle as it is.
        for (int index = 0; index < m_Toggles.Count; index++)
        {
            if (m_Toggles[index] == toggle)
            {
                continue;
            }
            m_Toggles[index].Select(false);
        }
    }

    private void RegisterToggle(UISelectableButton toggle)
    {
        if (!m_Toggles.Contains(toggle))
            m_Toggles.Add(toggle);
    }

    private UISelectableButton ActiveToggle()
    {
        // Returns the first selected toggle; single selection keeps that to at most one.
        return m_Toggles.Find(x => x.m_IsSelected);
    }

    private void SetAllTogglesOff()
    {
        for (int index = 0; index < m_Toggles.Count; index++)
        {
            m_Toggles[index].Select(false);
        }
    }
}
