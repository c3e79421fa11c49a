/*
 * Login award popup. Awake builds one LoginAwardItem per table row along a row. OnEnable shows the
 * cached login info, or fetches it first. UpdateData sets the popup state and highlights the
 * current day. ReceiveAward claims either the normal amount or an ad-multiplied amount. Either way
 * it then marks the day received, shows the reward popup and clears the LOGIN_AWARD red point.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoginAwardUI : MonoBehaviour {

	public UIStateRawImage m_BigImg;
	public RectTransform m_AwardContent;
	public LoginAwardItem m_AwardItem;
	public CommonRewardPopupUI m_RewardPopup;
	public GameObject m_AdButton;

	private List<LoginAwardItem> m_ItemList = new List<LoginAwardItem>();

	void Awake () {
		m_AwardItem.gameObject.SetActive (false);
		m_ItemList.Clear ();
		for (int i = 0; i < LocalResources.LoginAwardTable.Count; i++) {
			LoginAwardInfo info = LocalResources.LoginAwardTable [i];

			LoginAwardItem item = GameObject.Instantiate (m_AwardItem);
			item.gameObject.SetActive (true);
			item.transform.SetParent (m_AwardContent, false);
			// Cells sit 180 units apart from x = -540, so cell 3 is at 0 and cell 6 is at 540.
			item.GetComponent<RectTransform> ().localPosition = new Vector3 (-540 + 180 * i, 0);

			item.ShowData (info.ItemID, StringUtility.FormatAmountX(info.Count), info.Name,info.SelectName);
            m_ItemList.Add (item);
		}
	}

	void OnEnable () {
		if (LocalPlayerDatabase.LoginAwardInfo != null) {
			UpdateData ();
		} else {
			LocalPlayerDatabase.RefreshLoginAwardInfo (UpdateData);
		}
	}

	void UpdateData () {
		// this != null guards the refresh callback arriving after the popup is destroyed.
		if (LocalPlayerDatabase.LoginAwardInfo != null&&this!=null) {
			GameMessages.HttpResponseLoginAwardInfo info = LocalPlayerDatabase.LoginAwardInfo;
			// State 2 applies once the login count passes the table length. Otherwise state 1
			// means claimed today and state 0 means not yet claimed.
			if (info.loginCount > LocalResources.LoginAwardTable.Count) {
				GetComponent<UIStateItem>().State = 2;
			} else {
				GetComponent<UIStateItem>().State = info.isReceive? 1: 0;
			}

			if (LocalPlayerDatabase.LoginAwardInfo.loginCount <= 3) {
				m_BigImg.State = 0;
			} else {
				m_BigImg.State = 1;
			}

			int count = m_ItemList.Count;
			for (int i = 0; i < count; i++) {
				// Day i + 1 is current when it equals loginCount. Only that day updates the ad
				// button.
				if (i == LocalPlayerDatabase.LoginAwardInfo.loginCount - 1) {
					m_ItemList [i].IsCurrNow (true, i + 1);
					UpdateAdButtonState (LocalResources.LoginAwardTable [i]);
				} else {
					m_ItemList [i].IsCurrNow (false, i + 1);
				}
			}
		}
	}

	public void UpdateAdButtonState(LoginAwardInfo item){
		DropItem info = LocalResources.DropItemTable.Find (item.ItemID);
        // The ad button is only for diamond rewards, and shows only when an ad is available.
        if (info.Type == DropItemType.Diamond){
            AdSDKManager.Inst.CheckHasAd(() => {
				GameMessages.ADdataInfo ad = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_LOGINAWARD);
				m_AdButton.GetComponentInChildren<Text>().text = string.Format(Localization.SummaryGoldAdMultipleStr, ad.awardMultiple);
				m_AdButton.gameObject.SetActive(true);
				LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 116.ToString(), Application.identifier);
			}, () => {
				m_AdButton.gameObject.SetActive(false);
			});
		}
        else{
            m_AdButton.SetActive(false);
        }
	}

    public void ReceiveAward(bool isAd)
    {
        // The popup closes before the claim, so the callbacks run after it is gone.
        GoBack();
        if (isAd){
			GameMessages.ADdataInfo adInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_LOGINAWARD);
			LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 126.ToString(), Application.identifier);
            AdSDKManager.Inst.ShowAd(GameMessages.AdScene.LOGINAWARD, () => {
				LocalPlayerDatabase.ReceiveAdAward(10, () => {
					LocalPlayerDatabase.LoginAwardInfo.isReceive = true;
					// The row is looked up by loginCount, the same day UpdateData highlighted.
					LoginAwardInfo info = LocalResources.LoginAwardTable.Get(LocalPlayerDatabase.LoginAwardInfo.loginCount);
					var popup = CommonRewardPopupUI.Show(m_RewardPopup, null);
					DropItem item = LocalResources.DropItemTable.Get(info.ItemID);
					// An ad claim gives Count multiplied by awardMultiple, using the ad data read
					// before the ad played.
					popup.AddItem(item, info.Count * adInfo.awardMultiple);
					ModuleStatusTip.Inst.ClearStatus(GameMessages.ModuleType.LOGIN_AWARD, 0);
                    CustomNotificationManager.TryRegisterNotificationForLogin();
				}, null);
			});
        }
        else{
			// The request has no fields. Local state is updated only in the callback passed after
			// the first null.
			GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(new GameMessages.HttpRequestReceiveLoginAward(), null, () => {
                LocalPlayerDatabase.LoginAwardInfo.isReceive = true;
                LoginAwardInfo info = LocalResources.LoginAwardTable.Get(LocalPlayerDatabase.LoginAwardInfo.loginCount);
                var popup = CommonRewardPopupUI.Show(m_RewardPopup, null);
                DropItem item = LocalResources.DropItemTable.Get(info.ItemID);
                popup.AddItem(item, info.Count);
                ModuleStatusTip.Inst.ClearStatus(GameMessages.ModuleType.LOGIN_AWARD, 0);
                CustomNotificationManager.TryRegisterNotificationForLogin();
            }, null, true);
        }
    }

	void GoBack () {
		GetComponent<UIPopup> ().GoBack ();	
	}
}
