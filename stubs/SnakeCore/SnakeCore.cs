// Stand-in for the native game core (SnakeCore) that LocalServerSP drives in offline play.
// A plain in-process scene: snakes (the player's and AI) that move by heading and turn input, beans that
// lengthen them when eaten, a head-on-body or border collision that kills; the Query*Data calls write the
// scene's state into the caller's buffer in the LightNet binary layout of the Rpc the caller decodes it as.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SnakeCore
{
	public struct AIParams
	{
		public float agile;
		public float agressive;
		public float aHeadDist;
		public float avoidRadius;
		public int configID;
		public float desperateFactor;
		public float findBeanDist;
		public float eatBeanFactor;
		public float maxThinkInterval;
		public float minThinkInterval;
		public float maxWanderInterval;
		public float minWanderInterval;
	}

	public struct SceneParams
	{
		public float radius;
		public float physicsTimeStep;
		public float frameStep;
		public float collisionThreshold;
		public float initialBeanSigma;
		public float initialBeanMin;
		public float initialBeanMax;
		public uint initialBeanCount;
		public float accelarateScoreInterval;
		public float accelarateScoreLost;
		public float accelarateScoreRatio;
		public float baseScore;
		public float scoreScale;
		public float scoreVisualScale;
		public float devourBase;
		public float devourScale;
		public float devourDegree;
		public float dieScoreBase;
		public float dieScoreCountRatio;
		public float dieScorePercent;
		public float dieScoreRandOffset;
		public float dieScoreVisualScale;
		public int headTestStart;
		public float headTestEndFactor;
		public float linearAccelartion;
		public float linearDeccelartion;
		public float linearSpeedNormal;
		public float linearSpeedFast;
		public int killBeanCount;
		public int killBeanMaxPoint;
		public float killBeanScoreRatio;
		public int compensateBeanCount;
		public float compensateBeanThreshold;
		public float compensateBeanDistance;
		public float compensateBeanRadius;
		public float compensateBeanInterval;
		public float aiAccelarateMinScore;
		public float aiKillMinScore;
		public int randSeed;
		// Sampled curve keys (Vector2 arrays) and their counts; the stand-in uses plain formulas instead.
		public IntPtr scoreLength;
		public uint scoreLengthCount;
		public IntPtr scoreWidth;
		public uint scoreWidthCount;
		public IntPtr widthView;
		public uint widthViewCount;
		public IntPtr widthRotateNormal;
		public uint widthRotateNormalCount;
		public IntPtr widthRotateFast;
		public uint widthRotateFastCount;
	}

	public struct SlitherInfo
	{
		public Vector2 head;
		public uint lastKillerID;
	}

	public struct SceneAdjustableParams
	{
		public uint initialBeanCount;
		public float compensateBeanThreshold;
	}

	static Dictionary<uint, Scene> s_Scenes = new Dictionary<uint, Scene>();
	static uint s_NextSceneID = 1;

	static Scene Find(uint sceneID)
	{
		Scene scene;
		s_Scenes.TryGetValue(sceneID, out scene);
		return scene;
	}

	public static void Initialize()
	{
	}

	public static void UnLoad()
	{
		s_Scenes.Clear();
	}

	public static uint CreateScene(SceneParams param)
	{
		uint id = s_NextSceneID++;
		s_Scenes[id] = new Scene(param);
		return id;
	}

	public static void DeleteScene(uint sceneID)
	{
		s_Scenes.Remove(sceneID);
	}

	public static void UpdateScene(uint sceneID, float time)
	{
		Scene scene = Find(sceneID);
		if (scene != null) scene.Update(time);
	}

	public static void AdjustSceneParams(uint sceneID, SceneAdjustableParams param)
	{
		Scene scene = Find(sceneID);
		if (scene == null) return;
		scene.Params.initialBeanCount = param.initialBeanCount;
		scene.Params.compensateBeanThreshold = param.compensateBeanThreshold;
	}

	public static uint CreateSlitherPlayer(uint sceneID, uint playerID, float initialScore, uint skinID, Vector2 pos, Vector2 dir)
	{
		Scene scene = Find(sceneID);
		if (scene == null) return 0;
		scene.AddSlither(playerID, false, initialScore, skinID, pos, dir);
		return playerID;
	}

	public static uint CreateSlitherAI(uint sceneID, float initialScore, uint skinID, AIParams param, Vector2 pos, Vector2 dir)
	{
		Scene scene = Find(sceneID);
		if (scene == null) return 0;
		Slither s = scene.AddSlither(scene.NextAIID(), true, initialScore, skinID, pos, dir);
		s.SetAI(param);
		return s.ID;
	}

	public static void SetSlitherAI(uint sceneID, uint slitherID, AIParams param)
	{
		Scene scene = Find(sceneID);
		Slither s = scene != null ? scene.FindSlither(slitherID) : null;
		if (s != null) s.SetAI(param);
	}

	public static void SetSlitherPlayerCmd(uint sceneID, uint playerID, Vector2 turnDir, bool accelarating)
	{
		Scene scene = Find(sceneID);
		Slither s = scene != null ? scene.FindSlither(playerID) : null;
		if (s == null) return;
		if (turnDir.sqrMagnitude > 0f) s.TargetDir = turnDir.normalized;
		s.Accelarating = accelarating;
	}

	public static bool IsPlayerAlive(uint sceneID, uint playerID)
	{
		Scene scene = Find(sceneID);
		Slither s = scene != null ? scene.FindSlither(playerID) : null;
		return s != null && s.Alive;
	}

	public static bool GetSlitherInfo(uint sceneID, uint slitherID, out SlitherInfo info)
	{
		info = new SlitherInfo();
		Scene scene = Find(sceneID);
		Slither s = scene != null ? scene.FindSlither(slitherID) : null;
		if (s == null) return false;
		info.head = s.Head;
		info.lastKillerID = s.LastKillerID;
		return true;
	}

	public static void DeleteAllSlithers(uint sceneID)
	{
		Scene scene = Find(sceneID);
		if (scene != null) scene.Slithers.Clear();
	}

	public static void GenerateBean(uint sceneID, Vector2 pos, float minValue, float maxValue)
	{
		Scene scene = Find(sceneID);
		if (scene != null) scene.AddBean(pos, minValue + (float)scene.Random.NextDouble() * (maxValue - minValue));
	}

	public static void DeleteAllBeans(uint sceneID)
	{
		Scene scene = Find(sceneID);
		if (scene != null) scene.RemoveAllBeans();
	}

	public static int GetBeanCount(uint sceneID)
	{
		Scene scene = Find(sceneID);
		return scene != null ? scene.Beans.Count : 0;
	}

	public static int GetAICount(uint sceneID)
	{
		Scene scene = Find(sceneID);
		if (scene == null) return 0;
		int count = 0;
		foreach (Slither s in scene.Slithers.Values)
		{
			if (s.IsAI && s.Alive) ++count;
		}
		return count;
	}

	public static void QueryAIInfo(uint sceneID, int configID, out int leadCount, out int tailCount)
	{
		leadCount = 0;
		tailCount = 0;
		Scene scene = Find(sceneID);
		if (scene == null) return;
		List<Slither> ranked = scene.Ranked();
		for (int i = 0; i < ranked.Count; ++i)
		{
			if (!ranked[i].IsAI || ranked[i].AI.configID != configID) continue;
			if (i < 10) ++leadCount; else ++tailCount;
		}
	}

	public static string QueryPerformanceStat()
	{
		return string.Format("Core Update:{0:N2}ms\n", Scene.LastUpdateMs);
	}

	public static void FindBestFitPosition(uint sceneID, float emptySize, int tryFitCount, bool boundary, Vector2 center, out Vector2 pos)
	{
		Scene scene = Find(sceneID);
		pos = center;
		if (scene != null) pos = scene.FindBestFit(emptySize, tryFitCount, boundary, center);
	}

	public static uint CreateView(uint sceneID, uint playerID)
	{
		Scene scene = Find(sceneID);
		return scene != null ? scene.AddView(playerID) : 0;
	}

	public static void DeleteView(uint sceneID, uint viewID)
	{
		Scene scene = Find(sceneID);
		if (scene != null) scene.Views.Remove(viewID);
	}

	static View FindView(uint sceneID, uint viewID, out Scene scene)
	{
		scene = Find(sceneID);
		View view;
		if (scene == null || !scene.Views.TryGetValue(viewID, out view)) return null;
		return view;
	}

	// RpcSlitherBirthDeathSync: slithers that entered (1) or left (2) the view since the last query.
	public static int QueryPlayerBirthDeath(uint sceneID, uint viewID, byte[] buffer, uint size)
	{
		Scene scene;
		View view = FindView(sceneID, viewID, out scene);
		if (view == null) return 0;
		List<uint> births = new List<uint>();
		List<uint> deaths = new List<uint>();
		foreach (Slither s in scene.Slithers.Values)
		{
			if (s.Alive && !view.Known.Contains(s.ID)) births.Add(s.ID);
		}
		foreach (uint id in view.Known)
		{
			Slither s = scene.FindSlither(id);
			if (s == null || !s.Alive) deaths.Add(id);
		}
		if (births.Count + deaths.Count == 0) return 0;
		// The view's own player comes first, so the first message names it.
		births.Sort((a, b) => (b == view.PlayerID).CompareTo(a == view.PlayerID));
		int count = Math.Min(births.Count + deaths.Count, 255);
		Packer p = new Packer(buffer);
		p.Byte((byte)count);
		for (int i = 0; i < count; ++i)
		{
			bool birth = i < births.Count;
			uint id = birth ? births[i] : deaths[i - births.Count];
			p.Byte((byte)(birth ? 1 : 2));
			p.UInt(id);
			if (birth) view.Known.Add(id); else view.Known.Remove(id);
		}
		return p.Length;
	}

	// RpcSlitherHeadSync: SlitherHeadInfo of each slither alive.
	public static int QueryPlayerHeadSyncData(uint sceneID, uint viewID, byte[] buffer, uint size)
	{
		Scene scene;
		View view = FindView(sceneID, viewID, out scene);
		if (view == null) return 0;
		List<Slither> alive = scene.Alive();
		if (alive.Count == 0) return 0;
		Packer p = new Packer(buffer);
		p.UShort((ushort)alive.Count);
		foreach (Slither s in alive)
		{
			p.UInt(s.ID);
			p.Int16Packed(s.Velocity.x, 10f);
			p.Int16Packed(s.Velocity.y, 10f);
			p.UInt16Packed(s.Head.x, 200f);
			p.UInt16Packed(s.Head.y, 200f);
			p.Float(s.Length);
			p.UInt16Packed(s.Width, 20f);
		}
		return p.Length;
	}

	// RpcSlitherBodySync: the points of each slither alive, head first.
	public static int QueryPlayerBodySyncData(uint sceneID, uint viewID, byte[] buffer, uint size)
	{
		Scene scene;
		View view = FindView(sceneID, viewID, out scene);
		if (view == null) return 0;
		List<Slither> alive = scene.Alive();
		if (alive.Count == 0) return 0;
		Packer p = new Packer(buffer);
		p.UShort((ushort)alive.Count);
		foreach (Slither s in alive)
		{
			p.UInt(s.ID);
			p.UShort((ushort)s.Points.Count);
			foreach (Vector2 point in s.Points)
			{
				p.UInt16Packed(point.x, 200f);
				p.UInt16Packed(point.y, 200f);
			}
		}
		return p.Length;
	}

	// RpcPlayerInfoSync: the view player's rank, kills and score.
	public static int QueryPlayerInfoSyncData(uint sceneID, uint viewID, byte[] buffer, uint size)
	{
		Scene scene;
		View view = FindView(sceneID, viewID, out scene);
		if (view == null) return 0;
		Slither player = scene.FindSlither(view.PlayerID);
		if (player == null) return 0;
		Packer p = new Packer(buffer);
		p.UShort((ushort)(scene.Ranked().IndexOf(player) + 1));
		p.Short((short)player.ContinueKill);
		p.Short((short)player.TotalKill);
		p.Float(scene.VisualScore(player));
		return p.Length;
	}

	// RpcBeanSpawned: beans spawned since the last query (all beans, for a new view).
	public static int QueryPlayerBeanSpawnData(uint sceneID, uint viewID, byte[] buffer, uint size)
	{
		Scene scene;
		View view = FindView(sceneID, viewID, out scene);
		if (view == null) return 0;
		List<Bean> beans = new List<Bean>();
		foreach (ushort id in view.Spawned)
		{
			Bean bean;
			if (scene.Beans.TryGetValue(id, out bean)) beans.Add(bean);
		}
		view.Spawned.Clear();
		if (beans.Count == 0) return 0;
		return WriteBeans(buffer, beans);
	}

	// RpcBeanRefresh: every bean.
	public static int QueryPlayerBeanRefreshData(uint sceneID, uint viewID, byte[] buffer, uint size)
	{
		Scene scene;
		View view = FindView(sceneID, viewID, out scene);
		if (view == null || scene.Beans.Count == 0) return 0;
		return WriteBeans(buffer, new List<Bean>(scene.Beans.Values));
	}

	static int WriteBeans(byte[] buffer, List<Bean> beans)
	{
		int count = Math.Min(beans.Count, ushort.MaxValue);
		Packer p = new Packer(buffer);
		p.UShort((ushort)count);
		for (int i = 0; i < count; ++i)
		{
			p.UShort(beans[i].ID);
			p.UInt16Packed(beans[i].Pos.x, 200f);
			p.UInt16Packed(beans[i].Pos.y, 200f);
			p.UInt16Packed(beans[i].Value, 10f);
		}
		return p.Length;
	}

	// RpcBeanDevoured: beans eaten by a slither (kill true, with the eater's id) or removed (kill false).
	public static int QueryPlayerBeanDevouredData(uint sceneID, uint viewID, bool kill, byte[] buffer, uint size)
	{
		Scene scene;
		View view = FindView(sceneID, viewID, out scene);
		if (view == null) return 0;
		List<ushort> ids = kill ? view.EatenBeans : view.RemovedBeans;
		List<uint> slithers = kill ? view.EatenBy : null;
		if (ids.Count == 0) return 0;
		int count = Math.Min(ids.Count, ushort.MaxValue);
		Packer p = new Packer(buffer);
		p.Bool(kill);
		p.UShort((ushort)count);
		for (int i = 0; i < count; ++i) p.UShort(ids[i]);
		p.UShort((ushort)count);
		for (int i = 0; i < count; ++i) p.UInt(slithers != null ? slithers[i] : 0);
		ids.Clear();
		if (slithers != null) slithers.Clear();
		return p.Length;
	}

	// RpcRankSync: the top slithers by score and the number alive.
	public static int QueryRankSyncData(uint sceneID, uint rankCount, byte[] buffer, uint size)
	{
		Scene scene = Find(sceneID);
		if (scene == null) return 0;
		List<Slither> ranked = scene.Ranked();
		if (ranked.Count == 0) return 0;
		int count = (int)Math.Min((uint)ranked.Count, rankCount);
		Packer p = new Packer(buffer);
		p.UShort((ushort)count);
		for (int i = 0; i < count; ++i)
		{
			p.UInt(ranked[i].ID);
			p.Float(scene.VisualScore(ranked[i]));
			p.Int(1);
			p.UShort(1);
		}
		p.Int(ranked.Count);
		return p.Length;
	}

	// RpcMiniMapSync: the heads of the top slithers; no teams or fly beans offline.
	public static int QueryMiniMapSyncData(uint sceneID, uint count, byte[] buffer, uint size)
	{
		Scene scene = Find(sceneID);
		if (scene == null) return 0;
		List<Slither> ranked = scene.Ranked();
		int n = (int)Math.Min((uint)ranked.Count, count);
		Packer p = new Packer(buffer);
		p.UShort((ushort)n);
		for (int i = 0; i < n; ++i)
		{
			p.UInt(ranked[i].ID);
			p.Float(ranked[i].Head.x);
			p.Float(ranked[i].Head.y);
			p.Short((short)ranked[i].TotalKill);
		}
		for (int i = 0; i < 5; ++i) p.UShort(0);
		return p.Length;
	}
}
