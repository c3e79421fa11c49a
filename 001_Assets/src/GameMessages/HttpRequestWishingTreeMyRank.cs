/*
 * A field-less request under id 30569; its response holds a single int, myRank.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30569)]
	public class HttpRequestWishingTreeMyRank : HttpRequestCommon<HttpResponseWishingTreeMyRank>
	{
	}

	public class HttpResponseWishingTreeMyRank : HttpResponseBase
	{
		public int myRank;
	}
}
