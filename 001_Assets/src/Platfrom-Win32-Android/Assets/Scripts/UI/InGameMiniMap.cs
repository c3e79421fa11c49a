/*
 * Draws a UI minimap from server minimap snapshots. It places markers for the local player, ranked
 * and friend players, team members, a boss snake and a tracked enemy. OnMiniMapSync is the main
 * path: it stores the snapshot, fills the "show" data lists, grows the pooled marker lists with
 * UpdateMiniListCount, places markers with showMiniList and hides the surplus with
 * HideMiniListCount. Update moves the local player's marker every frame from the live head
 * transform rather than from the snapshot. Team commands, captain deaths and kills arrive as
 * separate handlers that share m_TeamCmd, m_TeamCommandObjNameInfo and Invoke timers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameMiniMap : GameNetBehaviour {
	public GameObject m_MiniPlayer;
	public GameObject m_MiniPlayerRed;
	public GameObject m_MiniPlayerYellow;
	public GameObject m_MiniPlayerGreen;
	public GameObject m_MiniDeadPlayer;
    public GameObject m_MiniOtherTemplate;
	public GameObject m_MiniTheFristPlayer;
	public GameObject m_MiniTheSecondPlayer;
	public GameObject m_MiniTheThirdPlayer;
	public GameObject m_MiniMyFriendPlayer;
	public GameObject m_NoFriendLayout;
	public GameObject m_FriendLayout;
	public GameObject m_MiniEnemy;
	public GameObject m_TeamCaptainDeathEff;
	/// <summary>
	/// Marker that Update moves each frame. It starts as m_MiniPlayer and, in team mode, is
	/// switched to the colored marker of the team list that contains the local player.
	/// </summary>
	private GameObject m_MyMiniPlayer;

	public GameObject m_MiniTheFristPlayerRed;
	public GameObject m_MiniTheFristPlayerYellow;
	public GameObject m_MiniTheFristPlayerGreen;

	public GameObject m_MiniOtherTemplateRed;
	public GameObject m_MiniOtherTemplateYellow;
	public GameObject m_MiniOtherTemplateGreen;

	public GameObject m_TeamCommandObj;
	/// <summary>
	/// Name info of the player the team command marker follows. Null means no command is being
	/// shown, and UpdateTeamCommandObj then does nothing.
	/// </summary>
	private GameMessages.NameInfo m_TeamCommandObjNameInfo = null;
	/// <summary>
	/// Last received command ID. It is cast to ArrowType whenever the command arrow is set or
	/// finished.
	/// </summary>
	private int m_TeamCmd;

	public GameObject[] m_TeamCmdEffects;

    public Image m_TeamKingObj;
	public GameObject m_TeamKingEffectPrefab;
	/// <summary>
	/// True only from Awake until the first CheckSnakeKing call, and only if m_TeamKingObj exists.
	/// A boss already present at the first sync is shown without spawning the effect prefab.
	/// </summary>
	private bool m_FirstCheckKing;

	/// <summary>
	/// IDs of the top three entries of the latest sync, where 0 means no entry. In team mode each
	/// color branch overwrites m_FirstID, so it ends with the yellow list's first ID or 0.
	/// </summary>
	private uint m_FirstID;
	private uint m_SecondID;
	private uint m_ThirdID;
	
	public float m_DeadRemainTime = 5f;
	public float m_DeadFadeTime = 2f;

	public static InGameMiniMap Inst;

	/// <summary>
	/// Pooled markers: entry i of each GameObject list shows entry i of the matching
	/// MiniSlitherInfo list. The pools only grow and are hidden rather than destroyed.
	/// </summary>
	private List<GameObject> m_NoFriendMiniList = new List<GameObject>(10);
	private List<GameObject> m_FriendMiniList = new List<GameObject>();

	private List<GameMessages.MiniSlitherInfo> m_ShowFriendMiniList = new List<GameMessages.MiniSlitherInfo>();
	private List<GameMessages.MiniSlitherInfo> m_ShowNoFriendMiniList = new List<GameMessages.MiniSlitherInfo>(10);

	private List<GameObject> m_TeamMiniListRed = new List<GameObject>(5);
	private List<GameMessages.MiniSlitherInfo> m_ShowTeamMiniListRed = new List<GameMessages.MiniSlitherInfo>(5);

	private List<GameObject> m_TeamMiniListYellow = new List<GameObject>(5);
	private List<GameMessages.MiniSlitherInfo> m_ShowTeamMiniListYellow = new List<GameMessages.MiniSlitherInfo>(5);

	private List<GameObject> m_TeamMiniListGreen = new List<GameObject>(5);
	private List<GameMessages.MiniSlitherInfo> m_ShowTeamMiniListGreen = new List<GameMessages.MiniSlitherInfo>(5);

	/// <summary>
	/// Returns the last stored snapshot, which is null until the first OnMiniMapSync with a scene
	/// present.
	/// </summary>
	public GameMessages.RpcMiniMapSync GetTeamInfo() {
		return m_CurrMiniDataInfo;
	}

	public GameMessages.TeamType m_MyTeamID;
	private GameMessages.RpcMiniMapSync m_CurrMiniDataInfo = null;
	public float m_TeamCmdDuration = 15f;
	/// <summary>
	/// In non-team modes, only slithers at array index below this go to the non-friend list;
	/// friends are kept at any index.
	/// </summary>
	private int rankNum = 10;
	/// <summary>
	/// Parallel lists rebuilt on each sync: m_TheGivenPlayers[k] is the special marker used for the
	/// player whose ID is m_TheGivenIds[k].
	/// </summary>
	private List<uint> m_TheGivenIds = new List<uint>();
	private List<GameObject> m_TheGivenPlayers = new List<GameObject>();
	/// <summary>
	/// Normalizes by the arena diameter, then scales x to map width and flips y downward from the
	/// top. Example: Radius 500, world (250, 750), map 200x200 gives (0.25, 0.75), then x = 50 and
	/// y = -(1 - 0.75) * 200 = -50. The clamps leave finite values unchanged and turn infinities
	/// into the largest finite floats.
	/// </summary>
	public static Vector2 GetMiniMapPosition(Vector3 worldPos, RectTransform map)
    {
		Vector3 position = worldPos / (InGameScene.Inst.Radius * 2);
		Vector3 localPos = worldPos;
		localPos.x = position.x * map.sizeDelta.x;
		localPos.y = (1 - position.y) * map.sizeDelta.y * -1;
		localPos.x = Mathf.Clamp(localPos.x, float.MinValue, float.MaxValue);
		localPos.y = Mathf.Clamp(localPos.y, float.MinValue, float.MaxValue);
		return localPos;
    }

	private RectTransform rectTransform;

	/// <summary>
	/// Hides every template and special marker so that each is shown only when a sync or handler
	/// enables it. Inst is assigned before base.Awake runs.
	/// </summary>
	private void Awake()
    {
        Inst = this;
		m_MyMiniPlayer = m_MiniPlayer;
        rectTransform = GetComponent<RectTransform>();
		if (m_MiniOtherTemplate != null)
        {
			m_MiniOtherTemplate.SetActive(false);
        }
		if (m_MiniTheFristPlayer != null)
		{
			m_MiniTheFristPlayer.SetActive(false);
		}
		if (m_MiniTheSecondPlayer != null)
		{
			m_MiniTheSecondPlayer.SetActive(false);
		}
		if (m_MiniTheThirdPlayer != null)
		{
			m_MiniTheThirdPlayer.SetActive(false);
		}
		if (m_MiniMyFriendPlayer != null)
		{
			m_MiniMyFriendPlayer.SetActive(false);
		}
		if (m_MiniDeadPlayer != null)
        {
			m_MiniDeadPlayer.SetActive(false);
        }
		if (m_MiniPlayer != null)
		{
			m_MiniPlayer.SetActive(false);
		}
		if (m_MiniPlayerRed != null)
		{
			m_MiniPlayerRed.SetActive(false);
		}
		if (m_MiniPlayerYellow != null)
		{
			m_MiniPlayerYellow.SetActive(false);
		}
		if (m_MiniPlayerGreen != null)
		{
			m_MiniPlayerGreen.SetActive(false);
		}

		if (m_MiniTheFristPlayerRed != null)
		{
			m_MiniTheFristPlayerRed.SetActive(false);
		}
		if (m_MiniTheFristPlayerYellow != null)
		{
			m_MiniTheFristPlayerYellow.SetActive(false);
		}
		if (m_MiniTheFristPlayerGreen != null)
		{
			m_MiniTheFristPlayerGreen.SetActive(false);
		}

		if (m_MiniOtherTemplateRed != null)
		{
			m_MiniOtherTemplateRed.SetActive(false);
		}
		if (m_MiniOtherTemplateYellow != null)
		{
			m_MiniOtherTemplateYellow.SetActive(false);
		}
		if (m_MiniOtherTemplateGreen != null)
		{
			m_MiniOtherTemplateGreen.SetActive(false);
		}

		if (m_TeamCommandObj != null)
		{
			m_TeamCommandObj.gameObject.SetActive(false);
		}

        if (m_TeamKingObj != null)
        {
            m_TeamKingObj.gameObject.SetActive(false);
			// Armed only when the king marker exists, because CheckSnakeKing clears it on its
			// first call.
			m_FirstCheckKing = true;
        }

		if (m_MiniEnemy != null)
        {
			m_MiniEnemy.gameObject.SetActive(false);
        }

		base.Awake();
    }

	/// <summary>
	/// Uses the first entry whose ID passes IsBoss. On the hidden-to-shown transition it shows the
	/// king marker and, after the first call, parents a fresh effect instance under it. On the
	/// shown-to-hidden transition it destroys those children, hides the marker and ends the
	/// SnakeKing arrow. While a boss exists, each call moves the marker and points the arrow with
	/// team order 4.
	/// </summary>
	private void CheckSnakeKing(GameMessages.MiniSlitherInfo[] slithersNpc)
    {
		GameMessages.MiniSlitherInfo bossInfo = null;
		for (int i = 0; i < slithersNpc.Length; i++) {
			if (IsBoss(slithersNpc[i].id)) {
				bossInfo = slithersNpc[i];
				break;
			}
		}
		if (m_TeamKingObj.gameObject.activeSelf == false && bossInfo != null) {
			m_TeamKingObj.gameObject.SetActive(true);
			if (m_FirstCheckKing == false) {
				GameObject obj = (GameObject)Instantiate(m_TeamKingEffectPrefab);
				obj.transform.SetParent(m_TeamKingObj.transform, true);
				obj.transform.localPosition = Vector3.zero;
			}
		} else if (m_TeamKingObj.gameObject.activeSelf == true && bossInfo == null) {
			// Destroy is deferred to the end of the frame, so childCount stays stable while this
			// loop walks the children.
			for (int i = 0; i < m_TeamKingObj.transform.childCount; i++) {
				Destroy(m_TeamKingObj.transform.GetChild(i).gameObject);
			}
			m_TeamKingObj.gameObject.SetActive(false);
			FinishArrowDirection(GameMessages.ArrowType.SnakeKing);
		}
		if (bossInfo != null) {
			Vector2 toPos = bossInfo.head;
			m_TeamKingObj.transform.localPosition = GetMiniMapPosition(toPos, rectTransform);
			SetArrowDirection(GameMessages.ArrowType.SnakeKing, 4, toPos);
		}
		m_FirstCheckKing = false;
	}

	/// <summary>
	/// True only in single, team or match mode when the login's roomGradeId is 6 or more. When
	/// true, friend grouping and enemy tracking are turned off.
	/// </summary>
	bool NeedAntiCheating
	{
		get
		{
			if(GameRuntimeMP.SingleMode || GameRuntimeMP.TeamMode || GameRuntimeMP.MatchMode)
			{
				if (GameRuntimeMP.GameLogin != null && GameRuntimeMP.GameLogin.roomGradeId >= 6)
				{
					return true;
				}
			}
			return false;
		}
	}

    /// <summary>
    /// With no enemy ID, or when NeedAntiCheating holds, it re-shows each of the three rank markers
    /// whose ID is set and is not the local player's, and it hides the enemy marker. Otherwise it
    /// finds the enemy in the snapshot. If the enemy sits at index 0, 1 or 2, the matching rank
    /// marker is hidden so that the enemy marker takes its place.
    /// </summary>
    void CheckEnmey(GameMessages.MiniSlitherInfo[] slithers)
    {
        if (InGameSceneMP.Inst.EnemyID == 0 || NeedAntiCheating )
        {
            if (m_FirstID != 0 && m_FirstID != InGameScene.Inst.PlayerID && !m_MiniTheFristPlayer.activeSelf)
            {
                m_MiniTheFristPlayer.SetActive(true);
            }
            if (m_SecondID != 0 && m_SecondID != InGameScene.Inst.PlayerID && !m_MiniTheSecondPlayer.activeSelf)
            {
                m_MiniTheSecondPlayer.SetActive(true);
            }
            if (m_ThirdID != 0 && m_ThirdID != InGameScene.Inst.PlayerID && !m_MiniTheThirdPlayer.activeSelf)
            {
                m_MiniTheThirdPlayer.SetActive(true);
            }
            if (m_MiniEnemy.activeSelf)
            {
                m_MiniEnemy.SetActive(false);
            }
        }
        else
        {
            uint enemyID = InGameSceneMP.Inst.EnemyID;
            GameMessages.MiniSlitherInfo info = null;
            for (int i = 0; i < slithers.Length; i++)
            {
                if (slithers[i].id == enemyID)
                {
                    info = slithers[i];
                    if (i == 0)
                    {
                        if (m_MiniTheFristPlayer.activeSelf)
                        {
                            m_MiniTheFristPlayer.SetActive(false);
                        }
                    }
                    else if (i == 1)
                    {
                        if (m_MiniTheSecondPlayer.activeSelf)
                        {
                            m_MiniTheSecondPlayer.SetActive(false);
                        }
                    }
                    else if (i == 2)
                    {
                        if (m_MiniTheThirdPlayer.activeSelf)
                        {
                            m_MiniTheThirdPlayer.SetActive(false);
                        }
                    }
                    break;
                }
            }
            // The enemy is absent from this snapshot, so the marker is hidden until a later sync
            // contains it.
            if (info == null)
            {
                if (m_MiniEnemy.activeSelf)
                {
                    m_MiniEnemy.SetActive(false);
                }
                return;
            }
            if (m_MiniEnemy.activeSelf == false)
            {
                m_MiniEnemy.SetActive(true);
            }
            m_MiniEnemy.transform.localPosition = GetMiniMapPosition(info.head, rectTransform);
        }
	}

	/// <summary>
	/// Points a guide arrow from the local snake's live head to toPos, but only while the local
	/// snake exists and is alive.
	/// </summary>
	private void SetArrowDirection(GameMessages.ArrowType type, int teamOrderID, Vector2 toPos)
    {
        if (InGameGuideArrowUI.Inst != null && PlayerController.Inst != null && PlayerController.Inst.SlitherBody != null && !PlayerController.Inst.SlitherBody.Dead)
        {
            InGameGuideArrowUI.Inst.SetDirection(type, teamOrderID, PlayerController.Inst.SlitherBody.m_Head.position, toPos);
        }
    }

    private void FinishArrowDirection(GameMessages.ArrowType type)
    {
        if (InGameGuideArrowUI.Inst != null)
        {
            InGameGuideArrowUI.Inst.FinishGuideDirection(type);
        }
    }

	/// <summary>
	/// Team order 1 selects the red lists, 3 the yellow lists, and any other value the green lists.
	/// When the commanded player is found, the command marker moves to their head and their usual
	/// marker is hidden so that only the command marker shows. At index 0 the hidden marker is that
	/// color's first-player marker. If the player is not in the list, the command ends.
	/// </summary>
	private void UpdateTeamCommandObj()
    {
		if (m_TeamCommandObjNameInfo == null || m_TeamCommandObj.gameObject.activeSelf == false)
        {
			return;
        }
		List<GameMessages.MiniSlitherInfo> list = m_TeamCommandObjNameInfo.teamOrderID == 1 ? m_ShowTeamMiniListRed : (m_TeamCommandObjNameInfo.teamOrderID == 3 ? m_ShowTeamMiniListYellow : m_ShowTeamMiniListGreen);
		List<GameObject> miniList = m_TeamCommandObjNameInfo.teamOrderID == 1 ? m_TeamMiniListRed : (m_TeamCommandObjNameInfo.teamOrderID == 3 ? m_TeamMiniListYellow : m_TeamMiniListGreen);
		bool find = false;
		for (int i = 0; i < list.Count; i++)
        {
			if(list[i].id == m_TeamCommandObjNameInfo.id)
            {
				Vector2 toPos = list[i].head;
				m_TeamCommandObj.transform.localPosition = GetMiniMapPosition(toPos, rectTransform);
				find = true;
				// Indexing is valid because UpdateMiniListCount has already grown miniList to at
				// least list.Count.
				GameObject obj = miniList[i];
				if (i == 0)
				{ 
					obj = m_TeamCommandObjNameInfo.teamOrderID == 1 ? m_MiniTheFristPlayerRed : (m_TeamCommandObjNameInfo.teamOrderID == 3 ? m_MiniTheFristPlayerYellow : m_MiniTheFristPlayerGreen);
				}
				if (obj != null)
				{
					obj.SetActive(false);
				}
				// While the king marker is visible, the command arrow is ended instead of pointed.
				if (m_TeamKingObj.gameObject.activeSelf)
				{
					FinishArrowDirection((GameMessages.ArrowType)m_TeamCmd);
				}
				else
				{
					SetArrowDirection((GameMessages.ArrowType)m_TeamCmd, m_TeamCommandObjNameInfo.teamOrderID, toPos);
				}
				break;
			}
        }
		if (!find)
		{
			FinishTeamCommandEffect();
		}
	}

	/// <summary>
	/// Runs from the timer or directly. Cancelling the pending timer stops a later call from ending
	/// a command that was issued after this one.
	/// </summary>
	private void FinishTeamCommandEffect()
    {
        CancelInvoke("FinishTeamCommandEffect");
		for (int i = 0; i < m_TeamCommandObj.transform.childCount; i++)
		{
			Destroy(m_TeamCommandObj.transform.GetChild(i).gameObject);
		}
		m_TeamCommandObj.gameObject.SetActive(false);

        m_TeamCommandObjNameInfo = null;
        FinishArrowDirection((GameMessages.ArrowType) m_TeamCmd);
    }

	/// <summary>
	/// For cmdID 1, msg.to is a player ID. For cmdID 2, msg.to is a team order and the target is
	/// that team's first listed slither. Either one restarts the m_TeamCmdDuration timer. Other
	/// IDs, or cmdID 2 with an empty list, keep the earlier target but still update m_TeamCmd.
	/// </summary>
	public void OnTeamCommand(GameMessages.RpcTeamCommandSync msg)
    {
		m_TeamCmd = msg.cmdID;
		if (msg.cmdID == 1)
        {
			m_TeamCommandObjNameInfo = InGameSceneMP.Inst.GetNameInfo((uint)msg.to);
			m_TeamCommandObj.gameObject.SetActive(true);
			CancelInvoke("FinishTeamCommandEffect");
			Invoke("FinishTeamCommandEffect", (float)m_TeamCmdDuration);
        }
		else if (msg.cmdID == 2)
		{
			List<GameMessages.MiniSlitherInfo> list = msg.to == 1 ? m_ShowTeamMiniListRed : (msg.to == 3 ? m_ShowTeamMiniListYellow : m_ShowTeamMiniListGreen);
			if (list.Count > 0)
            {
				m_TeamCommandObjNameInfo = InGameSceneMP.Inst.GetNameInfo(list[0].id);
				m_TeamCommandObj.gameObject.SetActive(true);
				CancelInvoke("FinishTeamCommandEffect");
				Invoke("FinishTeamCommandEffect", (float)m_TeamCmdDuration);
			}
		}
        if (m_TeamCommandObjNameInfo != null)
        {
			// Selects the marker sprite from the command and team order. Example: cmdID 2 with
			// team order 3 gives (2 - 1) * 3 + 3 - 1 = 5, and cmdID 1 with team order 1 gives 0.
			int index = (msg.cmdID - 1) * 3 + m_TeamCommandObjNameInfo.teamOrderID - 1;
			m_TeamCommandObj.GetComponent<UIStateImage>().State = index;
		}
		// Positions the marker at once instead of waiting for the next sync.
		UpdateTeamCommandObj();
	}

	/// <summary>
	/// In team mode it drops a death effect on the map and posts a system message. A boss victim
	/// gets word 37 with the killer team's color and the killer's name, and a non-boss victim gets
	/// both names. In single mode, the only action is the extra word 102 when the local player
	/// kills a boss outside witness mode.
	/// </summary>
	public override void OnTeamCaptainDeath(GameMessages.RpcTeamCaptainDeathSync msg)
    {
		if (GameRuntimeMP.TeamMode)
		{
			GameObject obj = (GameObject)Instantiate(m_TeamCaptainDeathEff);
			obj.SetActive(true);
			obj.transform.SetParent(m_NoFriendLayout.transform, false);
			// Same math as GetMiniMapPosition, but it keeps the effect's existing z.
			Vector2 position = msg.head / (InGameScene.Inst.Radius * 2);
			Vector3 localPos = obj.transform.localPosition;
			localPos.x = position.x * rectTransform.sizeDelta.x;
			localPos.y = (1 - position.y) * rectTransform.sizeDelta.y * -1;
			obj.transform.localPosition = localPos;
			GameMessages.RpcSysInfoWords rpcSysInfoWords = new GameMessages.RpcSysInfoWords();
			rpcSysInfoWords.type = 0;
			// Each killer/victim team-order pair selects one word ID. The pairs do not overlap,
			// and any unlisted pair leaves wordID at its default.
			if (msg.killerTeamOrder == 3 && msg.teamOrder == 1)
			{
				rpcSysInfoWords.wordID = 19;
			}
			if (msg.killerTeamOrder == 2 && msg.teamOrder == 1)
			{
				rpcSysInfoWords.wordID = 20;
			}
			if (msg.killerTeamOrder == 3 && msg.teamOrder == 2)
			{
				rpcSysInfoWords.wordID = 21;
			}
			if (msg.killerTeamOrder == 1 && msg.teamOrder == 2)
			{
				rpcSysInfoWords.wordID = 22;
			}
			if (msg.killerTeamOrder == 1 && msg.teamOrder == 3)
			{
				rpcSysInfoWords.wordID = 23;
			}
			if (msg.killerTeamOrder == 2 && msg.teamOrder == 3)
			{
				rpcSysInfoWords.wordID = 24;
			}
			if (msg.killerTeamOrder == 4 && msg.teamOrder == 1)
			{
				rpcSysInfoWords.wordID = 25;
			}
			if (msg.killerTeamOrder == 4 && msg.teamOrder == 2)
			{
				rpcSysInfoWords.wordID = 26;
			}
			if (msg.killerTeamOrder == 4 && msg.teamOrder == 3)
			{
				rpcSysInfoWords.wordID = 27;
			}
			rpcSysInfoWords.playerID = msg.killerRoleID;

			// The boss case overrides the word ID chosen above.
			if (IsBoss(msg.id))
			{
				rpcSysInfoWords.wordID = 37;
				TeamLocalInfo lioiTeam = LocalResources.TeamLocalTable.Get(msg.killerTeamOrder);
				GameMessages.NameInfo killer = InGameSceneMP.Inst.GetNameInfo(msg.killerRoleID);
				string nm = killer == null ? string.Empty : killer.name;
				rpcSysInfoWords.paramList = new string[]{ lioiTeam.Color, nm };
				InGameSysInfo.Inst.OnRpcSysInfoWords(rpcSysInfoWords);

				if (msg.killerRoleID == InGameSceneMP.Inst.PlayerID)
				{
					if (GameRuntimeMP.IsBoxActivityOpen && (GameRuntimeMP.WitnessMode == false))
					{
						GameMessages.RpcSysInfoWords boxWorlds = new GameMessages.RpcSysInfoWords();
						boxWorlds.type = 0;
						boxWorlds.wordID = 102;
						boxWorlds.paramList = new string[]{};
						InGameSysInfo.Inst.OnRpcSysInfoWords(boxWorlds);
					}
				}
			}
			else if (InGameSceneMP.Inst.GetNameInfo(msg.killerRoleID) != null && InGameSceneMP.Inst.GetNameInfo(msg.id) != null)
			{
				rpcSysInfoWords.name = InGameSceneMP.Inst.GetNameInfo(msg.killerRoleID).name;
				rpcSysInfoWords.paramList = new string[]{ InGameSceneMP.Inst.GetNameInfo(msg.killerRoleID).name, InGameSceneMP.Inst.GetNameInfo(msg.id).name };
				InGameSysInfo.Inst.OnRpcSysInfoWords(rpcSysInfoWords);
			}
		}
		else if (GameRuntimeMP.SingleMode && GameRuntimeMP.WitnessMode == false && IsBoss(msg.id))
		{
			if (InGameSceneMP.Inst != null && msg.killerRoleID == InGameSceneMP.Inst.PlayerID)
			{
				GameMessages.RpcSysInfoWords boxWorlds = new GameMessages.RpcSysInfoWords();
				boxWorlds.type = 0;
				boxWorlds.wordID = 102;
				boxWorlds.paramList = new string[]{};
				InGameSysInfo.Inst.OnRpcSysInfoWords(boxWorlds);
			}
		}
	}

	/// <summary>
	/// IDs 1 through 100 inclusive count as boss IDs, and 0 does not.
	/// </summary>
	bool IsBoss(uint id) {
		return id > 0 && id <= 100;
	}

	/// <summary>
	/// Does nothing until a scene exists. Otherwise it stores the snapshot, rebuilds the visible
	/// data lists and then places markers.
	/// </summary>
	public override void OnMiniMapSync(GameMessages.RpcMiniMapSync msg)
    {
        if (InGameScene.Inst == null)
        {
			return;
        }
		m_CurrMiniDataInfo = msg;

		if (GameRuntimeMP.TeamMode)
        {
			m_ShowTeamMiniListRed.Clear();
			m_ShowTeamMiniListYellow.Clear();
			m_ShowTeamMiniListGreen.Clear();

			// All three colored player markers are hidden here, and Update re-shows m_MyMiniPlayer
			// on the next frame.
			if (m_MiniPlayerRed != null)
            {
				m_MiniPlayerRed.gameObject.SetActive(false);
			}
			if (m_MiniPlayerYellow != null)
			{
				m_MiniPlayerYellow.gameObject.SetActive(false);
			}
			if (m_MiniPlayerGreen != null)
			{
				m_MiniPlayerGreen.gameObject.SetActive(false);
			}

			// Lists are scanned red, then green, then yellow, and a later match wins. If the local
			// player is in none of them, m_MyMiniPlayer and m_MyTeamID keep their earlier values.
			foreach (GameMessages.MiniSlitherInfo item in msg.slithersRed)
			{
				m_ShowTeamMiniListRed.Add(item);
				if (item.id == InGameSceneMP.Inst.PlayerID)
				{
					m_MyMiniPlayer = m_MiniPlayerRed;
				}
			}

			foreach (GameMessages.MiniSlitherInfo item in msg.slithersGreen)
			{
				m_ShowTeamMiniListGreen.Add(item);
				if (item.id == InGameSceneMP.Inst.PlayerID)
				{
					m_MyMiniPlayer = m_MiniPlayerGreen;
				}
			}

			foreach (GameMessages.MiniSlitherInfo item in msg.slithersYellow)
			{
				m_ShowTeamMiniListYellow.Add(item);
				if (item.id == InGameSceneMP.Inst.PlayerID)
				{
					m_MyMiniPlayer = m_MiniPlayerYellow;
				}
			}

			// The red marker maps to TeamType.Blue and the green marker to TeamType.Red, exactly
			// as written.
			if (m_MyMiniPlayer == m_MiniPlayerRed)
			{
				m_MyTeamID = GameMessages.TeamType.Blue;
			}
			else if (m_MyMiniPlayer == m_MiniPlayerYellow)
			{
				m_MyTeamID = GameMessages.TeamType.Yellow;
			}
			else if (m_MyMiniPlayer == m_MiniPlayerGreen)
			{
				m_MyTeamID = GameMessages.TeamType.Red;
			}

			// Pools must be grown before showMiniList and UpdateTeamCommandObj index into them.
			UpdateMiniListCount(m_TeamMiniListRed, m_ShowTeamMiniListRed, m_MiniOtherTemplateRed, m_NoFriendLayout);
            UpdateMiniListCount(m_TeamMiniListYellow, m_ShowTeamMiniListYellow, m_MiniOtherTemplateYellow, m_NoFriendLayout);
			UpdateMiniListCount(m_TeamMiniListGreen, m_ShowTeamMiniListGreen, m_MiniOtherTemplateGreen, m_NoFriendLayout);

			// In team mode only each team's first entry gets a special marker. showMiniList shows
			// just that leader for teams other than the local player's, and every member for the
			// local player's own team.
			m_SecondID = 0;
			m_ThirdID = 0;
			m_TheGivenIds.Clear();
			m_TheGivenPlayers.Clear();
			
			if (msg.slithersRed.Length > 0)
            {
				m_FirstID = msg.slithersRed[0].id;
				m_TheGivenIds.Add(m_FirstID);
				m_TheGivenPlayers.Add(m_MiniTheFristPlayerRed);
				showMiniList(m_ShowTeamMiniListRed, m_TeamMiniListRed, m_TheGivenIds, m_TheGivenPlayers, m_MyTeamID != GameMessages.TeamType.Blue);
			}
            else
            {
				m_FirstID = 0;
				m_MiniTheFristPlayerRed.gameObject.SetActive(false);
			}
			if (msg.slithersGreen.Length > 0)
			{
				m_FirstID = msg.slithersGreen[0].id;
				m_TheGivenIds.Add(m_FirstID);
				m_TheGivenPlayers.Add(m_MiniTheFristPlayerGreen);
				showMiniList(m_ShowTeamMiniListGreen, m_TeamMiniListGreen, m_TheGivenIds, m_TheGivenPlayers, m_MyTeamID != GameMessages.TeamType.Red);
			}
			else
			{
				m_FirstID = 0;
				m_MiniTheFristPlayerGreen.gameObject.SetActive(false);
			}
			if (msg.slithersYellow.Length > 0)
			{
				m_FirstID = msg.slithersYellow[0].id;
				m_TheGivenIds.Add(m_FirstID);
				m_TheGivenPlayers.Add(m_MiniTheFristPlayerYellow);
				showMiniList(m_ShowTeamMiniListYellow, m_TeamMiniListYellow, m_TheGivenIds, m_TheGivenPlayers, m_MyTeamID != GameMessages.TeamType.Yellow);
			}
			else
			{
				m_FirstID = 0;
				m_MiniTheFristPlayerYellow.gameObject.SetActive(false);
			}

			// Surplus pooled markers from an earlier, longer snapshot are hidden.
			HideMiniListCount(m_TeamMiniListRed, m_ShowTeamMiniListRed);
			HideMiniListCount(m_TeamMiniListYellow, m_ShowTeamMiniListYellow);
			HideMiniListCount(m_TeamMiniListGreen, m_ShowTeamMiniListGreen);

			// The command marker and the king marker are refreshed only after the lists reflect
			// the new snapshot.
			UpdateTeamCommandObj();
			CheckSnakeKing(msg.slithersNpc);
		}
        else
        {
			m_ShowNoFriendMiniList.Clear();
			m_ShowFriendMiniList.Clear();

			// The non-team path always uses the plain player marker.
			m_MiniPlayer.SetActive(true);
			m_MyMiniPlayer = m_MiniPlayer;

			for (int i = 0; i < msg.slithers.Length; i++)
			{
				GameMessages.MiniSlitherInfo minInfo = msg.slithers[i];
				// In single and mess modes the tracked enemy is left out of both lists, because
				// CheckEnmey draws it with its own marker.
				if ((GameRuntimeMP.SingleMode || GameRuntimeMP.MessMode) && (minInfo.id > 0 && minInfo.id == InGameSceneMP.Inst.EnemyID))
				{
					continue;
				}
				bool isInFriendList = LocalPlayerDatabase.IsInFriendList(msg.slithers[i].id);
				if (NeedAntiCheating)
				{
					isInFriendList = false;
				}
				// i counts positions in the full array, including any skipped enemy. Non-friends
				// at index 10 or above are dropped, and friends are kept at any index.
				if (i < rankNum && !isInFriendList)
				{
					m_ShowNoFriendMiniList.Add(minInfo);
				}
				else if (isInFriendList)
				{
					m_ShowFriendMiniList.Add(minInfo);
				}
			}

			// normal
			UpdateMiniListCount(m_NoFriendMiniList, m_ShowNoFriendMiniList, m_MiniOtherTemplate, m_NoFriendLayout);
			UpdateMiniListCount(m_FriendMiniList, m_ShowFriendMiniList, m_MiniMyFriendPlayer, m_FriendLayout);
			m_FirstID = 0;
			m_SecondID = 0;
			m_ThirdID = 0;
			m_TheGivenIds.Clear();
			m_TheGivenPlayers.Clear();
			// The top three are taken from the raw array, so the enemy can hold one of them.
			// CheckEnmey then hides that rank marker.
			if (msg.slithers.Length > 0)
            {
				m_FirstID = msg.slithers[0].id;
				m_TheGivenIds.Add(m_FirstID);
				m_TheGivenPlayers.Add(m_MiniTheFristPlayer);
			}
			if (msg.slithers.Length > 1)
			{
				m_SecondID = msg.slithers[1].id;
				m_TheGivenIds.Add(m_SecondID);
				m_TheGivenPlayers.Add(m_MiniTheSecondPlayer);
			}
			if (msg.slithers.Length > 2)
			{
				m_ThirdID = msg.slithers[2].id;
				m_TheGivenIds.Add(m_ThirdID);
				m_TheGivenPlayers.Add(m_MiniTheThirdPlayer);
			}
			showMiniList(m_ShowNoFriendMiniList, m_NoFriendMiniList, m_TheGivenIds, m_TheGivenPlayers);
			showMiniList(m_ShowFriendMiniList, m_FriendMiniList, m_TheGivenIds, m_TheGivenPlayers);

			HideMiniListCount(m_NoFriendMiniList, m_ShowNoFriendMiniList);
			HideMiniListCount(m_FriendMiniList, m_ShowFriendMiniList);

			if (GameRuntimeMP.SingleMode || GameRuntimeMP.MessMode)
			{
				// In these modes the boss is looked for in the player list rather than in
				// slithersNpc.
				CheckSnakeKing(msg.slithers);
                
                CheckEnmey(msg.slithers);
                
            }
        }
    }

    /// <summary>
    /// Only grows the pool, adding one clone of miniTemplate per missing entry under ParentLayout.
    /// Each clone is activated once so its components initialize, then left hidden for showMiniList
    /// to enable.
    /// </summary>
    void UpdateMiniListCount(List<GameObject> instList, List<GameMessages.MiniSlitherInfo> dataList, GameObject miniTemplate, GameObject ParentLayout)
    {
        if (instList.Count < dataList.Count)
        {
            int addCnt = (dataList.Count - instList.Count);
            for (int i = 0; i < addCnt; i++)
            {
                GameObject obj = (GameObject)Instantiate(miniTemplate);
                obj.SetActive(true);
                obj.transform.SetParent(ParentLayout.transform, false);
                instList.Add(obj);
                obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides pooled markers from index dataList.Count onward. A null dataList hides them all. A
    /// pool that is not longer than the data is left as it is.
    /// </summary>
    void HideMiniListCount(List<GameObject> instList, List<GameMessages.MiniSlitherInfo> dataList)
    {
        if (dataList != null && instList.Count > dataList.Count)
        {
            for (int i = dataList.Count; i < instList.Count; i++)
            {
                instList[i].SetActive(false);
            }
        }
        else if (dataList == null)
        {
            for (int i = 0; i < instList.Count; i++)
            {
                instList[i].SetActive(false);
            }
        }
    }

	/// <summary>
	/// Walks up to the shorter of the two lists. A player in theGivenIds is drawn with the paired
	/// special marker and their pooled marker is hidden. A special-marker player on the local
	/// player's team gets a Captain arrow, or ends that arrow if it is the local player. With
	/// onlyShowTheFirst, every other entry is hidden. The local player's entry is hidden either way
	/// because Update draws it.
	/// </summary>
	private void showMiniList(List<GameMessages.MiniSlitherInfo> infoList, List<GameObject> miniList, List<uint> theGivenIds, List<GameObject> theGivenPlayers, bool onlyShowTheFirst = false )
    {
        for (int i = 0; i < infoList.Count && i < miniList.Count ; i++)
        {
            GameObject toobj = miniList[i];
			bool isTheGiven = false;
			if (theGivenIds.Contains(infoList[i].id))
            {
				uint id = infoList[i].id;
				// theGivenIds and theGivenPlayers are parallel, so the index of the ID selects the
				// marker.
				GameObject obj = theGivenPlayers[theGivenIds.IndexOf(id)];
				miniList[i].SetActive(false);
				toobj = obj;
				isTheGiven = true;
                if (InGameSceneMP.Inst != null)
                {
                    GameMessages.NameInfo nmInfo = InGameSceneMP.Inst.GetNameInfo(id);
                    if (nmInfo != null && InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerNameInfo != null)
                    {
                        if (nmInfo.teamOrderID == InGameSceneMP.Inst.PlayerNameInfo.teamOrderID)
                        {
                            if (id != InGameSceneMP.Inst.PlayerNameInfo.id)
                            {
								SetArrowDirection(GameMessages.ArrowType.Captain, nmInfo.teamOrderID, infoList[i].head);
                            }
                            else
                            {
                                FinishArrowDirection(GameMessages.ArrowType.Captain);
                            }
                        }
                    }
                }
            }
            else if (onlyShowTheFirst && !isTheGiven)
            {
                miniList[i].SetActive(false);
                continue;
            }

            if (infoList[i].id == InGameScene.Inst.PlayerID)
            {
                toobj.SetActive(false);
            }
            else
            {
                toobj.SetActive(true);
				toobj.transform.localPosition = GetMiniMapPosition(infoList[i].head, rectTransform);
            }

        }
    }
	
	/// <summary>
	/// Needs both the player controller and a marker. The marker's visibility follows the Dead
	/// flag, and it copies the head's position and rotation every frame.
	/// </summary>
	void Update()
    {
		if (PlayerController.Inst == null)
		{
			return;
		}

		if (m_MyMiniPlayer == null)
        {
			return;
        }

		if (PlayerController.Inst.SlitherBody.Dead)
		{
			m_MyMiniPlayer.SetActive(false);
		}
		else
		{
			m_MyMiniPlayer.SetActive(true);
		}

		Transform head = PlayerController.Inst.SlitherBody.m_Head;
		m_MyMiniPlayer.transform.localPosition = GetMiniMapPosition(head.position, rectTransform);
		m_MyMiniPlayer.transform.eulerAngles = head.eulerAngles;

		// When the local player is the command target, the command marker follows them and
		// replaces their own marker for this frame.
		if (GameRuntimeMP.TeamMode && m_TeamCommandObj != null && m_TeamCommandObjNameInfo != null && m_TeamCommandObjNameInfo.id == InGameSceneMP.Inst.PlayerID)
        {
			m_TeamCommandObj.transform.localPosition = m_MyMiniPlayer.transform.localPosition;
			m_MyMiniPlayer.SetActive(false);
		}
    }

    /// <summary>
    /// Resets the fade, then shows the dead marker where the player marker last was. The timer is
    /// restarted, so after m_DeadRemainTime (5 s by default) the marker fades over m_DeadFadeTime
    /// (2 s), about 7 s in all.
    /// </summary>
    public override void OnRpcKiller(GameMessages.RpcKiller msg)
    {
        if (m_MyMiniPlayer == null) { return; }

		CanvasGroup alpha = m_MiniDeadPlayer.GetComponent<CanvasGroup>();
        alpha.alpha = 1;
		// Stopping a running fade also drops its OnComplete, so the marker shown below is not
		// deactivated by an earlier tween.
		alpha.DOKill();

		m_MiniDeadPlayer.SetActive(true);
		m_MyMiniPlayer.SetActive(false);
		m_MiniDeadPlayer.transform.localPosition = m_MyMiniPlayer.transform.localPosition;
		CancelInvoke("ResetMiniDeadPlayer");
		Invoke("ResetMiniDeadPlayer", m_DeadRemainTime);
    }

	/// <summary>
	/// Any tween already on the group is stopped first so that fades do not stack. The marker is
	/// deactivated only when the fade completes.
	/// </summary>
	void ResetMiniDeadPlayer()
    {
		CanvasGroup alpha = m_MiniDeadPlayer.GetComponent<CanvasGroup>();
		alpha.DOKill();
		alpha.DOFade(0, m_DeadFadeTime).OnComplete(() =>
		{
			m_MiniDeadPlayer.SetActive(false);
		});
	}
}
