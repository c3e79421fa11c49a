// Stand-in for the native game core (SnakeCore): a slither of the offline scene, its points head first.
using System.Collections.Generic;
using UnityEngine;

public static partial class SnakeCore
{
	class Slither
	{
		public uint ID;
		public bool IsAI;
		public AIParams AI;
		public uint SkinID;
		public float Score;
		public bool Alive = true;
		public uint LastKillerID;
		public int TotalKill;
		public int ContinueKill;
		public Vector2 Dir;
		public Vector2 TargetDir;
		public bool Accelarating;
		public float Speed;
		public float AccelarateTime;
		public float ThinkTimer;
		public float LastThink;
		public float DeathTime;
		public float Width;
		public float Length;
		public List<Vector2> Points = new List<Vector2>();

		const float Spacing = 0.3f;

		public Slither(uint id, bool ai, uint skinID, float score, Vector2 pos, Vector2 dir)
		{
			ID = id;
			IsAI = ai;
			SkinID = skinID;
			Score = score;
			Dir = dir;
			TargetDir = dir;
			Points.Add(pos);
		}

		public Vector2 Head { get { return Points[0]; } }

		public Vector2 Velocity { get { return Dir * Speed; } }

		public void SetAI(AIParams param)
		{
			AI = param;
			IsAI = true;
		}

		// Longer and wider as the score grows; the body keeps the length the score gives.
		public void UpdateShape(float visualScore)
		{
			float s = Mathf.Max(visualScore, 0f);
			Width = Mathf.Min(0.6f + 0.03f * Mathf.Sqrt(s), 2.5f);
			Length = Mathf.Min(3f + 0.05f * s, 60f);
			int count = Mathf.Max(2, Mathf.CeilToInt(Length / Spacing));
			while (Points.Count < count)
			{
				Vector2 tail = Points[Points.Count - 1];
				Vector2 back = Points.Count > 1 ? (tail - Points[Points.Count - 2]).normalized : -Dir;
				Points.Add(tail + back * Spacing);
			}
			if (Points.Count > count) Points.RemoveRange(count, Points.Count - count);
		}

		// The head moves by delta; each point follows the one before it at the spacing.
		public void Move(Vector2 delta)
		{
			Points[0] = Points[0] + delta;
			for (int i = 1; i < Points.Count; ++i)
			{
				Vector2 offset = Points[i] - Points[i - 1];
				float d = offset.magnitude;
				if (d > Spacing) Points[i] = Points[i - 1] + offset / d * Spacing;
			}
		}
	}

	class Bean
	{
		public ushort ID;
		public Vector2 Pos;
		public float Value;

		public Bean(ushort id, Vector2 pos, float value)
		{
			ID = id;
			Pos = pos;
			Value = value;
		}
	}

	// What a player's view has been told: the slithers it knows and the bean changes not yet queried.
	class View
	{
		public uint ID;
		public uint PlayerID;
		public HashSet<uint> Known = new HashSet<uint>();
		public List<ushort> Spawned = new List<ushort>();
		public List<ushort> EatenBeans = new List<ushort>();
		public List<uint> EatenBy = new List<uint>();
		public List<ushort> RemovedBeans = new List<ushort>();

		public View(uint id, uint playerID)
		{
			ID = id;
			PlayerID = playerID;
		}
	}
}
