/*
 * Sends a name string under id 30568; its response returns one WishingTreeFriend plus an int rank.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30568)]
	public class HttpRequestWishingTreeSearchFriend : HttpRequestCommon<HttpResponseWishingTreeSearchFriend>
	{
		public string name;
	}

	public class HttpResponseWishingTreeSearchFriend : HttpResponseBase
	{
		public WishingTreeFriend friend;
		public int rank;
	}
}
