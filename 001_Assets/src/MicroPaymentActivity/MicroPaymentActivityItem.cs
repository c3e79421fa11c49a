/*
 * One purchasable offer in the micro-payment activity, bound to one entry of the shared server
 * response. SetData fills the reward list from a pool of item views, switches the buttons by paid
 * state, shows the main item as a skin preview or an icon, colours the name by quality and shows
 * the store price. Buying first checks expiry and the real-name requirement. When a payment result
 * arrives, the entry is marked paid, the view is rebuilt and the rewards popup is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MicroPaymentActivityItem : MonoBehaviour
{
    public UIStateItem m_MainViewState;
    public Image m_MainIcon;
    public MicroPaymentActivityPreviewUI m_MicroPaymentActivityPreviewUI;

    public List<Color> m_NameColorList;

    public UIStateItem m_QualityStates;
    public Text m_NameTxt;

    public UIStateItem m_Btns;

    public DropItemUI m_ItemTemplate;
    public RectTransform m_ItemContent;
    public CommonRewardPopupUI m_RewardPopup;
    public Text m_PriceTxt;

    private GameMessages.HttpResponseMicroPaymentActivityInfos m_Info;
    private GameMessages.MicroPaymentActivityInfo microPaymentActivityInfo;
    private int m_Index;
    /// <summary>
    /// Pool of reward views; entries are added or hidden but never removed.
    /// </summary>
    private List<DropItemUI> m_ItemList = new List<DropItemUI>();
    private void Start()
    {
        m_ItemTemplate.gameObject.SetActive(false);
    }

    public void SetData(GameMessages.HttpResponseMicroPaymentActivityInfos info,int index)
    {
        m_Info = info;
        m_Index = index;
        // index must lie within the response's infos array.
        microPaymentActivityInfo = m_Info.infos[m_Index];
        int count = microPaymentActivityInfo.items.Length;
        RefSize(count);
        for (int i = 0; i < count; i++)
        {
            var item = microPaymentActivityInfo.items[i];
            m_ItemList[i].SetInfo(item.itemID, item.itemCount);
        }

        m_Btns.State = microPaymentActivityInfo.isPay ? 1 : 0;

        DropItem mainItem = LocalResources.DropItemTable.Find(microPaymentActivityInfo.mainItemId);
        if(mainItem.Type == DropItemType.Skin)
        {
            m_MainViewState.State = 0;
            m_MicroPaymentActivityPreviewUI.PreviewSkins(mainItem.TypeId);
        }
        else
        {
            m_MainViewState.State = 1;
            m_MainIcon.sprite = SpriteSource.Inst.FindSprite(mainItem.Icon);
        }
        m_NameTxt.text = microPaymentActivityInfo.mainName;
        // Quality starts at 1; quality 3 uses colour index 2 and state 2.
        m_NameTxt.color = m_NameColorList[mainItem.Quality -1];
        m_QualityStates.State = mainItem.Quality - 1;

        // Registers the payment handler for restored purchases of this module on every SetData
        // call, including the one made after a purchase.
        PaymentUtility.RestorePay(GameMessages.ModuleType.RECHARGE_MICROPAYMENT, OnPaymentResultReceived);

        var good = LocalResources.GoodsTable.Find(microPaymentActivityInfo.goodsId);
        
        m_PriceTxt.text = LocalPlayerDatabase.GetSkuDetails(good.GpStoreKey, m_PriceTxt.text);
    }

    private void RefSize(int count)
    {
        // d is existing minus needed. With 2 views and 5 needed, d = -3 and three views are
        // created; with 5 views and 2 needed, d = 3 and the last three are hidden.
        var d = m_ItemList.Count - count;
        if (d < 0)
        {
            for (int i = d; i < 0; i++)
            {
                var item = GameObject.Instantiate(m_ItemTemplate);
                item.transform.SetParent(m_ItemContent.transform, false);
                item.gameObject.SetActive(true);
                m_ItemList.Add(item);
            }
        }
        else if (d > 0)
        {
            for (int i = 1; i <= d; i++)
            {
                var item = m_ItemList[m_ItemList.Count - i];
                item.gameObject.SetActive(false);
            }
        }
    }

    public void OnClickBuy()
    {
        // Zero or less remaining time blocks the purchase.
        if (m_Info.expiredTimeLeft <= 0)
        {
            UILobby.Current.ShowTips(Localization.ActivityTooLate);
            return;
        }

        // Unregistered players are told to register when settings require it. The purchase then
        // goes through the callback given to the real-name confirm dialog.
        if (!LocalPlayerDatabase.PlayerInfo.isRealName && LocalPlayerDatabase.Settings.isNeedNameRegisterRecharge)
        {
            UILobby.Current.ShowTips(Localization.NeedRealNameRecharge);
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.RealNameRegister, null, () => {
                Buy(microPaymentActivityInfo.goodsId);
            });
            return;

        }

        Buy(microPaymentActivityInfo.goodsId);
    }

    private void Buy(int itemID)
    {
        var productName = LocalResources.GoodsTable.Get(itemID).ItemDesc;
        PaymentUtility.DoPay(itemID, productName, null, OnPaymentResultReceived);
    }
    private void OnPaymentResultReceived(int itemId)
    {
        LocalPlayerDatabase.RefreshAssetsInfo();

        // Marking the entry paid lets the rebuild below switch the buttons to state 1.
        m_Info.infos[m_Index].isPay = true;
        SetData(m_Info, m_Index);

        CommonRewardPopupUI ui = CommonRewardPopupUI.Show(m_RewardPopup);
        // microPaymentActivityInfo was just reloaded by SetData from the same entry.
        for (int i = 0, n = microPaymentActivityInfo.items.Length; i < n; i++)
        {
            ui.AddDropItem(microPaymentActivityInfo.items[i]);
        }
    }
}
