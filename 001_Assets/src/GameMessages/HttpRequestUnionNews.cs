/*
 * A request with a startIndex under id 30520; HttpResponseUnionNews lists UnionNew items, each
 * with player, type, time, two params and a voiceUrl.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	public class UnionNew
	{
		public HeadInfo playerInfo;
		public int type;
		public int time;
		public int param1;
		public int param2;
		public string voiceUrl;
	}

	[Serializable]
	[MessageID(30520)]
	public class HttpRequestUnionNews : HttpRequestCommon<HttpResponseUnionNews>
	{
		public int startIndex;
	}
}
