/*
 * Holds the multiplayer session's state as static fields that the rest of the game reads and
 * writes: the scene setup received for a game, the login, end-of-game results and rewards, and
 * flags for how the game was entered. The mode properties read the play mode from SceneInitialize,
 * and the end-of-game checks combine it with WitnessMode and GameRewards. RequestGameRewards sends
 * a rewards request, stores the response in GameRewards and may queue preloads. TrySaveTeamMember
 * reads the stored GameOver and GameOverRanks results. Reset clears results between games.
 */
using System;
using System.Collections.Generic;
using GameMessages;

public class GameRuntimeMP
{
	public static int AreaID;

	public static RpcSceneInitialize SceneInitialize;

	public static bool AutoSwitchWitnessOn = false;

	public static CmdLogin GameLogin;

	public static RpcGameOverRanks GameOverRanks;

	public static RpcGameOverSelfRank GameOverSelfRank;

	public static RpcGameOver GameOver;

	public static HttpResponseGameRewards GameRewards;

	public static HttpResponseExchangeRewards GuideRewards;

	public static int GameOverFreeFlowerCnt;

	public static DateTime EnterGameTime;

	public static int GuideID;

	public static string PlayerName;

	public static bool LoadFromLoading;

	/// <summary>
	/// Only a full Reset (onlyFreeFlower false) empties this list.
	/// </summary>
	public static List<byte> DailyMedalCups = new List<byte>();

	public static bool EnteredGameFromMatch;

	public static bool EnteredGameFromInfinite;

	public static bool WitnessMode;

	public static int JackpotContinueLevel;

	public static float JackpotCancelledTime;

	public static bool[] NewFansNotificationState;

	public static float StartEnterRoomTime;

	public static RpcTeamGameOverRank TeamGameOverRanks;

	public static RpcTeamGameOverSummary TeamGameOverSummary;

	public static RpcMatchGameOverSummary MatchGameOverSummary;

	public static RpcJackpotGameOverSummary JackportGameOverSummary;

	public static RpcBattleRoyaleOver BattleRoyaleOver;

	public static HttpResponseStartGame ResponseStartGame;

	/// <summary>
	/// False when no settings are loaded; otherwise the current UTC timestamp must fall strictly
	/// between the start and end times.
	/// </summary>
	public static bool IsBoxActivityOpen
	{
		get
		{
			if (LocalPlayerDatabase.Settings == null)
			{
				return false;
			}
			int boxActivityStartTime = LocalPlayerDatabase.Settings.boxActivityStartTime;
			int boxActivityEndTime = LocalPlayerDatabase.Settings.boxActivityEndTime;
			int num = UtcTimeStamp.Now;
			// Example: start 100 and end 200 give false at now 100 or 200, true at 150.
			return boxActivityStartTime < num && boxActivityEndTime > num;
		}
	}

	public static int GetTime
	{
		get
		{
			return GameRewards.time;
		}
	}

	public static int GetPoint
	{
		get
		{
			return GameRewards.point;
		}
	}

	public static uint FollowID
	{
		get
		{
			// Reads 0 until a start-game response has been stored.
			return (uint)(ResponseStartGame != null ? ResponseStartGame.followID : 0);
		}
	}

	public static int TeamRank
	{
		get
		{
			int num = 0;
			if (TeamGameOverSummary != null)
			{
				num = TeamGameOverSummary.rank;
			}
			return num;
		}
	}

	public static bool InGame
	{
		get
		{
			return InGameScene.Inst != null;
		}
	}

	public static bool InfiniteMode
	{
		get
		{
			// A missing SceneInitialize counts as infinite mode, so before scene setup arrives
			// this is true and every other mode flag is false.
			return SceneInitialize == null || SceneInitialize.playMode == 99;
		}
	}

	public static bool SingleMode
	{
		get
		{
			return SceneInitialize != null && SceneInitialize.playMode == 0;
		}
	}

	public static bool MessMode
	{
		get
		{
			return SceneInitialize != null && SceneInitialize.playMode == 5;
		}
	}

	public static bool TeamMode
	{
		get
		{
			return SceneInitialize != null && SceneInitialize.playMode == 1;
		}
	}

	public static bool BattleRoyaleMode
	{
		get
		{
			return SceneInitialize != null && SceneInitialize.playMode == 6;
		}
	}

	public static bool MatchMode
	{
		get
		{
			return SceneInitialize != null && SceneInitialize.playMode == 2;
		}
	}

	public static bool JackpotMode
	{
		get
		{
			return SceneInitialize != null && SceneInitialize.playMode == 4;
		}
	}

	public static bool UnionMatchMode
	{
		get
		{
			return SceneInitialize != null && SceneInitialize.playMode == 7;
		}
	}

	public static bool SingleArenaMode
	{
		get
		{
			return SceneInitialize != null && SceneInitialize.playMode == 8;
		}
	}

	public static GamePlayMode PlayMode
	{
		get
		{
			// Casts the raw play mode without a null check, so SceneInitialize must be set before
			// this is read.
			return (GamePlayMode)SceneInitialize.playMode;
		}
	}

	public static bool IsPlayWithTeam
	{
		get
		{
			return TeamMode || UnionMatchMode;
		}
	}

	public static bool GameOverBoxExist
	{
		get
		{
			// A boxPosition of -1 is the value this code treats as no box; witnesses never get
			// one.
			return !WitnessMode && GameRewards != null && GameRewards.box != null && GameRewards.box.boxPosition != -1;
		}
	}

	public static bool GameOverGradeChanged
	{
		get
		{
			// Only single mode, and only when both grades are non-negative and differ. Example:
			// stored grade 3 and newGrade 4 give true; newGrade -1 gives false.
			return !WitnessMode && SingleMode && GameRewards != null && GameRewards.newGrade >= 0 && GameRewards.newGrade != LocalPlayerDatabase.PlayerInfo.publicInfo.grade && LocalPlayerDatabase.PlayerInfo.publicInfo.grade >= 0;
		}
	}

	public static bool EnableShareInGame
	{
		get
		{
			return !WitnessMode && LocalPlayerDatabase.EnableSharing;
		}
	}

	/// <summary>
	/// Stores the response, remembers the box ID when a box was awarded, and marks coins for the
	/// fly effect when any were earned.
	/// </summary>
	private static void RequestGameRewards(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback OnFailure = null)
	{
		GameHttpManager.Inst.Send(new HttpRequestGameRewards(), delegate(HttpResponseGameRewards response)
		{
			GameRewards = response;
			if (response.box.boxPosition != -1)
			{
				LocalPlayerDatabase.BoxID = response.box.boxID;
			}
			if (response.rewardCoins > 0)
			{
				LocalPlayerDatabase.CoinFly = true;
			}
			// Each new rewards response zeroes the free flower count.
			GameOverFreeFlowerCnt = 0;
			TryPreloadData();
			Debugger.Log("OnGameRewards");
		}, onSuccess, OnFailure);
	}

	public static void RequestGameRewards(GamePlayMode playMode, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback OnFailure = null)
	{
		// Single, mess, team and battle royale share the private overload; union match and single
		// arena only store the response, and every other mode stores it and preloads.
		if (playMode == GamePlayMode.SINGLE || playMode == GamePlayMode.MESS || playMode == GamePlayMode.TEAM || playMode == GamePlayMode.BATTLEROYALE)
		{
			RequestGameRewards(delegate
			{
				if (playMode == GamePlayMode.BATTLEROYALE)
				{
					// Battle royale also refreshes mess info before calling onSuccess, then tries
					// the preloads again once that refresh succeeds.
					LocalPlayerDatabase.RefreshMessInfo(1, delegate
					{
						if (onSuccess != null)
						{
							onSuccess();
						}
						TryPreloadData();
					}, OnFailure);
				}
				else if (onSuccess != null)
				{
					onSuccess();
				}
			}, OnFailure);
		}
		else if (playMode == GamePlayMode.UNIONMATCH)
		{
			GameHttpManager.Inst.Send(new HttpRequestGameRewards(), delegate(HttpResponseGameRewards response)
			{
				GameRewards = response;
				Debugger.Log("OnMatchGameRewards");
			}, onSuccess, OnFailure);
		}
		else if (playMode == GamePlayMode.SINGLEARENA)
		{
			GameHttpManager.Inst.Send(new HttpRequestGameRewards(), delegate(HttpResponseGameRewards response)
			{
				GameRewards = response;
				Debugger.Log("OnSingleArenaRewards");
			}, onSuccess, OnFailure);
		}
		else
		{
			GameHttpManager.Inst.Send(new HttpRequestGameRewards(), delegate(HttpResponseGameRewards response)
			{
				GameRewards = response;
				TryPreloadData();
				Debugger.Log("OnMatchGameRewards");
			}, onSuccess, OnFailure);
		}
	}

	/// <summary>
	/// Does nothing when preloading is disabled. The box list is fetched only outside battle royale
	/// and only for a positive BoxID; the daily medal award is fetched when medal info is missing
	/// or under 10 medals.
	/// </summary>
	private static void TryPreloadData()
	{
		if (!GamePreloadManager.Inst.DisablePreload)
		{
			if (!BattleRoyaleMode && LocalPlayerDatabase.BoxID > 0)
			{
				GamePreloadManager.Inst.Preload<HttpResponseBoxList>(new HttpRequestBoxList(), 60f);
			}
			if (LocalPlayerDatabase.DailyMedalsInfo == null || LocalPlayerDatabase.DailyMedalsInfo.dailyMedalNum < 10)
			{
				GamePreloadManager.Inst.Preload<HttpResponseDailyMedalAward>(new HttpRequestDailyMedalAward(), 60f);
			}
		}
	}

	/// <summary>
	/// Linear search of the game-over name list by role ID; logs an error and returns null when
	/// GameOver, its list or the ID is missing.
	/// </summary>
	public static NameInfo GetNameInfo(uint roleID)
	{
		if (GameOver != null && GameOver.allNameInfos != null)
		{
			for (int i = 0; i < GameOver.allNameInfos.Length; i++)
			{
				if (roleID == GameOver.allNameInfos[i].id)
				{
					return GameOver.allNameInfos[i];
				}
			}
		}
		Debugger.LogError("Cannot find " + roleID + " 's NameInfo");
		return null;
	}

	/// <summary>
	/// Only for a non-witness player in team mode while the game scene exists.
	/// </summary>
	public static void TrySaveTeamMember()
	{
		if (!TeamMode || WitnessMode || !(InGameScene.Inst != null))
		{
			return;
		}
		List<uint> list = new List<uint>();
		PlayerSummaryRankInfo[] array = GameOverRanks.lengthRanks;
		NameInfo nameInfo = GetNameInfo(InGameScene.Inst.PlayerID);
		if (nameInfo == null || array == null)
		{
			return;
		}
		for (int i = 0; i < array.Length; i++)
		{
			PlayerSummaryRankInfo playerSummaryRankInfo = array[i];
			NameInfo nameInfo2 = GetNameInfo(playerSummaryRankInfo.id);
			// A teammate is any other ranked player whose teamOrderID matches the local player's.
			if (nameInfo2 != null && nameInfo2.id != nameInfo.id && nameInfo2.teamOrderID == nameInfo.teamOrderID)
			{
				list.Add(playerSummaryRankInfo.id);
			}
		}
		// Nothing is saved when no teammate was found.
		if (list.Count > 0)
		{
			LocalPlayerDatabase.SaveRecentTeammatesLocal(list.ToArray());
		}
	}

	/// <summary>
	/// The default clears just the free flower count; passing false also drops the stored results,
	/// rewards and entry flags.
	/// </summary>
	public static void Reset(bool onlyFreeFlower = true)
	{
		GameOverFreeFlowerCnt = 0;
		if (!onlyFreeFlower)
		{
			DailyMedalCups.Clear();
			GuideRewards = null;
			GameOver = null;
			GameOverRanks = null;
			GameOverSelfRank = null;
			GameRewards = null;
			TeamGameOverRanks = null;
			TeamGameOverSummary = null;
			MatchGameOverSummary = null;
			GameOverRanks = null;
			GameOverSelfRank = null;
			AutoSwitchWitnessOn = false;
			EnteredGameFromMatch = false;
			EnteredGameFromInfinite = false;
		}
	}
}
