/*
 * A request carrying a type under id 30550, answered by an array of CommonGoodsInfo entries with
 * price, price type, count, stock and a canBuy flag.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30550)]
	public class HttpRequestCommonStore : HttpRequestCommon<HttpResponseCommonStore>
	{
		public int type;
	}

	[Serializable]
	public class HttpResponseCommonStore : HttpResponseBase
	{
		public CommonGoodsInfo[] items;
	}

	[Serializable]
	public class CommonGoodsInfo
	{
		public int id;
		public int tableID;
		public int price;
		public int priceType;
		public int count;
		public int stock;
		public bool canBuy;
	}
}
