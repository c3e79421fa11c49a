/*
 * Sends donatePieceID and a uint playerID under id 30522; the response adds nothing.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30522)]
	public class HttpRequestUnionPieceDonate : HttpRequestCommon<HttpResponseUnionPieceDonate>
	{
		public int donatePieceID;
		public uint playerID;
	}
}
