/*
 * Sends a uint playerRoleID and a treeIndex under id 30567; its response is an int ret.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30567)]
	public class HttpRequestWishingTreeSteal : HttpRequestCommon<HttpResponseWishingTreeSteal>
	{
		public uint playerRoleID;
		public int treeIndex;
	}

	public class HttpResponseWishingTreeSteal : HttpResponseBase
	{
		public int ret;
	}
}
