/*
 * One row of the rank list: it shows a head, a rank and a name, and highlights the row whose role
 * matches the logged-in player.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressLevelRankAnimatItemUI : MonoBehaviour {
	public GameObject m_UpBg;
	public Text m_RankText;
	public Text m_NameText;
	public Color txtMeColor;
	public Color txtColor;
	public GameObject m_ShiningEff;
	private HeadItem m_HeadItem;
	private string m_RankTextFormat;
	private GameMessages.HeadInfo m_Info;
 
	private void Awake()
	{
		// Expects a HeadItem on the same object. The shine effect starts hidden.
		m_HeadItem = GetComponent<HeadItem>();
		m_ShiningEff.SetActive(false);
	}
	public void SetRank(GameMessages.RankMsgInfo info)
	{ 
		m_Info = info.headInfo;
		m_HeadItem.SetInfo(m_Info);
		bool isMe = info.headInfo.roleID == LocalPlayerDatabase.LoginInfo.roleID;
		m_UpBg.SetActive(isMe);
		if(isMe)
		{
			m_RankText.color = txtMeColor;
			m_NameText.color = txtMeColor;
		}else{
			m_RankText.color = txtColor;
			m_NameText.color = txtColor;
		}
		// The text set in the editor is cached on first use as the format string, so later calls
		// format the rank into that original pattern.
		if (m_RankTextFormat == null)
        {
            m_RankTextFormat = m_RankText.text;
        }
        m_RankText.text = string.Format(m_RankTextFormat, info.rank); 
	}

	/// <summary>
	/// Needs SetRank first, since m_Info comes from it. The shine only appears on the local
	/// player's row.
	/// </summary>
	public void ShowEff(bool flag)
	{
		bool isMe = m_Info.roleID == LocalPlayerDatabase.LoginInfo.roleID;
		m_ShiningEff.SetActive(isMe && flag);
	}
}
