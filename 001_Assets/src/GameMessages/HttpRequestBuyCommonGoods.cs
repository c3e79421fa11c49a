/*
 * A request under id 30551 that sends a goods type and id; its response returns one ItemInfo.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30551)]
	public class HttpRequestBuyCommonGoods : HttpRequestCommon<HttpResponseBuyCommonGoods>
	{
		public int type;
		public int id;
	}

	[Serializable]
	public class HttpResponseBuyCommonGoods : HttpResponseBase
	{
		public ItemInfo info;
	}
}
