/*
 * Sends an awardId under id 30587; unlike the sibling award requests, this field is int, not uint.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30587)]
	public class HttpRequestTheServerLuckyToyRestoreActivityAward : HttpRequestCommon<HttpResponseBase>
	{
		public int awardId;
	}
}
