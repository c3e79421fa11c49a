/*
 * Confirm dialog that offers a starting-score buff, bought either by watching an ad or with gold.
 * ShowConfirmInfo must run first: it stores the success and cancel callbacks and fills the labels
 * from the two ad-data entries. Both confirm paths close the dialog, claim through
 * LocalPlayerDatabase.ReceiveAdAward, decrement the local daily ad count and set
 * ServerParamsInitialScore before calling the success callback. Cancel closes the dialog and calls
 * the cancel callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdCompetitionStrengtheningUI : MonoBehaviour
{
    public Text m_BtnText;
    public Text m_Text;
    public Text m_AdText;

    Delegates.VoidCallback m_OnSuccess;
    Delegates.VoidCallback m_OnCanceled;

    void ShowAD()
	{
		UILobby.Current.GoBack();

		// 124 + "" turns the event code into a string.
		LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 124 + "", Application.identifier);
		AdSDKManager.Inst.ShowAd(GameMessages.AdScene.TAG_ENDLESS_REVIVE, () => {
			// The claim starts only from the ad's completion callback; a failed claim goes to
			// m_OnCanceled.
			LocalPlayerDatabase.ReceiveAdAward(4,ReceiveAdAward, m_OnCanceled);
		});
	}

	public void ReceiveAdAward()
	{
		GameMessages.ADdataInfo adData = LocalPlayerDatabase.GetADdataInfo (GameMessages.ADawardType.AD_BATTLE_BUFF);
		// Adjusts the cached count locally so the UI matches without a refresh.
		adData.adCntTdy --;

		// This is integer division, so 250 / 100 sets a score of 2 and any remainder is dropped.
		LocalPlayerDatabase.ServerParamsInitialScore = adData.awardValue2/100;

        if (m_OnSuccess != null)
        {
            m_OnSuccess();
        }
	}

	public void ShowConfirmInfo(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onCancel = null){
        m_OnSuccess = onSuccess;
        m_OnCanceled = onCancel;
        GameMessages.ADdataInfo adInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_BATTLE_BUFF);
        GameMessages.ADdataInfo addataBuy = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_BATTLE_BUFF_BY_GOLD);
        // The button shows awardValue from the gold entry, and both text lines show awardValue2
        // from their own entry.
        if (m_BtnText != null)
            m_BtnText.text = addataBuy.awardValue.ToString();

        if (m_Text != null)
            m_Text.text = string.Format(Localization.InitialLength,addataBuy.awardValue2.ToString());
        
        if (m_AdText != null)
            m_AdText.text = string.Format(Localization.InitialLength, adInfo.awardValue2.ToString());
    }

    public void OnConfirmAD(){
        ShowAD();
    }

    public void OnConfirm(){
        UILobby.Current.GoBack();

        // The gold path decrements the ad buff's count, as the ad path does, but takes the score
        // from the gold entry and also refreshes the player's assets. No failure callback is
        // passed.
        LocalPlayerDatabase.ReceiveAdAward(11, () =>
        {
            GameMessages.ADdataInfo adData = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_BATTLE_BUFF);
            adData.adCntTdy--;

            GameMessages.ADdataInfo addataBuy = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_BATTLE_BUFF_BY_GOLD);
            LocalPlayerDatabase.ServerParamsInitialScore = addataBuy.awardValue2/100;
            LocalPlayerDatabase.RefreshAssetsInfo();

            if (m_OnSuccess != null)
            {
                m_OnSuccess();
            }
        }, null);
    }

    public void OnCancel(){
        UILobby.Current.GoBack();
        if (m_OnCanceled != null)
        {
            m_OnCanceled();
        }
    }
}
