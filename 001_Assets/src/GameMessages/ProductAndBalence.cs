/*
 * Sugar-bean recharge: the request names a goods ID, and the reply echoes it along with a count.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID((ushort)GameMessageID.RechargeSugarBean)]
	public class HttpRequestRechargeSugarBean : HttpRequestCommon<HttpResponseRechargeSugarBean>
	{
		public int goodsID;

		public HttpRequestRechargeSugarBean()
		{
		}
	}

	[Serializable]
	public class HttpResponseRechargeSugarBean : HttpResponseBase
	{
		public int goodsID;
		public int count;
	}
}
