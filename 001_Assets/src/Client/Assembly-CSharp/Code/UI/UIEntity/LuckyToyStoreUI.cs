/*
 * Shows the ticket shop for a lucky toy theme, with prices taken from that theme. Show navigates
 * to the page, stores the exit callback and fills in the prices. Each buy button checks diamonds,
 * then sends a purchase request and displays the returned debris and tickets in a reward popup.
 * Leaving the page invokes the stored callback; LuckyToyOpenUI passes its info refresh handler.
 */
using UnityEngine.UI;

public class LuckyToyStoreUI : UIEventListener
{
    public Text m_SinglePriceText;
    public Text m_MultiplePriceText;

    public CommonRewardPopupUI m_RewardPopup;

    /// <summary>
    /// Set only by Init, so the buy methods depend on Show having run first.
    /// </summary>
    private GameMessages.LuckyToyInfo m_CurTheme;

    private Delegates.VoidCallback m_OnComplete;

    public override void OnEnterUI(int param = 0)
    {

    }

    public override void OnExitUI()
    {
        if(m_OnComplete != null)
        {
            m_OnComplete();
        }
    }

    /// <summary>
    /// Uses the same single and multiple prices that the draw page charges.
    /// </summary>
    private void Init(GameMessages.LuckyToyInfo info)
    {
        m_CurTheme = info;

        m_SinglePriceText.text = m_CurTheme.singlePrice.ToString();
        m_MultiplePriceText.text = m_CurTheme.multiplePrice.ToString();
    }

    /// <summary>
    /// Sends drawType 1 only after the diamond check against singlePrice passes; BuyTenTickets does
    /// the same with 2 and multiplePrice.
    /// </summary>
    public void BuyOneTicket()
    {
        if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, m_CurTheme.singlePrice))
        {
            GameMessages.HttpRequestBuyUniversalDebris httpRequestBuyUniversalDebris = new GameMessages.HttpRequestBuyUniversalDebris();
            httpRequestBuyUniversalDebris.drawType = 1;

            GameHttpManager.Inst.Send<GameMessages.HttpResponseBuyUniversalDebris>(httpRequestBuyUniversalDebris, OnBuyDebris, OnSuccess);
        }
    }

    public void BuyTenTickets()
    {
        if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, m_CurTheme.multiplePrice))
        {
            GameMessages.HttpRequestBuyUniversalDebris httpRequestBuyUniversalDebris = new GameMessages.HttpRequestBuyUniversalDebris();
            httpRequestBuyUniversalDebris.drawType = 2;

            GameHttpManager.Inst.Send<GameMessages.HttpResponseBuyUniversalDebris>(httpRequestBuyUniversalDebris, OnBuyDebris, OnSuccess);
        }
    }

    /// <summary>
    /// Lists all debris first and then all tickets in one popup. If the response or either array is
    /// missing, only a warning is logged and no popup opens.
    /// </summary>
    private void OnBuyDebris(GameMessages.HttpResponseBuyUniversalDebris response)
    {
        if(response != null && response.debris != null && response.tickets != null)
        {
            CommonRewardPopupUI rewardUI = CommonRewardPopupUI.Show(m_RewardPopup, null);

            for (int i = 0; i < response.debris.Length; i++)
            {
                GameMessages.ItemInfo item = response.debris[i];
                rewardUI.AddDropItem(item.itemID, item.itemCount, 0, 0, null, null);
            }

            for(int i = 0; i < response.tickets.Length; i++)
            {
                GameMessages.ItemInfo item = response.tickets[i];
                rewardUI.AddDropItem(item.itemID, item.itemCount, 0, 0, null, null);
            }

        }
        else
        {
            Debugger.LogWarning("HttpResponseBuyUniversalDebris 数据异常");
        }
    }

    /// <summary>
    /// Refreshes lucky toy info without a callback; the page's own exit callback handles updating
    /// the draw page.
    /// </summary>
    private void OnSuccess()
    {
        LocalPlayerDatabase.RefreshLuckyToyInfo(null);
    }

    public static LuckyToyStoreUI Show(LuckyToyStoreUI prefab, GameMessages.LuckyToyInfo info, Delegates.VoidCallback onComplete = null)
    {
        UILobby.Current.GoToPage(prefab.GetComponent<UIPage>());
        LuckyToyStoreUI ui = UILobby.Current.CurrentPage().GetComponent<LuckyToyStoreUI>();
        ui.m_OnComplete = onComplete;
        ui.Init(info);
        return ui;
    }
}
