/*
 * A request with a startIndex under id 30561; its response lists WishingTreeFriend entries holding
 * public info, a uint roleID, a level and a status.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30561)]
	public class HttpRequestWishingTreeFriends : HttpRequestCommon<HttpResponseWishingTreeFriends>
	{
		public int startIndex;
	}

	public class HttpResponseWishingTreeFriends : HttpResponseBase
	{
		public WishingTreeFriend[] friends;
	}

	[Serializable]
	public class WishingTreeFriend
	{
		public PlayerPublicInfo player;
		public uint roleID;
		public int level;
		public int status;
	}
}
