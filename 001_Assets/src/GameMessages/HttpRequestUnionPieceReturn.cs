/*
 * Declares UnionPieceItemInfo (head info, param, time), which the piece rank response also uses,
 * and a field-less request under id 30530 that returns a list of them.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	public class UnionPieceItemInfo
	{
		//角色头像信息
		public HeadInfo player;

		public int param;

		public int time;
	}

	[Serializable]
	[MessageID(30530)]
	public class HttpRequestUnionPieceReturn : HttpRequestCommon<HttpResponseUnionPieceReturn>
	{
	}

	public class HttpResponseUnionPieceReturn : HttpResponseBase
	{
		//碎片返还列表
		public UnionPieceItemInfo[] returnPlayer;
	}
}
