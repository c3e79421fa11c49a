// Stand-in for the union chat's relay channel: the answer to the union chat's server request names a channel of
// its own (1), apart from the area channel (0) the public chat's answer names, so that the relay keeps their lines apart.
namespace GameServer
{
	static class UnionChat
	{
		public static void Apply(string request, object response)
		{
			if (request == "HttpRequestIRCUnionServer")
			{
				GameTypes.Set(response, "channelID", 1);
			}
		}
	}
}
