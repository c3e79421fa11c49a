/*
 * Sends requestUnionID, start and end under id 30533; the reply holds two int arrays, rank and
 * session.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30533)]
	public class HttpRequestUnionHonour : HttpRequestCommon<HttpresponseUnionHonour>
	{
		public int requestUnionID;
		public int start;
		public int end;
	}
}
