/*
 * Defines the pendant-removal activity messages: one query returning the activity state with its
 * timed sub-events, a draw request, and a buy-all request. Each request names its reply type
 * through HttpRequestCommon and is routed by its LightNet MessageID.
 */
using System;
using LightNet;

namespace GameMessages
{
	/// <summary>
	/// 10.23 挂件下架活动
	/// </summary>
    [Serializable]
    [LightNet.MessageID(30820)]
    public class HttpRequestPendantDownActivity : HttpRequestCommon<HttpResponsePendantDownActivity>
    {
	}

	/// <summary>
	/// Each sub-event has its own ActivityTime window. The draw, buy-all and discount details come
	/// as separate nested objects next to those windows.
	/// </summary>
	public class HttpResponsePendantDownActivity : HttpResponseBase
    {
        // 0-不存在活动，1-存在活动
        public int groupID;
        public bool isFull;//true-随机中的挂件都已领取
        public ActivityTime pendantDrawTime;// 下架挂件抽取的活动开启时间
        public ActivityTime pendantBuyAllPendantTime;// 一键购买所有下架挂件的活动开启时间
        public ActivityTime PendantDrawProbabilityUpTime;// 下架挂件抽取概率提升的活动开启时间
        public ActivityTime pendantDrawDiscountTime;// 下架挂件抽取优惠的活动开启时间
        public PendantDrawInfo pendantDrawInfo;//下架挂件抽取信息
        public BuyAllPendantInfo buyAllPendantInfo;//一键购买下架挂件信息
        public PendantDrawDiscount pendantDrawDiscount;//下架挂件抽取优惠信息
    }

    [Serializable]
    public class PendantDrawInfo
    {
        public int drawPendantID;//随机挂件ID
    }

    [Serializable]
    public class BuyAllPendantInfo
    {
        /// <summary>
        /// Alongside buyCost this carries originalCost and a ticket count, plus isBuy as a bool.
        /// </summary>
        public bool isBuy;
        public int buyCost;
        public int buyTicketCount;
        public int originalCost;
    }

    [Serializable]
    public class PendantDrawDiscount
    {
        public int cost;//废弃
        public int discountTimes;//刷钻抽取第几次打折 uint8类型
    }

    /// <summary>
    /// 10.24 下架挂件抽取
    /// </summary>
    [Serializable]
    [LightNet.MessageID(30821)]
    public class HttpRequestPendantDownActivityDraw : HttpRequestCommon<HttpResponsePendantDownActivityDraw>
    {

    }
    public class HttpResponsePendantDownActivityDraw : HttpResponseBase
    {
        /// <summary>
        /// The draw reply holds a single ItemInfo, not an array, so each draw returns one item.
        /// </summary>
        public ItemInfo itemInfo;//抽到的挂件
    }
    /// <summary>
    /// 10.25一键购买所有下架挂件
    /// </summary>

    [Serializable]
    [LightNet.MessageID(30822)]
    public class HttpRequestPendantDownActivityBuyAll : HttpRequestCommon<HttpResponsePendantDownActivityBuyAll>
    {

    }
}
