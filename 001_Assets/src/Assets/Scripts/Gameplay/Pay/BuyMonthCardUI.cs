/*
 * Runs the month-card purchase page. Start replays pending payments for the VIP recharge module
 * and fills the price from the store SKU details, keeping the authored text as the fallback.
 * Buying may first require real-name registration. Every payment result fetches fresh VIP info and
 * then swaps to the award page with the purchased item id.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
public class BuyMonthCardUI : MonoBehaviour
{
    public UIPage m_AwardPage;
    public Text m_PriceTxt;
    private int m_BuyItemID = 0;
    void Start()
    {
        PaymentUtility.RestorePay(ModuleType.RECHARGE_VIP, OnPaymentResultReceived);
        GoodsInfo goodsInfo = LocalResources.GoodsTable.Find(200001);
        // GetSkuDetails is given the current label text as its fallback, so the label keeps the
        // authored price when no store price is returned.
        m_PriceTxt.text = LocalPlayerDatabase.GetSkuDetails(goodsInfo.GpStoreKey, m_PriceTxt.text);
    }
    public void OnBuyMonthCard()
    {
        if (!LocalPlayerDatabase.PlayerInfo.isRealName && LocalPlayerDatabase.Settings.isNeedNameRegisterRecharge)
        {
            UILobby.Current.ShowTips(Localization.NeedRealNameRecharge);
            // The tip is shown and the confirm dialog's callback runs the same Buy(200001), so the
            // purchase continues once registration is confirmed.
            ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.RealNameRegister, null, () => { Buy(200001); });
        }
        else
        {
            Buy(200001);//月卡
        }
    }
    void Buy(int itemID)
    {
        // Recorded before paying so ShowVipAwardPanel has an id even if the callback reports none.
        m_BuyItemID = itemID;
        string desc = LocalResources.GoodsTable.Get(itemID).ItemDesc;
        PaymentUtility.DoPay(itemID, desc, null, OnPaymentResultReceived, string.Empty);
    }
    void OnPaymentResultReceived(int itemId)
    {
        // Overwritten with the id the payment reports, which also covers purchases replayed by
        // RestorePay in Start.
        m_BuyItemID = itemId;
        LocalPlayerDatabase.GetMyVipInfo(ShowVipAwardPanel);
    }
    void ShowVipAwardPanel()
    {
        // GoBack leaves this page first, so after GoToPage CurrentPage() is the award page and its
        // VipAwardUI gets the item id.
        UILobby.Current.GoBack();
        UILobby.Current.GoToPage(m_AwardPage);
        UILobby.Current.CurrentPage().GetComponent<VipAwardUI>().ShowInfo(m_BuyItemID);
    }
}
