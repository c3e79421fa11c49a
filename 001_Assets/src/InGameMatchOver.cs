/*
 * Shows the local player's final rank and keeps the continue button hidden for m_MinShowDelay
 * seconds after the page starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMatchOver : MonoBehaviour
{
	public GameObject m_SelfRank;

	public float m_MinShowDelay = 1f;

	public Text m_SelfRankText;

	public Button m_ContinueButton;

	private void Start()
	{
		this.ShowSelfRank();
	}

	private void EnableButton()
	{
		this.m_ContinueButton.gameObject.SetActive(true);
	}

	private void EnableButtonLater()
	{
		this.m_ContinueButton.gameObject.SetActive(false);
		base.Invoke("EnableButton", this.m_MinShowDelay);
	}

	private void ShowSelfRank()
	{
		this.EnableButtonLater();
		this.m_SelfRank.SetActive(true);
		// In match mode the rank comes from the match summary. In team mode it comes from
		// GameRuntimeMP.TeamRank when a team summary exists. Otherwise 0 is shown.
		int num = 0;
		if (GameRuntimeMP.MatchMode)
		{
			if (GameRuntimeMP.MatchGameOverSummary != null)
			{
				num = GameRuntimeMP.MatchGameOverSummary.self.rank;
			}
		}
		else if (GameRuntimeMP.TeamMode && GameRuntimeMP.TeamGameOverSummary != null)
		{
			num = GameRuntimeMP.TeamRank;
		}
		this.m_SelfRankText.text = num.ToString();
	}
}
