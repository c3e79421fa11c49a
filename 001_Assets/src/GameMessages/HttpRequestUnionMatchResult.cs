/*
 * Declares UnionBaseInfo, the id, icon and name record reused across the union match messages, and
 * a field-less request under id 30602 that returns ranks.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	public class UnionBaseInfo
	{
		public int unionID;
		public string icon;
		public string name;
	}

	[Serializable]
	[MessageID(30602)]
	public class HttpRequestUnionMatchResult : HttpRequestCommon<HttpResponseUnionMatchResult>
	{
	}

	public class HttpResponseUnionMatchResult : HttpResponseBase
	{
		public UnionBaseInfo[] ranks;
	}
}
