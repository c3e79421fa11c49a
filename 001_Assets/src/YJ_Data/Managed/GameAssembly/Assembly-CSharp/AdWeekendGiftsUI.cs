/*
 * Runs a weekend gift popup that grants gold after an ad or through a second award request.
 * ShowConfirmInfo must run first: it stores the success and cancel callbacks and fills both labels
 * from two ADdataInfo records. OnConfirmAD closes the popup, reports a click, and plays an ad.
 * When the ad calls back, it requests award 5, which leads to ReceiveAdAward. OnConfirm requests
 * award 12 directly. Both grant paths lower adCntTdy on the weekend-gold record and open the
 * shared reward popup.
 */
using UnityEngine;
using UnityEngine.UI;
using GameTools;
using GameMessages;
using UnityEngine.Events;

public class AdWeekendGiftsUI : MonoBehaviour
{
    public Text m_Text;
    public Text m_AdText;
    public CommonRewardPopupUI m_CommonRewardPopupUI;

    Delegates.VoidCallback m_OnSuccess;
    Delegates.VoidCallback m_OnCanceled;

    void ShowAD()
    {
            // Closes this popup before the ad starts, so the reward popup later opens on the
            // screen beneath it.
            UILobby.Current.GoBack();
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)GameMessages.ClickEvent.WEEKEND_GIVEAWAY_CLICK).ToString(),Application.identifier);

			AdSDKManager.Inst.ShowAd( GameMessages.AdScene.GETFREEAWARD,new UnityEngine.Events.UnityAction(delegate() {
					// Runs only once the ad SDK invokes its callback. The award request gets
					// ReceiveAdAward as its first callback and m_OnCanceled as its second.
					LocalPlayerDatabase.ReceiveAdAward(5, ReceiveAdAward, m_OnCanceled);
					}));


    }

    public void ReceiveAdAward()
    {
        GameMessages.ADdataInfo info = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_WEEKEND_GOLD);
        // Adjusts the locally held record directly, so the count changes without another fetch.
        info.adCntTdy--;
        CommonRewardPopupUI.Show(m_CommonRewardPopupUI,m_OnSuccess)
            .AddItem(LocalResources.DropItemTable.Get(1), info.awardValue);
        // Refreshes assets with no follow-up callback; the reward popup already holds m_OnSuccess.
        LocalPlayerDatabase.RefreshAssetsInfo(null);
    }

    public void ShowConfirmInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onCancel = null)
    {
        m_OnSuccess = onSuccess;
        m_OnCanceled = onCancel;

        GameMessages.ADdataInfo info = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_WEEKEND_GOLD);
        m_AdText.text = info.awardValue.ToString();

        GameMessages.ADdataInfo Buffinfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_BATTLE_BUFF_BY_GOLD);

        m_Text.text = Buffinfo.awardValue.ToString();

    }

    public void OnConfirmAD()
    {
        ShowAD();
    }

    public void OnConfirm()
    {
        UILobby.Current.GoBack();
        LocalPlayerDatabase.ReceiveAdAward(12, () =>
        {
            // The same weekend-gold counter is decremented here as on the ad path.
            GameMessages.ADdataInfo adInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_WEEKEND_GOLD);
            adInfo.adCntTdy--;

            GameMessages.ADdataInfo buffInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_BATTLE_BUFF_BY_GOLD);
            // Shows the battle-buff record's amount, not the weekend-gold amount, and hands the
            // popup m_OnCanceled.
            CommonRewardPopupUI.Show(m_CommonRewardPopupUI, m_OnCanceled)
                .AddItem(LocalResources.DropItemTable.Get(1), buffInfo.awardValue);
        },null);
    }

    public void OnCancel()
    {
        // The popup closes before the cancel callback runs, so the callback sees the screen
        // underneath.
        UILobby.Current.GoBack();
        if (m_OnCanceled != null)
        {
            m_OnCanceled();
        }
    }
}
