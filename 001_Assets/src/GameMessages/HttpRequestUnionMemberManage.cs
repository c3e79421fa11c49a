/*
 * Sends a uint player and an int operate code under id 30524.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30524)]
	public class HttpRequestUnionMemberManage : HttpRequestCommon<HttpResponseUnionMemberManage>
	{
		public uint player;
		public int operate;
	}
}
