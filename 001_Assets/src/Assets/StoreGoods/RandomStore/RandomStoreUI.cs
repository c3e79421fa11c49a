/*
 * Lobby page for the random store. LocalPlayerDatabase holds the store data and raises the events
 * this page listens to. Entering the page may request a new store, starts a two-second clock that
 * requests one once nextRefreshTime passes, and reports visit and ad-goods events. UpdateContent
 * rebuilds one RandomGoodsItem per store slot, along with the currency, refresh-price and
 * refresh-time texts. Purchases mark the bought slot sold and show a reward popup, and manual
 * refreshes go through offline, remaining-count, diamond and confirmation checks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class RandomStoreUI : UIEventListener
{
    public RandomGoodsItem m_RandomGoodsItemPrefab;
    public UIBlockBatching m_BlockBatching;
    public Text m_DiamondText;
    public Text m_CoinText;
    public Text m_RefreshTime;
    public Text m_RefreshRemainTimes;
    public Text m_RefreshPrice;
    public GameObject m_DiamondIcon;
    public UIPage m_DiamondStoreUI;
    public UIPopup m_RandomGoodsRefreshUI;
    public CommonRewardPopupUI m_RewardPopup;
    public CommonHangWidgetPopupUI m_HangWidgetPopup;

    /// <summary>
    /// Reset on every OnEnterUI, so the ad-goods event is sent at most once per visit even though
    /// TryReportAdShow also runs on each content update.
    /// </summary>
    private bool m_AdSceneReported;
    /// <summary>
    /// Holds the first unsold ad item found by the latest TryReportAdShow scan.
    /// </summary>
    private GameMessages.RandomGoodsInfo m_AdGoodInfo;
    /// <summary>
    /// Maps slot index to its item view. UpdateContent overwrites entries by index and
    /// OnRandomGoodsBought looks them up by the bought position.
    /// </summary>
    private Dictionary<int, RandomGoodsItem> m_RandomGoodsItemDic = new Dictionary<int, RandomGoodsItem>();

    // 月卡到期时间
    private long m_MonthCardExpireTime = -1;

    void Start()
    {
        // The prefab is only a template for UIBlockBatching and must not show as a slot of its
        // own.
        m_RandomGoodsItemPrefab.gameObject.SetActive(false);

		// Passing true also collects buttons on inactive children, so hidden ones get the listener
		// too.
		Button[] buttons = m_DiamondText.transform.parent.gameObject.GetComponentsInChildren<Button>(true);
		if (buttons != null) {
			for (int i = 0; i < buttons.Length; i++) {
				buttons[i].onClick.AddListener(OnDiamondClick);
			}
		}

		buttons = m_CoinText.transform.parent.gameObject.GetComponentsInChildren<Button>(true);
		if (buttons != null) {
			for (int i = 0; i < buttons.Length; i++) {
				buttons[i].onClick.AddListener(OnCoinClick);
			}
		}

        LocalPlayerDatabase.OnRandomGoodsBought += OnRandomGoodsBought;
        LocalPlayerDatabase.OnPlayerInfoChanged += OnPlayerInfoChanged;
        LocalPlayerDatabase.OnRandomStoreUpdated += UpdateContent;

        // If OnEnterUI has already stored an expiry and scheduled a request, this skips a
        // duplicate request.
        if (m_MonthCardExpireTime == -1) {
            AutoRefreshStore();
        }
        OnPlayerInfoChanged();
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnRandomGoodsBought -= OnRandomGoodsBought;
        LocalPlayerDatabase.OnPlayerInfoChanged -= OnPlayerInfoChanged;
        LocalPlayerDatabase.OnRandomStoreUpdated -= UpdateContent;
    }

    public override void OnEnterUI(int param = 0)
    {
        GameMessages.HttpResponseMyVipInfo myVipInfo = LocalPlayerDatabase.MyVipInfo;
        if (myVipInfo != null && m_MonthCardExpireTime != myVipInfo.monthCardExpireTime) {
            m_MonthCardExpireTime = myVipInfo.monthCardExpireTime;
            // Invoked by name, so renaming AutoRefreshStore silently stops this delayed call.
            Invoke("AutoRefreshStore", 0.2f);
        }

        // Ticks immediately and then every two seconds until OnExitUI cancels it by name.
        InvokeRepeating("ClockTick", 0f, 2);
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)ClickCountType.RandomStoreUI).ToString(),
            Application.identifier);

        m_AdSceneReported = false;
        TryReportAdShow();
    }

    public override void OnExitUI()
    {
        HideRefreshTip();
        CancelInvoke("ClockTick");
    }

    private void UpdateContent()
    {
        if (LocalPlayerDatabase.RandomStoreInfo == null) { return; }

        int length = LocalPlayerDatabase.RandomStoreInfo.items.Length;
		// Arrange must leave at least length entries in m_ActiveObjects, since the loop indexes
		// them directly.
		m_BlockBatching.Arrange(length, m_RandomGoodsItemPrefab.gameObject);
        for (int i = 0; i < length; ++i)
        {
            RandomGoodsItem item = m_BlockBatching.m_ActiveObjects[i].GetComponent<RandomGoodsItem>();
            item.SetInfo(LocalPlayerDatabase.RandomStoreInfo.items[i]);
            m_RandomGoodsItemDic[i] = item;
        }

        ShowCoinText(LocalPlayerDatabase.PlayerInfo.gold);
        ShowDiamondText(LocalPlayerDatabase.PlayerInfo.diamonds);

        ShowRefreshTip(LocalPlayerDatabase.RandomStoreInfo.nextRefreshCost);
        ShowTimeDisplay();

        m_RefreshRemainTimes.text = LocalPlayerDatabase.RandomStoreInfo.leftRefreshTimes.ToString();

        TryReportAdShow();
    }

    private void ShowTimeDisplay()
    {
        // Example: with refresh points "12:00" and "18:00", a time of 14:00 shows 18:00 and a time
        // of 20:00 falls back to the first point, 12:00. The text gets the Tomorrow prefix only
        // when nextRefreshTime lies on a later calendar date. An empty list leaves the default
        // DateTime, shown as 00:00.
        DateTime nextRefreshDate = UtcTimeStamp.GetDate(LocalPlayerDatabase.RandomStoreInfo.nextRefreshTime);
        DateTime todayRefreshDateTime = new DateTime();

        string[] times = LocalPlayerDatabase.RandomStoreInfo.refrshTimePoints;
        for (int i = 0; i < times.Length; i++)
        {
            DateTime timeDate = DateTime.Parse(times[i]);
            if (UtcTimeStamp.NowDateTime < timeDate)
            {
                todayRefreshDateTime = timeDate;
                break;
            }
            else if (i == times.Length - 1)
            {
                todayRefreshDateTime = DateTime.Parse(times[0]);
            }
        }

        if (nextRefreshDate.Date > UtcTimeStamp.NowDateTime.Date)
        {
            m_RefreshTime.text = string.Format(Localization.NextRefreshTimeFormat, Localization.Tomorrow + todayRefreshDateTime.ToString("HH:mm"));
        }
        else {
            m_RefreshTime.text = string.Format(Localization.NextRefreshTimeFormat, todayRefreshDateTime.ToString("HH:mm"));
        }
    }

    private void OnRandomGoodsBought(int pos, GameMessages.ItemInfo reward)
    {
        // Closes whatever popup is open before the reward popup is shown.
        if (UILobby.Current.CurrentPopup() != null) {
            UILobby.Current.GoBack();
        }

        // pos must be an index UpdateContent has filled, or the dictionary lookup throws.
        m_RandomGoodsItemDic[pos].SetSoldStatus(true);
        CommonRewardPopupUI popup = CommonRewardPopupUI.Show(m_RewardPopup);
        popup.AddDropItem(reward);
        OnRefreshAssets();
    }

    private void OnRefreshAssets()
    {
        LocalPlayerDatabase.RefreshAssetsInfo();
    }

    private void OnPlayerInfoChanged()
    {
        GameMessages.HttpResponsePlayerInfo info = LocalPlayerDatabase.PlayerInfo;
        // Missing player info shows zero for both currencies.
        ShowDiamondText(info != null ? info.diamonds : 0);
        ShowCoinText(info != null ? info.gold : 0);
    }

    private void ShowCoinText(int coin)
    {
        m_CoinText.text = StringUtility.FormatAmount((long)coin);
    }

    private void ShowDiamondText(int diamond)
    {
        m_DiamondText.text = StringUtility.FormatAmount((long)diamond);
    }

    private void ShowRefreshTip(int price)
    {
        // A price of 0 shows the free-refresh text in parentheses and hides the diamond icon.
        string priceStr = price > 0 ? price.ToString() : "(" + Localization.FreeRefresh + ")";
        m_RefreshPrice.text = priceStr;
        m_DiamondIcon.SetActive(price > 0);
    }

    private void OnDiamondClick()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin);
            return;
        }

        if (!LocalPlayerDatabase.Settings.enableRecharge)
        {
            UILobby.Current.ShowTips(Localization.RechargeNotOpenTips);
        }
        else if (m_DiamondStoreUI != null) {
            UILobby.Current.GoToPage(m_DiamondStoreUI);
        }
    }

    private void OnCoinClick()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin);
            return;
        }

        JumpModuleManager.Inst.JumpModule(GameMessages.OpenModuleType.GoldTree);
    }

    /// <summary>
    /// Button handler. Offline shows a confirm dialog, and missing store info just requests the
    /// store. When refreshes remain and IsDiamondEnough passes, the store refreshes directly if the
    /// tip is turned off or the refresh is free, and otherwise opens the confirmation popup. A
    /// false diamond check does nothing further here.
    /// </summary>
    public void RefreshStore()
    {
        if (OfflineManager.Inst.IsOffline) {
            ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin);
            return;
        }

        if (LocalPlayerDatabase.RandomStoreInfo != null)
        {
            if (LocalPlayerDatabase.RandomStoreInfo.leftRefreshTimes > 0)
            {
                if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, LocalPlayerDatabase.RandomStoreInfo.nextRefreshCost))
                {
                    if (LocalPlayerDatabase.HideRefreshTip || LocalPlayerDatabase.RandomStoreInfo.nextRefreshCost == 0)
                    {
                        LocalPlayerDatabase.RefreshRandomStore(OnRefreshAssets);
                    }
                    else
                    {
                        UILobby.Current.Popup(m_RandomGoodsRefreshUI);
                    }
                }
            }
            else
            {
                UILobby.Current.ShowTips(Localization.RefreshTimesNotEnough);
            }
        }
        else {
            AutoRefreshStore();
        }
    }

    /// <summary>
    /// Until new store info moves nextRefreshTime forward, every tick sends another request.
    /// </summary>
    private void ClockTick() {
        if (!OfflineManager.Inst.IsOffline && 
            LocalPlayerDatabase.RandomStoreInfo != null && UtcTimeStamp.Now > LocalPlayerDatabase.RandomStoreInfo.nextRefreshTime) {
            Debugger.Log("时间到，刷新");
            AutoRefreshStore();
        }
    }

    private void AutoRefreshStore()
    {
        LocalPlayerDatabase.RequestRandomStore();
    }

    private void HideRefreshTip()
    {
        // Passes the current store info back through LocalPlayerDatabase.OnHttpRandomStoreInfo
        // whenever the page is exited.
        LocalPlayerDatabase.OnHttpRandomStoreInfo(LocalPlayerDatabase.RandomStoreInfo);
    }
    
    public void TryReportAdReject()
    {
    }

    /// <summary>
    /// Stops at the first unsold ad item. It also runs from UpdateContent, so a store that arrives
    /// after entering still gets reported within the same visit.
    /// </summary>
    public void TryReportAdShow()
    {
        if (LocalPlayerDatabase.RandomStoreInfo == null || OfflineManager.Inst.IsOffline) { return; }

        int length = LocalPlayerDatabase.RandomStoreInfo.items.Length;
        for (int i = 0; i < length; ++i)
        {
            GameMessages.RandomGoodsInfo info = LocalPlayerDatabase.RandomStoreInfo.items[i];
            if (info.IsAdGoods && !info.sold)
            {
                m_AdGoodInfo = info;
                if (!m_AdSceneReported)
                {
                    LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)ClickCountType.RandomStoreFreeAD).ToString(),
                        Application.identifier);
                    m_AdSceneReported = true;
                }
                break;
            }
        }
    }
}
