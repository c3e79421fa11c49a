/*
 * Sends a uint playerID under id 30527, answered by HttpResponseInviteJoinUnion.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30527)]
	public class HttpRequestInviteJoinUnion : HttpRequestCommon<HttpResponseInviteJoinUnion>
	{
		public uint playerID;
	}
}
