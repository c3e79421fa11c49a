/*
 * Sends unionIds and a matchType under id 30606; its response returns UnionMatchKnockoutDetail
 * entries, each holding a win count, a gamble amount and a rank array.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	public class UnionMatchKnockoutDetail
	{
		public int winTimes;
		public int gambleAmount;
		public int[] rank;
	}

	[Serializable]
	[MessageID(30606)]
	public class HttpRequestUnionMatchKnockoutGroup : HttpRequestCommon<HttpResponseUnionMatchKnockoutGroup>
	{
		public int[] unionIds;
		public int matchType;
	}

	public class HttpResponseUnionMatchKnockoutGroup : HttpResponseBase
	{
		public UnionMatchKnockoutDetail[] detail;
	}
}
