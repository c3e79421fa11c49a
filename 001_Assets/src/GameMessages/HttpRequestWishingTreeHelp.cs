/*
 * Sends a uint playerRoleID and a treeIndex under id 30566; the response returns an int ret.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30566)]
	public class HttpRequestWishingTreeHelp : HttpRequestCommon<HttpResponseWishingTreeHelp>
	{
		public uint playerRoleID;
		public int treeIndex;
	}

	public class HttpResponseWishingTreeHelp : HttpResponseBase
	{
		public int ret;
	}
}
