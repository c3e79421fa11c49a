/*
 * Asks the server to grant a share reward again for another account. The entered name must pass
 * GameSettings.ValidateName, and the trimmed phone must have exactly m_PhoneDigit characters. On a
 * response it shows a success tip, refreshes share info and closes its popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ReGetShareRewardUI : MonoBehaviour
{
	public Text m_OtherAccountName;

	public Text m_OtherPhone;

	public void ReGetShareReward()
	{
		string name = m_OtherAccountName.text.Trim();
		if (!GameSettings.Inst.ValidateName(name))
		{
			return;
		}
		string phone = m_OtherPhone.text.Trim();
		if (phone.Length != GameSettings.Inst.m_PhoneDigit)
		{
			UILobby.Current.ShowTips(Localization.TipsInvalidPhone);
			return;
		}
		GameMessages.HttpRequestReGetShareReward request = new GameMessages.HttpRequestReGetShareReward();
		request.otherAccount = m_OtherAccountName.text;
		request.otherPhone = m_OtherPhone.text;
		GameHttpManager.Inst.Send<GameMessages.HttpResponseReGetShareReward>(request, OnHttpReGetShareReward);
	}

	private void OnHttpReGetShareReward(GameMessages.HttpResponseReGetShareReward msg)
	{
		UILobby.Current.ShowTips(Localization.TipsReGetRewardSuccess);
		LocalPlayerDatabase.RefreshShareInfo();
		GetComponent<UIPopup>().GoBack();
		Debugger.Log("OnHttpReGetShareReward");
	}
}
