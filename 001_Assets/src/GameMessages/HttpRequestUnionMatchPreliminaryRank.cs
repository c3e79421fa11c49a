/*
 * Sends startIndex and endIndex under id 30601; its response lists UnionMatchUnionInfo entries
 * (base info, point, time, rank) plus a separate myUnionInfo entry of the same type.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	public class  UnionMatchUnionInfo
	{
		public UnionBaseInfo baseInfo;
		public int point;
		public int time;
		public int rank;
	}

	[Serializable]
	[MessageID(30601)]
	public class HttpRequestUnionMatchPreliminaryRank : HttpRequestCommon<HttpResponseUnionMatchPreliminaryRank>
	{
		public int startIndex;
		public int endIndex;
	}

	public class HttpResponseUnionMatchPreliminaryRank : HttpResponseBase
	{
		public UnionMatchUnionInfo[] unionInfos;
		public UnionMatchUnionInfo myUnionInfo;
	}
}
