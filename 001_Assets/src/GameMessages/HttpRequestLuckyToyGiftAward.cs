/*
 * A field-less request under id 30586; its response returns an array of ItemInfo.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30586)]
	public class HttpRequestLuckyToyGiftAward : HttpRequestCommon<HttpResponseLuckyToyGiftAward>
	{ 
	}

	public class HttpResponseLuckyToyGiftAward : HttpResponseBase
	{
		public ItemInfo[] items;
	}
}
