/*
 * A field-less request under id 30611; its response holds two ActivityTime values and an int
 * array, reMatchId.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30611)]
	public class HttpRequestUnionMatchBaseInfo : HttpRequestCommon<HttpResponseUnionMatchBaseInfo>
	{
	}

	public class HttpResponseUnionMatchBaseInfo : HttpResponseBase
	{
		public ActivityTime time;
		public ActivityTime reMatch;
		public int[] reMatchId;
	}
}
