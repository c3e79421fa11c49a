/*
 * A field-less request under id 30609, answered by UnionMatchGambleRecord entries plus
 * totalSupportCount and supportedCount. Each record stores unionId and name directly, not through
 * a UnionBaseInfo, together with type, amount, odds and result.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	public class UnionMatchGambleRecord
	{
		public int type;
		public int unionId;
		public string name;
		public int amount;
		public float odds;
		public int result;
	}

	[Serializable]
	[MessageID(30609)]
	public class HttpRequestUnionMatchGambleRecord : HttpRequestCommon<HttpResponseUnionMatchGambleRecord>
	{
	}

	public class HttpResponseUnionMatchGambleRecord : HttpResponseBase
	{
		public UnionMatchGambleRecord[] records;
		public int totalSupportCount;
		public int supportedCount;
	}
}
