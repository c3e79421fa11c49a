/*
 * Builds the jackpot end-of-game summary from GameRuntimeMP.JackportGameOverSummary.ranks. Awake
 * hides every row, finds the local player's index in the rank array and turns it into a result
 * code of 1, 0 or -1, which it passes to the Animator's "result" parameter. Start runs after Awake
 * and plays a win or loss sound, fills one row per rank entry and hides the surplus rows. Two
 * seconds later it plays the highlight effect on the local player's row. Start relies on the
 * m_Ranks, m_PlayerRankIndex and m_Result values that Awake sets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InGameJackpotSummaryPageUI : MonoBehaviour
{
	[SerializeField]
	private Animator m_Animator;

	/// <summary>
	/// Result code for the Animator: 1 when the player is first, -1 when the player ranks below the
	/// cut, and 0 otherwise, including when the player is missing or is the only entry.
	/// </summary>
	private int m_Result;

	[SerializeField]
	private InGameJackpotResultItem[] m_Items;

	[SerializeField]
	private Color m_PlayerColor;

	[SerializeField]
	private Color m_OtherColor;

	[SerializeField]
	private AudioItem m_WinningClip;

	[SerializeField]
	private AudioItem m_LostClip;

	private GameMessages.JackpotSummaryRankInfo[] m_Ranks;

	/// <summary>
	/// Index of the local player in m_Ranks. Awake overwrites the initial value, and -1 means the
	/// player was not found.
	/// </summary>
	private int m_PlayerRankIndex = 1;

	[SerializeField]
	private Text m_BaseChip;

	[SerializeField]
	private Text m_Multiplier;

	private void Awake()
	{
		for (int i = 0; i < this.m_Items.Length; i++)
		{
			this.m_Items[i].gameObject.SetActive(false);
		}
		this.m_Ranks = GameRuntimeMP.JackportGameOverSummary.ranks;
		this.m_PlayerRankIndex = Array.FindIndex<GameMessages.JackpotSummaryRankInfo>(this.m_Ranks, (GameMessages.JackpotSummaryRankInfo x) => x.nameInfo.id == InGameSceneMP.Inst.PlayerID);
		// Example: with four ranks, index 0 gives 1, index 1 stays 0, and index 2 or 3 gives -1.
		// With two ranks, index 1 gives -1. A single rank leaves 0.
		if (this.m_PlayerRankIndex >= 0 && this.m_Ranks.Length > 1)
		{
			if (this.m_PlayerRankIndex == 0)
			{
				this.m_Result = 1;
			}
			else if (this.m_Ranks.Length > 2)
			{
				if (this.m_PlayerRankIndex > 1)
				{
					this.m_Result = -1;
				}
			}
			else if (this.m_PlayerRankIndex != 0)
			{
				this.m_Result = -1;
			}
		}
		this.m_Animator.SetInteger("result", this.m_Result);
	}

	private void Start()
	{
		// Without the local player there is no row to highlight, so the sound, the rows and the
		// delayed highlight are all skipped.
		if (this.m_PlayerRankIndex < 0)
		{
			Debugger.LogError("Jackpot rank info does not have local player in it", null);
			return;
		}
		if (this.m_Result == 1)
		{
			SoundManager.PlayOnce(this.m_WinningClip);
		}
		else if (this.m_Result == 0)
		{
			SoundManager.PlayOnce(this.m_LostClip);
		}
		else
		{
			SoundManager.PlayOnce(this.m_LostClip);
		}
		for (int i = 0; i < this.m_Items.Length; i++)
		{
			if (i < this.m_Ranks.Length)
			{
				GameMessages.JackpotSummaryRankInfo jackpotSummaryRankInfo = this.m_Ranks[i];
				// The base chip and multiplier labels come from the last rank entry. They are
				// written only when m_Items has at least as many rows as there are ranks, because
				// the loop stops at m_Items.Length.
				if (i == this.m_Ranks.Length - 1)
				{
					this.m_BaseChip.text = StringUtility.FormatAmount(jackpotSummaryRankInfo.baseChip);
					this.m_Multiplier.text = jackpotSummaryRankInfo.multiplier.ToString();
				}
				Color color = (i != this.m_PlayerRankIndex) ? this.m_OtherColor : this.m_PlayerColor;
				string empty = null;
				bool loseValue = false;
				bool highLight = false;
				bool showEff = false;
				// A positive showTip adds the tip text. The glow and highlight flags are set only
				// for the local player in first place. A negative showTip marks the amount as
				// lost.
				if (jackpotSummaryRankInfo.showTip > 0)
				{
					empty = Localization.JackpotWinNoMoreSugarBeanTips;
					if (i == this.m_PlayerRankIndex && i == 0)
					{
						showEff = true;
						highLight = true;
					}
				}
				else if (jackpotSummaryRankInfo.showTip < 0)
				{
					loseValue = true;
				}
				// Skill icons come from the talented skill lookup by role id, and each id is
				// resolved through the skill table. Players without an entry get an empty array.
				SkillInfo[] array = new SkillInfo[0];
				if (InGameTalentedSkillUI.TalentedSkillLookup.ContainsKey(jackpotSummaryRankInfo.nameInfo.id))
				{
					uint[] array2 = InGameTalentedSkillUI.TalentedSkillLookup[jackpotSummaryRankInfo.nameInfo.id].ToArray();
					array = new SkillInfo[array2.Length];
					for (int j = 0; j < array2.Length; j++)
					{
						array[j] = LocalResources.SkillTable.Find((int)array2[j]);
					}
				}
				this.m_Items[i].Set(jackpotSummaryRankInfo.nameInfo.id, jackpotSummaryRankInfo.nameInfo.publicInfo, jackpotSummaryRankInfo.sugarBean, color, array, empty, highLight, showEff, loseValue);
				this.m_Items[i].gameObject.SetActive(true);
			}
			else
			{
				this.m_Items[i].gameObject.SetActive(false);
			}
		}
		base.Invoke("HighlightPlayer", 2f);
	}

	private void HighlightPlayer()
	{
		this.m_Items[this.m_PlayerRankIndex].PlayHighlightVFX();
	}

	private GameMessages.JackpotSummaryRankInfo[] DummyRankInfo()
	{
		GameMessages.JackpotSummaryRankInfo[] ranks = new GameMessages.JackpotSummaryRankInfo[]
		{
			new GameMessages.JackpotSummaryRankInfo
			{
				baseChip = 100000,
				multiplier = 99,
				rank = 0,
				sugarBean = 100000,
				showTip = 1,
				nameInfo = InGameSceneMP.Inst.PlayerNameInfo.Copy()
			},
			new GameMessages.JackpotSummaryRankInfo
			{
				baseChip = 100,
				multiplier = 0,
				rank = 0,
				sugarBean = 0,
				showTip = 0,
				nameInfo = InGameSceneMP.Inst.PlayerNameInfo.Copy()
			},
			new GameMessages.JackpotSummaryRankInfo
			{
				baseChip = 100,
				multiplier = 10,
				rank = 0,
				sugarBean = -100000,
				showTip = -1,
				nameInfo = InGameSceneMP.Inst.PlayerNameInfo.Copy()
			},
			new GameMessages.JackpotSummaryRankInfo
			{
				baseChip = 100,
				multiplier = 10,
				rank = 0,
				sugarBean = -100000,
				showTip = -1,
				nameInfo = InGameSceneMP.Inst.PlayerNameInfo.Copy()
			}
		};
		ranks[1].nameInfo.id = 10000041u;
		ranks[2].nameInfo.id = 10000042u;
		ranks[3].nameInfo.id = 10000043u;
		return ranks;
	}
}
