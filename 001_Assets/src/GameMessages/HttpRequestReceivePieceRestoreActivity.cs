/*
 * Sends a uint awardId under id 30583; the reply is plain HttpResponseBase.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30583)]
	public class HttpRequestReceivePieceRestoreActivity : HttpRequestCommon<HttpResponseBase>
	{ 
		public uint awardId;
	}
}
