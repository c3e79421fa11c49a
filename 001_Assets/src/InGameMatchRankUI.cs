/*
 * Fills the match result page once in Start. It writes the local player's rank, floored length,
 * name and profile from the match summary, then adds one cloned row per top-ranked entry under
 * m_Content. In witness mode the reward and continue button are hidden and the reward amount is
 * not written.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InGameMatchRankUI : MonoBehaviour
{
	public UIRankText m_MyRank;

	public Text m_MyLength;

	public Text m_RewardCount;

	public Text m_MyName;

	public GameObject m_Reward;

	public GameObject m_ContiueButton;

	public PlayerInfoUI m_PlayerInfoUI;

	public InGameOtherResultItem m_ResultItemTemplate;

	public Transform m_Content;

	public int m_RankCount = 5;

	private void Start()
	{
		this.m_ResultItemTemplate.gameObject.SetActive(false);
		GameMessages.MatchSummaryRankInfo self = GameRuntimeMP.MatchGameOverSummary.self;
		GameMessages.MatchSummaryRankInfo[] ranks = GameRuntimeMP.MatchGameOverSummary.ranks;
		this.m_MyRank.text = string.Format(Localization.RankFormat, new object[]
		{
			self.rank
		});
		this.m_MyLength.text = Mathf.FloorToInt(self.length).ToString();
		this.m_PlayerInfoUI.UseOtherPlayerInfo(self.nameInfo.publicInfo, self.nameInfo.id);
		this.m_MyName.text = self.nameInfo.name;
		this.m_Reward.gameObject.SetActive(!GameRuntimeMP.WitnessMode);
		this.m_ContiueButton.SetActive(!GameRuntimeMP.WitnessMode);
		if (!GameRuntimeMP.WitnessMode)
		{
			this.m_RewardCount.text = StringUtility.FormatAmountX(self.beans);
		}
		// Rows are capped at m_RankCount. For example, 8 ranks with the default of 5 give 5 rows,
		// and 3 ranks give 3 rows.
		int num = (ranks.Length <= this.m_RankCount) ? ranks.Length : this.m_RankCount;
		for (int i = 0; i < num; i++)
		{
			GameMessages.MatchSummaryRankInfo matchSummaryRankInfo = ranks[i];
			// The template is deactivated above, so each clone must be activated here. Calling
			// SetParent with false keeps the clone's local layout values instead of its world
			// position.
			InGameOtherResultItem inGameOtherResultItem = UnityEngine.Object.Instantiate<InGameOtherResultItem>(this.m_ResultItemTemplate);
			inGameOtherResultItem.gameObject.SetActive(true);
			inGameOtherResultItem.transform.SetParent(this.m_Content, false);
			inGameOtherResultItem.SetMatchInfo(matchSummaryRankInfo.nameInfo.id, matchSummaryRankInfo.rank, matchSummaryRankInfo.length, matchSummaryRankInfo.beans, matchSummaryRankInfo.nameInfo);
		}
	}
}
