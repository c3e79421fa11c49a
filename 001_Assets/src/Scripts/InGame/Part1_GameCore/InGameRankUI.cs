/*
 * Shows the in-game top-ten leaderboard, plus a separate row for the local player when they are
 * outside it. Network callbacks only store the latest RpcRankSync and set refresh flags. Update
 * consumes those flags once per frame, filling reused pre-built rows with scores, names, areas,
 * friend marks and blue VIP icons. Names come from the multiplayer scene when it exists, else from
 * the single-player scene, and empty names trigger a limited re-request to the server. The panel
 * skips all updates in team mode and is hidden by zero scale while the medal panel is open.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InGameRankUI : GameNetBehaviour {
	public InGameRankItem m_RankItemPrefab;
	public GameObject m_MyRank;
	public GameObject m_Rank;

	public List<int> m_RankSpriteConfigs;
	public List<Color> m_RankColorConfigs;

	private InGameRankItem m_MyRankItem;

	/// <summary>
	/// True when the local player's id appeared in the last rendered top list; the separate
	/// own-rank row is then hidden and not updated.
	/// </summary>
	private bool m_PlayerInTopRanks;
	private bool m_ExistEmptyNameInfo;
	private const int MAX_RANK_NUM = 10;

	private List<InGameRankItem> m_RankList = new List<InGameRankItem> (MAX_RANK_NUM);

	private bool m_ShowingMedalRank;

	private bool m_RankRefreshed;
	private bool m_MyRankRefreshed;

	private GameMessages.RpcRankSync m_RankSync;

	/// <summary>
	/// Limits name re-requests: the post-decrement lets the values 3, 2 and 1 pass, so at most
	/// three CmdWantNameInfo messages are sent.
	/// </summary>
	int TryCount = 3;

	void Awake () {
		base.Awake ();

		m_RankItemPrefab.gameObject.SetActive (false);
		InGameRankItem item;
		// All ten rows are built once here and reused; m_RankColorConfigs must hold at least
		// MAX_RANK_NUM colors, one per row index.
		for (int i = 0; i < MAX_RANK_NUM; i++) {
			item = Instantiate (m_RankItemPrefab);
			item.transform.SetParent (m_Rank.transform, false);
			// Rows stack 33 units apart starting from y = -25; for example, row index 2 sits at
			// -91.
			item.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -25 + i * -33);
			item.m_Rank.text = (i + 1).ToString ();
			item.m_Score.text = string.Empty;
			item.m_SlitherName.text = string.Empty;

			item.m_Rank.color = m_RankColorConfigs [i];
			item.m_Score.color = m_RankColorConfigs [i];
			item.m_SlitherName.color = m_RankColorConfigs [i];

			item.m_BlueVipIcon.gameObject.SetActive (false);

			// Remaps the row's rank sprites through m_RankSpriteConfigs, whose entries are indices
			// into the prefab's sprite list; the new list follows the config order.
			List<Sprite> sprites = new List<Sprite> (MAX_RANK_NUM);
			for (int n = 0; n < m_RankSpriteConfigs.Count; n++) {
				sprites.Add (item.m_Rank.m_RankSprites [m_RankSpriteConfigs [n]]);
			}
			item.m_Rank.m_RankSprites = sprites;
			item.m_Rank.ShowBg (false);

			m_RankList.Add (item);
		}

		m_MyRankItem = Instantiate (m_RankItemPrefab);
		m_MyRankItem.gameObject.SetActive (true);
		m_MyRankItem.transform.SetParent (m_MyRank.transform, false);
		m_MyRankItem.m_Rank.text = string.Empty;
		m_MyRankItem.m_Score.text = string.Empty;
		m_MyRankItem.m_SlitherName.text = string.Empty;
		m_MyRankItem.m_BlueVipIcon.gameObject.SetActive (false);
		m_MyRankItem.m_Rank.color = m_MyRankItem.m_SlitherName.color = m_MyRankItem.m_Score.color = Color.green;
		m_MyRankItem.m_Rank.ShowBg (true);

		// 置玩家游戏信息变化事件句柄
		PlayerController.OnPlayerRespawn += OnPlayerRespawn;
		InGameMedalInfoUI.OnOpenMedalPanelCallback += OnOpenMedalPanel;
		InGameMedalInfoUI.OnCloseMedalPanelCallback += OnCloseMedalPanel;
	}

	void Start () {

	}

	void OnDestroy () {
		PlayerController.OnPlayerRespawn -= OnPlayerRespawn;
		InGameMedalInfoUI.OnOpenMedalPanelCallback -= OnOpenMedalPanel;
		InGameMedalInfoUI.OnCloseMedalPanelCallback -= OnCloseMedalPanel;
	}

	void Update () {
		if (GameRuntimeMP.TeamMode || m_ShowingMedalRank)
			return;

		UpdateRankContent ();
		UpdateMyRankContent ();

		if (m_ExistEmptyNameInfo && GameNetManager.Inst != null) {
			if (TryCount-- > 0) {
				GameNetManager.Inst.Send<GameMessages.CmdWantNameInfo> (new GameMessages.CmdWantNameInfo ());
			}
			// Cleared even when no message was sent, so a later rank update must find an empty
			// name again before another try.
			m_ExistEmptyNameInfo = false;
		}
	}

	// 更新自身排行榜数据
	void UpdateMyRankContent () {
		// Runs only after an OnPlayerInfoSync, and only while the player has no row in the top
		// ten.
		if (!m_MyRankRefreshed || m_PlayerInTopRanks)
			return;
		m_MyRankRefreshed = false;

		// A dead player or a rank of 0 shows dashes instead of numbers.
		if (PlayerController.Inst == null || PlayerController.Inst.SlitherBody.Dead || PlayerController.Inst.Slither.Rank == 0) {
			m_MyRankItem.m_Score.text = "-";
			m_MyRankItem.m_Rank.text = "-";
		} else {
			int score	= Mathf.FloorToInt (PlayerController.Inst.Slither.Score);
			int rank	= PlayerController.Inst.Slither.Rank;
			m_MyRankItem.m_Score.text = score.ToString ();
			m_MyRankItem.m_Rank.text = rank.ToString ();
		}

		if (PlayerController.Inst != null) {
			// The name is filled once and then kept; OnPlayerRespawn overwrites it in witness
			// mode.
			if (m_MyRankItem.m_SlitherName.text.Length == 0) {
				m_MyRankItem.m_SlitherName.text = PlayerController.Inst.Slither.name;
			}

			m_MyRankItem.m_AreaText.text = PlayerController.Inst.Slither.Area;
			if (HeadIcons.Inst!=null) {
				HeadIcons.Inst.ShowCountryIcon (m_MyRankItem.m_AreaText, m_MyRankItem.m_AreaImg, false);
			} else {
				m_MyRankItem.m_AreaText.gameObject.SetActive (false);
			}
		} else {
			m_MyRankItem.m_AreaText.text = string.Empty;
			m_MyRankItem.m_AreaText.gameObject.SetActive (false);
		}
	}

	void UpdateRankContent () {
		if (m_RankSync == null || !m_RankRefreshed) {
			return;
		}
		m_RankRefreshed = false;

		GameMessages.RpcRankSync msg = m_RankSync;
		m_PlayerInTopRanks = false;

		// Entries past the tenth are ignored, and rows beyond the message length are hidden after
		// the loop.
		for (int i = 0; i < msg.topRanks.Length; i++) {
			if (i >= MAX_RANK_NUM)
				break;
			GameMessages.RankInfo rankInfo = msg.topRanks [i];
			InGameRankItem rankItem = m_RankList [i];
			rankItem.gameObject.SetActive (true);
			rankItem.m_Score.text = Mathf.FloorToInt (rankInfo.score).ToString (); 

			if (InGameSceneMP.Inst != null) {
				GameMessages.NameInfo nameInfo = InGameSceneMP.Inst.GetNameInfo (rankInfo.id);
				rankItem.m_SlitherName.text = nameInfo != null ? nameInfo.name : string.Empty;
				rankItem.m_AreaText.text = nameInfo != null ? nameInfo.publicInfo.area : string.Empty;
			} else {
				rankItem.m_AreaText.text = string.Empty;
				var name = InGameSceneSP.Inst.GetSlitherName (rankInfo.id);
				rankItem.m_SlitherName.text = name != null ? name : string.Empty;
			}

			// Any empty name flags this update so that Update can ask the server for name info.
			if (string.IsNullOrEmpty (rankItem.m_SlitherName.text)) {
				m_ExistEmptyNameInfo = true;
			}

			if (rankInfo.id == InGameScene.Inst.PlayerID) {
				rankItem.m_Rank.color = rankItem.m_SlitherName.color = rankItem.m_Score.color = Color.green;
				rankItem.m_Rank.ShowBg (true);
				m_PlayerInTopRanks = true;
			} else {
				rankItem.m_Rank.ShowBg (false);
				// Rows are reused, so a row that showed the player last time must get its normal
				// color and background back here.
				rankItem.m_Rank.color = rankItem.m_SlitherName.color = rankItem.m_Score.color = m_RankColorConfigs [i];
			}

			if (HeadIcons.Inst) {
				HeadIcons.Inst.ShowCountryIcon (rankItem.m_AreaText, rankItem.m_AreaImg, false);
			} else {
				rankItem.m_AreaText.gameObject.SetActive (false);
			}

			rankItem.m_IsFriend.SetActive (LocalPlayerDatabase.IsInFriendList (rankInfo.id));
		}
		UpdateBlueVipInfo (msg);

		// The own-rank row appears only when the player is not already listed and the medal panel
		// is closed.
		m_MyRank.SetActive (!m_PlayerInTopRanks && !m_ShowingMedalRank);
		if (MAX_RANK_NUM > msg.topRanks.Length) {
			for (int i = msg.topRanks.Length; i < MAX_RANK_NUM; i++) {
				m_RankList [i].gameObject.SetActive (false);
			}
		}
	}

	// 更新蓝钻排行榜标志
	void UpdateBlueVipInfo (GameMessages.RpcRankSync msg) {
		if (m_MyRankItem.m_BlueVipIcon != null) {
			m_MyRankItem.m_BlueVipIcon.SetRoleID (InGameScene.Inst.PlayerID);
		}

		for (int i = 0; i < msg.topRanks.Length && i < m_RankList.Count; i++) {
			var item = m_RankList [i];
			if (item.m_BlueVipIcon != null) {
				item.m_BlueVipIcon.SetRoleID (msg.topRanks [i].id);
			}
		}
	}

	void OnPlayerRespawn () {
		if (m_MyRankItem != null && InGameSceneMP.Inst != null && GameRuntimeMP.WitnessMode) {
			m_MyRankItem.m_SlitherName.text = InGameSceneMP.Inst.PlayerNameInfo.name;
		}
	}

	void OnOpenMedalPanel () {
		m_ShowingMedalRank = true;
		// Zero scale hides the panel while it stays active, and m_ShowingMedalRank stops Update
		// from refreshing it.
		transform.localScale = Vector3.zero;
	}

	void OnCloseMedalPanel () {
		m_ShowingMedalRank = false;
		transform.localScale = Vector3.one;
		if (m_MyRank != null) {
			m_MyRank.SetActive (!m_PlayerInTopRanks);
		}
	}

	public void OnRankClicked () {
		if (InGameMedalInfoUI.Inst != null) {
			InGameMedalInfoUI.Inst.OnRankClicked ();
		}
	}

	#region Game Messages
	public override void OnRankSync (GameMessages.RpcRankSync msg) {
		if (GameRuntimeMP.TeamMode) {
			return;
		}
		// Only the latest message is kept, so several syncs between frames are rendered once with
		// the newest data.
		m_RankSync = msg;
		m_RankRefreshed = true;
	}

	public override void OnPlayerInfoSync (GameMessages.RpcPlayerInfoSync msg) {
		// 玩家游戏信息变化刷新自身排行榜数据
		m_MyRankRefreshed = true;
	}
	#endregion

	#region UI Event
	public void Popup (UIPopup popup) {
		UILobby.Current.Popup (popup);
	}
	#endregion
}
