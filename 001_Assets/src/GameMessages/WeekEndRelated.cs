/*
 * One message that fetches hang-widget gifts; the reply is an array of HangWidgetGiftInfo.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID((ushort)GameMessageID.HangWidgetGifts)]
	public class HttpRequestHangWidgetGifts : HttpRequestCommon<HttpResponseHangWidgetGifts>
	{
		public HttpRequestHangWidgetGifts()
		{
		}
	}
    [Serializable]
	public class HttpResponseHangWidgetGifts : HttpResponseBase
	{
		public HangWidgetGiftInfo[] gifts;
	}
}
