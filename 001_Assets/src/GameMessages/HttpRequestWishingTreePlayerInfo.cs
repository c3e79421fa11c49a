/*
 * A field-less request under id 30560; its response reports seed, harvest, helpTimes and
 * stealTimes as ints.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30560)]
	public class HttpRequestWishingTreePlayerInfo : HttpRequestCommon<HttpResponseWishingTreePlayerInfo>
	{
	}

	public class HttpResponseWishingTreePlayerInfo : HttpResponseBase
	{
		public int seed;
		public int harvest;
		public int helpTimes;
		public int stealTimes;
	}
}
