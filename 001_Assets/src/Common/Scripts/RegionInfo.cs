using System;

// A region as the IP region service answers it in JSON (RemoteIPRegionManager).
[Serializable]
public class RegionInfo
{
	public string country;

	public string country_id;

	public string region;

	public string region_id;

	public int city_id;
}
