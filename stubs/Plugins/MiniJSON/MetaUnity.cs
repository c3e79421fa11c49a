// Stand-in for MetaUnity (namespace MiniJSON), the bridge from the game to the device's ad and analytics SDKs: the
// device can't be had here, so a call is logged with its arguments and does nothing else.
namespace MiniJSON
{
	public static class MetaUnity
	{
		public static void invokeMeta(int code, string json)
		{
			UnityEngine.Debug.Log("MetaUnity.invokeMeta(" + code + ", " + json + ")");
		}
	}
}
