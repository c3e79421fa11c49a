/*
 * A field-less request under id 30603; its response carries top27, top9 and top3 arrays of
 * UnionBaseInfo and a single champion.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30603)]
	public class HttpRequestUnionMatchKnockout : HttpRequestCommon<HttpResponseUnionMatchKnockout>
	{
	}

	public class HttpResponseUnionMatchKnockout : HttpResponseBase
	{
		public UnionBaseInfo[] top27;
		public UnionBaseInfo[] top9;
		public UnionBaseInfo[] top3;
		public UnionBaseInfo champion;
	}
}
