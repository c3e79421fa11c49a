/*
 * Sends a type under id 30613; the response is a single bool, res, unlike the int res in the
 * gamble response.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30613)]
	public class HttpRequestUnionMatchPromotion : HttpRequestCommon<HttpResponseUnionMatchPromotion>
	{
		public int type;
	}

	public class HttpResponseUnionMatchPromotion : HttpResponseBase
	{
		public bool res;
	}
}
