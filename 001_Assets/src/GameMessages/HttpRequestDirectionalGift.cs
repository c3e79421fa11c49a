/*
 * Sends a type under id 30540 and gets back a single DirectionalGift.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30540)]
	public class HttpRequestDirectionalGift : HttpRequestCommon<HttpResponseDirectionalGift>
	{
		public int type;
	}

	[Serializable]
	public class HttpResponseDirectionalGift : HttpResponseBase
	{
		public DirectionalGift gift;
	}
}
