// Stand-in for the native game core (SnakeCore): the scene it simulates for offline play
// (slithers, beans, views), moved a step on each UpdateScene.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public static partial class SnakeCore
{
	class Scene
	{
		public SceneParams Params;
		public System.Random Random;
		public Dictionary<uint, Slither> Slithers = new Dictionary<uint, Slither>();
		public Dictionary<ushort, Bean> Beans = new Dictionary<ushort, Bean>();
		public Dictionary<uint, View> Views = new Dictionary<uint, View>();
		public static double LastUpdateMs;

		const uint FirstAIID = 0xF0000000;
		const float MaxStep = 0.1f;
		const float DeadAIKeepTime = 5f;

		uint m_NextAIID = FirstAIID;
		uint m_NextViewID = 1;
		ushort m_NextBeanID = 1;
		float m_Time = -1f;

		public Scene(SceneParams param)
		{
			Params = param;
			if (Params.scoreScale <= 0f) Params.scoreScale = 100f;
			if (Params.linearSpeedNormal <= 0f) Params.linearSpeedNormal = 3f;
			if (Params.linearSpeedFast < Params.linearSpeedNormal) Params.linearSpeedFast = Params.linearSpeedNormal;
			Random = new System.Random(param.randSeed);
			FillBeans(int.MaxValue);
		}

		public Vector2 Center { get { return new Vector2(Params.radius, Params.radius); } }

		public uint NextAIID()
		{
			while (Slithers.ContainsKey(m_NextAIID)) ++m_NextAIID;
			return m_NextAIID++;
		}

		public Slither FindSlither(uint id)
		{
			Slither s;
			Slithers.TryGetValue(id, out s);
			return s;
		}

		public Slither AddSlither(uint id, bool ai, float score, uint skinID, Vector2 pos, Vector2 dir)
		{
			Slither s = new Slither(id, ai, skinID, Mathf.Max(score, Params.baseScore), pos, dir.sqrMagnitude > 0f ? dir.normalized : Vector2.right);
			s.Speed = Params.linearSpeedNormal;
			s.UpdateShape(VisualScore(s));
			Slithers[id] = s;
			return s;
		}

		public uint AddView(uint playerID)
		{
			View view = new View(m_NextViewID++, playerID);
			view.Spawned.AddRange(Beans.Keys);
			Views[view.ID] = view;
			return view.ID;
		}

		public float VisualScore(Slither s)
		{
			return s.Score * Params.scoreScale;
		}

		public List<Slither> Alive()
		{
			List<Slither> list = new List<Slither>();
			foreach (Slither s in Slithers.Values)
			{
				if (s.Alive) list.Add(s);
			}
			return list;
		}

		public List<Slither> Ranked()
		{
			List<Slither> list = Alive();
			list.Sort((a, b) => b.Score.CompareTo(a.Score));
			return list;
		}

		public void AddBean(Vector2 pos, float value)
		{
			if (Beans.Count >= ushort.MaxValue - 1) return;
			while (m_NextBeanID == 0 || Beans.ContainsKey(m_NextBeanID)) ++m_NextBeanID;
			Bean bean = new Bean(m_NextBeanID++, pos, Mathf.Clamp(value, 0f, 12f));
			Beans[bean.ID] = bean;
			foreach (View view in Views.Values) view.Spawned.Add(bean.ID);
		}

		public void RemoveAllBeans()
		{
			foreach (View view in Views.Values) view.RemovedBeans.AddRange(Beans.Keys);
			Beans.Clear();
		}

		Vector2 RandomInCircle(Vector2 center, float radius)
		{
			double a = Random.NextDouble() * Math.PI * 2.0;
			float r = radius * (float)Math.Sqrt(Random.NextDouble());
			return center + new Vector2((float)Math.Cos(a) * r, (float)Math.Sin(a) * r);
		}

		void FillBeans(int maxAdd)
		{
			int missing = Math.Min((int)Params.initialBeanCount - Beans.Count, maxAdd);
			for (int i = 0; i < missing; ++i)
			{
				float value = Params.initialBeanMin + (float)Random.NextDouble() * (Params.initialBeanMax - Params.initialBeanMin);
				AddBean(RandomInCircle(Center, Params.radius * 0.95f), value);
			}
		}

		public Vector2 FindBestFit(float emptySize, int tryFitCount, bool boundary, Vector2 center)
		{
			Vector2 best = Center;
			float bestDist = -1f;
			for (int i = 0; i < Math.Max(tryFitCount, 1); ++i)
			{
				Vector2 pos;
				if (center != Vector2.zero)
				{
					pos = RandomInCircle(center, emptySize * 2f);
				}
				else if (boundary)
				{
					double a = Random.NextDouble() * Math.PI * 2.0;
					float r = Params.radius * (0.6f + 0.25f * (float)Random.NextDouble());
					pos = Center + new Vector2((float)Math.Cos(a) * r, (float)Math.Sin(a) * r);
				}
				else
				{
					pos = RandomInCircle(Center, Params.radius * 0.6f);
				}
				if ((pos - Center).magnitude > Params.radius * 0.9f)
				{
					pos = Center + (pos - Center).normalized * Params.radius * 0.9f;
				}
				float dist = NearestBody(pos, 0);
				if (dist >= emptySize) return pos;
				if (dist > bestDist)
				{
					bestDist = dist;
					best = pos;
				}
			}
			return best;
		}

		float NearestBody(Vector2 pos, uint exceptID)
		{
			float nearest = float.MaxValue;
			foreach (Slither s in Slithers.Values)
			{
				if (!s.Alive || s.ID == exceptID) continue;
				foreach (Vector2 p in s.Points)
				{
					nearest = Mathf.Min(nearest, (p - pos).magnitude - s.Width * 0.5f);
				}
			}
			return nearest;
		}

		public void Update(float time)
		{
			Stopwatch watch = Stopwatch.StartNew();
			float dt = m_Time < 0f ? 0f : Mathf.Clamp(time - m_Time, 0f, MaxStep);
			m_Time = time;

			List<Slither> alive = Alive();
			foreach (Slither s in alive)
			{
				if (s.IsAI) Think(s);
				Move(s, dt);
			}
			foreach (Slither s in alive) Devour(s);
			foreach (Slither s in alive) Collide(s);

			List<uint> gone = new List<uint>();
			foreach (Slither s in Slithers.Values)
			{
				if (s.IsAI && !s.Alive && m_Time - s.DeathTime > DeadAIKeepTime) gone.Add(s.ID);
			}
			foreach (uint id in gone) Slithers.Remove(id);

			FillBeans(Math.Max(Params.compensateBeanCount, 1) * 10);
			LastUpdateMs = watch.Elapsed.TotalMilliseconds;
		}

		void Think(Slither s)
		{
			s.ThinkTimer -= Mathf.Max(m_Time - s.LastThink, 0f);
			s.LastThink = m_Time;
			if (s.ThinkTimer > 0f) return;
			s.ThinkTimer = Mathf.Lerp(Mathf.Max(s.AI.minThinkInterval, 0.05f), Mathf.Max(s.AI.maxThinkInterval, 0.05f), (float)Random.NextDouble());

			Vector2 toCenter = Center - s.Head;
			float ahead = Mathf.Max(s.AI.aHeadDist, 2f);
			if ((s.Head + s.Dir * ahead - Center).magnitude > Params.radius * 0.9f)
			{
				s.TargetDir = toCenter.normalized;
				s.Accelarating = false;
				return;
			}

			Bean nearest = null;
			float nearestDist = Mathf.Max(s.AI.findBeanDist, 5f);
			foreach (Bean bean in Beans.Values)
			{
				float d = (bean.Pos - s.Head).magnitude;
				if (d < nearestDist)
				{
					nearestDist = d;
					nearest = bean;
				}
			}
			if (nearest != null)
			{
				s.TargetDir = (nearest.Pos - s.Head).normalized;
			}
			else
			{
				double a = Random.NextDouble() * Math.PI * 2.0;
				s.TargetDir = new Vector2((float)Math.Cos(a), (float)Math.Sin(a));
			}
			s.Accelarating = VisualScore(s) > Params.aiAccelarateMinScore && Random.NextDouble() < s.AI.agressive * 0.1f;
		}

		void Move(Slither s, float dt)
		{
			bool fast = s.Accelarating && VisualScore(s) > Params.aiAccelarateMinScore;
			float target = fast ? Params.linearSpeedFast : Params.linearSpeedNormal;
			float accel = target > s.Speed ? Params.linearAccelartion : Params.linearDeccelartion;
			s.Speed = Mathf.MoveTowards(s.Speed, target, Mathf.Max(accel, 1f) * dt);
			if (fast)
			{
				s.AccelarateTime += dt;
				float interval = Mathf.Max(Params.accelarateScoreInterval, 0.05f);
				while (s.AccelarateTime >= interval)
				{
					s.AccelarateTime -= interval;
					s.Score = Mathf.Max(s.Score - Params.accelarateScoreLost * Params.accelarateScoreRatio / Params.scoreScale, Params.baseScore);
				}
			}

			float turn = (fast ? 3f : 2f) / Mathf.Max(s.Width, 0.1f) * dt;
			s.Dir = RotateTowards(s.Dir, s.TargetDir, turn);
			s.Move(s.Dir * s.Speed * dt);
			s.UpdateShape(VisualScore(s));
		}

		static Vector2 RotateTowards(Vector2 from, Vector2 to, float maxAngle)
		{
			float a = Mathf.Atan2(from.y, from.x);
			float b = Mathf.Atan2(to.y, to.x);
			float delta = Mathf.DeltaAngle(a * Mathf.Rad2Deg, b * Mathf.Rad2Deg) * Mathf.Deg2Rad;
			a += Mathf.Clamp(delta, -maxAngle, maxAngle);
			return new Vector2(Mathf.Cos(a), Mathf.Sin(a));
		}

		void Devour(Slither s)
		{
			if (!s.Alive) return;
			float reach = Params.devourBase + s.Width * Mathf.Max(Params.devourScale, 0.5f);
			List<Bean> eaten = null;
			foreach (Bean bean in Beans.Values)
			{
				if ((bean.Pos - s.Head).sqrMagnitude <= reach * reach)
				{
					if (eaten == null) eaten = new List<Bean>();
					eaten.Add(bean);
				}
			}
			if (eaten == null) return;
			foreach (Bean bean in eaten)
			{
				Beans.Remove(bean.ID);
				s.Score += bean.Value / Params.scoreScale;
				foreach (View view in Views.Values)
				{
					view.EatenBeans.Add(bean.ID);
					view.EatenBy.Add(s.ID);
				}
			}
			s.UpdateShape(VisualScore(s));
		}

		void Collide(Slither s)
		{
			if (!s.Alive) return;
			if ((s.Head - Center).magnitude > Params.radius)
			{
				Kill(s, null);
				return;
			}
			float threshold = Params.collisionThreshold > 0f ? Params.collisionThreshold : 0.8f;
			foreach (Slither other in Slithers.Values)
			{
				if (other == s || !other.Alive) continue;
				float hit = (s.Width + other.Width) * 0.5f * threshold;
				foreach (Vector2 p in other.Points)
				{
					if ((p - s.Head).sqrMagnitude < hit * hit)
					{
						Kill(s, other);
						return;
					}
				}
			}
		}

		void Kill(Slither s, Slither killer)
		{
			s.Alive = false;
			s.DeathTime = m_Time;
			s.ContinueKill = 0;
			s.LastKillerID = killer != null ? killer.ID : 0;
			if (killer != null)
			{
				++killer.TotalKill;
				++killer.ContinueKill;
			}

			// The body falls apart into beans worth a part of its score.
			int count = Mathf.Clamp(s.Points.Count / 2, 1, Math.Max(Params.killBeanMaxPoint, 1));
			float percent = Params.dieScorePercent > 0f ? Params.dieScorePercent : 0.5f;
			float value = Mathf.Max(VisualScore(s) * percent / count, Params.initialBeanMin);
			for (int i = 0; i < count; ++i)
			{
				Vector2 p = s.Points[i * s.Points.Count / count];
				if ((p - Center).magnitude < Params.radius) AddBean(RandomInCircle(p, s.Width), value);
			}
		}
	}
}
