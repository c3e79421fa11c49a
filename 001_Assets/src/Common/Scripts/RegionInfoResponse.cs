using System;

// The IP region service's JSON answer (RemoteIPRegionManager).
[Serializable]
public class RegionInfoResponse
{
	public int code;

	public RegionInfo data;
}
