/*
 * Opens a bottle box after a rewarded ad is shown. SetInfo stores a completion callback.
 * OnBottleOpen shows the ad, and the ad's success callback navigates back and opens the box. The
 * box's completion lands in OnBottleOpenComplete, which updates today's ad count, refreshes assets
 * and then runs the stored callback.
 */
using DG.Tweening;
using GameMessages;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BottleAdUI : MonoBehaviour
{
    public BoxOpenUI m_BoxOpenUI;
    private bool m_AdShowed = false;
    private Delegates.VoidCallback m_BottleOpenCompelete;

    public void SetInfo(Delegates.VoidCallback bottleOpenComplete)
    {
        this.m_BottleOpenCompelete = bottleOpenComplete;
    }

    public void OnBottleOpen()
    {
        AdSDKManager.Inst.ShowAd(AdScene.BOTTLE, delegate {
            LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 6.ToString(), Application.identifier);
            this.m_AdShowed = true;
            UILobby.Current.GoBack();
            // Completion goes to OnBottleOpenComplete rather than straight to the stored callback,
            // so the ad count and assets update first.
            BoxOpenUI.OpenBoxByTypeID(this.m_BoxOpenUI, 100402, BoxType.Bottle, new Delegates.VoidCallback(this.OnBottleOpenComplete));
        }, null);
    }

    private void OnBottleOpenComplete()
    {
        if (LocalPlayerDatabase.BoxListInfo != null)
        {
            // Skipped when the box list is not loaded.
            LocalPlayerDatabase.GetADdataInfo(ADawardType.AD_BOTTLE).adCntTdy--;
        }
        LocalPlayerDatabase.RefreshAssetsInfo(null, null);
        if (this.m_BottleOpenCompelete != null)
        {
            this.m_BottleOpenCompelete();
        }
    }

    public void TryReportAdReject()
    {
        if (this.m_AdShowed)
        {
            this.m_AdShowed = false;
        }
    }
}
