/*
 * Displays one hang-widget gift offer as a selectable card. SetInfo stores the gift record and two
 * callbacks, then fills the award row, the name and quality, the remote icon, the price button and
 * the value badge from LocalResources tables. Selecting the card highlights and scales it and
 * passes the drop item's type id to the preview callback, which HangWidgetGiftUI supplies as
 * SetPreview. The buy button goes through PaymentUtility.DoPay with the stored payment callback,
 * and the detail button opens a preview popup for the gift's item.
 */
using DG.Tweening;
using GameMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GiftHangWidgetItem : UISelectableButton
{
    /// <summary>
    /// Template for award entries; it is hidden in Awake so the template itself never shows in the
    /// row.
    /// </summary>
    public DropItemUI m_DropItemPrefab;
    public UIBlockBatching m_Batching;
    public RemoteTexture m_IconTexture;
    public Text m_HangWidgetName;
    public Text m_BuyBtnText;
    public UIStateItem m_Quality;
    public UIStateImage m_ValueState;
    public UIStateItem m_BtnState;
    public UIStateItem m_EffectState;

    public GameObject m_SelectImg;
    public UIPopup m_ConfirmRandomGoodsUI;
    /// <summary>
    /// Name colours are indexed by quality minus one, parallel to the m_Quality states.
    /// </summary>
    public List<Color> m_ColorList;
    public Transform m_Panel;

    [HideInInspector]
    public HangWidgetGiftInfo m_GiftInfo;

    Action<int> m_SetUpdatePreview;
    Action<int> m_OnPaymentSuccess;
    /// <summary>
    /// Type id of the gift's drop item, set in SetQualityAndName and handed to the preview callback
    /// on select; it keeps its earlier value if the lookup fails.
    /// </summary>
    int m_HangWidgetID;

    private void Awake()
    {
        base.Awake();
        m_DropItemPrefab.gameObject.SetActive(false);
    }

    public override void Select(bool select)
    {
        base.Select(select);
        m_SelectImg.SetActive(select);
        m_EffectState.State = select ? 1 : 0;
        // A selected card grows to 104% over 0.3 s, and deselecting tweens it back to normal size.
        m_Panel.DOScale(select ? 1.04f : 1f, 0.3f);
        if (select && m_SetUpdatePreview != null)
        {
            m_SetUpdatePreview(m_HangWidgetID);
        }
    }

    public void OnClick()
    {
        Select(true);
    }

    /// <summary>
    /// The buy and detail handlers read m_GiftInfo, so this must run before them. It hides the
    /// selection image but leaves the effect state and scale as they were.
    /// </summary>
    public void SetInfo(HangWidgetGiftInfo giftInfo, Action<int> onFunction, Action<int> onPaymentSuccess)
    {
        m_GiftInfo = giftInfo;
        m_SetUpdatePreview = onFunction;
        m_OnPaymentSuccess = onPaymentSuccess;
        m_SelectImg.SetActive(false);
        SetAwards();
        SetQualityAndName();
        SetIconTexture();
        SetBtnStatus();
        SetValueStatus();
    }

    void SetAwards()
    {
        ItemInfo[] items = m_GiftInfo.awards;
        // Arrange supplies one object per award, built from the template. Each object gets the
        // award's id and count, and the remaining arguments are left zero or null.
        List<GameObject> itemList = m_Batching.Arrange(items.Length, m_DropItemPrefab.gameObject);
        for (int i = 0; i < items.Length; ++i)
        {
            DropItemUI info = itemList[i].GetComponent<DropItemUI>();
            info.SetInfo(items[i].itemID, items[i].itemCount, 0, 0, null, null);
        }
    }

    void SetQualityAndName()
    {
        DropItem dropItem = LocalResources.DropItemTable.Find(m_GiftInfo.itemID);
        if (dropItem != null)
        {
            m_HangWidgetID = dropItem.TypeId;
            // Quality is treated as one-based: quality 3 picks state 2 and m_ColorList[2].
            m_Quality.State = dropItem.Quality - 1;
            m_HangWidgetName.text = dropItem.Name;
            m_HangWidgetName.color = m_ColorList[dropItem.Quality - 1];
        }
        else
        {
            Debug.LogError("找不到相应的物品信息:" + m_GiftInfo.itemID);
        }
    }

    void SetIconTexture()
    {
        Debug.Log(m_GiftInfo.imageURL);
        m_IconTexture.SetTexture(m_GiftInfo.imageURL, null);
        // When loading completes, the raw image is resized to the loaded texture's own pixel size.
        m_IconTexture.OnCompleted = () =>
        {
            m_IconTexture.GetComponent<RawImage>().SetNativeSize();
        };
    }

    void SetBtnStatus()
    {
        m_BtnState.State = m_GiftInfo.purchased ? 1: 0;
        GoodsInfo isbn =  LocalResources.GoodsTable.Find(m_GiftInfo.goodsID);
        if (isbn != null)
        {
            // The price is divided by ten, so a Price of 60 formats as "$6.00". GetSkuDetails then
            // receives the store key and this string, and its result is what the button shows.
            m_BuyBtnText.text = string.Format("${0}",(isbn.Price/10.0f).ToString("f2"));
            m_BuyBtnText.text = LocalPlayerDatabase.GetSkuDetails(isbn.GpStoreKey, m_BuyBtnText.text);
        }
        else
        {
            Debug.LogError("找不到相应的计费点:"+ m_GiftInfo.goodsID);
        }
    }

    void SetValueStatus()
    {
        GoodsInfo isbn = LocalResources.GoodsTable.Find(m_GiftInfo.goodsID);
        if (isbn != null)
        {
            // A goods entry with a GiftCount of exactly 5 uses value state 0; every other count
            // uses state 1.
            if (isbn.GiftCount == 5)
            {
                m_ValueState.State = 0;
            }
            else
            {
                m_ValueState.State = 1;
            }
        }
        else
        {
            Debug.LogError("找不到相应的商品信息:" + m_GiftInfo.goodsID);
        }
    }

    public void OnBuyGift()
    {
        // When recharge is disabled in settings, only a tip appears and no click is reported.
        if (!LocalPlayerDatabase.Settings.enableRecharge)
        {
            UILobby.Current.ShowTips(Localization.RechargeNotOpenTips);
            return;
        }
        int goodsID = m_GiftInfo.goodsID;
        string desc = LocalResources.GoodsTable.Get(goodsID).ItemDesc;
        // If real-name registration is required and the player lacks it, payment starts only from
        // the confirm dialog's callback; otherwise it starts at once.
        if (!LocalPlayerDatabase.PlayerInfo.isRealName && LocalPlayerDatabase.Settings.isNeedNameRegisterRecharge)
        {
            UILobby.Current.ShowTips(Localization.NeedRealNameRecharge);
            ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.RealNameRegister, null, () =>
            {
                PaymentUtility.DoPay(goodsID, desc, null, m_OnPaymentSuccess);
            }, null, null);
        }
        else
        {
            PaymentUtility.DoPay(goodsID, desc, null, m_OnPaymentSuccess);
        }

        // The click is reported in both branches, including when payment waits for registration.
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)ModuleType.RECHARGE_HANGWIDGET_GIFT).ToString(), goodsID.ToString());
    }

    public void OnDetailClick()
    {
        UILobby.Current.Popup(m_ConfirmRandomGoodsUI);
        // The popup that was just opened is read back as the current one and put into preview-only
        // mode for this gift's item.
        UILobby.Current.CurrentPopup().GetComponent<RandomGoodsConfirmUI>().OnPreviewOnly(m_GiftInfo.itemID);
    }
}
