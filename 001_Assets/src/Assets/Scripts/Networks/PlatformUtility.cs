// The store's rating prompt of iOS. Here there is no store to ask: nothing is shown.
public static class PlatformUtility
{
	/// <summary>
	/// It does nothing on every platform, so callers need no platform check.
	/// </summary>
	public static void SetIosStoreStar()
	{
	}
}
