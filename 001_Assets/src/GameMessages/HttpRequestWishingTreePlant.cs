/*
 * Sends a treeIndex under id 30564; its response returns an int ret.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30564)]
	public class HttpRequestWishingTreePlant : HttpRequestCommon<HttpResponseWishingTreePlant>
	{
		public int treeIndex;
	}

	public class HttpResponseWishingTreePlant : HttpResponseBase
	{
		public int ret;
	}
}
