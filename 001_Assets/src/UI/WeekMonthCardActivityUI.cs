/*
 * A panel for the week and month cards. On enable it requests VIP info, and RefreshUI redraws
 * whenever OnMyVipInfoChanged fires, showing each card's remaining days and exactly one of its
 * buy, claim, claimed or renew buttons. Buying passes an optional real-name check, then payment,
 * then a new VIP fetch that opens the award page. Claiming sends a receive request, then refreshes
 * assets and VIP info and shows the card's daily rewards in a popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeekMonthCardActivityUI : MonoBehaviour
{
    public GameObject m_BuyWeekCard;
    public GameObject m_GetWeekCardAward;
    public GameObject m_GotWeekCardAward;
    public GameObject m_RenewWeekCard;

    public GameObject m_BuyMonthCard;
    public GameObject m_GetMonthCardAward;
    public GameObject m_GotMonthCardAward;
    public GameObject m_RenewMonthCard;

    public Text m_WeekCardRemainTime;
    public Text m_MonthCardRemainTime;

    public UIPage m_AwardPage;
    public CommonRewardPopupUI m_RewardPopup;

    /// <summary>
    /// Holds the goods ID being bought; OnPaymentResultReceived overwrites it with the ID the
    /// payment reports, and ShowVipAwardPanel passes that ID on.
    /// </summary>
    int m_BuyItemID;
    /// <summary>
    /// 0 for the month card and 1 for the week card; it is sent as the request type and also picks
    /// the VIP config row for the popup.
    /// </summary>
    int m_Receive_Type;
    void Awake()
    {
        var t1 = m_BuyMonthCard.GetComponentInChildren<Text>();
        var t2 = m_BuyWeekCard.GetComponentInChildren<Text>();

        var monthCardGoods = LocalResources.GoodsTable.Find(200001);
        var weekCardGoods = LocalResources.GoodsTable.Find(200004);
        // Each buy button label is replaced with the store SKU details for its goods entry, with
        // the current label text passed as the second argument.
        t1.text = LocalPlayerDatabase.GetSkuDetails(monthCardGoods.GpStoreKey, t1.text);
        t2.text = LocalPlayerDatabase.GetSkuDetails(weekCardGoods.GpStoreKey, t2.text);
    }

    void OnDestory()
    {
    }

    void OnEnable()
    {
        // The request goes out before the handler is attached; RefreshUI only runs when
        // OnMyVipInfoChanged fires.
        LocalPlayerDatabase.GetMyVipInfo();
        LocalPlayerDatabase.OnMyVipInfoChanged += RefreshUI;
    }

    void OnDisable()
    {
        LocalPlayerDatabase.OnMyVipInfoChanged -= RefreshUI;
    }

    void RefreshUI()
    {
        if (LocalPlayerDatabase.MyVipInfo.weekCardExpireTime > UtcTimeStamp.Now) {
            // One is added to GetDay of expiry minus now; the label only shows while expiry is
            // still ahead of now.
            m_WeekCardRemainTime.text = string.Format(Localization.VipRemainTime, (UITimeText.GetDay((int)(LocalPlayerDatabase.MyVipInfo.weekCardExpireTime - UtcTimeStamp.Now)) + 1));
            m_WeekCardRemainTime.gameObject.SetActive(true);
        } else {
            m_WeekCardRemainTime.gameObject.SetActive(false);
        }

        if (LocalPlayerDatabase.MyVipInfo.monthCardExpireTime > UtcTimeStamp.Now) {
            m_MonthCardRemainTime.text = string.Format(Localization.VipRemainTime, (UITimeText.GetDay((int)(LocalPlayerDatabase.MyVipInfo.monthCardExpireTime - UtcTimeStamp.Now)) + 1));
            m_MonthCardRemainTime.gameObject.SetActive(true);
        } else {
            m_MonthCardRemainTime.gameObject.SetActive(false);
        }

        // All four month-card buttons are hidden first, so the chain below leaves exactly one
        // visible.
        m_GotMonthCardAward.SetActive(false);
        m_GetMonthCardAward.SetActive(false);
        m_BuyMonthCard.SetActive(false);
        m_RenewMonthCard.SetActive(false);
        // Claimed needs the reward received and more than 604800 left before expiry; a received
        // card nearer expiry shows renew, an unclaimed active card shows claim, and an expired
        // card shows buy.
        if (LocalPlayerDatabase.MyVipInfo.isReceiveMonthCard && LocalPlayerDatabase.MyVipInfo.monthCardExpireTime - UtcTimeStamp.Now > 604800) {
            m_GotMonthCardAward.SetActive(true);
        } else if (UtcTimeStamp.Now < LocalPlayerDatabase.MyVipInfo.monthCardExpireTime && !LocalPlayerDatabase.MyVipInfo.isReceiveMonthCard) {
            m_GetMonthCardAward.SetActive(true);
        } else if (UtcTimeStamp.Now < LocalPlayerDatabase.MyVipInfo.monthCardExpireTime) {
            m_RenewMonthCard.SetActive(true);
        } else {
            m_BuyMonthCard.SetActive(true);
        }

        m_GotWeekCardAward.SetActive(false);
        m_GetWeekCardAward.SetActive(false);
        m_BuyWeekCard.SetActive(false);
        m_RenewWeekCard.SetActive(false);
        // Same chain as the month card, with a threshold of 172800 for the claimed state.
        if (LocalPlayerDatabase.MyVipInfo.isReceiveWeekCard && LocalPlayerDatabase.MyVipInfo.weekCardExpireTime - UtcTimeStamp.Now > 172800) {
            m_GotWeekCardAward.SetActive(true);
        } else if (UtcTimeStamp.Now < LocalPlayerDatabase.MyVipInfo.weekCardExpireTime && !LocalPlayerDatabase.MyVipInfo.isReceiveWeekCard) {
            m_GetWeekCardAward.SetActive(true);
        } else if (UtcTimeStamp.Now < LocalPlayerDatabase.MyVipInfo.weekCardExpireTime) {
            m_RenewWeekCard.SetActive(true);
        } else {
            m_BuyWeekCard.SetActive(true);
        }
    }

    public void OnGetWeekCard() {
        m_Receive_Type = 1;
        OnReceiveAward();
    }

    public void OnGetMonthCard() {
        m_Receive_Type = 0;
        OnReceiveAward();
    }

    public void OnBuyMonthCard() {
        m_BuyItemID = 200001;
        LocalPlayerDatabase.ReportClickEvent(ReportEvent.BuyMonthCard.ToString());
        Buy();
    }

    public void OnBuyWeekCard() {
        m_BuyItemID = 200004;
        LocalPlayerDatabase.ReportClickEvent(ReportEvent.BuyWeekCard.ToString());
        Buy();
    }

    void Buy() {
        // When recharge needs real-name registration and the player lacks it, a tip is shown and
        // payment starts only from the confirm dialog's callback.
        if (!LocalPlayerDatabase.PlayerInfo.isRealName && LocalPlayerDatabase.Settings.isNeedNameRegisterRecharge) {
            UILobby.Current.ShowTips(Localization.NeedRealNameRecharge);

            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.RealNameRegister, null, delegate () {
                var desc = LocalResources.GoodsTable.Get(m_BuyItemID).ItemDesc;
                PaymentUtility.DoPay(m_BuyItemID, desc, null, OnPaymentResultReceived);
            }, null, null);
        } else {
            var desc = LocalResources.GoodsTable.Get(m_BuyItemID).ItemDesc;
            PaymentUtility.DoPay(m_BuyItemID, desc, null, OnPaymentResultReceived);
        }
    }

    void OnPaymentResultReceived(int itemId) {
        m_BuyItemID = itemId;
        // VIP info is fetched again before the award page opens, so the page and the red point see
        // the new card.
        LocalPlayerDatabase.GetMyVipInfo(ShowVipAwardPanel);
    }
    
    void ShowVipAwardPanel() {
        UILobby.Current.GoToPage(m_AwardPage);
        UILobby.Current.CurrentPage().GetComponent<VipAwardUI>().ShowInfo(m_BuyItemID);

        RefreshRedPoint();
    }

    void OnReceiveAward() {
        GameMessages.HttpRequestReceiveVipInfo request = new GameMessages.HttpRequestReceiveVipInfo();
        request.type = m_Receive_Type;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(request, null, OnReceiveSuccess, null, true);
    }

    void OnReceiveSuccess() {
        LocalPlayerDatabase.RefreshAssetsInfo();
        LocalPlayerDatabase.GetMyVipInfo(OnReceiveeGetMyVipInfo);

        // Config row 1 is used after claiming the month card (type 0) and row 4 after the week
        // card.
        VipConfigInfo info = LocalResources.VipConfigsTable.Get(m_Receive_Type == 0 ? 1 : 4);
        if (m_RewardPopup) {
            CommonRewardPopupUI popup = CommonRewardPopupUI.Show(m_RewardPopup);
            for (int i = 0; i < info.AwardsOfEveryDay.Length; i++) {
                string awardString = info.AwardsOfEveryDay[i];
                // Award entries have the form itemId=count, e.g. "1001=5" adds drop item 1001 with
                // count 5; entries without '=' are skipped.
                if (awardString.IndexOf('=') != -1) {
                    string[] arr = awardString.Split('=');
                    int itemId = System.Convert.ToInt32(arr[0]);
                    DropItem di = LocalResources.DropItemTable.Get(itemId);
                    popup.AddItem(di, System.Convert.ToInt32(arr[1]));
                }
            }
        } else {
            Debugger.LogError("Missing reward popup");
        }
    }

    void OnReceiveeGetMyVipInfo() {
        RefreshUI();

        RefreshRedPoint();
    }

    public static void RefreshRedPoint() {
        // Sets the module value to 1 when either card is active and its reward is unclaimed, and
        // to 0 otherwise.
        if ((LocalPlayerDatabase.IsMyMonthCardVip() && !LocalPlayerDatabase.MyVipInfo.isReceiveMonthCard) ||
            (LocalPlayerDatabase.IsMyWeekCardVip() && !LocalPlayerDatabase.MyVipInfo.isReceiveWeekCard)) {
            ModuleStatusTip.Inst.SetValue(GameMessages.ModuleType.WEEKMONTH_CARD, 1);
        }
        else {
            ModuleStatusTip.Inst.SetValue(GameMessages.ModuleType.WEEKMONTH_CARD, 0);
        }
    }
}
