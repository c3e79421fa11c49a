/*
 * Keeps the client's view of an online match, fed by the game server's RPC handlers overridden
 * from InGameScene. Scene setup (radius and time left) is stored in GameRuntimeMP.SceneInitialize
 * and replayed in Awake, so a scene created after that RPC still gets it. Name infos are collected
 * by id and pushed onto any Slither already present. Game-over results are parked in GameRuntimeMP
 * for later screens. Start tells the server that loading has finished, and BackToLobby disconnects
 * before leaving.
 */
using System.Collections.Generic;
using UnityEngine;

// The in-game scene of online play: the game server's RPCs arrive through GameNetManager, and it keeps what
// the in-game UI reads (names, the local player, the time left, the killer).
public class InGameSceneMP : InGameScene
{
	public InGameAreaMesh m_AreaMesh;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy only if it still points here, so destroying an older
	/// instance does not wipe a newer one.
	/// </summary>
	public new static InGameSceneMP Inst;

	private uint m_PlayerID;

	private uint m_EnemyID;

	private GameMessages.NameInfo m_PlayerNameInfo;

	private Dictionary<uint, GameMessages.NameInfo> m_NameInfos = new Dictionary<uint, GameMessages.NameInfo>();

	/// <summary>
	/// m_TimeLeft is the server's count at the moment m_TimeLeftAt (Time.time) it was received;
	/// TimeLeft counts down from there.
	/// </summary>
	private float m_TimeLeft;

	private float m_TimeLeftAt;

	private float m_Radius;

	protected new void Awake()
	{
		Inst = this;
		base.Awake();
		if (GameRuntimeMP.SceneInitialize != null)
		{
			ApplySceneInitialize(GameRuntimeMP.SceneInitialize);
		}
	}

	private void Start()
	{
		// Only tells the server when a connection and a login exist; offline, or after BackToLobby
		// has cleared GameLogin, nothing is sent.
		if (GameNetManager.Inst != null && GameRuntimeMP.GameLogin != null)
		{
			GameNetManager.Inst.Send(new GameMessages.CmdSceneLoadComplete());
		}
	}

	private void OnDestroy()
	{
		if (Inst == this)
		{
			Inst = null;
		}
		if (InGameScene.Inst == this)
		{
			InGameScene.Inst = null;
		}
	}

	public InGameAreaMesh AreaMesh
	{
		get { return m_AreaMesh; }
	}

	public uint EnemyID
	{
		get { return m_EnemyID; }
	}

	public GameMessages.NameInfo PlayerNameInfo
	{
		get { return m_PlayerNameInfo; }
	}

	public GameMessages.NameInfo GetNameInfo(uint id)
	{
		GameMessages.NameInfo info;
		// Returns null for an id whose names have not arrived yet; IsNpc treats that as not an
		// NPC.
		if (m_NameInfos.TryGetValue(id, out info))
		{
			return info;
		}
		return null;
	}

	public bool IsNpc(uint id)
	{
		GameMessages.NameInfo info = GetNameInfo(id);
		return info != null && info.npc;
	}

	private void ApplySceneInitialize(GameMessages.RpcSceneInitialize msg)
	{
		m_Radius = msg.sceneRadius;
		m_TimeLeft = msg.timeLeft;
		m_TimeLeftAt = Time.time;
		// The border sits on Center, (r, r), and is scaled by r; e.g. a radius of 500 puts it at
		// (500, 500) with scale 500.
		if (m_Border != null)
		{
			m_Border.gameObject.SetActive(true);
			m_Border.position = m_Radius * Vector2.one;
			m_Border.localScale = Vector3.one * m_Radius;
		}
	}

	private void AddNameInfo(GameMessages.NameInfo info)
	{
		if (info == null)
		{
			return;
		}
		// A later info for the same id replaces the earlier one, and a slither already in the
		// scene is restyled at once; slithers that appear later get it through SetSlitherNameInfo.
		m_NameInfos[info.id] = info;
		Slither slither = FindSlither(info.id);
		if (slither != null)
		{
			SetSlitherNameInfo(slither, info.id);
		}
	}

	public override void OnSceneInitialize(GameMessages.RpcSceneInitialize msg)
	{
		GameRuntimeMP.SceneInitialize = msg;
		ApplySceneInitialize(msg);
	}

	public override void OnNameSync(GameMessages.RpcNameSync msg)
	{
		for (int i = 0; i < msg.names.Length; i++)
		{
			AddNameInfo(msg.names[i]);
		}
	}

	public override void OnReSpawn(GameMessages.RpcReSpawn msg)
	{
		m_PlayerID = msg.playerID;
		m_PlayerNameInfo = msg.playerNameInfo;
		// A new life clears the killer, so EnemyID reads 0 until the next RpcKiller.
		m_EnemyID = 0;
		AddNameInfo(msg.playerNameInfo);
	}

	public override void OnRpcKiller(GameMessages.RpcKiller msg)
	{
		m_EnemyID = msg.killer;
	}

	public override void OnGameOverRanks(GameMessages.RpcGameOverRanks msg)
	{
		GameRuntimeMP.GameOverRanks = msg;
	}

	public override void OnGameOverSelfRank(GameMessages.RpcGameOverSelfRank msg)
	{
		GameRuntimeMP.GameOverSelfRank = msg;
	}

	public override void OnTeamGameOverRank(GameMessages.RpcTeamGameOverRank msg)
	{
		GameRuntimeMP.TeamGameOverRanks = msg;
	}

	public override void OnTeamGameOverSummary(GameMessages.RpcTeamGameOverSummary msg)
	{
		GameRuntimeMP.TeamGameOverSummary = msg;
	}

	public override void OnMatchGameOverSummary(GameMessages.RpcMatchGameOverSummary msg)
	{
		GameRuntimeMP.MatchGameOverSummary = msg;
	}

	public override void OnJackpotGameOverSummary(GameMessages.RpcJackpotGameOverSummary msg)
	{
		GameRuntimeMP.JackportGameOverSummary = msg;
	}

	public override void OnBattleRoyaleOver(GameMessages.RpcBattleRoyaleOver msg)
	{
		GameRuntimeMP.BattleRoyaleOver = msg;
	}

	public override void OnGameOver(GameMessages.RpcGameOver msg)
	{
		GameRuntimeMP.GameOver = msg;
		if (msg.allNameInfos != null)
		{
			for (int i = 0; i < msg.allNameInfos.Length; i++)
			{
				AddNameInfo(msg.allNameInfos[i]);
			}
		}
		// OnGameEnd is invoked only while IsGameOver is still false, so a game already over does
		// not end again.
		if (!IsGameOver)
		{
			OnGameEnd.Invoke();
		}
	}

	public override void BackToLobby()
	{
		if (GameNetManager.Inst != null)
		{
			// Disconnecting and clearing GameLogin first means a later scene's Start sends no
			// load-complete message until there is a new login.
			GameNetManager.Inst.Disconnect();
		}
		GameRuntimeMP.GameLogin = null;
		base.BackToLobby();
	}

	public override void SetSlitherNameInfo(Slither slither, uint id)
	{
		GameMessages.NameInfo info = GetNameInfo(id);
		// An unknown id leaves the slither unchanged; AddNameInfo styles it once the names arrive.
		if (info == null)
		{
			return;
		}
		slither.name = info.name;
		slither.Body.SetSkinID(info.skinID);
		slither.Body.SetHangWidget(info.hangWidgetID);
		slither.Body.SetDecorationID(info.decorationID);
		slither.Body.SetTailPipeID(info.tailPipeID);
		slither.Body.SetWingsID(info.wingsID);
	}

	public override void SendSlitherCmd(Vector2 turnDir, bool accelarating)
	{
		GameMessages.CmdTurn cmd = new GameMessages.CmdTurn();
		cmd.targetDir = turnDir;
		cmd.accelarating = accelarating;
		GameNetManager.Inst.Send(cmd);
	}

	public override uint PlayerID
	{
		get { return m_PlayerID; }
	}

	public override float Radius
	{
		get { return m_Radius; }
	}

	public override float TimeLeft
	{
		// Counts down from the received value by elapsed time and stops at 0; e.g. 120 received at
		// Time.time 10 reads 90 at 40, and 0 from 130 on.
		get { return Mathf.Max(0f, m_TimeLeft - (Time.time - m_TimeLeftAt)); }
	}

	public override Vector2 Center
	{
		get { return m_Radius * Vector2.one; }
	}
}
