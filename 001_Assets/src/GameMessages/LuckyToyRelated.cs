/*
 * Messages for the lucky toy feature: fetching toy info, drawing once with a toy ID and draw type,
 * buying debris and host-exclusive items, and reading draw notices. Requests send drawType as an
 * int, while the play reply returns it as the DrawType enum.
 */
using System;
using LightNet;

namespace GameMessages
{
	//幸运玩具信息
	[Serializable]
	[MessageID((ushort)GameMessageID.LuckyToyInfo)]
	public class HttpRequestLuckyToyInfo : HttpRequestCommon<HttpResponseLuckyToyInfo>
	{
		public HttpRequestLuckyToyInfo() { }
	}
	[Serializable]
	public class HttpResponseLuckyToyInfo : HttpResponseBase
	{
		public LuckyToyInfo[] infos;
	}

	//玩一把幸运玩具
	[Serializable]
	[MessageID((ushort)GameMessageID.PlayLuckyToy)]
	public class HttpRequestPlayLuckyToy : HttpRequestCommon<HttpResponsePlayLuckyToy>
	{
		public int luckyToyID;
		public int drawType;

		public HttpRequestPlayLuckyToy()
		{
		}
	}
	[Serializable]
	public class HttpResponsePlayLuckyToy : HttpResponseBase
	{
		/// <summary>
		/// Awards and items come back as two separate LuckToyItemInfo arrays.
		/// </summary>
		public LuckToyItemInfo[] awards;
		public LuckToyItemInfo[] items;
		public DrawType drawType;
	}

	//购买碎片和东道主专属
	[Serializable]
	[MessageID((ushort)GameMessageID.BuyUniversalDebris)]
	public class HttpRequestBuyUniversalDebris : HttpRequestCommon<HttpResponseBuyUniversalDebris>
	{
		public int drawType;
		public HttpRequestBuyUniversalDebris() { }
	}

	[Serializable]
	public class HttpResponseBuyUniversalDebris : HttpResponseBase
	{
		/// <summary>
		/// Debris and tickets arrive as separate ItemInfo arrays.
		/// </summary>
		public ItemInfo[] debris;
		public ItemInfo[] tickets;
	}

	//幸运转转转通知
	[Serializable]
	[MessageID((ushort)GameMessageID.LuckyToyNotice)]
	public class HttpRequestLuckyToyNotice : HttpRequestCommon<HttpResponseLuckyToyNotices>
	{
		public HttpRequestLuckyToyNotice() { }
	}

	[Serializable]
	public class HttpResponseLuckyToyNotices : HttpResponseBase
	{
		public LuckyToyNoticeItem[] datas;
	}

	[Serializable]
	public class LuckyToyNoticeItem : WheelRewardInfo
	{
		public int type;
	}
}
