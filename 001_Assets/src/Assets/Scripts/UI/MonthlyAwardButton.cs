using UnityEngine;

// The lobby's month-card button: shows what a bought card gives (m_AwardPage) and, once a day, offers the card
// (m_BuyMonthCardUI) when the lobby opens.
public class MonthlyAwardButton : MonoBehaviour
{
    private const string LastOfferKey = "MonthlyAwardButtonLastOffer";

    public UIPage m_AwardPage;
    public UIPopup m_BuyMonthCardUI;

    public void ShowVipAwardPanel(int goodsID, Delegates.VoidCallback onClose)
    {
        UILobby.Current.GoToPage(m_AwardPage);
        UILobby.Current.CurrentPage().GetComponent<VipAwardUI>().ShowInfo(goodsID);
        // The callback is set on the page just opened, so onClose runs when the award page closes.
        UILobby.Current.CurrentPage().OnCloseOnce = onClose;
    }

    public void TryTriggerPlay(Delegates.VoidCallback onComplete)
    {
        int last = PlayerPrefs.GetInt(LastOfferKey, 0);
        // A stored 0 means the card was never offered; otherwise it is offered again only once
        // IsCrossDay reports a new day since then.
        if (m_BuyMonthCardUI != null && (last == 0 || UtcTimeStamp.IsCrossDay(last, UtcTimeStamp.Now, 1)))
        {
            // The time is stored before the popup, so the offer counts even if it is closed at
            // once.
            PlayerPrefs.SetInt(LastOfferKey, UtcTimeStamp.Now);
            UILobby.Current.Popup(m_BuyMonthCardUI);
            UILobby.Current.CurrentPopup().OnCloseOnce = onComplete;
        }
        else if (onComplete != null)
        {
            // onComplete still runs when no offer is shown, so callers go on either way.
            onComplete();
        }
    }
}
