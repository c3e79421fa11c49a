/*
 * A request with a matchType under id 30607; its response lists UnionMatchGambleInfo entries, each
 * pairing a UnionBaseInfo with an amount.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	public class UnionMatchGambleInfo
	{
		public UnionBaseInfo info;
		public int amount;
	}

	[Serializable]
	[MessageID(30607)]
	public class HttpRequestUnionMatchGambleRank : HttpRequestCommon<HttpResponseUnionMatchGambleRank>
	{
		public int matchType;
	}

	public class HttpResponseUnionMatchGambleRank : HttpResponseBase
	{
		public UnionMatchGambleInfo[] gambleInfos;
	}
}
