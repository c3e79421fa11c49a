// An IP's region as the game keeps it: its name and the province and city ids.
public class RegionInfoSimply
{
	public string region;

	public string provinceID;

	public string cityID;

	public RegionInfoSimply(string region, string provinceID, string cityID)
	{
		this.region = region;
		this.provinceID = provinceID;
		this.cityID = cityID;
	}
}
