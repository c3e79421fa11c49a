/*
 * Shows in-game slogans: image banners at the top and title/content text at the bottom. Each kind
 * has its own queue and busy flag, so only one of each plays at a time. Once the player controller
 * and scene info exist, Update checks the local slither after each player-info sync for changes in
 * kill count, rank and novice score. It enqueues slogans for those changes, then dequeues the next
 * top and bottom slogan whose flag is clear, and a coroutine clears that flag after the display
 * time. Server word messages come in through AddSlogan and are spawned at once, bypassing both
 * queues. An RpcKiller message refills the novice length milestones from a copy taken in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameSlogans : GameNetBehaviour
{
	public GameObject m_Efrfect;
	public GameObject m_TeamModeTopSloganPrefab;
	public SloganStruct[] m_TeamModeTopSlogans;

	[Space(10)]
	public GameObject m_TopSloganPrefab;
	public SloganStruct[] m_TopKillTipsSlogans;
	private Queue<SloganStruct> m_TopSlogansQueue = new Queue<SloganStruct>();
	private bool m_isPlayingTopSlogan;
	public SloganStruct m_TopOne;
	public SloganStruct m_EnterTopTen;

	public GameObject m_BottomEffectRect;
	public GameObject m_BottomSloganPrefabe;
	[Space(10)]
	public List<SloganStruct> m_NewPlayerLengthSlogans = new List<SloganStruct>();
	private Queue<SloganStruct> m_BottomSloganQueue = new Queue<SloganStruct>();
	private bool m_isPlayingBottomSlogan;
	public SloganStruct[] m_BottomSlogan;
	[Space(10)]
	private int m_NewPlayerSloganLevel = 5;

	[Space(10)]
	public GameObject m_ShutDownEffect;
	public Sprite m_ShutDownSpriteYellow;
	public Sprite m_ShutDownSpriteGreen;
	public Sprite m_ShutDownSpritePurple;
	public AudioItem m_ShutDownSound;

	[System.Serializable]
	public class SloganStruct
	{
		public int msgID;
		public int needParam;
		public string title;
		public string content;
		public Sprite msgSprite;
		public AudioItem msgAudio;
	}

	/// <summary>
	/// The -1 values mean nothing has been read yet. Because m_LastTotalKill starts at -1, the
	/// first kill reading sets a baseline instead of firing a slogan.
	/// </summary>
	private int m_LastRank = -1;
	private int m_LastTotalKill = -1;
	private int m_TotalKill;
	private int m_LastScore = -1;
	/// <summary>
	/// Start sets both values to the current time, so neither rank banner can fire until the 15
	/// timestamp units checked in CheckMySlither have passed.
	/// </summary>
	private int m_BecomeTopOneTime = -1;
	private int m_BecomeTopTenTime = -1;
	/// <summary>
	/// Set by Start and by each player-info sync, and cleared by CheckMySlither, so its checks run
	/// at most once per sync.
	/// </summary>
	private bool m_MySlitherRefreshed;
	private List<SloganStruct> m_NewPlayerLengthSlogansCache = new List<SloganStruct>();

	public static InGameSlogans Inst;

	private void Start()
	{
		Inst = this;
		m_BecomeTopOneTime = m_BecomeTopTenTime = UtcTimeStamp.Now;
		// This copy is what OnRpcKiller restores from after milestones have been removed.
		m_NewPlayerLengthSlogansCache.AddRange(m_NewPlayerLengthSlogans);
		m_MySlitherRefreshed = true;
	}

	void Update()
	{
		// Until these instances exist nothing is checked or shown, and queued slogans wait.
		if (PlayerController.Inst != null && InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerInfo != null)
		{
			this.CheckMySlither();

			if (m_TopSlogansQueue.Count > 0 && !m_isPlayingTopSlogan)
			{
				SloganStruct ss = m_TopSlogansQueue.Dequeue();
				ShowTopSlogans(ss);
			}

			if (m_BottomSloganQueue.Count > 0 && !m_isPlayingBottomSlogan)
			{
				SloganStruct ss = m_BottomSloganQueue.Dequeue();
				ShowBottomSlogans(ss);
			}
		}

	}

	enum SloganType
	{
		Top,
		Bottom,
	}

	public override void OnPlayerInfoSync(GameMessages.RpcPlayerInfoSync msg)
	{
		m_MySlitherRefreshed = true;
	}

	public override void OnRpcKiller(GameMessages.RpcKiller msg)
	{
		m_NewPlayerLengthSlogans.Clear();
		m_NewPlayerLengthSlogans.AddRange(m_NewPlayerLengthSlogansCache);
	}

	private void CheckMySlither()
	{
		// It returns before clearing the flag, so a pending sync is retried each frame until the
		// slither exists and is alive.
		if (m_MySlitherRefreshed == false ||
			PlayerController.Inst.SlitherBody == null || PlayerController.Inst.SlitherBody.Dead)
		{
			return;
		}

		m_MySlitherRefreshed = false;
		int rank = PlayerController.Inst.Slither.Rank;

		m_TotalKill = InGameSceneMP.Inst.PlayerInfo.totalKillCount;
		bool shouldAddKillSlogan = false;
		// For example, going from 9 to 10 kills sets shouldAddKillSlogan. Outside team and battle
		// royale modes it also enqueues the first kill-tip banner, while the novice branch below
		// gets its own chance at the count.
		if (m_TotalKill >= 0 && m_LastTotalKill != m_TotalKill && m_LastTotalKill >= 0)
		{
			shouldAddKillSlogan = true;
			if (!GameRuntimeMP.TeamMode && !GameRuntimeMP.BattleRoyaleMode)
			{
				AddKillSlogan(m_TotalKill);
			}
		}
		m_LastTotalKill = m_TotalKill;
		if (LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level <= m_NewPlayerSloganLevel &&
			!GameRuntimeMP.WitnessMode && !GameRuntimeMP.TeamMode && !GameRuntimeMP.JackpotMode && !GameRuntimeMP.BattleRoyaleMode)
		{
			int score = Mathf.FloorToInt(PlayerController.Inst.Slither.Score);

			if (shouldAddKillSlogan)
			{
				AddNoviceKillSlogan(m_TotalKill);
			}

			// At most one milestone fires per score change. With milestones 100 and 200 and a jump
			// from 50 to 250, only 100 fires now, and 200 waits for the next change.
			if (score != m_LastScore)
			{
				m_LastScore = score;
				if (m_NewPlayerLengthSlogans.Count > 0 && score > m_NewPlayerLengthSlogans[0].needParam)
				{
					AddBottomSlogans(m_NewPlayerLengthSlogans[0].msgID);
					m_NewPlayerLengthSlogans.RemoveAt(0);
				}
			}
		}

		if (!GameRuntimeMP.TeamMode && !GameRuntimeMP.JackpotMode && !GameRuntimeMP.BattleRoyaleMode)
		{
			// top slogans
			if (m_LastRank != 1 && rank == 1 && (UtcTimeStamp.Now - m_BecomeTopOneTime) > 15)
			{
				m_BecomeTopOneTime = UtcTimeStamp.Now;
				m_TopSlogansQueue.Enqueue(m_TopOne);
			}
			else if (m_LastRank > 10 && rank > 0 && rank <= 10 && (UtcTimeStamp.Now - m_BecomeTopTenTime) > 15)
			{
				m_BecomeTopTenTime = UtcTimeStamp.Now;
				m_TopSlogansQueue.Enqueue(m_EnterTopTen);
			}
			// The rank is only tracked in these modes, so m_LastRank keeps its old value
			// elsewhere.
			m_LastRank = rank;
		}

	}


	private void AddBottomSlogans(int slogansID)
	{
		// The table text holds the title and content separated by '#'. With fewer than two parts
		// nothing is queued.
		string[] parmList = LocalResources.BulletScreenTable.Find(slogansID).ContentOther.Split('#');
		if (parmList.Length > 1)
		{
			this.EnqueueBottomSlogan(parmList[0], parmList[1]);
		}
	}

	public void EnqueueBottomSlogan(string title, string content)
	{
		SloganStruct ss = new SloganStruct()
		{
			title = title,
			content = content,
		};
		m_BottomSloganQueue.Enqueue(ss);
	}

	private void ShowBottomSlogans(SloganStruct msg)
	{
		this.m_isPlayingBottomSlogan = true;

		// The busy flag is cleared later by WaitSeconds, not when the spawned object finishes.
		var obj = PoolSpawner.Spawn(m_BottomSloganPrefabe, m_BottomEffectRect.transform);
		obj.GetComponent<InGameSlogonBottom>().m_Title.text = msg.title;
		obj.GetComponent<InGameSlogonBottom>().m_Content.text = msg.content;

		StartCoroutine(WaitSeconds(2.0f, SloganType.Bottom));
		if (msg.msgAudio != null)
		{
			SoundManager.PlayOnce(msg.msgAudio);
		}
	}

	/// <summary>
	/// Shows server words at once, and in team mode also looks for a matching team banner.
	/// </summary>
	public void AddSlogan(GameMessages.RpcSysInfoWords msg)
	{
		this.ShowOtherSlogans(msg.wordID);
		if (GameRuntimeMP.TeamMode)
		{
			ShowTeamModeTopSlogan(msg.wordID);
		}
	}

	private void ShowTopSlogans(SloganStruct msg)
	{
		this.m_isPlayingTopSlogan = true;

		var obj = PoolSpawner.Spawn(m_TopSloganPrefab, m_Efrfect.transform);
		obj.GetComponent<Image>().sprite = msg.msgSprite;
		obj.GetComponent<Image>().SetNativeSize();
		if (msg.msgAudio != null)
		{
			SoundManager.PlayOnce(msg.msgAudio);
		}

		StartCoroutine(WaitSeconds(2.0f, SloganType.Top));
	}

	/// <summary>
	/// Only exactly 10, 20, 30 or 40 kills match, each indexing m_TopKillTipsSlogans, which
	/// therefore needs at least four entries.
	/// </summary>
	private void AddKillSlogan(int totalkillnum)
	{
		switch (totalkillnum)
		{
			case 10:
			m_TopSlogansQueue.Enqueue (m_TopKillTipsSlogans[0]);
			break;
			case 20:
			m_TopSlogansQueue.Enqueue (m_TopKillTipsSlogans[1]);
			break;
			case 30:
			m_TopSlogansQueue.Enqueue (m_TopKillTipsSlogans[2]);
			break;
			case 40:
			m_TopSlogansQueue.Enqueue (m_TopKillTipsSlogans[3]);
			break;
			default:
			break;
		}

	}
	/// <summary>
	/// Maps the novice kill counts 1, 3, 5 and 10 to table ids 30001 to 30004 and queues them as
	/// bottom slogans.
	/// </summary>
	private void AddNoviceKillSlogan(int totalKillnum)
	{
		switch (totalKillnum)
		{
			case 1:
			AddBottomSlogans(30001);
			break;
			case 3:
			AddBottomSlogans(30002);
			break;
			case 5:
			AddBottomSlogans(30003);
			break;
			case 10:
			AddBottomSlogans(30004);
			break;
			default:
			break;
		}
	}
	/// <summary>
	/// 显示组队模式特殊进场文案
	/// </summary>
	public void ShowTeamModeTopSlogan(int slogansID)
	{
		// Only the first entry with a matching msgID is spawned, with no queue or busy flag.
		for (int i = 0; i < m_TeamModeTopSlogans.Length; i++)
		{
			if (m_TeamModeTopSlogans[i].msgID == slogansID)
			{
				var obj = PoolSpawner.Spawn(m_TeamModeTopSloganPrefab, m_Efrfect.transform);
				obj.GetComponent<Image>().sprite = m_TeamModeTopSlogans[i].msgSprite;
				obj.GetComponent<Image>().SetNativeSize();
				if (m_TeamModeTopSlogans[i].msgAudio != null)
				{
					SoundManager.PlayOnce(m_TeamModeTopSlogans[i].msgAudio);
				}
				break;
			}
		}
	}

	// 显示其他的弹幕枪战文案
	public void ShowOtherSlogans(int m_SlogansId)
	{
		// Id 40000 shows the bottom kill slogan for the current kill total, which only appears at
		// 1, 3, 5 or 10 kills.
		if (m_SlogansId == 40000 && !GameRuntimeMP.JackpotMode && !GameRuntimeMP.BattleRoyaleMode)
		{
			ShowKillSlogan(m_TotalKill);
		}

		// Each id from 19 to 24 gives a different left/right pair taken from the three shutdown
		// sprites.
		if (m_SlogansId >= 19 && m_SlogansId <= 24)
		{
			var obj = PoolSpawner.Spawn(m_ShutDownEffect, m_Efrfect.transform);
			var inGameSlogonShutDown = obj.GetComponent<InGameSlogonShutDown>();
			switch (m_SlogansId)
			{
				case 19:
				inGameSlogonShutDown.m_Left.sprite = m_ShutDownSpriteYellow;
				inGameSlogonShutDown.m_Right.sprite = m_ShutDownSpritePurple;
				break;
				case 20:
				inGameSlogonShutDown.m_Left.sprite = m_ShutDownSpriteGreen;
				inGameSlogonShutDown.m_Right.sprite = m_ShutDownSpritePurple;
				break;
				case 21:
				inGameSlogonShutDown.m_Left.sprite = m_ShutDownSpriteYellow;
				inGameSlogonShutDown.m_Right.sprite = m_ShutDownSpriteGreen;
				break;
				case 22:
				inGameSlogonShutDown.m_Left.sprite = m_ShutDownSpritePurple;
				inGameSlogonShutDown.m_Right.sprite = m_ShutDownSpriteGreen;
				break;
				case 23:
				inGameSlogonShutDown.m_Left.sprite = m_ShutDownSpritePurple;
				inGameSlogonShutDown.m_Right.sprite = m_ShutDownSpriteYellow;
				break;
				case 24:
				inGameSlogonShutDown.m_Left.sprite = m_ShutDownSpriteGreen;
				inGameSlogonShutDown.m_Right.sprite = m_ShutDownSpriteYellow;
				break;
				default:
				break;
			}

			if (m_ShutDownSound != null)
			{
				SoundManager.PlayOnce(m_ShutDownSound);
			}
		}
		// Remaps 36 to 40001, 37 to 40003 and 38 to 40002, and leaves other ids as they are, so
		// all six ids reach the bottom text block below.
		m_SlogansId = m_SlogansId == 36 ? 40001 : m_SlogansId == 37 ? 40003 : m_SlogansId == 38 ? 40002 : m_SlogansId;

		//cover new player's slogans
		if (m_SlogansId >= 40001 && m_SlogansId <= 40003)
		{
			string[] parmList = LocalResources.BulletScreenTable.Find(m_SlogansId).ContentOther.Split('#');

			var obj = PoolSpawner.Spawn(m_BottomSloganPrefabe, m_BottomEffectRect.transform);
			var InGameSlogonBottom = obj.GetComponent<InGameSlogonBottom>();
			InGameSlogonBottom.m_Title.text = parmList[0];
			InGameSlogonBottom.m_Content.text = parmList[1];
		}
	}

	public void ShowKillSlogan(int totalKillNum)
	{
		// These are parallel arrays: the kill count at index i selects the table id at the same
		// index.
		int[] killNumList = new int[4] { 1, 3, 5, 10 };
		int[] sloganId = new int[] { 30001, 30002, 30003, 30004 };
		for (int i = 0; i < killNumList.Length; i++)
		{
			if (totalKillNum == killNumList[i])
			{
				string[] parmList = LocalResources.BulletScreenTable.Find(sloganId[i]).ContentOther.Split('#');

				var obj = PoolSpawner.Spawn(m_BottomSloganPrefabe, m_BottomEffectRect.transform);
				var InGameSlogonBottom = obj.GetComponent<InGameSlogonBottom>();
				InGameSlogonBottom.m_Title.text = parmList[0];
				InGameSlogonBottom.m_Content.text = parmList[1];
			}
		}
	}

	/// <summary>
	/// With 2.0 the loop runs at 2, 1 and 0 before the value drops below zero, so the flag clears
	/// after about three one-second waits.
	/// </summary>
	private IEnumerator WaitSeconds(float timer, SloganType sloganType)
	{
		while (timer >= 0)
		{
			timer--;
			yield return Yielders.GetWaitForSeconds(1.0f);
		}
		if (sloganType == SloganType.Top)
		{
			this.m_isPlayingTopSlogan = false;
		}

		if (sloganType == SloganType.Bottom)
		{
			this.m_isPlayingBottomSlogan = false;
		}
	}
}
