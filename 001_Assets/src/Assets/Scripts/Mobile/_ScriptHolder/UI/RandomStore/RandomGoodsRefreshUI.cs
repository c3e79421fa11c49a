/*
 * Shows the next refresh cost in both labels when enabled. A refresh request goes back and reloads
 * asset info on completion, and the toggle stores whether to hide the refresh tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomGoodsRefreshUI : MonoBehaviour
{
	public Text m_CountText;
	public Text m_PriceText;

	private void OnEnable()
	{
		m_CountText.text = LocalPlayerDatabase.RandomStoreInfo.nextRefreshCost.ToString();
		m_PriceText.text = LocalPlayerDatabase.RandomStoreInfo.nextRefreshCost.ToString();
	}

	public void OnClickRefresh()
	{
		LocalPlayerDatabase.RefreshRandomStore(() =>
		{
			UILobby.Current.GoBack();
			LocalPlayerDatabase.RefreshAssetsInfo();
		});
	}

	public void OnToggleValueChange(bool isOn)
	{
		LocalPlayerDatabase.HideRefreshTip = isOn;
	}
}
