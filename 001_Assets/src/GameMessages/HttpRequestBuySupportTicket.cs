/*
 * Sends an amount under id 30612; the paired response adds no fields of its own.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30612)]
	public class HttpRequestBuySupportTicket : HttpRequestCommon<HttpResponseBuySupportTicket>
	{
		public int amount;
	}

	public class HttpResponseBuySupportTicket : HttpResponseBase
	{
	}
}
