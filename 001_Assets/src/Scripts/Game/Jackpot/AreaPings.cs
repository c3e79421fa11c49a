/*
 * Starts one Ping per configured area on first use and keeps those pings. FindBestAreaID picks the
 * lowest time among the pings that have already finished with a time.
 */
using System.Collections.Generic;
using GameMessages;
using UnityEngine;

// The game areas of the settings (LocalPlayerDatabase.Settings.areaIPs), pinged once; the best is the one that
// answered fastest.
public static class AreaPings
{
	private static Dictionary<int, Ping> s_Pings;

	private static void StartPings()
	{
		if (s_Pings != null || LocalPlayerDatabase.Settings == null || LocalPlayerDatabase.Settings.areaIPs == null)
		{
			return;
		}
		s_Pings = new Dictionary<int, Ping>();
		AreaIP[] areas = LocalPlayerDatabase.Settings.areaIPs;
		for (int i = 0; i < areas.Length; i++)
		{
			// If an areaID repeats, only the last ping for it is kept.
			s_Pings[areas[i].areaID] = new Ping(areas[i].ip);
		}
	}

	public static int FindBestAreaID()
	{
		StartPings();
		// 0 stands for no answer yet, and HasBestAreaID relies on that.
		int best = 0;
		int bestTime = int.MaxValue;
		if (s_Pings != null)
		{
			foreach (KeyValuePair<int, Ping> pair in s_Pings)
			{
				// Unfinished pings and negative times are skipped; on a tie, the first one seen is
				// kept.
				if (pair.Value.isDone && pair.Value.time >= 0 && pair.Value.time < bestTime)
				{
					best = pair.Key;
					bestTime = pair.Value.time;
				}
			}
		}
		return best;
	}

	public static bool HasBestAreaID()
	{
		return FindBestAreaID() != 0;
	}

	public static AreaIP FindAreaIP(int areaID)
	{
		if (LocalPlayerDatabase.Settings == null || LocalPlayerDatabase.Settings.areaIPs == null)
		{
			return null;
		}
		AreaIP[] areas = LocalPlayerDatabase.Settings.areaIPs;
		for (int i = 0; i < areas.Length; i++)
		{
			if (areas[i].areaID == areaID)
			{
				return areas[i];
			}
		}
		return null;
	}
}
