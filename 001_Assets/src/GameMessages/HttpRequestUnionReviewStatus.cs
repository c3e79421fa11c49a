/*
 * Sends a uint playerID and an int status under id 30519.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30519)]
	public class HttpRequestUnionReviewStatus : HttpRequestCommon<HttpResponseUnionReviewStatus>
	{
		public uint playerID;
		public int status;
	}
}
