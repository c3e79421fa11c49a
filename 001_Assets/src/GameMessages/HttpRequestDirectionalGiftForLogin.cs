/*
 * A field-less request under id 30541 whose response, HttpResponseDirectionalGifts, carries four
 * separate DirectionalGift fields rather than an array.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30541)]
	public class HttpRequestDirectionalGiftForLogin : HttpRequestCommon<HttpResponseDirectionalGifts>
	{
	}

	[Serializable]
	public class HttpResponseDirectionalGifts : HttpResponseBase
	{
		public DirectionalGift luckyToyGift;
		public DirectionalGift randomStoreGift;
		public DirectionalGift evolutionGift;
		public DirectionalGift firstRechargeGift;
	}
}
