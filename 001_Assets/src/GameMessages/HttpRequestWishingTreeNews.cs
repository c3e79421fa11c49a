/*
 * A field-less request under id 30563; its response lists WishingTreeNew entries, each with public
 * info, a uint roleID, a type and a time.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30563)]
	public class HttpRequestWishingTreeNews : HttpRequestCommon<HttpResponseWishingTreeNews>
	{
	}

	public class HttpResponseWishingTreeNews : HttpResponseBase
	{
		public WishingTreeNew[] wishingTreeNews;
	}

	[Serializable]
	public class WishingTreeNew
	{
		public PlayerPublicInfo publicInfo;
		public uint roleID;
		public int type;
		public int time;
	}
}
