/*
 * Sends an int needReview under id 30517; its response adds no fields.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30517)]
	public class HttpRequestUnionNeedReview : HttpRequestCommon<HttpResponseUnionNeedReview>
	{
		public int needReview;
	}
}
