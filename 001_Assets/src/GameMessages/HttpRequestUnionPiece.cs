/*
 * Sends a pieceID under id 30525; its response class adds no fields.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30525)]
	public class HttpRequestUnionPiece : HttpRequestCommon<HttpResponseUnionPiece>
	{
		public int pieceID;
	}
}
