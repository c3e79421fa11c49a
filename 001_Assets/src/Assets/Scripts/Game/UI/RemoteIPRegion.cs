using UnityEngine.UI;

// Shows a player's region: the area the player gave, or else the region of the player's IP.
public static class RemoteIPRegion
{
	public static void SetRegionText(Text text, string ip, string area)
	{
		if (!string.IsNullOrEmpty(area))
		{
			text.text = area;
			return;
		}
		text.text = string.Empty;
		if (string.IsNullOrEmpty(ip))
		{
			return;
		}
		RemoteIPRegionManager.Inst.Acquire(ip, delegate(RegionInfoSimply info)
		{
			if (text != null)
			{
				text.text = info.region;
			}
		});
	}
}
