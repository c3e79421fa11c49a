/*
 * Sends a unionID and an amount under id 30610; the response holds a single int, res.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30610)]
	public class HttpRequestUnionMatchGamble : HttpRequestCommon<HttpResponseUnionMatchGamble>
	{
		public int unionID;
		public int amount;
	}

	public class HttpResponseUnionMatchGamble : HttpResponseBase
	{
		public int res;
	}
}
