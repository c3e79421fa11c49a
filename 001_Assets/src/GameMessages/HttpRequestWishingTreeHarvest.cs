/*
 * Sends a treeIndex under id 30565; its response returns an int harvest.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30565)]
	public class HttpRequestWishingTreeHarvest : HttpRequestCommon<HttpResponseWishingTreeHarvest>
	{
		public int treeIndex;
	}

	public class HttpResponseWishingTreeHarvest : HttpResponseBase
	{
		public int harvest;
	}
}
