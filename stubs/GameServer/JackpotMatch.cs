// Stand-in for the jackpot match server's matching: the players who entered a jackpot level wait together; the
// third heartbeat of one (the client beats at once on entering, then every 10 s: 20 s in, past the skills' draw
// and the time the cancel button shows) matches all who wait at that level, each told the partners (role, info,
// beans) in a match-success message. A cancel or a lost connection leaves the queue.
using System;
using System.Collections.Generic;

namespace GameServer
{
	static class JackpotMatch
	{
		const int BeatsToMatch = 3;

		class Waiting
		{
			public object Peer;
			public Action<object> Send;
			public int Level;
			public uint RoleID;
			public object Info;
			public double SugarBean;
			public int Beats;
		}

		static readonly List<Waiting> s_Waiting = new List<Waiting>();

		public static void Enter(object peer, object msg, Action<object> send)
		{
			lock (s_Waiting)
			{
				Leave(peer);
				s_Waiting.Add(new Waiting
				{
					Peer = peer,
					Send = send,
					Level = GameTypes.Get<int>(msg, "jackpotLevel"),
					RoleID = GameTypes.Get<uint>(msg, "roleID"),
					Info = GameTypes.GetObject(msg, "info"),
					SugarBean = GameTypes.Get<double>(msg, "sugarBean"),
				});
			}
		}

		public static void Leave(object peer)
		{
			lock (s_Waiting)
			{
				s_Waiting.RemoveAll(w => w.Peer == peer);
			}
		}

		public static void HeartBeat(object peer)
		{
			lock (s_Waiting)
			{
				Waiting beating = s_Waiting.Find(w => w.Peer == peer);
				if (beating == null || ++beating.Beats < BeatsToMatch)
				{
					return;
				}
				List<Waiting> matched = s_Waiting.FindAll(w => w.Level == beating.Level);
				s_Waiting.RemoveAll(w => w.Level == beating.Level);
				object success = GameTypes.Make("RpcJackpotMatchSuccess");
				Type partnerType = success.GetType().GetField("partners").FieldType.GetElementType();
				Array partners = Array.CreateInstance(partnerType, matched.Count);
				for (int i = 0; i < matched.Count; i++)
				{
					object partner = GameTypes.New(partnerType, 0);
					GameTypes.Set(partner, "roleID", matched[i].RoleID);
					GameTypes.Set(partner, "sugarBean", matched[i].SugarBean);
					if (matched[i].Info != null)
					{
						partnerType.GetField("publicInfo").SetValue(partner, matched[i].Info);
					}
					partners.SetValue(partner, i);
				}
				success.GetType().GetField("partners").SetValue(success, partners);
				foreach (Waiting w in matched)
				{
					w.Send(success);
				}
			}
		}
	}
}
