/*
 * A field-less request under id 30531; its response returns UnionPieceItemInfo entries in
 * rankPlayer.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30531)]
	public class HttpRequestUnionPieceRank : HttpRequestCommon<HttpResponseUnionPieceRank>
	{
	}
}
