/*
 * Declares UnionDonatePieceInfo, whose canDonate is an int, and a field-less request under id
 * 30521 whose response returns those entries.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	public class UnionDonatePieceInfo
	{
		public int pieceDonateId;
		public HeadInfo player;
		public int pieceID;
		public int canDonate;
		public int totalPieces;
		public int getPieces;
	}

	[Serializable]
	[MessageID(30521)]
	public class HttpRequestUnionPieceDonateList : HttpRequestCommon<HttpResponseUnionPieceDonateList>
	{
	}
}
