/*
 * StartGame asks the server to start a game. OnStartGame stores the reply and builds a CmdLogin in
 * GameRuntimeMP, then connects GameNetManager to the area server. OnConnected sends that login,
 * plus a UDP login when a UDP port is set. Only on the first connection does it load the
 * multiplayer scene and run the success callback. Stopwatches time each login stage. StartInfinite
 * and StartGuide load their scenes without the server.
 */
using System.Collections;
using System.Diagnostics;
using GameMessages;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnterMainGame : GameNetBehaviour
{
	/// <summary>
	/// Only one instance survives: Awake removes a later duplicate and keeps the first across scene
	/// loads.
	/// </summary>
	public static EnterMainGame Inst;

	public string m_MultiPlayerScene = "InGameMP";

	public string m_InfiniteScene = "InGameSP";

	/// <summary>
	/// Whether this is registered with GameNetManager. It stays false when no GameNetManager
	/// existed at Awake, and OnStartGame registers it then.
	/// </summary>
	private bool m_Listening;

	private Delegates.VoidCallback m_OnEntered;

	/// <summary>
	/// Starts at the connect request in OnStartGame. The login-stage properties record its elapsed
	/// time, with -1 meaning the stage was not reached yet.
	/// </summary>
	private Stopwatch m_LoginWatch = new Stopwatch();

	private Stopwatch m_ConnectedWatch = new Stopwatch();

	public long LoginTcpSuccessPassingMS
	{
		get;
		private set;
	}

	public long LoginUdpPassingMS
	{
		get;
		private set;
	}

	public long LoginUdpSuccessPassingMS
	{
		get;
		private set;
	}

	public long LastConnectedPassingMS
	{
		get
		{
			// Returns -1 before any connection or after a disconnect stopped the watch; otherwise
			// it returns the milliseconds since the last connection.
			return m_ConnectedWatch.IsRunning ? m_ConnectedWatch.ElapsedMilliseconds : -1;
		}
	}

	protected override void Awake()
	{
		if (Inst != null && Inst != this)
		{
			Destroy(this);
			return;
		}
		Inst = this;
		DontDestroyOnLoad(gameObject);
		if (GameNetManager.Inst != null)
		{
			GameNetManager.Inst.AddListener(this);
			m_Listening = true;
		}
	}

	public void StartGame(uint followID, JoinType join, string playerName = null, int areaID = 0, int teamID = 0, GamePlayMode playMode = GamePlayMode.SINGLE, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null, int room = 0, int teamNum = 0, string teamAuthKey = "", int teamAuthTime = 0)
	{
		HttpRequestStartGame request = new HttpRequestStartGame();
		request.followID = followID;
		request.join = (int)join;
		request.playMode = (int)playMode;
		request.areaID = areaID;
		request.teamID = teamID;
		request.teamNum = teamNum;
		request.teamAuthKey = teamAuthKey;
		request.teamAuthTime = teamAuthTime;
		GameHttpManager.Inst.Send(request, delegate(HttpResponseStartGame response)
		{
			OnStartGame(response, join, playerName, playMode, room, onSuccess);
		}, null, onFailure);
	}

	private void OnStartGame(HttpResponseStartGame response, JoinType join, string playerName, GamePlayMode playMode, int room, Delegates.VoidCallback onSuccess)
	{
		GameRuntimeMP.ResponseStartGame = response;
		GameRuntimeMP.WitnessMode = (join == JoinType.JOIN_WITNESS);
		GameRuntimeMP.AreaID = response.areaIP.areaID;
		GameRuntimeMP.SceneInitialize = null;
		GameRuntimeMP.Reset(false);

		CmdLogin login = new CmdLogin();
		login.version = Application.version;
		login.gameAuthKey = response.gameAuthKey;
		login.name = string.IsNullOrEmpty(playerName) ? LocalPlayerDatabase.PlayerInfo.publicInfo.name : playerName;
		login.inGameSkinInfo = response.inGameSkinInfo;
		login.roleID = LocalPlayerDatabase.LoginInfo.roleID;
		login.time = response.time;
		login.publicInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
		login.followID = response.followID;
		login.join = (int)join;
		// A nonzero room argument overrides the room the server assigned.
		login.room = (room != 0) ? room : response.areaIP.room;
		login.playMode = (int)playMode;
		login.roomGradeId = response.roomGradeId;
		login.teamOrderID = response.teamOrderID;
		login.jackpotInfo = response.jackpotInfo;
		login.sugarInfoList = response.sugarInfoList;
		login.skillList = response.skillList;
		login.messSkillInfo = response.messSkillInfo;
		login.buffs = response.buffs;
		GameRuntimeMP.GameLogin = login;
		GameRuntimeMP.PlayerName = login.name;
		GameRuntimeMP.StartEnterRoomTime = Time.realtimeSinceStartup;

		m_OnEntered = onSuccess;
		if (GameNetManager.Inst == null)
		{
			// When no GameNetManager exists, one is created here before listening and connecting.
			new GameObject("GameNetManager").AddComponent<GameNetManager>();
		}
		if (!m_Listening)
		{
			GameNetManager.Inst.AddListener(this);
			m_Listening = true;
		}
		// The stage timings go back to -1 so values from a previous attempt are not reported.
		LoginTcpSuccessPassingMS = -1;
		LoginUdpPassingMS = -1;
		LoginUdpSuccessPassingMS = -1;
		m_LoginWatch.Reset();
		m_LoginWatch.Start();
		GameNetManager.Inst.Connect(response.areaIP.ip, response.areaIP.port, response.areaIP.portUdp);
	}

	public override void OnConnected()
	{
		// Ignores connections made before any StartGame, when there is no login to send.
		if (GameRuntimeMP.GameLogin == null)
		{
			return;
		}
		m_ConnectedWatch.Reset();
		m_ConnectedWatch.Start();
		GameNetManager.Inst.Send(GameRuntimeMP.GameLogin);
		if (GameNetManager.Inst.PortUdp != 0)
		{
			LoginUdpPassingMS = m_LoginWatch.ElapsedMilliseconds;
			GameNetManager.Inst.Send(new CmdLoginUdp());
		}
		// The first login is sent with reconnect false. The flag is set after it, so later
		// connections send reconnect true and skip the scene load and the callback.
		if (GameRuntimeMP.GameLogin.reconnect)
		{
			return;
		}
		GameRuntimeMP.GameLogin.reconnect = true;
		GameRuntimeMP.EnterGameTime = System.DateTime.Now;
		SceneManager.LoadScene(m_MultiPlayerScene);
		if (m_OnEntered != null)
		{
			// The callback is cleared before it runs, so it fires only once.
			Delegates.VoidCallback onEntered = m_OnEntered;
			m_OnEntered = null;
			onEntered();
		}
	}

	public override void OnReConnected()
	{
		OnConnected();
	}

	public override void OnDisconnected()
	{
		m_ConnectedWatch.Stop();
	}

	public override void OnSceneInitialize(RpcSceneInitialize msg)
	{
		GameRuntimeMP.SceneInitialize = msg;
		// Only the first scene initialization after a start is timed; later ones, such as after a
		// reconnect, keep the first value.
		if (LoginTcpSuccessPassingMS < 0)
		{
			LoginTcpSuccessPassingMS = m_LoginWatch.ElapsedMilliseconds;
		}
	}

	public override void OnLoginUdpConfirmed(RpcLoginUdpConfirmed msg)
	{
		LoginUdpSuccessPassingMS = m_LoginWatch.ElapsedMilliseconds;
	}

	public void StartInfinite(string playerName)
	{
		GameRuntimeMP.PlayerName = playerName;
		GameRuntimeMP.SceneInitialize = null;
		GameRuntimeMP.GuideID = 0;
		GameRuntimeMP.WitnessMode = false;
		// Unlike StartGuide, this resets GameRuntimeMP and marks the game as entered from the
		// infinite mode.
		GameRuntimeMP.Reset(false);
		GameRuntimeMP.EnteredGameFromInfinite = true;
		StartLoadSceneAsync(m_InfiniteScene);
	}

	public void StartGuide(string playerName, int guideID)
	{
		GameRuntimeMP.PlayerName = playerName;
		GameRuntimeMP.SceneInitialize = null;
		GameRuntimeMP.GuideID = guideID;
		GameRuntimeMP.WitnessMode = false;
		StartLoadSceneAsync(LocalResources.GuideTable.Get(guideID).SceneName);
	}

	public void StartLoadSceneAsync(string sceneName)
	{
		StartCoroutine(LoadSceneAsync(sceneName));
	}

	private IEnumerator LoadSceneAsync(string sceneName)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
		while (!operation.isDone)
		{
			yield return null;
		}
	}
}
