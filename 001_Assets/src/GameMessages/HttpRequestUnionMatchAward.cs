/*
 * Sends a type under id 30605; its response returns an array of ItemInfo.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30605)]
	public class HttpRequestUnionMatchAward : HttpRequestCommon<HttpResponseUnionMatchAward>
	{
		public int type;
	}

	public class HttpResponseUnionMatchAward : HttpResponseBase
	{
		public ItemInfo[] items;
	}
}
