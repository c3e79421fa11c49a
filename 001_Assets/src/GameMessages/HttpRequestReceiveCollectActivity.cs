/*
 * Sends a uint awardId under id 30581; replies use plain HttpResponseBase.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30581)]
	public class HttpRequestReceiveCollectActivity : HttpRequestCommon<HttpResponseBase>
	{ 
		public uint awardId;
	}
}
