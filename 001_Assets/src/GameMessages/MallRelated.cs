/*
 * Messages for the mall and wardrobe: buying adornments, reading and clearing the wardrobe's
 * new-item flags, changing dress and pendants, selling drops, residence awards, pendant renewal,
 * skin level-up and purchase, and the random store with its refresh and purchase. Several requests
 * take HttpResponseBase as their reply, so those replies carry only the base fields. The
 * random-store request and the refresh request share HttpResponseRandomStore. Residence-award
 * status and the award claim share HttpResponseResidenceAwardStatus, so a claim reply has the same
 * status array shape.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID((ushort)GameMessageID.BuyAdornment)]
	public class HttpRequestBuyAdornment: HttpRequestCommon<HttpResponseBase>
	{
		public int itemID;
		/// <summary>
		/// Item ID plus its type; the reply has only the base response fields.
		/// </summary>
		public int itemType;

		public HttpRequestBuyAdornment()
		{
		}
	}
	//衣橱 -- 获取new
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpGarderobeNewObtain)]
	public class HttpRequestGetGarderobeNewObtain: HttpRequestCommon<HttpResponseGetGarderobeNewObtain>
	{
		public HttpRequestGetGarderobeNewObtain()
		{
		}
	}
	[Serializable]
	public class HttpResponseGetGarderobeNewObtain : HttpResponseBase
	{
		/// <summary>
		/// Each category of newly obtained wardrobe items comes as its own array, and pendants use
		/// PendantInfo rather than bare IDs.
		/// </summary>
		public int[] newSkins;
		public int[] newOrnaments;
		public PendantInfo[] newPendants;
		public int[] newTailPipes;
		public int[] newWings;
		public int[] newCloth;
		/// <summary>
		/// The gift counters are single ints, unlike the item arrays above.
		/// </summary>
		public int newArrivalsClothGift;
        public int freeClothGift;
    }
	//衣橱 -- 清除new
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpClearWardrobeNewObtain)]
	public class HttpRequestClearWardrobeNewObtain : HttpRequestCommon<HttpResponseBase>
	{
		/// <summary>
		/// Mirrors the new-item reply field by field, but with single values instead of arrays and
		/// with no freeClothGift field.
		/// </summary>
		public int newSkins;
		public int newOrnaments;
		public PendantInfo newPendants;
		public int newTailPipes;
		public int newWings;
		public int newCloth;
		public int newArrivalsClothGift;

        public HttpRequestClearWardrobeNewObtain()
		{
		}
	}

	//更换装扮
	//type 装扮类型 1套装 2服装 3饰品 4坐骑5翅膀6头顶挂件7炸弹涂装8炸弹涂装预览 9炮台涂装 10炮台涂装预览
	//skinID 涂装Id  ornamentID Ornament表中Id
	[Serializable]
	[MessageID((ushort)GameMessageID.ChangeDress)]
	public class HttpRequestChangeDress : HttpRequestCommon<HttpResponseBase>
	{
		public int type ;   //1套装 2服装 3饰品 4座骑5翅膀6头顶挂件
		public int skinID ; //套装时用到的皮肤Id
		public int dressID ;  //对应Mallitems表Ornaments或PendantInfo表中的ID
	}

	//切换挂件
	[Serializable]
	[MessageID((ushort)GameMessageID.ChangePendant)]
	public class HttpRequestChangePendant : HttpRequestCommon<HttpResponseBase>
	{
		/// <summary>
		/// Sends a skin ID together with the pendant ID; ChangePendantForUsing is a separate
		/// message that sends only an item ID.
		/// </summary>
		public int skinID ; 
		public int pendantID ;
	}

	//卖掉一个掉落物品
	[Serializable]
	[MessageID((ushort)GameMessageID.SellDropItem)]
	public class HttpRequestSellDropItem : HttpRequestCommon<HttpResponseBase>
	{
		/// <summary>
		/// Item ID of the drop to sell; no constructor is declared, so the default one is used.
		/// </summary>
		public int itemID;
	}
	//麻吉领奖状态
	[Serializable]
	[MessageID((ushort)GameMessageID.ResidenceAwardStatus)]
	public class HttpRequestResidenceAwardStatus : HttpRequestCommon<HttpResponseResidenceAwardStatus>
    {
		public HttpRequestResidenceAwardStatus() {}
    }
	[Serializable]
	public class HttpResponseResidenceAwardStatus : HttpResponseBase 
	{	
		public int[] receiveID ; //{0:不可领取 1:可领取 2:已领取}
	}
	//麻吉领奖
	[Serializable]
	[MessageID((ushort)GameMessageID.ReceiveResidenceAward)]
	public class HttpRequestReceiveResidenceAward: HttpRequestCommon<HttpResponseResidenceAwardStatus>
	{
		public int receiveID; //领奖标识ID,与Residence中的ID对应

		public HttpRequestReceiveResidenceAward()
		{
		}
	}
	// 换吊坠
	[Serializable]
	[MessageID((ushort)GameMessageID.CHANGE_PENDANT_FOR_USING)]
	public class HttpRequestChangePendantForUsing: HttpRequestCommon<HttpResponseBase>
	{
		public int itemID; //吊坠ID,与HangWidgetStore中的ID对应

		public HttpRequestChangePendantForUsing()
		{
		}
	}
	// 续费吊坠
	[Serializable]
	[MessageID((ushort)GameMessageID.RENEW_PENDANT)]
	public class HttpRequestRenewPendant: HttpRequestCommon<HttpResponseBase>
	{
		public int HangWidgetStoreID; //吊坠ID,与HangWidgetStore中的ID对应
		/// <summary>
		/// Defaults to 1 (candy), so callers that never set it renew with candy.
		/// </summary>
		public int costType = 1; //物品对应的货币类型1（糖果）2（钻石） 默认1

		public HttpRequestRenewPendant()
		{
		}
	}
	// 等级皮肤升级
	[Serializable]
	[MessageID((ushort)GameMessageID.LEVELUP_STAR_THING)]
	public class HttpRequestLevelUpper : HttpRequestCommon<HttpResponseLevelUpper>
	{
		public int skinID;    //皮肤编号
		public int composeType;  //合成物类型  1、等级皮肤  2、活动  3、荣耀之路

		public HttpRequestLevelUpper()
		{
		}
	}
	[Serializable]
	public class HttpResponseLevelUpper : HttpResponseBase
	{
		public int skinID;			   //升级后的皮肤类型
		public int level;				  // 1、初级   2、中级  3、高级

	}
	//购买金币/钻石皮肤
	[Serializable]
	[MessageID((ushort)GameMessageID.BUY_COIN_OR_DIAMOND_SKIN)]
	public class HttpRequestBuyCoinOrDiamondSkin : HttpRequestCommon<HttpResponseBase>
	{
		public int skinID;  //皮肤编号
		public int type;    //钻石还是糖果 1为糖果 2为钻石

		public HttpRequestBuyCoinOrDiamondSkin()
		{
		}
	}

	//随机商店
	[Serializable]
	[MessageID((ushort)GameMessageID.RANDOM_STORE)]
	public class HttpRequestRandomStore : HttpRequestCommon<HttpResponseRandomStore>
	{
		public HttpRequestRandomStore()
		{
		}
	}
	[Serializable]
	public class HttpResponseRandomStore : HttpResponseBase
	{
		public int refreshTime;
		public int nextRefreshTime;
		public int leftRefreshTimes;
		public int nextRefreshCost;
		public string[] refrshTimePoints;   //刷新时间点  [17, 19, 21]
		//0 - 游戏币商品
		//1 - 钻石商品
		//2 - 勋章商品
		//3 - 点券商品(魔石)
		public RandomGoodsInfo[] items;
		public int localLastRefreshTime;    //以刷新时间点作为当前时间，与刷新时间点相减取得
    }

	//刷新随机商店
	[Serializable]
	[MessageID((ushort)GameMessageID.REFRESH_RANDOM_STORE)]
	public class HttpRequestRefreshRandomStore : HttpRequestCommon<HttpResponseRandomStore>
	{
		public HttpRequestRefreshRandomStore()
		{
		}
	}

	//购买随机商品
	[Serializable]
	[MessageID((ushort)GameMessageID.BUY_RANDOM_GOODS)]
	public class HttpRequestBuyRandomGoods : HttpRequestCommon<HttpResponseBuyRandomGoods>
	{
		/// <summary>
		/// Has the same name and type as refreshTime in HttpResponseRandomStore; pos and id choose
		/// the slot and the goods within that store listing.
		/// </summary>
		public int refreshTime;
		public int pos;
		public int id;

		public HttpRequestBuyRandomGoods()
		{
		}
	}
	[Serializable]
	public class HttpResponseBuyRandomGoods : HttpResponseBase
	{
		/// <summary>
		/// Echoes the goods ID and returns the granted item.
		/// </summary>
		public int id;
		public ItemInfo item;
	}
}
