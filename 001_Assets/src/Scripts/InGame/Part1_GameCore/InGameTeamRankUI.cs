/*
 * Shows team-mode scores for three teams, keyed by rank ids 1, 2 and 3 and displayed in the red,
 * green and yellow items, along with the local player's score and share of their team's score.
 * OnRankSync stores each team's floored score and player count. It raises one-time system messages
 * as scores pass shared thresholds, and a warning message, effect and sound when a team crosses
 * the prompt size. Update rewrites the player's score and percentage only when the floored score
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InGameTeamRankUI : GameNetBehaviour
{
	public Text  m_TeamWinConditionTxt;
	public UIStateItem m_Logo;
	public InGameTeamRankItem m_RedItem;
	public InGameTeamRankItem m_YellowItem;
	public InGameTeamRankItem m_GreenItem;

	public Text m_RedName;						//红方名字
	public Text m_YellowName;					//黄方名字
	public Text m_GreenName;					//绿方名字
	public GameObject  m_WarningEffect; 			//看台信号塔预警
	public AudioItem   m_WarningSound;			//警告音效

	public  Text m_SlitherName;
	public  BlueDiamondIcon m_BlueVipIcon;
	public Text m_Source;
	public Text m_Percentage;

	private int sourceRed;
	private int sourceYellow;
	private int sourceGreen;
	private int redPlayerNum;
	private int yellowPlayerNum;
	private int greenPlayerNum;
	/// <summary>
	/// The score a team needs to win; it is also the denominator of each team's progress bar fill.
	/// </summary>
	private int m_WinSize = 60000;
	/// <summary>
	/// A team crossing this score from below triggers the warning alert.
	/// </summary>
	private int m_WinPromptSize = 50000;
	/// <summary>
	/// Thresholds in ascending order, each paired with three consecutive entries in
	/// m_PromptEffectList, one per team id; a threshold and its triple are removed together once
	/// used.
	/// </summary>
	private List<int> m_PromptList = new List<int>();
	private List<int> m_PromptEffectList = new List<int>();
	private int m_RedAlertTime = -1;
	private int m_GreenAlertTime = -1;
	private int m_YellowAlertTime = -1;
	private int m_LastScore =-1;

	// Use this for initialization
	void Start () 
	{
		m_Logo.State = LocalPlayerDatabase.LoginPlatformID == GameMessages.PlatformID.QQGame ? 0 : 1;
		m_TeamWinConditionTxt.text= string.Format(Localization.TeamWinCondition,m_WinSize);

		// Starting the alert clocks at Start time means no warning can fire until more than 15
		// UtcTimeStamp units have passed.
		m_RedAlertTime = UtcTimeStamp.Now;
		m_GreenAlertTime = UtcTimeStamp.Now;
		m_YellowAlertTime = UtcTimeStamp.Now;

		m_PromptList.Add (10000);
		m_PromptEffectList.Add(10001);
		m_PromptEffectList.Add(10002);
		m_PromptEffectList.Add(10003);
		m_PromptList.Add (20000);
		m_PromptEffectList.Add(10011);
		m_PromptEffectList.Add(10012);
		m_PromptEffectList.Add(10013);
		m_PromptList.Add (30000);
		m_PromptEffectList.Add(10021);
		m_PromptEffectList.Add(10022);
		m_PromptEffectList.Add(10023);
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_BlueVipIcon.SetRoleID(InGameSceneMP.Inst.PlayerID);
		if (PlayerController.Inst!=null)
		{
			if (InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerNameInfo != null)
			{
				m_SlitherName.text = InGameSceneMP.Inst.PlayerNameInfo.name;
			}
			int score = Mathf.FloorToInt (PlayerController.Inst.Slither.Score);
			if (m_LastScore != score)
            {
                if (InGameMiniMap.Inst != null && InGameMiniMap.Inst.m_MyTeamID == GameMessages.TeamType.Blue && sourceRed != 0)
				{
	                // Integer share capped at 100: a player score of 1500 against a team score of
	                // 6000 gives 1500 * 100 / 6000 = 25%.
	                m_Percentage.text = Mathf.Min(score * 100 / sourceRed, 100) + "%";
	            }
                else if (InGameMiniMap.Inst != null && InGameMiniMap.Inst.m_MyTeamID == GameMessages.TeamType.Yellow && sourceYellow != 0)
				{
	                m_Percentage.text = Mathf.Min(score * 100 / sourceYellow, 100) + "%";
				}
                else if (InGameMiniMap.Inst != null && InGameMiniMap.Inst.m_MyTeamID == GameMessages.TeamType.Red && sourceGreen != 0)
				{
		                m_Percentage.text =Mathf .Min (score * 100 / sourceGreen, 100) + "%";
        		}
                else
				{
	                // Also shown when there is no minimap, the team matches no case, or the team
	                // score is still 0, which avoids dividing by zero.
	                m_Percentage.text = "100%";
	            }
				m_Source.text = score.ToString ();
				m_LastScore = score;
			}
		}

	}

	#region Override GameMessages

	public override void OnRankSync (GameMessages.RpcRankSync msg)
	{
		for (int i = 0;i < msg.topRanks.Length;i ++)
		{
			var rankInfo = msg.topRanks [i];
			if (rankInfo.id == 1)
			{
				redPlayerNum = rankInfo.slitherNum;
				// Thresholds are shared by all teams: whichever team first reaches the current one
				// sends its entry from the current triple, and then the next threshold applies.
				// For example, if team id 2 reaches 10000 first, it sends 10002 and leaves 20000
				// as the next threshold for every team.
				if (m_PromptList.Count > 0 && rankInfo.score >= m_PromptList [0]) 
				{
					SendMsgToSysInfo (m_PromptEffectList [0]);
					m_PromptList.RemoveAt (0);
					m_PromptEffectList.RemoveRange (0, 3);
				}
                // Compares the previously stored score with the new one, so the alert fires only
                // on the crossing update, at most once per 15 time units per team.
                if (sourceRed < m_WinPromptSize && rankInfo.score > m_WinPromptSize && UtcTimeStamp.Now - m_RedAlertTime > 15)
				{
                    SendMsgToSysInfo(10004);                   
					m_RedAlertTime = UtcTimeStamp.Now;
					GameObject winFlag = GameObject.Instantiate(this.m_WarningEffect) as GameObject;
					winFlag.SetActive (true);
					winFlag.transform.SetParent (m_RedItem.transform, false);
					SoundManager.PlayOnce (m_WarningSound);			
				}
				// Stored after the checks so that the next sync can detect crossings against this
				// value.
				sourceRed = Mathf.FloorToInt(rankInfo.score);
			}
			else if (rankInfo.id == 2)
			{
				greenPlayerNum = rankInfo.slitherNum;
				if (m_PromptList.Count > 0 && rankInfo.score >= m_PromptList [0]) {
					SendMsgToSysInfo (m_PromptEffectList [1]);
					m_PromptList.RemoveAt (0);
					m_PromptEffectList.RemoveRange (0, 3);
				}
                if (sourceGreen < m_WinPromptSize && rankInfo.score > m_WinPromptSize && UtcTimeStamp.Now - m_GreenAlertTime > 15)
				{
                    SendMsgToSysInfo(10005);
					m_GreenAlertTime = UtcTimeStamp.Now;
					GameObject winFlag = GameObject.Instantiate(this.m_WarningEffect) as GameObject;
					winFlag.SetActive (true);
					winFlag.transform.SetParent (m_GreenItem.transform, false);
					SoundManager.PlayOnce (m_WarningSound);
				}
				sourceGreen = Mathf.FloorToInt(rankInfo.score);
			}
			else if (rankInfo.id == 3)
			{
				yellowPlayerNum = rankInfo.slitherNum;
				if (m_PromptList.Count > 0 && rankInfo.score >= m_PromptList [0]) {
					SendMsgToSysInfo (m_PromptEffectList [2]);
					m_PromptList.RemoveAt (0);
					m_PromptEffectList.RemoveRange (0, 3);
				}
                if (sourceYellow < m_WinPromptSize && rankInfo.score > m_WinPromptSize && UtcTimeStamp.Now - m_YellowAlertTime > 15)
				{
					SendMsgToSysInfo(10006);
					m_YellowAlertTime = UtcTimeStamp.Now;
					GameObject winFlag = GameObject.Instantiate(this.m_WarningEffect) as GameObject;
					winFlag.SetActive (true);
					winFlag.transform.SetParent (m_YellowItem.transform, false);
					SoundManager.PlayOnce (m_WarningSound);
				}
				sourceYellow = Mathf.FloorToInt(rankInfo.score);
			}
		}
		ShowRankInfo (m_RedItem, sourceRed, redPlayerNum);
		ShowRankInfo (m_GreenItem, sourceGreen, greenPlayerNum);
		ShowRankInfo (m_YellowItem, sourceYellow, yellowPlayerNum);
	}

	#endregion

	private void SendMsgToSysInfo (int wid){
		// Skipped outside team mode, and when InGameSysInfo already holds that word id, so a
		// message is not queued twice.
		if (GameRuntimeMP.TeamMode && InGameSysInfo.Inst != null && !InGameSysInfo.Inst.HasMsgId (wid)) {
			GameMessages.RpcSysInfoWords words = new GameMessages.RpcSysInfoWords();
			words.type = 1;
			words.wordID = wid;
			InGameSysInfo.Inst.OnRpcSysInfoWords (words);
		}
	}


	void ShowRankInfo (InGameTeamRankItem item, int score, int playerNum)
	{
		item.m_SourceNumTxt.text = score.ToString ();
		// Example: a score of 30000 against m_WinSize 60000 sets fillAmount to 0.5.
		item.m_ProgressImg.fillAmount = (float)score / (float)m_WinSize;
	}

	#region UI Event

	public void Popup (UIPopup popup)
	{
		UILobby.Current.Popup (popup);
	}

	#endregion
}
