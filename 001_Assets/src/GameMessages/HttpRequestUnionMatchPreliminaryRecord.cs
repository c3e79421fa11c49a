/*
 * A field-less request under id 30600 that returns an array of UnionMatchPreliminaryRecord, each a
 * rank, point and time with no attached union info.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	public class UnionMatchPreliminaryRecord
	{
		public int rank;
		public int point;
		public int time;
	}

	[Serializable]
	[MessageID(30600)]
	public class HttpRequestUnionMatchPreliminaryRecord : HttpRequestCommon<HttpResponseUnionMatchPreliminaryRecord>
	{
	}

	public class HttpResponseUnionMatchPreliminaryRecord : HttpResponseBase
	{
		public UnionMatchPreliminaryRecord[] records;
	}
}
