/*
 * Shows the endless mode result page once in Start, using the local player's final score and kill
 * count. It keeps the best score in PlayerPrefs and reveals the best badge half a second later
 * when the score sets a new record. It also toggles the share button and the interstitial ad.
 * Online, it reports the run and requests a box reward, showing the box item from the reply.
 * Offline, it counts the run and shows the offline box instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameOverInfiniteUI : MonoBehaviour
{
	public Text m_ScoreText;

	public Text m_TotalKillCount;

	public Text m_HistoryScoreText;

	public InGameInfiniteBoxItem m_BoxItem;

	public GameObject m_OffLimeBox;

	public GameObject m_Best;

	public UIPopup m_PreviewUI;

	public GameObject m_ShareButton;

	public GameObject m_AdButton;

	private void Start()
	{
		GameMessages.SlitherPlayerInfo playerInfo = InGameScene.Inst.PlayerInfo;
		// Without player info the page keeps its prefab state.
		if (playerInfo != null)
		{
			int num = PlayerPrefs.GetInt("InfiniteMode_HistroyScore", 0);
			int num2 = (int)playerInfo.score;
			this.m_HistoryScoreText.text = num.ToString();
			this.m_ScoreText.GetComponent<UINumberEffect>().SetNum(num2, 0);
			if (this.m_TotalKillCount != null)
			{
				this.m_TotalKillCount.text = playerInfo.totalKillCount.ToString();
			}
			// Example: with a stored best of 500, a score of 620 stores 620 and schedules
			// ShowBest, while a score of 500 hides the badge.
			if (num < playerInfo.score)
			{
				num = num2;
				PlayerPrefs.SetInt("InfiniteMode_HistroyScore", num);
				base.Invoke("ShowBest", 0.5f);
			}
			else if (this.m_Best != null)
			{
				this.m_Best.SetActive(false);
			}
			this.m_ShareButton.SetActive(OfflineManager.Inst.IsOffline || LocalPlayerDatabase.EnableSharing);
			// Disables the Button component on the lobby dimmer, so the dimmer stops responding to
			// clicks.
			UILobby.Current.m_Dimmer.GetComponent<Button>().enabled = false;
			if (OfflineManager.Inst.IsOffline || (LocalPlayerDatabase.Settings != null && LocalPlayerDatabase.Settings.CanShowInterstitialAdOfSummary))
			{
				AdSDKManager.Inst.OnShowInterstitialAd("TAG_INTERSTITIAL", null, "complete_endless_mode");
			}
			GameMessages.ADdataInfo aDdataInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_INFINTE_RELIVE);
			aDdataInfo.adCntTdy = 3;
			if (!OfflineManager.Inst.IsOffline)
			{
				this.m_OffLimeBox.SetActive(false);
				GameMessages.HttpRequestReportInfiniteMode httpRequestReportInfiniteMode = new GameMessages.HttpRequestReportInfiniteMode();
				httpRequestReportInfiniteMode.kill = playerInfo.totalKillCount;
				httpRequestReportInfiniteMode.score = num2;
				httpRequestReportInfiniteMode.time = InGameSceneSP.Inst.TimeElapsed;
				// The report is sent without waiting for or handling a reply.
				GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBase>(httpRequestReportInfiniteMode, null, null);
				Debug.LogFormat("InGameOverInfinite:time={0}, score={1}, kill={2}", new object[]
				{
					httpRequestReportInfiniteMode.time,
					httpRequestReportInfiniteMode.score,
					httpRequestReportInfiniteMode.kill
				});
				GameMessages.HttpRequestInfinteBox httpRequestInfinteBox = new GameMessages.HttpRequestInfinteBox();
				httpRequestInfinteBox.killCount = playerInfo.totalKillCount;
				httpRequestInfinteBox.score = num2;
				httpRequestInfinteBox.time = UtcTimeStamp.Now;
				// The box item is shown unless the reply's box position is -2, and a failed
				// request hides it.
				GameHttpManager.Inst.Send<GameMessages.HttpResponseInfinteBox>(httpRequestInfinteBox, delegate(GameMessages.HttpResponseInfinteBox response)
				{
					this.m_BoxItem.gameObject.SetActive(response.box.boxPosition != -2);
					this.m_BoxItem.SetData(response);
				}, null, delegate
				{
					this.m_BoxItem.gameObject.SetActive(false);
				}, true);
			}
			else
			{
				// Offline runs are only counted locally, and no request is sent.
				OfflineManager.Inst.m_PlayInfiniteCount++;
				this.m_OffLimeBox.SetActive(true);
				this.m_BoxItem.gameObject.SetActive(false);
			}
		}
	}

	private void StopScene()
	{
		if (InGameSceneSP.Inst != null)
		{
			LocalServerSP.Stop();
		}
	}

	private void ShowBest()
	{
		if (this.m_Best != null)
		{
			this.m_Best.SetActive(true);
		}
	}

	public void OnAgainClicked()
	{
		EnterMainGame.Inst.StartInfinite(GameRuntimeMP.PlayerName);
	}

	public void OnShare()
	{
		LocalPlayerDatabase.OnFbShare();
	}

	/// <summary>
	/// Acts only when offline, where it opens the offline login confirmation.
	/// </summary>
	public void OnLogin()
	{
		if (OfflineManager.Inst.IsOffline)
		{
			ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin, false, null, null, null);
		}
	}
}
