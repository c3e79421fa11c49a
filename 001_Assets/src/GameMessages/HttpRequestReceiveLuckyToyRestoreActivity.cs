/*
 * Sends a uint awardId under id 30582, answered by plain HttpResponseBase.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30582)]
	public class HttpRequestReceiveLuckyToyRestoreActivity : HttpRequestCommon<HttpResponseBase>
	{ 
		public uint awardId;
	}
}
