/*
 * A field-less request under id 30604; its response reports a rank, an award index and a received
 * flag, once for the preliminary stage and once for the knockout stage.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30604)]
	public class HttpRequestUnionMatchAwardInfo : HttpRequestCommon<HttpResponseUnionMatchAwardInfo>
	{
	}

	public class HttpResponseUnionMatchAwardInfo : HttpResponseBase
	{
		public int preliminaryRank;
		public int preliminaryAwardIndex;
		public bool preliminaryReceive;
		public int knockoutRank;
		public int knockoutAwardIndex;
		public bool knockoutReceive;
	}
}
